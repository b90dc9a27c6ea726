/*
 * Exports two Teradata semantic analysis tasks, a full one and a partial one, under the "Teradata"
 * ISnowConvertTask contract, both bound to TdSymbolLoaderContext. Neither adds behavior. Each
 * forwards the transformation visitors, the Teradata symbol table, the execution handler and the
 * configuration provider to its base analyzer.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.T12Data.Loader;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    #region Full Semantic Analication
    /// <summary>
    /// Full variant, built on FullSemanticAnalyzer.
    /// </summary>
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdFullSemanticAnalysisTask : FullSemanticAnalyzer<TdSymbolLoaderContext>
    {
        [ImportingConstructor]
        public TdFullSemanticAnalysisTask(TransformationVisitors transformationVisitors,
            [Import("Teradata")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) :
            base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }
    }
    #endregion
    #region Partial Semantic Analication
    /// <summary>
    /// Takes the same dependencies as the full task; only the base analyzer differs.
    /// </summary>
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdPartialSemanticAnalysisTask : PartialSemanticAnalyzer<TdSymbolLoaderContext>
    {
        [ImportingConstructor]
        public TdPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
            [Import("Teradata")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) :
                base(transformationVisitors, symbolTable, taskExecutionHandler,
                    configurationProvider) { }
    }
    #endregion
}
