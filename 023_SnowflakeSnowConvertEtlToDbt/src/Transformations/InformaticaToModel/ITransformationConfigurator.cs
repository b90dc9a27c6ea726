/*
 * Configurator contract, contravariant in source and context: IsApplicable tests a source,
 * CreateAndConfigure builds its Transformation, and Kind classifies it.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public interface ITransformationConfigurator<in TSource, in TContext>
{
    Transformation CreateAndConfigure(TSource source, TContext context);

    bool IsApplicable(TSource pipelineElement, TContext context);

    ConfiguratorKind Kind { get; }
}
