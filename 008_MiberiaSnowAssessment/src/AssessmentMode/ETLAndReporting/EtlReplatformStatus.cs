namespace Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

/// <summary>
/// Replatform status of an ETL item.
/// </summary>
public enum EtlReplatformStatus
{
    /// <summary>
    /// Outcome of replatforming one ETL item; NotApplicable marks items this status does not cover.
    /// </summary>
    Success,
    NotSupported,
    Partial,
    NotApplicable,
    // Items the ETL pre-conversion assessment (023) did not assess.
    NotAssessed,
    // The status 023's Informatica inventory collectors and sequence-generator translator register.
    Ready,
}
