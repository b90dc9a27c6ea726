/*
 * Chooses one configurator for each pipeline element and hands it the job of building the
 * Transformation model. The constructor sorts the injected configurators by kind into a
 * conditional group, an element group and one default. CreateAndConfigure asks the conditional
 * group first, then the element group, and otherwise uses the default. Within a group, the first
 * applicable configurator in enumeration order wins.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public class TransformationConfiguratorRegistry<T, TProjectionContext>
    : ITransformationConfiguratorRegistry<T, TProjectionContext>,
        IEtlComponentConfiguratorRegistry<T, Transformation, TProjectionContext>
    where TProjectionContext : IDagProjectionContext
{
    readonly IEnumerable<ITransformationConfigurator<T, TProjectionContext>> elementConfigurators;
    readonly IEnumerable<ITransformationConfigurator<T, TProjectionContext>> elementWithConditionConfigurators;
    readonly ITransformationConfigurator<T, TProjectionContext> defaultConfigurator;

    public TransformationConfiguratorRegistry(
        IEnumerable<ITransformationConfigurator<T, TProjectionContext>> configurators
    )
    {
        // Where is deferred, so both filtered sequences enumerate the injected collection again on
        // every CreateAndConfigure call.
        elementConfigurators = configurators.Where(configurator =>
            configurator.Kind == ConfiguratorKind.DefaultPipelineElement
        );
        elementWithConditionConfigurators = configurators.Where(configurator =>
            configurator.Kind == ConfiguratorKind.PipelineElementAndCondition
        );
        // Single throws InvalidOperationException unless exactly one Default-kind configurator is
        // supplied, so zero or duplicate defaults fail at construction.
        defaultConfigurator = configurators.Single(configurator =>
            configurator.Kind == ConfiguratorKind.Default
        );
    }

    public Transformation CreateAndConfigure(
        T pipelineElement,
        TProjectionContext context
    )
    {
        var pipelineAndConditionConfigurator = elementWithConditionConfigurators
           .FirstOrDefault(c => c.IsApplicable(pipelineElement, context));

        var pipelineElementConfigurator = elementConfigurators
           .FirstOrDefault(c => c.IsApplicable(pipelineElement, context));
        // The precedence is conditional match, then element match, then default, so a conditional
        // configurator always beats an element configurator that also applies.
        var configurator = pipelineAndConditionConfigurator
                           ?? pipelineElementConfigurator
                           ?? defaultConfigurator
            ;
        return configurator.CreateAndConfigure(pipelineElement, context);
    }
}
