using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDivisionReplacer : TSqlSingleReplaceAstDelegate<SqlDiv, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Extra text passed with the issue decoration added when a TRUNC call lands inside an INSERT
    /// ... VALUES row.
    /// </summary>
    private const string TruncInValuesRow = "TRUNC IN A VALUES ROW";

    protected override bool IsApplicable(SqlDiv node, TSqlToSnowContext context)
    {
        // Decorations are looked up on the original node, because earlier rewrites may already
        // have replaced the current one.
        var original = context.OriginalNode as SqlDiv ?? node;
        return TSqlDecorations.IsArithabortAnsiWarningsOffDiv(original, context.ItemInstance)
               || TSqlIntegerDivisionUtils.IsIntegerTypedDivision(node, context);
    }

    protected override SqlExpr NewNode(SqlDiv node, TSqlToSnowContext ctx)
    {
        // Same rule as IsApplicable: the decoration check uses the original node, and the rebuilt
        // one when no original SqlDiv exists.
        var original = ctx.OriginalNode as SqlDiv ?? node;
        var insert = GetEnclosingInsertValues(ctx);
        // Threshold-view inserts turn off source spacing and also skip the issue decoration below.
        var isThresholdView = insert is not null && TSqlDecorations.IsInsertIntoValuesQueries(insert, ctx.ItemInstance);

        SqlExpr division;
        // The ARITHABORT/ANSI_WARNINGS-off check wins, so such a division gets NULLIF even when it
        // is also integer typed.
        if (TSqlDecorations.IsArithabortAnsiWarningsOffDiv(original, ctx.ItemInstance))
        {
            division = BuildNullSafeDivision(node, original, ctx, preferSourceSpacing: !isThresholdView);
        }
        else
        {
            division = TSqlIntegerDivisionTruncation.Truncate(node, node.GetStart(), preferSourceSpacing: !isThresholdView);
        }

        // Only a division wrapped in a function call, meaning TRUNC, is flagged; a bare NULLIF
        // division is not.
        if (insert is not null && !isThresholdView && division is SqlFunctionExpr)
        {
            EwiProcessor.AddEwiDecoration(division, ctx, IssueName.TSqlReferenceExpressionNotMigratable, CommentPos.Above, TruncInValuesRow);
        }

        return division;
    }

    /// <summary>
    /// Walks up the parents and stops at the nearest INSERT ... VALUES or SELECT body. Hitting a
    /// SELECT first yields null, so a division inside a subquery of an insert is not treated as
    /// part of the VALUES row.
    /// </summary>
    private static TSqlInsertIntoValues? GetEnclosingInsertValues(TSqlToSnowContext ctx)
    {
        return ctx.GetParents().FirstOrDefault(ctx, (_, parent) => parent is TSqlInsertIntoValues or SqlSelectBody) as TSqlInsertIntoValues;
    }

    /// <summary>
    /// Replaces the divisor with <c>NULLIF(divisor, 0)</c> so that a zero divisor yields NULL
    /// instead of an error. When the division uses integer arithmetic, the quotient is also
    /// truncated toward zero.
    /// </summary>
    private static SqlExpr BuildNullSafeDivision(SqlDiv node, SqlDiv original, TSqlToSnowContext context, bool preferSourceSpacing)
    {
        var nullIfDivisor = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"NULLIF"), Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
                Sql.Argument(node.Right),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(0)))
            }));
        // Copies the division with only the right operand replaced. The left operand and the other
        // parts carry over.
        var division = node.Copy(null, nullIfDivisor, null);

        // Whether to truncate is decided from the original node, so a rebuilt node still uses its
        // source typing and literals.
        if (!TruncatesTheQuotient(original, context))
            return division;

        // For example, 7 / NULLIF(2, 0) becomes TRUNC(7 / NULLIF(2, 0)), which gives 3. With a
        // zero divisor the result stays NULL.
        return TSqlIntegerDivisionTruncation.Truncate(division, node.GetStart(), preferSourceSpacing);
    }

    private static bool TruncatesTheQuotient(SqlDiv node, TSqlToSnowContext context)
    {
        // Integer-spelled literals such as 7 / 2 also count, even when no type for the division
        // was resolved.
        return TSqlIntegerDivisionUtils.IsIntegerTypedDivision(node, context)
               || TSqlIntegerDivisionUtils.DividesIntegerSpelledLiterals(node);
    }
}

/// <summary>
/// Helpers that emulate T-SQL integer division on Snowflake by truncating the quotient
/// with <c>TRUNC(a / b)</c>.
/// </summary>
public static class TSqlIntegerDivisionTruncation
{
    /// <summary>
    /// Whether dividing operands of this type must be wrapped in <c>TRUNC</c>: true for the
    /// exact numeric types whose division uses integer arithmetic in T-SQL.
    /// </summary>
    public static bool RequiresTruncation(SqlSymbolType divisionType, ILanguageMappings mappings)
        => divisionType is not null
           && mappings.ExactNumericTypes.Contains(divisionType.Value)
           && divisionType.Value is not SqlType.Decimal
               and not SqlType.Numeric;

    /// <summary>
    /// Whether storing the value into a column truncates the fractional digits on its own —
    /// true for the integer target column types.
    /// </summary>
    public static bool TargetTruncatesOnStore(SqlSymbolType? targetType, ILanguageMappings mappings)
        => targetType is not null
           && mappings.IntegerTypes.Contains(targetType.Value);

    /// <summary>
    /// Wraps <paramref name="division"/> as <c>TRUNC(division)</c>. When
    /// <paramref name="locationSource"/> is given, the <c>TRUNC</c> identifier takes its
    /// location, keeping the source spacing when <paramref name="preferSourceSpacing"/> is set.
    /// </summary>
    public static SqlExpr Truncate(SqlExpr division, Zenletia.Common.AST.Atom locationSource = null, bool preferSourceSpacing = true)
    {
        // TRUNC is built with the generic emitter, but the callee name uses the TSql emitter's
        // SingleNameExpr.
        var sql = SqlEmit.Instance;
        var truncIdent = sql.Ident("TRUNC");
        // The location copy is used only when it still yields a SqlIdent; otherwise the unlocated
        // identifier is kept.
        if (locationSource is not null && truncIdent.CopyWithLocationFrom(locationSource, preferSourceSpacing) is SqlIdent located)
            truncIdent = located;
        var trunc = TSqlEmit.Instance.SingleNameExpr(truncIdent);
        return sql.FunctionExpr(trunc, sql.ArgumentList(new List<SqlArgumentBase>
        {
            sql.Argument(division)
        }));
    }
}
