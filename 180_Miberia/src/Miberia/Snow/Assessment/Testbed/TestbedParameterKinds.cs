namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of TestbedExecutableParameter.kind. Wire form is the snake_case string
/// (repo convention for enum-like constant records).
/// </summary>
public static class TestbedParameterKinds
{
    /// <summary>
    /// Wire values of the parameter kind; any value outside these three is not part of the
    /// vocabulary.
    /// </summary>
    public const string Harness = "harness";
    public const string TableValued = "table_valued";
    public const string BusinessScalar = "business_scalar";
}
