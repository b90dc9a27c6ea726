// Written from its callers (no file of the first commit holds TargetTranslatorBase): only the static members
// that InfPcRelationalInsertSelectPlan, InfPcDirectCopyPlan, RelationalLandingSqlNames and
// RelationalDirectInsertDecorator call, and RegisterTargetWriteLineage for the SSIS data-flow plans. The instance part (TargetPlan, BuildTargetPlan, ...) waits for
// BaseGenericTransformationTranslator.
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public abstract partial class TargetTranslatorBase
{
    /// <summary>
    /// Has the SQL processor read "INSERT INTO db.schema.table DEFAULT VALUES" under the target's lineage id, so the
    /// lineage records the target's write; a failure is logged and the translation goes on.
    /// </summary>
    public static void RegisterTargetWriteLineage(TargetTransformation target, string fileName, string lineageId, IEtlSqlProcessor sqlProcessor, ILogger logger)
    {
        var fullTableName = string.Join(".", new[] { target.Database, target.SchemaName, target.TableName ?? target.Name }.Where(p => !string.IsNullOrWhiteSpace(p)));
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
