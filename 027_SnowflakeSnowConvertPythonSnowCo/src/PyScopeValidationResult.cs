using System.Collections.Immutable;
using System.Text.Json;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.PythonSnow.Common;

/// <summary>
/// Scope validation result implementation for Python code processing
/// </summary>
public class PyScopeValidationResult : IScopeValidationResult
{
    /// <summary>
    /// Gets whether all validations have passed
    /// </summary>
    public bool AllValidationsPassed => true;

    /// <summary>
    /// Gets the JSON representation of the validation results
    /// </summary>
    /// <returns>JSON string with validation results</returns>
    public string GetScopeValidationResultsAsJson()
    {
        // This result is fixed: validation always reports passed, and the results are an empty
        // JSON object.
        return "{}";
    }
}
