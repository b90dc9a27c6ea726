/*
 * Turns an SSIS recordset destination component into a RecordsetDestinationTransformation. It
 * names the recordset variable, the generated table and schema, and the recordset columns through
 * SsisRecordsetDestinationNames. IsApplicable claims only components with the recordset
 * destination class id and a resolvable variable name.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    /// <summary>
    /// Configurator for SSIS RecordsetDestination transformation components.
    /// Builds the generated variable/table names for the recordset.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisRecordsetDestinationConfigurator : BaseSsisConfigurator
        , ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        /// <inheritdoc/>
        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        /// <inheritdoc/>
        public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            // The variable name is computed once and reused for both VariableName and the table
            // name, so the two always agree.
            var variableName = SsisRecordsetDestinationNames.GetVariableName(source);
            // The package name comes from the input file name and the scoped package name. It is
            // then combined with the variable name to build the table name.
            var packageName = SsisRecordsetDestinationNames.GetPackageName(context.InputFileName, context.ScopedPackageName);
            var transformation = new RecordsetDestinationTransformation
            {
                VariableName = variableName,
                TableName = SsisRecordsetDestinationNames.GetTableName(packageName, variableName),
                SchemaName = SsisRecordsetDestinationNames.SchemaName,
                RecordsetColumnNames = SsisRecordsetDestinationNames.GetColumnNames(source)
            };

            // Default properties and columns are filled after the recordset names are set.
            // FillColumns works from the component and context rather than those names.
            SetupDefaultProperties(source, transformation);
            FillColumns(source, transformation, context, true, true, true);

            return transformation;
        }

        /// <inheritdoc/>
        public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            // A component of this class whose variable name resolves to null is not claimed by
            // this configurator.
            return pipelineElement.ComponentClassID.Value.AsString()
                       == "Microsoft.RecordsetDestination"
                   && SsisRecordsetDestinationNames.GetVariableName(pipelineElement) != null;
        }
    }
}
