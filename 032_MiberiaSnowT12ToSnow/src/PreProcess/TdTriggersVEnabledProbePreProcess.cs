using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks recognized <c>TriggersV</c> enabled probes with the name of the probed trigger.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTriggersVEnabledProbePreProcess : BaseSearchAstDelegate<SqlSelect, T12PreProcessContext>
{
    protected override void Visit(SqlSelect node, T12PreProcessContext ctx)
    {
        // Only selects the pattern recognizes are marked; a recognized probe always yields a
        // trigger name, hence the null-forgiving use below.
        if (!TdTriggersVEnabledProbePattern.TryRecognize(node, out var triggerName))
        {
            return;
        }

        TdDecorations.MarkTriggersVEnabledProbe(node, ctx.ItemInstance, triggerName!);
    }
}
