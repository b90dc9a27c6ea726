/*
 * Plugs T-SQL into the source assessment preprocessor for Transact and AzureSynapse inputs. Its
 * one override builds the per-source context that the base preprocessor works with.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Tasks;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Common;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Transact", typeof(ISnowConvertTask))]
    [Export("AzureSynapse", typeof(ISnowConvertTask))]
    public class TSqlPreConversionAssessmentTask : SourceAssessmentPreprocessor<TSqlPreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public TSqlPreConversionAssessmentTask(
            TransformationVisitors transformationVisitors,
            [Import("Transact")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        /// <summary>
        /// Ignores lineOffset and cellId. Each call creates a fresh context wired to the builder
        /// passed by reference, a new T-SQL mappings instance and the source's locator token.
        /// </summary>
        protected override TSqlPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            // The resolver from the injected symbol table is cast to IAnsiSymbolResolver, so the
            // table must produce one or the cast throws InvalidCastException.
            return new TSqlPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
            {
                Mappings = new TSqlMappings(),
                CurrentFileLocator = source.GetLocatorToken()
            };
        }
    }
}
