using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether an ANSI LIKE predicate can be executed by a regular-expression function.
/// </summary>
/// <remarks>
/// The checks read the literal pattern, explicit collations on either operand, the resolved type of the
/// compared operand, and the collation of the column it reads.
/// </remarks>
public static class TSqlLikeRegexRewriteGuard
{
    private readonly record struct FromTable(string? Alias, string? BaseTable);

    /// <summary>
    /// These Latin1 collations are the only ones for which CollatesLikeCodePoints holds; names
    /// compare case-insensitively.
    /// </summary>
    private static readonly HashSet<string> CodePointLetterCollations = new(StringComparer.OrdinalIgnoreCase)
    {
        "Latin1_General_CS_AS",
        "Latin1_General_CI_AS",
        "Latin1_General_100_CS_AS",
        "Latin1_General_100_CI_AS"
    };

    /// <summary>
    /// Reads the pattern of a LIKE predicate whose right operand is a non-Unicode string literal.
    /// </summary>
    public static bool TryGetNonUnicodePattern(SqlLikeExpression node, out string pattern)
        => TryReadNonUnicodeLiteral(node.Right, out pattern);

    /// <summary>
    /// True when the literal pattern, collated or not, carries only well-formed <c>[...]</c> character
    /// classes.
    /// </summary>
    public static bool HasLiteralCharacterClassPattern(SqlLikeExpression node)
    {
        // A COLLATE wrapper on the pattern is unwrapped, so collated and plain literals are
        // checked alike.
        var pattern = node.Right.GetExpr();
        if (pattern is SqlExprCollate collated)
        {
            pattern = collated.Value.GetExpr();
        }

        return TSqlStringLiteral.TryGetValue(pattern, out var literal)
            && TSqlPatternRegex.HasOnlyWellFormedClasses(literal);
    }

    /// <summary>
    /// Reads the pattern of a non-Unicode LIKE whose right operand carries an explicit COLLATE.
    /// </summary>
    public static bool TryGetCollatedNonUnicodePattern(SqlLikeExpression node, out string pattern)
    {
        pattern = string.Empty;
        return node.Right is SqlExprCollate collated && TryReadNonUnicodeLiteral(collated.Value, out pattern);
    }

    /// <summary>
    /// True when an explicit Latin1 collation that orders ASCII letters by code point applies to a pattern
    /// made only of ASCII letter classes, and the compared operand is not resolved to a non-character or
    /// Unicode type.
    /// </summary>
    public static bool CollatesLikeCodePoints(SqlLikeExpression node, string pattern, TSqlToSnowContext ctx)
        => TryGetExplicitCollation(node, out var collation, out var operand)
            && CodePointLetterCollations.Contains(collation)
            && IsEnumeratedLetterClassPattern(pattern)
            && !IsResolvedToOtherThanNonUnicodeCharacter(operand, ctx);

    /// <summary>
    /// True when the LIKE comparison is case-insensitive.
    /// </summary>
    /// <remarks>
    /// A collated right operand decides by its own collation; otherwise the left operand decides through
    /// the collation it reads.
    /// </remarks>
    public static bool MatchesCaseInsensitively(SqlLikeExpression node, TSqlToSnowContext ctx)
        => node.Right is SqlExprCollate collated
            ? TSqlWindowsCollationColumns.IsCaseInsensitive(GetCollationName(collated.Collate))
            : ReadsThroughCaseInsensitiveCollation(node.Left, ctx);

    /// <summary>
    /// True when the operand keeps the LIKE form: it resolves to a non-character or Unicode type, or it
    /// reads through a Windows collation.
    /// </summary>
    public static bool OperandKeepsLike(SqlExpr operand, TSqlToSnowContext ctx)
        => IsResolvedToOtherThanNonUnicodeCharacter(operand, ctx) || ReadsThroughWindowsCollation(operand, ctx);

    /// <summary>
    /// True when a plain operand reads a case-insensitive Windows-collated character column.
    /// </summary>
    public static bool ReadsThroughCaseInsensitiveCollation(SqlExpr operand, TSqlToSnowContext ctx)
        => ReadsThroughCollation(operand, ctx, TSqlWindowsCollationColumns.IsCaseInsensitive,
            static (index, column) => index.IsCaseInsensitiveColumn(column));

    private static bool TryReadNonUnicodeLiteral(SqlExpr expr, out string value)
    {
        value = string.Empty;
        if (expr is not SqlLiteralExpr literal)
        {
            return false;
        }

        var exact = literal.GetLiteral(LiteralFormat.Raw);
        // The exact form must start with a quote, which keeps out N'...' Unicode literals.
        if (!exact.StartsWith('\''))
        {
            return false;
        }

        // Doubled quotes in the original text are collapsed, so 'O''Neil%' reads as O'Neil%.
        value = literal.GetLiteral(LiteralFormat.Unquoted).Replace("''", "'", StringComparison.Ordinal);
        return true;
    }

    /// <summary>
    /// Reads a COLLATE applied to either LIKE operand.
    /// </summary>
    /// <remarks>
    /// A collated left operand yields its collated value as the operand; when both operands are collated
    /// no single collation is read.
    /// </remarks>
    private static bool TryGetExplicitCollation(SqlLikeExpression node, out string collation, out SqlExpr operand)
    {
        collation = string.Empty;
        operand = node.Left;
        SqlCollate? collate;
        if (node.Left.GetExpr() is SqlExprCollate leftCollated)
        {
            // When both operands are collated, no single collation is read and the method returns
            // false.
            if (node.Right is SqlExprCollate)
            {
                return false;
            }

            // The collated value, not the COLLATE wrapper, is returned as the operand so its type
            // can be resolved.
            operand = leftCollated.Value;
            collate = leftCollated.Collate;
        }
        else if (node.Right is SqlExprCollate rightCollated)
        {
            collate = rightCollated.Collate;
        }
        else
        {
            return false;
        }

        collation = GetCollationName(collate);
        return true;
    }

    private static string GetCollationName(SqlCollate collate)
        => collate.CollationName.GetName(NameFormat.Original);

    /// <summary>
    /// True when the pattern consists only of <c>%</c> and classes holding nothing but ASCII letters,
    /// with at least one class.
    /// </summary>
    private static bool IsEnumeratedLetterClassPattern(string pattern)
    {
        var encountered = false;
        var index = 0;
        while (index < pattern.Length)
        {
            if (pattern[index] is '%')
            {
                index++;
                continue;
            }

            var classEnd = pattern.IndexOf(']', index + 1);
            // A class must close at least two positions after [, so [] and an unterminated [ are
            // rejected.
            if (pattern[index] is not '[' || classEnd < index + 2)
            {
                return false;
            }

            for (var position = index + 1; position < classEnd; position++)
            {
                if (!char.IsAsciiLetter(pattern[position]))
                {
                    return false;
                }
            }

            encountered = true;
            index = classEnd + 1;
        }

        return encountered;
    }

    /// <summary>
    /// True when the operand resolves to a non-character type or to NVARCHAR, through either the symbol
    /// resolver or the derived-column resolver.
    /// </summary>
    private static bool IsResolvedToOtherThanNonUnicodeCharacter(SqlExpr operand, TSqlToSnowContext ctx)
    {
        ISymbol? GetSymbol(ISymbolKey key) => ctx.SymbolResolver.GetSymbol(key);

        // Either resolver suffices; the result is false only when neither resolves the type to a
        // non-character or Unicode type.
        return IsResolvedToOtherThanNonUnicodeCharacter(operand, GetSymbol)
            || IsResolvedToOtherThanNonUnicodeCharacter(operand, TSqlDerivedColumnSymbolResolver.Create(ctx, TSqlTypeSolver.Instance, true));
    }

    private static bool IsResolvedToOtherThanNonUnicodeCharacter(SqlExpr operand, Func<ISymbolKey, ISymbol?> getSymbol)
    {
        var type = TSqlTypeSolver.Instance.GetType(operand, getSymbol, null, true)?.Value;
        // An unresolved type counts as false, so an operand of unknown type is never said to be
        // non-character.
        return type is { } itemType
            && (!itemType.IsCharacter()
                || itemType is SqlType.NVarchar);
    }

    /// <summary>
    /// True when the operand reads through a Windows collation, either by an explicit COLLATE or by the
    /// collation of the character column it reads.
    /// </summary>
    private static bool ReadsThroughWindowsCollation(SqlExpr operand, TSqlToSnowContext ctx)
        => ReadsThroughCollation(operand, ctx, TSqlWindowsCollationColumns.IsWindows,
            static (index, column) => index.Declines(column));

    private static bool ReadsThroughCollation(SqlExpr operand, TSqlToSnowContext ctx,
        Func<string, bool> isCollation, Func<TSqlWindowsCollationColumns, TSqlOperandColumn, bool> isColumn)
    {
        // An explicit COLLATE on the operand decides alone, and column lookup is skipped.
        if (operand.GetExpr() is SqlExprCollate declared)
        {
            return isCollation(GetCollationName(declared.Collate));
        }

        // A collation found on the resolved column answers true at once; otherwise the column
        // index check still runs.
        if (TSqlUncollatedTextColumn.ResolveOperandColumn(operand, ctx) is { CollationName: { } collation } && isCollation(collation))
        {
            return true;
        }

        return TryReadColumn(operand, ctx, out var index, out var column) && isColumn(index, column);
    }

    private static bool TryReadColumn(SqlExpr operand, TSqlToSnowContext ctx, out TSqlWindowsCollationColumns index, out TSqlOperandColumn column)
    {
        index = new();
        column = default;
        if (operand is not ISqlName name)
        {
            return false;
        }

        // The loop keeps the last parent GetParents yields, and that node is used to read the
        // column collations.
        var parents = ctx.GetParents();
        Zenletia.Common.AST.Compound? parent = null;
        foreach (var p in parents)
        {
            parent = p;
        }

        if (parent is null)
        {
            return false;
        }

        string? qualifier = null;
        var count = 0;
        string? last = null;
        // Empty name parts are skipped; the last two non-empty parts become the column and its
        // qualifier.
        foreach (var part in name.Names)
        {
            if (string.IsNullOrEmpty(part))
            {
                continue;
            }

            qualifier = last;
            last = part;
            count++;
        }

        if (count is 0 || last is null)
        {
            return false;
        }

        index = TSqlWindowsCollationColumns.Read(parent, ctx.ItemInstance);
        // A qualified name is looked up through its alias; when that does not give a base table,
        // the column is marked by the last constructor flag.
        if (count >= 2 && qualifier is not null)
        {
            var baseTable = ResolveQualifier(ctx, qualifier);
            column = new TSqlOperandColumn(last, baseTable, baseTable is null, Array.Empty<string>());
            return true;
        }

        // An unqualified column is matched against every base table in the nearest FROM.
        column = new TSqlOperandColumn(last, null, false, FromTables(ctx));
        return true;
    }

    private static string? ResolveQualifier(TSqlToSnowContext ctx, string qualifier)
    {
        var canonical = TSqlWindowsCollationColumns.Canonical(qualifier);
        foreach (var parent in ctx.GetParents())
        {
            if (parent is not SqlSelect select || select.SelectBody.FromClause is not { } fromClause)
            {
                continue;
            }

            var tables = new List<FromTable>();
            foreach (var element in fromClause.Tables)
            {
                CollectTables(element, tables);
            }

            foreach (var table in tables)
            {
                // A table is matched by its alias when it has one, otherwise by its base table
                // name.
                var range = table.Alias ?? table.BaseTable;
                if (canonical == TSqlWindowsCollationColumns.Canonical(range))
                {
                    return table.BaseTable;
                }
            }
        }

        // An unmatched qualifier is returned as it was written.
        return qualifier;
    }

    private static List<string> FromTables(TSqlToSnowContext ctx)
    {
        var tables = new List<string>();
        foreach (var parent in ctx.GetParents())
        {
            if (parent is not SqlSelect select || select.SelectBody.FromClause is not { } fromClause)
            {
                continue;
            }

            var found = new List<FromTable>();
            foreach (var element in fromClause.Tables)
            {
                CollectTables(element, found);
            }

            foreach (var table in found)
            {
                if (table.BaseTable is not null)
                {
                    tables.Add(table.BaseTable);
                }
            }

            // Only the innermost SELECT that has a FROM clause is read; outer queries are not
            // searched.
            return tables;
        }

        return tables;
    }

    private static void CollectTables(Zenletia.Common.AST.Compound node, List<FromTable> found)
    {
        switch (node)
        {
            case ISqlSingleTableReference single:
                found.Add(new FromTable(single.GetTableAlias()?.GetName(NameFormat.Original), single.GetBaseTableName().GetName(NameFormat.Original)));
                return;
            case SqlJoinedTable joined:
                CollectTables(joined.TableReference, found);
                CollectTables(joined.Join, found);
                return;
            case SqlParenthesizedJoinedTable parenthesized:
                CollectTables(parenthesized.Element, found);
                return;
            case SqlJoinElement join when join.TableReference2.HasValue:
                CollectTables(join.TableReference2.Value, found);
                return;
            // A derived table adds only its alias; with no base table it cannot hold a column
            // collation.
            case SqlDerivedTableFactor derived when derived.GetName() is { } alias:
                found.Add(new FromTable(alias.GetName(NameFormat.Original), null));
                return;
            case ISqlTableReference aliased when aliased.GetTableAlias() is { } reference:
                found.Add(new FromTable(reference.GetName(NameFormat.Original), null));
                return;
        }
    }
}
