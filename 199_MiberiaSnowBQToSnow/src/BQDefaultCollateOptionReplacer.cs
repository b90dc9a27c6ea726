using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;


namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replacer for default collate options in BigQuery to Snowflake transformation.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDefaultCollateOptionReplacer : SingleReplaceAstDelegate<BQDefaultCollate, SfSimpleDdlConfigurationElement, BQToSnowContext>
{
    /// <summary>
    /// Determines whether the specified node is applicable for transformation.
    /// </summary>
    /// <param name="node">The node to evaluate.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns><c>true</c> if the node is applicable; otherwise, <c>false</c>.</returns>
    protected override bool IsApplicable(BQDefaultCollate node, BQToSnowContext context)
    {
        // Only collations attached to an object that supports collation are rewritten; others stay
        // untouched.
        return context.Parent is ISqlObjectWithCollation;
    }

    /// <summary>
    /// Processes the node before visiting its children to skip transformation of child nodes.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The transformation context.</param>
    protected override void BeforeChildren(BQDefaultCollate node, BQToSnowContext ctx)
    {
        // we skip because the parent was already transformed
        ctx.Visitor.SkipChildren(false);
        // The base hook still runs after skipping, so shared pre-child handling is kept.
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Creates a new node representing the default collate option in Snowflake syntax.
    /// </summary>
    /// <param name="node">The original node to transform.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>A new <see cref="SfSimpleDdlConfigurationElement"/> representing the default collate option.</returns>
    protected override SfSimpleDdlConfigurationElement NewNode(BQDefaultCollate node, BQToSnowContext ctx)
    {
        // The first literal's quotes are stripped and colons become dashes, so 'und:ci' becomes
        // und-ci.
        var collationStr = node.Collate.Literal.First.Literal.Text.Trim('\'').Replace(':', '-');
        var ddlConfigElement = Sf.SimpleDdlConfigurationElement(
            Sf.DdlConfigurationKeyword(DdlConfigurationOption.DefaultDdlCollation), Sf.DdlLiteralConfigurationValue(
                (SqlLiteral)collationStr));

        // Marks the original node as transformed.
        ctx.OriginalNode.MarkTransformation(ctx);

        return ddlConfigElement;
    }
}
