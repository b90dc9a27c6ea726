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
}
