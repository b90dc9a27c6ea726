/*
 * Registers the second symbol-filling step as FillSymbolStep2, with priority 1 and the full
 * semantic-analysis task kind.
 */
using Miberia.Snow.Common.Tasks;


namespace Miberia.Snow.ConversionTool.Tasks;

[SnowConvertTaskAttribute("FillSymbolStep2")]
public class SymbolTableFillingSecondTask : SnowWorkspaceTask
{
    public SymbolTableFillingSecondTask() : base() { }

    protected override int Priority => 1;

    protected override TaskKind TaskKind => TaskKind.FullSemanticAnalysis;
}
