/*
 * For Iceberg targets, recognizes RANGE_N partitions and records how to rebuild them. A lone range
 * expression is tried first as a numeric range, which stores its start, end and increment
 * literals. If that fails, it is tried as an interval range, which stores its unit keyword. Either
 * match also marks the node as a valid partition expression; otherwise nothing is decorated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdPartitionByRangeToIcebergPreprocess : BaseSearchAstDelegate<TdRangeN, T12PreProcessContext>
{
	private readonly IMigrationDataService? migrationDataService;
	/// <summary>
	/// Interval units outside this set leave the range undecorated. The nullable element type lets
	/// the nullable keyword be looked up directly.
	/// </summary>
	private static readonly HashSet<DatetimeKeyword?> SupportedIntervalRanges =
	[
		DatetimeKeyword.Year,
		DatetimeKeyword.Month,
		DatetimeKeyword.Day,
		DatetimeKeyword.Hour
	];

	[ImportingConstructor]
	public TdPartitionByRangeToIcebergPreprocess([Import(AllowDefault = true)] IMigrationDataService? migrationDataService)
	{
		this.migrationDataService = migrationDataService;
	}

	protected override bool IsApplicable(TdRangeN node, T12PreProcessContext ctx)
	{
		if (migrationDataService is null)
			return false;

		return migrationDataService.TargetTableType == SfTableType.SnowflakeIceberg;
	}

	protected override void EnterNodeLogic(TdRangeN node, T12PreProcessContext ctx)
	{
		if (node.Expression.Count != 1)
			return;

		if (IsSupportedNumericRangeN(node.Expression.First, out var numericValues))
		{
			TdDecorations.SetPartitionByNumericRangeValues(node, ctx.ItemInstance, numericValues);
			TdDecorations.SetValidPartitionByExpression(node, ctx.ItemInstance);
			return;
		}

		if (IsSupportedIntervalRangeN(node.Expression.First, out var intervalKeyword))
		{
			TdDecorations.SetPartitionByIntervalRangekeyword(node, ctx.ItemInstance, intervalKeyword!.Value);
			TdDecorations.SetValidPartitionByExpression(node, ctx.ItemInstance);
		}
	}

	private bool IsSupportedNumericRangeN(TdRangeNExpression rangeExpression, out TdPartitionByRangeNumericValues? values)
	{
		// For literals 1 and 100 joined by the AND and a range size of 10, this gives Start 1, End
		// 100, Increment 10. Any missing or non-literal part stays null and fails the check.
		var andOperator = rangeExpression.StartExpression.Value2 as SqlAnd;
		var parsedValues = new TdPartitionByRangeNumericValues
		{
			Start = andOperator?.Left as SqlSignedNumericLiteral,
			End = andOperator?.Right as SqlSignedNumericLiteral,
			Increment = rangeExpression.EachRangeSize.Value?.RangeSize as SqlSignedNumericLiteral
		};

		values = parsedValues;

		return parsedValues is {
			Start: not null,
			End: not null,
			Increment: not null
		};
	}

	private bool IsSupportedIntervalRangeN(TdRangeNExpression rangeExpression, out DatetimeKeyword? keyword)
	{
		keyword = null;
		
		var interval = rangeExpression.EachRangeSize.Value?.RangeSize as SqlIntervalLiteral;
		if (interval is not { IntervalQualifier.HasValue: true })
			return false;

		// The keyword is always set when this returns true, so the caller's Value access holds.
		keyword = (DatetimeKeyword)interval.IntervalQualifier.Value.Start.Keyword.Value.Kind;
		return SupportedIntervalRanges.Contains(keyword);
	}
}
