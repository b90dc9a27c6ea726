namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of TestbedDefault.kind. Wire form is the lowercase string (repo
/// convention for enum-like constant records).
/// </summary>
public static class TestbedDefaultKinds
{
    /// <summary>
    /// Lowercase wire form, unlike the snake_case vocabularies beside it.
    /// </summary>
    public const string Null = "null";
    public const string Literal = "literal";
    public const string Expression = "expression";
}
