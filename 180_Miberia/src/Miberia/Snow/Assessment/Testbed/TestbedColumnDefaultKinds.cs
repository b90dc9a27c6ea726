namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of ColumnDefault.kind. Wire form is the snake_case string (repo
/// convention for enum-like constant records).
/// </summary>
public static class TestbedColumnDefaultKinds
{
    /// <summary>
    /// These strings are matched by value on the wire, so changing any text here desynchronises
    /// agents and the materializer.
    /// </summary>
    public const string CurrentTime = "current_time";
    public const string GeneratedId = "generated_id";
    public const string Session = "session";
    public const string Constant = "constant";
    /// <summary>
    /// Catch-all for a default whose kind could not be classified.
    /// </summary>
    public const string Unknown = "unknown";
}
