/*
 * Lowers a T-SQL UNION ALL chain whose final arm ends in FOR XML EXPLICIT into one SELECT over a
 * derived table. TryReadArms checks the whole chain and builds a serialization carrier for each
 * arm. RebuildArms then appends each carrier to its arm's projection and strips the per-arm ORDER
 * BY and FOR clauses. BuildSource wraps the fused union under positional column names, and
 * TryBuildQuery serializes the last positional column in the order given by the final arm's ORDER
 * BY. CanLower runs the same read as TryBuildQuery without building anything.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Lowers T-SQL <c>FOR XML EXPLICIT</c> appended to a UNION ALL set operation.
    /// Every arm's projection is extended with its own serialization carrier, the arms
    /// are fused into one derived-table source, and the outer query projects the
    /// serialized record text ordered by the final arm's <c>ORDER BY</c> keys, which
    /// resolve against the arm aliases.
    /// </summary>
    public static class TSqlForXmlExplicitSetOperationLowering
    {
        /// <summary>
        /// Shared emitter used for every node this class builds.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Correlation name given to the derived table wrapping the fused union.
        /// </summary>
        private const string SourceAlias = "xml_src";
        /// <summary>
        /// Prefix for the positional names c1, c2, … that the outer query uses instead of the arms'
        /// own aliases.
        /// </summary>
        private const string ColumnPrefix = "c";

        /// <summary>
        /// A true result does not promise that TryBuildQuery succeeds, because RebuildArms also
        /// requires each arm body to be a TSqlSelectBody.
        /// </summary>
        public static bool CanLower(object node, ISymbolResolverContext ctx)
            => node is SqlSetOperation setOperation
               && TryReadArms(setOperation, ctx, out _, out _, out _);

        /// <summary>
        /// The last arm carries the clauses applied to the fused whole query.
        /// </summary>
        public static SqlSelectBody? GetClauseBody(SqlSetOperation node)
            => LastArm(node)?.SelectBody;

        public static bool TryBuildQuery(
            SqlSetOperation node,
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlSelect? query)
        {
            query = null;
            // columnCount includes the carrier column. With three projected columns it is 4, so
            // the carrier is read as c4.
            if (!TryReadArms(node, ctx, out var carriers, out var keys, out var columnCount))
            {
                return false;
            }

            // Any arm whose shape fails the rebuild aborts the lowering, and query stays null.
            var fused = RebuildArms(node, carriers, ctx);
            if (fused == null)
            {
                return false;
            }

            // Sort keys are rewritten to positional names, so a key on the second projected column
            // sorts by c2.
            var serialized = TSqlForXmlExplicitLowering.BuildSerializationCall(
                Sql.SingleNameExpr(ColumnName(columnCount - 1)),
                BuildOrdering(keys, ctx),
                ctx);

            var fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement> { BuildSource(fused, columnCount) }));
            query = Sql.Select(Sql.SelectBody(null, new List<SqlExpr> { serialized }, Sequence.Create<SqlSelectBodyClause>(fromClause)));
            return true;
        }

        /// <summary>
        /// Only the final arm carries <c>FOR XML EXPLICIT</c> and the trailing <c>ORDER BY</c>,
        /// which is resolved against the first arm's column aliases.
        /// </summary>
        private static bool TryReadArms(
            SqlSetOperation node,
            ISymbolResolverContext ctx,
            [NotNullWhen(true)] out List<SqlExpr>? carriers,
            [NotNullWhen(true)] out List<SortKey>? keys,
            out int columnCount)
        {
            carriers = null;
            keys = null;
            columnCount = 0;

            // The chain itself must carry no ordering, paging or INTO. Only the final arm may hold
            // the ORDER BY.
            if (node.OrderBy.HasValue
                || node.ResultOffset.HasValue
                || node.FetchFirstClause.HasValue
                || node.TryGetIntoClause(out _)
                || !TryGetUnionAllArms(node, out var arms))
            {
                return false;
            }

            // The first arm's projection defines the aliases. Every arm's carrier and the sort
            // keys are resolved against it.
            var columns = arms[0].SelectBody?.Columns.ToList();
            if (columns == null)
            {
                return false;
            }

            var carrierList = new List<SqlExpr>();
            for (var i = 0; i < arms.Count; i++)
            {
                var armBody = arms[i].SelectBody;
                // The isLast flag lets only the final arm hold the FOR XML EXPLICIT clause.
                if (armBody == null
                    || !IsClauseCarryingArm(armBody, i == arms.Count - 1)
                    || !TSqlForXmlExplicitLowering.TryBuildArmCarrier(armBody, columns, ctx, out var carrier))
                {
                    return false;
                }

                carrierList.Add(carrier);
            }

            // A missing or empty final ORDER BY fails the lowering, so the output always has an
            // explicit order.
            var lastOrderBy = arms[^1].SelectBody?.OrderByClause;
            if (lastOrderBy == null || !TryResolveKeys(lastOrderBy, columns, out keys))
            {
                return false;
            }

            carriers = carrierList;
            // One extra slot for the carrier appended to each arm.
            columnCount = columns.Count + 1;
            return true;
        }

        /// <summary>
        /// Collects the left query and every <c>UNION ALL</c> part as the arms.
        /// </summary>
        private static bool TryGetUnionAllArms(
            SqlSetOperation node,
            [NotNullWhen(true)] out List<SqlSelect>? arms)
        {
            arms = null;
            // At least one part is required, so a lone SELECT is not treated as a chain.
            if (node.Left is not SqlSelect first || !node.Parts.Any())
            {
                return false;
            }

            var list = new List<SqlSelect> { first };
            foreach (var part in node.Parts)
            {
                // Each part must be a plain SELECT joined by UNION with an explicit ALL
                // quantifier. A bare UNION, other quantifiers or other set operators reject the
                // whole chain.
                if (part is not SqlSetOperationPart { Query: SqlSelect query } setPart
                    || setPart.Operator is not SqlUnion { Quantifier.HasValue: true } union
                    || union.Quantifier.Value is not SqlSetQuantifierAll)
                {
                    return false;
                }

                list.Add(query);
            }

            arms = list;
            return true;
        }

        /// <summary>
        /// Intermediate arms may carry neither a FOR clause nor an ORDER BY; the final arm
        /// must carry <c>FOR XML EXPLICIT</c>.
        /// </summary>
        private static bool IsClauseCarryingArm(SqlSelectBody armBody, bool isLast)
        {
            // Intermediate arms must be clause-free, so that stripping clauses in WithCarrier
            // drops nothing except the final arm's ORDER BY and FOR clause.
            if (!isLast)
            {
                return !armBody.SelectBodyClauses.OfType<TSqlForClause>().Any()
                       && armBody.OrderByClause == null;
            }

            return TSqlForXmlExplicitLowering.IsForXmlExplicit(armBody);
        }

        private static bool TryResolveKeys(
            SqlOrderBy orderBy,
            IReadOnlyList<SqlExpr> aliasColumns,
            [NotNullWhen(true)] out List<SortKey>? keys)
        {
            keys = null;
            // An empty ORDER BY is rejected rather than producing an unordered serialization.
            if (orderBy.Columns.Count == 0)
            {
                return false;
            }

            var list = new List<SortKey>();
            foreach (var column in orderBy.Columns)
            {
                // Only bare alias names are accepted. An expression key, or a name with no
                // matching alias, fails the whole lowering.
                if (column is not SqlOrderDirection direction
                    || direction.Expr is not ISqlSingleNameExpr name
                    || !TSqlForXmlExplicitLowering.TryGetAliasIndex(
                        aliasColumns, name.GetName(NameFormat.NoQuotes), out var index))
                {
                    return false;
                }

                // The original direction node is kept so its ASC/DESC setting survives when
                // BuildOrdering copies it.
                list.Add(new SortKey(direction, index));
            }

            keys = list;
            return true;
        }

        private static SqlOrderBy BuildOrdering(List<SortKey> keys, TSqlToSnowContext ctx)
        {
            var values = new List<SqlOrderByValue>();
            foreach (var (source, index) in keys)
            {
                // Each key keeps its direction but its expression is replaced by the positional
                // column, for example alias index 0 becomes c1.
                values.Add(source.Copy(Sql.SingleNameExpr(ColumnName(index)), null, null, ctx));
            }

            return TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(values)));
        }

        /// <summary>
        /// Copies the UNION ALL chain with every arm's projection terminated by its own
        /// serialization expression.
        /// </summary>
        private static SqlSetOperation? RebuildArms(
            SqlSetOperation node,
            List<SqlExpr> carriers,
            TSqlToSnowContext ctx)
        {
            // Carriers line up with arms: carriers[0] belongs to Left, and carriers[i + 1] belongs
            // to Parts[i].
            if (node.Left is not SqlSelect first ||
                WithCarrier(first, carriers[0], ctx) is not { } firstArm)
            {
                return null;
            }

            var parts = new List<ISqlQuery>();
            for (var i = 0; i < node.Parts.Count; i++)
            {
                if (node.Parts[i] is not SqlSetOperationPart { Query: SqlSelect query } part ||
                    WithCarrier(query, carriers[i + 1], ctx) is not { } arm)
                {
                    return null;
                }

                // The part is copied with the rebuilt arm, so each part keeps its UNION ALL
                // operator.
                parts.Add(part.Copy(null, arm, ctx));
            }

            return node.Copy(firstArm, Sequence.Create(parts), null, null, null, ctx);
        }

        /// <summary>
        /// Rebuilds an arm with the carrier appended to its projection and its ORDER BY
        /// and FOR clauses dropped.
        /// </summary>
        private static SqlSelect? WithCarrier(SqlSelect arm, SqlExpr carrier, TSqlToSnowContext ctx)
        {
            // Only a T-SQL select body can be copied with its clause sequence here. Any other body
            // type returns null.
            if (arm.SelectBody is not TSqlSelectBody armBody)
            {
                return null;
            }

            var columns = armBody.Columns.ToList();
            columns.Add(carrier);
            // ORDER BY and FOR clauses are removed from the arm because the ordering and
            // serialization are applied once, in the outer query.
            var clauses = armBody.SelectBodyClauses.RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>();
            clauses = clauses.RemoveElementsFromSequence<SqlSelectBodyClause, TSqlForClause>();
            var body = armBody.Copy(null, Sequence.Create<SqlExpr, SqlComma>(columns), clauses, ctx);
            return arm.Copy(body, null, null, null, ctx);
        }

        /// <summary>
        /// Wraps the fused query as a derived table with positional column names.
        /// </summary>
        private static SqlDerivedTableFactor BuildSource(ISqlQuery inner, int columnCount)
        {
            // Names are generated for every column, carrier included. A columnCount of 4 yields c1
            // through c4.
            var names = new List<SqlName>();
            for (var i = 0; i < columnCount; i++)
            {
                names.Add(Sql.SimpleName(ColumnName(i)));
            }

            return Sql.DerivedTableFactor(
                Sql.SubQuery(inner, true, true),
                Sequence.Create<ISqlTableFactorOption>(
                    Sql.AsCorrelationName(true, Sql.SimpleName(SourceAlias)),
                    Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(names))));
        }

        /// <summary>
        /// Converts a zero-based index to a one-based name: 0 gives "c1".
        /// </summary>
        private static string ColumnName(int index) => $"{ColumnPrefix}{index + 1}";

        /// <summary>
        /// Returns null when there are no parts or the last part is not a plain select.
        /// </summary>
        private static SqlSelect? LastArm(SqlSetOperation node)
            => node.Parts.Any()
                ? node.Parts[^1] is SqlSetOperationPart { Query: SqlSelect arm } ? arm : null
                : null;

        /// <summary>
        /// Pairs a final ORDER BY item with the zero-based position of the alias it names.
        /// </summary>
        private sealed record SortKey(SqlOrderDirection Source, int Index);
    }
}
