/*
 * Hosts a MapPoint ActiveX map docked to fill a user control and hands that map out through a
 * read-only property, so callers drive it directly; the enum names numeric symbol values.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AxMapPoint;
using MapPoint;
using GH1x00Configurator.Mapping;


namespace GH1x00Configurator.Mapping.MapPoint
{
    public enum MapPointSymbol
    {
        redDotBig	       = 25,
        yellowDotBig       = 26,
        greenDotBig        = 30,
        redDotSmall        = 17,
        yellowDotSmall     = 18,
        greenDotSmall      = 22
    }


    public class MapUserControl : UserControl
    {
        private AxMapPoint.AxMappointControl axMappointControl;
        private System.ComponentModel.IContainer components = null;

        public MapUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the map created in the constructor, so it is set before any caller can reach it.
        /// </summary>
        public AxMappointControl AxMapPointControl
        {
            get { return this.axMappointControl; }
        }


        /// <summary>
        /// Child controls, the map included, are released by the base Dispose through the Controls
        /// collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The map's saved OCX state is loaded from this control's resources between BeginInit and
        /// EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapUserControl));
            this.axMappointControl = new AxMapPoint.AxMappointControl();
            ((System.ComponentModel.ISupportInitialize)(this.axMappointControl)).BeginInit();
            this.SuspendLayout();
            // 
            // axMappointControl
            // 
            this.axMappointControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMappointControl.Enabled = true;
            this.axMappointControl.Location = new System.Drawing.Point(0, 0);
            this.axMappointControl.Name = "axMappointControl";
            this.axMappointControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMappointControl.OcxState")));
            this.axMappointControl.Size = new System.Drawing.Size(600, 400);
            this.axMappointControl.TabIndex = 0;
            // 
            // MapUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axMappointControl);
            this.Name = "MapUserControl";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.axMappointControl)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
