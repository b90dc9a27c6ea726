/*
 * Registers the Databricks transformation pass as a task and gives SourceTransformer what it
 * needs. It names the "Dbx->Snow" contract, the same contract DbxsUnitReplacer is exported under,
 * and supplies a factory for the per-source context.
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
using Miberia.Databricks.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxTransformationTask : SourceTransformer<DbxToSnowContext>
    {
        [ImportingConstructor]
        public DbxTransformationTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler, 
                IAssessmentConfigurationProvider configurationProvider
            ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        protected override string Contract => "Dbx->Snow";

        /// <summary>
        /// Each source gets a new DbxToSnowContext built from the task's EwiCalculator and
        /// LocationService; the source and builder arguments are not used.
        /// </summary>
        protected override DbxToSnowContext CreateContext(
           IAstSource source,
           ref AstSourceBuilder builder)
            => new DbxToSnowContext(EwiCalculator, LocationService, null);
    }

}
