/*
 * Renames Oracle SYS_GUID calls to UUID_STRING. Keyed by SYS_GUID, NewNode copies the original
 * function node and supplies the new name expression to the copy.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSysGuidReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        protected override object[] GetSelectionKeys() => new object[] { "SYS_GUID" };

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var name = Sql.SingleNameExpr("UUID_STRING");
            return node.Copy(name, null, ctx);
        }
    }
}
