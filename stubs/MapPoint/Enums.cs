// Stand-in for the enumerations of the MapPoint ActiveX control's type library, holding only the
// members the map plug-in uses.
namespace MapPoint
{
    public enum GeoMapRegion { geoMapEurope, geoMapNorthAmerica }

    public enum GeoUnits { geoKm, geoMiles }

    public enum GeoZOrderCmd { geoSendBehindRoads }

    public enum GeoBalloonState { geoDisplayNone, geoDisplayBalloon }

    public enum GeoDataMapType { geoDataMapTypePushpin }

    public enum GeoAutoShapeType { geoShapeOval, geoShapeRadius }

    public enum GeoPrintArea { geoPrintScreen }

    public enum GeoPrintQuality { geoPrintQualityNormal }

    public enum GeoPrintOrientation { geoPrintPortrait }

    public enum GeoPointer { geoPointerDefault, geoPointerCrosshair }

    public enum GeoDragBehavior { geoDragBehaviorMarkDisabled }
}
