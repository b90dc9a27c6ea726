/*
 * Pre-conversion assessment task for Teradata, exported under the "Teradata" ISnowConvertTask
 * contract. All of its dependencies go to SourceAssessmentPreprocessor, and its only job is to
 * build each source's context. That context is a TdPreConversionAssessmentContext over the
 * builder, with a new Teradata symbol resolver, the task's one TdMappings instance and the
 * source's locator token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common.Tasks;
using Miberia.T12Data.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdPreConversionAssessmentTask : SourceAssessmentPreprocessor<TdPreConversionAssessmentContext>
    {
        /// <summary>
        /// A single mappings object is created per task and shared by every context that task
        /// creates.
        /// </summary>
        private readonly ILanguageMappings mappings = new TdMappings();

        [ImportingConstructor]
        public TdPreConversionAssessmentTask(TransformationVisitors transformationVisitors,
            [Import("Teradata")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) :
            base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        { }

        /// <summary>
        /// The resolver is cast directly, so InvalidCastException is thrown if the symbol table
        /// returns something that is not an IAnsiSymbolResolver.
        /// </summary>
        protected override TdPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
            => new TdPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(), null)
            {
                Mappings = mappings,
                CurrentFileLocator = source.GetLocatorToken()
            };
    }
}
