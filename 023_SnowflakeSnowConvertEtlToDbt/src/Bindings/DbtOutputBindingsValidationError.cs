using System;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

/// <summary>
/// Captures everything that needs to surface when the user's dbt-output-bindings.json
/// failed strict validation. The placeholder-fill path uses this object to emit a
/// structured YAML comment header at the top of every affected placeholder file
/// (so the warning is co-located with the unfixed code in the migrated project).
/// </summary>
/// <param name="FilePath">Full path of the offending bindings file.</param>
/// <param name="Message">Validation error message - exception text, JSON parse offset, etc.</param>
public sealed record DbtOutputBindingsValidationError(string FilePath, string Message)
{
    /// <summary>
    /// Yaml-comment header to prepend to every placeholder file when validation failed.
    /// Hand-editable so a downstream operator can read it directly in the migrated project.
    /// </summary>
    public string ToYamlCommentHeader()
    {
        var divider = new string('=', 78);

        // Newlines inside the message are re-prefixed so that every line stays a YAML comment. The
        // two trailing empty entries end the header with a blank line before the placeholder
        // content.
        return string.Join("\n", new[]
        {
            "# " + divider,
            "# WARNING: dbt-output-bindings.json was found at " + FilePath,
            "#          but failed strict validation:",
            "#",
            "#   " + Message.Replace("\n", "\n#   "),
            "#",
            "# The placeholders below were NOT replaced. Fix the bindings file and re-run the conversion.",
            "# See SSC-EWI-0127 in the ETL Issues report for the structured record.",
            "# " + divider,
            string.Empty,
            string.Empty,
        });
    }
}
