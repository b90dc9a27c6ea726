namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Which form a <see cref="TestbedScriptCommand"/> takes: a parameterized
/// <c>INSERT</c> into a target table, or an artifact-style call run through
/// EXECUTE IMMEDIATE. A closed wire vocabulary; serializes as the lowercase string.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedScriptCommandKind>))]
public enum TestbedScriptCommandKind
{
    /// <summary>
    /// Lowercase wire form selects the parameterized INSERT shape.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("insert")]
    Insert,

    /// <summary>
    /// Serializes as exec; the command runs through EXECUTE IMMEDIATE.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("exec")]
    Exec
}
