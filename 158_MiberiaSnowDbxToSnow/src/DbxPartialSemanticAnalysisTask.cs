/*
 * Registers the partial semantic analysis pass for Databricks as a task under the "Databricks"
 * contract. PartialSemanticAnalyzer, specialised to DbxSymbolLoaderContext, does all the work. The
 * constructor only forwards the injected visitors, the Databricks symbol table, the execution
 * handler and the configuration provider.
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
using Miberia.Databricks.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxPartialSemanticAnalysisTask : PartialSemanticAnalyzer<DbxSymbolLoaderContext>
    {
        [ImportingConstructor]
        public DbxPartialSemanticAnalysisTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler,
                IAssessmentConfigurationProvider configurationProvider
            ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

}
