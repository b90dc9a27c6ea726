/*
 * Registers the shared LineageTask as a "Greenplum" ISnowConvertTask. Its importing constructor
 * receives the "Greenplum" symbol table and the other services from MEF and forwards them
 * unchanged to the base.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(ISnowConvertTask))]
public class GreenPlumLineageTask : Miberia.Snow.Common.Tasks.LineageTask
{
    [ImportingConstructor]
    public GreenPlumLineageTask(TransformationVisitors transformationVisitors,
        [Import("Greenplum")]AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable symbolTable, 
        ITaskExecutionHandler taskExecutionHandler,
        Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
