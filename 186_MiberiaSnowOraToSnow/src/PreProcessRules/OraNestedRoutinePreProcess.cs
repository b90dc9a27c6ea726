/*
 * Tracks routines declared inside an embedded routine during preprocessing. Each hook re-checks
 * that the declaration item is a routine type and that the tracker's current routine is embedded.
 * BeforeChildren raises the nesting level and ExitNode lowers it, bracketing the subtree. Visit
 * stamps the parent routine type on the declaration and reports it when the helper says it was not
 * converted.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Checks if the currently analyzed routine (function/procedure) contains nested routines.
	/// Tracks the nesting level, records the parent routine type on each nested routine
	/// and reports nested routines that cannot be converted.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNestedRoutinePreProcess : BaseSearchAstDelegate<SqlDeclarationItemWithSemiColon, OraPreprocessContext>
	{
		/// <summary>
		/// Shared by every hook to classify the declaration item and to query its conversion
		/// status.
		/// </summary>
		private readonly IOraNestedRoutineHelper OraNestedRoutineHelper;

		[ImportingConstructor]
		public OraNestedRoutinePreProcess(
			[Import(AllowDefault = true)]
			IOraNestedRoutineHelper oraNestedRoutineHelper)
		{
			OraNestedRoutineHelper = oraNestedRoutineHelper;
		}

		protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraPreprocessContext ctx)
		{
			return OraNestedRoutineHelper.IsEmbeddedRoutineType(node.Item)
				&& ctx.OraNestedRoutineTracker.IsCurrentRoutineEmbedded;
		}

		/// <summary>
		/// The increment here and the decrement in ExitNode stay balanced only if the tracker's
		/// embedded state answers the same on entry and on exit.
		/// </summary>
		protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, OraPreprocessContext ctx)
		{
			if (OraNestedRoutineHelper.IsEmbeddedRoutineType(node.Item)
				&& ctx.OraNestedRoutineTracker.IsCurrentRoutineEmbedded)
			{
				ctx.OraNestedRoutineTracker.IncrementRoutineNestingLevel(1);
			}
		}

		protected override void Visit(SqlDeclarationItemWithSemiColon node, OraPreprocessContext ctx)
		{
			if (OraNestedRoutineHelper.IsEmbeddedRoutineType(node.Item)
				&& ctx.OraNestedRoutineTracker.IsCurrentRoutineEmbedded)
			{
				if (node.Item is ISqlDeclarationItem declItem)
				{
					// The parent type is recorded whether or not the routine turns out to be
					// convertible.
					OraDecorations.SetParentRoutineType(declItem, ctx.OraNestedRoutineTracker.ParentRoutineType, ctx.ItemInstance);

					// Only routines the helper did not convert are reported, and each unconverted
					// one is reported once per visit.
					if (!OraNestedRoutineHelper.IsConvertedNestedRoutine(node.Item, ctx.ItemInstance))
					{
						ctx.OraNestedRoutineTracker.ReportUnconvertibleNestedRoutine();
					}
				}
			}
		}

		protected override void ExitNode(SqlDeclarationItemWithSemiColon node, OraPreprocessContext ctx)
		{
			if (OraNestedRoutineHelper.IsEmbeddedRoutineType(node.Item)
				&& ctx.OraNestedRoutineTracker.IsCurrentRoutineEmbedded)
			{
				ctx.OraNestedRoutineTracker.DecrementRoutineNestingLevel(1);
			}
		}
	}
}
