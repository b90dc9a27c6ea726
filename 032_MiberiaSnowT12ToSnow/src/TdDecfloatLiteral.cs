using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Helpers for mapping T12 FLOAT and bare <c>NUMBER</c> types and numeric
/// literals to Snowflake <c>DECFLOAT</c>.
/// </summary>
public static class TdDecfloatLiteral
{
	private static readonly SfEmit Sf = SfEmit.Instance;
	private static readonly SqlEmit Sql = SqlEmit.Instance;

	/// <summary>
	/// True when <paramref name="type"/> has no <c>SqlDataTypeSize</c>, or its
	/// precision is <c>TdPrecisionIntegerUndefined</c> and its scale is null.
	/// </summary>
	public static bool IsBareNumber(IType type)
	{
		// A type with no size information counts as bare, as if no precision had been written.
		if (type.GetSize() is not SqlDataTypeSize size)
			return true;

		// An undefined integer precision alone is not enough; any explicit scale makes the type
		// sized.
		return size.TypePrecision is TdPrecisionIntegerUndefined && size.TypeScale is null;
	}

	/// <summary>
	/// True when <paramref name="type"/> is <c>TD_NUMBER</c> with neither a
	/// precision nor a scale.
	/// </summary>
	public static bool IsBareNumber(SqlSymbolType type)
	{
		if (type.Value != SqlType.Number)
			return false;

		// Both checks must fail for a bare type: a size with only a precision or only a scale is
		// treated as sized.
		if (type.Size is not { HasPrecision: true } && type.Size is not { HasScale: true })
			return true;

		return false;
	}

	/// <summary>
	/// True when <paramref name="type"/> is <c>TD_FLOAT</c> or a bare
	/// <c>TD_NUMBER</c>.
	/// </summary>
	public static bool IsDecfloatImage(SqlSymbolType type) =>
		type.Value == SqlType.Float
		|| IsBareNumber(type);

	/// <summary>
	/// True when <paramref name="columnType"/> is <c>TD_FLOAT</c>, or bare
	/// <c>TD_NUMBER</c> with no precision and no scale. Always false when the
	/// current table has a column type converter.
	/// </summary>
	public static bool MapsToDecfloat(SqlDataType columnType, ToSnowContext context)
	{
		// A per-table column type converter takes precedence, so no column is remapped to DECFLOAT
		// while one is set.
		if (context.CurrentTableConversionResources?.ColumnTypeConverter is not null)
			return false;

		if (columnType.Value == SqlType.Float)
			return true;

		if (columnType.Value != SqlType.Number)
			return false;

		return IsBareNumber(columnType);
	}

	/// <summary>
	/// Try to extract the numeric text from a numeric literal or from a
	/// negated numeric literal such as <c>-3.0</c>.
	/// </summary>
	public static bool TryGetNumericText(SqlExpr expr, out string text)
	{
		// Only a negation applied directly to a literal is handled; a negated column or nested
		// expression falls through and returns false.
		if (expr is SqlNegate neg && neg.Expr is SqlLiteralExpr neglit)
		{
			if (TryGetNumericText(neglit, out var subText))
			{
				// A literal whose text already starts with a minus sign is negated by dropping that
				// sign, so the result is positive rather than becoming "--".
				if (subText.StartsWith('-'))
					text = subText.Substring(1);
				else
					text = "-" + subText;
				return true;
			}
		}

		if (expr is SqlLiteralExpr literal)
			return TryGetNumericText(literal, out text);

		text = string.Empty;
		return false;
	}

	/// <summary>
	/// Extract the numeric text of a literal that the type solver types as
	/// numeric.
	/// </summary>
	public static bool TryGetNumericText(SqlLiteralExpr literal, out string text)
	{
		text = string.Empty;

		// Literals the solver cannot type, or types as non-numeric, yield false with an empty
		// text.
		var type = Miberia.T12Data.SymbolTable.TdTypeSolver.Instance.GetType(literal);
		if (type is null || !Miberia.T12Data.SymbolTable.TdTypeSolver.Instance.IsNumericType(type.Value))
			return false;

		// The original spelling is kept so the DECFLOAT literal reproduces the source digits
		// exactly.
		var rawText = literal.GetLiteral(LiteralFormat.Raw);
		if (string.IsNullOrEmpty(rawText))
			return false;

		// A signed numeric literal carries its sign separately; prepend a minus sign.
		if (literal is SqlSignedNumericLiteral signed
			&& signed.Sign is { Value: SqlMinusOperator })
		{
			text = "-" + rawText;
			return true;
		}

		text = rawText;
		return true;
	}

	/// <summary>
	/// Build a Snowflake <c>DECFLOAT</c> literal from <paramref name="numericText"/>.
	/// </summary>
	public static SfDecfloatLiteral Create(string numericText) =>
		Sf.DecfloatLiteral(
			Sql.Literal(numericText));
}
