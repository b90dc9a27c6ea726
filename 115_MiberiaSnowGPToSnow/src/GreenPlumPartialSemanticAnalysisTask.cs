/*
 * Binds the shared partial semantic analyzer to GPSymbolLoaderContext and exports it as a
 * "Greenplum" ISnowConvertTask. MEF supplies the "Greenplum" symbol table and the other services,
 * which the constructor forwards unchanged to the base.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.GP.Loader;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(ISnowConvertTask))]
public class GreenPlumPartialSemanticAnalysisTask : PartialSemanticAnalyzer<GPSymbolLoaderContext>
{
    [ImportingConstructor]
    public GreenPlumPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
        [Import("Greenplum")]AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
