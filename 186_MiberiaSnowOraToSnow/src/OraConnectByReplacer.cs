using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces AST node OraConnectBy by SqlConnectBy and adds ISSUE SCC-GH-188
/// if NOCYCLE clause is present in the Oracle Connect By
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraConnectByReplacer
    : OraSingleReplaceAstDelegate<OraConnectBy, SqlConnectBy, OraToSnowContext>
{
    /// <summary>
    /// CONNECT BY is kept as is; when NOCYCLE is present the emitted node is only flagged with a
    /// warning.
    /// </summary>
    protected override SqlConnectBy NewNode(OraConnectBy node, OraToSnowContext ctx)
    {
        var result = SqlEmit.Instance.ConnectBy(node.Condition);
        if (node.Nocycle.HasValue)
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CONNECT_BY_NOCYCLE);
        return result;
    }
}
