namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// Query operations shared by the runtime (Python <c>waves.query</c>, PR #184) and the
/// ASP.NET controller: the closed verb set the query endpoint accepts. Mirrors the design
/// file's operations; the runtime validates the named ones
/// (upstream/downstream/closure/roots/flow) with the object neighborhood of PR #185.
/// </summary>
public enum WavesQueryOperation
{
    /// <summary>
    /// Only Upstream through Flow are named as runtime-validated against the object neighborhood.
    /// Schemas, Sinks, Relations and Find are accepted verbs without that check.
    /// </summary>
    Schemas,
    Sinks,
    Relations,
    Find,
    Upstream,
    Downstream,
    Closure,
    Roots,
    Flow
}

/// <summary>Closed vocabulary of normalized relation kinds (plan §4.3).</summary>
public static class WaveRelationKinds
{
    /// <summary>
    /// ReadsWrites is its own kind, not a combination of Reads and Writes; consumers must match
    /// these exact strings.
    /// </summary>
    public const string ReadsWrites = "readsWrites";
    public const string Writes = "writes";
    public const string Reads = "reads";
    public const string References = "references";
}

/// <summary>Closed vocabulary of unit categories (plan §4.2/§5.15).</summary>
public static class WaveUnitCategories
{
    public const string Sql = "sql";
    public const string Etl = "etl";
    public const string Script = "script";
    public const string Bi = "bi";
    public const string Other = "other";
}
