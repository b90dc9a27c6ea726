using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Conductor of the non-AST lineage emission pass: per file it hands off to the lineage emitter and then
/// the lookup-override assessment reporter, so callers need not know about either collaborator
/// individually.
/// </summary>
[Export(typeof(IInfPcNonAstLineageEmissionWorker))]
public class InfPcNonAstLineageEmissionWorker : IInfPcNonAstLineageEmissionWorker
{
    private readonly IInfPcNonAstLineageEmitter _lineageEmitter;
    private readonly IInfPcLookupOverrideAssessmentReporter _lookupOverrideAssessmentReporter;

    [ImportingConstructor]
    public InfPcNonAstLineageEmissionWorker(
        IInfPcNonAstLineageEmitter lineageEmitter,
        IInfPcLookupOverrideAssessmentReporter lookupOverrideAssessmentReporter)
    {
        _lineageEmitter = lineageEmitter;
        _lookupOverrideAssessmentReporter = lookupOverrideAssessmentReporter;
    }

    /// <summary>
    /// Order is fixed: lineage is emitted before the lookup-override report runs for the same file.
    /// </summary>
    public void Process(InfPcPowrmart powrmart, string sourceFileName)
    {
        _lineageEmitter.Emit(powrmart, sourceFileName);
        _lookupOverrideAssessmentReporter.Report(powrmart, sourceFileName);
    }
}
