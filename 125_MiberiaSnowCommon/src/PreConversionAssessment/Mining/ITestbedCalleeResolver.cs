using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Resolves a function/procedure call target to its skeleton name -- symbol-first with a rule-driven fallback -- and decides qualification.
/// </summary>
public interface ITestbedCalleeResolver
{
    /// <summary>
    /// Resolves a function call node's target to its sanitized resolved name (identifier for a standalone UDF, Schema.Package for a packaged member), or null when no symbol resolves -- the assessor then falls back to the call's own name.
    /// </summary>
    string? ResolveFunctionTarget(SqlFunctionExpr node, PreConversionAssessmentContext ctx);

    /// <summary>
    /// Decides whether a call target name is qualified, symbol-first with the dialect's name rules as fallback -- an unqualified call in a foreign project's macro table must not be treated as genuine.
    /// </summary>
    bool IsQualified(ISqlName name);
}
