using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The cast tests that the CAST(MULTISET(...)) and TABLE(CAST(...)) replacers call. The class stands also,
    /// with its warning members, in OraCastExprReplacerWithFmt.cs, which is kept out (hidden issue codes).
    /// </summary>
    public static class CastUtilities
    {
        // True for CAST(COLLECT(...) AS <user-defined type>) without DEFAULT or format clauses.
        public static bool IsCollectionAggregateCast(OraCastFunction original)
        {
            if (original.DefaultClause.HasValue || original.FmtClause.HasValue
                || original.Target is not SqlCastTargetType { TypeTarget: SqlUserDefinedType })
                return false;
            var operand = original.CastOperand.Operand;
            return IsCollectAggregate(operand.Value1);
        }

        // True for CAST(MULTISET(query) AS <type>) without DEFAULT or format clauses.
        internal static bool IsMultisetCast(OraCastFunction original)
        {
            if (original.DefaultClause.HasValue || original.FmtClause.HasValue)
                return false;
            return original.CastOperand.Operand.Value is SqlExprByQuery { Keyword.Kind: Miberia.AnsiSql.AST.Keyword.Multiset };
        }

        private static bool IsCollectAggregate(SqlExpr operand)
        {
            var inner = operand?.GetExpr();
            if (inner is SqlFunctionExpr { Name: SqlSingleNameExpr { Name: var name } }
                && "COLLECT".Equals(Miberia.Snow.Common.LiteralEmitterUtils.RemoveQuotes(name.Text.ToUpperInvariant()), StringComparison.Ordinal))
            {
                return true;
            }
            // A scalar subquery with a single column is unwrapped recursively, so (SELECT
            // COLLECT(x) FROM t) still counts.
            if (inner is SqlSubQuery subQuery && GetSingleProjectedColumn(subQuery) is { } projected)
            {
                return IsCollectAggregate(projected);
            }
            return false;
        }

        // Returns the only projected column of the innermost SELECT, or null.
        internal static SqlExpr GetSingleProjectedColumn(SqlSubQuery subQuery)
        {
            var query = subQuery.QueryExpression;
            // Wrapped queries such as parenthesised ones are unwrapped until a plain SELECT is
            // reached.
            while (query is ISqlNestedQuery nested)
            {
                query = nested.GetInnerQuery();
            }
            if (query is not SqlSelect select || !select.IsSingleColumnQuery())
            {
                return null;
            }
            return select.SelectBody.Columns.First;
        }
    }
}
