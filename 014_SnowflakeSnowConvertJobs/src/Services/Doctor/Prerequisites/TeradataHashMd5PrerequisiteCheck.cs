/*
 * Probes the Teradata source to confirm that the HASH_MD5 function called by L3 row validation and
 * by the adoption row check is callable there. RunAsync takes the function name, if any, from the
 * validation config and hands it to ProbeAsync with the credentials and the reachability note.
 * ProbeAsync returns Skipped before sending any query when there is no connection, when the
 * connection is not Teradata, or when the source is unreachable from this host; otherwise one
 * probe query decides Pass or Fail. The probe SQL and the suggestion for a configured function
 * come from DoctorService.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// L3 row validation hashes Teradata rows with <c>HASH_MD5</c>, a UDF installed in the source
/// database. Without it the run fails at hashing time, which happens after extraction.
/// </summary>
internal sealed class TeradataHashMd5PrerequisiteCheck : ISourcePrerequisiteCheck
{
    readonly ISourceQueryService _sourceQuery;

    public TeradataHashMd5PrerequisiteCheck(ISourceQueryService sourceQuery) => _sourceQuery = sourceQuery;

    public bool Applies(SourcePrerequisiteContext context) => AppliesTo(context);
    /// <summary>
    /// True so that the runner counts this check as one that queries the source whenever it
    /// applies.
    /// </summary>
    public bool QueriesSource => true;

    // The adoption row check hashes with HASH_MD5 too, so the check applies when either
    // L3 row validation or the adoption row check is requested.
    public static bool AppliesTo(SourcePrerequisiteContext context) =>
        ((WorkflowPrerequisiteFacts.IsValidation(context.ConfigContent)
          && WorkflowPrerequisiteFacts.RequestsRowValidation(context.ConfigContent))
         || WorkflowPrerequisiteFacts.RequestsAdoptionRowCheck(context.ConfigContent))
        && (WorkflowPrerequisiteFacts.IsSourcePlatform(context.ConfigContent, "Teradata")
            || context.SourceCredentials?.DbType == Databases.Abstractions.DbType.Teradata);

    /// <summary>
    /// A null hashMd5Function means the config names no function, and the messages then refer to
    /// HASH_MD5 in the source database itself.
    /// </summary>
    public Task<DoctorCheck> RunAsync(SourcePrerequisiteContext context, CancellationToken cancellationToken) =>
        ProbeAsync(
            _sourceQuery,
            context.SourceCredentials,
            context.SourceUnreachableFromHost,
            WorkflowPrerequisiteFacts.HashMd5Function(context.ConfigContent),
            cancellationToken);

    static async Task<DoctorCheck> ProbeAsync(
        ISourceQueryService sourceQuery,
        DbCredentials? sourceCredentials,
        string? sourceUnreachableFromHost,
        string? hashMd5Function,
        CancellationToken cancellationToken)
    {
        // Built before any early return so results can share it. A null name gives install
        // instructions; a configured name gives DoctorService's wording for that function.
        var suggestion = hashMd5Function is null
            ? "Install the HASH_MD5 UDF in the Teradata database configured on the worker " +
              "([connections.source.teradata].database), or install it once and set hashMd5Function in the " +
              "validation config to DATABASE.HASH_MD5. See " +
              "https://docs.vendor.example/migrations/data-migration-validation/validate-teradata#hash_md5-udf"
            : DoctorService.TeradataConfiguredHashMd5Suggestion(hashMd5Function);

        if (sourceCredentials is null)
        {
            return new DoctorCheck
            {
                Label = "Teradata HASH_MD5",
                Status = DoctorCheckStatus.Skipped,
                Detail = "No source connection to verify HASH_MD5. Pass --source or configure the project source connection.",
                Suggestion = suggestion,
                Section = "Data validation"
            };
        }

        // Applies can be true from the config's platform alone, so the credentials may name
        // another database. This Skipped result carries no Suggestion.
        if (sourceCredentials.DbType != Databases.Abstractions.DbType.Teradata)
        {
            return new DoctorCheck
            {
                Label = "Teradata HASH_MD5",
                Status = DoctorCheckStatus.Skipped,
                Detail = $"HASH_MD5 is a Teradata L3 prerequisite; source is {sourceCredentials.DbType}.",
                Section = "Data validation"
            };
        }

        // Names the function in the Pass and Fail details, for example hashMd5Function
        // "MYDB.HASH_MD5" gives "MYDB.HASH_MD5 (hashMd5Function)".
        var location = hashMd5Function is null
            ? "HASH_MD5 in the Teradata source database"
            : $"{hashMd5Function} (hashMd5Function)";

        // The probe calls the function; without a reachable source there is nothing real to call it
        // against, and every failing source query below is this host's, not the run's.
        if (sourceUnreachableFromHost is { } unreachable)
        {
            // Checked after the credential tests but before the probe, so an unreachable source
            // gives this not-checked result and never a Fail.
            return UnreachableFromHost.PrerequisiteNotChecked(
                "Teradata HASH_MD5",
                unreachable,
                hashMd5Function is null
                    ? "HASH_MD5 is installed in the Teradata source database L3 uses"
                    : $"{hashMd5Function} is installed and callable by the source user",
                suggestion);
        }

        var probeSql = DoctorService.TeradataHashMd5ProbeSqlFor(hashMd5Function);
        // Only result.Ok decides the outcome. The rows the probe returns are never read.
        var result = await sourceQuery.ExecuteQueryAsync(sourceCredentials, probeSql, cancellationToken);

        if (result.Ok)
        {
            return new DoctorCheck
            {
                Label = "Teradata HASH_MD5",
                Status = DoctorCheckStatus.Pass,
                Detail = $"{location} is callable.",
                Section = "Data validation"
            };
        }

        // Used when the failed result carries no error message.
        var detail = result.Error?.Message ?? "HASH_MD5 is not available";

        return new DoctorCheck
        {
            Label = "Teradata HASH_MD5",
            Status = DoctorCheckStatus.Fail,
            Detail = $"L3 row validation calls {location}, but the probe failed: {detail}",
            Suggestion = suggestion,
            Section = "Data validation"
        };
    }
}
