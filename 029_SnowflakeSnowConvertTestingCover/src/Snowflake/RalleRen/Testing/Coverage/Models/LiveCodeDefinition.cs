/*
 * Models one coverage row as a JSON record: identifiers, a status, optional before/after DDL with
 * their checksums, the executed SQL, and two string maps used to fill placeholders. Bind rewrites
 * SQL using Bindings and DatabaseMap. BindingIdentity turns those same two maps into an
 * order-independent key. WithBodies returns a copy whose missing DDL is looked up by checksum,
 * checked through CoverageArtifactStore.Hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testing.Coverage.History;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

// Rows hold checksums and resolve the SQL at read time (WithBodies); a body is
// only accepted when its hash matches the checksum.
public sealed record LiveCodeDefinition
{
    [JsonPropertyName("procedure_id")]
    public required string ProcedureId { get; init; }

    [JsonPropertyName("test_id")]
    public required string TestId { get; init; }

    [JsonPropertyName("status")]
    public required string Status { get; init; }

    [JsonPropertyName("callable_name")]
    public string? CallableName { get; init; }

    [JsonPropertyName("before_ddl")]
    public string? BeforeDdl { get; init; }

    [JsonPropertyName("after_ddl")]
    public string? AfterDdl { get; init; }

    [JsonPropertyName("before_checksum")]
    public string? BeforeChecksum { get; init; }

    [JsonPropertyName("after_checksum")]
    public string? AfterChecksum { get; init; }

    [JsonPropertyName("executed_sql")]
    public string? ExecutedSql { get; init; }

    [JsonPropertyName("bindings")]
    public Dictionary<string, string> Bindings { get; init; } = new();

    [JsonPropertyName("database_map")]
    public Dictionary<string, string> DatabaseMap { get; init; } = new();

    /// <summary>
    /// Both maps are sorted ordinally by key before serializing, so {b:1,a:2} and {a:2,b:1} give
    /// the same string and can be compared as a key.
    /// </summary>
    [JsonIgnore]
    public string BindingIdentity => JsonSerializer.Serialize(new
    {
        Bindings = Bindings.OrderBy(pair => pair.Key, StringComparer.Ordinal),
        DatabaseMap = DatabaseMap.OrderBy(pair => pair.Key, StringComparer.Ordinal)
    });

    public string Bind(string sql)
    {
        // Each <%key%> token is replaced by its bound value, passed through DatabaseMap when
        // mapped; for example, Bindings {DB:src} with DatabaseMap {src:SRC_T} turns "<%DB%>.t"
        // into "SRC_T.t".
        foreach (var (key, value) in Bindings)
            sql = sql.Replace($"<%{key}%>", DatabaseMap.GetValueOrDefault(value, value), StringComparison.Ordinal);
        return sql;
    }

    /// <summary>
    /// DDL already set on the row is kept; only null DDL is filled, and the original record is left
    /// unchanged.
    /// </summary>
    public LiveCodeDefinition WithBodies(IReadOnlyDictionary<string, string> bodies) =>
        this with
        {
            BeforeDdl = BeforeDdl ?? Body(bodies, BeforeChecksum),
            AfterDdl = AfterDdl ?? Body(bodies, AfterChecksum)
        };

    /// <summary>
    /// Null checksum, missing entry or hash mismatch each yield null; the hash comparison ignores
    /// letter case.
    /// </summary>
    private static string? Body(IReadOnlyDictionary<string, string> bodies, string? checksum) =>
        checksum is not null
            && bodies.TryGetValue(checksum, out var body)
            && string.Equals(CoverageArtifactStore.Hash(body), checksum, StringComparison.OrdinalIgnoreCase)
                ? body
                : null;
}
