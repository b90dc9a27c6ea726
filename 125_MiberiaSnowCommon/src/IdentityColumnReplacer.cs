/*
 * Replaces each SqlIdentityColumnOption with an SfIdentityColumnOption for the exported dialect
 * routes, and Replace always reports success.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    [Export("Sy->Snow",           typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow",           typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow",           typeof(IExtensibleAstDelegate))]
    public class IdentityColumnReplacer
        : BaseReplaceAstDelegate<SqlIdentityColumnOption, SfIdentityColumnOption, ToSnowContext>
    {
        protected override bool Replace(SqlIdentityColumnOption node, ToSnowContext ctx, out SfIdentityColumnOption result)
        {
            // The source expression value is carried over as is, an ORDER option is always added,
            // and the new node gets default Comments.
            result = Sf.IdentityColumnOption(node.Expr.Value, (SqlOrderIdentityOption)Sql.Order(), default(Comments));
            return true;
        }
    }
}
