using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// MEF exports this under the pre-processing contract, so it runs as one of the passes before
	/// conversion.
	/// </summary>
	[ExportAttribute("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraCreateViewPreProcess : BaseSearchAstDelegate<SqlCreateView, OraPreprocessContext>
	{
		/// <summary>
		/// Computes topological levels for CREATE VIEW statements.
		/// </summary>
		internal readonly ITopologicalLevelHelper TopologicalLevelHelper;

		/// <summary>
		/// DI constructor for MEF.
		/// </summary>
		[ImportingConstructor]
		public OraCreateViewPreProcess([Import(AllowDefault = true)]ITopologicalLevelHelper topologicalLevelHelper)
		{
			TopologicalLevelHelper = topologicalLevelHelper;
		}

		/// <summary>
		/// Applies pre-processing decorations to CREATE VIEW nodes
		/// </summary>
		/// <param name="node">The CREATE VIEW node to process</param>
		/// <param name="ctx">The pre-processing context (contains dependency graph)</param>
		protected override void Visit(SqlCreateView node, OraPreprocessContext ctx)
		{
			// Nodes that failed to parse get no decoration, and nothing is read from their view
			// name.
			if (node.IsError)
			{
				return;
			}

			// Orchestrate graph-based decorations
			if (ctx.DependencyGraph != null)
			{
				// The helper import allows a default, so it can be null here even when a
				// dependency graph is present.
				var topLevel = TopologicalLevelHelper.GetNodeTopologicalLevel(node.ViewName, ctx);
				// The decoration is keyed by the current item instance, so the same view node in a
				// different item gets its own level.
				AssessmentDecorations.SetDecorationTopologicalLevel(node, ctx.ItemInstance, topLevel);
			}
		}
	}
}
