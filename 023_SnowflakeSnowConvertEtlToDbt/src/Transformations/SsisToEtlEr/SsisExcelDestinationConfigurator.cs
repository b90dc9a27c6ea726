/*
 * Maps an Excel destination component onto a TargetTransformation. IsApplicable matches the
 * component class ID exactly. CreateAndConfigure then fills the default properties, copies the
 * AccessMode text as it is, derives TableName from the OpenRowset property through
 * SsisNameUtilities.CleanExcelSheetName, and processes the input columns.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisExcelDestinationConfigurator : SsisDestinationConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        private const string OpenRowsetPropertyName = "OpenRowset";
        private const string AccessModePropertyName = "AccessMode";

        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.ExcelDestination";
        }

        public Models.Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            var transformation = new TargetTransformation();
            SetupDefaultProperties(source, transformation);

            // AccessMode is kept as the raw property text rather than parsed to a number, and it
            // is null when the property is absent.
            transformation.AccessMode = GetPropertyValue(source, AccessModePropertyName);
            transformation.TableName = SsisNameUtilities.CleanExcelSheetName(GetPropertyValue(source, OpenRowsetPropertyName));
            ProcessInputColumns(source, transformation, context, true, true);

            return transformation;
        }

        /// <summary>
        /// Returns the text of the first property whose name matches ignoring case, or null when no
        /// property matches or its text value is null.
        /// </summary>
        private string GetPropertyValue(DtsxComponent source, string propertyName)
        {
            return source.Properties
                .FirstOrDefault(p => string.Equals(p.Name.Value.AsString(), propertyName, StringComparison.OrdinalIgnoreCase))
                ?.TextContents.Value?.AsString();
        }
    }
}
