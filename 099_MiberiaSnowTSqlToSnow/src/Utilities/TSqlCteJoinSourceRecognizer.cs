using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Determines whether the common table expressions of a statement <b>with CTE</b> only take part
    /// as join sources of the statement.
    /// </summary>
    /// <remarks>
    /// The supported statements are a <c>delete</c>, an <c>update</c> and a <c>merge</c>.
    /// Reading the cte inside an expression or a set query, or using it as the write target,
    /// makes the check fail.
    /// </remarks>
    public static class TSqlCteJoinSourceRecognizer
    {
        /// <summary>
        /// Gets if the ctes are only used as join sources
        /// in a delete, update or merge statement.
        /// </summary>
        public static bool ReadsCtesOnlyAsJoinSources(SqlWithCte withCte, IDecorable instance)
        {
            // The statement must be a delete, update or merge, a compound node and a write target;
            // any top clause also disables the rewrite.
            if (withCte.Statement is not (TSqlDelete or TSqlUpdateStatement or TSqlMergeStatement)
                || withCte.Statement is not ICompound statement
                || withCte.Statement is not ISqlWriteTarget writeTarget
                || HasTopClause(withCte.Statement))
            {
                return false;
            }

            // When a cte makes reference to itself no being able to know if it is a join source or a subquery
            // so we will leave untranslatable, and transform the whole cte as subquery reference.
            if (withCte.Statement is TSqlUpdateStatement
                // When there are multiple ctes, next checkers give false positive
                // depending if the last cte is referenced.
                // For instance
                // WITH c1 AS (SELECT 1 AS ID) , c2 AS (SELECT 1 AS ID) UPDATE A SET A.SALES= EMPLOYEE_ID FROM EMPLOYEES A JOIN c1 ON A.EMPLOYEE_ID=c1.ID
                && (withCte.CTEs.Count != 1
                || ReadsItself(withCte.CTEs.Last)
                || !TSqlDecorations.IsWithLastCteBoundByName(withCte, instance)))
            {
                return false;
            }

            if (withCte.Statement is TSqlMergeStatement merge
                && !UsesLastCteUnderAlias(withCte, merge))
            {
                return false;
            }

            // Names are compared with the identifier part comparer, so casing rules follow that
            // comparer rather than ordinal equality.
            var cteNames = GetCteNames(withCte);
            var target = writeTarget.GetWriteTarget();
            // Can't check by reference -> WITH cte1,cte (SELECT 1) UPDATE cte1 SET 1 = 1
            if (target != null
                && target.Names.Any()
                && GetSinglePart(target) is { } targetName
                && cteNames.Contains(targetName))
            {
                return false;
            }

            // Delete and update accept only inner joins; merge accepts any join kind.
            bool innerJoinsOnly = withCte.Statement is TSqlDelete or TSqlUpdateStatement;
            bool joinsTargetOnly = withCte.Statement is TSqlUpdateStatement;
            var references = 0;
            // The references counter is shared by ref across the whole recursion, so it holds the
            // total count of cte reads in every branch.
            if (ReadsCtesOnlyAsJoinSources(statement, cteNames, target, innerJoinsOnly, joinsTargetOnly, false, ref references))
            {
                // An update must read its single cte exactly once, a merge at least once, and a
                // delete passes with any count, including zero.
                return withCte.Statement switch
                {
                    TSqlDelete => true,
                    TSqlUpdateStatement => references == 1,
                    _ => references > 0, // TSqlMergeStatement
                };
            }

            return false;
        }

        /// <summary>
        /// Gets the names of the common table expressions of the statement.
        /// </summary>
        public static HashSet<string> GetCteNames(SqlWithCte withCte) =>
            new([.. withCte.CTEs.Select(cte => cte.GetName())], TSqlIdentifierName.PartComparer);

        /// <summary>
        /// Gets if the reference makes reference to a common table expression of
        /// the statement.
        /// </summary>
        public static bool IsCteReference(ISqlSingleTableReference reference, ISet<string> cteNames) =>
            GetSinglePart(reference.GetBaseTableName()) is { } name
            && cteNames.Contains(name);

        /// <summary>
        /// Gets the name the reference is used with. The alias when there is one,
        /// otherwise the name of the referenced table or cte.
        /// </summary>
        public static ISqlName? GetExposedName(ISqlSingleTableReference reference) =>
            ((ISqlTableReference)reference).GetTableAlias()
            ?? reference.GetBaseTableName();

        /// <summary>
        /// Both names are checked for null; a null name on either side never matches.
        /// </summary>
        private static bool AreSameName(ISqlName? name, ISqlName? other) =>
            name is not null
            && other is not null
            && name.Names.SequenceEqual(other.Names, TSqlIdentifierName.PartComparer);

        /// <summary>
        /// Multi-part names such as schema.table give null, so they never match a cte name and
        /// never match the target through the single-part check.
        /// </summary>
        private static string? GetSinglePart(ISqlName? name) =>
            name is not null
                && name.Names.ToArray() is [var part]
                    ? part
                    : null;

        private static bool ReadsCte(ISqlSingleTableReference reference, string cteName) =>
            GetSinglePart(reference.GetBaseTableName()) is { } name
            && TSqlIdentifierName.PartComparer.Equals(name, cteName);

        /// <summary>
        /// Gets if the statement has a <c>top</c> clause.
        /// </summary>
        private static bool HasTopClause(ISqlStatement statement) =>
            statement switch
            {
                TSqlDelete delete => delete.TopClause.HasValue,
                TSqlUpdateStatement update => update.TopClause.HasValue,
                TSqlMergeStatement merge => merge.TopClause.HasValue,
                // Unexpected node, disabled just in case of absence.
                _ => true
            };

        /// <summary>
        /// Gets if the merge uses the last cte as source reference under an alias,
        /// and either there are several ctes or the last one is a query alone.
        /// </summary>
        private static bool UsesLastCteUnderAlias(SqlWithCte withCte, TSqlMergeStatement merge) =>
            merge.MergeUsing is SqlMergeUsingTableReference
            {
                // The source must be a single table reference with an alias that reads the last
                // cte, so a merge using a subquery or an unaliased cte fails.
                TableReference: ISqlSingleTableReference { } source
            }
            && ((ISqlTableReference)source).GetTableAlias() is not null
            && ReadsCte(source, withCte.CTEs.Last.GetName())
            && (withCte.CTEs.Count > 1 || IsQueryAlone(withCte.CTEs.Last));

        /// <summary>
        /// Gets if the cte has no column names list and does not make reference to itself.
        /// </summary>
        private static bool IsQueryAlone(SqlWithElement element) =>
            element is SqlCommonTableExpression
            {
                WithColumnNameList: { HasValue: false }
            }
            && !ReadsItself(element);

        /// <summary>
        /// An element that is not a cte with a query counts as reading itself, which makes the
        /// callers reject it.
        /// </summary>
        private static bool ReadsItself(SqlWithElement element) =>
            element is not SqlCommonTableExpression { Query: { } query }
            || query.Descendants(false).OfType<ISqlSingleTableReference>().Any(reference => ReadsCte(reference, element.GetName()));

        private static bool IsInnerJoin(SqlJoinElement join) =>
            join is SqlNaturalQualifiedJoin
            {
                // A natural join, a join without an on condition, or any explicit type other than
                // inner is rejected; a missing type counts as inner.
                Natural.HasValue: false,
                Specification: { HasValue: true, Value: SqlOnCondition },
                Type: { HasValue: false } or { HasValue: true, Value: SqlInner }
            };

        /// <summary>
        /// Gets if the ctes are only read as join sources in all the branches of the node.
        /// It returns false when a cte is read inside an expression or a set query, is the
        /// target, or when an output clause is found. The <c>references</c> parameter counts
        /// the cte references found.
        /// </summary>
        private static bool ReadsCtesOnlyAsJoinSources(ICompound node, HashSet<string> cteNames, ISqlName? target, bool innerJoinsOnly, bool joinsTargetOnly, bool insideExpression, ref int references)
        {
            foreach (var child in node.Children(false))
            {
                if (child is null)
                {
                    continue;
                }

                // An output clause anywhere in the tree rejects the statement, whatever it reads.
                if (child is SqlOutputClause)
                {
                    return false;
                }

                // Only inner joins are supported outside of expressions.
                if (innerJoinsOnly
                    && !insideExpression
                    && child is SqlJoinElement join
                    && !IsInnerJoin(join))
                {
                    return false;
                }

                if (child is ISqlSingleTableReference reference)
                {
                    // The exposed name is compared, so an alias equal to the target name makes the
                    // reference count as the target even when its base table differs.
                    var isTarget = AreSameName(GetExposedName(reference), target);
                    if (IsCteReference(reference, cteNames))
                    {
                        if (insideExpression || isTarget)
                        {
                            return false;
                        }

                        references++;
                    }
                    else if (joinsTargetOnly
                        && !insideExpression
                        && !isTarget)
                    {
                        return false;
                    }
                }

                // The flag turns true once a SqlExpr or set query is entered and stays true for
                // the whole subtree, so a cte read anywhere below an expression, such as in a
                // scalar subquery, fails the check.
                if (!ReadsCtesOnlyAsJoinSources(
                        child,
                        cteNames,
                        target,
                        innerJoinsOnly,
                        joinsTargetOnly,
                        insideExpression || child is SqlExpr or ISqlSetQuery,
                        ref references))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
