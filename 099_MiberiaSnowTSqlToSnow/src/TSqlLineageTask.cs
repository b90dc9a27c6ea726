/*
 * Exposes the shared lineage pass to the Transact pipeline only. Unlike the semantic analysis
 * tasks, it carries no AzureSynapse export.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Transact.Loader;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Pass for sql lineage inference
    /// </summary>
    [Export("Transact", typeof(ISnowConvertTask))]
    public class TSqlLineageTask : LineageTask
    {
        /// <summary>
        /// Passes every dependency straight to the base class, with the symbol table taken from the
        /// Transact contract.
        /// </summary>
        [ImportingConstructor]
        public TSqlLineageTask(
            Zenletia.Common.Tools.Transform.TransformationVisitors transformationVisitors,
            [Import("Transact")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
