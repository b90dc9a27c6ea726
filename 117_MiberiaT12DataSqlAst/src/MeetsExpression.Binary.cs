/*
 * Defines the syntax node for a MEETS comparison between two SQL expressions, keeping the optional
 * NOT and the operator token as separate members. The internal constructors first check that Left,
 * Meets and Right are non-null, then chain to protected constructors that assign the four fields.
 * The remaining constructors build error nodes or text-based nodes that hold no members.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using Precedence = Miberia.AnsiSql.AST.Precedence;

namespace Miberia.T12Data.Sql.Ast;

[Category("Operator", true, false)]
[GrammarElement("MEETS", true, false)]
public partial class TdMeetsExpression : SqlExpr, IT12DataAst
{
    ///<summary>
    ///*Required/default*     Type: SqlExpr
    ///</summary>
    public readonly SqlExpr Left;

    ///<summary>
    ///optional              Type: SqlNotKeywordBase
    ///</summary>
    public readonly Option<SqlNotKeywordBase> Not;

    ///<summary>
    ///*Required/default*     Type: TdOperator
    ///</summary>
    public readonly TdOperator Meets;

    ///<summary>
    ///*Required/default*     Type: SqlExpr
    ///</summary>
    public readonly SqlExpr Right;

    /// <summary>
    /// Places this operator at relational and type-testing precedence.
    /// </summary>
    protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes left
    /// through; for example, a null Meets throws before any field is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdMeetsExpression(SqlExpr left, Option<SqlNotKeywordBase> not, TdOperator meets, SqlExpr right)
      : this(MemberValidation(left, meets, right) ? left : null, not, meets, right, 0)
    { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr left, TdOperator meets, SqlExpr right)
    {
        // Picks the first null member in the order Left, Meets, Right. Not is an Option and is
        // never checked.
        var mustNotBeNullMember =
            left == null ? "Left"
            : meets == null ? "Meets"
            : right == null ? "Right"
            : null;
        if (mustNotBeNullMember != null)
        {
            throw new ArgumentNullException(mustNotBeNullMember, $"{nameof(TdMeetsExpression)} must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// The unused int only separates this overload from the validating one. It assigns the members
    /// with no null check, and the serializer's CreateObject relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdMeetsExpression(SqlExpr left, Option<SqlNotKeywordBase> not, TdOperator meets, SqlExpr right, int __filler)
      : base(0)
    {
        // Reading the static InitToken field makes the class's static initializer run before the
        // node's fields are set.
        _ = InitToken;
        this.Left = left;
        this.Not = not;
        this.Meets = meets;
        this.Right = right;
    }
    /// <summary>
    /// Applies the same validation as the first constructor but also keeps the source location
    /// passed by ref.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdMeetsExpression(SqlExpr left, Option<SqlNotKeywordBase> not, TdOperator meets, SqlExpr right, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(left, meets, right) ? left : null, not, meets, right)
    { }
    [ExcludeFromCodeCoverage]
    protected TdMeetsExpression(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> not, TdOperator meets, SqlExpr right)
      : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Left = left;
        this.Not = not;
        this.Meets = meets;
        this.Right = right;
    }
    /// <summary>
    /// Builds a member-less node whose error state is chosen by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdMeetsExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    /// <summary>
    /// Wraps raw text instead of member nodes and is used by the factory for text-based error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdMeetsExpression(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
    /// <summary>
    /// Always marks the node as an error and leaves every member unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdMeetsExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }

    /// <summary>
    /// Wraps a single atom instead of member nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdMeetsExpression(PlainAtom node) : base(node) { _ = InitToken; }
}
