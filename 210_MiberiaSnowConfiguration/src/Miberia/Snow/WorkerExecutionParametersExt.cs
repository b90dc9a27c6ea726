using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Snow;

/// <summary>
/// Most commonly used keys on <see cref="WorkerExecutionParameters.AdditionalParameters" />.
/// </summary>
public static class WorkerExecutionParametersExt
{
    /// <summary>
    /// Gets a boolean parameter from AdditionalParameters dictionary, with support for default values.
    /// </summary>
    /// <param name="workerExecutionParameters">The worker execution parameters containing AdditionalParameters.</param>
    /// <param name="key">The parameter key to retrieve.</param>
    /// <param name="defaultValue">Default value to return if parameter is not found or invalid (default: false).</param>
    /// <returns>The boolean parameter value, or defaultValue if not found or invalid.</returns>
    /// <remarks>
    /// Use this method for optional boolean flags that can be set via command-line or API calls.
    /// Internal flags should be documented with [OptionAttribute(..., Hidden = true)] in command options.
    ///
    /// For required parameters that must be explicitly set, use Enum or String type instead of Flag.
    /// For optional parameters without flags in command options, use GetAdditionalParameter directly.
    /// </remarks>
    public static bool GetAdditionalFlagParameter(this WorkerExecutionParameters workerExecutionParameters, string key, bool defaultValue = false)
    {
        // A missing key and an empty value both fall through to the default, so an empty string
        // never counts as false.
        if (workerExecutionParameters.AdditionalParameters.TryGetValue(key, out var strValue) && !string.IsNullOrEmpty(strValue))
        {
            // bool.TryParse ignores case and surrounding whitespace, so "true", " TRUE " and
            // "False" all parse; any other text, such as "1" or "yes", returns the default.
            if (bool.TryParse(strValue, out var boolValue))
            {
                return boolValue;
            }
        }
        return defaultValue;
    }

    /// <summary>
    /// Returns the stored value as is, including an empty string, and falls back to the default
    /// only when the key is absent or holds null.
    /// </summary>
    public static string GetAdditionalParameter(this WorkerExecutionParameters workerExecutionParameters, string key, string defaultValue = "")
    {
        workerExecutionParameters.AdditionalParameters.TryGetValue(key, out var strValue);
        return strValue ?? defaultValue;
    }

    /// <summary>
    /// Overwrites any value already stored under the key; later reads through these helpers see the
    /// new string.
    /// </summary>
    public static void SetAdditionalParameter(this WorkerExecutionParameters workerExecutionParameters, string key, string value)
    {
        workerExecutionParameters.AdditionalParameters[key] = value;
    }

    /// <summary>
    /// Checks if ArrangeOnly mode is enabled.
    /// </summary>
    public static bool IsArrangeOnlyMode(this WorkerExecutionParameters workerExecutionParameters)
    {
        // Unlike the flag helper, this needs the exact string "True": "true" or " True" read as
        // off, so writers of this key must store bool.ToString() output.
        return workerExecutionParameters.AdditionalParameters.TryGetValue("ArrangeOnly", out var strValue)
            && strValue == "True";
    }

    /// <summary>
    /// Checks if the EtlArrangeOnly flag is set.
    /// </summary>
    public static bool IsEtlArrangeOnlyMode(this WorkerExecutionParameters workerExecutionParameters)
    {
        return workerExecutionParameters.GetAdditionalFlagParameter("EtlArrangeOnly");
    }

    /// <summary>
    /// Checks if strict mode is enabled.
    /// </summary>
    public static bool IsStrictMode(this WorkerExecutionParameters workerExecutionParameters)
    {
        return workerExecutionParameters.GetAdditionalFlagParameter("Strict");
    }

    /// <summary>
    /// Gets the processed folder path from the arranged input path.
    /// </summary>
    public static string GetProcessedFolderPath(this WorkerExecutionParameters workerExecutionParameters)
    {
        // Plain string concatenation: an input of "C:\src\" gives "C:\src\_Processed", a folder
        // inside the input instead of beside it, and a null InputPath gives "_Processed".
        var processedContextPath = workerExecutionParameters.InputPath + "_Processed";
        return processedContextPath;
    }
}
