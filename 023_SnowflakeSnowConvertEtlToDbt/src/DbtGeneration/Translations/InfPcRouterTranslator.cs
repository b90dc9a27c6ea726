using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Enhanced Router transformation translator
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcRouterTranslator : InfPcRouterTranslatorBase, IReusableMacroPolicy
{
    /// <summary>
    /// A Router is never emitted as a standalone reusable dbt model.
    /// </summary>
    public bool ShouldGenerateReusableMacro(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker)
    {
        // The Router ignores the transformation, context and tracker, so every instance is inlined
        // into the model that uses it.
        return false;
    }

    /// <summary>
    /// Duplicated reusable logic is always reported for a Router.
    /// </summary>
    public bool ShouldReportReusableDuplication(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker)
    {
        // Because no reusable model is ever generated for a Router, each shared instance is
        // duplicated logic and is always reported.
        return true;
    }
}
