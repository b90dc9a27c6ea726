/*
 * Rewrites an EXTRACT(unit FROM operand) call whose operand is a timestamp difference into a call
 * to EXTRACT_TIMESTAMP_DIFFERENCE_UDF, and registers that UDF. Nodes that are errors, or that the
 * date-literal numeric arithmetic helper matches, are not handled here. NewNode first strips
 * parentheses from the FROM operand. For TIMEZONE_HOUR or TIMEZONE_MINUTE it only adds an issue
 * decoration. Otherwise the operand's shape picks the path: an existing TIMESTAMP_DIFFERENCE_UDF
 * call, a minus, or an interval expression each fills an argument list that CreateAsUdf completes,
 * while a literal is cast in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow.Functions;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdExtractFromTimestampDifferenceReplacer : TdSingleReplaceAstDelegate<
    SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string ExtractTimestampDifferenceUdf = "EXTRACT_TIMESTAMP_DIFFERENCE_UDF";
    private const string TimestampDifferenceUdf = "PUBLIC.TIMESTAMP_DIFFERENCE_UDF";

    public override PriorityLevel SCPriority => PriorityLevel.Lower;
    protected override object SelectionKey => "EXTRACT";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext context)
    {
        // Error nodes and date-literal arithmetic shapes are rejected, so they never reach
        // NewNode.
        return !node.IsError &&
               !Utilities.TdExtractFromDateArithmeticHelper.TryMatchDateLiteralNumericArithmetic(
                   node,
                   context,
                   out _);
    }

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext ctx)
    {
        // Argument 0 is a composite of the unit name and a FROM post-argument; without that FROM
        // part the node is returned unchanged.
        var extractArg = node.GetArgumentAt<SqlCompositeArgument>(0);
        var extractPostArg = extractArg?.PostArguments.GetPostArgumentAt<SqlFromExprPostArgument>(0);

        if (extractPostArg == null)
            return node;

        var innerExpr = this.GetNonParenthesizedExpr(extractPostArg.Expr);
        // The unit name is upper-cased, so "hour" matches the "HOUR" cases here and in
        // ReplaceFromLiteralExpr; it is null when argument 0 is not a single name, which falls to
        // the default branch.
        var extractTypeArgExprName = node
            .GetArgumentAt(0)?.GetExpression<SqlSingleNameExpr>()
            ?.Name.Text.ToUpper();

        switch (extractTypeArgExprName)
        {
            case "TIMEZONE_HOUR" or "TIMEZONE_MINUTE":
            {
                // The node is kept, and the decoration text rebuilds the call as EXTRACT(unit FROM
                // the compound name of the operand's type).
                var originalTimestampDifference = innerExpr.Services.GetCompoundName(innerExpr.TypeId);
                this.EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    IssueName.T12ExtractTimezoneOnTimestampDiffUdf,
                    default,
                    $"EXTRACT({extractTypeArgExprName} FROM {originalTimestampDifference})");
                return node;
            }
            default:
                return this.GetConvertedNodeBasedOnInnerExpr(node, innerExpr, ctx);
        }
    }

    private SqlFunctionExpr GetConvertedNodeBasedOnInnerExpr(
        SqlFunctionExpr node,
        SqlExpr innerExpr,
        T12ToSnowReplacerContext ctx)
    {
        var extractArgs = new List<SqlArgumentBase>();
        var extractTypeArgExprName = node
            .GetArgumentAt(0)?.GetExpression<SqlSingleNameExpr>()
            ?.Name.Text.ToUpper();

        switch (innerExpr)
        {
            // The name must equal "PUBLIC.TIMESTAMP_DIFFERENCE_UDF" exactly, and there must be at
            // least one argument. The call's decorations are copied onto its first argument
            // because the call itself is dropped and its arguments are passed straight to the
            // extract UDF.
            case SqlFunctionExpr iufe when iufe.GetName().GetName().Equals(TimestampDifferenceUdf)
                                           && iufe.ArgumentList.Arguments.Any():
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(
                    iufe.ArgumentList.Arguments.First,
                    iufe);
                extractArgs.AddRange(iufe.ArgumentList.Arguments);
                return this.CreateAsUdf(node, extractArgs, extractTypeArgExprName, ctx);
            }
            // The arguments come from ctx.OriginalNode, not innerExpr, and are filled only when
            // the original FROM operand is a parenthesized minus whose right side is an interval;
            // otherwise the list stays empty and CreateAsUdf adds a pending-review comment.
            case SqlMinus sm:
                this.ExtractArgumentsFromMinus(ctx, extractArgs);
                return this.CreateAsUdf(node, extractArgs, extractTypeArgExprName, ctx);
            case SqlValueExpressionInterval sei:
                this.ExtractArgumentsFromValueExpressionInterval(sei, extractArgs);
                return this.CreateAsUdf(node, extractArgs, extractTypeArgExprName, ctx);
            // A literal operand gets no UDF; the EXTRACT is kept with the literal cast.
            case SqlLiteralExpr sle:
                return this.ReplaceFromLiteralExpr(node, sle, extractTypeArgExprName);
            // Bare names and any other shapes are left unchanged.
            default:
                return node;
        }
    }

    private SqlFunctionExpr CreateAsUdf(
        SqlFunctionExpr node,
        List<SqlArgumentBase> extractArgs,
        string extractType,
        T12ToSnowReplacerContext ctx)
    {
        // An empty list means no argument pattern was recognised, so the node is only marked for
        // review.
        if (extractArgs.Count == 0)
        {
            return Utilities.TdExtractFromDateArithmeticHelper.AddPendingReviewComment(
                node,
                ctx,
                this.EwiProcessor,
                extractType);
        }

        // The unit goes last; for example, EXTRACT(DAY FROM (t1 - t2) DAY TO SECOND) yields (t1,
        // t2, qualifier literal, 'DAY').
        var extractTypeLiteralArg = Sql.LiteralExpr(extractType);
        extractArgs.Add(Sql.Argument(extractTypeLiteralArg));

        // When UdfManager is null the call is still emitted but no UDF definition is registered.
        ctx.UdfManager?.AddUDF(ExtractTimestampDifferenceUdf, ctx);

        return Sql.FunctionExpr(
            CommonUtils.EmitSqlExprName(ExtractTimestampDifferenceUdf),
            Sql.ArgumentList(extractArgs));
    }

    /// <summary>
    /// Unwraps nested parentheses by following only each group's first expression, so ((a - b))
    /// becomes a - b; anything else is returned as is.
    /// </summary>
    private SqlExpr GetNonParenthesizedExpr(SqlExpr expr)
    {
        return expr switch
        {
            SqlFunctionExpr or SqlMinus or SqlValueExpressionInterval or SqlLiteralExpr or SqlSingleNameExpr
                => expr,
            SqlParenthesizedExpr parenExpr => this.GetNonParenthesizedExpr(parenExpr.Expr[0]),
            _ => expr,
        };
    }

    /// <summary>
    /// Adds exactly three arguments (minus left side, interval value, qualifier literal) or none,
    /// reading the unconverted original node.
    /// </summary>
    private void ExtractArgumentsFromMinus(
        T12ToSnowReplacerContext ctx,
        List<SqlArgumentBase> extractArgs)
    {
        var worFunc = ctx.OriginalNode as SqlFunctionExpr;
        var worExtractPostArgument = worFunc?.GetArgumentAt<SqlCompositeArgument>(0)
                                            ?.PostArguments.GetPostArgumentAt<SqlFromExprPostArgument>(0);
        var worInnerExpr = worExtractPostArgument?.Expr;

        if ((worInnerExpr as SqlParenthesizedExpr)?.Expr[0] is SqlMinus worNodeAsMinus)
        {
            if (worNodeAsMinus.Right is SqlValueExpressionInterval worMinusRightAsInterval)
            {
                var worIntervalQualifier =
                    TdToSnowTransformationUtilities.GetIntervalQualifierForDateTime(
                        worMinusRightAsInterval.IntervalQualifier);
                extractArgs.Add(Sql.Argument(worNodeAsMinus.Left));
                // The second argument is the interval's value without its qualifier, which travels
                // separately as the third argument.
                extractArgs.Add(Sql.Argument(((SqlValueExpressionInterval)worNodeAsMinus.Right)
                    .ValueExpressionPrimary));
                extractArgs.Add(Sql.Argument(Sql.LiteralExpr(worIntervalQualifier)));
            }
        }
    }

    /// <summary>
    /// Adds the minus operands and the qualifier literal only when the interval's value, after
    /// unwrapping parentheses, is a minus; otherwise nothing is added.
    /// </summary>
    private void ExtractArgumentsFromValueExpressionInterval(
        SqlValueExpressionInterval valueExpressionInterval,
        List<SqlArgumentBase> extractArgs)
    {
        var intervalQualifier =
            TdToSnowTransformationUtilities.GetIntervalQualifierForDateTime(valueExpressionInterval
                .IntervalQualifier);

        var minusExpr = GetNonParenthesizedExpr(valueExpressionInterval.ValueExpressionPrimary) as SqlMinus;

        if (minusExpr is not null)
        {
            extractArgs.Add(Sql.Argument(minusExpr.Left));
            extractArgs.Add(Sql.Argument(minusExpr.Right));
            extractArgs.Add(Sql.Argument(Sql.LiteralExpr(intervalQualifier)));
        }
    }

    /// <summary>
    /// Wraps the literal in TO_DATE for YEAR, MONTH or DAY and in TO_TIMESTAMP for HOUR, MINUTE or
    /// SECOND, so EXTRACT(HOUR FROM '…') becomes EXTRACT(HOUR FROM TO_TIMESTAMP('…')); other units
    /// keep the bare literal.
    /// </summary>
    private SqlFunctionExpr ReplaceFromLiteralExpr(
        SqlFunctionExpr node,
        SqlLiteralExpr literalExpr,
        string extractType)
    {
        var castFunction = extractType switch
        {
            "YEAR" or "MONTH" or "DAY" => "TO_DATE",
            "HOUR" or "MINUTE" or "SECOND" => "TO_TIMESTAMP",
            _ => null,
        };

        SqlExpr convertedLiteralExpr = castFunction is not null
            ? Sql.FunctionExpr(
                CommonUtils.EmitSqlExprName(castFunction),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(literalExpr) }))
            : literalExpr;

        var newExtractPostArgument =
            Sql.FromExprPostArgument(convertedLiteralExpr);

        var originalExtractArg = node.GetArgumentAt<SqlCompositeArgument>(0);
        var copiedExtractArgs = new List<ISqlPostArgument> { newExtractPostArgument };

        // Rebuilds the call with the same name and one argument: the original composite, keeping
        // its unit but with the new FROM post-argument in place of the old ones.
        return node.Copy(
            node.Name,
            Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    originalExtractArg?.Copy(null, originalExtractArg.Argument, copiedExtractArgs)!,
                }));
    }
}
