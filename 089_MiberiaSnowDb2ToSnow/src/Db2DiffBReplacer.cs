/*
 * Converts a DB2 not-equal node into the common Sql.Different form, keeping both operands and the
 * alias value taken from node.Alias.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DiffBReplacer : SingleReplaceAstDelegate<Db2DiffB, SqlExpr, Db2ToSnowContext>
    {
        protected override SqlExpr NewNode(Db2DiffB node, Db2ToSnowContext ctx)
        {
            return Sql.Different(node.Left, node.Right, node.Alias.Value);
        }
    }
}
