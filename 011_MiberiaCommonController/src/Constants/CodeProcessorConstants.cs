namespace Miberia.Common.Controller.Constants;

/// <summary>
/// Names the remote scanner that runs the isolated code processor on assessment files.
/// </summary>
public static class CodeProcessorConstants
{
    /// <summary>
    /// The remote name of the generic scanner that runs the isolated code processor on the given to it assessment files.
    /// </summary>
    public const string GenericScanner = "GenericScanner";
}
