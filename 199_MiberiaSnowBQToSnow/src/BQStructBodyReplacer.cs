using System.ComponentModel.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replacer for SQL struct bodies; it keeps the original node unchanged.
/// </summary>
[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQStructBodyReplacer : ScopeReplaceAstDelegate<BQStructBody, BQStructBody, BQToSnowContext>
{
    /// <summary>
    /// Higher priority lets this rule claim struct bodies first, keeping them unchanged in front of
    /// lower rules.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool ReplaceScope(BQStructBody node, BQToSnowContext ctx, out BQStructBody result)
    {
        // don't change the original node
        result = node;
        // Returning true claims the scope, so nothing inside the struct body gets rewritten.
        return true;
    }
}
