using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for SSIS Conditional Split (router) transformations to DBT format.
/// Concrete subclass of the abstract SsisRouterTranslatorBase.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisRouterTranslator : SsisRouterTranslatorBase
{
}
