using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Wraps a T-SQL <c>DEFAULT</c> expression bound to a date/time-typed column in an explicit cast
/// to the column's target data type. A date/time literal may be respelled or marked on the way,
/// as decided by <see cref="TSqlDatetimeDefaultLiteralFormat"/>.
/// A <c>NULL</c> default is left untouched.
/// </summary>
[Export(
    "Sy->Snow",
    typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate)
)]
[Export(
    "TSql->Snow",
    typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate)
)]
public class TSqlDateTimeColumnDefaultCastReplacer
    : TSqlSingleReplaceAstDelegate<
        SqlDefaultColumnConstraint,
        SqlDefaultColumnConstraint,
        TSqlToSnowContext
    >
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(
        SqlDefaultColumnConstraint node,
        TSqlToSnowContext context
    )
    {
        // Defaults added through ALTER TABLE are never wrapped.
        if (context.IsInsideAlterTable)
        {
            return false;
        }

        if (node.DefaultClause.DefaultOption.Value is not SqlDefaultOptionExpression defaultExpr)
        {
            return false;
        }

        // A null here means no date/time decoration was recorded, or the type name is not
        // recognized.
        if (GetColumnTargetType(defaultExpr, context) == null)
        {
            return false;
        }

        // A NULL default needs no wrapping.
        return !ExpressionUtils.IsNullExpression(defaultExpr.ValueExpression);
    }

    protected override SqlDefaultColumnConstraint? NewNode(
        SqlDefaultColumnConstraint node,
        TSqlToSnowContext ctx
    )
    {
        // The target type and the literal decision come from the original node, because earlier
        // replacers may already have rewritten the current expression. The decorations on the
        // original default option are what the lookup finds.
        var original = ctx.OriginalNode as SqlDefaultColumnConstraint;
        var originalOption =
            original?.DefaultClause?.DefaultOption.Value as SqlDefaultOptionExpression
            ?? null;

        if (originalOption == null)
        {
            return node;
        }

        var columnType = GetColumnTargetType(originalOption, ctx);
        if (columnType == null)
        {
            return node;
        }

        // The cast wraps the current expression, so conversions already made inside it are kept.
        var currentOption = node.DefaultClause.DefaultOption.Value as SqlDefaultOptionExpression;
        if (currentOption == null)
        {
            return node;
        }

        var decision = TSqlDatetimeDefaultLiteralFormat.Decide(
            GetSourceDefaultExpression(originalOption),
            columnType
        );

        // When no cast is built, the node is returned as it is, but a mark decision still adds its
        // warning.
        var newConstraint = node;
        var castedExpression = BuildCastedExpression(
            currentOption.ValueExpression,
            columnType,
            decision
        );
        if (castedExpression != null)
        {
            // Only the default option is swapped; the constraint name and the rest of the clause
            // are copied over.
            var newClause = node.DefaultClause.Copy(
                Sql.DefaultOptionExpression(castedExpression),
                ctx
            );
            newConstraint = node.Copy(null, newClause, ctx);
        }

        // A marked literal is still cast; the warning lets a reviewer check the value.
        if (decision.IsMark)
        {
            EwiProcessor.AddEwiDecoration(
                newConstraint,
                ctx,
                IssueName.UnsupportedTransform, default,
                decision.Text
            );
        }

        return newConstraint;
    }

    /// <summary>
    /// Resolves the column's Snowflake data type. The classifier records the kind as a string
    /// ("Datetime", "Smalldatetime", "Datetime2", "Date", "Time", "Datetimeoffset"); it is mapped
    /// through the same generator TSqlDateTimeTypeReplacer uses for column types, so the
    /// default cast matches the column it is attached to.
    /// </summary>
    private static SqlDataType? GetColumnTargetType(
        SqlDefaultOption defaultOption,
        TSqlToSnowContext ctx
    )
    {
        // Both values were recorded by TSqlDateTimeTypeReplacer.EnterNode on the default option,
        // so that replacer has to visit the column type first.
        var type = TSqlDecorations.GetDatetimeType(defaultOption, ctx.ItemInstance);
        var precision = TSqlDecorations.GetDatetimePrecision(defaultOption, ctx.ItemInstance);

        return TSqlDateTimeTypeReplacer.BuildTargetDataType(type, precision);
    }

    /// <summary>
    /// Returns the expression bound to the column in the original default clause.
    /// </summary>
    private static SqlExpr? GetSourceDefaultExpression(SqlDefaultOptionExpression originalOption)
    {
        return originalOption.ValueExpression;
    }

    /// <summary>
    /// Builds the <c>CAST</c> expression for the column's date/time type. Returns
    /// <c>null</c> when wrapping would be redundant:
    ///  - there is no expression;
    ///  - the expression is already explicitly cast to the same data type and needs no respelling;
    ///  - a parenthesized expression wrapping such a cast: wrapping it again would yield <c>CAST(CAST(...))</c>.
    /// </summary>
    private static SqlExpr? BuildCastedExpression(SqlExpr? expr, SqlDataType columnType, TSqlDatetimeDefaultLiteralFormat.TSqlDatetimeDefaultLiteralDecision decision)
    {
        switch (expr)
        {
            // Only a single-element parenthesis is looked into. A list like (a, b) goes to the
            // default branch and is cast whole.
            case SqlParenthesizedExpr paren when paren.Expr.Count == 1:
            {
                var innerCast = BuildCastedExpression(paren.Expr[0], columnType, decision);
                if (innerCast == null)
                {
                    return null;
                }
                // The parentheses are rebuilt around the cast, so (expr) becomes (CAST(expr AS
                // type)).
                return Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { innerCast });
            }
            // An existing cast to the same type is kept only when the literal needs no respelling;
            // otherwise it is wrapped again with the respelled text.
            case SqlExplicitCast cast when TSqlDatetimeDefaultLiteralFormat.AreSameDataType(
                cast.DataType,
                columnType
            )
            && !decision.IsRespell:
                return null;
            case null:
                return null;
            default:
                return Sql.ExplicitCast(decision.Apply(expr), columnType);
        }
    }
}
