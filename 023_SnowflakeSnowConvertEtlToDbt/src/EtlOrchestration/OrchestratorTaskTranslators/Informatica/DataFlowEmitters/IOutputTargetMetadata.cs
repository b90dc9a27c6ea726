namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>
/// Optional metadata implemented by every PC mapping emitter so generic translators
/// can route output without hard-coding emitter-specific identity.
/// </summary>
public interface IOutputTargetMetadata
{
    /// <summary>
    /// Generic translators route output by this value instead of checking the emitter's type.
    /// </summary>
    EtlOutputTarget OutputTarget { get; }
}
