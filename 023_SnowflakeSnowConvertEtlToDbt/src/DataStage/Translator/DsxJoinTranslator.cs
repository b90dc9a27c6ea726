using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    /// <summary>
    /// Lowers a parallel DataStage Join stage into a dbt SQL model materialized as a table: the stage's input
    /// links are joined directly on the join key columns, each later link against the first one. An input link
    /// with <see cref="DsxJoinInputLink.Deduplicate"/> set joins through a first-wins CTE over its upstream.
    /// The projection is the stage's projected columns, or every link's columns when none are declared.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxJoinTranslator : BaseGenericTransformationTranslator<DsxJoinTransformation>
    {
        private const string DeduplicatedCteSuffix = "__deduplicated";
        private const string ExcludeClauseName = "EXCLUDE";
        private const string DeduplicationNote =
            " The upstream link sorts with -unique, so DataStage discards all but one row per sort key before" +
            " the join; which row survives is unspecified.";

        private static string CollationSequenceNote(string collationSequence) =>
            $" The DataStage stage sets collation_sequence \"{collationSequence}\"; these key comparisons use" +
            $" Snowflake's default collation, so string keys that compare equal only under" +
            $" \"{collationSequence}\" will not match here.";

        /// <inheritdoc />
        protected override ITranslationResult[] Translate(DsxJoinTransformation transformation, IEtlIrToDbtContext ctx)
        {
            var incoming = ctx.GetIncomingEntities(transformation);

            var deduplicatingCtes = new List<SqlWithElement>();

            // The first link is indexed without a check, so a stage with no input links throws
            // here. A stage with a single link produces a plain FROM with no join.
            var firstLink = transformation.InputLinks[0];
            SqlTableReference joined = ResolveInputTable(
                transformation, ctx, incoming, firstLink, 0, deduplicatingCtes);
            for (var i = 1; i < transformation.InputLinks.Count; i++)
            {
                var link = transformation.InputLinks[i];
                var linkTable = ResolveInputTable(transformation, ctx, incoming, link, i, deduplicatingCtes);
                // Each later link joins onto the running join tree, but its ON condition always
                // compares against the first link, never the previous one. With links A, B and C
                // this gives A JOIN B ON A=B JOIN C ON A=C, and every join uses the same join
                // type.
                joined = Sql.JoinedTable(
                    joined,
                    Sql.NaturalQualifiedJoin(
                        null,
                        null,
                        MapJoinType(transformation.JoinType),
                        linkTable,
                        null,
                        Sql.OnCondition(BuildKeyCondition(transformation, firstLink, link))));
            }

            SqlFromElement fromLink = joined;
            var fromClause = Sql.FromClause(true, new[] { fromLink });
            // Any non-empty collation sequence adds a note on the FROM clause, because the
            // generated comparisons use Snowflake's default collation instead.
            if (!string.IsNullOrEmpty(transformation.CollationSequence))
            {
                fromClause = fromClause.ApplyToComments(builder =>
                    builder.Add(LineCommentExt.LineComment(Sql, CollationSequenceNote(transformation.CollationSequence))));
            }

            var selectBody = Sql.SelectBody(
                null,
                BuildProjection(transformation),
                new SqlSelectBodyClause[] { fromClause });

            var select = Sql.Select(selectBody);
            ICompound body = select;
            // A WITH clause is emitted only when at least one link deduplicates, and every such
            // link adds one CTE in input-link order. With no deduplicating links the model is a
            // bare SELECT.
            if (deduplicatingCtes.Count > 0)
                body = Sql.WithCte(select, null, deduplicatingCtes, null);

            return new ITranslationResult[]
            {
                new IntermediateQueryForDbt(
                    SqlQueryAst: body,
                    TransformationName: ctx.GetModelName(transformation),
                    Transformation: transformation,
                    Metadata: new DbtArtifactMetadata(
                        null, DbtModelMaterialization.Table, null, null, null, null, null, null, null, null,
                        null, null, false, null, null, null, true))
            };
        }

        /// <summary>
        /// Emits one item per projected column: the source link's column aliased to the output column name.
        /// <para>
        /// A transformation with no projected columns falls back to
        /// "{first input link}.*, {link}.* EXCLUDE (&lt;key columns&gt;) …" for every further input link.
        /// </para>
        /// </summary>
        private static SqlExpr[] BuildProjection(DsxJoinTransformation transformation)
        {
            // When no columns are declared, the projection passes through every link's columns.
            if (transformation.ProjectedColumns.Count == 0)
                return BuildPropagatedProjection(transformation);

            var columns = new List<SqlExpr>();
            foreach (var column in transformation.ProjectedColumns)
            {
                // Each projected column reads from the link it comes from, qualified by that
                // link's alias, and is renamed to its output name.
                SqlExpr source = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(column.SourceLinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(column.SourceColumnName)));
                columns.Add(Sql.ExprAlias(source, Sql.AsClause(Sql.SimpleName(QuoteIfNeeded(column.Name)), true)));
            }
            return columns.ToArray();
        }

        private static SqlExpr[] BuildPropagatedProjection(DsxJoinTransformation transformation)
        {
            // Later links drop the key columns through EXCLUDE so each key appears only once,
            // taken from the first link. For example, links A(k,x) and B(k,y) project A.*, B.*
            // EXCLUDE (k), which yields k, x, y. Under a right or full join every link drops its
            // keys and each key is emitted first as the COALESCE of all links' copies.
            var keyNames = transformation.JoinKeys.Select(key => key.ColumnName).ToList();
            var coalesceKeys = transformation.JoinType == JoinType.RightJoin || transformation.JoinType == JoinType.FullJoin;
            var columns = new List<SqlExpr>();
            if (coalesceKeys)
            {
                foreach (var key in keyNames.Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    var copies = transformation.InputLinks.Select(link => (SqlArgumentBase)Sql.Argument(
                        Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(QuoteIfNeeded(link.LinkName)),
                            Sql.SingleNameExpr(QuoteIfNeeded(key))))).ToList();
                    SqlExpr merged = Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), Sql.ArgumentList(copies));
                    columns.Add(Sql.ExprAlias(merged, Sql.AsClause(Sql.SimpleName(QuoteIfNeeded(key)), true)));
                }
            }
            for (var i = 0; i < transformation.InputLinks.Count; i++)
            {
                // The ".*" is appended after quoting, so the link name is quoted on its own and
                // the star is left bare.
                var linkAll = Sql.SingleNameExpr(QuoteIfNeeded(transformation.InputLinks[i].LinkName) + ".*");
                if (i == 0 && !coalesceKeys)
                {
                    columns.Add(linkAll);
                    continue;
                }

                var exclude = Sql.FunctionExpr(
                    Sql.SingleNameExpr(ExcludeClauseName),
                    Sql.ArgumentList(keyNames.Select(key =>
                        (SqlArgumentBase)Sql.Argument(Sql.SingleNameExpr(QuoteIfNeeded(key)))).ToList()));
                columns.Add(SfEmit.Instance.SelectAsterisk(linkAll, exclude, null, null));
            }
            return columns.ToArray();
        }

        private static SqlExpr BuildKeyCondition(
            DsxJoinTransformation transformation, DsxJoinInputLink leftLink, DsxJoinInputLink rightLink)
        {
            SqlExpr? condition = null;
            foreach (var key in transformation.JoinKeys)
            {
                SqlExpr right = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(rightLink.LinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(key.ColumnName)));
                SqlExpr left = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(leftLink.LinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(key.ColumnName)));
                // Both sides are wrapped in UPPER so that keys differing only in letter case still
                // match the same row.
                if (key.Caseless)   // CI key column: same row under case-variant equality
                {
                    right = UpperOf(right);
                    left = UpperOf(left);
                }
                // Comparisons for multiple keys are ANDed together in the order the keys appear.
                SqlExpr comparison = Compare(key, right, left);
                condition = condition == null ? comparison : Sql.And(condition, comparison);
            }
            // When there are no join keys, no condition can be built, so the method fails instead
            // of emitting a cross join.
            return condition ?? throw new InvalidOperationException(
                $"PxJoin stage '{transformation.Name}' has no key comparison to join on.");
        }

        /// <summary>
        /// With NullSafe set, two NULL keys count as equal, which plain '=' would never do.
        /// </summary>
        private static SqlExpr Compare(DsxJoinKeyPredicate key, SqlExpr right, SqlExpr left)
        {
            // EQUAL_NULL is the null-safe '='.
            if (!key.NullSafe) return Sql.Eql(right, left);
            return Sql.FunctionExpr(Sql.SingleNameExpr("EQUAL_NULL"), Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(right),
                Sql.Argument(left)
            }));
        }

        private static SqlExpr UpperOf(SqlExpr operand)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr("UPPER"), Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(operand)
            }));
        }

        private static SqlJoinType MapJoinType(JoinType joinType)
        {
            // Any join type that is not left, right or full falls back to an inner join.
            return joinType switch
            {
                JoinType.LeftJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false),
                JoinType.RightJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Right), false),
                JoinType.FullJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Full), false),
                _ => Sql.Inner()
            };
        }

        /// <summary>
        /// Resolves one input link's upstream producer to a table reference aliased to the link name.
        /// <para>
        /// With the link's <see cref="DsxJoinInputLink.Deduplicate"/> flag set the table is referenced THROUGH a
        /// first-wins CTE over its upstream: the CTE is appended to <paramref name="deduplicatingCtes"/> and the
        /// returned reference reads the CTE under the link name.
        /// </para>
        /// </summary>
        private static SqlTableFactor ResolveInputTable(
            DsxJoinTransformation transformation, IEtlIrToDbtContext ctx,
            Transformation[] incoming, DsxJoinInputLink link, int ordinal,
            ICollection<SqlWithElement> deduplicatingCtes)
        {
            if (!link.Deduplicate)
                return ResolveLinkTable(transformation, ctx, incoming, link.UpstreamStageId, link.LinkName, ordinal);

            // The CTE name is the raw link name plus the suffix and is not passed through
            // QuoteIfNeeded, unlike the correlation alias below.
            var cteName = link.LinkName + DeduplicatedCteSuffix;
            // The upstream is resolved with a null alias, so the base table keeps its own name
            // inside the CTE. Only the CTE reference returned below carries the link name, and the
            // ON conditions and projection qualify columns by that name.
            SqlTableFactor upstream = ResolveLinkTable(transformation, ctx, incoming, link.UpstreamStageId, null, ordinal);
            deduplicatingCtes.Add(BuildDeduplicatingCte(cteName, transformation, upstream));
            // The CTE is read under the link name so that key conditions and projection references
            // written against the link still resolve.
            return Sql.TableOrQueryFactor(
                Sql.SimpleName(cteName),
                new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(true, Sql.SimpleName(QuoteIfNeeded(link.LinkName)))
                });
        }

        /// <summary>
        /// "&lt;cte&gt; AS (SELECT * FROM &lt;upstream&gt; QUALIFY ROW_NUMBER() OVER (PARTITION BY &lt;key
        /// columns&gt; ORDER BY &lt;key columns&gt;) = 1)" — the upstream's first-wins dedup keyed by the join key
        /// columns. The comment on the QUALIFY states the DataStage <c>-unique</c> semantic it preserves.
        /// </summary>
        private static SqlWithElement BuildDeduplicatingCte(
            string cteName, DsxJoinTransformation transformation, SqlTableFactor upstream)
        {
            // Each distinct key column is listed once, in both PARTITION BY and ORDER BY, because
            // a duplicate would add nothing. The set ignores case, so keys named "id" and "ID"
            // collapse into one entry.
            var partitionAndOrder = new List<SqlExpr>();
            var seenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var key in transformation.JoinKeys)
                if (seenKeys.Add(key.ColumnName))
                    partitionAndOrder.Add(Sql.SingleNameExpr(QuoteIfNeeded(key.ColumnName)));

            // The window orders by the same columns it partitions by, so every row in a partition
            // ties. The row with number 1 is therefore arbitrary, which matches the "unspecified"
            // survivor that DataStage's -unique gives.
            SqlExpr rowNumber = Sql.WindowFunctionExpr(
                Sql.FunctionExpr(Sql.SingleNameExpr("ROW_NUMBER"), null),
                Sql.WindowNameOrSpecification(
                    Sql.WindowSpecification(
                        null,
                        Sql.WindowPartitionClause(null, partitionAndOrder, null),
                        Sql.OrderBy(partitionAndOrder.Select(column => Sql.OrderDirection(column, null, null)).ToArray<SqlOrderByValue>()),
                        null)));
            SqlSelect query = Sql.Select(
                Sql.SelectBody(
                    null,
                    new SqlExpr[] { Sql.SingleNameExpr("*") },
                    new SqlSelectBodyClause[]
                    {
                        Sql.FromClause(true, new SqlFromElement[] { upstream }),
                        Sql.Qualify(Sql.Eql(rowNumber, Sql.LiteralExpr(Sql.Literal(1))))
                            .ApplyToComments(builder => builder.Add(
                                LineCommentExt.LineComment(Sql, DeduplicationNote)))
                    }));
            return Sql.CommonTableExpression(Sql.SimpleName(cteName), query, null, null, true);
        }

        /// <summary>
        /// Resolves one link reference to a base table through <see cref="DsxLinkTableResolver"/>, using the
        /// referenced model kind of the stage's incoming model.
        /// </summary>
        private static SqlTableFactor ResolveLinkTable(
            DsxJoinTransformation transformation, IEtlIrToDbtContext ctx,
            Transformation[] incoming, string upstreamStageId, string? aliasName, int ordinal)
        {
            // Every link resolves with the same incoming model kind for the stage, whichever
            // upstream stage it comes from.
            return DsxLinkTableResolver.Resolve(
                transformation, ctx, incoming, upstreamStageId, aliasName, ordinal,
                _ => ctx.GetIncomingModelKind(transformation));
        }

        private static string QuoteIfNeeded(string name) => DsxSqlIdentifiers.QuoteIfNeeded(name);
    }
}
