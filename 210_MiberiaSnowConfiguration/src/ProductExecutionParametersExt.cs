/*
 * Extension methods that read and write string entries in the AdditionalParameters dictionary,
 * falling back to a caller-supplied default when a key is absent.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Snow.Configuration
{
    public static class ProductExecutionParametersExt
    {
        public static string GetAdditionalParameter(this ProductExecutionParameters productExecutionParameters, string key, string defaultValue = "")
        {
            // When the key is missing, TryGetValue leaves value null, so the default is returned
            // instead.
            productExecutionParameters.AdditionalParameters.TryGetValue(key, out string? value);
            return value ?? defaultValue;
        }

        public static bool GetAdditionalFlagParameter(this ProductExecutionParameters productExecutionParameters, string key, bool defaultValue)
        {
            var existsValue = productExecutionParameters.AdditionalParameters.TryGetValue(key, out string value);
            // Only text that bool.TryParse accepts counts: "True" or "false" in any case works,
            // while "1" or "yes" falls back to defaultValue.
            if(existsValue && !string.IsNullOrEmpty(value) && bool.TryParse(value, out bool b))
            {
                return b;
            }
            return defaultValue;
        }

        public static void SetAdditionalParameter(this ProductExecutionParameters productExecutionParameters, string key, string value)
        {
            // The indexer adds a new key or overwrites an existing value rather than throwing on
            // duplicates.
            productExecutionParameters.AdditionalParameters[key] = value;
        }
    }
}
