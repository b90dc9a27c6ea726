using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Result of validating an ETL analysis response.
/// </summary>
public sealed record EtlAnalysisValidationResult(
    bool IsValid,
    IReadOnlyList<string> Errors,
    IReadOnlyList<string> Warnings)
{
    /// <summary>Creates a successful (isValid == true) result.</summary>
    public static EtlAnalysisValidationResult Valid(IReadOnlyList<string>? warnings = null) =>
        new(true, Array.Empty<string>(), warnings ?? Array.Empty<string>());

    /// <summary>Creates a failed (isValid == false) result with the given errors.</summary>
    public static EtlAnalysisValidationResult Invalid(
        IReadOnlyList<string> errors,
        IReadOnlyList<string>? warnings = null) =>
        new(false, errors, warnings ?? Array.Empty<string>());
}
