/*
 * Registers the full semantic analysis pass for T-SQL sources under both the Transact and
 * AzureSynapse export contracts. It binds the shared analyzer to the T-SQL symbol loader context
 * and adds no behaviour of its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Transact.Loader;
using Zenletia.Common.Tools.Transform;
using Miberia.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Transact", typeof(ISnowConvertTask))]
    [Export("AzureSynapse", typeof(ISnowConvertTask))]
    public class TSqlFullSemanticAnalysisTask : FullSemanticAnalyzer<TSqlSymbolLoaderContext>
    {
        /// <summary>
        /// The symbol table comes from the Transact contract even when the task is exported for
        /// AzureSynapse, so both dialects share it.
        /// </summary>
        [ImportingConstructor]
        public TSqlFullSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("Transact")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(
                transformationVisitors,
                symbolTable,
                taskExecutionHandler,
                configurationProvider)
        {
        }
    }
}
