/*
 * Runs the Oracle pre-conversion assessment and creates one OraPreConversionAssessmentContext per
 * source. Each context gets fresh OraMappings, a symbol resolver from the imported Oracle symbol
 * table and the source's locator token. All the contexts share the single function-transformation
 * dictionary passed in at construction.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.OraToSnow
{
    [Export(Languages.Oracle, typeof(ISnowConvertTask))]
    public class OraPreConversionAssessmentTask : SourceAssessmentPreprocessor<OraPreConversionAssessmentContext>
    {
        /// <summary>
        /// This dictionary is injected once and shared by reference across every context this task
        /// creates. Entries added through one context are therefore seen through all the others.
        /// </summary>
        private readonly ConcurrentDictionary<string, FunctionTargetTransformation> userDefinedFunctionTargetTransformation;

        [ImportingConstructor]
        public OraPreConversionAssessmentTask(
            TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            ConcurrentDictionary<string, FunctionTargetTransformation> userDefinedFunctionTargetTransformation)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
            this.userDefinedFunctionTargetTransformation = userDefinedFunctionTargetTransformation;
        }

        protected override OraPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            // The resolver is cast to IAnsiSymbolResolver, so a resolver of any other type throws
            // InvalidCastException here.
            return new OraPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
            {
                Mappings = new OraMappings(),
                UserDefinedFunctionTargetTransformation = userDefinedFunctionTargetTransformation,
                CurrentFileLocator = source.GetLocatorToken()
            };
        }
    }
}
