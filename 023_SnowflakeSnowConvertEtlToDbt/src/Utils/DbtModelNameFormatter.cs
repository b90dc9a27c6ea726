using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.Utils
{

    /// <summary>
    /// Utility class for formatting DBT model names based on their kind which depends on the datasource kind (e.g flatfile vs the rest)
    /// </summary>
    /// <remarks>
    /// DBT model names are a bit convoluted as the staging,intermediate or preintermediate model kinds can
    /// have different formats depending on the data source kind. This utility class helps to abstract
    /// away those details and provide a single point of formatting for model names.
    /// Most model kinds have a specialized format for their name which is why this formatter uses the concrete
    /// DBTModels and their specific formatting methods to ensure consistency across the codebase.
    /// </remarks>
    public static class DbtModelNameFormatter
    {
        /// <summary>
        /// Formats the model name based of the model kind and the data source kind
        /// </summary>
        /// <param name="baseModelName"></param>
        /// <param name="modelKind"></param>
        /// <returns></returns>
        public static string FormatModelName(string baseModelName, ReferencedModelKind modelKind)
        {
            // Every kind not listed here, including kinds added later, falls through to the base
            // name unchanged, so a new kind with its own naming format has to be added to this
            // switch, or references to its models will not match the generated names.
            return modelKind switch
            {
                ReferencedModelKind.Staging => DbtStagingModel.FormatModelName(baseModelName),
                ReferencedModelKind.FlatFileStaging => DbtFlatFileStagingModel.FormatModelName(baseModelName),
                ReferencedModelKind.Intermediate => DbtIntermediateModel.FormatModelName(baseModelName),
                // Phantom Intermediates are based on the same model than regular intermediates
                ReferencedModelKind.PhantomIntermediate => DbtIntermediateModel.FormatModelName(baseModelName),
                _ => baseModelName,
            };
        }
    }
}
