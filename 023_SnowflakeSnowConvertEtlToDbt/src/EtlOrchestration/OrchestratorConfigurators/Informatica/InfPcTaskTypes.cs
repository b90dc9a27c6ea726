namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Informatica PowerCenter (POWRMART) workflow task <c>TYPE</c> values and decision options.
/// Used by workflow configurators for consistency with SSIS-side constants.
/// </summary>
public static class InfPcTaskTypes
{
    /// <summary>
    /// These are compared against the workflow TYPE values, which are upper case. Control uses
    /// mixed case, so keep each literal exactly as written.
    /// </summary>
    public const string Start = "START";
    public const string Session = "SESSION";
    public const string Worklet = "WORKLET";
    public const string Email = "EMAIL";
    public const string Decision = "DECISION";
    public const string Assignment = "ASSIGNMENT";

    /// <summary>Control task kind; <see cref="ControlOptionFailParent"/> / <see cref="ControlOptionFailMe"/> are valid instructions.</summary>
    public const string Control = "Control";

    /// <summary>
    /// These are the only instruction values accepted for the Control task kind.
    /// </summary>
    public const string ControlOptionFailParent = "Fail parent";
    public const string ControlOptionFailMe = "Fail me";
}
