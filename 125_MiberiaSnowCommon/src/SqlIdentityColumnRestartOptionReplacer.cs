/*
 * Registered for the Pg->Snow and GP->Snow contracts, this remove-node replacer applies only to
 * identity-column options whose keyword kind is Restart.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{ 
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlIdentityColumnRestartOptionReplacer: BaseRemoveNodeReplacer<SqlIdentityColumnRestartOption, ToSnowContext>
    {
        protected override bool IsApplicable(SqlIdentityColumnRestartOption node, ToSnowContext context)
        {
            return node.Keyw.Kind == Keyword.Restart;
        }
    }
}
