using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces an Oracle CONNECT BY row generator with a recursive
    /// GEN_LEVEL_n common table expression:
    ///
    ///     WITH RECURSIVE GEN_LEVEL_n (LEVEL) AS (
    ///         SELECT 1
    ///         UNION ALL
    ///         SELECT LEVEL + 1 FROM GEN_LEVEL_n [, source] WHERE predicate
    ///     )
    ///     SELECT ... FROM GEN_LEVEL_n [, source] ...
    ///
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowGeneratorReplacer :
        OraTopLevelQueryReplaceAstDelegate<SqlSelect, SqlQuery>
    {
        // Prefix of the recursive generator CTE name (GEN_LEVEL_n).
        private const string GeneratorPrefix = "GEN_LEVEL_";

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(
            SqlSelect node,
            OraToSnowContext context)
        {
            bool value = OraRowGeneratorLiftExtensions.AdmitsRowGeneratorRewrite(node.SelectBody, context)
                && !OraDecorations.IsCommaListSplit(node.SelectBody, context.ItemInstance);
            return value;
        }

        protected override bool ReplaceTopLevel(
            SqlSelect node,
            OraToSnowContext ctx,
            out SqlQuery result)
        {
            result = node;

            // The applicability test is repeated against the original node because the decorations
            // are keyed on the original select body, while the node being rewritten may already
            // differ from it.
            if (ctx.OriginalNode is not SqlSelect original
                || !OraRowGeneratorLiftExtensions.AdmitsRowGeneratorRewrite(original.SelectBody, ctx)
                || OraDecorations.IsCommaListSplit(original.SelectBody, ctx.ItemInstance))
            {
                return false;
            }

            var body = node.SelectBody;
            // With no CONNECT BY condition there is nothing to bound the recursion, so the rewrite
            // is declined.
            var predicate = body.HierarchicalClause?.ConnectBy?.Condition;
            if (predicate == null)
            {
                return false;
            }

            var fromClause = body.SelectBodyClauses.OfType<SqlFromClause>()
                .FirstOrDefault();

            // When the source rejoins the generator, the source rows travel
            // through a UNION ALL that the outer query reads under the
            // source alias.
            if (OraDecorations.RowGeneratorRejoinsSource(original.SelectBody, ctx.ItemInstance))
            {
                // Because the rejoin path returns here, the carried-source path below never runs
                // for a rejoining source.
                return ReplaceRejoined(node, body, predicate, fromClause, ctx, out result);
            }

            SqlFromClause? generatorFrom;
            if (OraDecorations.RowGeneratorCarriesSource(original.SelectBody, ctx.ItemInstance))
            {
                // The carried source goes onto the generator; without one
                // there is nothing to carry.
                if (fromClause == null)
                {
                    // Returning false leaves result as the unchanged node.
                    return false;
                }
                generatorFrom = fromClause;
            }
            else
            {
                // Keep emitting the generator CTE without a source.
                generatorFrom = null;
            }

            var recursiveFrom = generatorFrom == null ? null : CopyFromClause(generatorFrom, ctx);
            if (generatorFrom != null && recursiveFrom == null)
            {
                return false;
            }

            // The name is reserved but the counter is only bumped further down, so an early exit
            // never consumes a number.
            var generator = GeneratorPrefix + (ctx.RowGeneratorCounter + 1);

            // ---- generator anchor ----
            // (SELECT 1)
            var anchor = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr> { Sql.SignedNumericLiteral(1, null) },
                    selectBodyClauses: null));

            // ---- recursive member: one deeper row for the kept LEVEL values ----
            // (SELECT LEVEL + 1 FROM GEN_LEVEL_n [, source] WHERE predicate)
            var recursive = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr>
                    {
                        Sql.Plus(
                            Sql.SingleNameExpr("LEVEL"),
                            Sql.SignedNumericLiteral(1, null)),
                    },
                    selectBodyClauses: new List<SqlSelectBodyClause>
                    {
                        GeneratorFrom(generator, recursiveFrom),
                        Sql.WhereClause(predicate),
                    }));

            // The counter is bumped only after the name is taken and every early return is past,
            // so a rejected rewrite never uses up a number. With a counter of 0 the first
            // generator is GEN_LEVEL_1 and the next is GEN_LEVEL_2.
            ctx.RowGeneratorCounter++;

            var cte = GeneratorCte(generator, anchor, recursive);
            // The recursive member reads a copy of the carried relations, and the outer query
            // takes the original relations into its new FROM.
            var outer = BuildOuterQuery(node, body, generator, carriedSource: generatorFrom);

            result = WrapWith(node, outer, cte, ctx);
            return true;
        }

        /// <summary>
        /// Emits the bounded-generator WITH in front of the main SELECT.
        ///
        /// When the query is a direct set-operation operand (UNION /
        /// INTERSECT / EXCEPT member) the WITH cannot be attached to the
        /// select itself, so the WITH chain is wrapped in a nested query
        /// operand instead.
        /// </summary>
        private static SqlQuery WrapWith(
            SqlSelect node,
            SqlSelect outer,
            SqlCommonTableExpression cte,
            OraToSnowContext ctx)
        {
            var cteList = new List<SqlWithElement> { cte };
            var withed = Sql.WithCte(outer, cTEs: cteList);

            // A WITH cannot prefix a direct UNION, INTERSECT or EXCEPT operand, so in that
            // position the WITH query is wrapped in a nested query.
            return IsDirectSetOperationOperand(node, ctx)
                ? Sql.NestedQuery(withed)
                : withed;
        }

        /// <summary>
        /// The recursive level generator CTE:
        /// GEN_LEVEL_n (LEVEL) AS (anchor UNION ALL recursive).
        /// </summary>
        private static SqlCommonTableExpression GeneratorCte(
            string generator,
            SqlSelect anchor,
            SqlSelect recursive)
        {
            var union = Sql.SetOperation(
                left: anchor,
                parts: new List<ISqlQuery> { Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), recursive) });

            // isRecursive makes this WITH RECURSIVE. The single LEVEL column names the anchor's
            // literal 1 and the recursive member's LEVEL + 1.
            return Sql.CommonTableExpression(
                queryName: Sql.SimpleName(generator),
                query: union,
                recursive: true,
                withColumnNameList: Sql.ColumnNameList(new List<SqlName> { Sql.SimpleName("LEVEL") }),
                aas: true);
        }

        /// <summary>
        /// Source-rejoin variant: the generator CTE starts with one row per
        /// source row, and the outer query reads, under the source alias, a
        /// derived table that unions the source rows at LEVEL 1 with the
        /// source rows paired with every deeper generator level.
        /// </summary>
        private static bool ReplaceRejoined(
            SqlSelect node,
            SqlSelectBody body,
            SqlExpr predicate,
            SqlFromClause? sourceFrom,
            OraToSnowContext ctx,
            out SqlQuery result)
        {
            result = node;

            // Without a single named source there is nothing to rejoin.
            if (sourceFrom?.Tables is not { Count: 1 } tables
                || tables[0] is not ISqlTableReference table
                || table is not SqlFromElement sourceElement
                || (table.GetTableAlias() ?? table.GetName())?.GetName(NameFormat.Original) is not { Length: > 0 } sourceAlias
                || SourceFrom(sourceElement, ctx) is not { } anchorFrom
                || SourceFrom(sourceElement, ctx) is not { } recursiveFrom
                || SourceFrom(sourceElement, ctx) is not { } baseLegFrom
                || SourceFrom(sourceElement, ctx) is not { } deeperLegFrom)
            {
                return false;
            }

            var generator = GeneratorPrefix + (ctx.RowGeneratorCounter + 1);

            // LEVEL + 1 for the recursive member; leg 2 builds its own instance.
            var deeper = Sql.Plus(
                Sql.SingleNameExpr("LEVEL"),
                Sql.SignedNumericLiteral(1, null));

            // ALIAS.* keeps every source column in each leg, so the outer projection still
            // resolves under the source alias.
            var sourceColumns = Sql.QualifiedAsterisk(
                Sql.AllFieldsReference(Sql.SingleNameExpr(sourceAlias), null));

            // ---- generator anchor: one row per source row ----
            // (SELECT 1 FROM <source>)
            var anchor = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr> { Sql.SignedNumericLiteral(1, null) },
                    selectBodyClauses: new List<SqlSelectBodyClause> { anchorFrom }));

            // ---- recursive member ----
            // (SELECT LEVEL + 1 FROM GEN_LEVEL_n, <source> WHERE predicate)
            var recursive = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr> { deeper },
                    selectBodyClauses: new List<SqlSelectBodyClause>
                    {
                        GeneratorFrom(generator, recursiveFrom),
                        Sql.WhereClause(predicate),
                    }));

            // Bumped here, after every check in ReplaceRejoined has passed, for the same reason as
            // in ReplaceTopLevel.
            ctx.RowGeneratorCounter++;

            // ---- Leg 1: the source rows at the first level ----
            // (SELECT 1 AS LEVEL, ALIAS.* FROM <source>)
            var baseLeg = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr>
                    {
                        Sql.ExprAlias(
                            Sql.SignedNumericLiteral(1, null),
                            Sql.AsClause(Sql.SimpleName("LEVEL"), true)),
                        sourceColumns,
                    },
                    selectBodyClauses: new List<SqlSelectBodyClause> { baseLegFrom }));

            // ---- Leg 2: the source rows at every deeper level ----
            // (SELECT LEVEL + 1, ALIAS.* FROM GEN_LEVEL_n, <source> WHERE predicate)
            var deeperLeg = Sql.Select(
                Sql.SelectBody(
                    columns: new List<SqlExpr>
                    {
                        Sql.Plus(
                            Sql.SingleNameExpr("LEVEL"),
                            Sql.SignedNumericLiteral(1, null)),
                        Sql.QualifiedAsterisk(
                            Sql.AllFieldsReference(Sql.SingleNameExpr(sourceAlias), null)),
                    },
                    selectBodyClauses: new List<SqlSelectBodyClause>
                    {
                        GeneratorFrom(generator, deeperLegFrom),
                        Sql.WhereClause(predicate),
                    }));

            // ---- SetOp: UNION ALL of leg1 and leg2 ----
            var setOp = Sql.SetOperation(
                left: baseLeg,
                parts: new List<ISqlQuery>
                {
                    Sql.SetOperationPart(
                        Sql.Union(Sql.SetQuantifierAll()),
                        deeperLeg),
                });

            // ---- The union read back under the source alias ----
            var rejoined = Sql.DerivedTableFactor(
                Sql.SubQuery(setOp, true, true),
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(false, Sql.SimpleName(sourceAlias)),
                }));

            // ---- Outer SELECT over the source binding ----
            var outerBody = Sql.SelectBody(
                startOptions: body.StartOptions,
                columns: body.Columns,
                selectBodyClauses: OuterClauses(
                    body,
                    Sql.FromClause(from: true, tables: Sequence.Create<SqlFromElement, SqlComma>(rejoined))));
            // The ORDER BY moves to the outer select so that it orders the final rows rather than
            // any part of the union.
            var outer = Sql.Select(
                outerBody,
                orderBy: node.OrderBy.GetValueOrDefault());

            result = WrapWith(node, outer, GeneratorCte(generator, anchor, recursive), ctx);
            return true;
        }

        /// <summary>
        /// A fresh copy of the source table reference in its own FROM clause.
        /// A shared SqlFromElement cannot be parented into two places.
        /// </summary>
        private static SqlFromClause? SourceFrom(SqlFromElement source, OraToSnowContext ctx)
        {
            var copy = CopyFromElement(source, ctx);
            return copy == null ? null : Sql.FromClause(from: true, tables: Sequence.Create<SqlFromElement, SqlComma>(copy));
        }

        private static SqlFromElement? CopyFromElement(SqlFromElement? element, OraToSnowContext ctx)
        {
            // Only name references, table-or-query factors and derived tables can be copied here.
            // Any other element yields null, and that rejects the rewrite.
            return element is OraNameObjectReference nameReference
                ? nameReference.Copy(null, null, ctx)
                : element is SqlTableOrQueryFactor tableOrQuery
                ? tableOrQuery.Copy(null, null, ctx)
                : element is SqlDerivedTableFactor derived
                ? derived.Copy(null, null, ctx)
                : (SqlFromElement?)null;
        }

        private static SqlFromClause? CopyFromClause(SqlFromClause from, OraToSnowContext ctx)
        {
            var copies = new List<SqlFromElement>();
            foreach (var table in from.Tables)
            {
                if (CopyFromElement(table, ctx) is not { } copy)
                {
                    return null;
                }
                copies.Add(copy);
            }
            return Sql.FromClause(from: true, tables: copies.ToSeq<SqlFromElement, SqlComma>());
        }

        /// <summary>
        /// True when the query is a direct operand of a set operation. A
        /// WITH prefix is not legal there, so such queries need the WITH
        /// attached to an enclosing nested-query wrapper instead.
        /// </summary>
        private static bool IsDirectSetOperationOperand(
            SqlSelect node,
            OraToSnowContext ctx)
        {
            foreach (var parent in ctx.GetParents())
            {
                // The node itself may appear among its own parents, so it is skipped here and
                // never taken as the enclosing compound.
                if (ReferenceEquals(parent, node))
                {
                    continue;
                }

                // The check walks outward and stops at the first compound. Only a set operation
                // reached before any other wrapper counts as a direct operand.
                if (parent is SqlSetOperation or SqlSetOperationPart)
                {
                    return true;
                }

                // Any other compound is an intermediate wrapper: the WITH
                // can legally sit on this query, so no fix-up is needed.
                if (parent is SqlSubQuery or SqlNestedQuery or SqlSelect or SqlWithCte)
                {
                    return false;
                }
            }

            // When there are no compound parents at all, the query is top level and the WITH can
            // be attached directly.
            return false;
        }

        /// <summary>
        /// The rebuilt outer SELECT: the original projection and result
        /// clauses, with the CONNECT BY replaced by a FROM of the generator
        /// (plus the carried source, if any). The ORDER BY stays attached to
        /// the outer select.
        /// </summary>
        private static SqlSelect BuildOuterQuery(
            SqlSelect node,
            SqlSelectBody body,
            string generator,
            SqlFromClause? carriedSource)
        {
            var outerBody = Sql.SelectBody(
                startOptions: body.StartOptions,
                columns: body.Columns,
                selectBodyClauses: OuterClauses(
                    body,
                    GeneratorFrom(generator, carriedSource)));

            return Sql.Select(outerBody, orderBy: node.OrderBy.GetValueOrDefault());
        }

        /// <summary>
        /// The outer SELECT selectBodyClauses: the original INTO clauses, then the given
        /// FROM, then every original clause other than INTO, FROM and the
        /// hierarchical clause.
        /// </summary>
        private static List<SqlSelectBodyClause> OuterClauses(
            SqlSelectBody body,
            SqlFromClause from)
        {
            var clauses = new List<SqlSelectBodyClause>();
            // INTO comes before FROM in the outer clause list, so the original INTO clauses go
            // first.
            clauses.AddRange(body.SelectBodyClauses.OfType<SqlInto>());
            clauses.Add(from);
            // The hierarchical clause is dropped because the generator CTE now produces the
            // levels. The original FROM is dropped because the new FROM replaces it.
            clauses.AddRange(body.SelectBodyClauses.Where(
                clause => clause is not SqlInto
                    and not SqlFromClause
                    and not SqlHierarchicalQueryClause));

            return clauses;
        }

        /// <summary>
        /// The generator's single-entry FROM - or, when a source is carried,
        /// the generator followed by every relation of the carried FROM.
        /// </summary>
        private static SqlFromClause GeneratorFrom(string generator, SqlFromClause? carriedSource)
        {
            var generatorRef = Sql.TableOrQueryFactor(
                tableOrQuery: Sql.SimpleName(generator),
                options: default);

            if (carriedSource == null)
            {
                return Sql.FromClause(
                    from: true,
                    tables: Sequence.Create<SqlFromElement, SqlComma>(generatorRef));
            }

            var tables = new List<SqlFromElement> { generatorRef };
            // The carried relations follow the generator in their original order, giving
            // GEN_LEVEL_n, t1, t2, and so on.
            tables.AddRange(carriedSource.Tables);

            return Sql.FromClause(
                from: true,
                tables: tables.ToSeq<SqlFromElement, SqlComma>());
        }

        public OraRowGeneratorReplacer()
            : base()
        {
        }
    }
}
