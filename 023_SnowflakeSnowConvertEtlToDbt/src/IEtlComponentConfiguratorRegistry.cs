namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// A collection of <see cref="IEtlComponentConfigurator{TPipelineElement,TOutputNode,TProjectionContext}"/> registered by <see cref="TPipelineElement"/> element type.
/// </summary>
public interface IEtlComponentConfiguratorRegistry<in TPipelineElement, out TOutputNode, in TProjectionContext>
    where TProjectionContext : IDagProjectionContext
{
    /// <summary>
    /// The registry chooses the configurator by the element's runtime type and returns the
    /// configured output node.
    /// </summary>
    TOutputNode CreateAndConfigure(TPipelineElement pipelineElement, TProjectionContext context);
}
