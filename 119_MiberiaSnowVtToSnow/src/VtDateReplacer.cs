/*
 * Translation rule that maps each Vertica date node to a fresh Sql.Date() node; nothing from the
 * source node is carried over.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtDateReplacer : SingleReplaceAstDelegate<VtDate, SqlDate, VtToSnowContext>
    {
        protected override SqlDate NewNode(VtDate node, VtToSnowContext ctx) 
        {
            return Sql.Date();
        }
    }
}
