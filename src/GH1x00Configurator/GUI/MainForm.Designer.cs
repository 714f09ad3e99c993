namespace GH1x00Configurator.GUI {
    public partial class MainForm : GH1x00Configurator.Common.DeviceUtils.DeviceAwareForm {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.navigationSplitContainer = new System.Windows.Forms.SplitContainer();
            this.gradientPanel111 = new Ascend.Windows.Forms.GradientPanel();
            this.userProfilesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.profilesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.profilesImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainButtonsPanel = new System.Windows.Forms.Panel();
            this.deviceInfoButton = new System.Windows.Forms.Button();
            this.userProfilesGradientCaption = new Ascend.Windows.Forms.GradientCaption();
            this.navigationPane = new Ascend.Windows.Forms.NavigationPane();
            this.mapsNavigationPanePage = new Ascend.Windows.Forms.NavigationPanePage();
            this.mapsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mapsListView = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.smsImageList = new System.Windows.Forms.ImageList(this.components);
            this.logGrid = new System.Windows.Forms.DataGridView();
            this.LogName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogLocations = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trackListViewGradientPanel = new Ascend.Windows.Forms.GradientPanel();
            this.showTrackFromListViewButton = new System.Windows.Forms.Button();
            this.navigationImageList = new System.Windows.Forms.ImageList(this.components);
            this.smsNavigationPanePage = new Ascend.Windows.Forms.NavigationPanePage();
            this.smsGradientPanel = new Ascend.Windows.Forms.GradientPanel();
            this.smsListView = new System.Windows.Forms.ListView();
            this.configurationNavigationPanePage = new Ascend.Windows.Forms.NavigationPanePage();
            this.configurationGradientPanel = new Ascend.Windows.Forms.GradientPanel();
            this.sendChangesConfigLinkLabel = new System.Windows.Forms.LinkLabel();
            this.sendConfigLinkLabel = new System.Windows.Forms.LinkLabel();
            this.readConfigLinkLabel = new System.Windows.Forms.LinkLabel();
            this.resetDefaultsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.saveConfigLinkLabel = new System.Windows.Forms.LinkLabel();
            this.loadConfigLinkLabel = new System.Windows.Forms.LinkLabel();
            this.smsToolStrip = new System.Windows.Forms.ToolStrip();
            this.smsRefreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.smsDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.configToolStrip = new System.Windows.Forms.ToolStrip();
            this.readToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sendAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sendChangesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.navigationToolStrip = new System.Windows.Forms.ToolStrip();
            this.connectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.connectModemToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.mapsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.smsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.configurationStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.wizardToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.profilesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.trackLogToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.geofencingToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.hidePanelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mapToolStrip = new System.Windows.Forms.ToolStrip();
            this.mapClearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.openAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editProfilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mapsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitoringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.trackLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.viewLocationOnMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.readConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendConfigurationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendChangesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.timeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.resetConfigurationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.deviceInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gSMModemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gsmModemConnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoConnectModemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLocationOnMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.advancedConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.smsShowAllOnMapToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.localizedHelpProvider1 = new GH1x00Configurator.Common.GUI.Help.LocalizedHelpProvider();
            this.trayNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.navigationSplitContainer.Panel1.SuspendLayout();
            this.navigationSplitContainer.Panel2.SuspendLayout();
            this.navigationSplitContainer.SuspendLayout();
            this.gradientPanel111.SuspendLayout();
            this.userProfilesSplitContainer.Panel1.SuspendLayout();
            this.userProfilesSplitContainer.Panel2.SuspendLayout();
            this.userProfilesSplitContainer.SuspendLayout();
            this.mainButtonsPanel.SuspendLayout();
            this.navigationPane.SuspendLayout();
            this.mapsNavigationPanePage.SuspendLayout();
            this.mapsSplitContainer.Panel1.SuspendLayout();
            this.mapsSplitContainer.Panel2.SuspendLayout();
            this.mapsSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
            this.trackListViewGradientPanel.SuspendLayout();
            this.smsNavigationPanePage.SuspendLayout();
            this.smsGradientPanel.SuspendLayout();
            this.configurationNavigationPanePage.SuspendLayout();
            this.configurationGradientPanel.SuspendLayout();
            this.smsToolStrip.SuspendLayout();
            this.configToolStrip.SuspendLayout();
            this.navigationToolStrip.SuspendLayout();
            this.mapToolStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.mainStatusStrip);
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer.BottomToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.BottomToolStripPanel.ShowHelp"))));
            // 
            // toolStripContainer.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
            this.toolStripContainer.ContentPanel.Controls.Add(this.mainSplitContainer);
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer.ContentPanel, ((bool)(resources.GetObject("toolStripContainer.ContentPanel.ShowHelp"))));
            resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer.LeftToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.LeftToolStripPanel.ShowHelp"))));
            this.toolStripContainer.LeftToolStripPanelVisible = false;
            this.toolStripContainer.Name = "toolStripContainer";
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer.RightToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.RightToolStripPanel.ShowHelp"))));
            this.toolStripContainer.RightToolStripPanelVisible = false;
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer, ((bool)(resources.GetObject("toolStripContainer.ShowHelp"))));
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer.TopToolStripPanel, "toolStripContainer.TopToolStripPanel");
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.smsToolStrip);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.configToolStrip);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mainMenuStrip);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.navigationToolStrip);
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mapToolStrip);
            this.localizedHelpProvider1.SetShowHelp(this.toolStripContainer.TopToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.TopToolStripPanel.ShowHelp"))));
            // 
            // mainStatusStrip
            // 
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.localizedHelpProvider1.SetShowHelp(this.mainStatusStrip, ((bool)(resources.GetObject("mainStatusStrip.ShowHelp"))));
            this.mainStatusStrip.ShowItemToolTips = true;
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.navigationSplitContainer);
            this.localizedHelpProvider1.SetShowHelp(this.mainSplitContainer.Panel1, ((bool)(resources.GetObject("mainSplitContainer.Panel1.ShowHelp"))));
            // 
            // mainSplitContainer.Panel2
            // 
            resources.ApplyResources(this.mainSplitContainer.Panel2, "mainSplitContainer.Panel2");
            this.localizedHelpProvider1.SetShowHelp(this.mainSplitContainer.Panel2, ((bool)(resources.GetObject("mainSplitContainer.Panel2.ShowHelp"))));
            this.localizedHelpProvider1.SetShowHelp(this.mainSplitContainer, ((bool)(resources.GetObject("mainSplitContainer.ShowHelp"))));
            this.mainSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.mainSplitContainer_SplitterMoved);
            // 
            // navigationSplitContainer
            // 
            resources.ApplyResources(this.navigationSplitContainer, "navigationSplitContainer");
            this.navigationSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.navigationSplitContainer.Name = "navigationSplitContainer";
            // 
            // navigationSplitContainer.Panel1
            // 
            this.navigationSplitContainer.Panel1.Controls.Add(this.gradientPanel111);
            this.navigationSplitContainer.Panel1.Controls.Add(this.userProfilesGradientCaption);
            this.localizedHelpProvider1.SetShowHelp(this.navigationSplitContainer.Panel1, ((bool)(resources.GetObject("navigationSplitContainer.Panel1.ShowHelp"))));
            // 
            // navigationSplitContainer.Panel2
            // 
            this.navigationSplitContainer.Panel2.Controls.Add(this.navigationPane);
            this.localizedHelpProvider1.SetShowHelp(this.navigationSplitContainer.Panel2, ((bool)(resources.GetObject("navigationSplitContainer.Panel2.ShowHelp"))));
            this.localizedHelpProvider1.SetShowHelp(this.navigationSplitContainer, ((bool)(resources.GetObject("navigationSplitContainer.ShowHelp"))));
            this.navigationSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.navigationSplitContainer_SplitterMoved);
            // 
            // gradientPanel111
            // 
            this.gradientPanel111.AntiAlias = true;
            this.gradientPanel111.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.gradientPanel111.Controls.Add(this.userProfilesSplitContainer);
            resources.ApplyResources(this.gradientPanel111, "gradientPanel111");
            this.gradientPanel111.GradientHighColor = System.Drawing.SystemColors.ControlLightLight;
            this.gradientPanel111.GradientLowColor = System.Drawing.SystemColors.Control;
            this.gradientPanel111.Name = "gradientPanel1";
            this.localizedHelpProvider1.SetShowHelp(this.gradientPanel111, ((bool)(resources.GetObject("gradientPanel111.ShowHelp"))));
            // 
            // userProfilesSplitContainer
            // 
            resources.ApplyResources(this.userProfilesSplitContainer, "userProfilesSplitContainer");
            this.userProfilesSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.userProfilesSplitContainer.Name = "userProfilesSplitContainer";
            // 
            // userProfilesSplitContainer.Panel1
            // 
            this.userProfilesSplitContainer.Panel1.Controls.Add(this.profilesListView);
            this.localizedHelpProvider1.SetShowHelp(this.userProfilesSplitContainer.Panel1, ((bool)(resources.GetObject("userProfilesSplitContainer.Panel1.ShowHelp"))));
            // 
            // userProfilesSplitContainer.Panel2
            // 
            this.userProfilesSplitContainer.Panel2.Controls.Add(this.mainButtonsPanel);
            this.localizedHelpProvider1.SetShowHelp(this.userProfilesSplitContainer.Panel2, ((bool)(resources.GetObject("userProfilesSplitContainer.Panel2.ShowHelp"))));
            this.localizedHelpProvider1.SetShowHelp(this.userProfilesSplitContainer, ((bool)(resources.GetObject("userProfilesSplitContainer.ShowHelp"))));
            // 
            // profilesListView
            // 
            this.profilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5});
            resources.ApplyResources(this.profilesListView, "profilesListView");
            this.profilesListView.FullRowSelect = true;
            this.localizedHelpProvider1.SetHelpKeyword(this.profilesListView, resources.GetString("profilesListView.HelpKeyword"));
            this.localizedHelpProvider1.SetHelpNavigator(this.profilesListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("profilesListView.HelpNavigator"))));
            this.profilesListView.HideSelection = false;
            this.profilesListView.MultiSelect = false;
            this.profilesListView.Name = "profilesListView";
            this.localizedHelpProvider1.SetShowHelp(this.profilesListView, ((bool)(resources.GetObject("profilesListView.ShowHelp"))));
            this.profilesListView.SmallImageList = this.profilesImageList;
            this.profilesListView.UseCompatibleStateImageBehavior = false;
            this.profilesListView.View = System.Windows.Forms.View.Details;
            this.profilesListView.SelectedIndexChanged += new System.EventHandler(this.profilesListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // profilesImageList
            // 
            this.profilesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("profilesImageList.ImageStream")));
            this.profilesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.profilesImageList.Images.SetKeyName(0, "Prof.bmp");
            // 
            // mainButtonsPanel
            // 
            resources.ApplyResources(this.mainButtonsPanel, "mainButtonsPanel");
            this.mainButtonsPanel.Controls.Add(this.deviceInfoButton);
            this.mainButtonsPanel.Name = "mainButtonsPanel";
            this.localizedHelpProvider1.SetShowHelp(this.mainButtonsPanel, ((bool)(resources.GetObject("mainButtonsPanel.ShowHelp"))));
            // 
            // deviceInfoButton
            // 
            resources.ApplyResources(this.deviceInfoButton, "deviceInfoButton");
            this.deviceInfoButton.Name = "deviceInfoButton";
            this.localizedHelpProvider1.SetShowHelp(this.deviceInfoButton, ((bool)(resources.GetObject("deviceInfoButton.ShowHelp"))));
            this.deviceInfoButton.UseVisualStyleBackColor = true;
            this.deviceInfoButton.Click += new System.EventHandler(this.deviceInfoButton_Click);
            // 
            // userProfilesGradientCaption
            // 
            this.userProfilesGradientCaption.AntiAlias = true;
            this.userProfilesGradientCaption.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            resources.ApplyResources(this.userProfilesGradientCaption, "userProfilesGradientCaption");
            this.userProfilesGradientCaption.Name = "userProfilesGradientCaption";
            this.localizedHelpProvider1.SetShowHelp(this.userProfilesGradientCaption, ((bool)(resources.GetObject("userProfilesGradientCaption.ShowHelp"))));
            // 
            // navigationPane
            // 
            this.navigationPane.AllowAddOrRemove = false;
            this.navigationPane.AllowOptions = false;
            this.navigationPane.AntiAlias = true;
            this.navigationPane.ButtonActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.navigationPane.ButtonActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.navigationPane.ButtonBorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.navigationPane.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.navigationPane.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.navigationPane.ButtonGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.navigationPane.ButtonGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.navigationPane.ButtonHeight = 31;
            this.navigationPane.ButtonHighlightGradientHighColor = System.Drawing.Color.White;
            this.navigationPane.ButtonHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.navigationPane.CaptionBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.navigationPane.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.navigationPane.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.navigationPane.CaptionGradientHighColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.navigationPane.CaptionGradientLowColor = System.Drawing.SystemColors.ActiveCaption;
            this.navigationPane.CaptionHeight = 20;
            this.navigationPane.Controls.Add(this.mapsNavigationPanePage);
            this.navigationPane.Controls.Add(this.smsNavigationPanePage);
            this.navigationPane.Controls.Add(this.configurationNavigationPanePage);
            this.navigationPane.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.navigationPane, "navigationPane");
            this.navigationPane.FooterGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.navigationPane.FooterGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.navigationPane.FooterHeight = 0;
            this.navigationPane.FooterHighlightGradientHighColor = System.Drawing.Color.White;
            this.navigationPane.FooterHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.navigationPane.ImageList = this.navigationImageList;
            this.navigationPane.ImageListFooter = this.navigationImageList;
            this.navigationPane.Name = "navigationPane";
            this.navigationPane.NavigationPages.AddRange(new Ascend.Windows.Forms.NavigationPanePage[] {
            this.mapsNavigationPanePage,
            this.smsNavigationPanePage,
            this.configurationNavigationPanePage});
            this.localizedHelpProvider1.SetShowHelp(this.navigationPane, ((bool)(resources.GetObject("navigationPane.ShowHelp"))));
            this.navigationPane.VisibleButtonCount = 3;
            this.navigationPane.Selected += new System.EventHandler<Ascend.Windows.Forms.NavigationPaneEventArgs>(this.navigationPane_Selected);
            // 
            // mapsNavigationPanePage
            // 
            this.mapsNavigationPanePage.ActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.mapsNavigationPanePage.ActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            resources.ApplyResources(this.mapsNavigationPanePage, "mapsNavigationPanePage");
            this.mapsNavigationPanePage.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mapsNavigationPanePage.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.mapsNavigationPanePage.Controls.Add(this.mapsSplitContainer);
            this.mapsNavigationPanePage.GradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.mapsNavigationPanePage.GradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.mapsNavigationPanePage.HighlightGradientHighColor = System.Drawing.Color.White;
            this.mapsNavigationPanePage.HighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.mapsNavigationPanePage.Image = ((System.Drawing.Image)(resources.GetObject("mapsNavigationPanePage.Image")));
            this.mapsNavigationPanePage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mapsNavigationPanePage.ImageFooter = null;
            this.mapsNavigationPanePage.ImageIndex = 3;
            this.mapsNavigationPanePage.ImageIndexFooter = -1;
            this.mapsNavigationPanePage.ImageKey = "";
            this.mapsNavigationPanePage.ImageKeyFooter = "";
            this.mapsNavigationPanePage.ImageList = this.navigationImageList;
            this.mapsNavigationPanePage.ImageListFooter = this.navigationImageList;
            this.mapsNavigationPanePage.Key = "mapsNavigationPanePage";
            this.mapsNavigationPanePage.Name = "mapsNavigationPanePage";
            this.localizedHelpProvider1.SetShowHelp(this.mapsNavigationPanePage, ((bool)(resources.GetObject("mapsNavigationPanePage.ShowHelp"))));
            this.mapsNavigationPanePage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mapsNavigationPanePage.ToolTipText = null;
            // 
            // mapsSplitContainer
            // 
            resources.ApplyResources(this.mapsSplitContainer, "mapsSplitContainer");
            this.mapsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mapsSplitContainer.Name = "mapsSplitContainer";
            // 
            // mapsSplitContainer.Panel1
            // 
            this.mapsSplitContainer.Panel1.Controls.Add(this.mapsListView);
            this.localizedHelpProvider1.SetShowHelp(this.mapsSplitContainer.Panel1, ((bool)(resources.GetObject("mapsSplitContainer.Panel1.ShowHelp"))));
            // 
            // mapsSplitContainer.Panel2
            // 
            this.mapsSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.mapsSplitContainer.Panel2.Controls.Add(this.logGrid);
            this.mapsSplitContainer.Panel2.Controls.Add(this.trackListViewGradientPanel);
            this.localizedHelpProvider1.SetShowHelp(this.mapsSplitContainer.Panel2, ((bool)(resources.GetObject("mapsSplitContainer.Panel2.ShowHelp"))));
            this.localizedHelpProvider1.SetShowHelp(this.mapsSplitContainer, ((bool)(resources.GetObject("mapsSplitContainer.ShowHelp"))));
            this.mapsSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.mapsSplitContainer_SplitterMoved);
            // 
            // mapsListView
            // 
            this.mapsListView.AutoArrange = false;
            this.mapsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mapsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            resources.ApplyResources(this.mapsListView, "mapsListView");
            this.mapsListView.FullRowSelect = true;
            this.mapsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.localizedHelpProvider1.SetHelpKeyword(this.mapsListView, resources.GetString("mapsListView.HelpKeyword"));
            this.localizedHelpProvider1.SetHelpNavigator(this.mapsListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("mapsListView.HelpNavigator"))));
            this.mapsListView.HideSelection = false;
            this.mapsListView.MultiSelect = false;
            this.mapsListView.Name = "mapsListView";
            this.mapsListView.ShowGroups = false;
            this.localizedHelpProvider1.SetShowHelp(this.mapsListView, ((bool)(resources.GetObject("mapsListView.ShowHelp"))));
            this.mapsListView.SmallImageList = this.smsImageList;
            this.mapsListView.UseCompatibleStateImageBehavior = false;
            this.mapsListView.View = System.Windows.Forms.View.Details;
            this.mapsListView.SelectedIndexChanged += new System.EventHandler(this.mapsListView_SelectedIndexChanged);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // smsImageList
            // 
            this.smsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smsImageList.ImageStream")));
            this.smsImageList.TransparentColor = System.Drawing.Color.White;
            this.smsImageList.Images.SetKeyName(0, "comands.bmp");
            this.smsImageList.Images.SetKeyName(1, "inbox.bmp");
            this.smsImageList.Images.SetKeyName(2, "sms.bmp");
            // 
            // logGrid
            // 
            this.logGrid.AllowUserToAddRows = false;
            this.logGrid.AllowUserToDeleteRows = false;
            this.logGrid.AllowUserToResizeRows = false;
            this.logGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.logGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogName,
            this.LogCreated,
            this.LogLocations});
            resources.ApplyResources(this.logGrid, "logGrid");
            this.logGrid.MultiSelect = false;
            this.logGrid.Name = "logGrid";
            this.logGrid.ReadOnly = true;
            this.logGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // LogName
            // 
            this.LogName.DataPropertyName = "Name";
            resources.ApplyResources(this.LogName, "LogName");
            this.LogName.Name = "LogName";
            this.LogName.ReadOnly = true;
            // 
            // LogCreated
            // 
            this.LogCreated.DataPropertyName = "CreatedLocalTime";
            resources.ApplyResources(this.LogCreated, "LogCreated");
            this.LogCreated.Name = "LogCreated";
            this.LogCreated.ReadOnly = true;
            // 
            // LogLocations
            // 
            this.LogLocations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LogLocations.DataPropertyName = "Locations";
            resources.ApplyResources(this.LogLocations, "LogLocations");
            this.LogLocations.Name = "LogLocations";
            this.LogLocations.ReadOnly = true;
            // 
            // trackListViewGradientPanel
            // 
            this.trackListViewGradientPanel.AntiAlias = true;
            this.trackListViewGradientPanel.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.trackListViewGradientPanel.Controls.Add(this.showTrackFromListViewButton);
            resources.ApplyResources(this.trackListViewGradientPanel, "trackListViewGradientPanel");
            this.trackListViewGradientPanel.GradientHighColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackListViewGradientPanel.GradientLowColor = System.Drawing.SystemColors.Control;
            this.trackListViewGradientPanel.Name = "trackListViewGradientPanel";
            this.localizedHelpProvider1.SetShowHelp(this.trackListViewGradientPanel, ((bool)(resources.GetObject("trackListViewGradientPanel.ShowHelp"))));
            // 
            // showTrackFromListViewButton
            // 
            resources.ApplyResources(this.showTrackFromListViewButton, "showTrackFromListViewButton");
            this.showTrackFromListViewButton.Name = "showTrackFromListViewButton";
            this.localizedHelpProvider1.SetShowHelp(this.showTrackFromListViewButton, ((bool)(resources.GetObject("showTrackFromListViewButton.ShowHelp"))));
            this.showTrackFromListViewButton.UseVisualStyleBackColor = true;
            this.showTrackFromListViewButton.Click += new System.EventHandler(this.showTrackListViewButton_Click);
            // 
            // navigationImageList
            // 
            this.navigationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("navigationImageList.ImageStream")));
            this.navigationImageList.TransparentColor = System.Drawing.Color.White;
            this.navigationImageList.Images.SetKeyName(0, "maps24x24.png");
            this.navigationImageList.Images.SetKeyName(1, "sms24x24.png");
            this.navigationImageList.Images.SetKeyName(2, "settings24x24.png");
            this.navigationImageList.Images.SetKeyName(3, "arrow.png");
            // 
            // smsNavigationPanePage
            // 
            this.smsNavigationPanePage.ActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.smsNavigationPanePage.ActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            resources.ApplyResources(this.smsNavigationPanePage, "smsNavigationPanePage");
            this.smsNavigationPanePage.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.smsNavigationPanePage.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.smsNavigationPanePage.Controls.Add(this.smsGradientPanel);
            this.smsNavigationPanePage.GradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.smsNavigationPanePage.GradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.smsNavigationPanePage.HighlightGradientHighColor = System.Drawing.Color.White;
            this.smsNavigationPanePage.HighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.smsNavigationPanePage.Image = ((System.Drawing.Image)(resources.GetObject("smsNavigationPanePage.Image")));
            this.smsNavigationPanePage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.smsNavigationPanePage.ImageFooter = null;
            this.smsNavigationPanePage.ImageIndex = 3;
            this.smsNavigationPanePage.ImageIndexFooter = -1;
            this.smsNavigationPanePage.ImageKey = "";
            this.smsNavigationPanePage.ImageKeyFooter = "";
            this.smsNavigationPanePage.ImageList = this.navigationImageList;
            this.smsNavigationPanePage.ImageListFooter = this.navigationImageList;
            this.smsNavigationPanePage.Key = "smsNavigationPanePage";
            this.smsNavigationPanePage.Name = "smsNavigationPanePage";
            this.localizedHelpProvider1.SetShowHelp(this.smsNavigationPanePage, ((bool)(resources.GetObject("smsNavigationPanePage.ShowHelp"))));
            this.smsNavigationPanePage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.smsNavigationPanePage.ToolTipText = null;
            // 
            // smsGradientPanel
            // 
            this.smsGradientPanel.AntiAlias = true;
            this.smsGradientPanel.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.smsGradientPanel.Controls.Add(this.smsListView);
            resources.ApplyResources(this.smsGradientPanel, "smsGradientPanel");
            this.smsGradientPanel.Name = "smsGradientPanel";
            this.localizedHelpProvider1.SetShowHelp(this.smsGradientPanel, ((bool)(resources.GetObject("smsGradientPanel.ShowHelp"))));
            // 
            // smsListView
            // 
            this.smsListView.AutoArrange = false;
            resources.ApplyResources(this.smsListView, "smsListView");
            this.smsListView.FullRowSelect = true;
            this.smsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.smsListView.HideSelection = false;
            this.smsListView.LargeImageList = this.smsImageList;
            this.smsListView.MultiSelect = false;
            this.smsListView.Name = "smsListView";
            this.smsListView.ShowGroups = false;
            this.localizedHelpProvider1.SetShowHelp(this.smsListView, ((bool)(resources.GetObject("smsListView.ShowHelp"))));
            this.smsListView.SmallImageList = this.smsImageList;
            this.smsListView.StateImageList = this.smsImageList;
            this.smsListView.UseCompatibleStateImageBehavior = false;
            this.smsListView.View = System.Windows.Forms.View.List;
            this.smsListView.SelectedIndexChanged += new System.EventHandler(this.smsListView_SelectedIndexChanged);
            // 
            // configurationNavigationPanePage
            // 
            this.configurationNavigationPanePage.ActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.configurationNavigationPanePage.ActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            resources.ApplyResources(this.configurationNavigationPanePage, "configurationNavigationPanePage");
            this.configurationNavigationPanePage.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.configurationNavigationPanePage.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.configurationNavigationPanePage.Controls.Add(this.configurationGradientPanel);
            this.configurationNavigationPanePage.GradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.configurationNavigationPanePage.GradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.configurationNavigationPanePage.HighlightGradientHighColor = System.Drawing.Color.White;
            this.configurationNavigationPanePage.HighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.configurationNavigationPanePage.Image = ((System.Drawing.Image)(resources.GetObject("configurationNavigationPanePage.Image")));
            this.configurationNavigationPanePage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.configurationNavigationPanePage.ImageFooter = null;
            this.configurationNavigationPanePage.ImageIndex = 3;
            this.configurationNavigationPanePage.ImageIndexFooter = -1;
            this.configurationNavigationPanePage.ImageKey = "";
            this.configurationNavigationPanePage.ImageKeyFooter = "";
            this.configurationNavigationPanePage.ImageList = this.navigationImageList;
            this.configurationNavigationPanePage.ImageListFooter = this.navigationImageList;
            this.configurationNavigationPanePage.Key = "configurationNavigationPanePage";
            this.configurationNavigationPanePage.Name = "configurationNavigationPanePage";
            this.localizedHelpProvider1.SetShowHelp(this.configurationNavigationPanePage, ((bool)(resources.GetObject("configurationNavigationPanePage.ShowHelp"))));
            this.configurationNavigationPanePage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.configurationNavigationPanePage.ToolTipText = null;
            // 
            // configurationGradientPanel
            // 
            this.configurationGradientPanel.AntiAlias = true;
            this.configurationGradientPanel.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
            this.configurationGradientPanel.Controls.Add(this.sendChangesConfigLinkLabel);
            this.configurationGradientPanel.Controls.Add(this.sendConfigLinkLabel);
            this.configurationGradientPanel.Controls.Add(this.readConfigLinkLabel);
            this.configurationGradientPanel.Controls.Add(this.resetDefaultsLinkLabel);
            this.configurationGradientPanel.Controls.Add(this.saveConfigLinkLabel);
            this.configurationGradientPanel.Controls.Add(this.loadConfigLinkLabel);
            resources.ApplyResources(this.configurationGradientPanel, "configurationGradientPanel");
            this.configurationGradientPanel.GradientHighColor = System.Drawing.SystemColors.ControlLightLight;
            this.configurationGradientPanel.GradientLowColor = System.Drawing.SystemColors.Control;
            this.configurationGradientPanel.Name = "configurationGradientPanel";
            this.localizedHelpProvider1.SetShowHelp(this.configurationGradientPanel, ((bool)(resources.GetObject("configurationGradientPanel.ShowHelp"))));
            // 
            // sendChangesConfigLinkLabel
            // 
            resources.ApplyResources(this.sendChangesConfigLinkLabel, "sendChangesConfigLinkLabel");
            this.sendChangesConfigLinkLabel.Name = "sendChangesConfigLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.sendChangesConfigLinkLabel, ((bool)(resources.GetObject("sendChangesConfigLinkLabel.ShowHelp"))));
            this.sendChangesConfigLinkLabel.TabStop = true;
            this.sendChangesConfigLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sendChangesConfigLinkLabel_LinkClicked);
            // 
            // sendConfigLinkLabel
            // 
            resources.ApplyResources(this.sendConfigLinkLabel, "sendConfigLinkLabel");
            this.sendConfigLinkLabel.Name = "sendConfigLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.sendConfigLinkLabel, ((bool)(resources.GetObject("sendConfigLinkLabel.ShowHelp"))));
            this.sendConfigLinkLabel.TabStop = true;
            this.sendConfigLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sendConfigLinkLabel_LinkClicked);
            // 
            // readConfigLinkLabel
            // 
            resources.ApplyResources(this.readConfigLinkLabel, "readConfigLinkLabel");
            this.readConfigLinkLabel.Name = "readConfigLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.readConfigLinkLabel, ((bool)(resources.GetObject("readConfigLinkLabel.ShowHelp"))));
            this.readConfigLinkLabel.TabStop = true;
            this.readConfigLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.readConfigLinkLabel_LinkClicked);
            // 
            // resetDefaultsLinkLabel
            // 
            resources.ApplyResources(this.resetDefaultsLinkLabel, "resetDefaultsLinkLabel");
            this.resetDefaultsLinkLabel.Name = "resetDefaultsLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.resetDefaultsLinkLabel, ((bool)(resources.GetObject("resetDefaultsLinkLabel.ShowHelp"))));
            this.resetDefaultsLinkLabel.TabStop = true;
            this.resetDefaultsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.resetDefaultsLinkLabel_LinkClicked);
            // 
            // saveConfigLinkLabel
            // 
            resources.ApplyResources(this.saveConfigLinkLabel, "saveConfigLinkLabel");
            this.saveConfigLinkLabel.Name = "saveConfigLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.saveConfigLinkLabel, ((bool)(resources.GetObject("saveConfigLinkLabel.ShowHelp"))));
            this.saveConfigLinkLabel.TabStop = true;
            this.saveConfigLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.saveConfigLinkLabel_LinkClicked);
            // 
            // loadConfigLinkLabel
            // 
            resources.ApplyResources(this.loadConfigLinkLabel, "loadConfigLinkLabel");
            this.loadConfigLinkLabel.Name = "loadConfigLinkLabel";
            this.localizedHelpProvider1.SetShowHelp(this.loadConfigLinkLabel, ((bool)(resources.GetObject("loadConfigLinkLabel.ShowHelp"))));
            this.loadConfigLinkLabel.TabStop = true;
            this.loadConfigLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.loadConfigLinkLabel_LinkClicked);
            // 
            // smsToolStrip
            // 
            resources.ApplyResources(this.smsToolStrip, "smsToolStrip");
            this.smsToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.smsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smsRefreshToolStripButton,
            this.smsDeleteToolStripButton,
            this.smsShowAllOnMapToolStripButton});
            this.smsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.smsToolStrip.Name = "smsToolStrip";
            this.localizedHelpProvider1.SetShowHelp(this.smsToolStrip, ((bool)(resources.GetObject("smsToolStrip.ShowHelp"))));
            // 
            // smsRefreshToolStripButton
            // 
            this.smsRefreshToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.refresh32x32;
            this.smsRefreshToolStripButton.Name = "smsRefreshToolStripButton";
            resources.ApplyResources(this.smsRefreshToolStripButton, "smsRefreshToolStripButton");
            this.smsRefreshToolStripButton.Click += new System.EventHandler(this.smsRefreshToolStripButton_Click);
            // 
            // smsDeleteToolStripButton
            // 
            this.smsDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.smsDeleteToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.delete2_32x32;
            resources.ApplyResources(this.smsDeleteToolStripButton, "smsDeleteToolStripButton");
            this.smsDeleteToolStripButton.Name = "smsDeleteToolStripButton";
            this.smsDeleteToolStripButton.Click += new System.EventHandler(this.smsDeleteToolStripButton_Click);
            // 
            // configToolStrip
            // 
            this.configToolStrip.CanOverflow = false;
            resources.ApplyResources(this.configToolStrip, "configToolStrip");
            this.configToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.configToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readToolStripButton,
            this.sendAllToolStripButton,
            this.sendChangesToolStripButton});
            this.configToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.configToolStrip.Name = "configToolStrip";
            this.localizedHelpProvider1.SetShowHelp(this.configToolStrip, ((bool)(resources.GetObject("configToolStrip.ShowHelp"))));
            // 
            // readToolStripButton
            // 
            this.readToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.readToolStripButton, "readToolStripButton");
            this.readToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.read32x32;
            this.readToolStripButton.Name = "readToolStripButton";
            this.readToolStripButton.Click += new System.EventHandler(this.readToolStripButton_Click);
            // 
            // sendAllToolStripButton
            // 
            this.sendAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.sendAllToolStripButton, "sendAllToolStripButton");
            this.sendAllToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.send_all32x32;
            this.sendAllToolStripButton.Name = "sendAllToolStripButton";
            this.sendAllToolStripButton.Click += new System.EventHandler(this.sendAllToolStripButton_Click);
            // 
            // sendChangesToolStripButton
            // 
            this.sendChangesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.sendChangesToolStripButton, "sendChangesToolStripButton");
            this.sendChangesToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.send_changes32x32;
            this.sendChangesToolStripButton.Name = "sendChangesToolStripButton";
            this.sendChangesToolStripButton.Click += new System.EventHandler(this.sendChangesToolStripButton_Click);
            // 
            // navigationToolStrip
            // 
            this.navigationToolStrip.CanOverflow = false;
            resources.ApplyResources(this.navigationToolStrip, "navigationToolStrip");
            this.navigationToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.navigationToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripButton,
            this.connectModemToolStripButton,
            this.toolStripSeparator19,
            this.mapsToolStripButton,
            this.smsToolStripButton,
            this.configurationStripButton,
            this.toolStripSeparator9,
            this.wizardToolStripButton,
            this.toolStripSeparator11,
            this.profilesToolStripButton,
            this.trackLogToolStripButton,
            this.toolStripSeparator16,
            this.geofencingToolStripButton,
            this.toolStripSeparator15,
            this.hidePanelToolStripButton,
            this.toolStripSeparator10});
            this.navigationToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.navigationToolStrip.Name = "navigationToolStrip";
            this.localizedHelpProvider1.SetShowHelp(this.navigationToolStrip, ((bool)(resources.GetObject("navigationToolStrip.ShowHelp"))));
            // 
            // connectToolStripButton
            // 
            this.connectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.connectToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.connect_32x32;
            resources.ApplyResources(this.connectToolStripButton, "connectToolStripButton");
            this.connectToolStripButton.Name = "connectToolStripButton";
            this.connectToolStripButton.Click += new System.EventHandler(this.connectToolStripButton_Click);
            // 
            // connectModemToolStripButton
            // 
            this.connectModemToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.connectModemToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.Modem_Connect_32x32;
            resources.ApplyResources(this.connectModemToolStripButton, "connectModemToolStripButton");
            this.connectModemToolStripButton.Name = "connectModemToolStripButton";
            this.connectModemToolStripButton.Click += new System.EventHandler(this.connectModemToolStripButton_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // mapsToolStripButton
            // 
            this.mapsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mapsToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.maps32x32;
            resources.ApplyResources(this.mapsToolStripButton, "mapsToolStripButton");
            this.mapsToolStripButton.Name = "mapsToolStripButton";
            this.mapsToolStripButton.Click += new System.EventHandler(this.mapsToolStripButton_Click);
            // 
            // smsToolStripButton
            // 
            this.smsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.smsToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.sms32x32;
            resources.ApplyResources(this.smsToolStripButton, "smsToolStripButton");
            this.smsToolStripButton.Name = "smsToolStripButton";
            this.smsToolStripButton.Click += new System.EventHandler(this.smsToolStripButton_Click);
            // 
            // configurationStripButton
            // 
            this.configurationStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.configurationStripButton.Image = global::GH1x00Configurator.Properties.Resources.settings32x32;
            resources.ApplyResources(this.configurationStripButton, "configurationStripButton");
            this.configurationStripButton.Name = "configurationStripButton";
            this.configurationStripButton.Click += new System.EventHandler(this.configurationStripButton_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // wizardToolStripButton
            // 
            this.wizardToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wizardToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.wizard;
            resources.ApplyResources(this.wizardToolStripButton, "wizardToolStripButton");
            this.wizardToolStripButton.Name = "wizardToolStripButton";
            this.wizardToolStripButton.Click += new System.EventHandler(this.wizardToolStripButton_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // profilesToolStripButton
            // 
            this.profilesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.profilesToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.profile32x32;
            resources.ApplyResources(this.profilesToolStripButton, "profilesToolStripButton");
            this.profilesToolStripButton.Name = "profilesToolStripButton";
            this.profilesToolStripButton.Click += new System.EventHandler(this.profilesToolStripButton_Click);
            // 
            // trackLogToolStripButton
            // 
            this.trackLogToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.trackLogToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.log2_32x32;
            resources.ApplyResources(this.trackLogToolStripButton, "trackLogToolStripButton");
            this.trackLogToolStripButton.Name = "trackLogToolStripButton";
            this.trackLogToolStripButton.Click += new System.EventHandler(this.trackLogToolStripButton_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // geofencingToolStripButton
            // 
            this.geofencingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.geofencingToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.Geofence_32x32;
            resources.ApplyResources(this.geofencingToolStripButton, "geofencingToolStripButton");
            this.geofencingToolStripButton.Name = "geofencingToolStripButton";
            this.geofencingToolStripButton.Click += new System.EventHandler(this.geofencingToolStripButton_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // hidePanelToolStripButton
            // 
            this.hidePanelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hidePanelToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.HideNavPanel1;
            resources.ApplyResources(this.hidePanelToolStripButton, "hidePanelToolStripButton");
            this.hidePanelToolStripButton.Name = "hidePanelToolStripButton";
            this.hidePanelToolStripButton.Click += new System.EventHandler(this.hidePanelToolStripButton_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // mapToolStrip
            // 
            resources.ApplyResources(this.mapToolStrip, "mapToolStrip");
            this.mapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.mapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mapClearToolStripButton});
            this.mapToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.mapToolStrip.Name = "mapToolStrip";
            this.localizedHelpProvider1.SetShowHelp(this.mapToolStrip, ((bool)(resources.GetObject("mapToolStrip.ShowHelp"))));
            // 
            // mapClearToolStripButton
            // 
            this.mapClearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mapClearToolStripButton.Image = global::GH1x00Configurator.Properties.Resources.trint32x32;
            resources.ApplyResources(this.mapClearToolStripButton, "mapClearToolStripButton");
            this.mapClearToolStripButton.Name = "mapClearToolStripButton";
            this.mapClearToolStripButton.Click += new System.EventHandler(this.mapClearToolStripButton_Click);
            // 
            // mainMenuStrip
            // 
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolStripMenuItem1,
            this.gPSToolStripMenuItem,
            this.gSMModemToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.localizedHelpProvider1.SetShowHelp(this.mainMenuStrip, ((bool)(resources.GetObject("mainMenuStrip.ShowHelp"))));
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.actionsToolStripSeparator,
            this.openAllToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.printMapToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // actionsToolStripSeparator
            // 
            this.actionsToolStripSeparator.Name = "actionsToolStripSeparator";
            resources.ApplyResources(this.actionsToolStripSeparator, "actionsToolStripSeparator");
            // 
            // openAllToolStripMenuItem
            // 
            this.openAllToolStripMenuItem.Name = "openAllToolStripMenuItem";
            resources.ApplyResources(this.openAllToolStripMenuItem, "openAllToolStripMenuItem");
            this.openAllToolStripMenuItem.Click += new System.EventHandler(this.openAllToolStripMenuItem_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            resources.ApplyResources(this.saveAllToolStripMenuItem, "saveAllToolStripMenuItem");
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.saveAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // printMapToolStripMenuItem
            // 
            this.printMapToolStripMenuItem.Name = "printMapToolStripMenuItem";
            resources.ApplyResources(this.printMapToolStripMenuItem, "printMapToolStripMenuItem");
            this.printMapToolStripMenuItem.Click += new System.EventHandler(this.printMapToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // cutToolStripMenuItem
            // 
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripSeparator6,
            this.editProfilesToolStripMenuItem,
            this.wizardToolStripMenuItem,
            this.toolStripSeparator7,
            this.mapsToolStripMenuItem,
            this.monitoringToolStripMenuItem,
            this.smsToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.toolStripSeparator12,
            this.trackLogToolStripMenuItem,
            this.toolStripSeparator13,
            this.viewLocationOnMapToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItem2.Image = global::GH1x00Configurator.Properties.Resources.hide;
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // editProfilesToolStripMenuItem
            // 
            this.editProfilesToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.editProfilesToolStripMenuItem.Image = global::GH1x00Configurator.Properties.Resources.EditProff;
            resources.ApplyResources(this.editProfilesToolStripMenuItem, "editProfilesToolStripMenuItem");
            this.editProfilesToolStripMenuItem.Name = "editProfilesToolStripMenuItem";
            this.editProfilesToolStripMenuItem.Click += new System.EventHandler(this.editProfilesToolStripMenuItem_Click);
            // 
            // wizardToolStripMenuItem
            // 
            this.wizardToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.wizardToolStripMenuItem, "wizardToolStripMenuItem");
            this.wizardToolStripMenuItem.Name = "wizardToolStripMenuItem";
            this.wizardToolStripMenuItem.Click += new System.EventHandler(this.wizardToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // mapsToolStripMenuItem
            // 
            this.mapsToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mapsToolStripMenuItem.Image = global::GH1x00Configurator.Properties.Resources.maps;
            resources.ApplyResources(this.mapsToolStripMenuItem, "mapsToolStripMenuItem");
            this.mapsToolStripMenuItem.Name = "mapsToolStripMenuItem";
            this.mapsToolStripMenuItem.Click += new System.EventHandler(this.mapsToolStripMenuItem_Click);
            // 
            // monitoringToolStripMenuItem
            // 
            this.monitoringToolStripMenuItem.Name = "monitoringToolStripMenuItem";
            resources.ApplyResources(this.monitoringToolStripMenuItem, "monitoringToolStripMenuItem");
            this.monitoringToolStripMenuItem.Click += new System.EventHandler(this.monitoringToolStripMenuItem_Click);
            // 
            // smsToolStripMenuItem
            // 
            this.smsToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.smsToolStripMenuItem.Image = global::GH1x00Configurator.Properties.Resources.sms;
            resources.ApplyResources(this.smsToolStripMenuItem, "smsToolStripMenuItem");
            this.smsToolStripMenuItem.Name = "smsToolStripMenuItem";
            this.smsToolStripMenuItem.Click += new System.EventHandler(this.sMSToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.configurationToolStripMenuItem.Image = global::GH1x00Configurator.Properties.Resources.sett;
            resources.ApplyResources(this.configurationToolStripMenuItem, "configurationToolStripMenuItem");
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // trackLogToolStripMenuItem
            // 
            this.trackLogToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.trackLogToolStripMenuItem.Image = global::GH1x00Configurator.Properties.Resources.track;
            resources.ApplyResources(this.trackLogToolStripMenuItem, "trackLogToolStripMenuItem");
            this.trackLogToolStripMenuItem.Name = "trackLogToolStripMenuItem";
            this.trackLogToolStripMenuItem.Click += new System.EventHandler(this.trackLogToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // viewLocationOnMapToolStripMenuItem
            // 
            this.viewLocationOnMapToolStripMenuItem.Name = "viewLocationOnMapToolStripMenuItem";
            resources.ApplyResources(this.viewLocationOnMapToolStripMenuItem, "viewLocationOnMapToolStripMenuItem");
            this.viewLocationOnMapToolStripMenuItem.Click += new System.EventHandler(this.viewLocationOnMapToolStripMenuItem_Click);
            // 
            // gPSToolStripMenuItem
            // 
            this.gPSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.toolStripSeparator3,
            this.readConfigurationToolStripMenuItem,
            this.sendConfigurationToolStripMenuItem1,
            this.sendChangesToolStripMenuItem2,
            this.toolStripSeparator4,
            this.timeToolStripMenuItem,
            this.toolStripSeparator17,
            this.resetConfigurationsToolStripMenuItem,
            this.toolStripSeparator18,
            this.deviceInfoToolStripMenuItem});
            this.gPSToolStripMenuItem.Name = "gPSToolStripMenuItem";
            resources.ApplyResources(this.gPSToolStripMenuItem, "gPSToolStripMenuItem");
            // 
            // connectToolStripMenuItem
            // 
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // readConfigurationToolStripMenuItem
            // 
            resources.ApplyResources(this.readConfigurationToolStripMenuItem, "readConfigurationToolStripMenuItem");
            this.readConfigurationToolStripMenuItem.Name = "readConfigurationToolStripMenuItem";
            this.readConfigurationToolStripMenuItem.Click += new System.EventHandler(this.readConfigurationToolStripMenuItem_Click);
            // 
            // sendConfigurationToolStripMenuItem1
            // 
            resources.ApplyResources(this.sendConfigurationToolStripMenuItem1, "sendConfigurationToolStripMenuItem1");
            this.sendConfigurationToolStripMenuItem1.Name = "sendConfigurationToolStripMenuItem1";
            this.sendConfigurationToolStripMenuItem1.Click += new System.EventHandler(this.sendConfigurationToolStripMenuItem1_Click);
            // 
            // sendChangesToolStripMenuItem2
            // 
            resources.ApplyResources(this.sendChangesToolStripMenuItem2, "sendChangesToolStripMenuItem2");
            this.sendChangesToolStripMenuItem2.Name = "sendChangesToolStripMenuItem2";
            this.sendChangesToolStripMenuItem2.Click += new System.EventHandler(this.sendChangesToolStripMenuItem2_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // timeToolStripMenuItem
            // 
            resources.ApplyResources(this.timeToolStripMenuItem, "timeToolStripMenuItem");
            this.timeToolStripMenuItem.Name = "timeToolStripMenuItem";
            this.timeToolStripMenuItem.Click += new System.EventHandler(this.timeToolStripMenuItem_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // resetConfigurationsToolStripMenuItem
            // 
            resources.ApplyResources(this.resetConfigurationsToolStripMenuItem, "resetConfigurationsToolStripMenuItem");
            this.resetConfigurationsToolStripMenuItem.Name = "resetConfigurationsToolStripMenuItem";
            this.resetConfigurationsToolStripMenuItem.Click += new System.EventHandler(this.resetConfigurationsToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // deviceInfoToolStripMenuItem
            // 
            resources.ApplyResources(this.deviceInfoToolStripMenuItem, "deviceInfoToolStripMenuItem");
            this.deviceInfoToolStripMenuItem.Name = "deviceInfoToolStripMenuItem";
            this.deviceInfoToolStripMenuItem.Click += new System.EventHandler(this.deviceInfoToolStripMenuItem_Click);
            // 
            // gSMModemToolStripMenuItem
            // 
            this.gSMModemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gsmModemConnectToolStripMenuItem,
            this.autoConnectModemToolStripMenuItem});
            this.gSMModemToolStripMenuItem.Name = "gSMModemToolStripMenuItem";
            resources.ApplyResources(this.gSMModemToolStripMenuItem, "gSMModemToolStripMenuItem");
            // 
            // gsmModemConnectToolStripMenuItem
            // 
            resources.ApplyResources(this.gsmModemConnectToolStripMenuItem, "gsmModemConnectToolStripMenuItem");
            this.gsmModemConnectToolStripMenuItem.Name = "gsmModemConnectToolStripMenuItem";
            this.gsmModemConnectToolStripMenuItem.Click += new System.EventHandler(this.gsmModemConnectToolStripMenuItem_Click);
            // 
            // autoConnectModemToolStripMenuItem
            // 
            this.autoConnectModemToolStripMenuItem.CheckOnClick = true;
            this.autoConnectModemToolStripMenuItem.Name = "autoConnectModemToolStripMenuItem";
            resources.ApplyResources(this.autoConnectModemToolStripMenuItem, "autoConnectModemToolStripMenuItem");
            this.autoConnectModemToolStripMenuItem.Click += new System.EventHandler(this.autoConnectModemToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLocationOnMapToolStripMenuItem,
            this.toolStripSeparator8,
            this.optionsToolStripMenuItem,
            this.toolStripSeparator14,
            this.advancedConfigurationToolStripMenuItem,
            this.updateToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // showLocationOnMapToolStripMenuItem
            // 
            this.showLocationOnMapToolStripMenuItem.Name = "showLocationOnMapToolStripMenuItem";
            resources.ApplyResources(this.showLocationOnMapToolStripMenuItem, "showLocationOnMapToolStripMenuItem");
            this.showLocationOnMapToolStripMenuItem.Click += new System.EventHandler(this.showLocationOnMapToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // advancedConfigurationToolStripMenuItem
            // 
            this.advancedConfigurationToolStripMenuItem.Name = "advancedConfigurationToolStripMenuItem";
            resources.ApplyResources(this.advancedConfigurationToolStripMenuItem, "advancedConfigurationToolStripMenuItem");
            this.advancedConfigurationToolStripMenuItem.Click += new System.EventHandler(this.advancedConfigurationToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            resources.ApplyResources(this.updateToolStripMenuItem, "updateToolStripMenuItem");
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.toolStripSeparator5,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            resources.ApplyResources(this.indexToolStripMenuItem, "indexToolStripMenuItem");
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // smsShowAllOnMapToolStripButton
            // 
            this.smsShowAllOnMapToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.smsShowAllOnMapToolStripButton, "smsShowAllOnMapToolStripButton");
            this.smsShowAllOnMapToolStripButton.Name = "smsShowAllOnMapToolStripButton";
            this.smsShowAllOnMapToolStripButton.Click += new System.EventHandler(this.smsShowAllOnMapToolStripButton_Click);
            // 
            // localizedHelpProvider1
            // 
            this.localizedHelpProvider1.HelpFile = "EN_help.chm";
            resources.ApplyResources(this.localizedHelpProvider1, "localizedHelpProvider1");
            // 
            // trayNotifyIcon
            // 
            resources.ApplyResources(this.trayNotifyIcon, "trayNotifyIcon");
            this.trayNotifyIcon.Click += new System.EventHandler(this.trayNotifyIcon_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.localizedHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.navigationSplitContainer.Panel1.ResumeLayout(false);
            this.navigationSplitContainer.Panel2.ResumeLayout(false);
            this.navigationSplitContainer.ResumeLayout(false);
            this.gradientPanel111.ResumeLayout(false);
            this.userProfilesSplitContainer.Panel1.ResumeLayout(false);
            this.userProfilesSplitContainer.Panel2.ResumeLayout(false);
            this.userProfilesSplitContainer.ResumeLayout(false);
            this.mainButtonsPanel.ResumeLayout(false);
            this.navigationPane.ResumeLayout(false);
            this.mapsNavigationPanePage.ResumeLayout(false);
            this.mapsSplitContainer.Panel1.ResumeLayout(false);
            this.mapsSplitContainer.Panel2.ResumeLayout(false);
            this.mapsSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
            this.trackListViewGradientPanel.ResumeLayout(false);
            this.smsNavigationPanePage.ResumeLayout(false);
            this.smsGradientPanel.ResumeLayout(false);
            this.configurationNavigationPanePage.ResumeLayout(false);
            this.configurationGradientPanel.ResumeLayout(false);
            this.configurationGradientPanel.PerformLayout();
            this.smsToolStrip.ResumeLayout(false);
            this.smsToolStrip.PerformLayout();
            this.configToolStrip.ResumeLayout(false);
            this.configToolStrip.PerformLayout();
            this.navigationToolStrip.ResumeLayout(false);
            this.navigationToolStrip.PerformLayout();
            this.mapToolStrip.ResumeLayout(false);
            this.mapToolStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
