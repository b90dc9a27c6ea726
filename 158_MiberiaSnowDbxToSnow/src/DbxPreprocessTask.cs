/*
 * Registers the Databricks preprocessing pass as a task, run by SourcePreprocessor with
 * DbxToSnowPreProcessContext as its context type. Unlike the other Databricks tasks here, it also
 * receives an injected concurrent map from string keys to directed graphs of strings. It passes
 * that map to the base along with the visitors, the symbol table, the execution handler and the
 * configuration provider.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.Common;
using Miberia.Databricks.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxPreprocessTask : SourcePreprocessor<DbxToSnowPreProcessContext>
    {
        [ImportingConstructor]
        public DbxPreprocessTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler,
                ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
                IAssessmentConfigurationProvider configurationProvider
            ) : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
        {
        }
    }

}
