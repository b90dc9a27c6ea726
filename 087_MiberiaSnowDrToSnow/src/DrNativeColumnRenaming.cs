using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Applies assessment renamings (<c>RenamingDataObject</c>) to the native <c>dr</c> SQL
/// emission path, where the <c>SqlStatement</c> is built directly with <see cref="SqlEmit"/>.
///
/// <list type="bullet">
///   <item>Column references go through <see cref="RemapAndQuoteColumn"/>
///         (<c>RenamingDataObject.TrySearchInColumnsDirect</c> keyed by the source table), and</item>
///   <item>table / datasource references go through <see cref="RemapDataSource"/>
///         (<c>RenamingDataObject.TrySearchInTablesDirect</c>).</item>
/// </list>
/// </summary>
internal sealed class DrNativeColumnRenaming
{
    private readonly string sourceTable;
    private readonly RenamingDataObject renaming;
    private readonly ToSnowContext snowContext;

    private static SqlEmit Sql => SqlEmit.Instance;

    private DrNativeColumnRenaming(
        string sourceTable,
        RenamingDataObject renaming,
        ToSnowContext snowContext)
    {
        this.sourceTable = sourceTable;
        this.renaming = renaming;
        this.snowContext = snowContext;
    }

    /// <summary>
    /// Builds a renaming applicator for the given datasource. The datasource must be a plain
    /// <see cref="SqlSingleNameExpr"/>; its name is used as the source table for column lookups.
    /// Returns null when no assessment renaming is configured, so plain translations are untouched.
    /// </summary>
    public static DrNativeColumnRenaming? For(SqlExpr dataSource, DrNativeQueryToSqlContext ctx)
    {
        // The renaming may be held by the context itself or by its replacer context, so check both.
        RenamingDataObject? renaming = ctx.RenamingDataObject ?? ctx.ReplacerContext?.RenamingDataObject;
        // With no renaming, or one whose ShouldApply is false, null is returned, so callers must
        // null-check and fall back to plain quoting.
        if (renaming == null || !renaming.ShouldApply)
        {
            return null;
        }
        // A renaming with no column, column-regex, table or table-regex entries has nothing to
        // apply, so it is treated as absent.
        if (renaming.Columns == null &&
            renaming.ColumnsRegex == null &&
            renaming.Tables == null &&
            renaming.TablesRegex == null)
        {
            return null;
        }

        // ExtractSimpleName throws unless the datasource is a single name, so a datasource of any
        // other shape fails here rather than at the first lookup.
        return new DrNativeColumnRenaming(
            ExtractSimpleName(dataSource),
            renaming,
            ctx.ReplacerContext);
    }

    /// <summary>
    /// Remaps a single-name column reference through the assessment renaming, then quotes it
    /// when the result is a Snowflake reserved keyword. Other expressions and <c>*</c> are
    /// returned unchanged.
    /// </summary>
    public SqlExpr RemapAndQuoteColumn(SqlExpr expr)
    {
        if (expr is not SqlSingleNameExpr single)
        {
            return expr;
        }
        var text = single.Name.Text;
        // The star is passed through as is, so it is never looked up as a column or quoted.
        if (text == "*")
        {
            return expr;
        }
        var remapped = RemapColumnName(text);
        // Renaming happens before quoting, so a column renamed to a reserved word such as ORDER
        // still comes out quoted.
        return Sql.SingleNameExpr(CommonUtils.QuoteIfReservedKeyword(remapped));
    }

    /// <summary>
    /// Quotes a single-name reference when its text is a Snowflake reserved keyword, without
    /// renaming it.
    /// </summary>
    public static SqlExpr QuoteOnly(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr single)
        {
            return Sql.SingleNameExpr(CommonUtils.QuoteIfReservedKeyword(single.Name.Text));
        }
        return expr;
    }

    /// <summary>
    /// <see cref="QuoteOnly"/> applied to every single-name leaf in an expression tree.
    /// </summary>
    public static SqlExpr QuoteOnlyDeep(SqlExpr expr)
    {
        return MapLeaves(expr, QuoteOnly);
    }

    /// <summary>
    /// <see cref="RemapAndQuoteColumn"/> applied to every single-name leaf in an expression
    /// tree.
    /// </summary>
    public SqlExpr RemapAndQuoteDeep(SqlExpr expr)
    {
        return MapLeaves(expr, RemapAndQuoteColumn);
    }

    /// <summary>
    /// Rebuilds an expression tree bottom-up, transforming each single-name leaf with
    /// <paramref name="leaf"/>. Binary operations, parenthesized expressions, function calls,
    /// casts and case expressions are copied with their operands transformed; anything else is
    /// returned unchanged.
    /// </summary>
    public static SqlExpr MapLeaves(SqlExpr expr, Func<SqlSingleNameExpr, SqlExpr> leaf)
    {
        switch (expr)
        {
            case SqlSingleNameExpr single:
                return leaf(single);
            case SqlBinaryOperation binary:
                return binary.Copy(MapLeaves(binary.Left, leaf), MapLeaves(binary.Right, leaf));
            case SqlParenthesizedExpr parenthesized:
                // A new parenthesized node is built from the mapped arguments rather than copied,
                // so every argument of the group is rewritten.
                return Sql.ParenthesizedExpr(parenthesized.GetArguments().Select(argument => MapLeaves(argument, leaf)).ToList());
            case SqlFunctionExpr function:
                // Each argument is unwrapped to its expression, mapped, then wrapped again as a
                // plain argument.
                return function.Copy(
                    null,
                    Sql.ArgumentList(function.ArgumentList.Arguments
                        .Select<SqlArgumentBase, SqlArgumentBase>(argument => Sql.Argument(MapLeaves(FunctionArgumentUtils.GetExpression(argument), leaf)))
                        .ToList()));
            case SqlCastSpecification cast:
                return CopyCast(cast, operand => MapLeaves(operand, leaf));
            case SqlCaseExpr caseExpr:
                return CopyCase(caseExpr, operand => MapLeaves(operand, leaf));
            default:
                return expr;
        }
    }

    private static SqlExpr CopyCast(SqlCastSpecification cast, Func<SqlExpr, SqlExpr> transform)
    {
        // A cast whose operand is not an expression (HasValue1 false) has no leaf to map, so it is
        // returned untouched.
        if (!cast.CastOperand.Operand.HasValue1)
        {
            return cast;
        }
        return cast.Copy(
            Sql.CastOperand(transform(cast.CastOperand.Operand.Value1)),
            null);
    }

    private static SqlExpr CopyCase(SqlCaseExpr caseExpr, Func<SqlExpr, SqlExpr> transform)
    {
        Option<SqlExpr> expr = Option<SqlExpr>.Empty;
        // A searched CASE has no subject expression, so the empty option is kept and only the
        // WHEN/ELSE parts are mapped.
        if (caseExpr.Expr.HasValue)
        {
            expr = transform(caseExpr.Expr.Value);
        }
        // Both the condition and the result of each WHEN are mapped, so names inside results are
        // renamed too; unknown option kinds are kept as they are.
        var options = caseExpr.CaseOption.Select<SqlCaseOption, SqlCaseOption>(option => option switch
        {
            SqlCaseWhen caseWhen
                => caseWhen.Copy(transform(caseWhen.Condition), transform(caseWhen.Expr)),
            SqlCaseElse caseElse
                => caseElse.Copy(transform(caseElse.Expr)),
            _ => option
        });
        return caseExpr.Copy(expr, Sequence.Create(options.ToList()));
    }

    /// <summary>
    /// Renames a datasource via the assessment's table renamings
    /// (<c>TrySearchInTablesDirect</c>), then quotes it when the result is a Snowflake reserved
    /// keyword.
    /// </summary>
    public SqlName RemapDataSource(SqlExpr dataSource)
    {
        var tableName = ExtractSimpleName(dataSource);
        // A hit that yields null or an empty name counts as no renaming, so the original table
        // name is kept.
        if (renaming.TrySearchInTablesDirect(tableName, snowContext, out var renamedName) &&
            !string.IsNullOrEmpty(renamedName))
        {
            tableName = renamedName;
        }
        return Sql.SimpleName(CommonUtils.QuoteIfReservedKeyword(tableName));
    }

    private string RemapColumnName(string column)
    {
        // A failed lookup and an empty replacement both keep the original name, so a renaming can
        // never blank out a column.
        if (!renaming.TrySearchInColumnsDirect(sourceTable, column, snowContext, out var replaced) ||
            string.IsNullOrEmpty(replaced))
        {
            return column;
        }

        return replaced;
    }

    private static string ExtractSimpleName(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr name)
        {
            return name.Name.Text;
        }
        throw new InvalidOperationException(
            $"Expected a simple-name expression but found '{expr?.GetType().Name}'.");
    }
}
