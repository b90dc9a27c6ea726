using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Resolves column references against the output columns that a PIVOT produces in the sources
    /// a statement reads. A resolved reference yields the pivot value that the column stands for.
    /// </summary>
    public static class TSqlPivotOutputColumns
    {
        /// <summary>
        /// Resolves the columns of a qualified reference, <c>qualifier.Column</c>, against the
        /// outputs of the sources written by <paramref name="sources"/>. Used for a reference with
        /// no symbol, such as a MERGE target: <c>TARGET.WH</c>.
        /// </summary>
        public static bool TryResolve(
            SqlExprName reference,
            IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> sources,
            out string pivotValue)
        {
            pivotValue = string.Empty;

            if (reference is not SqlQualifiedNameExprBase qualified)
            {
                // A bare name searches every source with no qualifier.
                return TryResolve(null, reference.GetName(), sources, out pivotValue);
            }

            // Only a one-part qualifier is accepted; 'db.t.column' returns false.
            if (qualified.GetLeftPart() is not SqlExprName qualifier
                || qualifier is SqlQualifiedNameExprBase)
            {
                return false;
            }

            return TryResolve(qualifier.GetName(), qualified.GetRightPart().GetName(), sources, out pivotValue);
        }

        /// <summary>
        /// Resolves a column reference against the outputs of the sources the statement reads.
        /// </summary>
        public static bool TryResolveReference(
            TSqlSingleNameExpr node,
            TSqlToSnowContext ctx,
            out string pivotValue)
        {
            pivotValue = string.Empty;

            ArrayList<Compound>.Array parents = ctx.GetParents();

            string qualifier = null;
            int start = 0;

            // A column qualified by the source, 't.column'.
            if (parents.Count > 0 && parents[0] is SqlQualifiedNameExprBase qualified)
            {
                if (qualified.GetRightPart() != node || qualified.GetLeftPart() is not SqlExprName qualifierName
                    || qualifierName is SqlQualifiedNameExprBase)
                {
                    return false;
                }

                qualifier = qualifierName.GetName();
                start = 1;
            }

            // An unqualified reference may be wrapped in parentheses, '(column)'.
            int keyIndex = start;
            SqlExpr key = node;

            // Only unqualified references unwrap, one parenthesis level per step, and only when
            // the parentheses hold the reference alone; 'key' ends as the outermost such wrapper,
            // and 'keyIndex' as the index of its parent.
            while (qualifier == null && keyIndex < parents.Count
                && parents[keyIndex] is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr.Count == 1
                && ReferenceEquals(parenthesized.Expr.First, key))
            {
                key = parenthesized;
                keyIndex++;
            }

            bool inOnCondition = false;
            bool isOrderByKey = false;
            SqlOrderBy orderBy = null;

            for (int i = start; i < parents.Count; i++)
            {
                Compound parent = parents[i];

                if (parent is SqlOnCondition)
                {
                    // A reference in a join condition may look past the FROM clause that holds it.
                    inOnCondition = true;
                    continue;
                }

                if (parent is SqlOrderDirection ordered)
                {
                    // The reference counts as an ORDER BY key only when the direction node
                    // directly wraps it, perhaps inside parentheses; a column used inside an ORDER
                    // BY expression such as 'a + 1' still reads a source column.
                    if (i == keyIndex && qualifier == null && ReferenceEquals(ordered.Expr, key))
                    {
                        // An ORDER BY key may name the select list alias rather than a source column.
                        isOrderByKey = true;
                    }

                    continue;
                }

                if (parent is SqlOrderBy orderByClause)
                {
                    // Only the first ORDER BY met walking outward is kept, so the alias check
                    // below applies only to the statement whose ORDER BY holds the key.
                    if (orderBy == null)
                    {
                        orderBy = orderByClause;
                    }

                    continue;
                }

                // A reference inside a FROM clause outside a join condition, such as a derived
                // table or table hint, never resolves against pivot outputs.
                if (parent is SqlFromClause)
                {
                    if (inOnCondition)
                    {
                        continue;
                    }

                    return false;
                }

                // References inside the PIVOT clause itself name the pivot's input columns, so
                // they never resolve to its outputs.
                if (parent is SqlPivotUnpivotClause)
                {
                    return false;
                }

                if (parent is not SqlSelectBody nearest)
                {
                    continue;
                }

                // An ORDER BY key of this statement that names one of its select list aliases reads
                // the output column, not a source column.
                if (isOrderByKey
                    && ReferenceEquals(nearest.OrderByClause, orderBy)
                    && NamesSelectListAlias(nearest, node.GetName()))
                {
                    return false;
                }

                // Each enclosing statement gets its own lookup, so a correlated reference in a
                // subquery can resolve against an outer statement's pivot.
                if (TSqlDecorations.GetPivotOutputSources(nearest, ctx.ItemInstance) is { } sourceOutputs)
                {
                    if (TryResolve(qualifier, node.GetName(), sourceOutputs, out pivotValue))
                    {
                        return true;
                    }
                }

                // An unqualified reference stops at the first statement, while a qualified one
                // keeps walking outward until a statement's FROM clause names the qualifier.
                if (qualifier == null || BindsQualifier(nearest, qualifier))
                {
                    // The reference is bound by this statement, so no outer statement applies.
                    return false;
                }
            }

            return false;
        }

        private static bool BindsQualifier(SqlSelectBody body, string qualifier)
        {
            // Whether one of the sources the body reads is named by the qualifier.

            if (body.FromClause?.Tables is null)
            {
                return false;
            }

            foreach (SqlTableReference reference in body.FromClause.Tables.OfType<SqlTableReference>())
            {
                if (NamesSource(reference, qualifier))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Joins are searched on both sides; a pivoted source matches only by its AS alias, and a
        /// plain table matches its alias when one is given, else its own name.
        /// </summary>
        private static bool NamesSource(SqlTableReference reference, string qualifier) => reference switch
        {
            SqlJoinedTable joined => NamesSource(joined.TableReference, qualifier)
                || joined.Join is { TableReference2: { HasValue: true } second }
                && NamesSource(second.Value, qualifier),

            SqlParenthesizedJoinedTable parenthesized => NamesSource(parenthesized.Element, qualifier),

            SqlPivotUnpivotTableReference pivoted => NameMatches(PivotAlias(pivoted.PivotUnpivot), qualifier),

            SqlDerivedTableFactor derived => NameMatches(derived.GetName(), qualifier),

            SqlTableOrQueryFactor tableOrQuery
                => NameMatches(tableOrQuery.GetTableAlias() ?? tableOrQuery.GetName(), qualifier),

            _ => false,
        };

        private static bool NameMatches(ISqlName name, string qualifier)
        {
            // Delimiters are stripped on both sides and case is ignored, so '[T]' matches 't'.
            return name != null
                && string.Equals(
                    CommonUtils.StripIdentifierDelimiters(name.GetName()),
                    CommonUtils.StripIdentifierDelimiters(qualifier),
                    StringComparison.OrdinalIgnoreCase);
        }

        private static ISqlName PivotAlias(SqlPivotUnpivotClause clause)
        {
            return clause.AsDerivedTableName.HasValue ? clause.AsDerivedTableName.Value.Name : null;
        }

        /// <summary>
        /// Whether the select list of <paramref name="body"/> names an output column
        /// <paramref name="name"/>, the way an ORDER BY list may.
        /// </summary>
        private static bool NamesSelectListAlias(SqlSelectBody body, string name)
        {
            string column = CommonUtils.StripIdentifierDelimiters(name);

            return body.Columns.OfType<ISqlColumnAlias>().Any(
                alias => string.Equals(
                    CommonUtils.StripIdentifierDelimiters(alias.GetAliasName()),
                    column,
                    StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns false with an empty value when nothing matches. The qualifier selects one source
        /// by exact key after delimiter stripping, so the dictionary's key comparer decides case
        /// handling. With no qualifier, the first source holding the column wins, in the
        /// dictionary's enumeration order.
        /// </summary>
        private static bool TryResolve(
            string qualifier,
            string columnName,
            IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> sources,
            out string pivotValue)
        {
            pivotValue = string.Empty;

            string column = CommonUtils.StripIdentifierDelimiters(columnName);

            if (qualifier != null)
            {
                if (sources.TryGetValue(CommonUtils.StripIdentifierDelimiters(qualifier), out var outputs)
                    && outputs.TryGetValue(column, out var qualifiedValue))
                {
                    pivotValue = qualifiedValue;
                    return true;
                }

                return false;
            }

            foreach (var source in sources.Values)
            {
                if (source.TryGetValue(column, out var value))
                {
                    pivotValue = value;
                    return true;
                }
            }

            return false;
        }
    }
}
