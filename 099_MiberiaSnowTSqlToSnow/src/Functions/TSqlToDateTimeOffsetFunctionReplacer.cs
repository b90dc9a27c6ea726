using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Converts the TODATETIMEOFFSET() function invocation to its UDF.
/// </summary>
/// <example>
/// SQL Server:
/// SELECT TODATETIMEOFFSET(sysDateTimeField, sysTimeZoneField) AS dateTimeOffsetField;
/// Source Column Name | Data Type
/// sysDateTimeField   | parameter in function
/// sysTimeZoneField   | parameter in function
///
/// Snowflake:
/// SELECT PUBLIC.TODATETIMEOFFSET_UDF(sysDateTimeField, sysTimeZoneField) AS dateTimeOffsetField;
/// Source Column Name | Data Type
/// sysDateTimeField   | parameter in function
/// sysTimeZoneField   | parameter in function
/// </example>
/// <remarks>
/// Reference: <see href="https://learn.microsoft.com/en-us/sql/t-sql/functions/todatetimeoffset-transact-sql?view=sql-server-ver16"/>
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToDateTimeOffsetFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string ToDateTimeOffsetUdf = "TODATETIMEOFFSET_UDF";

    private const int ArgumentCount = 2;

    protected override object SelectionKey => "TODATETIMEOFFSET";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The null-conditional makes a missing argument list fail the match rather than throw;
        // only exactly two arguments qualify.
        return node.ArgumentList?.Arguments.Count is ArgumentCount;
    }

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // If no UDF manager is present this returns null, and the arguments are passed through as
        // they stand.
        return ctx.UdfManager?.GetUdfInvocation(ToDateTimeOffsetUdf, node.ArgumentList, ctx);
    }
}
