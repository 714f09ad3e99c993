/*
 * A user control with one link. Clicking it turns on geofencing in the shared GPS message view,
 * then raises EnableGeofencingClick so the host can react.
 */
using System;
using System.Windows.Forms;

using GH1x00Configurator.Common;
using GH1x00Configurator.Common.MessageMapping;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Properties;
using System.Resources;

namespace GH1x00Configurator.GUI
{
    public partial class GeofenceStartPanel : UserControl
    {
        public GeofenceStartPanel()
        {
            InitializeComponent();
        }

        #region Public Events
        public event EventHandler EnableGeofencingClick;
        #endregion

        #region Protected Methods
        protected virtual void OnEnableGeofencingClick()
        {
            // Raised with this panel as sender and no extra data; when no handler is attached,
            // nothing happens.
            if (EnableGeofencingClick != null)
                EnableGeofencingClick(this, EventArgs.Empty);
        }
        #endregion

        #region Private Methods
        private void enableGeofencingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            // If the factory has no GPS view, the click does nothing and the event is not raised.
            GpsMessageView view = MessageViewFactory.GpsView;
            if (view != null)
            {
                view.EnableGeofencing = true;
                OnEnableGeofencingClick();
            }
        }
        #endregion
    }
}
