/*
 * Rewrites a calculation between a time value and a day-time interval through
 * TdIntervalPeriodExpressionHelper, at priority level ten. IsApplicable asks the helper to fill
 * the operand parts, and NewNode then reads those parts by ref to split the node into its interval
 * and time sides.
 */
namespace Miberia.Snow.T12ToSnow.Expressions;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public sealed class TdTimeDayTimeIntervalArithmeticReplacer : TdSingleReplaceAstDelegate<
	SqlCalculationOperation,
	SqlExpr,
	T12ToSnowReplacerContext,
	TdScalarTimeIntervalArithmeticParts>
{
	private readonly IMigrationDataService migrationDataService;

	[ImportingConstructor]
	public TdTimeDayTimeIntervalArithmeticReplacer(IMigrationDataService migrationDataService)
	{
		this.migrationDataService = migrationDataService;
	}

	public override PriorityLevel SCPriority => PriorityLevel.LevelTen;

	protected override bool IsApplicable(SqlCalculationOperation node, T12ToSnowReplacerContext context, out TdScalarTimeIntervalArithmeticParts localCtx)
	{
		// Setting localCtx to default first means it is assigned on every return path, as an out
		// parameter requires.
		localCtx = default;
		// Error nodes are left alone, and so is every node when the migration data service does
		// not use the interval data type.
		if (node.IsError || !migrationDataService.UseIntervalDatatype)
		{
			return false;
		}

		return TdIntervalPeriodExpressionHelper.TryGetScalarTimeDayTimeIntervalParts(node, context, out localCtx);
	}

	protected override SqlExpr NewNode(SqlCalculationOperation node, T12ToSnowReplacerContext ctx, ref TdScalarTimeIntervalArithmeticParts localCtx)
	{
		SqlExpr intervalSide;
		SqlExpr timeSide;
		if (localCtx.IntervalIsLeftOperand)
		{
			intervalSide = node.Right;
			timeSide = node.Left;
		}
		else
		{
			intervalSide = node.Left;
			timeSide = node.Right;
		}

		// The helper gets the original node along with both sides.
		return TdIntervalPeriodExpressionHelper.ApplyDayTimeIntervalToTime(node, intervalSide, timeSide);
	}
}
