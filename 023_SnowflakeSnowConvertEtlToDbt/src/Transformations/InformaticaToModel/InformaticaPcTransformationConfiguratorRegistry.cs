/*
 * Builds the Informatica configurator registry from every exported configurator, narrowed to the
 * active output target. When the target is Snowflake Scripting, only configurators whose export
 * metadata flags Snowflake Scripting support are kept. Any other target keeps them all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;


namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfiguratorRegistry<InfPcInstanceElement, InformaticaProjectionContext>))]
[method: ImportingConstructor]
public class InformaticaPcTransformationConfiguratorRegistry(
[ImportMany]
IEnumerable<Lazy<ITransformationConfigurator<InfPcInstanceElement,
InformaticaProjectionContext>, IConfiguratorTargetMetadata>> configurators,
EtlOutputTarget activeOutputTarget)
   : TransformationConfiguratorRegistry<InfPcInstanceElement, InformaticaProjectionContext>(
       SelectForTarget(configurators, activeOutputTarget))
{
   /// <summary>
   /// Filtering reads only the metadata, so excluded configurators are never created. ToList
   /// creates each kept configurator once, when the registry is constructed.
   /// </summary>
   private static IEnumerable<ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>> SelectForTarget(
       IEnumerable<Lazy<ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>, IConfiguratorTargetMetadata>> configurators,
       EtlOutputTarget activeOutputTarget)
       => configurators
           .Where(configurator => activeOutputTarget != EtlOutputTarget.SnowflakeScripting
                                  || configurator.Metadata.SupportsSnowflakeScripting)
           .Select(configurator => configurator.Value)
           .ToList();
}
