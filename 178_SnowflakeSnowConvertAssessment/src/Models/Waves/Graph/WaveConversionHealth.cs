using System.Collections.Immutable;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// How convertible the objects survived by a change set are — the package's
/// conversion verdict, the same Clean / RequiresAttention / NotConverted
/// classification every other surface reports for an object or a database.
/// </summary>
public sealed record WaveConversionHealth
{
    /// <summary>
    /// Objects whose conversion came out with nothing to fix; the three counts split the survivors
    /// between them.
    /// </summary>
    public required int Clean { get; init; }
    public required int RequiresAttention { get; init; }
    /// <summary>
    /// Survivors that were not converted at all; they raise no conversion messages, so they add
    /// nothing to EwiCount.
    /// </summary>
    public required int NotConverted { get; init; }
    /// <summary>
    /// Conversion messages (EWIs) raised across the converted survivors.
    /// </summary>
    public required int EwiCount { get; init; }
}

/// <summary>
/// The candidate "tier" an object belongs to — how the work divides when BI,
/// ETL, and SQL are converted by different people/teams.
/// </summary>
public static class WaveCandidateTiers
{
    /// <summary>
    /// These exact lowercase strings are the tier values reported elsewhere, so renaming one
    /// changes what consumers match on.
    /// </summary>
    public const string Bi = "bi";
    public const string Etl = "etl";
    public const string Sql = "sql";
    /// <summary>
    /// The display and bucket order of the tiers: BI, ETL, SQL.
    /// </summary>
    public static readonly IReadOnlyList<string> InOrder = [Bi, Etl, Sql];
}
