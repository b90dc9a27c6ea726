/*
 * Replaces PATINDEX calls. When the pattern literal has the form `%body%`, TSqlPatIndexInliner
 * builds an inline REGEXP_INSTR. Any other call becomes an invocation of the shared PATINDEX_UDF,
 * obtained from the context's UDF manager. Other code can use InlinesLiteralPattern to ask whether
 * a given argument and its pattern text would be inlined.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>Replaces <c>PATINDEX</c> with an inline <c>REGEXP_INSTR</c> or the shared <c>PATINDEX_UDF</c>.</summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPatIndexReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string PatIndexUdf = "PATINDEX_UDF";
    /// <summary>
    /// PATINDEX takes the pattern first and the searched expression second, matching indexes 0 and
    /// 1 in the inliner.
    /// </summary>
    private const int PatternArgumentIndex = 0;

    /// <summary>
    /// Determines whether a <c>PATINDEX</c> call can be emitted inline from its literal pattern.
    /// </summary>
    public static bool InlinesLiteralPattern(
        SqlFunctionExpr function,
        SqlArgument argument,
        string patternBody)
    {
        // True only for a PATINDEX call (any case) whose first argument is this very argument
        // object, with a second argument present and a `%body%` pattern.
        return function.CompareFunctionName("PATINDEX", StringComparison.OrdinalIgnoreCase) &&
               FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, PatternArgumentIndex) == argument &&
               TSqlPatIndexInliner.InlinesPattern(function, patternBody);
    }

    protected override object SelectionKey { get; } = "PATINDEX";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The scripting flag selects how the regex is escaped into its string literal; null means
        // the pattern needs the general path.
        var inlined = TSqlPatIndexInliner.TryBuildInline(node, ctx.IsUdfUseInSnowScriptUDF);
        // If the context has no UDF manager, the result is null.
        return inlined is not null
            ? inlined
            : ctx.UdfManager?.GetUdfInvocation(PatIndexUdf, node.ArgumentList, ctx);
    }
}
