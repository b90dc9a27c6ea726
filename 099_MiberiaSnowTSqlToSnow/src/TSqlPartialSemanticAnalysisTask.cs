/*
 * Registers the partial semantic analysis pass for T-SQL under the Transact and AzureSynapse
 * contracts. It binds the shared partial analyzer to the T-SQL symbol loader context and adds no
 * behaviour of its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Transact.Loader;
using Zenletia.Common.Tools.Transform;
using Miberia.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Transact", typeof(ISnowConvertTask))]
    [Export("AzureSynapse", typeof(ISnowConvertTask))]
    public class TSqlPartialSemanticAnalysisTask : PartialSemanticAnalyzer<TSqlSymbolLoaderContext>
    {
        /// <summary>
        /// The Transact symbol table is injected for both export contracts and handed unchanged to
        /// the base analyzer.
        /// </summary>
        [ImportingConstructor]
        public TSqlPartialSemanticAnalysisTask(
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
