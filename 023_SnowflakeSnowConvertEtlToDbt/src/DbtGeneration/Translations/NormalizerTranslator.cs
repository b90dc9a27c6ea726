/*
 * Turns a normalizer transformation into one intermediate dbt query. A CTE over its input feeds
 * the WITH body, and the restart and reset flags are then attached to that body as issues. The
 * query is named with the context's model name for the transformation.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for normalizer transformations to Snowflake SQL.
/// Builds a WITH query over the transformation input and reports
/// unsupported restart and reset options.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class NormalizerTranslator : InfPcNormalizerTranslatorBase
{
    protected override ITranslationResult[] Translate(NormalizerTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var cte = CreateCteFromInput(transformation, ctx, null);
        var withCte = BuildNormalizerWithBody(transformation, cte);
        // AddIssueToElement returns the annotated element, so withCte must be reassigned or the
        // issues are lost.
        withCte = ReportFdms(transformation, ctx, withCte);

        var queryName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata();
        return [new IntermediateQueryForDbt(withCte, queryName, transformation, metadata)];
    }

    private static SqlWithCte ReportFdms(NormalizerTransformation transformation, IEtlIrToDbtContext ctx, SqlWithCte withCte)
    {
        // The two flags are checked separately, so a transformation with both set carries two
        // issues.
        if (transformation.IsRestart)
        {
            withCte = ctx.AddIssueToElement(withCte, Miberia.Snow.Issues.IssueName.RestartNotSupported);
        }

        if (transformation.IsReset)
        {
            withCte = ctx.AddIssueToElement(withCte, Miberia.Snow.Issues.IssueName.ResetNotSupported);
        }

        return withCte;
    }
}
