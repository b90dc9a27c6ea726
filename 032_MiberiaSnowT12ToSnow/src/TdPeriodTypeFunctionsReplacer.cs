/*
 * Rewrites the T12 period accessors BEGIN, END and LAST, picked out by the function names in
 * `functionMaps`. Calls that are composite functions whose first post-function is a
 * `TdEndIsFunction` are left alone. With `UsePeriodDatatype` off, each accessor becomes its mapped
 * UDF, built by `PeriodConversionUtils` along with a period warning. With it on, a derived period
 * in the first argument is first turned into a period construct. BEGIN then becomes `PERIOD_BEGIN`
 * and END becomes `PERIOD_END`. LAST becomes `PERIOD_END` shifted back by one granule, and the
 * default granule plus an EWI are used when no granule can be found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using VSqlSolver = Miberia.AnsiSql.SymbolTable.AnsiTypeSolver;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces T12 BEGIN/END/LAST period accessors. When the period data type is enabled, native Snowflake
/// accessors are used and an unresolved LAST granule falls back to one day; otherwise period UDFs are used.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodTypeFunctionsReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
	internal const string BeginFunctionName = "BEGIN";
	internal const string EndFunctionName = "END";
	internal const string LastFunctionName = "LAST";
	/// <summary>
	/// The UDF names for the non-native path. The comparer ignores case, so lowercase accessor
	/// names still find their UDF.
	/// </summary>
	private readonly Dictionary<string, string> functionMaps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ BeginFunctionName, "PERIOD_BEGIN_UDF" },
			{ EndFunctionName, "PERIOD_END_UDF" },
			{ LastFunctionName, "PERIOD_LAST_UDF" }
		};

	protected override object[] GetSelectionKeys() => functionMaps.Keys.ToArray();

	protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
	{
		// These composite calls go back as not applicable before the base check runs, so this
		// replacer never rewrites them.
		if (node is SqlCompositeFunction comp
			&& comp.PostFunctions.First is TdEndIsFunction)
		{
			return false;
		}
		return base.IsApplicable(node, context);
	}

	protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
	{
		if (ctx.UsePeriodDatatype)
		{
			return BuildNativeAccessor(node, ctx);
		}

		// The indexer throws if the name is not a key, so this depends on the node having been
		// selected by one of the map's keys.
		var functionName = functionMaps[FunctionArgumentUtils.GetFunctionName(node)];
		return PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, functionName, node.ArgumentList);
	}

	private SqlFunctionExpr BuildNativeAccessor(
		SqlFunctionExpr node,
		T12ToSnowReplacerContext ctx)
	{
		// Null when there is no first argument or it does not resolve to a derived period.
		var derived = TdDerivedPeriodUtils.ResolveDerivedPeriod(node.ArgumentList.Arguments.FirstOrDefault()?.GetExpression(), ctx);
		// A derived period swaps the whole argument list for one argument holding its period
		// construct. Otherwise the original arguments are kept.
		var argumentList = derived is not null
			? Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(TdDerivedPeriodUtils.BuildPeriodConstruct(derived)) })
			: node.ArgumentList;
		var functionName = FunctionArgumentUtils.GetFunctionName(node);

		if (BeginFunctionName.Equals(functionName, StringComparison.OrdinalIgnoreCase))
		{
			return RenameTo(node, "PERIOD_BEGIN", argumentList, ctx);
		}

		if (EndFunctionName.Equals(functionName, StringComparison.OrdinalIgnoreCase))
		{
			return BuildNativePeriodEnd(node, argumentList, ctx);
		}

		// Any name other than BEGIN or END lands here as LAST, which relies on the selection keys.
		return BuildLastAccessor(node, ctx, argumentList, derived);
	}

	internal static SqlFunctionExpr BuildNativePeriodEnd(
		SqlFunctionExpr node,
		SqlArgumentList argumentList,
		T12ToSnowReplacerContext ctx)
	{
		// A composite node is not copied. A plain `PERIOD_END` call is built from just the name
		// and the arguments.
		if (node is SqlCompositeFunction)
		{
			return Sql.FunctionExpr(Sql.SingleNameExpr("PERIOD_END"), argumentList);
		}

		return RenameTo(node, "PERIOD_END", argumentList, ctx);
	}

	private static SqlFunctionExpr RenameTo(
		SqlFunctionExpr node,
		string nativeFunctionName,
		SqlArgumentList argumentList,
		T12ToSnowReplacerContext ctx)
		=> node.Copy(
			Sql.SingleNameExpr(nativeFunctionName),
			argumentList,
			ctx);

	private SqlFunctionExpr BuildLastAccessor(
		SqlFunctionExpr node,
		T12ToSnowReplacerContext ctx,
		SqlArgumentList argumentList,
		TdDerivedPeriodSymbolType? derived)
	{
		// LAST is derived from the period end, so the end expression is built first.
		var boundedEnd = BuildNativePeriodEnd(node, argumentList, ctx);

		if (TryGetLastGranule(node, ctx, derived, out var datePart, out var value))
		{
			// The value is negated to step backwards. For example, a granule value of 1 becomes
			// -1, which moves one unit before the period end.
			return TdPeriodGranuleHelper.BuildGranuleDateAdd(datePart, -value, boundedEnd);
		}

		var (defaultDatePart, defaultValue) = TdPeriodGranuleHelper.DefaultDayGranule;
		var result = TdPeriodGranuleHelper.BuildGranuleDateAdd(defaultDatePart, -defaultValue, boundedEnd);
		// The fallback is flagged as an approximation, with the issue comment placed before the
		// generated expression.
		base.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PeriodLastGranuleApproximation, CommentPos.Before, Array.Empty<string>());
		return result;
	}

	private static bool TryGetLastGranule(
		SqlFunctionExpr node,
		T12ToSnowReplacerContext ctx,
		TdDerivedPeriodSymbolType? derived,
		out string datePart,
		out int value)
	{
		if (derived is not null)
		{
			// A derived period takes its granule from its own DateTime type and never falls back
			// to typing the argument.
			return TdPeriodGranuleHelper.TryGetGranule(derived.DateTime, out datePart, out value);
		}

		var periodArg = node.ArgumentList.Arguments.FirstOrDefault()?.GetExpression();
		return TryGetPeriodElementGranule(periodArg, ctx, out datePart, out value);
	}

	private static bool TryGetPeriodElementGranule(
		SqlExpr? periodExpr,
		T12ToSnowReplacerContext ctx,
		out string datePart,
		out int value)
	{
		// The out parameters must be set before the early return.
		datePart = null!;
		value = 0;

		if (periodExpr is null)
		{
			return false;
		}

		// Resolves the argument's type through the symbol resolver. Any non-period type gives null
		// and therefore false.
		var period = TdTypeSolver.Instance.GetType(
				periodExpr,
				key => ctx.SymbolResolver.GetSymbol(key))
			as TdPeriodSymbolType;

		return period is not null
			&& TdPeriodGranuleHelper.TryGetGranule(period.DateTime, out datePart, out value);
	}
}
