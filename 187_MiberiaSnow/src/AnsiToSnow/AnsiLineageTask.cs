/*
 * Lineage task exported under the "Ansi" task contract. It adds no logic of its own and hands the
 * visitors, the "Ansi" symbol table, the execution handler and the configuration provider
 * unchanged to the base lineage task.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(ISnowConvertTask))]
public class AnsiLineageTask : LineageTask
{
    [ImportingConstructor]
    public AnsiLineageTask(
        TransformationVisitors transformationVisitors,
        [Import("Ansi")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
