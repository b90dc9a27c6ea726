/*
 * Exports a GPsUnit scope replacer under "GP->Snow". ReplaceScope hands back the same unit and
 * returns true, so the unit is kept as it is.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.GP.Script.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPsUnitReplacer : ScopeReplaceAstDelegate<GPsUnit, GPsUnit, GPToSnowContext>
    {
        protected override bool ReplaceScope(GPsUnit node, GPToSnowContext ctx, out GPsUnit result)
        {
            result = node;
            return true;
        }
    }
}
