/*
 * Rewrites a date-time factor that carries a time-zone specifier into a CONVERT_TIMEZONE call.
 * ConvertNode dispatches on the specifier: a local specifier reduces to the primary expression,
 * and interval or time-zone-expression specifiers go through TransformToConvertTimezone. That
 * method takes the time argument from GetCurrentTimeExpr, then either maps a string-literal zone
 * or emits the call with an issue decoration. EmitConvertTimezoneFunction builds every call, so
 * the CURRENT_TIMESTAMP substitution and the TO_TIME wrapping apply on all conversion paths.
 * Specifiers of any other kind leave the node unchanged.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDateTimeFactorReplacer : TdSingleReplaceAstDelegate<SqlDateTimeFactor, SqlExpr, T12ToSnowReplacerContext>
{
	private const string CONVERTTIMEZONE = "CONVERT_TIMEZONE";
	private const string CURRENTDATE = "CURRENT_DATE";
	private const string CURRENTTIME = "CURRENT_TIME";
	private const string CURRENTTIMESTAMP = "CURRENT_TIMESTAMP";
	private const string TOTIME = "TO_TIME";
	

	protected override SqlExpr NewNode(SqlDateTimeFactor node, T12ToSnowReplacerContext ctx) => ConvertNode(node, ctx);

	/// <summary>
	/// True for CURRENT_TIME, CURRENT_TIMESTAMP or CURRENT_DATE, ignoring case; used both to unwrap
	/// calls such as CURRENT_TIMESTAMP(2) and to replace any of the three with CURRENT_TIMESTAMP.
	/// </summary>
	private bool IsCurrentTime(SqlExprName nameExpr)
	{
		var name = nameExpr.GetNonTopLevelObjectName();
		return name.Equals(CURRENTTIME, StringComparison.OrdinalIgnoreCase) || 
		       name.Equals(CURRENTTIMESTAMP, StringComparison.OrdinalIgnoreCase) || 
		       name.Equals(CURRENTDATE, StringComparison.OrdinalIgnoreCase);
	}

	private SqlExpr ConvertNode(SqlDateTimeFactor node, T12ToSnowReplacerContext ctx)
	{
		// A local specifier returns only the primary expression, so the time-zone clause is
		// dropped with no conversion call.
		return node.TimeZone.Specifier switch
		{
			SqlLocalTimeZoneSpecifier => node.Primary,
			SqlIntervalTimeZoneSpecifier i => TransformToConvertTimezone(node, i.Interval, ctx),
			TdTimeZoneExpression t => TransformToConvertTimezone(node, t.Value, ctx),
			// other cases are not supported, so we return the original expression
			_ => node
		};
	}

	private SqlExpr ConvertWithIssue(
		SqlExpr expr,
		SqlDateTimeFactor node,
		SqlExpr timeExpr,
		T12ToSnowReplacerContext ctx,
		IssueName issue)
	{
		// The issue decoration goes on the outermost emitted node, which is the TO_TIME wrapper
		// when the time is CURRENT_TIME.
		var newExpr = EmitConvertTimezoneFunction(expr, timeExpr);
		EwiProcessor.AddEwiDecoration(newExpr, ctx, issue);
		return newExpr;
	}

	private SqlExpr EmitConvertTimezoneFunction(SqlExpr argument, SqlExpr timeExpr)
	{
		// The zone goes first and the time value second, matching CONVERT_TIMEZONE(zone, time).
		var convertTimezone = Sql.FunctionExpr(
			CommonUtils.EmitSqlExprName(CONVERTTIMEZONE),
			Sql.ArgumentList(
			[
				Sql.Argument(argument),
				Sql.Argument(ConvertTimeExpressionArgument(timeExpr))
			]));

		// Example: a zero-offset literal applied to a single-name CURRENT_TIME becomes
		// TO_TIME(CONVERT_TIMEZONE('UTC', CURRENT_TIMESTAMP)), turning the converted timestamp
		// back into a time.
		if (timeExpr is SqlExprName name
		    && string.Equals(name.GetNonTopLevelObjectName(), CURRENTTIME, StringComparison.OrdinalIgnoreCase))
			return Sql.FunctionExpr(
				CommonUtils.EmitSqlExprName(TOTIME),
				Sql.ArgumentList(
				[
					Sql.Argument(convertTimezone)
				]));

		return convertTimezone;
	}

	/// <summary>
	/// A call such as CURRENT_TIMESTAMP(3) is reduced to its bare name, which drops the precision
	/// argument; names and other primaries pass through as they are.
	/// </summary>
	private SqlExpr GetCurrentTimeExpr(SqlDateTimeFactor node) => node.Primary switch
	{
		SqlExprName name => name,
		SqlFunctionExpr { Name: SqlExprName funcName } funcExpr when IsCurrentTime(funcName) => funcName,
		_ => node.Primary
	};
	
	private int GetDecimalPrecision(SqlDateTimeFactor node)
	{
       	if (node.Primary is SqlFunctionExpr function
       	    && function.ArgumentList.Arguments[0] is SqlArgument argument
       	    && argument.Expr is SqlSignedNumericLiteral numericLiteral)
       	    return Convert.ToInt32(numericLiteral.Literal.Text);
       
		return 0;
	}

	/// <summary>
	/// Only single-name expressions are replaced; other forms, including calls, are kept.
	/// </summary>
	private SqlExpr ConvertTimeExpressionArgument(SqlExpr timeExpr) =>
		timeExpr is SqlSingleNameExpr name && IsCurrentTime(name) 
			? CommonUtils.EmitSqlExprName(CURRENTTIMESTAMP) 
			: timeExpr;

	private SqlExpr TransformToConvertTimezone(
		SqlDateTimeFactor node,
		SqlExpr expr,
		T12ToSnowReplacerContext ctx)
	{
		var arg = GetCurrentTimeExpr(node);
		// Only literal zones can be mapped; a column or other expression is emitted as is and
		// flagged with an ExpressionPositionTransforms issue.
		return expr switch
		{
			// string literal timezone
			SqlLiteralExpr literalTz => ConvertLiteralTimezone(literalTz, node, arg, ctx),
			// non-string literal timezone and column name
			_ => ConvertWithIssue(expr, node, arg, ctx, IssueName.ExpressionPositionTransforms)
		};
	}

	private SqlExpr ConvertLiteralTimezone(
		SqlLiteralExpr literalTz,
		SqlDateTimeFactor node,
		SqlExpr argument,
		T12ToSnowReplacerContext ctx)
	{
		// The quotes are stripped before the lookup. A zero offset is checked first and yields
		// 'UTC'. A mapped name is used next. Anything else keeps the unquoted text and gets a
		// TimezoneNeedsTransformation issue.
		var literalValue = literalTz.Literal.Text.Trim('\'');
		return TdUtcHelper.IsZeroOffsetDisplacement(literalValue)
			? EmitConvertTimezoneFunction(Sql.LiteralExpr("UTC"), argument) 
			: TdUtcHelper.TryGetTimeZoneMap(literalValue, out var mappedTimeZone)
				? EmitConvertTimezoneFunction(Sql.LiteralExpr(mappedTimeZone), argument)
				: ConvertWithIssue(Sql.LiteralExpr(literalValue), node, argument, ctx, IssueName.TimezoneNeedsTransformation);
	}
}
