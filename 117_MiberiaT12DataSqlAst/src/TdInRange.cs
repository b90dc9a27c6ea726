/*
 * Syntax-tree node for a range test: an expression, optional IS and NOT keywords, IN, then a
 * parenthesized start TO end pair, with child fields declared in that written order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Sql.Ast;
[Annotations(typeof(TdLanguageServices), typeof(TdConstants))]
[ExhaustiveBuilder]
[Syntax("InRange", AstType = "InRange", Services = typeof(TdLanguageServices))]
public partial class TdInRange : SqlPredicate, IT12DataAst
{
    [Child]
    public readonly SqlExpr PreviousExpr;
    /// <summary>
    /// Is and Not are optional, so both, one or neither may appear.
    /// </summary>
    [Child]
    public readonly Option<SqlKeyword> Is;
    [Child]
    public readonly Option<SqlKeyword> Not;
    [Child("IN")]
    public readonly SqlKeyword In;
    [Child("(")]
    public readonly SqlPunctuator Lpar;
    [Child]
    public readonly SqlExpr RangeStart;
    [Child]
    public readonly SqlKeyword To;
    [Child]
    public readonly SqlExpr RangeEnd;
    [Child(")")]
    public readonly SqlPunctuator Rpar;
    /// <summary>
    /// Ranks the predicate with relational and type-testing operators.
    /// </summary>
    protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;
}
