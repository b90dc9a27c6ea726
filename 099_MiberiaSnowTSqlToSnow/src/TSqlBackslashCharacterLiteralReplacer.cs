using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Re-encodes T-SQL character-literal bodies that carry a backslash so the backslash stays
    /// literal in Snowflake. See <see cref="TSqlBackslashNLiteralReplacer"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBackslashCharacterLiteralReplacer : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, TSqlToSnowContext>
    {
        private readonly ISystemCatalogMapper systemCatalogMapper;

        /// <summary>
        /// Initializes the delegate's shared system-catalog mapper.
        /// </summary>
        [ImportingConstructor]
        public TSqlBackslashCharacterLiteralReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        /// <summary>
        /// Applies on plain character literals whose body carries a backslash, outside embedded
        /// statement contexts and unless the system-catalog mapping owns the spelling. The exact-type
        /// check keeps derived literal nodes out.
        /// </summary>
        protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
        {
            // Embedded statement contexts are left untouched, and a subclass of SqlLiteralExpr
            // never matches because the type must be exactly SqlLiteralExpr.
            if (context is IEmbeddedStatementContext || node.GetType() != typeof(SqlLiteralExpr))
            {
                return false;
            }
            // The offset 0 means the body starts at the literal's first character; plain literals
            // carry no prefix, unlike the N-string variant, which passes 1.
            string body = TSqlBackslashLiteralSpelling.BodyWithBackslash(node.Literal, 0, context);
            return body != null
                && !TSqlBackslashLiteralSpelling.IsSpellingOwned(node, body, context, systemCatalogMapper);
        }

        /// <summary>
        /// Builds the replacement literal from the encoded body and marks it as backslash-spelled.
        /// </summary>
        protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
        {
            string encoded = TSqlBackslashLiteralSpelling.EncodedBody(node.Literal, 0, ctx);
            // EncodedBody can still come back null after IsApplicable passed, so the node is
            // returned as is rather than being copied with a null body.
            if (encoded == null)
            {
                return node;
            }
            // Copy keeps the node itself and swaps only the literal, so its surroundings in the
            // tree stay attached to the replacement.
            SqlLiteralExpr replacement = node.Copy(EncodedLiteral(encoded, node.Literal.Kind), ctx);
            // The mark is tied to the item instance and records that this literal's backslash
            // spelling has already been handled.
            TSqlDecorations.MarkBackslashSpelled(replacement, ctx.ItemInstance);
            return replacement;
        }

        /// <summary>
        /// An encoded body holding an end of line becomes an N-string; any other body becomes a
        /// single-quoted literal of the original kind.
        /// </summary>
        private static SqlLiteral EncodedLiteral(string encoded, LiteralKind kind)
        {
            int _;
            // Only the search position counts here, and the out value is thrown away. An end of
            // line found anywhere in the body makes the result an N-string.
            if (SqlLanguageServices.Instance.EolFinder.Search(encoded, out _) >= 0)
            {
                return Sql.NlString(encoded);
            }
            // The encoded body carries no quotes of its own, so they are added here, and the
            // original literal kind is kept.
            return Sql.Literal("'" + encoded + "'", kind);
        }
    }
}
