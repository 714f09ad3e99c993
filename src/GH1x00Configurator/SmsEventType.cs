/*
 * Bit flags for SMS event kinds, so several kinds can combine in one value.
 */
using System;

namespace GH1x00Configurator
{
    [Flags]
    public enum SmsEventType
    {
        None        = 0,
        Fixture     = 1 ,
        Alarm       = 2 ,
        Geofence    = 4 ,
        Information = 8 ,
    }
}
