// Written from its callers (no file of the first commit holds TargetTranslatorBase): only the static members
// that InfPcRelationalInsertSelectPlan, InfPcDirectCopyPlan, RelationalLandingSqlNames and
// RelationalDirectInsertDecorator call, RegisterTargetWriteLineage for the SSIS data-flow plans and ComposeTargetFullName
// for InfPcUpdateStrategyTargetTranslator; the instance part
// (constructor, TargetPlan, BuildTargetPlan, RegisterAllTargetWritesLineage) is written from TargetTranslator and its subclasses.
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public abstract partial class TargetTranslatorBase : BaseGenericTransformationTranslator<TargetTransformation>
{
    private readonly ILogger logger;

    protected TargetTranslatorBase(IInfPcSqlValueMigrator sqlValueMigrator, IEtlSqlProcessor sqlProcessor, ILogger? logger = null)
    {
        SqlValueMigrator = sqlValueMigrator;
        SqlProcessor = sqlProcessor;
        this.logger = logger ?? NullLogger.Instance;
    }

    /// <summary>The logger given to the constructor (a null logger when none).</summary>
    protected ILogger Logger => logger;

    protected IInfPcSqlValueMigrator SqlValueMigrator { get; }
    protected IEtlSqlProcessor SqlProcessor { get; }

    /// <summary>What a target writes: its table, the projected columns over source_data and its hook SQL slots.</summary>
    protected sealed record TargetPlan
    {
        public string? Database { get; init; }
        public string? SchemaName { get; init; }
        public string ResolvedTableName { get; init; } = string.Empty;
        public DagNode<Transformation>? IncomingNode { get; init; }
        public IReadOnlyList<string> InsertColumns { get; init; } = [];
        public IReadOnlyList<SqlExpr> Projections { get; init; } = [];
        public bool IsSelfReferencingTarget { get; init; }
        public bool NeedsDynamicBinding { get; init; }
        public DbtModelMaterialization? Materialization { get; init; }
        public DbtModelMaterialization? DynamicBindingMaterialization { get; init; }
        public SourceIdentificationResult? PreSqlSlot { get; init; }
        public SourceIdentificationResult? PostSqlSlot { get; init; }
        public SourceIdentificationResult? SessionPreSqlSlot { get; init; }
        public SourceIdentificationResult? SessionPostSqlSlot { get; init; }
    }

    /// <summary>Records the target's table write in the lineage under <paramref name="lineageId"/>.</summary>
    protected void RegisterAllTargetWritesLineage(TargetTransformation target, string fileName, string lineageId)
        => RegisterTargetWriteLineage(target, fileName, lineageId, SqlProcessor, logger);

    /// <summary>
    /// Each connected target column (in the target definition's order) projected from source_data under its own
    /// name, and the target's and its session's pre/post SQL identified for lowering.
    /// </summary>
    protected TargetPlan BuildTargetPlan(TargetTransformation target, IEtlIrContext ctx, string fileName)
    {
        var incoming = ctx.GetIncomingEntity(target);
        var insertColumns = new List<string>();
        var projections = new List<SqlExpr>();
        var targetColumns = target.OrderedTargetColumns.Count > 0 ? target.OrderedTargetColumns : target.InputColumns;
        foreach (var column in targetColumns.Where(c => !target.UnconnectedColumns.Contains(c) && ctx.IsInputColumnConnected(target, c)))
        {
            var sourceName = EtlNameUtilities.SanitizeIdentifier(EtlSourceDataCteBuilder.ResolveSourceColumnName(ctx, target, column, incoming), useMultipleLines: true);
            var targetName = EtlNameUtilities.SanitizeIdentifier(column.Name, useMultipleLines: true);
            if (insertColumns.Contains(targetName))
                continue;
            SqlExpr projection = ExternalMetadataCastHelper.Apply(SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.IdentMultipleLines(sourceName)), column);
            if (targetName != sourceName || projection is not SqlSingleNameExpr)
                projection = SqlEmit.Instance.ExprAlias(projection, SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName(targetName), true));
            insertColumns.Add(targetName);
            projections.Add(projection);
        }

        var session = target.InfPcSession();
        var sessionLineageId = InfPcNameUtilities.ResolveSessionOrMappingLineageId(
            session.FolderName, session.OrchestratorName, session.SessionName, target.Name, target.Id);
        return new TargetPlan
        {
            Database = target.Database,
            SchemaName = target.SchemaName,
            ResolvedTableName = target.TableName ?? target.Name,
            IncomingNode = incoming,
            InsertColumns = insertColumns,
            Projections = projections,
            IsSelfReferencingTarget = target.IsSelfReferencingTarget,
            NeedsDynamicBinding = session.NeedsDynamicBinding,
            // A self-referencing or truncated target is rebuilt as a table; a truncated, dynamically bound one replaces its rows.
            Materialization = target.IsSelfReferencingTarget || target.TruncateTarget ? DbtModelMaterialization.Table : null,
            DynamicBindingMaterialization = session.NeedsDynamicBinding && target.TruncateTarget ? DbtModelMaterialization.Table : null,
            PreSqlSlot = IdentifyHookSlot(target.PreSql, fileName, target.Id, ctx),
            PostSqlSlot = IdentifyHookSlot(target.PostSql, fileName, target.Id, ctx),
            SessionPreSqlSlot = IdentifyHookSlot(session.SessionPreSql, fileName, sessionLineageId, ctx),
            SessionPostSqlSlot = IdentifyHookSlot(session.SessionPostSql, fileName, sessionLineageId, ctx),
        };
    }

    private SourceIdentificationResult? IdentifyHookSlot(string? rawSql, string fileName, string lineageCaller, IEtlIrContext ctx)
    {
        // A missing hook yields a null slot instead of an empty identification.
        if (string.IsNullOrEmpty(rawSql)) return null;
        return SqlValueMigrator.IdentifyHookBody(rawSql, fileName, lineageCaller,
            (ctx as IContextWithVariables)?.AllDefinitions, (ctx as IEtlIrToDbtContext)?.CurrentContextName);
    }

    /// <summary>
    /// Has the SQL processor read "INSERT INTO db.schema.table DEFAULT VALUES" under the target's lineage id, so the
    /// lineage records the target's write; a failure is logged and the translation goes on.
    /// </summary>
    public static void RegisterTargetWriteLineage(TargetTransformation target, string fileName, string lineageId, IEtlSqlProcessor sqlProcessor, ILogger logger)
    {
        var fullTableName = ComposeTargetFullName(target);
        if (string.IsNullOrEmpty(fullTableName))
        {
            return;
        }
        try
        {
            var (substitutedSql, mapping) = SqlPlaceholderUtils.SubstituteVariableTokens($"INSERT INTO {fullTableName} DEFAULT VALUES");
            sqlProcessor.TransformSqlQuery(substitutedSql, fileName, implicitLineageContext: lineageId,
                etlVariablePlaceholderMapping: SqlPlaceholderUtils.BuildPlaceholderMapping(mapping));
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Lineage capture failed for target {TargetName}; continuing translation.", target.Name);
        }
    }

    /// <summary>database.schema.table (the table name, else the target's name) as text; blank parts are left out.</summary>
    public static string ComposeTargetFullName(TargetTransformation target)
        => string.Join(".", new[] { target.Database, target.SchemaName, target.TableName ?? target.Name }.Where(p => !string.IsNullOrWhiteSpace(p)));

    /// <summary>database.schema.table as one name; blank parts are left out with their dot.</summary>
    public static SqlName BuildQualifiedTargetName(string? database, string? schema, string table)
    {
        SqlName name = null;
        foreach (var part in new[] { database, schema, table }.Where(p => !string.IsNullOrWhiteSpace(p)))
        {
            SqlName simple = SqlEmit.Instance.SimpleName(part.SanitizeIdentifier(isIdentifier: true));
            name = name is null ? simple : SqlEmit.Instance.DotName(name, simple);
        }
        return name;
    }

    /// <summary>INSERT INTO target (columns) SELECT projections FROM source [alias] [WHERE whereClause].</summary>
    public static ISqlStatement BuildInsert(SqlName target, IEnumerable<string> columnNames, IEnumerable<SqlExpr> projections,
        string sourceName, string? alias = null, SqlExpr? whereClause = null)
        => BuildInsert(target, columnNames, projections, SqlEmit.Instance.SimpleName(sourceName), alias, whereClause);

    public static ISqlStatement BuildInsert(SqlName target, IEnumerable<string> columnNames, IEnumerable<SqlExpr> projections,
        SqlName source, string? alias = null, SqlExpr? whereClause = null)
    {
        var sql = SqlEmit.Instance;
        var factor = sql.TableOrQueryFactor(source, alias is null
            ? null : new ISqlTableFactorOption[] { sql.AsCorrelationName(true, sql.SimpleName(alias)) });
        var clauses = new List<SqlSelectBodyClause> { sql.FromClause(true, new SqlFromElement[] { factor }) };
        if (whereClause is not null)
            clauses.Add(sql.WhereClause(whereClause));
        var select = sql.Select(sql.SelectBody(null, projections.ToArray(), clauses));
        var columns = columnNames.Select(c => (SqlExpr)sql.SingleNameExpr(c.SanitizeIdentifier(isIdentifier: true))).ToArray();
        var values = sql.InsertValuesSubQuery(select, columns.Length == 0 ? null : sql.InsertColumnList(columns));
        return sql.InsertStatement(sql.InsertStartKeyword(), sql.InsertIntoBody(sql.InsertionTargetName(target), true, values));
    }
}
