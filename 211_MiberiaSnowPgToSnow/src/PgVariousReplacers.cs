/*
 * Converts Pg LIKE predicates into Snow pattern expressions, split by operator kind. ILIKE and NOT
 * ILIKE become ILIKE expressions, while LIKE and NOT LIKE become LIKE expressions. Both replacers
 * keep the left and right operands, turn the NOT variant into a NOT keyword and build the escape
 * clause through an injected pattern-matching helper. Their operator sets do not overlap, so at
 * most one of them claims a given predicate, and a predicate with any other operator kind is
 * matched by neither.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgILikeReplacer : SingleReplaceAstDelegate<PgLikePredicate, SqlILikeExpression, PgToSnowContext>
{
    private readonly IPatternMatchingHelper PatternMatchingHelper;

    [ImportingConstructor]
    public PgILikeReplacer([Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
    {
        PatternMatchingHelper = patternMatchingHelper;
    }

    protected override bool IsApplicable(PgLikePredicate node, PgToSnowContext context) =>
         node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.IlikeOp
         || node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotIlikeOp;

    protected override SqlILikeExpression NewNode(PgLikePredicate node, PgToSnowContext ctx)
    {
        // A null keyword yields the positive form; only NotIlikeOp produces NOT ILIKE.
        var notKeyWord = node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotIlikeOp ? Sql.NotKeyword() : null;

        // The escape specifier's value is handed to the helper, which decides what escape clause
        // the new expression gets.
        return Sql.ILikeExpression(node.LeftExpr, node.RightExpr, notKeyWord, escapeSpecifier: PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value));
    }
}

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgLikeReplacer : SingleReplaceAstDelegate<PgLikePredicate, SqlLikeExpression, PgToSnowContext>
{
    private readonly IPatternMatchingHelper PatternMatchingHelper;

    [ImportingConstructor]
    public PgLikeReplacer([Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
    {
        PatternMatchingHelper = patternMatchingHelper;
    }

    protected override bool IsApplicable(PgLikePredicate node, PgToSnowContext context) =>
   node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.LikeOp
    || node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotLikeOp;

    protected override SqlLikeExpression NewNode(PgLikePredicate node, PgToSnowContext ctx)
    {
        // PostgreSQL LIKE works like SF LIKE with regard to case sensitivity.
        var notKeyWord = node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotLikeOp ? Sql.NotKeyword() : null;

        return Sql.LikeExpression(node.LeftExpr, node.RightExpr, notKeyWord, PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value));
    }
}
