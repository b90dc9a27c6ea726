namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Schema version shared by every per-object model.
/// </summary>
public static class TestbedSchema
{
    /// <summary>
    /// Stamped as the default on every per-object model; bumping it changes what every new payload
    /// reports.
    /// </summary>
    public const int Version = 1;
}
