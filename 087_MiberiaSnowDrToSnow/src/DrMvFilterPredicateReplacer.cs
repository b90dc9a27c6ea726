using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Rewrites Druid's MV_FILTER_NONE / MV_FILTER_REGEX / MV_FILTER_PREFIX over a
///   multi-value expression into a lambda applied with Snowflake's FILTER higher-order function:
///   MV_FILTER_NONE(mv, ARRAY['a','c']) becomes
///   FILTER(mv, x -&gt; NOT ARRAY_CONTAINS(x, ARRAY['a','c']));
///   MV_FILTER_PREFIX(mv, ARRAY['b']) becomes FILTER(mv, x -&gt; STARTSWITH(x, ARRAY['b']));
///   MV_FILTER_REGEX(mv, ARRAY['^a',...]) becomes
///   FILTER(mv, x -&gt; REGEXP_INSTR(x, ARRAY['^a',...]) &gt; 0).
///   For REGEX an EWI marker is also attached, because regular expression
///   semantics differ between Druid and Snowflake.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrMvFilterPredicateReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    private static readonly SfEmit Sf = SfEmit.Instance;
    private const string LambdaParameter = "x";

    protected override object[] GetSelectionKeys() => new object[]
    {
        "MV_FILTER_NONE",
        "MV_FILTER_REGEX",
        "MV_FILTER_PREFIX",
    };

    // Druid function arguments are plain expressions, so the array operand is read
    // directly from the argument expression.
    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Too few arguments leave the call unchanged and unmarked.
        if (node.ArgumentList.Arguments.Count < 2)
        {
            return node;
        }

        // The copied list supplies the multi-value argument, so the result does not share it with
        // the original node.
        var arguments = node.ArgumentList.Copy(null, ctx);
        if (arguments is null)
        {
            return node;
        }

        var mvExprArg = arguments.Arguments[0];
        // The array operand is taken from the original argument and reused inside the lambda
        // predicate.
        if (FunctionArgumentUtils.GetExpression(arguments.Arguments[1]) is not { } arrayExpr)
        {
            return node;
        }

        // Any selected name other than NONE or REGEX falls to the final branch, which handles
        // PREFIX.
        var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.CaseInsensitive);
        var isRegex = functionName.Equals("MV_FILTER_REGEX", StringComparison.OrdinalIgnoreCase);
        SqlExpr predicate;

        if (functionName.Equals("MV_FILTER_NONE", StringComparison.OrdinalIgnoreCase))
        {
            predicate = Sql.Not(BuildCall("ARRAY_CONTAINS", arrayExpr));
        }
        else if (isRegex)
        {
            // REGEXP_INSTR returns 0 when nothing matches, so "> 0" means at least one match.
            predicate = Sql.Gt(BuildCall("REGEXP_INSTR", arrayExpr), Sql.SignedNumericLiteral(0),
                null);
        }
        else
        {
            predicate = BuildCall("STARTSWITH", arrayExpr);
        }

        // The lambda parameter must be the same "x" that BuildCall places as the first argument of
        // each predicate call.
        var lambda = Sf.LambdaArrowExpression(Sql.SingleNameExpr(LambdaParameter), predicate);

        // Only the first two arguments are carried over; any further arguments are dropped.
        var replacement = Sql.FunctionExpr(Sql.SingleNameExpr("FILTER"),
            Sql.ArgumentList(new List<SqlArgumentBase> { mvExprArg, Sql.Argument(lambda) }));

        // Only the REGEX form is marked; NONE and PREFIX rewrites carry no marker.
        if (isRegex)
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.regex_semantics_differences,
                CommentPos.Right);
        }

        return replacement;
    }

    /// <summary>
    /// Builds function(x, secondArgument), with x always the lambda parameter in first place.
    /// </summary>
    private static SqlExpr BuildCall(string function, SqlExpr secondArgument)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(function),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(LambdaParameter)),
                Sql.Argument(secondArgument),
            }));
}
