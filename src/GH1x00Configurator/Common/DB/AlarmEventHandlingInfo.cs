using System;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// What the user wants to be told when the profile's tracker raises an alarm.
    /// </summary>
    [Serializable]
    public class AlarmEventHandlingInfo
    {
        /// <summary>
        /// Free text shown in the alarm pop-up (who to call, what to do).
        /// </summary>
        public string EmergencyBriefs { get; set; }
    }
}
