namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of TestbedRange.kind. Wire form is the lowercase string (repo
/// convention for enum-like constant records).
/// </summary>
public static class TestbedRangeKinds
{
    /// <summary>
    /// Lowercase wire form; names the range type used for the sizing envelope.
    /// </summary>
    public const string Numeric = "numeric";
    public const string Date = "date";
}
