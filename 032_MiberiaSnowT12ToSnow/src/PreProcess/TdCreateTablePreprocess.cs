/*
 * Tags each CREATE TABLE with a topological level that the injected helper computes from the table
 * name and the preprocess context, and stores that level as an assessment decoration on the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCreateTablePreprocess : BaseSearchAstDelegate<SqlCreateTable, T12PreProcessContext>
{
	internal readonly ITopologicalLevelHelper TopologicalLevelHelper;

	[ImportingConstructor]
	public TdCreateTablePreprocess([Import(AllowDefault = true)] ITopologicalLevelHelper topologicalLevelHelper) => 
		TopologicalLevelHelper = topologicalLevelHelper;

	protected override void Visit(SqlCreateTable node, T12PreProcessContext ctx)
	{
		// Without a dependency graph no level is computed and the node is left undecorated.
		if (ctx.DependencyGraph is null)
			return;
			
		var topologicalLevel = TopologicalLevelHelper.GetNodeTopologicalLevel(node.TableName, ctx);
		AssessmentDecorations.SetDecorationTopologicalLevel(node, ctx.ItemInstance, topologicalLevel);
	}
}
