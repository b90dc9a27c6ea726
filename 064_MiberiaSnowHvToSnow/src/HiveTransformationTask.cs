/*
 * Exports the "Hive" transformation task. It names "Hv->Snow" as its Contract and gives each
 * source a new HvToSnowContext built from the task's EwiCalculator and LocationService.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HiveTransformationTask : SourceTransformer<HvToSnowContext>
{    
    [ImportingConstructor]
    public HiveTransformationTask(TransformationVisitors transformationVisitors,  [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {

    }

    /// <summary>
    /// Same string the replacers in this document use in their Export attributes, such as
    /// HvIntervalExprReplacer and HvLocationReplacer.
    /// </summary>
    protected override string Contract => "Hv->Snow";

    /// <summary>
    /// Create and return a specialized transformation context.
    /// This contexts MUST be derivated from TransformationContext.
    /// </summary>
    protected override HvToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        // The third constructor argument is always passed as null.
        return new HvToSnowContext(EwiCalculator, LocationService, null);
    }
}
