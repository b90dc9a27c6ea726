using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Aligns the <b>SCAI</b> compiled schema model with the <b>Snowflake Worker/DMR</b>
/// expected vendor column shapes — the uniqueness-anchor counterpart to the
/// structural sequence fix.
///
/// <para>
/// A build materializes the SCAI SQL Server <b>compilation</b> schema set
/// (<c>objects/**/*.sql</c> — CSV and new-style SQL) into the git-ignored
/// sidecar <c>.sc/sql-server-compilation-schemas/schemas.json</c>. Alignment
/// rewrites that file in place: for every target key the Worker looks up, it
/// appends a vendor <see cref="DataMigration.Contracts.SemanticModels.ColumnDto"/>
/// (isNullable=false) that carries the same PRIMARY KEY constraint as the
/// matching business column. The Worker does NOT prepend OC metadata — it reads
/// the provided schema as the COMPLETE key (structural sequence fix) — so the
/// engine MUST supply the vendor column fully shaped. The appended vendor does not
/// affect the SCAI report — the schema id is never re-stamped, and the file stays git-clean.
///
/// </para>
/// <para>
/// When the <b>open_by_guid</b> extension is enabled
/// (<c>open_by_guid.enabled = true</c> in the resolved settings, CLI
/// <c>--enable-open-by-guid</c>), <b>one</b> <c>CHECKSUM( unique_id)</c>
/// physical key is appended per table — a persistent, non-NULL, GUID-range
/// identity. There is no per-column vendor any more: the old one-per-<c>_OC_</c>-column
/// step is replaced by the single per-table key.
/// </para>
/// </summary>
public interface IEtlSchemaAlignmentService
{
    /// <summary>
    /// Rewrites the compilation-schema sidecar under projectRoot in place.
    /// </summary>
    Result Align(string projectRoot);
}
