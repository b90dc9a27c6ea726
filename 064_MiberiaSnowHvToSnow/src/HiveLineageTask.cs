/*
 * Exports a lineage task under the "Hive" contract. All behavior comes from LineageTask; the
 * constructor only forwards its four injected services, taking the symbol table from the export
 * named "Hive".
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HiveLineageTask : LineageTask
{    
    [ImportingConstructor]
    public HiveLineageTask(TransformationVisitors transformationVisitors, [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {

    }
}
