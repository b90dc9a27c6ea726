using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for one IR element type, chosen by TypeNameToApplyTo.
/// </summary>
public interface IEtlIrElementToDbtArtifactTranslator
{
    /// <summary>
    /// Translates a Transformation into an IDbtModel object
    /// </summary>
    /// <param name="transformation">The IR transformation to translate</param>
    /// <param name="ctx">The context including the original IR, and other relevant information</param>
    /// <returns>An array of IDbtModel objects. Most times it will return just one, but depending on the conversion process,
    /// it can also generate more than one single artifact.<</returns>
    ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx);
    
    /// <summary>
    /// The type of element that defines the IR to find the element that will be converted.
    /// </summary>
    public string TypeNameToApplyTo { get; }
}
