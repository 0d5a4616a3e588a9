// Stand-in for the outside ConvertGPS library (it can't be had here): only the members that
// SelroRo calls. The projection from WGS84 to UTM is handed on to the NuGet package ProjNET.
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace ConvertGPS
{
    public class LatLng
    {
        public double Latitude;
        public double Longitude;
        public int Zone;

        public LatLng(double latitude, double longitude, int zone)
        {
            Latitude = latitude;
            Longitude = longitude;
            Zone = zone;
        }
    }

    public class UTM
    {
        public double Easting;
        public double Northing;
    }

    public class GPS
    {
        /// <summary>
        /// WGS84 latitude/longitude to UTM in the zone given, northern hemisphere.
        /// </summary>
        public UTM ToUTM(LatLng latLng)
        {
            ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                GeographicCoordinateSystem.WGS84, ProjectedCoordinateSystem.WGS84_UTM(latLng.Zone, true));
            double[] point = transformation.MathTransform.Transform(new[] { latLng.Longitude, latLng.Latitude });
            return new UTM { Easting = point[0], Northing = point[1] };
        }
    }
}
