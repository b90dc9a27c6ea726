/*
 * Registers the full semantic analysis pass for Databricks as a task under the "Databricks"
 * contract. All behaviour comes from FullSemanticAnalyzer, specialised to DbxSymbolLoaderContext.
 * The constructor only forwards the transformation visitors, the Databricks symbol table, the
 * execution handler and the configuration provider from MEF.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Databricks.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxFullSemanticAnalysisTask : FullSemanticAnalyzer<DbxSymbolLoaderContext>
    {
        [ImportingConstructor]
        public DbxFullSemanticAnalysisTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler,
                IAssessmentConfigurationProvider configurationProvider
            ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

}
