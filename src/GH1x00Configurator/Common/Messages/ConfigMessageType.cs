namespace GH1x00Configurator.Common.Messages
{
    /// <summary>
    /// The kinds of configuration messages a tracker keeps. One kind may be known under several
    /// names; such names share one value.
    /// </summary>
    public enum ConfigMessageType
    {
        GeneralSettings,
        /// <summary>
        /// Geofence and GPS parameters (Params[0] "1" = geofencing on).
        /// </summary>
        GeoFenceParameters,
        GH3000_GPS_PARAMS = GeoFenceParameters,
        /// <summary>
        /// One geofence zone: Params[0] "1" = enabled, [1] name, [2]/[3] centre latitude/longitude,
        /// [4]/[5] radius/thickness in device units of 10 m.
        /// </summary>
        GeoFence,
        GeoFenceZones = GeoFence,
        GH3000_GEO_ZONE_PARAMS = GeoFence,
        /// <summary>
        /// One SMS request (FormatedCode "RQSTn"): Params[0] the command text, [4] "1" when it needs
        /// the password.
        /// </summary>
        SMS
    }
}
