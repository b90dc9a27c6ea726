/*
 * Runs the Ansi to Snow transformation as an "Ansi" task and creates a new context for each
 * source. Its Contract value "Ansi->Snow" is the same name that the Ansi rules, such as
 * AnsiUnitReplacer, are exported under.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(ISnowConvertTask))]
public class AnsiTransformationTask : SourceTransformer<AnsiToSnowContext>
{
    [ImportingConstructor]
    public AnsiTransformationTask(
        TransformationVisitors transformationVisitors,
        [Import("Ansi")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider, null)
    {
    }

    protected override string Contract => "Ansi->Snow";
    
    protected override AnsiToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        // The context is built from the base task's EwiCalculator and LocationService with a null
        // exception handler; the source and builder arguments are not read.
        return new AnsiToSnowContext(EwiCalculator, LocationService, null);
    }
}
