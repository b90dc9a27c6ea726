/*
 * Pre-conversion assessment task for Sybase. For each source it builds a context that holds a
 * fresh set of Sybase mappings, a symbol resolver created from the Sybase symbol table, and the
 * source's locator token.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Sybase.SymbolTable;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public SyPreConversionAssessmentTask(TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
                : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        /// <summary>
        /// Builds a new context on every call, so mappings and resolvers are never shared between
        /// sources.
        /// </summary>
        protected override PreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            SyMappings mappings = new SyMappings();

            // The cast throws InvalidCastException if the symbol table returns a resolver that
            // does not implement IAnsiSymbolResolver.
            var symbolResolver = (IAnsiSymbolResolver)this.SymbolTable.CreateSymbolResolver();

            // The locator token records which file the assessment findings belong to.
            return new PreConversionAssessmentContext(builder,
                symbolResolver)
            {
                Mappings = mappings,
                CurrentFileLocator = source.GetLocatorToken()
            };
        }
    }
}
