namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of a parameter binding conflict. Wire form is the snake_case string
/// (repo convention for enum-like constant records).
/// </summary>
public static class ParameterBindingConflicts
{
    /// <summary>
    /// The wire carries this snake_case string, not the member name; renaming the constant's value
    /// breaks payloads already written.
    /// </summary>
    public const string PointVsRange = "point_vs_range";
}
