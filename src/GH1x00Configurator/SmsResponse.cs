/*
 * Holds the fields parsed from one device SMS reply, such as position, cell, battery, firmware
 * version and profile, and exposes each as a read-write property for ISmsResponse. ShowOnMap is
 * its only behaviour. When the reply carries a location and a map is available, it switches the
 * main window to the maps view. It then places a pushpin on the active map showing the reply's
 * time, satellite count and cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.GSM;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Common.MessageMapping;


using GH1x00Configurator.Common.Config;
using System.Resources;
using System.Globalization;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator
{
    public class SmsResponse : ISmsResponse
    {
        /// <summary>
        /// Most of these fields back the properties below one to one. They are protected so that
        /// subclasses can fill them directly.
        /// </summary>
        protected string id;
        protected string imei;
        protected SmsMessage message;
        protected string time;
        protected double latitude;
        protected double longitude;
        protected int satellites;
        protected string cell;
        protected bool gpsDataAvailable;
        protected string batStatus;
        protected int batLevel;
        protected string version;
        protected int signalLevel;
        protected int activeProfile;
        /// <summary>
        /// Bit flags telling which kinds of data the reply contains; ShowOnMap tests the Location
        /// bit.
        /// </summary>
        protected SmsResponseDataType smsResponseDataType;
        protected int operatorNumber;
        protected string geofence;

        /// <summary>
        /// Unlike the fields above, these two are private, so subclasses reach them only through
        /// their properties.
        /// </summary>
        private int live;
        private SmsResponseType smsResponseType;

        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        public SmsMessage Message
        {
            get { return message; }
            set { message = value; }
        }

        public string Imei
        {
            get { return imei; }
            set { imei = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Cell
        {
            get { return cell; }
            set { cell = value; }
        }

        public int Satellites
        {
            get { return satellites; }
            set { satellites = value; }
        }

        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        public int BatLevel
        {
            get { return batLevel; }
            set { batLevel = value; }
        }

        public string BatStatus
        {
            get { return batStatus; }
            set { batStatus = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public int SignalLevel
        {
            get { return signalLevel; }
            set { signalLevel = value; }
        }

        public int ActiveProfile
        {
            get { return activeProfile; }
            set { activeProfile = value; }
        }

        public SmsResponseDataType SmsResponseDataType
        {
            get { return smsResponseDataType; }
            set { smsResponseDataType = value; }
        }

        public int Operator
        {
            get { return operatorNumber; }
            set { operatorNumber = value; }
        }        

        public string Geofence
        {
            get { return geofence; }
            set { geofence = value; }
        }

        public int Live
        {
            get { return live; }
            set { live = value; }
        }

        public SmsResponseType SmsResponseType
        {
            get { return smsResponseType; }
            set { smsResponseType = value; }
        }

        public virtual void ShowOnMap()
        {
            // Needs both the Location flag and an available map, or nothing happens. The test is
            // bitwise, so Location still counts when combined with other flags.
            if ((this.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location &&
                MapPanel.Default.MapAvailable)
            {
                // Prze³¹cz siê na mapê
                MainForm.Default.ShowMaps();
                // The pushpin takes ID as its identifier and builds its point with latitude before
                // longitude. Its details are three lines built from resource format strings in the
                // current culture.
                Pushpin pp = new Pushpin(ID,
                                         new GH1x00Configurator.Mapping.Point(Latitude, Longitude))
                {
                    Details = String.Format(CultureInfo.CurrentCulture, "{0}\n{1}\n{2}",
                                            new Object[] { 
                                            String.Format(CultureInfo.CurrentCulture, Resources.MapPushpinDetailsTimeFormat, Time), 
                                            String.Format(CultureInfo.CurrentCulture, Resources.MapPushpinDetailsSatellitesFormat, Satellites),
                                            String.Format(CultureInfo.CurrentCulture, Resources.MapPushpinDetailsCellFormat, Cell),
                                        })
                };
                // Alarm replies get a red rectangle; every other reply type gets a red pin.
                pp.Symbol = this.SmsResponseType == SmsResponseType.Alarm ? Symbol.RedRectangle : Symbol.RedPin;                

                // The pin is added to the map that MapPanel currently shows, found by its active
                // map id.
                MapManager.Default.Maps[MapPanel.Default.ActiveMapId].AddPushpin(pp, false, 0, true, true);
            }
            
        }
    }
}
