/*
 * Converts a PostgreSQL-style LIKE predicate using the ILIKE or NOT ILIKE operator into a LIKE
 * expression over a folded value and a folded pattern, with the escape clause rebuilt by the
 * helper. Negation is taken from the operator kind rather than from a separate NOT. The replacer
 * runs at high priority.
 */
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSILikeOperatorAsciiFoldReplacer : SingleReplaceAstDelegate<PgLikePredicate, SqlLikeExpression, RSToSnowContext>
    {
        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public RSILikeOperatorAsciiFoldReplacer(IPatternMatchingHelper patternMatchingHelper)
            => PatternMatchingHelper = patternMatchingHelper;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(PgLikePredicate node, RSToSnowContext context) 
            => !node.Not.HasValue &&  
                (node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.IlikeOp || node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotIlikeOp) &&     // Case insensitive only
                RSAsciiCaseFolder.KeepsEscapeMeaning(node.EscapeSpecifier.Value);

        protected override SqlLikeExpression NewNode(PgLikePredicate node, RSToSnowContext ctx)
            => Sql.LikeExpression(
                    RSAsciiCaseFolder.FoldValue(node.LeftExpr),
                    RSAsciiCaseFolder.FoldPattern(node.RightExpr),
                    not: CreateNotKeyword(node),
                    escapeSpecifier: PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value)
            );

        /// <summary>
        /// NotIlikeOp yields a NOT keyword and IlikeOp yields null, so a NOT ILIKE predicate
        /// becomes NOT LIKE and an ILIKE predicate becomes an unnegated LIKE.
        /// </summary>
        private static SqlNotKeyword? CreateNotKeyword(PgLikePredicate node)
            => node.LikeOperator.Kind == Miberia.Pg.Sql.Ast.Operator.NotIlikeOp ? Sql.NotKeyword() : null;

    }
}
