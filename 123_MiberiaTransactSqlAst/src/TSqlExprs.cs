/*
 * Declares the abstract T-SQL binary expression nodes. TSqlBinaryOperation holds a Left operand,
 * an Operator and a Right operand, and TSqlCalculationOperation narrows it without adding fields.
 * Copying goes through a public non-virtual Copy that forwards to an abstract hook, and the
 * subclass hides Copy with a version that returns its own type. Constructors that take operands
 * fill all three fields, while the location-only, isError, text and atom constructors leave them
 * null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

#nullable enable annotations

public abstract class TSqlBinaryOperation : SqlExpr, ITSqlAst
{
	public readonly SqlExpr Left;
	public readonly TSqlOperator Operator;
	public readonly SqlExpr Right;
	/// <summary>
	/// The static constructor fills this from TSqlLanguageServices.InitToken, so that class is
	/// initialized before the first node of this type. Each constructor reads the value and
	/// discards it.
	/// </summary>
	private static readonly Zenletia.Common.Nil InitToken;
	public const string NodeName = "BinaryOperation";
	
	[ExcludeFromCodeCoverage]
	protected abstract TSqlBinaryOperation? CopyBinaryOperation(SqlExpr? left, SqlExpr? right, ICopyTrackerTokenSource? trackerTokenSource);

	/// <summary>
	/// Passes all three arguments to CopyBinaryOperation unchanged. The null defaults let a caller
	/// supply only some parts, and the override decides what a null argument means.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TSqlBinaryOperation? Copy(SqlExpr? left = null, SqlExpr? right = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		=> CopyBinaryOperation(left, right, trackerTokenSource);

	/// <summary>
	/// The int parameter only separates this overload from the others, and the base constructor is
	/// called with 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(SqlExpr left, TSqlOperator @operator, SqlExpr right, int __filler)
		: base(0)
	{
		_ = InitToken;
		Left = left;
		this.Operator = @operator;
		Right = right;
	}

	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlExpr right)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		Left = left;
		this.Operator = @operator;
		Right = right;
	}

	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Builds an error node: isError is forwarded as true, and Left, Operator and Right stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TSqlBinaryOperation(PlainAtom node)
		: base(node)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TSqlLanguageServices.Instance;

	static TSqlBinaryOperation()
	{
		InitToken = TSqlLanguageServices.InitToken;
	}
}

public abstract class TSqlCalculationOperation : TSqlBinaryOperation
{
	public const string NodeName = "CalculationOperation";
	
	[ExcludeFromCodeCoverage]
	protected abstract TSqlCalculationOperation? CopyCalculationOperation(SqlExpr? left, SqlExpr? right, ICopyTrackerTokenSource? trackerTokenSource);

	/// <summary>
	/// Hides the base Copy with the same parameters but a narrower return type. A call made through
	/// a TSqlBinaryOperation reference still reaches CopyBinaryOperation, not
	/// CopyCalculationOperation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new TSqlCalculationOperation? Copy(SqlExpr? left = null, SqlExpr? right = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		=> CopyCalculationOperation(left, right, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(SqlExpr left, TSqlOperator @operator, SqlExpr right, int __filler)
		: base(left, @operator, right, 0) { }

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlExpr right)
		: base(ref locationInfo, left, @operator, right) { }

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(Sequence<PlainAtom> text)
		: base(text) { }

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected TSqlCalculationOperation(PlainAtom node)
		: base(node) { }
}
