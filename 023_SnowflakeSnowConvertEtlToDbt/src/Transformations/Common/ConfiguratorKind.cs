namespace Snowflake.SnowConvert.EtlToDbt.Transformations.Common;

/// <summary>
/// Classifies a transformation configurator for the template-dispatch ladder.
/// </summary>
public enum ConfiguratorKind
{
    /// <summary>
    /// A non-element source model.
    /// </summary>
    Default,

    /// <summary>
    /// Consumes <c>PipelineElement</c> specifically.
    /// </summary>
    DefaultPipelineElement,

    /// <summary>
    /// Consumes <c>PipelineElementAndCondition</c>.
    /// </summary>
    PipelineElementAndCondition,
}
