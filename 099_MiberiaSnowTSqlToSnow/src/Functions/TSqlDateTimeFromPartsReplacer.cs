/*
 * Converts a seven-argument DATETIMEFROMPARTS call into a call named TimestampNtzFromParts,
 * scaling the seventh argument from milliseconds to nanoseconds, and attaches an issue to the
 * result. IsApplicable requires exactly seven arguments, each convertible to a regular argument.
 * NewNode copies the argument list, replaces index 6, and copies the node with the new name and
 * list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDateTimeFromPartsReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const int ArgumentCount = 7;
    private const int MillisecondArgumentIndex = 6;
    /// <summary>
    /// For example, 5 milliseconds becomes 5 * 1000000 = 5000000 nanoseconds.
    /// </summary>
    private const int NanosecondsPerMillisecond = 1_000_000;

    protected override object SelectionKey => TSqlFunctionNames.DateTimeFromParts;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => node.ArgumentList.Arguments.Count == ArgumentCount
           && node.ArgumentList.Arguments.All(
               argument => FunctionArgumentUtils.ToRegularArgument(argument) is not null);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // ToList creates a separate list, so replacing an element does not change the source
        // node's argument list.
        var arguments = node.ArgumentList.Arguments.ToList();
        // An argument such as a + 1 is wrapped to give (a + 1) * 1000000; without the parentheses
        // only the 1 would be multiplied.
        var millisecondExpression = ParenthesizeAdditiveExpression(
            FunctionArgumentUtils.ToRegularArgument(arguments[MillisecondArgumentIndex]).Expr);
        var scaledNanoseconds = Sql.Mult(
            millisecondExpression,
            Sql.SignedNumericLiteral(NanosecondsPerMillisecond));
        arguments[MillisecondArgumentIndex] = Sql.Argument(scaledNanoseconds);

        var converted = node.Copy(
            Sql.SingleNameExpr(TSqlFunctionNames.TimestampNtzFromParts),
            Sql.ArgumentList(arguments),
            ctx);
        // The issue is attached to the converted call, not to the original node.
        EwiProcessor.AddEwiDecoration(
            converted,
            ctx,
            IssueName.DateTimeFromPartsToTimestampNtzFromParts,
            Zenletia.Common.AST.CommentPos.End);
        return converted;
    }

    /// <summary>
    /// Only addition and subtraction are wrapped; every other expression kind passes through
    /// unchanged.
    /// </summary>
    private static SqlExpr ParenthesizeAdditiveExpression(SqlExpr expression)
        => expression is SqlPlus or SqlMinus
            ? Sql.ParenthesizedExpr(new List<SqlExpr> { expression })
            : expression;
}
