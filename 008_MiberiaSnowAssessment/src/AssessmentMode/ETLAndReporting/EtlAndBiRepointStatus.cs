namespace Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

/// <summary>
/// Repointing status of an ETL or BI item.
/// </summary>
public enum EtlAndBiRepointStatus
{
    /// <summary>
    /// Outcome of repointing one ETL or BI item.
    /// </summary>
    Repointed,
    Unsupported,
    PartiallySupported,
    Unmodified,
    // The outcomes the SSIS connection repointing (067) reports: a connection manager or component
    // repointed (Success), partly repointed (PartialSuccess) or left alone (Skipped); and per
    // connection, mapped to a Snowflake connection (Mapped), of a kind not repointed (NotSupported)
    // or already pointing where it should (Unchanged).
    Success,
    PartialSuccess,
    Skipped,
    Mapped,
    NotSupported,
    Unchanged,
}
