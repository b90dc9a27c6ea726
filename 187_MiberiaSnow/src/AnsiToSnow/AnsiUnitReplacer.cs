/*
 * Rule exported under "Ansi->Snow" for AnsisUnit scopes. It returns the same node as its result
 * and always reports success, so the unit is kept as it is.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ansi.Script.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
public class AnsiUnitReplacer : ScopeReplaceAstDelegate<AnsisUnit, AnsisUnit, AnsiToSnowContext>
{
    protected override bool ReplaceScope(AnsisUnit node, AnsiToSnowContext ctx, out AnsisUnit result)
    {
        result = node;
        return true;
    }
}
