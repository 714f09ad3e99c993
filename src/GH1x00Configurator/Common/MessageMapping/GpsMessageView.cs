using GH1x00Configurator.Common.Messages;

namespace GH1x00Configurator.Common.MessageMapping
{
    /// <summary>
    /// The geofence/GPS parameter message seen as its geofencing switch (Params[0] "1" = on).
    /// Turning it on or off marks the message changed.
    /// </summary>
    public class GpsMessageView
    {
        private readonly ConfigMessage message;

        public GpsMessageView(ConfigMessage message)
        {
            this.message = message;
        }

        public bool EnableGeofencing
        {
            get { return message.Params[0].Value == "1"; }
            set
            {
                string flag = value ? "1" : "0";
                if (message.Params[0].Value != flag)
                {
                    message.Params[0].Value = flag;
                    message.Changed = true;
                }
            }
        }
    }
}
