/*
 * Invalid is 0 and so the default; Issue ends the sequence at 25, and the three trailing names
 * reuse existing values.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public enum MappingStatusKind
{
    Invalid,
    Direct,
    Partial,
    Helper,
    DirectHelper,
    RenameHelper,
    NotDefined,
    NotSupported,
    Rename,
    Transformation,
    WorkAround,
    Pending,
    NotMapped,
    MissingDependency,
    Unknown,
    Recursive,
    // The statuses the Python replacers (111 PyReplacerBase) decide on.
    Ready,
    EwiOverLoad,
    NotRequired,
    NeedsReview,
    NotStarted,
    WorkInProgress,
    Blocked,
    NeedsHelp,
    NeedsRecord,
    Issue,
    /// <summary>
    /// Aliases equal their targets (NotSupported 7, Partial 2, NotMapped 12), so a switch cannot
    /// list both names as cases.
    /// </summary>
    Unsupported = NotSupported,
    PartiallySupported = Partial,
    MissingMapping = NotMapped,
}
