/*
 * Rewrites ILIKE as a LIKE expression. Both the value and the pattern pass through
 * RSAsciiCaseFolder, and the escape clause is rebuilt with the injected pattern-matching helper.
 * It applies only to ILIKE nodes with no Alias value, and only when
 * RSAsciiCaseFolder.KeepsEscapeMeaning accepts the escape specifier.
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
    public class RSILikeAsciiFoldReplacer : SingleReplaceAstDelegate<
        SqlILikeExpression, 
        SqlLikeExpression,
        RSToSnowContext>
    {
        /// <summary>
        /// This import is not marked AllowDefault, unlike the one in RSILikeReplacer, so
        /// composition needs an exported helper to create this replacer.
        /// </summary>
        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public RSILikeAsciiFoldReplacer(IPatternMatchingHelper patternMatchingHelper) 
        {
            PatternMatchingHelper = patternMatchingHelper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlILikeExpression node, RSToSnowContext context) 
            => !node.Alias.HasValue &&                                    // RS doesn't support ANY/ALL/SOME
                RSAsciiCaseFolder.KeepsEscapeMeaning(node.EscapeSpecifier.Value);

        protected override SqlLikeExpression NewNode(SqlILikeExpression node, RSToSnowContext ctx)
            => Sql.LikeExpression(
                    RSAsciiCaseFolder.FoldValue(node.Left),
                    RSAsciiCaseFolder.FoldPattern(node.Right),
                    not: node.Not.Value,
                    escapeSpecifier: PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value)
            );
    }
}
