using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.Operators;

/// <summary>
/// Rewrites <c>&lt;date&gt; + numToDsInterval('&lt;seconds&gt;', '&lt;unit&gt;')</c> (and the <c>- numToDsInterval(...)</c> form),
/// where <c>&lt;seconds&gt;</c> is a non-fractional whole number, into <c>DATEADD(SECOND, &lt;seconds&gt;, &lt;date&gt;)</c>.
/// The seconds are written as a whole number, negated for the subtraction form.
/// The fractional/DAY/negative-DAY cases are handled by the sibling replacer (priority 10000).
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDateShiftByWholeSecondsNumToDsIntervalReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext, OraDateShiftLocalContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Normal;

	protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context, out OraDateShiftLocalContext localCtx)
	{
		localCtx = new OraDateShiftLocalContext();
		if (!OraNumToDsIntervalShape.TryGetShiftSide(node, (interval, date) => IsWholeSecondsShift(interval, date, context), out bool intervalOnRight)
		    || !OraNumToDsIntervalShape.TryRead(OraNumToDsIntervalShape.ShiftOperands(node, intervalOnRight).Interval, out SqlFunctionExpr intervalFunc, out SqlExpr amount, out string quantity)
		    || !OraNumToDsIntervalShape.TryGetWholeSeconds(amount, quantity, out decimal seconds, out bool negative))
			return false;

		// This negation is applied after TryGetWholeSeconds, so a subtraction of 30 seconds is
		// stored as -30.
		if (node.Operator.Kind == Miberia.AnsiSql.AST.Operator.Minus)
			seconds = -seconds;

		// The bare numToDsInterval call must not be replaced (the DATEADD node now carries the duration).
		Decorations.SetDecorationShouldTransformFunction(intervalFunc, context.ItemInstance, false);
		localCtx = new OraDateShiftLocalContext { IntervalOnRight = intervalOnRight, Seconds = seconds };
		return true;
	}

	protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx, ref OraDateShiftLocalContext localCtx)
	{
		// The "0" format writes the value with no decimal point and no grouping in any culture, so
		// 90 becomes "90".
		SqlLiteralExpr seconds = Sql.LiteralExpr(Sql.Literal(localCtx.Seconds.ToString("0", CultureInfo.InvariantCulture), LiteralKind.NUMBER));
		(SqlExpr date, SqlExpr _) = OraNumToDsIntervalShape.ShiftOperands(node, localCtx.IntervalOnRight);
		return OraFunctionCallBuilder.Call("DATEADD", Sql.LiteralExpr("SECOND"), seconds, date);
	}

	/// <summary>
	/// Gates on the duration being a whole number of seconds and the date side being an Oracle date.
	/// Also fires when the date side is an unresolved external reference (e.g. a dynamic
	/// <c>SYSDATE + numToDsInterval(seconds, 'DAY')</c> idiom), so resolving the reference is not required.
	/// Otherwise the duration must not be negative and the date side must resolve to DATE or TIMESTAMP.
	/// </summary>
	private static bool IsWholeSecondsShift(SqlExpr intervalOperand, SqlExpr dateOperand, OraToSnowContext context)
	{
		if (!OraNumToDsIntervalShape.TryRead(intervalOperand, out SqlFunctionExpr _, out SqlExpr amount, out string quantity)
		    || !OraNumToDsIntervalShape.TryGetWholeSeconds(amount, quantity, out _, out bool negative))
			return false;

		// An unresolved date side is accepted even when the duration is negative.
		if (OraNumToDsIntervalShape.IsUnresolved(dateOperand, context))
			return true;

		// Parentheses around the date side are removed before its type is solved.
		SqlSymbolType dateType = OraTypeSolver.Instance.GetType(OraNumToDsIntervalShape.Unwrap(dateOperand), key => context.SymbolResolver.GetSymbol(key), null, false);
		// A negative duration or a date side of any other type is left to the sibling replacer.
		bool supportedOracleDate = !negative && dateType is { Value: SqlType.Date or SqlType.Timestamp };
		return supportedOracleDate;
	}
}

/// <summary>Deferred context: the converted duration (whole seconds) and which operand holds the interval.</summary>
public struct OraDateShiftLocalContext
{
	/// <summary>
	/// Records which side of the binary operation held the interval, so NewNode can pick the date
	/// operand.
	/// </summary>
	public bool IntervalOnRight { get; set; }

	/// <summary>
	/// Whole seconds, with the sign already applied. Only the whole-seconds replacer sets this
	/// value.
	/// </summary>
	public decimal Seconds { get; set; }
}
