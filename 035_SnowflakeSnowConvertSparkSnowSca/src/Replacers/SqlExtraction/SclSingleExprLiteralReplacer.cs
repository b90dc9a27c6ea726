using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.SqlExtraction;

/// <summary>
/// Replacer that flags string literals containing an embedded SQL statement.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclSingleExprLiteralReplacer : SclReplacer<SclSingleExprLiteral, SclSingleExprLiteral>
{
    /// <summary>
    /// Double quotes are stripped before extraction so the literal's delimiters are not treated as
    /// part of the SQL text.
    /// </summary>
    private const string QuotationMarks = "\"";

    public override int Priority => 1;

    /// <summary>
    /// Determines if the replacer should transform the specified node.
    /// </summary>
    protected override bool ShouldTransform(SclSingleExprLiteral node, PySclReplacerContext context)
    =>
        !string.IsNullOrEmpty(
            SclReplacerUtils.ExtractSqlStatement(
                node.Value.Text
                    .Replace(QuotationMarks,string.Empty)));


    /// <summary>
    /// Collects a comment that references the extracted SQL snippet, leaving the node unchanged.<br/>
    /// </summary>
    protected override bool Transform(SclSingleExprLiteral node, PySclReplacerContext context,
        SclSingleExprLiteral originalNode, out SclSingleExprLiteral result)
    {
        // The key combines the node, file name and source locator, so identical SQL text in
        // different places yields separate entries.
        var comment = SclReplacerUtils.GetIndexSnippetNames(SclReplacerUtils.GetKey(node,
            context.CurrentFileName, context.CurrentItem.Source.GetLocatorToken()));
        context.CollectEwi(comment);
        // The node itself is returned unchanged; only an issue is recorded.
        result = node;
        return true;
    }
}
