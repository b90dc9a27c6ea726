using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Templates;

/// <summary>
/// Simple template engine for DBT generation using C# string methods.
/// </summary>
public class DbtTemplateEngine
{
    /// <summary>
    /// Doubled braces are format escapes and render as "{{ name(args) }}" wrapped between two empty
    /// string literals, giving for example ""{{ m(a=1) }}"".
    /// </summary>
    private const string MacroCallSingleLineTemplate = "\"\"{{{{ {0}({1}) }}}}\"\"";
    // Multi-line format for complex macro calls to improve readability of generated SQL
    private const string MacroCallMultiLineTemplate = "\"\"{{{{ {0}(\n{1}\n    ) }}}}\"\"";
    private const string MacroCallNoParamsTemplate = "\"\"{{{{ {0}() }}}}\"\"";

    /// <summary>
    /// Generates a safe macro call by wrapping it with empty string literals
    /// to prevent compilation errors when the macro returns an empty string.
    /// </summary>
    /// <param name="macroName">The name of the macro to call</param>
    /// <param name="parameters">Optional parameters for the macro</param>
    /// <param name="isMultiLine">If true, formats multiple parameters on separate lines for better readability</param>
    /// <returns>A safe macro call wrapped with empty character literals</returns>
    public string GenerateMacroCall(string macroName, Dictionary<string, object>? parameters, bool isMultiLine = true)
    {
        // The second argument is passed as the parameter name, so the exception's ParamName
        // carries that text.
        ArgumentException.ThrowIfNullOrEmpty(macroName, "Macro name cannot be null or empty");

        // Null and empty dictionaries both produce a call with empty parentheses.
        if (parameters == null || !parameters.Any())
        {
            return string.Format(MacroCallNoParamsTemplate, macroName);
        }

        if (isMultiLine)
        {
            // Format multiple parameters on separate lines for better readability
            // Indented 8 spaces to align with the content inside the macro delimiter
            var formattedParameters = string.Join(Environment.NewLine,
                parameters.Select(kvp => $"        {kvp.Key}={FormatMacroParameterValue(kvp.Value)},"));
            // Each line ends with a comma so only the last one is stripped; for example "a=1,\n
            // b='x'," becomes "a=1,\n b='x'".
            var cleanedParameters = formattedParameters.TrimEnd(',');

            return string.Format(MacroCallMultiLineTemplate, macroName, cleanedParameters);
        }

        // Single-line format for simple macro calls or when multi-line is disabled
        var singleLineParameters = string.Join(", ",
            parameters.Select(kvp => $"{kvp.Key}={FormatMacroParameterValue(kvp.Value)}"));

        return string.Format(MacroCallSingleLineTemplate, macroName, singleLineParameters);
    }


    /// <summary>
    /// Formats a parameter value for macro calls, applying appropriate quoting.
    /// </summary>
    private static string FormatMacroParameterValue(object? value)
    {
        if (value == null)
        {
            // Null maps to the Jinja literal none.
            return "none";
        }

        // Prefix checks are ordinal and case-sensitive, so "Ref(" is quoted as a string.
        var valueString = value.ToString()!;

        // Values that are dbt function calls or already quoted are used as-is.
        // These should NOT be artificially quoted as they are dbt built-ins or make references.
        if (valueString.StartsWith("ref(") || valueString.StartsWith("source(") || valueString.StartsWith("var(") ||
            valueString.StartsWith("'"))
        {
            return valueString;
        }

        // Handle boolean values
        if (bool.TryParse(valueString, out var boolValue))
        {
            // bool.ToString gives "True"/"False"; lowering yields Jinja's true/false.
            return boolValue.ToString().ToLowerInvariant();
        }

        // Handle numeric values using invariant culture for consistent formatting
        if (int.TryParse(valueString, NumberStyles.Integer, CultureInfo.InvariantCulture, out _) ||
            decimal.TryParse(valueString, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _))
        {
            // The number is emitted in its original text; for example "1,000" does not parse
            // without thousands separators and is quoted as a string.
            return valueString;
        }

        // Default: treat as string and add quotes
        // This ensures all string values are properly quoted for DBT macro parameters
        return $"'{valueString.Replace("\\", "\\\\").Replace("'", "\\'")}'";
    }

}
