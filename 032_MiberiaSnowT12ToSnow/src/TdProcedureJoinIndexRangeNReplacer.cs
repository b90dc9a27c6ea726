/*
 * Claims T12 RANGE_N nodes only inside a procedure body where a CREATE JOIN INDEX and a PARTITION
 * BY both appear among the ancestors, and hands each such node back unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdProcedureJoinIndexRangeNReplacer : SingleReplaceAstDelegate<TdRangeN, TdRangeN, T12ToSnowReplacerContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.DEFAULT;

	protected override bool IsApplicable(TdRangeN node, T12ToSnowReplacerContext context)
	{
		// Only applies to join index partitioning within procedure bodies
		if (!context.IsInsideProcedureOrEmbeddedProcedure())
			return false;

		// The two flags are set independently and never reset, so both ancestor kinds must appear
		// somewhere in the parent chain, in any order.
		bool found = false;
		bool hasPartitionBy = false;
		foreach (var parent in context.GetParents())
		{
			found |= parent is TdCreateJoinIndex;
			hasPartitionBy |= parent is TdPartitionBy;
		}
		return found && hasPartitionBy;
	}

	/// <summary>
	/// The node is returned as is, so a match leaves the expression untouched.
	/// </summary>
	protected override TdRangeN NewNode(TdRangeN node, T12ToSnowReplacerContext ctx) => node;
}
