/*
 * Rebuilds the escape clause of a LIKE expression through the pattern-matching helper when its
 * pattern needs it.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSLikeReplacer : SingleReplaceAstDelegate<SqlLikeExpression, SqlLikeExpression, RSToSnowContext>
    {
        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public RSLikeReplacer([Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
            => PatternMatchingHelper = patternMatchingHelper;

        /// <summary>
        /// A literal pattern qualifies only when its text contains two backslashes in a row,
        /// whether or not it has an escape clause. So 'a\\b' is rewritten and 'ab' is not. Any
        /// non-literal pattern qualifies only when no escape clause is given.
        /// </summary>
        protected override bool IsApplicable(SqlLikeExpression node, RSToSnowContext context)
            => node.Right is SqlLiteralExpr literal
                    ? literal.Literal.Text.Contains(@"\\")
                    : !node.EscapeSpecifier.HasValue;

        protected override SqlLikeExpression NewNode(SqlLikeExpression node, RSToSnowContext ctx)
            => node.Copy(
                null,
                null,
                null,
                PatternMatchingHelper.CreateEscapeClause(node.EscapeSpecifier.Value),
                ctx
            );
    }
}
