/*
 * Builds a statement that creates a temp table holding a reusable source qualifier's output
 * columns, selected from a placeholder database and schema. The source table's name comes from the
 * upstream Source when the context resolves one, and otherwise from the qualifier. A helper wraps
 * the finished select as a temp table.
 */
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

public static class InfPcReusableDefInputBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Placeholder location names used to qualify every source table reference.
    /// </summary>
    internal const string LookupFallbackDatabase = "YOUR_DB";
    internal const string LookupFallbackSchema = "YOUR_SCHEMA";

    internal static ISqlStatement BuildReusableSourceQualifierTemp(
        SourceQualifier sourceQualifier,
        string sqTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // The as-cast gives null when the incoming element is not a Source, so the qualifier's own
        // name is kept.
        var sourceDefinition = context.GetIncomingEntity(sourceQualifier)?.Element as Source;
        var sourceName = sourceQualifier.Name;
        if (sourceDefinition != null)
        {
            sourceName = sourceDefinition.Name;
            // A non-empty TableName overrides the definition name: Name "SRC_ORDERS" with
            // TableName "ORDERS" yields ORDERS.
            if (!string.IsNullOrEmpty(sourceDefinition.TableName))
                sourceName = sourceDefinition.TableName;
        }

        // Selects each output column by its sanitized name, in the qualifier's column order.
        var columns = sourceQualifier.OutputColumns.Select(c =>
            (SqlExpr)Sql.SingleNameExpr((SqlIdent)EtlNameUtilities.SanitizeIdentifier(c.Name, true))).ToArray();

        var tableRef = Sql.DotName(Sql.DotName(
            Sql.SimpleName((SqlIdent)LookupFallbackDatabase),
            Sql.SimpleName((SqlIdent)LookupFallbackSchema)),
            Sql.SimpleName((SqlIdent)EtlNameUtilities.SanitizeIdentifier(sourceName, true)));

        var selectBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(columns),
            new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(tableRef) }) });
        var select = Sql.Select(selectBody);

        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(sqTableName, select);
    }
}
