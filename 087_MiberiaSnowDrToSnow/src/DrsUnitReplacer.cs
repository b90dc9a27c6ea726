/*
 * Scope replacer for the root CalsUnit node that returns the same node and reports success,
 * leaving the unit unchanged.
 */
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Cal.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrsUnitReplacer : ScopeReplaceAstDelegate<CalsUnit, CalsUnit, DrToSnowContext>
    {
        protected override bool ReplaceScope(CalsUnit node, DrToSnowContext ctx, out CalsUnit result)
        {
            result = node;
            return true;
        }        
    }
}
