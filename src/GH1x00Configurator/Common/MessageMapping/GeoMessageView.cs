using System;
using System.ComponentModel;
using System.Globalization;
using GH1x00Configurator.Common.Messages;

namespace GH1x00Configurator.Common.MessageMapping
{
    /// <summary>
    /// One geofence zone message seen as a zone: Params[0] "1" = enabled, [1] name, [2]/[3] centre
    /// latitude/longitude (invariant text), [4]/[5] radius/thickness in device units of 10 m,
    /// shown here in metres. Every set that changes a value marks the message changed and raises
    /// PropertyChanged.
    /// </summary>
    public class GeoMessageView : INotifyPropertyChanged
    {
        /// <summary>
        /// Metres in one device unit of the radius and thickness parameters.
        /// </summary>
        public const double MetresPerDeviceUnit = 10;

        private readonly ConfigMessage message;

        public GeoMessageView(ConfigMessage message)
        {
            this.message = message;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Number
        {
            get { return message.Number; }
        }

        public string ZoneName
        {
            get { return message.Params[1].Value; }
            set { SetParam(1, value, "ZoneName"); }
        }

        public bool Enabled
        {
            get { return message.Params[0].Value == "1"; }
            set { SetParam(0, value ? "1" : "0", "Enabled"); }
        }

        public double CentreLatitude
        {
            get { return ReadNumber(2); }
            set { SetParam(2, Math.Round(value, 6).ToString(CultureInfo.InvariantCulture), "CentreLatitude"); }
        }

        public double CentreLongitude
        {
            get { return ReadNumber(3); }
            set { SetParam(3, Math.Round(value, 6).ToString(CultureInfo.InvariantCulture), "CentreLongitude"); }
        }

        /// <summary>
        /// Radius in metres, stored rounded to the device unit of 10 m.
        /// </summary>
        public double Radius
        {
            get { return ReadNumber(4) * MetresPerDeviceUnit; }
            set { SetParam(4, ToDeviceUnits(value), "Radius"); }
        }

        /// <summary>
        /// Fence thickness in metres, stored rounded to the device unit of 10 m.
        /// </summary>
        public double FenceThickness
        {
            get { return ReadNumber(5) * MetresPerDeviceUnit; }
            set { SetParam(5, ToDeviceUnits(value), "FenceThickness"); }
        }

        private static string ToDeviceUnits(double metres)
        {
            return ((long)Math.Round(metres / MetresPerDeviceUnit, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An empty or unreadable parameter reads as 0.
        /// </summary>
        private double ReadNumber(int index)
        {
            double value;
            double.TryParse(message.Params[index].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private void SetParam(int index, string value, string propertyName)
        {
            if (message.Params[index].Value != value)
            {
                message.Params[index].Value = value;
                message.Changed = true;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
