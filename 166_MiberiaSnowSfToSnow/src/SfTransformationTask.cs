/*
 * Exports the "Snowflake" transformation step, which creates one SfToSnowContext for each source
 * it transforms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(ISnowConvertTask))]
    public class SfTransformationTask : SourceTransformer<SfToSnowContext>
    {
        [ImportingConstructor]
        public SfTransformationTask(
            TransformationVisitors transformationVisitors,
            [Import("Snowflake")]  ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider
            ) : base(
                transformationVisitors,
                symbolTable,
                taskExecutionHandler,
                configurationProvider)
        {

        }
        /// <summary>
        /// Matches the "Sf-&gt;Snow" name under which SfAssessmentConfig imports its translation
        /// rules, so the two strings must stay equal.
        /// </summary>
        protected override string Contract => "Sf->Snow";

        /// <summary>
        /// Ignores the source and builder. Every context gets the task's EwiCalculator and
        /// LocationService and a null exception handler, so nothing in it depends on the file.
        /// </summary>
        protected override SfToSnowContext CreateContext(
                IAstSource source,
                ref AstSourceBuilder builder
            )
        {
            return new SfToSnowContext(EwiCalculator, LocationService, null);
        }
    }
}
