/*
 * Collects the spelling of every atom that has text inside an open raise-message scope, so the
 * name chosen for the message variable can avoid it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRaiseMessageSpellingPreProcess
    : BaseSearchAstDelegate<Atom, OraPreprocessContext>
{
    protected override bool IsApplicable(Atom node, OraPreprocessContext ctx)
    {
        return ctx.RaiseMessageScopes.Count > 0 && node.Text != null;
    }

    protected override void EnterNodeLogic(Atom node, OraPreprocessContext ctx)
    {
        // Surrounding double quotes are trimmed, so a quoted identifier "X" is stored as X.
        ctx.RaiseMessageScopes.Peek().Names.Add(node.Text.Trim('"'));
    }
}
