/*
 * Keeps an ILIKE expression as ILIKE but rebuilds its escape clause through the pattern-matching
 * helper. It also attaches the LikeEscapeNotSupported issue to the resulting node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;


namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSILikeReplacer : SingleReplaceAstDelegate<SqlILikeExpression, SqlILikeExpression, RSToSnowContext>
    {
        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public RSILikeReplacer([Import(AllowDefault = true)]IPatternMatchingHelper patternMatchingHelper)
            => PatternMatchingHelper = patternMatchingHelper;

        protected override SqlILikeExpression NewNode(SqlILikeExpression node, RSToSnowContext ctx)
        {
            // The four null arguments fill the parts before the escape clause, and only the escape
            // clause gets a new value here.
            var replacement = node.Copy(
                null,
                null,
                null,
                null,
                PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value),
                ctx
            );

            // The issue is attached to the replacement rather than to the original node, so it
            // travels with the converted output.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.LikeEscapeNotSupported);

            return replacement;
        }
    }
}
