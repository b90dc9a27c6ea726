namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Why a <c>TestbedHttpSink</c>'s load target could not be resolved:
/// <list type="bullet">
/// <item>The two table codes: the target table is unresolved or not in the registry.</item>
/// <item>The two <c>Mapping</c> codes: the column map is unresolved or only positional.</item>
/// <item>Ambiguous across conforming samples.</item>
/// </list>
/// A closed wire vocabulary; serializes as the snake_case string. Codes wear their
/// invocation prefix.
/// </summary>
[System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<Miberia.Snow.Assessment.Testbed.Models.TestbedHttpSinkIssue>))]
public enum TestbedHttpSinkIssue
{
    /// <summary>
    /// Every sink code carries the sink_ prefix on the wire; the member names drop it.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_table_unresolved")]
    TableUnresolved,

    /// <summary>
    /// A table name was resolved but is absent from the registry.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_table_not_in_registry")]
    TableNotInRegistry,

    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_mapping_unresolved")]
    MappingUnresolved,

    /// <summary>
    /// The column map exists only by position, not by name.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_mapping_ordinal")]
    MappingOrdinal,

    /// <summary>
    /// Conforming samples disagree on the target.
    /// </summary>
    [System.Text.Json.Serialization.JsonStringEnumMemberName("sink_ambiguous")]
    Ambiguous
}
