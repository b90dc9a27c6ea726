/*
 * Static helpers that classify a query's report status from its text when it cannot be repointed
 * automatically.
 */
using System;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;

namespace Miberia.Snow.PowerBIRepointing;

public class StatusReportClassification
{
    /// <summary>
    /// Queries containing SQL database calls for the source language become PartiallySupported with
    /// a manual-review note. All others become Unmodified with the "no native connector" note.
    /// </summary>
    public static void CheckForUnsupportedOrUnmodifiedQuery(string str, PowerBiReportEntryBuilder entryBuilder, SourceLanguage sourceLanguage)
    {
        var containsSqlDatabaseCalls = SourceConnectorMapper.ContainsSqlDatabaseCalls(str, sourceLanguage);
        entryBuilder.Status = containsSqlDatabaseCalls ? EtlAndBiRepointStatus.PartiallySupported : EtlAndBiRepointStatus.Unmodified;
        if (entryBuilder.Status.Equals(EtlAndBiRepointStatus.Unmodified))
            entryBuilder.PendingWorkDescription = "No native database connector identified. Repointing is likely not needed. Please confirm.";
        else
            entryBuilder.PendingWorkDescription = containsSqlDatabaseCalls ? "Examine query manually to ensure and change it to point to Snowflake." : string.Empty;
    }

    /// <summary>
    /// A case-sensitive ordinal search for the SSC-EWI-0001 marker. Null or empty SQL gives false.
    /// </summary>
    public static bool ContainsUnrecognizedTokenError(string? migratedSql) =>
        !string.IsNullOrEmpty(migratedSql) &&
        migratedSql.Contains("SSC-EWI-0001", StringComparison.Ordinal);
}
