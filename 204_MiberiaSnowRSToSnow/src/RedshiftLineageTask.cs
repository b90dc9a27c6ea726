/*
 * Exports the generic lineage task as a "RedShift" task. Its constructor forwards the injected
 * visitors, the "RedShift" symbol table, the execution handler and the configuration provider to
 * the base LineageTask.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.RSToSnow;

[Export("RedShift", typeof(ISnowConvertTask))]
public class RedshiftLineageTask : LineageTask
{
    [ImportingConstructor]
    public RedshiftLineageTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable,
        taskExecutionHandler, configurationProvider)
    {
    }
}
