/*
 * Rewrites an Oracle DELETE that removes duplicate rows by ROWID into an INSERT whose source is a
 * SELECT * over the same table, filtered with QUALIFY on a ROW_NUMBER() window. IsApplicable
 * rejects deletes that carry a recoverable partition predicate and then runs the shape recognizer.
 * ReplaceTopLevel runs the recognizer again, takes the grouping keys and the NOT flag it reports,
 * and builds the window expression, the SELECT and the INSERT. It then attaches an issue note
 * above the new statement. The static helpers share no state; the key name list is created by the
 * recognizer and filled while the GROUP BY is walked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces Oracle's ROWID-based deduplicating delete
    /// (ROWID [NOT] IN (SELECT MIN|MAX(ROWID) FROM t GROUP BY keys)) with an INSERT into
    /// the same table from a SELECT * that filters with
    /// QUALIFY ROW_NUMBER() OVER (PARTITION BY keys ORDER BY NULL).
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDedupDeleteReplacer
        : OraTopLevelQueryReplaceAstDelegate<SqlDeleteStatement, ISqlStatement>
    {
        /// <summary>
        /// Plain function calls are matched against these names ignoring case, so both min(rowid)
        /// and MAX(ROWID) are accepted.
        /// </summary>
        private const string MinFunctionName = "MIN";
        private const string MaxFunctionName = "MAX";
        /// <summary>
        /// Used for NOT IN. Oracle keeps the MIN or MAX ROWID row of each group, while the rewrite
        /// keeps row number 1 under an undefined order.
        /// </summary>
        private const string KeepsOneRowPerGroupNote =
            "ONE ROW PER GROUP IS KEPT AS IN ORACLE, BUT WHICH DUPLICATE SURVIVES IS NOT GUARANTEED.";
        /// <summary>
        /// Used for IN. Oracle deletes exactly the MIN or MAX ROWID row of each group, while the
        /// rewrite drops row number 1 under an undefined order.
        /// </summary>
        private const string RemovesOneRowPerGroupNote =
            "ONE ROW PER GROUP IS REMOVED AND THE OTHER DUPLICATES ARE KEPT AS IN ORACLE, " +
            "BUT WHICH DUPLICATE IS REMOVED IS NOT GUARANTEED.";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Discards the NOT flag and the key names and reports only whether the statement matches.
        /// </summary>
        internal static bool IsRecognizedDedupShape(SqlDeleteStatement node)
        {
            return TryRecognizeDedupShape(
                node, out var isNegated, out var keyNames);
        }

        protected override bool IsApplicable(
            SqlDeleteStatement node, OraToSnowContext context)
        {
            // A DELETE decorated with a recoverable partition predicate is not rewritten here,
            // even when its shape matches.
            if (node.GetDecorationRecoverablePartitionPredicate(context.ItemInstance) != null)
                return false;

            return IsRecognizedDedupShape(node);
        }

        protected override bool ReplaceTopLevel(
            SqlDeleteStatement node, OraToSnowContext ctx, out ISqlStatement result)
        {
            // Every false return leaves the untouched node in the out parameter.
            result = node;

            // If the current node no longer matches, the NOT flag and the key names are taken from
            // the context's original node, when that node is a DELETE. The table name below still
            // comes from the current node.
            if (!TryRecognizeDedupShape(node, out var isNegated, out var keyNames))
            {
                if (ctx.OriginalNode is not SqlDeleteStatement originalDelete ||
                    !TryRecognizeDedupShape(originalDelete, out isNegated, out keyNames))
                {
                    return false;
                }
            }

            // Without a single table name in the current FROM clause there is no target for the
            // INSERT, so no rewrite happens.
            var targetTableName = OraRowIdTransformationUtils
                .GetSingleTableName(node.GetFromClause());
            if (targetTableName == null)
                return false;

            // Each recognized key name becomes a single identifier in PARTITION BY, in GROUP BY
            // order.
            var rowNumberOverPartition = BuildRowNumberOverPartition(
                keyNames.Select(keyName => (SqlExpr)Sql.SingleNameExpr(
                    Sql.Ident(keyName))).ToList());

            // Take a group of 3 duplicates. With NOT IN, Oracle keeps 1 row, and "= 1" keeps the
            // one numbered 1. With IN, Oracle deletes 1 row, and "> 1" keeps rows 2 and 3.
            SqlExpr qualifyPredicate = isNegated
                ? Sql.Eql(rowNumberOverPartition, Sql.SingleNameExpr((SqlIdent)"1"))
                : Sql.Gt(rowNumberOverPartition, Sql.SingleNameExpr((SqlIdent)"1"));

            // The SELECT has no WHERE clause, so every row of the table falls into some partition
            // and is numbered. Only QUALIFY decides which rows survive.
            var selectAll = Sql.Select(
                Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(
                        Sql.SingleNameExpr((SqlIdent)"*")),
                    Sequence.Create<SqlSelectBodyClause>(
                        Sql.FromClause(
                            from: true,
                            tables: Sequence.Create<SqlFromElement, SqlComma>(
                                Sql.TableOrQueryFactor(targetTableName))),
                        Sql.Qualify(qualifyPredicate))));

            var deleteAsInsertReplacement = Sql.InsertStatement(
                Sf.InsertStatementStart(true),
                Sql.InsertIntoBody(
                    Sql.InsertionTargetName(targetTableName),
                    true,
                    Sql.InsertValuesSubQuery(selectAll)));

            // The note lists the keys joined by commas, for example "a, b", and explains the
            // guarantee that matches the NOT flag.
            EwiProcessor.AddEwiDecoration(
                deleteAsInsertReplacement, ctx, IssueName.DedupDeleteQualifyReplacement, CommentPos.Above,
                string.Join(", ", keyNames),
                isNegated ? KeepsOneRowPerGroupNote : RemovesOneRowPerGroupNote);

            result = deleteAsInsertReplacement;
            return true;
        }

        /// <summary>
        /// The out values start as false and an empty list. If a GROUP BY element is rejected
        /// partway through, the list may still hold the names read before it.
        /// </summary>
        private static bool TryRecognizeDedupShape(
            SqlDeleteStatement node,
            out bool isNegated,
            out List<string> keyNames)
        {
            isNegated = false;
            keyNames = [];

            // The WHERE condition must reduce to one IN predicate. A condition joined with AND or
            // OR fails here.
            if (node.Where is not { HasValue: true, Value.Condition: { } condition } ||
                CommonUtils.GetSingleInnerExpr(condition) is not SqlInPredicate inPredicate)
            {
                return false;
            }

            // The left side of IN must be ROWID itself.
            if (!OraRowIdTransformationUtils.IsRowIdExpr(inPredicate.RowValuePredicand))
                return false;

            var subQuerySelect = GetSubQuerySelect(inPredicate.InPredicateValue);
            if (subQuerySelect == null)
                return false;

            var innerBody = subQuerySelect.SelectBody;

            // The subquery must return exactly one column, and that column must be MIN or MAX over
            // ROWID.
            if (innerBody.Columns.Count != 1 ||
                !IsMinOrMaxRowId(innerBody.Columns[0]))
            {
                return false;
            }

            var innerGroupBy = innerBody.GroupByClause;
            // Without GROUP BY, MIN(ROWID) yields a single row for the whole table rather than one
            // per group, so that case is rejected.
            if (innerGroupBy == null)
                return false;

            // Allow only FROM + GROUP BY in the body, no other clauses (e.g., WHERE,
            // HAVING) that would change the group's keep set.
            if (innerBody.SelectBodyClauses == null ||
                innerBody.SelectBodyClauses.Any(clause =>
                    clause is not SqlFromClause and not SqlGroupBy))
            {
                return false;
            }

            // Any start option on the inner SELECT rejects the shape.
            var innerStart = innerBody.StartOptions;
            if (innerStart != null && innerStart.Any())
                return false;

            // The subquery must read the table that the DELETE targets. The two names are compared
            // by name only, ignoring case.
            var innerTableName = OraRowIdTransformationUtils
                .GetSingleTableName(innerBody.FromClause);
            var targetTableName = OraRowIdTransformationUtils
                .GetSingleTableName(node.GetFromClause());
            if (!IsSameTableIdentity(innerTableName, targetTableName))
                return false;

            if (!TryGetGroupingKeyNames(innerGroupBy, keyNames))
                return false;

            // A present NOT marker means ROWID NOT IN, which keeps one row per group.
            isNegated = inPredicate.Not.HasValue;
            return true;
        }

        private static SqlSelect? GetSubQuerySelect(SqlExpr? expr)
        {
            // The value of IN must unwrap to a subquery. A list of literal values returns null.
            if (expr == null || CommonUtils.GetSingleInnerExpr(expr) is not SqlSubQuery subQuery)
                return null;

            var query = subQuery.QueryExpression;
            // Unwrap nested query wrappers (e.g., parenthesization) down to a real SELECT body.
            while (query is SqlNestedQuery nested)
                query = nested.GetInnerQuery();

            // A query that is not a SELECT after unwrapping returns null, and the caller then
            // rejects the shape.
            return query as SqlSelect;
        }

        private static bool IsMinOrMaxRowId(SqlExpr expr)
        {
            switch (expr)
            {
                // Oracle's own MIN/MAX set-function is an OraGeneralSetFunction over
                // an OraKeyword (Kind is AggregateFuncKeywords.Min/Max).
                case OraGeneralSetFunction oraGeneralSetFunction:
                    // An OVER clause, a DISTINCT or ALL quantifier, or a missing keyword rejects
                    // the function.
                    if (oraGeneralSetFunction.OverAnalyticClause.HasValue ||
                        oraGeneralSetFunction.SetQuantifier.HasValue ||
                        oraGeneralSetFunction.Keyword == null)
                    {
                        return false;
                    }

                    var oraFunctionKeyword = oraGeneralSetFunction.Keyword.Kind;
                    // Both sides are cast to int, so the keyword kind is compared with the enum
                    // members by numeric value.
                    return ((int)oraFunctionKeyword == (int)AggregateFuncKeywords.Min ||
                            (int)oraFunctionKeyword == (int)AggregateFuncKeywords.Max)
                           && OraRowIdTransformationUtils.IsRowIdExpr(
                               oraGeneralSetFunction.ValueExpression);

                case SqlGeneralSetFunctionAnsi ansiGeneralSetFunction:
                    var ansiComputationalOp = ansiGeneralSetFunction.ComputationalOperation.Kind;
                    return ((int)ansiComputationalOp == (int)ComputationalOperationKeyword.Min ||
                            (int)ansiComputationalOp == (int)ComputationalOperationKeyword.Max)
                           && OraRowIdTransformationUtils.IsRowIdExpr(
                               ansiGeneralSetFunction.ValueExpression);

                // The plain call form needs a MIN or MAX name and exactly one argument that
                // unwraps to ROWID.
                case SqlFunctionExpr functionExpr:
                    var functionName = functionExpr.GetNodeName();
                    if (!functionName.Equals(MinFunctionName, StringComparison.OrdinalIgnoreCase) &&
                        !functionName.Equals(MaxFunctionName, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    var arguments = functionExpr.GetArguments().ToList();
                    return arguments.Count == 1 &&
                           OraRowIdTransformationUtils.IsRowIdExpr(
                               GetArgumentExpr(arguments[0]));

                default:
                    return false;
            }
        }

        /// <summary>
        /// Strips an argument wrapper down to its inner expression. A missing expression yields
        /// null, which IsRowIdExpr then receives.
        /// </summary>
        private static SqlExpr? GetArgumentExpr(SqlExpr argument) => argument switch
        {
            SqlArgument arg => arg.Expr == null
                ? null
                : CommonUtils.GetSingleInnerExpr(arg.Expr),
            null => null,
            _ => CommonUtils.GetSingleInnerExpr(argument)
        };

        /// <summary>
        /// Every GROUP BY element must be a plain grouping expression with a non-empty name, or the
        /// whole shape is rejected. For example, GROUP BY a, b adds "a" and "b". An empty GROUP BY
        /// returns false.
        /// </summary>
        private static bool TryGetGroupingKeyNames(
            SqlGroupBy groupBy, List<string> keyNames)
        {
            foreach (var element in groupBy.Columns)
            {
                if (element is not SqlGroupingExpr groupingExpr)
                    return false;

                var simpleName = GetColumnSimpleName(groupingExpr.Expr);
                if (string.IsNullOrEmpty(simpleName))
                    return false;

                keyNames.Add(simpleName);
            }

            return keyNames.Any();
        }

        /// <summary>
        /// For member access only the member's own name is kept. A qualified name keeps its full
        /// qualified form.
        /// </summary>
        private static string? GetColumnSimpleName(SqlExpr expr) => expr switch
        {
            SqlMemberAccessExpr memberAccessExpr => memberAccessExpr.Member.GetName(),
            SqlQualifiedNameExpr qualifiedNameExpr => qualifiedNameExpr.GetName(NameFormat.FullyQualifiedName),
            SqlExprName exprName => exprName.GetName(),
            _ => null
        };

        /// <summary>
        /// A missing name on either side, or an empty inner name, counts as a mismatch.
        /// </summary>
        private static bool IsSameTableIdentity(
            SqlName? innerTableName, SqlName? targetTableName)
        {
            if (innerTableName == null || targetTableName == null)
                return false;

            var innerName = innerTableName.GetName();
            var targetName = targetTableName.GetName();

            return !string.IsNullOrEmpty(innerName) &&
                   innerName.Equals(targetName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the SFSQL expression `ROW_NUMBER() OVER (PARTITION BY k1, k2, ... ORDER BY NULL)`.
        /// </summary>
        private static SqlCompositeFunction BuildRowNumberOverPartition(
            List<SqlExpr> partitionKeys)
        {
            var rowNumberName = Sql.SingleNameExpr(
                Sql.Ident(@"ROW_NUMBER"));

            // The empty argument list makes the call render as ROW_NUMBER().
            var emptyArgList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                new List<SqlArgumentBase>()));

            Sequence<SqlExpr, SqlComma> partitionBy = Sequence.Create<SqlExpr, SqlComma>(
                partitionKeys);
            var partitionClause = Sql.WindowPartitionClause(
                null, partitionBy, null);

            // ORDER BY NULL gives the rows no defined order inside a partition. Which duplicate
            // gets number 1 is therefore arbitrary, and the issue notes state this.
            var orderList = Sequence.Create<SqlOrderByValue, SqlComma>(
                new List<SqlOrderByValue>()
                {
                    Sql.OrderDirection(
                        Sql.SingleNameExpr((SqlIdent)"NULL"))
                });
            var orderByClause = Sql.OrderBy(orderList);

            var windowSpecification = Sql.WindowSpecification(
                existingWindowName: null,
                partitionClause: partitionClause,
                orderByClause: orderByClause);

            var windowNameOrSpecification = Sql.WindowNameOrSpecification(windowSpecification);
            var overExpression = Sql.OverExpression(windowNameOrSpecification);

            return Sql.CompositeFunction(
                rowNumberName,
                emptyArgList,
                new List<ISqlPostFunction>() { overExpression });
        }
    }
}
