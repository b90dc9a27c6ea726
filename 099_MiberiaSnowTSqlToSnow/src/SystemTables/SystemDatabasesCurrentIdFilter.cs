/*
 * Finds equality conjuncts in the WHERE clause of a query whose only source passes
 * SystemDatabasesCatalog.TryGetOnlySource, where one side is the database_id column and the other
 * is an argument-less DB_ID() call. It also maps an operand to the catalog's name column. Find
 * yields each match as a pair: the column operand and the DB_ID call. TryMapCurrentIdColumn
 * succeeds only for a node that TSqlDecorations reports as a current-id operand for
 * ctx.ItemInstance.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Matches catalog predicates that compare <c>sys.databases.database_id</c> to the current database id,
/// in either operand order.
/// </summary>
public static class SystemDatabasesCurrentIdFilter
{
    /// <summary>
    /// Find is an iterator, so none of its checks run until the result is enumerated. It yields
    /// nothing when there is no WHERE condition or when TryGetOnlySource fails.
    /// </summary>
    public static IEnumerable<(SqlExpr comparand, SqlFunctionExpr dbIdCall)> Find(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver)
    {
        SqlExpr? where = selectBody.WhereClause?.Condition;
        if (where == null || !SystemDatabasesCatalog.TryGetOnlySource(selectBody, symbolResolver, out SqlTableOrQueryFactor source))
        {
            yield break;
        }

        // An unaliased source gives an empty alias, and IsDatabaseIdColumn then accepts only
        // unqualified column names.
        string alias = source.GetTableAlias()?.GetName(NameFormat.Simple) ?? string.Empty;
        // Only the operands returned by AndOperands are inspected, and each one must itself be an
        // equality to be matched.
        foreach (SqlExpr conjunct in SystemCatalogConjuncts.AndOperands(where))
        {
            if (conjunct is not SqlEql eq)
            {
                continue;
            }

            if (eq.Right is SqlFunctionExpr rightCall
                && IsCurrentDbIdCall(rightCall)
                && IsDatabaseIdColumn(eq.Left, alias))
            {
                yield return (eq.Left, rightCall);
                continue;
            }

            // This is the reversed operand order: DB_ID() = d.database_id yields (d.database_id,
            // the DB_ID call), the same pair shape as the forward order.
            if (eq.Left is SqlFunctionExpr leftCall
                && IsCurrentDbIdCall(leftCall)
                && IsDatabaseIdColumn(eq.Right, alias))
            {
                yield return (eq.Right, leftCall);
            }
        }
    }

    public static bool TryMapCurrentIdColumn(
        ICompound node,
        string columnName,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        out string nameColumn)
    {
        // nameColumn is left empty on every path that returns false.
        nameColumn = string.Empty;
        if (TSqlDecorations.IsSystemDatabasesCurrentIdOperand(node, ctx.ItemInstance))
        {
            // The column must resolve to a symbol whose parent is the databases catalog table. The
            // mapper must map that table's "name" column to exactly one target name; zero or
            // several names give false. mappedSource is not used.
            if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName) is ISymbolWithParent { Parent: IDdlSymbol targetTable }
                && TSqlSystemDatabasesUnusedFlagColumn.IsDatabasesCatalog(targetTable)
                && mapper.TryToMapColumn(
                    targetTable,
                    "name",
                    out string mappedSource,
                    out IReadOnlyList<string> mappedNames)
                && mappedNames.Count == 1)
            {
                nameColumn = mappedNames[0];
                return true;
            }
        }

        return false;
    }

    private static bool IsDatabaseIdColumn(SqlExpr operand, string alias)
    {
        string columnName;
        switch (operand)
        {
            case TSqlSingleNameExpr single:
                return IsDatabaseIdName(single.GetName(NameFormat.Ascii));
            // Only two-part names with a simple qualifier are accepted. With alias d, the name
            // d.database_id matches. The qualifier must be written without delimiters, because [d]
            // differs from its stripped form and is rejected. It is compared to the alias without
            // regard to case. When the alias is empty, every qualified reference is rejected.
            case TSqlQualifiedNameExpr qualified when qualified.Left is TSqlSingleNameExpr:
            {
                columnName = qualified.Left.GetName(NameFormat.Ascii);
                if (!string.IsNullOrEmpty(alias) &&
                    columnName.Equals(CommonUtils.StripIdentifierDelimiters(columnName), System.StringComparison.Ordinal) &&
                    columnName.Equals(alias, StringComparison.OrdinalIgnoreCase))
                {
                    return IsDatabaseIdName(qualified.Right.GetName(NameFormat.Ascii));
                }

                return false;
            }
            default:
                return false;
        }
    }

    /// <summary>
    /// Delimiters are stripped and case is ignored, so both [Database_ID] and DATABASE_ID match.
    /// </summary>
    private static bool IsDatabaseIdName(string name) =>
        "database_id".Equals(CommonUtils.StripIdentifierDelimiters(name), StringComparison.OrdinalIgnoreCase);

    private static bool IsCurrentDbIdCall(SqlFunctionExpr call)
    {
        const string name = "DB_ID";
        // Only a DB_ID call with zero arguments counts. DB_ID('master') names some other database
        // and is not matched.
        return call is { ArgumentList.Arguments.Count: 0 } && TSqlFunctionIdentity.HasDirectAsciiName(call, name);
    }
}
