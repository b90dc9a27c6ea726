using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces an OPEN of a cursor whose rows are captured with the OPEN
/// followed by the capture statement.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSCursorRowsCaptureHandler : TSqlStatHandler
{
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        return node.Stat is TSqlOpen openNode && TSqlCursorRowsCapture.IsCaptured(openNode, context);
    }

    protected override SqlStat[]? NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        ISqlStatement openStatement = node.Stat;
        // Unwraps one level of TSqlStat so the OPEN is not wrapped twice.
        if (openStatement is TSqlStat unwrapped)
        {
            openStatement = unwrapped.Stat;
        }

        // The capture must follow the OPEN, because it reads rows of the opened cursor.
        return
        [
            TSql.Stat(openStatement),
            TSqlCursorRowsCapture.Capture(ctx)
        ];
    }
}
