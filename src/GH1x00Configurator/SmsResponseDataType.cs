/*
 * Bit flags for the data fields an SMS response carried; each member is a distinct power of two,
 * so they combine with bitwise OR.
 */
using System;
namespace GH1x00Configurator
{
    [Flags()]
    public enum SmsResponseDataType
    {
        None          = 0  ,
        Location      = 1  ,
        Operator      = 2  ,
        Cell          = 4  ,
        SignalLevel   = 8  ,
        BatteryLevel  = 16 ,
        Geofence      = 32 ,
        Version       = 64 ,
        Profile       = 128,
        Live          = 256
    }
}
