/*
 * Turns an SSIS script component into an SsisScriptComponentTransformation whose Assignments are
 * parsed from the component's SourceCode property. IsApplicable matches in two steps. The class id
 * must be the managed component host, and the UserComponentTypeName property must name the script
 * component host, because the class id alone does not identify a script component.
 * CreateAndConfigure sets default properties and columns before appending the parsed assignments.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    /// <summary>
    /// Configurator for SSIS Script Components.
    /// Builds the Assignments from the component's SourceCode property.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisScriptComponentConfigurator : BaseSsisConfigurator
        , ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        private const string SourceCodeProperty = "SourceCode";

        /// <inheritdoc/>
        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        /// <inheritdoc/>
        public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            var isManagedComponent = pipelineElement.ComponentClassID.Value.AsString()
                                     == "Microsoft.ManagedComponentHost";

            if (!isManagedComponent)
                return false;

            // The property name is matched case-insensitively. If the property is absent, the
            // result is null and the check below fails.
            var userComponentType = pipelineElement.Properties
                .FirstOrDefault(property => string.Equals(
                    property.Name.Value.AsString(),
                    "UserComponentTypeName",
                    StringComparison.OrdinalIgnoreCase))
                ?.TextContents.Value.AsString();

            // Unlike the property name, the type name value is compared exactly and
            // case-sensitively.
            return userComponentType == "Microsoft.ScriptComponentHost";
        }

        /// <inheritdoc/>
        public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            var transformation = new SsisScriptComponentTransformation();
            SetupDefaultProperties(source, transformation);
            FillColumns(source, transformation, context, true, true, true);

            // If there is no SourceCode property, sourceCode is null and is passed to the parser
            // unchanged.
            var sourceCode = source.Properties
                .FirstOrDefault(property => string.Equals(
                    property.Name.Value.AsString(),
                    SourceCodeProperty,
                    StringComparison.OrdinalIgnoreCase))
                ?.TextContents.Value.AsString();

            // AddRange appends the parsed assignments after any entries already in Assignments
            // rather than replacing them.
            transformation.Assignments.AddRange(SsisScriptComponentAssignmentParser.Parse(sourceCode));

            return transformation;
        }
    }
}
