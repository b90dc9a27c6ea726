using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// T-SQL-only N-string backslash handling, layered over <see cref="SqlNLiteralReplacer"/>:
    /// N'...' bodies that carry a backslash are re-encoded (<see cref="TSqlBackslashLiteralSpelling"/>);
    /// all other N-strings get the inherited handling. Skipped when the system-catalog mapping owns
    /// the literal. See <see cref="TSqlBackslashCharacterLiteralReplacer"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBackslashNLiteralReplacer : SqlNLiteralReplacer
    {
        /// <summary>
        /// This is the width of the N in N'...'. The calls below pass 1 directly instead of this
        /// constant.
        /// </summary>
        private const int NationalPrefixLength = 1;

        private readonly ISystemCatalogMapper systemCatalogMapper;

        /// <summary>
        /// Initializes the delegate's shared system-catalog mapper.
        /// </summary>
        [ImportingConstructor]
        public TSqlBackslashNLiteralReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        /// <summary>
        /// Load-time replacement priority.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.LOAD;

        /// <summary>
        /// Applies on T-SQL N'...' bodies that carry a backslash, outside embedded statement contexts
        /// and unless the system-catalog mapping owns the spelling.
        /// </summary>
        protected override bool IsApplicable(SqlNLiteralExpr node, ToSnowContext context)
        {
            // The context must be the T-SQL one, because the parent class also sees other
            // dialects. Embedded statement contexts are excluded as in the character-literal
            // replacer.
            if (context is TSqlToSnowContext tsqlContext
                && context is not IEmbeddedStatementContext
                && TSqlBackslashLiteralSpelling.BodyWithBackslash(node.LiteralValue, 1, context) is { } body)
            {
                // If the system-catalog mapper owns this spelling, the literal is not rewritten
                // here and the inherited replacer does not act on it either.
                return !TSqlBackslashLiteralSpelling.IsSpellingOwned(node, body, context, systemCatalogMapper);
            }
            return false;
        }

        /// <summary>
        /// Re-encodes the body as an N-string marked as backslash-spelled; without an encoded body
        /// defers to the inherited national-literal handling.
        /// </summary>
        protected override SqlLiteralExpr NewNode(SqlNLiteralExpr node, ToSnowContext ctx)
        {
            // If encoding gives no body, the base class handles the node as an ordinary national
            // literal, so it is never dropped.
            if (TSqlBackslashLiteralSpelling.EncodedBody(node.LiteralValue, 1, ctx) is { } encoded)
            {
                // The replacement is always an N-string, whether or not the body contains an end
                // of line. The character-literal replacer decides this case by case.
                SqlLiteralExpr encodedReplacement = Sql.LiteralExpr(Sql.NlString(encoded));
                TSqlDecorations.MarkBackslashSpelled(encodedReplacement, ctx.ItemInstance);
                return encodedReplacement;
            }
            return base.NewNode(node, ctx);
        }
    }
}
