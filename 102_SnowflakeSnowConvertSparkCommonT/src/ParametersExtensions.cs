namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.CodeProcessor;

/// <summary>
///     Extensions for Parameters
/// </summary>
public static class ParametersExtensions
{
    /// <summary>
    /// Returns the sqlflavor from the additional parameters.<br/>
    /// Special case -> Returns <see cref="string.Empty"/> if not specified.
    /// </summary>
    public static string GetSqlFlavor(this WorkerExecutionParameters execParams)
    {
        // A missing key gives an empty string, so callers can treat "not specified" as a normal
        // value.
        if(!execParams.AdditionalParameters.TryGetValue("SqlFlavor", out var sqlFlavor))
            return string.Empty;
        return sqlFlavor;
    }

    /// <summary>
    /// Returns a specific value from the additional parameters dictionary.
    /// </summary>
    /// <param name="executionParameters">Execution Parameters.</param>
    /// <param name="key">Key to get the value from.</param>
    public static string GetValueFromAdditionalParameters(
        this WorkerExecutionParameters executionParameters,
        string key
    )
    {
        // A missing key, or a null stored for it, gives the text "<key> not provided" and never
        // null, so the result can go straight into an error message.
        executionParameters.AdditionalParameters.TryGetValue(key, out var requestedValueFromAdditionalParameter);
        return requestedValueFromAdditionalParameter ?? $"{key} not provided"; //The message returned is for verbose exceptions in certain cases
    }
}
