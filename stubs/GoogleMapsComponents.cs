// Stand-in for BlazorGoogleMaps (GoogleMapsComponents.Maps), which no registry serves here:
// only the members this project calls.
namespace GoogleMapsComponents.Maps
{
    /// <summary>
    /// A latitude/longitude pair in degrees.
    /// </summary>
    public class LatLngLiteral
    {
        public LatLngLiteral()
        {
        }

        public LatLngLiteral(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }

        public double Lng { get; set; }
    }
}
