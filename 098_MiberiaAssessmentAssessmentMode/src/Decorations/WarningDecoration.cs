/*
 * Counts warnings per compound node: each RegisterWarning call stores an integer in the current
 * item's decoration under WarningKey, starting at 1 and then incrementing, and skips null or
 * non-compound nodes.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Decorations;

public static class WarningDecoration
{
	public const long WarningKey = 637418297261144707;

	public static void RegisterWarning(this IAst node, IAssessmentContext context)
	{
		if (node is null || (node.Kind & NodeKind.Compound) != NodeKind.Compound)
		{
			return;
		}

		var nodeCompound = (ICompound)node;

		var decoration = context.CurrentItem.SourceInstance.GetDecoration<int>(WarningKey);

		int warningCount;
		if (decoration.TryGetValue(nodeCompound, out warningCount))
		{
			warningCount++;
		}
		else
		{
			warningCount = 1;
		}

		decoration.Save(nodeCompound, warningCount);
	}
}
