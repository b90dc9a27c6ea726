// Written from its callers (no file of the first commit holds TargetTranslatorBase): only the static members
// that InfPcRelationalInsertSelectPlan, InfPcDirectCopyPlan, RelationalLandingSqlNames and
// RelationalDirectInsertDecorator call. The instance part (TargetPlan, BuildTargetPlan, ...) waits for
// BaseGenericTransformationTranslator.
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public abstract partial class TargetTranslatorBase
{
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
