/*
 * Scope replacer for VtsUnit nodes under the "Vt->Snow" contract. It returns each unit itself as
 * the result and reports true, so the unit is carried through without change.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Vt.Script.Ast;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class VtsUnitReplacer : ScopeReplaceAstDelegate<VtsUnit, VtsUnit, VtToSnowContext>
    {
        protected override bool ReplaceScope(VtsUnit node, VtToSnowContext ctx, out VtsUnit result)
        {
            result = node;
            return true;
        }
    }
}
