/*
 * Exposes the SSIS registry of transformation configurators through MEF. The container exports it
 * under the registry interface and passes its constructor every exported configurator for DTSX
 * components with an SSIS projection context, and the base class keeps that list.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfiguratorRegistry<DtsxComponent, SsisProjectionContext>))]
public class SsisTransformationConfiguratorRegistry : TransformationConfiguratorRegistry<DtsxComponent, SsisProjectionContext>
{
    [ImportingConstructor]
    public SsisTransformationConfiguratorRegistry([ImportMany] IEnumerable<ITransformationConfigurator<DtsxComponent, SsisProjectionContext>> configurators)
        : base(configurators)
    {
    }
}
