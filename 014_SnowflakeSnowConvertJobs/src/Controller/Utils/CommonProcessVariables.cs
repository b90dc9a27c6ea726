namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Values shared by everything in this process that talks to the child engines.
/// </summary>
public static class CommonProcessVariables
{
    /// <summary>
    /// The pipe name the controller was built with; set once by <c>ControllerBuilder.BuildController</c>.
    /// </summary>
    public static string PipeName { get; set; } = string.Empty;
}
