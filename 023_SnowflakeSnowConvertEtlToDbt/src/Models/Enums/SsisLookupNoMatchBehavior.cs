namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

/// <summary>
/// How a Lookup component reacts when an input row has no matching reference row.
/// </summary>
public enum SsisLookupNoMatchBehavior
{
    /// <summary>
    /// Fail the component.
    /// </summary>
    FailComponent = 0,

    /// <summary>
    /// Ignore the failure; the row passes through with no reference columns.
    /// </summary>
    IgnoreFailure = 1,

    /// <summary>
    /// Redirect rows with no match to the no-match output.
    /// </summary>
    RedirectToNoMatch = 2,

    /// <summary>
    /// Redirect rows with no match to the error output. 
    /// </summary>
    RedirectToError = 3
}
