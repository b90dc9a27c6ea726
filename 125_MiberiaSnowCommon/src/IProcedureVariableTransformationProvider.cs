using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

/// <summary>
/// Renames procedure variables for the target procedural language that PLTargetLanguage selects.
/// </summary>
public interface IProcedureVariableTransformationProvider
{
    TargetLanguages PLTargetLanguage { get; set; }
    string TransformName(ISqlName name, IAssessmentContext ctx);
    string TransformName(string variableName);

    /// <summary>
    /// The parameter name of a queued assignment operation, the function that receives each
    /// value the statement yields (value =&gt; X += value).
    /// </summary>
    string OperationParameterName { get; }
}
