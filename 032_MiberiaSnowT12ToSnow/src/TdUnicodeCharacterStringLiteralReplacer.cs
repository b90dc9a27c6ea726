/*
 * Exported for the "T12->SqlSnow" pipeline, this replacer rewrites Unicode string literals that
 * carry a UESCAPE clause into plain literal expressions. Literals without that clause are left
 * untouched. The injected helper computes the new text and then checks it; when the result still
 * holds unsupported characters, the new node gets a warning decoration.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnicodeCharacterStringLiteralReplacer : TdSingleReplaceAstDelegate<SqlUnicodeCharacterStringLiteral, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly ITdUnicodeTransformationHelper TdUnicodeTransformationHelper;

        /// <summary>
        /// AllowDefault lets composition succeed with a null helper when no implementation is
        /// exported.
        /// </summary>
        [ImportingConstructor]
        public TdUnicodeCharacterStringLiteralReplacer(
            [Import(AllowDefault = true)]
            ITdUnicodeTransformationHelper tdUnicodeTransformationHelper
        ) : base()
        {
            this.TdUnicodeTransformationHelper = tdUnicodeTransformationHelper;
        }

        protected override bool IsApplicable(SqlUnicodeCharacterStringLiteral node, T12ToSnowReplacerContext context)
        {
            return node.EscapeSpecifier.HasValue;
        }

        protected override SqlExpr NewNode(SqlUnicodeCharacterStringLiteral node, T12ToSnowReplacerContext ctx)
        {
            // Trimming single quotes leaves only the escape character from the UESCAPE literal.
            // The helper receives it together with the raw literal text.
            string unicodeIdentifier = node.EscapeSpecifier.Value.UescapeLiteral.Text.Trim('\'');
            string currentNodeString = node.Literal.Text;

            string newUnicodeStringLiteral = TdUnicodeTransformationHelper.GetNewUnicodeText(unicodeIdentifier, currentNodeString);
            SqlLiteralExpr newNode = Sql.LiteralExpr(newUnicodeStringLiteral);

            TryAddUnsupportedUnicodeWarning(newNode, ctx);

            return newNode;
        }

        /// <summary>
        /// The check runs on the rewritten text rather than the source literal, and a warning is
        /// added only when the helper reports unsupported characters.
        /// </summary>
        private void TryAddUnsupportedUnicodeWarning(SqlLiteralExpr newUnicodeStringLiteral, IReplacerEwiProcessorContext context)
        {
            if (TdUnicodeTransformationHelper.HasUnsupportedUnicode(newUnicodeStringLiteral.Literal.Text))
            {
                this.EwiProcessor.AddEwiDecoration(newUnicodeStringLiteral, context, IssueName.UNICODE_UESCAPE_UNSUPPORTED_CHAR);
            }
        }

    }
}
