/*
 * Rewrites a bare name written in double quotes, which BigQuery treats as a string, into a string
 * literal. The text between the quotes goes through the injected string-literal helper. The
 * helper's first result becomes the literal, and its other results decide which issue markers are
 * attached. It runs at low priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDoubleQuotedLiteralExprReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlLiteralExpr, BQToSnowContext>
{
    /// <summary>
    /// Imported with AllowDefault, so composition leaves it null when no export is available.
    /// </summary>
    private readonly IBQStringLiteralUtils BQStringLiteralUtils;

    [ImportingConstructor]
    public BQDoubleQuotedLiteralExprReplacer([Import(AllowDefault = true)] IBQStringLiteralUtils bqStringLiteralUtils)
    {
        BQStringLiteralUtils = bqStringLiteralUtils;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext context)
    {
        // Only the first character is checked; the closing quote is assumed to be the last
        // character.
        return node.Name.Text.StartsWith('"');
    }

    protected override SqlLiteralExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
    {
        // The range drops the first and last characters, so "abc" passes abc; slot 0 of the
        // returned array holds the escaped text.
        var escapedSequences = BQStringLiteralUtils.EscapeEspecialCharsSingleQuote(node.Name.Text[1..^1]);
        var result = Sql.LiteralExpr(Sql.NlString(escapedSequences[0]));
        AddEwis(ctx, result, escapedSequences);
        return result;
    }

    /// <summary>
    /// Slots 1 and 2, when non-empty, each add the replaced-character issue with that slot's text
    /// as its argument.
    /// </summary>
    private void AddEwis(BQToSnowContext ctx, SqlLiteralExpr result, string[] escapedSequences)
    {
        if (escapedSequences[1] != string.Empty)
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.BSBackSpaceCharacterhasBeenReplaced,
                args: new[] { escapedSequences[1] });
        if (escapedSequences[2] != string.Empty)
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.BSBackSpaceCharacterhasBeenReplaced,
                args: new[] { escapedSequences[2] });
        // A non-empty slot 3 adds the octal issue, which takes no arguments.
        if (escapedSequences[3] != string.Empty)
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OctalCharacterCanNotBeConverted);
    }
}
