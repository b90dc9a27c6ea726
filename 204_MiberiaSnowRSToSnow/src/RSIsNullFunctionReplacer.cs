/*
 * Renames ISNULL calls to COALESCE, keeping the node's other parts through Copy.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSIsNullFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    protected override object SelectionKey => "ISNULL";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Only the name is replaced, so the arguments keep their order: ISNULL(a, b) becomes
        // COALESCE(a, b).
        return node.Copy(Sql.SingleNameExpr(Sql.Ident("COALESCE")));
    }
}
