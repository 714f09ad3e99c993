using System.Collections.Generic;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Messages;

namespace GH1x00Configurator.Common.MessageMapping
{
    /// <summary>
    /// Builds views over the messages of the active configuration. Each call gives new views over
    /// the same message objects, so edits through any view reach the configuration.
    /// </summary>
    public static class MessageViewFactory
    {
        /// <summary>
        /// One view per geofence zone message, in the configuration's order; empty when there is
        /// no active configuration.
        /// </summary>
        public static IList<GeoMessageView> GeofenceViewList
        {
            get
            {
                List<GeoMessageView> views = new List<GeoMessageView>();
                ConfigMessages configuration = ConfigManager.Instance.ActiveConfiguration;
                if (configuration != null)
                {
                    foreach (ConfigMessage message in configuration.FindByType(ConfigMessageType.GeoFenceZones))
                    {
                        views.Add(new GeoMessageView(message));
                    }
                }
                return views;
            }
        }

        /// <summary>
        /// The view of the geofence/GPS parameter message, or null when the active configuration
        /// has none.
        /// </summary>
        public static GpsMessageView GpsView
        {
            get
            {
                ConfigMessages configuration = ConfigManager.Instance.ActiveConfiguration;
                ConfigMessage message = configuration == null ? null : configuration.FindFirstByType(ConfigMessageType.GeoFenceParameters);
                return message == null ? null : new GpsMessageView(message);
            }
        }
    }
}
