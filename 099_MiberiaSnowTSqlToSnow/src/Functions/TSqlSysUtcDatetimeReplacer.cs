/*
 * Replaces SYSUTCDATETIME calls, under both the TSql->Snow and Sy->Snow exports, with the
 * expression built by TSqlConvertGetDateUtility.ToSysdateFunction.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces the T-SQL SYSUTCDATETIME() function.
/// </summary>
/// <remarks>
/// T-SQL: https://learn.microsoft.com/en-us/sql/t-sql/functions/sysutcdatetime-transact-sql?view=sql-server-ver17
/// </remarks>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSysUtcDatetimeReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => "SYSUTCDATETIME";

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The replacement does not depend on node or ctx, so any arguments on the call are
        // dropped.
        return TSqlConvertGetDateUtility.ToSysdateFunction();
    }
}
