namespace Miberia.Common.Controller.Constants;

/// <summary>
/// Contains the pipe name constants values of two sided pipes between FrontEnd and Controller.
/// </summary>
public static class PipeNameConstants
{
    /// <summary>
    /// The pipe name of the command line from FrontEnd to Controller.
    /// </summary>
    public const string SPK = "spk";
    /// <summary>
    /// The pipe name of the command line from Controller to FrontEnd.
    /// </summary>
    public const string SCD = "scd";
}
