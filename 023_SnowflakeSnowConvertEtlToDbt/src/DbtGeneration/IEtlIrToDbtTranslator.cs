using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Translates one IR transformation; a single input may give several results.
/// </summary>
public interface IEtlIrToDbtTranslator
{
    /// <summary>
    /// Translates a Transformation into an IDbtModel object
    /// </summary>
    /// <param name="transformation">The IR transformation to translate</param>
    /// <param name="ctx">The context including the original IR, and other relevant information</param>
    /// <returns>An array of IDbtModel objects. Most times it will return just one, but depending on the conversion process,
    /// it can also generate more than one single artifact.<</returns>
    ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx);
}
