/*
 * Exports the "Snowflake" pre-conversion assessment step. Its only Snowflake-specific work is
 * creating the context for each source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.SnowFlake.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(ISnowConvertTask))]
    public class SfPreConversionAssessmentTask : SourceAssessmentPreprocessor<SfPreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public SfPreConversionAssessmentTask(
            TransformationVisitors transformationVisitors,
            [Import("Snowflake")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider
        ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        /// <summary>
        /// Builds a fresh context per source from the builder, a new resolver from the shared
        /// symbol table, new SfMappings and the source's locator token. lineOffset and cellId are
        /// ignored. No exception handler is passed, so it stays null. The cast throws if the
        /// table's resolver is not an IAnsiSymbolResolver.
        /// </summary>
        protected override SfPreConversionAssessmentContext CreateContext(
                   AstSource source,
                   ref AstSourceBuilder builder,
                   int lineOffset = 0,
                   int cellId = 0)
        {
            return new SfPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
            {
                Mappings = new SfMappings(),
                CurrentFileLocator = source.GetLocatorToken()
            };
        }
    }
}
