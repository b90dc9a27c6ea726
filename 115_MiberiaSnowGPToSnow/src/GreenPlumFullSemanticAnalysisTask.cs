/*
 * Binds the shared full semantic analyzer to GPSymbolLoaderContext. MEF builds it through the
 * importing constructor. That constructor takes the symbol table exported as "Greenplum" together
 * with the transformation, execution and assessment services, and passes all of them unchanged to
 * the base.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.GP.Loader;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(ISnowConvertTask))]
public class GreenPlumFullSemanticAnalysisTask : FullSemanticAnalyzer<GPSymbolLoaderContext>
{
    [ImportingConstructor]
    public GreenPlumFullSemanticAnalysisTask(TransformationVisitors transformationVisitors,
        [Import("Greenplum")]AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
