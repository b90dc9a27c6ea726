namespace Miberia.Common.Controller;

/// <summary>
/// Represents the result of an assessment upload operation.
/// </summary>
public enum UploaderResult
{
    /// <summary>
    /// Upload operation failed.
    /// </summary>
    Failure = 1,

    /// <summary>
    /// Upload operation succeeded but no data was uploaded.
    /// </summary>
    SuccessNoData = 2,

    /// <summary>
    /// Upload operation succeeded and data was uploaded.
    /// </summary>
    SuccessWithData = 3
}
