/*
 * Deletes a $IF package item whenever HoldsOnlySubprogramDeclarations reports that it contains
 * nothing but subprogram declarations. The removal itself is inherited from
 * BaseRemoveNodeReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Removes a <c>$IF</c> package item that only holds subprogram declarations.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDollarIfPackageDeclarationsRemoveReplacer :
        BaseRemoveNodeReplacer<OraDollarIfPackageItem, OraToSnowContext>
    {
        /// <summary>
        /// This is the exact negation of OraDollarIfPackageItemReplacer's condition, so every $IF
        /// package item is matched by exactly one of the two.
        /// </summary>
        protected override bool IsApplicable(OraDollarIfPackageItem node, OraToSnowContext context)
            => OraDollarIfPackageItemUtils.HoldsOnlySubprogramDeclarations(node);
    }
}
