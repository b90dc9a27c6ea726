using Snowflake.SnowConvert.Assessment.Models.AntiPatterns;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Provides per-dialect anti-pattern catalogs.
///
/// The anti-pattern analysis folder ships two kinds of catalog resources per dialect:
///   * <c>&lt;Dialect&gt;_AntiPattern_CatalogMapping.json</c> — ID → human-facing fields (summary, why it matters,
///     recommended action, severity priority, bucket, blast radius …). This is the
///     authoritative list shown in the final report and the lookup table used to enrich
///     CSV issue rows.
///   * <c>&lt;Dialect&gt;_AntiPattern_CatalogFeatures.json</c> — ID → feature-name patterns
///     used for detection (e.g. "BULK INSERT can do more than just .TXT and .CSV"). Each
///     patterns may include a <c>{ANY}</c> placeholder matching any non-delimiter run.
///
/// The "full" catalog description will eventually live in a third file (long-form
/// business copy), but is intentionally not required yet — providers merge in whatever
/// resources are present.
/// </summary>
public interface IAntiPatternCatalogProvider
{
    /// <summary>
    /// Returns the merged catalog for the requested source dialect. Entries declared in
    /// <c>&lt;Dialect&gt;_AntiPattern_CatalogFeatures.json</c> are guaranteed to have a matching <c>ID</c> in
    /// <c>&lt;Dialect&gt;_AntiPattern_CatalogMapping.json</c>. Entries only in the mapping (no features list
    /// yet) are still returned so they can surface in the report with no detections.
    /// </summary>
    IReadOnlyDictionary<string, AntiPatternCatalogEntry> GetCatalog(SourceDialect dialect);
}
