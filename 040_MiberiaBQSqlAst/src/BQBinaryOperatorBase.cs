/*
 *
 * Code generated automatically.
 * Do not modify its contents.
 *
 */
namespace Miberia.BQ.Sql.Ast;

#pragma warning disable 109

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

[ExcludeFromCodeCoverage]
public abstract class BQBinaryOperatorBase
	: SqlExpr, IBQAst
{
	public readonly SqlExpr Left;
	public readonly BQOperator Operator;
	public readonly SqlExpr Right;

	static readonly Nil InitToken;

	static BQBinaryOperatorBase()
	{
		InitToken = BQLanguageServices.InitToken;
	}

	/// <summary>
	/// Stores members with no null checks; derived classes validate before they call this.
	/// </summary>
	protected BQBinaryOperatorBase(SqlExpr left, BQOperator @operator, SqlExpr right, int __filler) : base(0)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
		// Operator is set only in the member constructors, so error nodes leave all three members
		// null.
		Left = left;
		this.Operator = @operator;
		Right = right;
	}

	protected BQBinaryOperatorBase(ref LocationInfo locationInfo, SqlExpr left, BQOperator @operator, SqlExpr right) : base(ref locationInfo, false)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
		Left = left;
		this.Operator = @operator;
		Right = right;
	}

	/// <summary>
	/// Builds an error node with empty members.
	/// </summary>
	protected BQBinaryOperatorBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected BQBinaryOperatorBase(Sequence<PlainAtom> text) : base(text)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected BQBinaryOperatorBase(ref LocationInfo locationInfo) : base(
		ref locationInfo,
		true)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected BQBinaryOperatorBase(PlainAtom node) : base(node)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	public const string NodeName = "BinaryOperatorBase";

	/// <summary>
	/// Create a structural copy of BQBinaryOperatorBase replacing the existing nodes
	/// with the ones provided as arguments.
	/// </summary>
	public BQBinaryOperatorBase Copy(SqlExpr left = default,
		SqlExpr right = default,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		return CopyBinaryOperatorBase(
			left,
			right,
			trackerTokenSource);
	}
	/// <summary>
	/// Each concrete operator implements this so Copy returns its own node type.
	/// </summary>
	protected abstract BQBinaryOperatorBase CopyBinaryOperatorBase(
		SqlExpr left,
		SqlExpr right,
		ICopyTrackerTokenSource trackerTokenSource);

	public override LanguageServices Services => BQLanguageServices.Instance;
}
