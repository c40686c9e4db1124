namespace Zaldetor.Model.Misc
{
    /// <summary>
    /// A point in degrees.
    /// </summary>
    public class Coordinate
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
