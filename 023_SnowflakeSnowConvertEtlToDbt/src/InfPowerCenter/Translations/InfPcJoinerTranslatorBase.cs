/*
 * Builds the shared parts of a joiner's SQL: it checks the two input references, maps each joiner
 * port to the master or detail alias, builds the ON predicate and the FROM clause that joins
 * master to detail. The expected order is to validate first and then build the qualification maps.
 * Those maps go to BuildOnCondition, which passes them to the caller's translate callback. The
 * resulting predicate then goes to BuildJoinFromClause. Both maps compare keys case-insensitively,
 * so port names that differ only in letter case share one entry.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations
{
    /// <summary>
    /// Shared scaffolding for INNER / OUTER / FULL joiner translators. Owns argument validation, the
    /// id-qualification maps, the ON predicate, and the join FROM clause.
    /// </summary>
    public abstract class InfPcJoinerTranslatorBase
    {
        protected const string MasterAlias = "m";
        protected const string DetailAlias = "d";
        protected static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Resolves the source-side column name an upstream connector lands on, so the maps can include
        /// origin-name resolutions for joiner outputs that alias a source column.
        /// </summary>
        public delegate string OriginColumnResolver(
            Transformation upstream,
            InfPcJoinerTransformation joiner,
            string portName);

        /// <summary>
        /// Missing left or right references are fatal: each is logged and then thrown as
        /// InvalidOperationException, with left checked first. A missing join condition only logs a
        /// warning and returns normally.
        /// </summary>
        public static void ValidateJoinTransformation(InfPcJoinerTransformation joiner, ILogger logger)
        {
            if (string.IsNullOrWhiteSpace(joiner.LeftTransformationReference))
            {
                var message = $"Joiner transformation '{joiner.Name}' is missing left transformation name";
                logger.LogError("Joiner validation failed: {ErrorMessage}", message);
                throw new InvalidOperationException(message);
            }

            if (string.IsNullOrWhiteSpace(joiner.RightTransformationReference))
            {
                var message = $"Joiner transformation '{joiner.Name}' is missing right transformation name";
                logger.LogError("Joiner validation failed: {ErrorMessage}", message);
                throw new InvalidOperationException(message);
            }

            // An empty join condition is non-fatal: BuildOnCondition falls back to a constant TRUE predicate
            // so the model still emits a valid query.
            if (string.IsNullOrWhiteSpace(joiner.JoinCondition))
            {
                logger.LogWarning(
                    "Joiner transformation '{TransformationName}' has no join condition; emitting a constant TRUE predicate.",
                    joiner.Name);
            }
        }

        /// <summary>
        /// Left (master) columns are added before right (detail) columns. A port name present on
        /// both sides therefore keeps the master alias. For example, a port "ID" on both sides
        /// yields idsToQualify["ID"] = masterAlias.
        /// </summary>
        public static (Dictionary<string, string> IdsToQualify, Dictionary<string, string> IdResolutions) BuildQualificationMaps(
            InfPcJoinerTransformation joiner,
            Transformation masterSource,
            Transformation detailSource,
            string masterAlias,
            string detailAlias,
            OriginColumnResolver resolveOrigin)
        {
            // The first map sends every port name to its side's alias. The second holds only the
            // ports whose resolved origin name differs from the port name.
            var idsToQualify = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var idResolutions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            AddQualifications(joiner.LeftTableColumns,  masterSource, joiner, masterAlias,  resolveOrigin, idsToQualify, idResolutions);
            AddQualifications(joiner.RightTableColumns, detailSource, joiner, detailAlias,  resolveOrigin, idsToQualify, idResolutions);

            return (idsToQualify, idResolutions);
        }

        private static void AddQualifications(
            IEnumerable<Column> columns,
            Transformation upstream,
            InfPcJoinerTransformation joiner,
            string alias,
            OriginColumnResolver resolveOrigin,
            Dictionary<string, string> idsToQualify,
            Dictionary<string, string> idResolutions)
        {
            foreach (var column in columns)
            {
                // The first side to claim a name keeps it. A later duplicate is skipped before
                // resolveOrigin runs, so no resolution is recorded for it either.
                if (idsToQualify.ContainsKey(column.Name)) continue;
                idsToQualify[column.Name] = alias;

                // A null origin, or one equal to the port name ignoring case, adds nothing. For
                // example, "AMT_OUT" resolving to "AMT" adds AMT_OUT→AMT, while "amt" resolving to
                // "AMT" is dropped.
                var origin = resolveOrigin(upstream, joiner, column.Name);
                if (origin != null && !origin.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
                {
                    idResolutions[column.Name] = origin;
                }
            }
        }

        public static SqlExpr BuildOnCondition(
            InfPcJoinerTransformation joiner,
            Dictionary<string, string> idsToQualify,
            Dictionary<string, string> idResolutions,
            Func<string, Dictionary<string, string>, Dictionary<string, string>, SqlExpr> translate)
        {
            // A null, empty or whitespace condition short-circuits to a literal TRUE and never
            // calls translate. This matches the warning in ValidateJoinTransformation.
            if (string.IsNullOrWhiteSpace(joiner.JoinCondition))
            {
                return Sql.LiteralExpr(LiteralValue.True);
            }

            return translate(joiner.JoinCondition, idsToQualify, idResolutions);
        }

        public static SqlFromClause BuildJoinFromClause(
            SqlTableFactor masterFactor,
            SqlTableFactor detailFactor,
            SqlExpr onCondition,
            JoinType joinType)
        {
            // The detail factor is the right operand and the master is the left, so LeftJoin keeps
            // every master row and RightJoin keeps every detail row.
            var natural = Sql.NaturalQualifiedJoin(
                null,
                null,
                MapJoinTypeToSql(joinType),
                detailFactor,
                null,
                Sql.OnCondition(onCondition));

            // The master factor anchors the joined table, which becomes the single element of the
            // FROM clause.
            var join = Sql.JoinedTable(masterFactor, natural);
            return Sql.FromClause(true, new SqlFromElement[] { join });
        }

        public static SqlJoinType MapJoinTypeToSql(JoinType joinType)
        {
            switch (joinType)
            {
                case JoinType.InnerJoin:
                    return Sql.Inner();
                case JoinType.LeftJoin:
                    return Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false);
                case JoinType.RightJoin:
                    return Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Right), false);
                case JoinType.FullJoin:
                    return Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Full), false);
                // Any JoinType value not listed above silently becomes an inner join rather than
                // raising an error.
                default:
                    return Sql.Inner();
            }
        }
    }
}
