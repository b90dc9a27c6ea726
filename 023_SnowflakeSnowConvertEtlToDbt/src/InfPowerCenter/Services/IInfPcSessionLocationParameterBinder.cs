namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Rewrites Informatica global-parameter references inside an override value using the bindings
/// declared at the top of the workflow XML — or, as a fallback, using the <c>pmcmd</c>-resolved
/// values that can be registered via <c>SetParameterForCurrentWorkflow</c>. The target side of
/// overrides often references parameters like <c>$InformParam2.OWNER</c> while lookup /
/// source overrides hardcode the database directly; the binder lets every side resolve consistently
/// regardless of which form the user wrote.
/// </summary>
public interface IInfPcSessionLocationParameterBinder
{
    /// <summary>
    /// The workflow's declared bindings are tried first and pmcmd-registered values after, so every
    /// override side resolves the same way.
    /// </summary>
    string Bind(string rawValue);
}
