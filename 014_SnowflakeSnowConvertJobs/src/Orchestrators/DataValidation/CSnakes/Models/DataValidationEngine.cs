namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

/// <summary>
/// Strategy tag for data-validation execution.
/// </summary>
/// <remarks>
/// Two engines coexist:
/// <list type="bullet">
///   <item><description><see cref="ShellProcess"/> — run validation in a separate Python process.</description></item>
///   <item><description><see cref="CSnakes"/> — run validation in-process through CSnakes.</description></item>
/// </list>
/// </remarks>
public enum DataValidationEngine
{
    /// <summary>
    /// Explicit numbers keep stored or serialized values stable when members are added.
    /// </summary>
    ShellProcess = 0,
    /// <summary>
    /// CSnakes runs validation inside this process rather than spawning Python.
    /// </summary>
    CSnakes = 1,
}
