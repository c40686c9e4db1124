namespace Zaldetor.Model.Measurements
{
    /// <summary>
    /// One part of a measurement, as listed in a measurement data download request.
    /// </summary>
    public class MeasurementPart
    {
    }
}
