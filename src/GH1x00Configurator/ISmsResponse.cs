using System;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator
{
    /// <summary>
    /// Interface for parsed SMS responses of the device
    /// </summary>
    public interface ISmsResponse
    {
        #region Properties

        /// <summary>
        /// Gets or sets ID of the tracker that sent message
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Gets or sets IMEI of the tracker that sent message
        /// </summary>
        string Imei { get; set; }
        
        /// <summary>
        /// Gets or sets time when phone sent message
        /// </summary>
        string Time { get; set; }

        /// <summary>
        /// Gets or sets original SMS message from hhich all the other data were parsed
        /// </summary>
        SmsMessage Message { get; set; }

        /// <summary>
        /// Gets or sets latitude value
        /// </summary>
        double Latitude { get; set; }

        /// <summary>
        /// Gets or sets longitude value
        /// </summary>
        double Longitude { get; set; }

        /// <summary>
        /// Gets or sets numbers of satelites __currently used__
        /// </summary>
        int Satellites { get; set; }

        /// <summary>
        /// Gets or sets values, from which one can determine current cell
        /// on which phone is attached to
        /// </summary>
        string Cell { get; set; }

        /// <summary>
        /// Gets or sets battery level of a phone
        /// </summary>
        int BatLevel { get; set; }

        /// <summary>
        /// Gets or sets status of a baterry
        /// </summary>
        string BatStatus { get; set; }

        /// <summary>
        /// Gets or sets FM ana FM pro firmware version
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// Gets or sets GSM signal level 
        /// </summary>
        int SignalLevel { get; set; }

        /// <summary>
        /// Gets or sets currently active profile number
        /// </summary>
        int ActiveProfile { get; set; }

        /// <summary>
        /// Gets or sets what types of data were sent along with SMS
        /// </summary>
        SmsResponseDataType SmsResponseDataType { get; set; }

        /// <summary>
        /// Gets or sets operator name (defined with MCC & MNC parameters)
        /// </summary>
        int Operator { get; set; }

        /// <summary>
        /// Gets or sets what geofence was crossed
        /// </summary>
        string Geofence { get; set; }

        /// <summary>
        /// Gets or sets what event was defined as occured in unit's console
        /// </summary>
        int Live { get; set; }

        /// <summary>
        /// Gets or sets type of message (as in Alarm, geofence, fixture, etc.)
        /// </summary>
        SmsResponseType SmsResponseType { get; set; }
        #endregion

        /// <summary>
        /// Shows recieved message on map
        /// </summary>
        void ShowOnMap();
    }
}
