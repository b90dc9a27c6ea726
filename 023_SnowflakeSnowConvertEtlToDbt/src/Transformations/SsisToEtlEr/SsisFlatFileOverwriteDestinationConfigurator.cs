/*
 * Handles flat file destinations whose Overwrite property is "true" in any letter case, the exact
 * complement of the base configurator's test. It builds them through the shared
 * CreateAndConfigureDestination with overwrite on, which also turns on TruncateTarget. It reports
 * a different ConfiguratorKind from the base.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisFlatFileOverwriteDestinationConfigurator : SsisFlatFileDestinationConfigurator
    {
        [ImportingConstructor]
        public SsisFlatFileOverwriteDestinationConfigurator(ISsisConnectionManagerService connectionManagerService)
            : base(connectionManagerService)
        {
        }

        public override ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        /// <summary>
        /// The property name must match "Overwrite" exactly; a missing property, or any value other
        /// than true, leaves the component to the base configurator.
        /// </summary>
        public override bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            var isFlatFile = pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.FlatFileDestination";
            if (!isFlatFile)
                return false;

            var overwriteValue = pipelineElement.Properties
                .FirstOrDefault(p => p.Name.Value.AsString() == "Overwrite")
                ?.TextContents.Value.AsString()?.ToLowerInvariant();

            return overwriteValue == "true";
        }

        public override Models.Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            return CreateAndConfigureDestination(source, context, overwrite: true);
        }
    }
}
