/*
 * Turns a column's TITLE attribute into a Snowflake COMMENT clause that holds the title text.
 * Unicode string literals are pretty-printed with the current file locator. Other literals use
 * their raw text with the surrounding single quotes trimmed. An empty result gives a null
 * replacement instead of an empty comment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using Miberia.AnsiSql.AST;
using System.Linq;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTitleDataTypeAttributeReplacer : TdSingleReplaceAstDelegate<TdTitleDataTypeAttribute, SfCommentClause, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdTitleDataTypeAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;

    protected override SfCommentClause NewNode(TdTitleDataTypeAttribute node, T12ToSnowReplacerContext ctx)
    {
        SfCommentClause commentClause;
        var domainNode = SqlEmit.Instance;

        var commentText = string.Empty;
        if (node.QuotedString is SqlUnicodeCharacterStringLiteral)
        {
            var unicodeQuotedString = node.QuotedString as SqlUnicodeCharacterStringLiteral;
            // Single quotes in the printed literal are doubled and one quote is appended. For
            // example, printed text ab'c becomes ab''c'.
            commentText = CommonUtils.PrettyPrint(unicodeQuotedString, ctx.CurrentFileLocator).Replace("'","''") + "'";
        }
        else
            commentText = node.QuotedString.Literal.Text.Trim('\'');

        // The array holds a single element, and the join below skips empty entries, so the joined
        // text is either commentText or empty.
        string[] prettyCommentPrintParts =
        [
            commentText
        ];

        // Use the non-empty text as the comment
        var allPartsToPrettyPrint = string.Join(" ", prettyCommentPrintParts.Where(s => !string.IsNullOrEmpty(s)));
        // A title that trims to nothing, such as '', takes the else branch and yields null.
        if (!string.IsNullOrEmpty(allPartsToPrettyPrint))
            commentClause = SfEmit.Instance.CommentClause(domainNode.LiteralExpr(domainNode.Literal(allPartsToPrettyPrint)));
        else
            commentClause = null;

        return commentClause;
    }
}
