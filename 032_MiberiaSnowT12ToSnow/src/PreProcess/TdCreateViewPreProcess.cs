/*
 * Decorates each CREATE VIEW with the topological level of its view name, as computed by the
 * imported ITopologicalLevelHelper from the context's dependency graph.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCreateViewPreProcess : BaseSearchAstDelegate<SqlCreateView, T12PreProcessContext>
{
    internal readonly ITopologicalLevelHelper TopologicalLevelHelper;

    [ImportingConstructor]
    public TdCreateViewPreProcess([Import(AllowDefault = true)] ITopologicalLevelHelper topologicalLevelHelper)
    {
        TopologicalLevelHelper = topologicalLevelHelper;
    }

    protected override void Visit(SqlCreateView node, T12PreProcessContext ctx)
    {
        // Views that failed to parse are skipped, as is everything when there is no dependency
        // graph.
        if (node.IsError || ctx.DependencyGraph == null)
        {
            return;
        }

        int level = TopologicalLevelHelper.GetNodeTopologicalLevel(node.ViewName, ctx);
        AssessmentDecorations.SetDecorationTopologicalLevel(node, ctx.ItemInstance, level);
    }
}
