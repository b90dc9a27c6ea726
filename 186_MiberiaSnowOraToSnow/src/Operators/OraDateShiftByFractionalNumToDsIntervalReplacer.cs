using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.Operators;

/// <summary>
/// Rewrites <c>&lt;date&gt; + numToDsInterval(&lt;amount&gt;, &lt;unit&gt;)</c> (and the
/// <c>- numToDsInterval(...)</c> form), where the amount may be a fractional seconds value, into
/// <c>DATEADD(SECOND, &lt;amount&gt;, &lt;date&gt;)</c>. The <c>SECOND</c> quantity is a bare keyword
/// rendered as-is. Left separate from <see cref="OraDateShiftByWholeSecondsNumToDsIntervalReplacer" />
/// because the fractional path keeps the original amount expression.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDateShiftByFractionalNumToDsIntervalReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext, OraDateShiftLocalContext>
{
	/// <summary>
	/// Supplied by composition through the importing constructor and used only to classify a
	/// resolved amount type as numeric.
	/// </summary>
	private readonly IOraSymbolTypeHelper symbolTypeHelper;

	[ImportingConstructor]
	public OraDateShiftByFractionalNumToDsIntervalReplacer(IOraSymbolTypeHelper symbolTypeHelper)
	{
		this.symbolTypeHelper = symbolTypeHelper;
	}

	/// <summary>
	/// Runs at postponed priority, after the whole-seconds replacer has had its normal-priority
	/// pass.
	/// </summary>
	public override PriorityLevel SCPriority => PriorityLevel.Low;

	protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context, out OraDateShiftLocalContext localCtx)
	{
		localCtx = new OraDateShiftLocalContext();
		if (!OraNumToDsIntervalShape.TryGetShiftSide(node, (intervalOperand, dateOperand) => IsDateShift(intervalOperand, dateOperand, context), out bool intervalOnRight)
		    || !OraNumToDsIntervalShape.TryRead(OraNumToDsIntervalShape.ShiftOperands(node, intervalOnRight).Interval, out SqlFunctionExpr intervalFunc, out SqlExpr amount, out string quantity))
			return false;

		// A subtraction is recorded as sign -1 on the interval call, because the amount expression
		// is kept as written and cannot be negated in place.
		int sign = node.Operator.Kind == Miberia.AnsiSql.AST.Operator.Minus ? -1 : 1;
		// The sign is stored as a decoration on the numToDsInterval call rather than in the local
		// context, so whatever later renders that call can read it.
		OraDecorations.SetDecorationDateShiftIntervalSign(intervalFunc, context.ItemInstance, sign);
		localCtx = new OraDateShiftLocalContext { IntervalOnRight = intervalOnRight };
		return true;
	}

	protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx, ref OraDateShiftLocalContext localCtx)
	{
		(SqlExpr date, SqlExpr interval) = OraNumToDsIntervalShape.ShiftOperands(node, localCtx.IntervalOnRight);
		// The amount is passed through unchanged, so a fractional value such as '0.1' or
		// addSec/1000 keeps its precision.
		return OraFunctionCallBuilder.Call("DATEADD", Sql.LiteralExpr("SECOND"), OraNumToDsIntervalShape.Unwrap(interval), date);
	}

	private bool IsDateShift(SqlExpr intervalOperand, SqlExpr dateOperand, OraToSnowContext context)
	{
		// The interval carries a fractional amount: a SECOND quantity (`'0.1'`, a numeric `0.1`, `addSec/1000`) or a DAY quantity
		// whose seconds are not whole (`0.0000115740740740741`). Whole `SECOND` is handled by the whole-seconds replacer.
		return IsFractionalShift(intervalOperand, context) && OraNumToDsIntervalShape.IsOracleDate(dateOperand, context);
	}

	private bool IsFractionalShift(SqlExpr expr, OraToSnowContext context)
	{
		if (!OraNumToDsIntervalShape.TryRead(expr, out SqlFunctionExpr _, out SqlExpr amount, out string quantity))
			return false;
		if (quantity != "SECOND" && quantity != "DAY")
			return false;

		// A SECOND amount is only claimed when it is NOT whole (the whole-seconds replacer handles whole SECOND). A DAY amount
		// converts to <seconds> that may be fractional (when NOT whole seconds).
		if (OraNumToDsIntervalShape.TryGetWholeSeconds(amount, quantity, out _, out _))
			return false;

		return CanHaveFraction(amount, context);
	}

	/// <summary>
	/// True when a non-whole amount can actually be fractional: a numeric literal that is not of the whole-number kind, an
	/// opaque/unresolved reference (dynamic; fail open), or a numeric value of a non-integer type - never a non-numeric
	/// value or a genuine integer column.
	/// </summary>
	private bool CanHaveFraction(SqlExpr amount, OraToSnowContext context)
	{
		// A numeric literal that reaches this point is fractional only when its literal kind is
		// not NUMBER.
		if (OraNumToDsIntervalShape.TryGetNumericLiteral(amount, out SqlLiteralExpr literal, out _))
			return literal.Literal.Kind != LiteralKind.NUMBER;

		SqlExpr inner = OraNumToDsIntervalShape.Unwrap(amount);
		// A single negation is looked through, so -x is judged by the type of x.
		if (inner is SqlNegate neg)
			inner = OraNumToDsIntervalShape.Unwrap(neg.Expr);
		// Any other expression, such as arithmetic or a function call, is not claimed.
		if (inner is not SqlExprName name)
			return false;
		// An unresolved name yields a null type and is claimed, so a dynamic reference fails open
		// to this conversion.
		SqlSymbolType symType = OraTypeSolver.Instance.GetType(name, key => context.SymbolResolver.GetSymbol(key), null, true);
		// Claim the conversion when the type is unresolved (dynamic) or a numeric type that is not an exact integer type.
		return symType is null || symbolTypeHelper.IsNumericType(symType) && !IntegerTypes.Contains(symType.Value);
	}

	/// <summary>Exact integer Oracle types: a value of one of these is a genuine whole amount (not fractional).</summary>
	private static readonly HashSet<SqlType> IntegerTypes = new HashSet<SqlType>
	{
		SqlType.Bigint,
		SqlType.Int,
		SqlType.Integer,
		SqlType.Smallint,
		SqlType.Tinyint,
		SqlType.Byteint,
		SqlType.RowId
	};
}
