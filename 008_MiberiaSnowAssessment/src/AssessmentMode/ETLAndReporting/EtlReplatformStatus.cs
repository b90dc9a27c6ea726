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
    // The statuses 023's SSIS task translator registers: a disabled task or an untriggered event handler, and a triggered one.
    NotReplatformed,
    Full,
    // The status 023's SSIS runner registers for the components of a data flow that failed to convert.
    Error,
    // The status 023's SSIS assessment builder gives a Full entry that carries an SSC-EWI issue.
    NotFullGenerated,
}
