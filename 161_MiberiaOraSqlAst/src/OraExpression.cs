/*
 * Declares the children of two SQL AST nodes in slot order. The first is the share-of expression,
 * a primary expression made of a keyword, parentheses, a measure expression and a share clause.
 * The second is the within clause, which pairs a keyword with a choice of two forms. MemberOrder
 * fixes the order that slots, copying and serialization follow.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [CompoundNode("Miberia.Ora.Sql.AST.OraShareOfExpression")]
    [EmitFactoryMethod(NodeName = "ShareOfExpression")]
    public partial class OraShareOfExpression : SqlExpr
    {
        [MemberOrder(0)]
        public readonly OraKeyword Share_of;
        [MemberOrder(1)]
        public readonly SqlPunctuator Lpar;
        [MemberOrder(2)]
        public readonly SqlExpr CalMeasExpr;
        [MemberOrder(3)]
        public readonly OraShareClause ShareClause;
        [MemberOrder(4)]
        public readonly SqlPunctuator Rpar;

        protected override Precedence Precedence => Precedence.Primary;
    }

    [CompoundNode("Miberia.Ora.Sql.AST.OraWithInLevelParentAncestor")]
    [EmitFactoryMethod(NodeName = "WithInLevelParentAncestor")]
    public partial class OraWithInLevelParentAncestor : OraCompound
    {
        [MemberOrder(0)]
        public readonly SqlKeyword Within;
        [MemberOrder(1)]
        public readonly Choice<OraLevelParentKeyword, OraAncestorAtLevel> WithValue;
    }
}
