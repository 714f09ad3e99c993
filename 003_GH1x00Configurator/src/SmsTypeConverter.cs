using System.Collections.Generic;

namespace GH1x00Configurator
{
    internal sealed class SmsTypeConverter
    {
        private SmsTypeConverter()
        { }

        public static ICollection<SmsResponseType> GetSmsResponseTypes(SmsEventType smsEventType)
        {
            List<SmsResponseType> enumNames = new List<SmsResponseType>();

            // None is always offered first, even when no event bit is set.
            if (true)
                enumNames.Add(SmsResponseType.None);

            // Flags are checked in a fixed order; for Alarm | Geofence the result is None, Alarm,
            // Geofence.
            if ((smsEventType & SmsEventType.Alarm) == SmsEventType.Alarm)
                enumNames.Add(SmsResponseType.Alarm);

            if ((smsEventType & SmsEventType.Fixture) == SmsEventType.Fixture)
                enumNames.Add(SmsResponseType.Fixture);

            if ((smsEventType & SmsEventType.Geofence) == SmsEventType.Geofence)
                enumNames.Add(SmsResponseType.Geofence);

            if ((smsEventType & SmsEventType.Information) == SmsEventType.Information)
                enumNames.Add(SmsResponseType.Information);

            return enumNames;
        }
    }
}
