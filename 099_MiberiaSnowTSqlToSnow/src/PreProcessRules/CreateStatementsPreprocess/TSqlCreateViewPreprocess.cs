/*
 * Computes the topological level of each CREATE VIEW through the imported helper, from the view
 * name and the context. It stores the result as an assessment decoration. When the context has no
 * dependency graph, the visit returns without decorating.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;
/// <summary>
/// Context preprocessor for CREATE VIEW statements
/// This class records the topological level of the view for the assessment
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlCreateViewPreprocess([Import(AllowDefault = true)] ITopologicalLevelHelper topologicalLevelHelper)
    : BaseSearchAstDelegate<SqlCreateView, TSqlPreProcessContext>
{
    /// <summary>
    /// Imported with AllowDefault; it is used only after the dependency graph check below.
    /// </summary>
    internal readonly ITopologicalLevelHelper TopologicalLevelHelper = topologicalLevelHelper;

    protected override void Visit(SqlCreateView node, TSqlPreProcessContext ctx)
    {
        if (ctx.DependencyGraph == null)
        {
            return;
        }
        var nodeTopologicalLevel = TopologicalLevelHelper.GetNodeTopologicalLevel(node.ViewName, ctx);
        AssessmentDecorations.SetDecorationTopologicalLevel(node, ctx.ItemInstance, nodeTopologicalLevel);
    }
}
