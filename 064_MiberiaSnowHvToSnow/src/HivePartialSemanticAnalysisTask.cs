/*
 * Exports under the "Hive" contract a partial semantic analysis task over the Hv symbol-loader
 * context, adding nothing to the base. The Import("Hive") key picks the symbol table, while the
 * other three constructor arguments are matched by type.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HivePartialSemanticAnalysisTask : PartialSemanticAnalyzer<Hv.Loader.HvSymbolLoaderContext>
{    
    [ImportingConstructor]
    public HivePartialSemanticAnalysisTask (TransformationVisitors transformationVisitors, [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {

    }
}
