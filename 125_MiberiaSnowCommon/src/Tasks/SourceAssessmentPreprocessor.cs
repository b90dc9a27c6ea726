/*
 * Base class for pre-conversion assessment collectors, registered as step number 6, with a fixed
 * kind, contract, error message and friendly name. Construction only forwards its dependencies to
 * SnowConvertCollector, and derived classes supply the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Tasks;
using Miberia.Common.Utils;
using Miberia.AnsiSql.SymbolTable.Interfaces;

using IScriptStat = SnowFlake.Common.Script.Ast.IScriptStat;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// TContext must be PreConversionAssessmentContext or derive from it, so every derived collector
/// works on a pre-conversion assessment context.
/// </summary>
public abstract class SourceAssessmentPreprocessor<TContext>: SnowConvertCollector<TContext> where TContext: PreConversionAssessmentContext
{
    protected SourceAssessmentPreprocessor(
        TransformationVisitors transformationVisitors,
        ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    )
        : base(
            transformationVisitors,
            symbolTable,
            taskExecutionHandler,
            configurationProvider
        )
    {
        
    }

    public override TaskKind Kind => TaskKind.PreConversionAssessment;

    protected override string Contract => "PreConversionAssessmentContract ";

    protected override string ErrorMessage => "Error when collecting the PreConversion Assessment information the file {0}, Error message: {1}";

    protected override string Number => "6";

    protected override string FriendlyName => "Pre-Conversion Assessment";
}
