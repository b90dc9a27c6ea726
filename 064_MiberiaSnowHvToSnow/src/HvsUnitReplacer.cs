/*
 * Handles the HvsUnit scope for the Hv->Snow export only, handing back the same node instance as
 * its result.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Hv.Script.Ast;
using Miberia.Hv.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region HvsUnitReplacer
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
public class HvsUnitReplacer : ScopeReplaceAstDelegate<HvsUnit, HvsUnit, HvToSnowContext>
{
    protected override bool ReplaceScope(HvsUnit node, HvToSnowContext ctx, out HvsUnit result)
    {
        // The node itself is returned as the result, and true is reported for it.
        result = node;
        return true;
    }
}
#endregion
