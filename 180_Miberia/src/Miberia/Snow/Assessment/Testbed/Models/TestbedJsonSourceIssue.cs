namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Why a <c>json_value</c> / <c>json_exists</c> occurrence's source bindings
/// are unresolved. A closed wire vocabulary; serializes as the snake_case string.
///
/// <para>The outcome is per path: one path of an occurrence may resolve while
/// another in the same occurrence declines.</para>
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedJsonSourceIssue>))]
public enum TestbedJsonSourceIssue
{
    /// <summary>
    /// Outcomes are per path, so one occurrence can carry this for one path and resolve another.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("file_path_unresolved")]
    FilePathUnresolved,

    [System.Text.Json.Serialization.JsonStringEnumMemberName("root_path_unresolved")]
    RootPathUnresolved,

    /// <summary>
    /// The path form is recognised but not handled.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("column_path_unsupported")]
    ColumnPathUnsupported
}
