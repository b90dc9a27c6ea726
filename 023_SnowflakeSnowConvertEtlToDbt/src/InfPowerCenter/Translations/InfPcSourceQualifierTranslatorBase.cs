#nullable disable
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System;
using Miberia.Snow.Common;

using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

public abstract class InfPcSourceQualifierTranslatorBase
    : BaseGenericTransformationTranslator<SourceQualifier>
{
    /// <summary>
    /// Selection order: SqlQueryOverride when SqlQuery is set, Conditions when a join or filter is
    /// set, otherwise Simple.
    /// </summary>
    protected enum SourceQualifierMode
    {
        SqlQueryOverride,
        Conditions,
        Simple
    }

        /// <summary>
        /// Precomputed translation inputs for one SQ. The condition strings are already requalified
        /// with shortcut aliases.
        /// </summary>
        protected sealed record SourceQualifierPlan
    {
        public required SourceQualifierMode Mode { get; init; }
        public required string SqlQuery { get; init; }
        public required SourceLanguage ResolvedDialect { get; init; }
        public required bool EmitNonDefaultDialectNorvevex { get; init; }
        public required IReadOnlyList<Column> ConnectedColumns { get; init; }
        public required IReadOnlyList<string> PortNames { get; init; }
        public required IReadOnlyList<string> DownstreamConnectedPortNames { get; init; }
        public required IReadOnlyList<string> FromAliases { get; init; }
        public required string RewrittenUserDefinedJoin { get; init; }
        public required string RewrittenSourceFilter { get; init; }
        public required bool SqlQueryHasVariableTokens { get; init; }
        public required bool SqlQueryHasScriptingVariableTokens { get; init; }
        public required bool ConditionsHaveVariableTokens { get; init; }
        // Identification of each pre/post SQL slot (null when absent).
        public SourceIdentificationResult PreSqlSlot { get; init; }
        public SourceIdentificationResult PostSqlSlot { get; init; }
        public SourceIdentificationResult SessionPreSqlSlot { get; init; }
        public SourceIdentificationResult SessionPostSqlSlot { get; init; }
    }

    private readonly IMultiDialectEtlSqlProcessor sqlProcessor;
    // Identification-only processor for the pre/post SQL hook bodies.
    private readonly IInfPcSqlValueMigrator sqlValueMigrator;
    /// <summary>
    /// Prefix marking shortcut source aliases. Bare-name qualifiers in conditions are rewritten to
    /// the prefixed alias.
    /// </summary>
    private const string ShortcutPrefix = "sc_";

    protected InfPcSourceQualifierTranslatorBase(
        IMultiDialectEtlSqlProcessor sqlProcessor,
        IInfPcSqlValueMigrator sqlValueMigrator)
    {
        this.sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        this.sqlValueMigrator = sqlValueMigrator ?? throw new ArgumentNullException(nameof(sqlValueMigrator));
    }

    protected IMultiDialectEtlSqlProcessor SqlProcessor => sqlProcessor;
    protected IInfPcSqlValueMigrator SqlValueMigrator => sqlValueMigrator;

    protected SourceQualifierPlan BuildSourceQualifierPlan(
        SourceQualifier sourceQualifier,
        IEtlIrContext ctx,
        SourceLanguage dialectFallback,
        bool isGeneratingMacro,
        string fileName)
    {
        bool hasSqlQueryOverride = !string.IsNullOrEmpty(sourceQualifier.SqlQuery);
        bool hasUserDefinedJoin = !string.IsNullOrEmpty(sourceQualifier.UserDefinedJoin);
        bool hasSourceFilter = !string.IsNullOrEmpty(sourceQualifier.SourceFilter);

        // Precedence: a SQL override wins over join/filter conditions. Simple mode applies only
        // when none of the three settings is present.
        SourceQualifierMode mode = hasSqlQueryOverride
            ? SourceQualifierMode.SqlQueryOverride
            : (hasUserDefinedJoin || hasSourceFilter)
                ? SourceQualifierMode.Conditions
                : SourceQualifierMode.Simple;

        SourceLanguage resolvedDialect = ResolveSourceDialect(sourceQualifier, ctx, dialectFallback);
        bool anySetting = hasSqlQueryOverride || hasUserDefinedJoin || hasSourceFilter;
        // The non-default dialect flag is raised only when the SQ carries SQL text. A simple SQ
        // reading from another dialect does not set it.
        bool hasNonDefaultDialect = resolvedDialect != dialectFallback && anySetting;

        bool sqlQueryHasVariableTokens = hasSqlQueryOverride
            && Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.SqlPlaceholderUtils.InfVariableTokenRegex.IsMatch(sourceQualifier.SqlQuery);
        bool sqlQueryHasScriptingVariableTokens = hasSqlQueryOverride
            && InfPcTranslationHelpers.ScriptingVariableTokenRegex.IsMatch(sourceQualifier.SqlQuery);
        bool conditionsHaveVariableTokens =
            (hasUserDefinedJoin && Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.SqlPlaceholderUtils.InfVariableTokenRegex.IsMatch(sourceQualifier.UserDefinedJoin)) ||
            (hasSourceFilter && Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.SqlPlaceholderUtils.InfVariableTokenRegex.IsMatch(sourceQualifier.SourceFilter));

        var connectedColumns = GetConnectedOutputColumns(sourceQualifier, ctx, isGeneratingMacro).ToList();
        var portNames = connectedColumns.Select(c => c.Name).ToList();

        // Macros skip edge-based narrowing, matching GetConnectedOutputColumns. The downstream
        // list is empty there, so alias reconciliation binds against the full port list.
        var downstreamConnectedPortNames = isGeneratingMacro
            ? new List<string>()
            : GetDownstreamConnectedColumns(sourceQualifier, ctx)
                .Select(c => c.Name)
                .ToList();

        var fromAliases = GetFromAliases(sourceQualifier, ctx);
        // Empty conditions pass through unchanged, so the plan keeps null or empty exactly as
        // declared.
        string rewrittenUserDefinedJoin = hasUserDefinedJoin
            ? RewriteConditionQualifiers(sourceQualifier.UserDefinedJoin, fromAliases)
            : sourceQualifier.UserDefinedJoin;
        string rewrittenSourceFilter = hasSourceFilter
            ? RewriteConditionQualifiers(sourceQualifier.SourceFilter, fromAliases)
            : sourceQualifier.SourceFilter;

        // Pre/post SQL is identified as named slots; the session slots use the
        // session (or mapping) lineage id.
        string sqName = sourceQualifier.Id;
        string sessionLineageId = Utils.InfPcNameUtilities.ResolveSessionOrMappingLineageId(
            sourceQualifier.InfPcSession().FolderName,
            sourceQualifier.InfPcSession().OrchestratorName,
            sourceQualifier.InfPcSession().SessionName,
            sourceQualifier.Name,
            sqName);

        return new SourceQualifierPlan
        {
            Mode = mode,
            SqlQuery = sourceQualifier.SqlQuery,
            ResolvedDialect = resolvedDialect,
            EmitNonDefaultDialectNorvevex = hasNonDefaultDialect,
            ConnectedColumns = connectedColumns,
            PortNames = portNames,
            DownstreamConnectedPortNames = downstreamConnectedPortNames,
            FromAliases = fromAliases,
            RewrittenUserDefinedJoin = rewrittenUserDefinedJoin,
            RewrittenSourceFilter = rewrittenSourceFilter,
            SqlQueryHasVariableTokens = sqlQueryHasVariableTokens,
            SqlQueryHasScriptingVariableTokens = sqlQueryHasScriptingVariableTokens,
            ConditionsHaveVariableTokens = conditionsHaveVariableTokens,
            // SQ Pre/Post SQL: the lineage caller is the SQ itself.
            PreSqlSlot = IdentifyHookSlot(sourceQualifier.PreSql, fileName, sqName, ctx),
            PostSqlSlot = IdentifyHookSlot(sourceQualifier.PostSql, fileName, sqName, ctx),
            // Session-level slots use the session lineage id.
            SessionPreSqlSlot = IdentifyHookSlot(sourceQualifier.InfPcSession().SessionPreSql, fileName, sessionLineageId, ctx),
            SessionPostSqlSlot = IdentifyHookSlot(sourceQualifier.InfPcSession().SessionPostSql, fileName, sessionLineageId, ctx),
        };
    }

    private SourceIdentificationResult IdentifyHookSlot(string rawSql, string fileName, string lineageCaller, IEtlIrContext ctx)
    {
        // A missing hook yields a null slot instead of an empty identification.
        if (string.IsNullOrEmpty(rawSql)) return null;
        var (definitions, declaredContext) = InfPcTranslationHelpers.DeclaredVariables(ctx);
        return sqlValueMigrator.IdentifyHookBody(rawSql, fileName, lineageCaller, definitions, declaredContext);
    }

    /// <summary>
        /// Captures SQL lineage for the SQ-declared SQL, REGARDLESS of which
        /// emission branch the translator takes downstream. Emits a synthetic
        /// FROM-bearing query per source table so source-to-output dependencies
        /// are tracked even when the emitted model doesn't carry the user's
        /// FROM clause.
        ///
        /// The synthetic SQL is only used for lineage discovery.
        /// </summary>
        protected void RegisterSourceQualifierLineage(
            SourceQualifier sourceQualifier,
            IEtlIrContext ctx,
            string fileName,
            SourceLanguage dialect)
        {
            // Path 1: SQ-level SQL override (sqlOverride).
            // The declared SqlQuery is the full SQL the SQ executes — anchor
            // every source the SQ references. Normalize [Schema].[Table]
            // brackets so the parser doesn't drop the lineage.
            if (!string.IsNullOrEmpty(sourceQualifier.SqlQuery))
            {
                // If normalization returns null, the raw SQL is stamped instead, so an override is
                // never dropped from lineage.
                string lineageSql = SqlHelpers.InfPcSqlServerIdentifierNormalizer.NormalizeBracketQuoting(sourceQualifier.SqlQuery)
                    ?? sourceQualifier.SqlQuery;
                StampSqlLineage(lineageSql, fileName, dialect, sourceQualifier.Id, ctx, sourceQualifier.Name);
            }
            // Path 2: no override and no row-passing condition — synthesize
            // "SELECT * FROM <table>" per incoming source. The database segment
            // prefers the Database attribute, then the connection name.
            else if (string.IsNullOrEmpty(sourceQualifier.UserDefinedJoin)
                     && string.IsNullOrEmpty(sourceQualifier.SourceFilter))
            {
                var incomingSources = GetIncomingSources(sourceQualifier, ctx);
                foreach (var src in incomingSources)
                {
                    string fullName = ComposeSourceFullName(src);
                    // A source whose full name cannot be composed is skipped rather than stamped
                    // with an empty FROM.
                    if (string.IsNullOrEmpty(fullName)) continue;
                    StampSqlLineage(
                        $"SELECT * FROM {fullName}",
                        fileName,
                        dialect,
                        sourceQualifier.Id,
                        ctx,
                        sourceQualifier.Name);
                }
            }

            // Path 3: per-session SQ override SQL stamps with its own caller
            // lineage id and dialect (falling back to the SQ dialect).
            foreach (var edge in sourceQualifier.InfPcSession().SessionOverrideEdges)
            {
                // Each session edge is stamped whatever path ran above, with the SQ dialect used
                // when the edge has none.
                StampSqlLineage(edge.Sql, fileName,
                    edge.Dialect ?? dialect, edge.CallerLineageId, ctx,
                    sourceQualifier.Name);
            }
        }

        /// <summary>
        /// Shared lineage-stamp helper: swallows parser/emit failures (the
        /// declared SQL is consumed solely for lineage discovery — a parse
        /// failure must never abort translation).
        /// </summary>
        private void StampSqlLineage(
            string sql,
            string fileName,
            SourceLanguage dialect,
            string lineageId,
            IEtlIrContext ctx,
            string sqName)
        {
            // Empty SQL is skipped before calling the processor, so no warning is logged for it.
            if (string.IsNullOrEmpty(sql)) return;
            try
            {
                // The transformed output is discarded; the call is made for its lineage recording
                // under lineageId.
                sqlProcessor.TransformSqlQuery(
                    sql,
                    fileName,
                    dialect,
                    null,
                    lineageId);
            }
            catch (Exception ex)
            {
                // Any failure, not only a parse error, is logged and swallowed, so translation of
                // the SQ continues.
                ctx.Logger.LogWarning(ex,
                    "Lineage capture failed for Source Qualifier {SqName}; continuing translation.",
                    sqName);
            }
        }

        /// <summary>
        /// Composes the lineage id for an incoming Source:
        /// <c>Database.Schema.Table</c>, with the connection name standing in
        /// for the database when none is known.
        /// </summary>
        internal static string ComposeSourceFullName(Source source)
            => EtlIdentifierQuoting.ComposeFullName(ResolveDatabaseSegment(source), source.Schema, source.TableName);

        /// <summary>
        /// Determines the database segment of the lineage id for an incoming SQ
        /// source. Prefers the <c>Database</c> attribute; falls back to
        /// <c>ConnectionName</c> only when no real database is known.
        /// </summary>
        private static string ResolveDatabaseSegment(Source source)
            => string.IsNullOrWhiteSpace(source.Database) ? source.ConnectionName : source.Database;

        /// <summary>
        /// Determines which SQ output columns participate in the downstream
        /// projection. During macro generation every column is forced to be
        /// emitted because the macro needs the same shape regardless of edges.
        /// </summary>
        protected static IEnumerable<Column> GetConnectedOutputColumns(
            SourceQualifier sourceQualifier,
            IEtlIrContext ctx,
            bool isGeneratingMacro)
            => GetConnectedOutputColumns(sourceQualifier, ctx.DagPipeline, isGeneratingMacro);

        /// <summary>
        /// DagPipeline-keyed variant so the projection-narrowing logic is reachable
        /// without constructing a full IEtlIrContext.
        /// </summary>
        internal static IEnumerable<Column> GetConnectedOutputColumns(
            SourceQualifier sourceQualifier,
            Dag.DagPipeline<Transformation> dagPipeline,
            bool isGeneratingMacro)
        {
            // For macro generation we don't want to limit columns by connections —
            // the macro is shared by multiple mappings with different shapes.
            if (isGeneratingMacro)
            {
                // All declared columns keep the macro shape identical across the mappings that
                // share it.
                return sourceQualifier.OutputColumns;
            }

            // SQs with a user-defined row-passing predicate
            // (UserDefinedJoin or SourceFilter) need ALL their columns in the
            // projection because the condition's WHERE references columns
            // by name. Narrowing the projection would produce references to
            // unbound identifiers in the emitted model.
            bool hasRowPassingCondition =
                !string.IsNullOrEmpty(sourceQualifier.SourceFilter)
                || !string.IsNullOrEmpty(sourceQualifier.UserDefinedJoin);
            if (hasRowPassingCondition)
            {
                return sourceQualifier.OutputColumns;
            }

            // SQ-level sqlOverride: the user wrote a complete SELECT, so every
            // declared column is projected to keep the override's shape consistent
            // with downstream type expectations. Only non-override SQs narrow to
            // the connected subset below.
            if (!string.IsNullOrEmpty(sourceQualifier.SqlQuery))
            {
                return sourceQualifier.OutputColumns;
            }

            return GetDownstreamConnectedColumns(sourceQualifier, dagPipeline);
        }

        /// <summary>
        /// Identifies the portion of an SQ's output that downstream transformations
        /// actually consume. Reads the <c>SOURCEFIELD</c> metadata stamped on
        /// each outgoing edge; when no edge matches, all output columns are returned.
        /// </summary>
        protected static IEnumerable<Column> GetDownstreamConnectedColumns(
            SourceQualifier sourceQualifier,
            IEtlIrContext ctx)
            => GetDownstreamConnectedColumns(sourceQualifier, ctx.DagPipeline);

        /// <summary>
        /// DagPipeline-keyed variant; see
        /// <see cref="GetConnectedOutputColumns(SourceQualifier, Dag.DagPipeline{Transformation}, bool)"/>
        /// for the rationale.
        /// </summary>
        protected static IEnumerable<Column> GetDownstreamConnectedColumns(
            SourceQualifier sourceQualifier,
            Dag.DagPipeline<Transformation> dagPipeline)
        {
            var outgoingEdges = dagPipeline.Edges
                .Where(e => e.From.Element == sourceQualifier)
                .ToList();

            // With no outgoing edges nothing can be narrowed, so every output column is projected.
            if (outgoingEdges.Count == 0)
            {
                return sourceQualifier.OutputColumns;
            }

            var connectedColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var edge in outgoingEdges)
            {
                // Edges without SOURCEFIELD metadata add nothing. If no edge carries it, the
                // fallback below returns all columns.
                if (edge.TryGetMetadata("SOURCEFIELD", out var sourceField)
                    && !string.IsNullOrEmpty(sourceField))
                {
                    connectedColumnNames.Add(sourceField);
                }
            }

            // Column order follows the SQ's declared output, not the order of the edges.
            var filtered = sourceQualifier.OutputColumns
                .Where(col => connectedColumnNames.Contains(col.Name));
            // An empty match, for example when SOURCEFIELD names differ from port names, falls
            // back to all columns rather than emitting an empty projection.
            return filtered.Any() ? filtered : sourceQualifier.OutputColumns;
        }

        /// <summary>
        /// Builds a syntactically-valid <c>SqlSelect</c> AST from a column list and
        /// a single FROM clause.
        /// </summary>
        public static SqlSelect Build(
            IEnumerable<SqlExpr> columns,
            SqlFromClause fromClause,
            bool selectDistinct = false)
        {
            SqlSelectBody body = BuildSelectBody(
                columns.ToArray(),
                new SqlSelectBodyClause[] { fromClause },
                selectDistinct);
            return Sql.Select(body);
        }

        /// <summary>
        /// Same as <see cref="Build(IEnumerable{SqlExpr}, SqlFromClause, bool)"/>
        /// but also injects WHERE clauses derived from the SQ's UserDefinedJoin
        /// and SourceFilter metadata, keeping any ORDER BY they carry.
        /// </summary>
        public static SqlSelect BuildWithConditions(
            IEnumerable<SqlExpr> columns,
            SqlFromClause fromClause,
            string userDefinedJoin,
            string sourceFilter,
            bool selectDistinct = false)
        {
            (SqlExpr userDefinedJoinExpr, SqlOrderBy userDefinedJoinOrderBy) = ParseConditionOrFallback(userDefinedJoin);
            (SqlExpr sourceFilterExpr, SqlOrderBy sourceFilterOrderBy) = ParseConditionOrFallback(sourceFilter);
            // When both conditions carry an ORDER BY, the source filter's wins, and only one ORDER
            // BY is emitted.
            return BuildWithConditions(columns, fromClause, userDefinedJoinExpr, sourceFilterExpr, selectDistinct, sourceFilterOrderBy ?? userDefinedJoinOrderBy);
        }

        public static SqlSelect BuildWithConditions(
            IEnumerable<SqlExpr> columns,
            SqlFromClause fromClause,
            SqlExpr userDefinedJoinExpr,
            SqlExpr sourceFilterExpr,
            bool selectDistinct = false,
            SqlOrderBy orderBy = null)
        {
            bool hasUserDefinedJoin = userDefinedJoinExpr != null;
            bool hasSourceFilter = sourceFilterExpr != null;

            if (!hasUserDefinedJoin && !hasSourceFilter)
            {
                return Build(columns, fromClause, selectDistinct);
            }

            var conditionExprs = new List<SqlExpr>();
            if (hasUserDefinedJoin) conditionExprs.Add(userDefinedJoinExpr);
            if (hasSourceFilter) conditionExprs.Add(sourceFilterExpr);

            // The join condition comes first in the AND. At most two conditions exist, so a single
            // And covers them.
            SqlExpr combined = conditionExprs.Count == 1
                ? conditionExprs[0]
                : Sql.And(conditionExprs[0], conditionExprs[1]);

            SqlWhereClause whereClause = Sql.WhereClause(combined);

            SqlSelectBody body = BuildSelectBody(
                columns.ToArray(),
                new SqlSelectBodyClause[] { fromClause, whereClause },
                selectDistinct);
            return Sql.Select(body, orderBy);
        }

        /// <summary>
        /// Builds a SELECT body with the given columns and clauses; the start
        /// options are left empty unless DISTINCT is requested.
        /// </summary>
        private static SqlSelectBody BuildSelectBody(
            SqlExpr[] columns,
            SqlSelectBodyClause[] selectBodyClauses,
            bool selectDistinct)
        {
            if (!selectDistinct)
            {
                return Sql.SelectBody(null, columns, selectBodyClauses);
            }
            return Sql.SelectBody(
                Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                columns,
                selectBodyClauses);
        }

        /// <summary>
        /// Parses the dialect-translated override (with its variable tokens
        /// rewritten for scripting) and aliases its outer projection to the SQ
        /// port names. When the parse does not yield a single SELECT, returns the
        /// parsed SELECT if any, otherwise a star SELECT without FROM.
        /// </summary>
        public static SqlSelect BuildPortAliasedSelectFromOverride(
            string dialectTranslatedOverride,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames = null,
            bool bindByName = false)
        {
            var parseResult = InfPcSqlOverrideParser.Parse(
                InfPcTranslationHelpers.TranslateVariableTokensForScripting(dialectTranslatedOverride));
            // A non-SELECT parse, such as a set operation, returns whatever SELECT the parser
            // produced without port aliasing. A star SELECT is used only when none was produced.
            if (parseResult.ParseKind != InfPcSqlOverrideParser.Kind.ParsedSelect || parseResult.Select == null)
            {
                return parseResult.Select ?? InfPcSqlOverrideParser.StarSelectWithoutFrom();
            }
            var select = parseResult.Select;
            // If reconciliation yields something other than a SqlSelect, the unaliased parse is
            // returned.
            if (bindByName)
                return ReconcileCustomSqlAliasesWithPortNamesByName(select, portNames) as SqlSelect ?? select;
            return ReconcileCustomSqlAliasesWithPortNames(select, portNames, downstreamConnectedPortNames) as SqlSelect ?? select;
        }

        public static SqlSelect BuildPortAliasedSelectFromConvertedAst(
            Zenletia.Common.AST.AstSourceBuilder convertedAst,
            IReadOnlyList<string> portNames,
            IReadOnlyList<(string Name, string Token)> variableTokens,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions,
            IReadOnlyList<string> downstreamConnectedPortNames = null,
            bool bindByName = false)
        {
            // Substitute the variable tokens with concrete Sql.* nodes on the
            // converted AST.
            InfPcScriptingSqlAstHelper.ReplaceValuePlaceholders(convertedAst, variableTokens, variableDefinitions);

            SqlSelect converted =
                InfPcScriptingSqlAstHelper.TryExtractSingleSelect(convertedAst);
            if (converted == null)
            {
                // Shapes that cannot be represented as a single SqlSelect (e.g. a
                // UNION/multi-branch query): return null so the caller falls back
                // to direct condition embedding.
                return null;
            }

            // Reconcile any port-name-based column aliasing the AST carries
            // so the output lines up with downstream port refs.
            if (bindByName)
                return ReconcileCustomSqlAliasesWithPortNamesByName(converted, portNames) as SqlSelect ?? converted;
            return ReconcileCustomSqlAliasesWithPortNames(converted, portNames, downstreamConnectedPortNames) as SqlSelect ?? converted;
        }

        // Returns the full compound result (SqlSelect OR SqlUnion OR
        // SqlSetOperation) so the caller can emit the parsed UNION instead of falling
        // back to raw-string embedding.
        public static ISqlQuery BuildPortAliasedQueryFromConvertedAst(
            Zenletia.Common.AST.AstSourceBuilder convertedAst,
            IReadOnlyList<string> portNames,
            IReadOnlyList<(string Name, string Token)> variableTokens,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions,
            IReadOnlyList<string> downstreamConnectedPortNames = null)
        {
            InfPcScriptingSqlAstHelper.ReplaceValuePlaceholders(convertedAst, variableTokens, variableDefinitions);

            ISqlQuery parsed =
                InfPcScriptingSqlAstHelper.TryExtractQuery(convertedAst);
            if (parsed == null)
            {
                return null;
            }

            // Reconcile port-name-based column aliasing on the parsed query.
            return ReconcileCustomSqlAliasesWithPortNames(parsed, portNames, downstreamConnectedPortNames) as ISqlQuery ?? parsed;
        }

        /// <summary>
        /// Convenience overload for callers that don't already hold a parsed AST.
        /// Parses the literal SQL through the SQ-override grammar.
        /// </summary>
        public static SqlSelect BuildFromSqlOverride(string sqlOverride)
        {
            // SQ sqlOverride is a full query, not an expression — we route it
            // through the SQ-override wrapper grammar.
            var result = InfPcSqlOverrideParser.Parse(sqlOverride);
            return result.Select ?? InfPcSqlOverrideParser.StarSelectWithoutFrom();
        }

        /// <summary>
        /// Parses a join/filter condition: first as a standalone expression, then
        /// as the WHERE clause of <c>SELECT 1 WHERE &lt;cond&gt;</c> (keeping any
        /// trailing ORDER BY), and finally falls back to a text literal.
        /// </summary>
        private static (SqlExpr Condition, SqlOrderBy OrderBy) ParseConditionOrFallback(string sqlText)
        {
            if (string.IsNullOrEmpty(sqlText)) return (null, null);

            try
            {
                var parser = new SqlParser();
                // A plain expression parse is tried first. Any exception falls through to the
                // wrapper grammar instead of failing.
                var nativeExpr = parser.ParseExpr(sqlText);
                if (nativeExpr != null) return (nativeExpr, null);
            }
            catch { }

            var result = InfPcSqlOverrideParser.Parse("SELECT 1 WHERE " + sqlText);
            if (result != null && result.ParseKind == InfPcSqlOverrideParser.Kind.ParsedSelect && result.Select != null)
            {
                var body = result.Select.SelectBody;
                var wherePart = body?.WhereClause?.Condition;
                // The wrapper result is accepted only when its clauses are WHERE or ORDER BY. Text
                // that smuggles other clauses, such as GROUP BY, falls back to a literal.
                if (wherePart != null
                    && result.Select.SelectBody.SelectBodyClauses
                        .All(clause => clause is SqlWhereClause or SqlOrderBy))
                {
                    // Preserve a trailing ORDER BY alongside the condition.
                    return (wherePart, ReadOrderBy(result.Select));
                }
            }

            // Unparseable conditions are embedded verbatim as a text literal.
            return (InfPcTranslationHelpers.BuildSqlTextLiteral(sqlText), null);
        }

        /// <summary>
        /// Reads the SQ-level ORDER BY: found either as <c>SelectBody.OrderByClause</c>
        /// or via the set query's <c>OrderBy</c> option.
        /// </summary>
        protected static SqlOrderBy ReadOrderBy(SqlSelect select)
        {
            if (select == null) return null;
            // This cast assumes every SqlSelect is a SqlSetQuery. The body-level ORDER BY takes
            // precedence over the set-query option.
            var setQueryOrderBy = ((SqlSetQuery)select).OrderBy;
            return select.SelectBody?.OrderByClause
                   ?? (setQueryOrderBy.HasValue ? setQueryOrderBy.Value : null);
        }

        /// <summary>
        /// Builds an EXECUTE IMMEDIATE of
        /// <c>CREATE OR REPLACE TEMPORARY TABLE &lt;name&gt; AS (...)</c> whose body
        /// is the tokenized SQL with its variable tokens concatenated in.
        /// </summary>
        public static ISqlStatement BuildExecuteImmediateTempTable(
            string tempTableName,
            string rawSqlWithDollarTokens,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions = null)
        {
            var query = InfPcTranslationHelpers.BuildConcatenationFromTokenizedSql(
                "CREATE OR REPLACE TEMPORARY TABLE " + tempTableName + " AS (",
                rawSqlWithDollarTokens,
                ")",
                variableDefinitions);
            var textAst = Sql.ExecuteBodyExpr(query);
            return Sql.Execute(Sql.ExecuteImmediate(), textAst);
        }

        /// <summary>
        /// Same as <see cref="BuildExecuteImmediateTempTable"/> but starting from
        /// placeholder SQL with its explicit variable tokens.
        /// </summary>
        public static ISqlStatement BuildExecuteImmediateTempTableFromPlaceholders(
            string tempTableName,
            string placeholderSql,
            IReadOnlyList<(string Name, string Token)> variableTokens,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions)
        {
            var query = InfPcTranslationHelpers.BuildConcatenationFromPlaceholderSql(
                "CREATE OR REPLACE TEMPORARY TABLE " + tempTableName + " AS (",
                placeholderSql,
                variableTokens,
                variableDefinitions,
                ")");
            var textAst = Sql.ExecuteBodyExpr(query);
            return Sql.Execute(Sql.ExecuteImmediate(), textAst);
        }

        /// <summary>
        /// Dynamic-binding statements: a declaration of the LET variable defaulting
        /// to <c>COALESCE(CAST(public.GetControlVariableUDF(key, :scope) AS VARCHAR), &lt;mapping default&gt;)</c>,
        /// and an EXECUTE IMMEDIATE that creates the temp table from that variable.
        /// </summary>
        public static (ISqlStatement, ISqlStatement) BuildDynamicBindingTempTableStatements(
            string tempTableName,
            string rawMappingDefaultWithDollarTokens,
            string controlVariableKey,
            string letVariableName,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions = null)
        {
            // The mapping default is built with empty prefix and suffix, so it is just the
            // token-concatenated default SQL. It becomes the second COALESCE argument, used when
            // the control variable is unset.
            var muppetQuery = InfPcTranslationHelpers.BuildConcatenationFromTokenizedSql(
                string.Empty,
                rawMappingDefaultWithDollarTokens,
                string.Empty,
                variableDefinitions);

            // GetControlVariableUDF('<controlVariableKey>', :scope)
            var udfFuncRef = Sql.SingleNameExpr("public.GetControlVariableUDF");
            var udfArg1 = Sql.LiteralExpr(Sql.Literal(controlVariableKey));
            var udfArg2 = Sql.HostParameterName(Sql.SingleNameExpr("scope"));
            var udfArgList = Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(udfArg1), Sql.Argument(udfArg2) });
            var udfFuncExpr = Sql.FunctionExpr(udfFuncRef, udfArgList);

            // CAST({udfFuncExpr} AS VARCHAR)
            var varcharCastType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR));
            var castExpr = Sql.ExplicitCast(udfFuncExpr, varcharCastType);

            // COALESCE({castExpr}, {muppetQuery})
            var coalesceRef = Sql.SingleNameExpr("COALESCE");
            var coalesceArgList = Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(castExpr), Sql.Argument(muppetQuery) });
            var rhsExpr = Sql.FunctionExpr(coalesceRef, coalesceArgList);

            // DECLARE <letVariableName> VARCHAR DEFAULT ...
            var letAssignExpression = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                rhsExpr);
            var procedureLet = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(letVariableName) }),
                Sql.DataTypeAttribute(varcharCastType),
                letAssignExpression);
            ISqlStatement wrappedLet = Sql.StatementWithTermination(
                InfPcTranslationHelpers.Sf.InlineDeclaration(procedureLet),
                false);

            // CREATE OR REPLACE TEMPORARY TABLE ... (||v||...)
            var sqlTempTableExpr = Sql.LiteralExpr($"CREATE OR REPLACE TEMPORARY TABLE {tempTableName} AS (");
            var lParentExpr = Sql.LiteralExpr(")");

            // The temp-table body is bound at run time from the LET variable, so the control
            // variable can replace the mapping default SQL.
            var vargVarExprTemp = Sql.HostParameterName(Sql.SingleNameExpr(letVariableName));

            var concatExpr1 = Sql.Concatenation(sqlTempTableExpr, vargVarExprTemp);
            var concatExpr2 = Sql.Concatenation(concatExpr1, lParentExpr);

            var executeBodyExprTemp = Sql.ExecuteBodyExpr(concatExpr2);
            var executeStmtTemp = Sql.Execute(Sql.ExecuteImmediate(), executeBodyExprTemp);

            return (wrappedLet, executeStmtTemp);
        }

        /// <summary>
        /// Resolves the SQ's source dialect from its incoming sources; falls back
        /// when the resolution fails.
        /// </summary>
        protected SourceLanguage ResolveSourceDialect(
            SourceQualifier sourceQualifier,
            IEtlIrContext ctx,
            SourceLanguage fallback)
        {
            try
            {
                // Any exception during source lookup or resolution falls back to the given
                // dialect, logged as a warning.
                return ResolveSourceDialect(GetIncomingSources(sourceQualifier, ctx), fallback, sourceQualifier.Name, ctx.Logger);
            }
            catch (Exception ex)
            {
                ctx.Logger.LogWarning(ex,
                    "Failed to determine source dialect for SourceQualifier '{SourceQualifierName}'. Falling back to {Fallback}.",
                    sourceQualifier.Name, fallback);
                return fallback;
            }
        }

        /// <summary>
        /// Resolves the SQ's source dialect by inspecting the <c>Dialect</c>
        /// property of every Source linked to the SQ via the connector graph.
        /// All connected sources should share a dialect — InfPC's SQ binds to
        /// one connection — so we collect distinct values and either fall back
        /// to the default (zero matches), pick the single match, or warn-and-
        /// pick-the-first if multiple distinct dialects appear inside one SQ.
        /// </summary>
        protected static SourceLanguage ResolveSourceDialect(
            IReadOnlyList<Source> connectedSources,
            SourceLanguage fallback,
            string sourceQualifierName,
            Microsoft.Extensions.Logging.ILogger logger)
        {
            // An SQ with no upstream Source uses the fallback dialect.
            if (connectedSources.Count == 0) return fallback;

            var distinct = connectedSources.Select(s => s.Dialect).Distinct().ToList();
            if (distinct.Count == 1) return distinct[0];

            // On conflicting dialects the first connected source wins. This depends on the DAG's
            // edge order.
            var chosen = connectedSources[0].Dialect;
            logger.LogWarning(
                "SourceQualifier '{SourceQualifierName}' connected to sources with different dialects, using dialect from first source: {ChosenDialect}",
                sourceQualifierName, chosen);
            return chosen;
        }

        /// <summary>
        /// Collects the names (TableName, else Name) of sources connected
        /// upstream of the SQ. Used as the FROM-clause aliases for Conditions
        /// mode emission.
        /// </summary>
        private static List<string> GetFromAliases(SourceQualifier sourceQualifier, IEtlIrContext ctx)
            => GetIncomingSources(sourceQualifier, ctx).Select(s => s.TableName ?? s.Name).ToList();

        /// <summary>
        /// Returns the distinct upstream Sources connected to the SQ via the DAG.
        /// Used for alias collection, dialect resolution and the lineage-emit
        /// path so multi-source SQs synthesize a SQL statement per source.
        /// </summary>
        protected static List<Source> GetIncomingSources(SourceQualifier sourceQualifier, IEtlIrContext ctx)
            => ctx.DagPipeline.Edges
                .Where(e => e.To?.Element?.Id == sourceQualifier.Id)
                .Select(e => e.From?.Element)
                .OfType<Source>()
                .Distinct()
                .ToList();

        /// <summary>
        /// Requalifies table references in a join/filter condition: for each FROM
        /// alias carrying the shortcut prefix whose bare name is not itself an
        /// alias, <c>bare.</c> references outside string literals are rewritten to
        /// the prefixed alias.
        /// </summary>
        protected static string RewriteConditionQualifiers(string conditionText, IReadOnlyList<string> fromAliases)
        {
            // An empty condition or no upstream sources leaves the text unchanged.
            if (string.IsNullOrEmpty(conditionText) || fromAliases.Count == 0)
            {
                return conditionText;
            }

            var aliasSet = new HashSet<string>(fromAliases, StringComparer.OrdinalIgnoreCase);
            var bareToAlias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var alias in fromAliases)
            {
                // Only aliases longer than the prefix qualify. A bare "sc_" would leave an empty
                // name, which would match everywhere.
                if (alias.StartsWith(ShortcutPrefix, StringComparison.OrdinalIgnoreCase) && alias.Length > ShortcutPrefix.Length)
                {
                    string bareName = alias.Substring(ShortcutPrefix.Length);
                    // If the bare name is itself a FROM alias, references to it are already valid.
                    // Rewriting them would point at the wrong table.
                    if (!aliasSet.Contains(bareName))
                    {
                        // TryAdd keeps the first alias when two aliases differ only by case and
                        // map to the same bare name.
                        bareToAlias.TryAdd(bareName, alias);
                    }
                }
            }

            if (bareToAlias.Count == 0)
            {
                return conditionText;
            }

            string rewritten = conditionText;
            foreach (var (bareName, alias) in bareToAlias)
            {
                // The lookbehind rejects matches that follow a word character or a dot. This stops
                // "x.cust." or "mycust." from being touched. The lookahead requires a trailing
                // dot, so only qualifier uses are rewritten. Example: "cust.id = 1" with alias
                // sc_cust becomes "sc_cust.id = 1".
                string pattern = "(?<![\\w.])" + Regex.Escape(bareName) + "(?=\\.)";
                rewritten = ReplaceOutsideStringLiterals(rewritten, pattern, alias);
            }
            return rewritten;
        }

        /// <summary>
        /// Applies a case-insensitive regex replacement only to the parts of the
        /// input that lie outside single-quoted string literals ('' escapes kept).
        /// </summary>
        private static string ReplaceOutsideStringLiterals(string input, string pattern, string replacement)
        {
            var builder = new StringBuilder(input.Length);
            int index = 0;
            while (index < input.Length)
            {
                if (input[index] == '\'')
                {
                    builder.Append(input[index]);
                    index++;
                    // An unterminated literal runs to the end of the input, so the rest of the
                    // text is never rewritten.
                    while (index < input.Length)
                    {
                        // A doubled quote inside a literal is an escaped quote, not the end of the
                        // literal. It is copied as-is and scanning continues inside the literal.
                        if (input[index] == '\'' && index + 1 < input.Length && input[index + 1] == '\'')
                        {
                            builder.Append("''");
                            index += 2;
                        }
                        else if (input[index] == '\'')
                        {
                            builder.Append(input[index]);
                            index++;
                            break;
                        }
                        else
                        {
                            builder.Append(input[index]);
                            index++;
                        }
                    }
                }
                else
                {
                    // Only the text up to the next quote is handed to the regex. Literal contents
                    // are never rewritten.
                    int nextQuote = input.IndexOf('\'', index);
                    string segment = nextQuote < 0
                        ? input.Substring(index)
                        : input.Substring(index, nextQuote - index);
                    builder.Append(Regex.Replace(segment, pattern, replacement, RegexOptions.IgnoreCase));
                    index = nextQuote >= 0 ? nextQuote : input.Length;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reconciles the column aliases of a parsed CustomSql query with the SQ's
        /// port names — the port name being authoritative for downstream references.
        ///
        /// <para>
        /// Columns whose name already equals the port name (unquoted) emit unchanged.
        /// </para>
        /// </summary>
        protected static ICompound ReconcileCustomSqlAliasesWithPortNames(ICompound compound,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames = null)
        {
            // With no ports there is nothing to bind to, so the query is returned unchanged.
            if (portNames.Count == 0) return compound;
            return ReconcileSingleQuery(compound, portNames, downstreamConnectedPortNames);
        }

        /// <summary>
        /// Locates the outermost projection query on the parsed scripting AST:
        /// the query whose output columns the model exposes. Walks through the
        /// statement/parenthesized wrappers but never crosses a SELECT or a set
        /// operation — the first of those met is the outermost projection.
        /// </summary>
        private static ICompound FindOutermostProjection(ICompound node)
        {
            // SELECT and set operations stop the walk. Wrappers such as CTEs, nested queries and
            // subqueries are descended. Any other compound is searched child by child, and the
            // first projection found wins.
            switch (node)
            {
                case SqlSetOperation:
                case SqlSelect:
                    return node;
                case SqlWithCte withCte:
                    return withCte.Statement == null ? null : FindOutermostProjection(withCte.Statement);
                case SqlNestedQuery nested:
                    return nested.Select == null ? null : FindOutermostProjection(nested.Select);
                case SqlSubQuery subQuery:
                    return subQuery.QueryExpression == null ? null : FindOutermostProjection(subQuery.QueryExpression);
                case Compound wrapper:
                    foreach (var child in wrapper.Children(false))
                    {
                        if (FindOutermostProjection(child) is { } projection) return projection;
                    }
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reconciles port-name aliasing on every branch of a (possibly nested)
        /// UNION: set operations are never aliasable themselves, so each parsed
        /// sub-select branch is reconciled in place — left branch and wrapped
        /// parts alike.
        /// </summary>
        private static SqlSetOperation ReconcileSetOperationBranches(
            SqlSetOperation setOperation,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames)
        {
            // Every branch of a set operation must expose the same port names, so the left branch
            // and each wrapped part are reconciled with the same port list.
            ISqlStatement left = (ISqlStatement)ReconcileBranch(setOperation.Left, portNames, downstreamConnectedPortNames);

            var parts = new List<ISqlQuery>();
            foreach (var part in setOperation.Parts)
            {
                // Parts that are not SqlSetOperationPart are passed through without aliasing.
                if (part is not SqlSetOperationPart operationPart)
                {
                    // Not a wrapped operation part — pass through as-is.
                    parts.Add(part);
                    continue;
                }
                var reconciled = (ISqlSetQuery)ReconcileBranch(operationPart.Query, portNames, downstreamConnectedPortNames);
                parts.Add(operationPart.Copy(null, reconciled));
            }

            return setOperation.Copy(left, parts);
        }

        /// <summary>
        /// Branch-level reconciliation for the set-operation rewriter: a nested
        /// set operation is handled recursively (its own branches reconcile);
        /// anything else goes through the single-query reconciler.
        /// </summary>
        private static ICompound ReconcileBranch(
            ICompound branch,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames)
            => branch is SqlSetOperation nested
                ? ReconcileSetOperationBranches(nested, portNames, downstreamConnectedPortNames)
                : ReconcileSingleQuery(branch, portNames, downstreamConnectedPortNames);

        /// <summary>
        /// Aliases the outermost projection's source columns to the SQ port
        /// names, leaving every other branch untouched. Set
        /// operations fan out branch-by-branch; a lone SELECT is rewritten via
        /// <see cref="ReconcileSelectBody"/>. Returns the input when there is no
        /// outer projection or the body cannot be reconciled.
        /// </summary>
        private static ICompound ReconcileSingleQuery(
            ICompound compound,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames)
        {
            // Only the outermost projection is aliased; inner subqueries and CTE bodies keep their
            // own column names. The searcher below replaces just that instance, by reference.
            ICompound projection = FindOutermostProjection(compound);
            if (projection is SqlSetOperation outermostSetOperation)
            {
                var searcher = new ReplaceSearcher();
                searcher.Spec = RSpec<ReplaceState>
                    .New<SqlSetOperation, SqlSetOperation>(setOperation =>
                        ReferenceEquals(setOperation, outermostSetOperation)
                            ? ReconcileSetOperationBranches(setOperation, portNames, downstreamConnectedPortNames)
                            : setOperation);
                var performed = compound;
                searcher.Execute(ref performed);
                return performed;
            }

            if (projection is not SqlSelect outermostSelect)
            {
                return compound;
            }

            bool rewritten = false;
            var selectOnlySearcher = new ReplaceSearcher();
            // The rewritten flag together with the reference check means the rewrite happens at
            // most once. This holds even when the searcher visits an identical-looking SELECT
            // elsewhere in the tree.
            selectOnlySearcher.Spec = RSpec<ReplaceState>
                .New<SqlSelect, SqlSelect>(select =>
                {
                    // Rewrite only the outermost projection.
                    if (rewritten || !ReferenceEquals(select, outermostSelect))
                    {
                        return select;
                    }

                    var newBody = ReconcileSelectBody(select.SelectBody, portNames, downstreamConnectedPortNames);
                    // When the body cannot be reconciled (star, or too many columns), the SELECT
                    // is returned untouched instead of failing.
                    if (newBody == null)
                    {
                        return select;
                    }

                    rewritten = true;
                    return select.Copy(newBody);
                });

            var performedSelect = compound;
            selectOnlySearcher.Execute(ref performedSelect);
            return performedSelect;
        }

        /// <summary>
        /// Returns a copy of the SELECT body with its columns aliased to port names.
        /// Returns null if reconciliation isn't possible (a star wildcard, or more
        /// columns than ports).
        ///
        /// <para>
        /// Each column first claims the port whose name matches its effective name;
        /// the remaining columns take the unused ports in order. A column already
        /// named after its port (without quoting) is kept as-is; otherwise its
        /// expression is re-aliased to the sanitized port name.
        /// </para>
        ///
        /// <para>
        /// When <paramref name="downstreamConnectedPortNames"/> is non-empty and has
        /// exactly as many entries as the projection, that list is the binding
        /// instead of the full <paramref name="portNames"/>.
        /// </para>
        /// </summary>
        private static SqlSelectBody ReconcileSelectBody(SqlSelectBody selectBody,
            IReadOnlyList<string> portNames,
            IReadOnlyList<string> downstreamConnectedPortNames = null)
        {
            var columns = selectBody.Columns.ToList();
            // A star projection has no fixed column count, so ports cannot be paired positionally.
            // Returning null leaves the SELECT as parsed.
            if (columns.Any(c => c is ISqlSelectAllColumns { HasAsterisk: true })) return null;

            // The downstream-connected list binds only when its length equals the projection's
            // exactly. Otherwise the full port list binds. For example, 3 columns with 3
            // downstream ports bind to those 3, but 3 columns with 2 downstream ports fall back to
            // all ports.
            IReadOnlyList<string> bindingPortNames =
                downstreamConnectedPortNames != null
                && downstreamConnectedPortNames.Count > 0
                && downstreamConnectedPortNames.Count == columns.Count
                    ? downstreamConnectedPortNames
                    : portNames;
            // With more columns than ports, some column would have no port. The body is left
            // unaliased (null) rather than partly renamed.
            if (columns.Count > bindingPortNames.Count) return null;

            string[] assignedPorts = AssignPortsToColumns(columns, bindingPortNames);
            var result = new List<SqlExpr>(columns.Count);
            for (int index = 0; index < columns.Count; index++)
            {
                SqlExpr column = columns[index];
                string portName = assignedPorts[index];
                string rawName = GetRawColumnName(column);
                string strippedName = EtlIdentifierQuoting.StripQuotes(rawName);
                // A column is kept unchanged only when its name matches the port
                // case-insensitively and carries no quotes. A quoted name such as "Amount" is
                // re-aliased even when it matches, so the emitted identifier takes the sanitized
                // port form.
                if (string.Equals(strippedName, portName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(rawName, strippedName, StringComparison.Ordinal))
                {
                    result.Add(column);
                }
                else
                {
                    // Any existing alias is dropped so the expression is not aliased twice. Only
                    // the inner expression is wrapped in the new AS clause.
                    var inner = column is SqlExprAlias existingAlias ? existingAlias.Expr : column;
                    var portAlias = Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(portName, true)), true);
                    result.Add(Sql.ExprAlias(inner, portAlias));
                }
            }

            return selectBody.Copy(null, result);
        }

        /// <summary>
        /// Pairs each column with a port: name matches first, then the unused
        /// ports in order for the remaining columns.
        /// </summary>
        private static string[] AssignPortsToColumns(IReadOnlyList<SqlExpr> columns, IReadOnlyList<string> portNames)
        {
            var assigned = new string[columns.Count];
            var used = new bool[portNames.Count];
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                string name = GetEffectiveColumnName(columns[columnIndex]);
                // Unnamed expressions (no alias, not a bare column) cannot match by name. They
                // wait for the positional second pass.
                if (string.IsNullOrEmpty(name)) continue;
                for (int portIndex = 0; portIndex < portNames.Count; portIndex++)
                {
                    if (!used[portIndex] && string.Equals(portNames[portIndex], name, StringComparison.OrdinalIgnoreCase))
                    {
                        assigned[columnIndex] = portNames[portIndex];
                        used[portIndex] = true;
                        break;
                    }
                }
            }

            // Second pass: columns that found no port by name take the unused ports left to right.
            // For example, ports [A, B, C] and columns [x, B] give x→A and B→B, because B was
            // claimed by name in the first pass.
            int nextPort = 0;
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                if (assigned[columnIndex] != null) continue;
                while (used[nextPort]) nextPort++;
                assigned[columnIndex] = portNames[nextPort];
                nextPort++;
            }
            return assigned;
        }

        private static string GetRawColumnName(SqlExpr column)
        {
            if (column is SqlExprAlias aliased) return aliased.GetAliasName();
            if (column is SqlExprName named) return named.Names.LastOrDefault();
            return null;
        }

        private static string GetEffectiveColumnName(SqlExpr column)
            => EtlIdentifierQuoting.StripQuotes(GetRawColumnName(column));

        /// <summary>
        /// Name-based variant: reorders and aliases the projection so that each
        /// port binds to the column of the same name.
        /// </summary>
        protected static ICompound ReconcileCustomSqlAliasesWithPortNamesByName(ICompound compound,
            IReadOnlyList<string> portNames)
        {
            // With no ports there is nothing to bind to, so the query is returned unchanged.
            if (portNames.Count == 0) return compound;
            // Handle the CTE-wrapped form: the CTE body carries the original
            // custom-SQL column names; alias them to the port names so the outer
            // SELECT reads from a stable column set.
            bool cteHandled = false;
            var searcher = new ReplaceSearcher();
            searcher.Spec = RSpec<ReplaceState>
                .New<SqlWithCte, SqlWithCte>(withCte =>
                {
                    // Only the first CTE-wrapped SELECT that reconciles is rewritten. A CTE whose
                    // statement is not a plain SELECT is skipped.
                    if (cteHandled || withCte.Statement is not SqlSelect cteSelect)
                        return withCte;
                    var newBody = ReconcileSelectBodyByName(cteSelect.SelectBody, portNames);
                    if (newBody == null) return withCte;
                    cteHandled = true;
                    var newCteSelect = cteSelect.Copy(newBody);
                    return withCte.Copy(default, withCte.CTEs.ToList(), default, newCteSelect);
                });
            var current = compound;
            searcher.Execute(ref current);
            // Once the CTE form succeeded, the single-SELECT fallback is skipped, so the outer
            // SELECT is not re-aliased a second time.
            if (cteHandled) return current;

            // Non-CTE fallback: single SELECT.
            bool rewritten = false;
            var fallbackSearcher = new ReplaceSearcher();
            fallbackSearcher.Spec = RSpec<ReplaceState>
                .New<SqlSelectBody, SqlSelectBody>(selectBody =>
                {
                    // The fallback rewrites only the first SELECT body it reconciles successfully.
                    // Bodies with mismatched counts or names are left as they are.
                    if (rewritten) return selectBody;
                    var newBody = ReconcileSelectBodyByName(selectBody, portNames);
                    if (newBody == null) return selectBody;
                    rewritten = true;
                    return newBody;
                });
            var current2 = compound;
            fallbackSearcher.Execute(ref current2);
            return current2;
        }

        private static SqlSelectBody ReconcileSelectBodyByName(SqlSelectBody selectBody,
            IReadOnlyList<string> portNames)
        {
            var columns = selectBody.Columns.ToList();

            // Counts must match exactly.
            if (columns.Count != portNames.Count) return null;

            // Wildcard select cannot be mapped by column name.
            if (columns.Any(c => c is ISqlSelectAllColumns { HasAsterisk: true })) return null;

            // Build a case-insensitive lookup keyed on the column's EFFECTIVE name —
            // a bare name (SqlExprName) or the alias name (SqlExprAlias). Bail on null
            // names (expressions without alias) or duplicates, where a by-name swap
            // would be non-deterministic.
            var byName = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
            foreach (var col in columns)
            {
                string effectiveName = GetColumnEffectiveName(col);
                // A nameless expression or a duplicate name makes the by-name mapping ambiguous,
                // so the rewrite gives up instead of picking one.
                if (effectiveName == null || byName.ContainsKey(effectiveName)) return null;
                byName[effectiveName] = col;
            }

            var result = new List<SqlExpr>(portNames.Count);
            foreach (var portName in portNames)
            {
                // Output order follows the port list, not the query. For example, columns [B, A]
                // with ports [A, B] emit A then B.
                if (!byName.TryGetValue(portName, out var orig)) return null;
                // Strip any existing alias and re-alias the expression to the
                // sanitized port name.
                var inner = orig is SqlExprAlias existingAlias ? existingAlias.Expr : orig;
                var portAlias = Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(portName, true)), true);
                result.Add(Sql.ExprAlias(inner, portAlias));
            }

            return selectBody.Copy(null, result);
        }

        /// <summary>
        /// Extracts the column's EFFECTIVE name: a bare-name column's identifier,
        /// or for an aliased column its alias name, with quotes stripped.
        /// </summary>
        private static string GetColumnEffectiveName(SqlExpr col)
        {
            if (col is SqlExprAlias aliased)
            {
                string name = aliased.GetAliasName();
                // An empty alias is treated as no name, so such a column blocks by-name
                // reconciliation.
                return string.IsNullOrEmpty(name) ? null : EtlIdentifierQuoting.StripQuotes(name);
            }
            if (col is SqlExprName named)
            {
                string raw = named.Names.LastOrDefault();
                return string.IsNullOrEmpty(raw) ? null : EtlIdentifierQuoting.StripQuotes(raw);
            }
            return null;
        }
    }
