/*
 * Registers the first symbol-filling step as FillSymbolStep1, with priority 1 and the partial
 * semantic-analysis task kind.
 */
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.ConversionTool.Tasks;

[SnowConvertTaskAttribute("FillSymbolStep1")]
public class SymbolTableFillingTask : SnowWorkspaceTask
{
    public SymbolTableFillingTask() : base() { }

    protected override int Priority => 1;

    protected override TaskKind TaskKind => TaskKind.PartialSemanticAnaylsis;

}
