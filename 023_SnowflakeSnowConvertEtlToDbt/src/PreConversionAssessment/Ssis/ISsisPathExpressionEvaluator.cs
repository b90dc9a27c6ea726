/*
 * Resolves SSIS path expressions against the assessment context, with a separate lookup for each
 * source a token's value can come from.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Evaluates SSIS path expressions and the values of the tokens they contain.
/// </summary>
public interface ISsisPathExpressionEvaluator
{
    /// <summary>
    /// The variables and the optional token-value pairs are passed as mutable List instances rather
    /// than read-only views; tokenValues defaults to null.
    /// </summary>
    string Evaluate(string expression, SsisPreConversionAssessmentContext ctx, List<TestbedFlatFileVariable> variables,
        List<(string Reference, string Value)>? tokenValues = null);

    string VariableValue(string token, SsisPreConversionAssessmentContext ctx);
    string RunTimeValue(string token, SsisPreConversionAssessmentContext ctx);
    string RunTimeExpression(string token, SsisPreConversionAssessmentContext ctx);
    string OverriddenParameter(string token, SsisPreConversionAssessmentContext ctx);
    string DesignValue(string token, SsisPreConversionAssessmentContext ctx);
}
