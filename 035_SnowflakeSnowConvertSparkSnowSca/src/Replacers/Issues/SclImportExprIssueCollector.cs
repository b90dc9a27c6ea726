using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

/// <summary>
/// Replacer that collects issues within an SclImportExpr.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclImportExprIssueCollector : SclIssueReplacer<SclImportExpr>
{
    // Replacers like 'SclTopStatImportHandler' are used to generate comments based on EWIs.
    // To make sure the collector executes after others, we use a higher value.
    public override int Priority => 20;

    /// <summary>
    /// These two codes mean the package is fully supported or fixable by replacers, so they alone
    /// do not trigger this collector.
    /// </summary>
    private readonly string[] EwiCodesToExclude = new[] { "SPRKSCL1112", "SPRKSCL1142" };
    //SPRKSCL1112 is the EWI for package replacement. This means that all the package is supported
    //SPRKSCL1142 is the EWI for partial support. This means that at least one of the elements inside the package is supported. The replacer logic can fix this issue

    protected override bool ShouldTransform(SclImportExpr node, PySclReplacerContext context)
    {
        // Transforms only if at least one import item carries an issue code outside the excluded
        // list.
        var importStatusItems = SclIssueReplacerUtils.GetImportStatusItems(node, context);

        return importStatusItems
            .Any(x => !string.IsNullOrEmpty(x.EWICode) && !EwiCodesToExclude.Contains(x.EWICode));
    }

    protected override bool Transform(SclImportExpr node, PySclReplacerContext context, SclImportExpr originalNode,
        out SclImportExpr result)
    {
        result = node;

        // Once triggered, every item with a code is reported, including excluded codes.
        var importStatusItems = SclIssueReplacerUtils.GetImportStatusItems(node, context)
            .Where(x => !string.IsNullOrEmpty(x.EWICode))
            .ToList();

        foreach (var conversionStatusItem in importStatusItems)
        {
            // One issue is collected per import item, so an import with three flagged items yields
            // three issues.
            var comment = SclIssueReplacerUtils.GetIssueMessage(result, conversionStatusItem, context, context.ProjectId);
            context.CollectEwi(comment);
        }

        return true;
    }
}
