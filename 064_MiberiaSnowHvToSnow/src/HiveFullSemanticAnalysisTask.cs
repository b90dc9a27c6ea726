/*
 * Exports under the "Hive" contract a full semantic analysis task over the Hv symbol-loader
 * context. Its constructor passes the injected visitors, the symbol table exported as "Hive", the
 * execution handler and the configuration provider straight to the base.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HiveFullSemanticAnalysisTask : FullSemanticAnalyzer<Hv.Loader.HvSymbolLoaderContext>
{    
    [ImportingConstructor]
    public HiveFullSemanticAnalysisTask(TransformationVisitors transformationVisitors,  [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {

    }
}
