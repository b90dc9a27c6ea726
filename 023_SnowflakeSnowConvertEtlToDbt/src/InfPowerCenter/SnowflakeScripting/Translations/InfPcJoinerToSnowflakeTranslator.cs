using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
using SqlSimpleName = Miberia.AnsiSql.AST.SqlSimpleName;
using SqlTableOrQueryFactor = Miberia.AnsiSql.AST.SqlTableOrQueryFactor;
using SqlTableFactor = Miberia.AnsiSql.AST.SqlTableFactor;
using SqlSelectBodyClause = Miberia.AnsiSql.AST.SqlSelectBodyClause;
using SqlSelectBody = Miberia.AnsiSql.AST.SqlSelectBody;
using SqlSelect = Miberia.AnsiSql.AST.SqlSelect;
using SqlFromClause = Miberia.AnsiSql.AST.SqlFromClause;
using SqlQualifiedNameExpr = Miberia.AnsiSql.AST.SqlQualifiedNameExpr;
using SqlOrderBy = Miberia.AnsiSql.AST.SqlOrderBy;
using SqlResultOffsetClause = Miberia.AnsiSql.AST.SqlResultOffsetClause;
using SqlFetchFirstClause = Miberia.AnsiSql.AST.SqlFetchFirstClause;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using SqlFromElement = Miberia.AnsiSql.AST.SqlFromElement;
using ISqlTableFactorOption = Miberia.AnsiSql.AST.ISqlTableFactorOption;
using IEtlIrToSnowflakeContext = Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context.IEtlIrToSnowflakeContext;
using IInfPcEtlIrToSnowflakeContext = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context.IInfPcEtlIrToSnowflakeContext;
using AnsiSqlSubQuery = Miberia.AnsiSql.AST.SqlSubQuery;
using AnsiSqlQuery = Miberia.AnsiSql.AST.ISqlQuery;
using AnsiSqlJoinType = Miberia.AnsiSql.AST.SqlJoinType;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    /// <summary>
    /// Translates an Informatica PowerCenter Joiner into a Snowflake
    /// <c>SELECT … FROM m JOIN d ON …</c> query, emitted as a stage CTE.
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
    public class InfPcJoinerToSnowflakeTranslator : InfPcJoinerTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
    {
        private readonly ILogger logger;

        [ImportingConstructor]
        public InfPcJoinerToSnowflakeTranslator(ILogger logger)
        {
            // A null logger is rejected at construction so validation failures can always be
            // logged.
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public string TypeNameToApplyTo => typeof(InfPcJoinerTransformation).FullName;

        public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
        {
            // Dispatch is by TypeNameToApplyTo, so any other transformation type reaching this
            // method is treated as a wiring error rather than skipped.
            if (transformation is not InfPcJoinerTransformation joiner)
            {
                throw new InvalidOperationException(
                    $"InfPcJoinerToSnowflakeTranslator received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");
            }

            // Shared validation via the base.
            ValidateJoinTransformation(joiner, logger);

            // The PowerCenter-specific context is needed to resolve upstream Router GROUP conditions.
            IInfPcEtlIrToSnowflakeContext infPcContext = context as IInfPcEtlIrToSnowflakeContext
                ?? throw new InvalidOperationException(
                    $"InfPcJoinerToSnowflakeTranslator requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");

            // Resolve both branch inputs and their upstream node names.
            var (masterSource, detailSource) = ResolveUpstreamInputs(joiner, context);
            // Each side reads from its upstream's registered CTE when there is one, otherwise from
            // the temp table named after that upstream.
            string masterUpstreamName = ResolveUpstreamName(context, masterSource);
            string detailUpstreamName = ResolveUpstreamName(context, detailSource);

            // MASTER -> "m", DETAIL -> "d".
            var (idsToQualify, idResolutions) = BuildQualificationMaps(joiner, masterSource, detailSource,
                "m", "d", context.GetOriginColumnName);

            // The projection lists master columns before detail columns, keeping the output column
            // order stable.
            SqlExpr[] projection = BuildProjection(joiner, masterSource, detailSource, context);

            // The ON condition is translated with the same m/d qualification maps as the
            // projection, so both refer to the same aliases.
            SqlExpr onCondition = BuildOnCondition(joiner, idsToQualify, idResolutions, TranslateJoinCondition);

            // Each side's Router GROUP predicate is resolved on its own, so one side may be
            // filtered while the other is a plain table reference.
            SqlExpr masterRouterGroupCondition = InfPcRouterGroupConditionResolver.ResolveFor(joiner, masterSource, infPcContext);
            SqlExpr detailRouterGroupCondition = InfPcRouterGroupConditionResolver.ResolveFor(joiner, detailSource, infPcContext);
            SqlFromClause from = BuildJoinFromClause(
                BuildJoinSideTableFactor(masterUpstreamName, "m", masterRouterGroupCondition),
                BuildJoinSideTableFactor(detailUpstreamName, "d", detailRouterGroupCondition),
                onCondition,
                joiner.JoinType);

            SqlSelectBody body = Sql.SelectBody(null, projection, new[] { (SqlSelectBodyClause)from });
            SqlSelect selectStmt = Sql.Select(body, null, null, null, default);

            // The CTE name comes from the context, which lets later steps look this joiner up by
            // its id.
            string joinerCteName = context.GenerateCteName(joiner);
            // The CTE is emitted as materialized, so the joined rows are computed once even when
            // several downstream steps read them.
            var commonTableExpression = Sql.CommonTableExpression(
                Sql.SimpleName(joinerCteName),
                selectStmt,
                recursive: null, withColumnNameList: null, aas: true, search: null, cycle: null);

            return SnowflakeTranslationResult.FromCte(commonTableExpression);
        }

        /// <summary>
        /// Resolves the joiner's master (LEFT/"m") and detail (RIGHT/"d") upstream transformations from the
        /// DAG and throws with a diagnostic that names the searched references and every upstream node found.
        /// </summary>
        private (Transformation Master, Transformation Detail) ResolveUpstreamInputs(
            InfPcJoinerTransformation joiner,
            IEtlIrToSnowflakeContext context)
        {
            // Distinct collapses repeated edges from the same upstream node, so a node linked to
            // several ports shows up once in the diagnostic list.
            var upstream = context.DagPipeline.Edges
                .Where(e => e.To?.Element == joiner && e.From?.Element != null)
                .Select(e => e.From!.Element)
                .Distinct()
                .ToList();

            // Upstream names match the joiner's references case-insensitively; if several upstream
            // nodes share a matching name, the first one found wins.
            var master = upstream.FirstOrDefault(t => string.Equals(t.Name, joiner.LeftTransformationReference, StringComparison.OrdinalIgnoreCase));
            var detail = upstream.FirstOrDefault(t => string.Equals(t.Name, joiner.RightTransformationReference, StringComparison.OrdinalIgnoreCase));

            // Both inputs must resolve before any SQL is built; the message lists every upstream
            // name found so a misspelled reference can be traced.
            if (master is null || detail is null)
            {
                throw new InvalidOperationException(
                    $"Joiner '{joiner.Name}' could not resolve both upstream inputs " +
                    $"(master='{joiner.LeftTransformationReference}', detail='{joiner.RightTransformationReference}'); " +
                    $"found upstream nodes: [{string.Join(", ", upstream.Select(t => t.Name))}].");
            }

            return (master, detail);
        }

        /// <summary>
        /// The registered upstream stage CTE name when the upstream has one, otherwise the temp-table
        /// identifier derived from the upstream's name.
        /// </summary>
        private static string ResolveUpstreamName(IEtlIrToSnowflakeContext context, Transformation upstream)
            => context.GetCteName(upstream.Id) ?? InfPcInlineNamingConventions.TempTableForSourceQualifier(upstream.Name);

        /// <summary>
        /// Builds the joiner's output projection: MASTER columns qualified with <c>m</c>, then DETAIL
        /// columns qualified with <c>d</c>, in declared order.
        /// </summary>
        private SqlExpr[] BuildProjection(
            InfPcJoinerTransformation joiner,
            Transformation masterSource,
            Transformation detailSource,
            IEtlIrToSnowflakeContext context)
        {
            var exprs = new List<SqlExpr>();
            exprs.AddRange(joiner.LeftTableColumns.Select(c => BuildProjectedColumn(context, masterSource, joiner, c, "m")));
            exprs.AddRange(joiner.RightTableColumns.Select(c => BuildProjectedColumn(context, detailSource, joiner, c, "d")));
            return exprs.ToArray();
        }

        /// <summary>
        /// Projects one port from a single side, qualified with that side's alias; names are
        /// sanitized case-insensitively.
        /// </summary>
        private static SqlExpr BuildProjectedColumn(
            IEtlIrToSnowflakeContext context,
            Transformation upstream,
            InfPcJoinerTransformation joiner,
            Column port,
            string alias)
        {
            // When the context knows no origin name for the port, the port name itself is read
            // from the upstream.
            string originColumnName = context.GetOriginColumnName(upstream, joiner, port.Name) ?? port.Name;

            var qualifiedColumnReference = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(alias),
                Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(originColumnName, caseInsensitive: true)));

            // An alias is added only when the upstream column name differs from the port name,
            // ignoring case, so downstream steps can still refer to the joiner's own port names;
            // equal names stay unaliased.
            if (!originColumnName.Equals(port.Name, StringComparison.OrdinalIgnoreCase))
            {
                return Sql.ExprAlias(
                    qualifiedColumnReference,
                    Sql.AsClause(
                        Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(port.Name, caseInsensitive: true)),
                        aas: true));
            }

            return qualifiedColumnReference;
        }

        /// <summary>
        /// Translates one join-condition fragment against the maps prepared by
        /// <see cref="InfPcJoinerTranslatorBase.BuildQualificationMaps"/>.
        /// </summary>
        private static SqlExpr TranslateJoinCondition(
            string joinCondition,
            Dictionary<string, string> idsToQualify,
            Dictionary<string, string> idResolutions)
            => InformaticaPowerCenterExpressionHelper.TranslateExpressionFromString(
                joinCondition,
                idsToQualify,
                idResolutions: idResolutions);

        /// <summary>
        /// <c>"tableName" AS alias</c> — the plain aliased side of a Joiner.
        /// </summary>
        private static SqlTableFactor BuildAliasedTableFactor(string tableName, string alias)
        {
            // Used when a side needs no filtering: the upstream name is referenced directly under
            // its alias.
            return Sql.TableOrQueryFactor(
                Sql.SimpleName(tableName),
                new[] { (ISqlTableFactorOption)Sql.AsCorrelationName(aas: true, Sql.SimpleName(alias)) });
        }

        /// <summary>
        /// Builds one side of the Joiner's JOIN.
        /// </summary>
        /// <param name="tableName">The upstream stage CTE or temp table materialized for this input.</param>
        /// <param name="alias">The side alias, <c>m</c> for master or <c>d</c> for detail.</param>
        /// <param name="routerGroupCondition">
        /// The upstream Router GROUP predicate, or null when this side has no Router GROUP scope.
        /// </param>
        /// <remarks>
        /// Without a Router GROUP predicate the side is a plain aliased table reference; with one, the side
        /// becomes an aliased subquery that filters the upstream rows by that predicate before the join.
        /// </remarks>
        private static SqlTableFactor BuildJoinSideTableFactor(
            string tableName,
            string alias,
            SqlExpr routerGroupCondition)
        {
            if (routerGroupCondition is null)
            {
                return BuildAliasedTableFactor(tableName, alias);
            }

            // A Router GROUP predicate forces this side into a filtered subquery, so only rows of
            // that group reach the join; applying it in the ON clause instead would change
            // outer-join results by keeping unmatched rows.
            var leftSideSelectBody = Sql.SelectBody(
                startOptions: null,
                columns: new SqlExpr[] { Sql.SingleNameExpr("*") },
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        from: true,
                        tables: new SqlFromElement[]
                        {
                            Sql.TableOrQueryFactor(Sql.SimpleName(tableName))
                        }),
                    Sql.WhereClause(routerGroupCondition)
                });

            var leftSideSubquery = Sql.Select(leftSideSelectBody, orderBy: null, resultOffset: null, fetchFirstClause: null, comments: default);
            // The filtered subquery keeps the same alias as a plain table would, so the ON
            // condition and projection work unchanged on either form.
            return Sql.DerivedTableFactor(
                Sql.SubQuery(leftSideSubquery, true, true),
                new[] { (ISqlTableFactorOption)Sql.AsCorrelationName(aas: true, Sql.SimpleName(alias)) });
        }
    }
}
