/*
 * Rewrites a Unicode-escaped string concatenation into a concatenation of plain literals, and
 * flags the result when any piece contains characters the helper reports as unsupported. NewNode
 * takes the escape character from the UESCAPE clause and converts each value's text through the
 * helper. It also combines the unsupported flags across all pieces. It then passes the literals
 * and the combined flag to GetNewUnicodeLiteralConcatenation, which joins them and adds the issue
 * marker.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnicodeConcatenationReplacer : TdSingleReplaceAstDelegate<TdUnicodeConcatenation, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly ITdUnicodeTransformationHelper TdUnicodeTransformationHelper;
        public override PriorityLevel SCPriority => PriorityLevel.HIGH;

        [ImportingConstructor]
        public TdUnicodeConcatenationReplacer([Import(AllowDefault = true)] ITdUnicodeTransformationHelper tdUnicodeTransformationHelper)
        {
            TdUnicodeTransformationHelper = tdUnicodeTransformationHelper;
        }

        protected override SqlExpr NewNode(TdUnicodeConcatenation node, T12ToSnowReplacerContext ctx)
        {
            // Trim removes every leading and trailing single quote, so a clause literal of '#'
            // yields the bare escape character #.
            string escapeText = node.EscapeSpecifier.UescapeLiteral!.Text.Trim('\'');
            bool concatenationHasUnsupportedUnicode = false;
            List<SqlExpr> newLiterals = new List<SqlExpr>();
            foreach (var expr in node.Values)
            {
                // Each value must be a literal expression; any other kind makes this cast throw
                // InvalidCastException.
                string concatenatedText = ((SqlLiteralExpr)expr).Literal.Text;
                string newUnicodeLiteral = TdUnicodeTransformationHelper.GetNewUnicodeText(escapeText, concatenatedText);
                // One unsupported piece flags the whole concatenation; once the flag is true, the
                // short-circuit skips further helper checks.
                concatenationHasUnsupportedUnicode = concatenationHasUnsupportedUnicode || TdUnicodeTransformationHelper.HasUnsupportedUnicode(newUnicodeLiteral);
                newLiterals.Add(Sql.LiteralExpr(newUnicodeLiteral));
            }
            return GetNewUnicodeLiteralConcatenation(newLiterals, ctx, concatenationHasUnsupportedUnicode);
        }

        private SqlExpr GetNewUnicodeLiteralConcatenation(List<SqlExpr> newUnicodeLiterals, IReplacerEwiProcessorContext context, bool concatenationHasUnsupportedUnicode)
        {
            SqlExpr newNode = TdToSnowTransformationUtilities.TransformListToConcatenationExpr(newUnicodeLiterals);
            if (concatenationHasUnsupportedUnicode)
                EwiProcessor.AddEwiDecoration(newNode, context, IssueName.UNICODE_UESCAPE_UNSUPPORTED_CHAR);
            return newNode;
        }
    }
}
