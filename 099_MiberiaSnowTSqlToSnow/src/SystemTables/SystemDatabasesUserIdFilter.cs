/*
 * Recognizes a sys.databases WHERE clause that pairs a database_id > 4 conjunct with a plain IN
 * list on the name column. Every item in that list must be a quoted literal that is not a SQL
 * Server system database name. TryFind returns the > conjunct only when exactly one such conjunct
 * exists and at least one qualifying IN list is present. The caller can then treat that comparison
 * as the removable filter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Matches the sys.databases package-induced user-database filter that can be removed during catalog projection.
/// </summary>
public static class SystemDatabasesUserIdFilter
{
    private const int HighestSystemDatabaseId = 4;

    public static bool TryFind(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver,
        out SqlGt? filter)
    {
        filter = null;
        if (!SystemDatabasesCatalog.TryGetOnlySource(selectBody, symbolResolver, out SqlTableOrQueryFactor source))
        {
            return false;
        }

        // Here the alias has its delimiters stripped, so a qualifier written as [d] still matches
        // alias d.
        string alias = CommonUtils.StripIdentifierDelimiters(source.GetTableAlias()?.GetName(NameFormat.Simple) ?? string.Empty);
        List<SqlExpr> conjuncts = SystemCatalogConjuncts.AndOperands(selectBody.WhereClause?.Condition).ToList();
        // Only the column > literal order is matched, so 4 < database_id is not found. The literal
        // must parse under NumberStyles.None, which means "4" matches but "+4", " 4" and "4.0" do
        // not.
        List<SqlGt> gtConjuncts = conjuncts
            .OfType<SqlGt>()
            .Where(gt => IsColumn(gt.Left, alias, "database_id") && IsInteger(gt.Right, HighestSystemDatabaseId))
            .ToList();
        // A duplicated filter, such as database_id > 4 appearing twice, gives a count of 2 and
        // fails the match, just as a missing filter does.
        if (gtConjuncts.Count != 1)
        {
            return false;
        }

        // Without an IN conjunct that excludes the system databases, the > filter is not reported
        // at all.
        if (!conjuncts.OfType<SqlInPredicate>().Any((SqlInPredicate list) =>
            ExcludesSystemDatabases(list, alias)))
        {
            return false;
        }

        filter = gtConjuncts[0];
        return true;
    }

    private static bool ExcludesSystemDatabases(SqlInPredicate list, string alias)
    {
        // Only a plain IN is accepted: no NOT, a name column on the left, and a non-empty
        // parenthesized list on the right.
        if (list.Not is { HasValue: false } &&
            IsColumn(list.RowValuePredicand, alias, "name") &&
            list.InPredicateValue is SqlParenthesizedExpr { Expr.Count: > 0 } paren)
        {
            foreach (SqlExpr item in paren.Expr)
            {
                // A single bad item rejects the whole list. For example, name IN ('Sales',
                // 'master') fails because of 'master', and an item that is a variable fails
                // because it is not a quoted literal.
                if (!TSqlObjectNameStaticName.TryGetQuotedLiteral(item, out string? name) ||
                    SqlServerSystemDatabaseNames.Contains(name))
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    private static bool IsColumn(SqlExpr operand, string alias, string column)
    {
        switch (operand)
        {
            case TSqlSingleNameExpr single:
                return single.GetName(NameFormat.Ascii).StripIdentifierDelimiters()
                    .Equals(column, StringComparison.OrdinalIgnoreCase);
            // A qualified reference needs a non-empty alias, so for an unaliased source only the
            // bare column name matches.
            case TSqlQualifiedNameExpr qualified when !string.IsNullOrEmpty(alias) &&
                                                      qualified.Left.GetName(NameFormat.Ascii)
                                                          .StripIdentifierDelimiters()
                                                          .Equals(alias, StringComparison.OrdinalIgnoreCase):
                return qualified.Right.GetName(NameFormat.Ascii).StripIdentifierDelimiters()
                    .Equals(column, StringComparison.OrdinalIgnoreCase);
            default:
                return false;
        }
    }

    private static bool IsInteger(SqlExpr operand, int value) =>
        operand is SqlLiteralExpr literal &&
        literal.Literal is { Kind: LiteralKind.Number } &&
        int.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out int number) &&
        number == value;
}
