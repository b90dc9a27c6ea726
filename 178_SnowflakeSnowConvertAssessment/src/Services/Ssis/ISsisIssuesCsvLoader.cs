using System.Collections.Generic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Parsing, validation, templating and deduping for the SSIS issues CSV. Output drives
/// the bundled assessment R3 matcher (per-element UA run; bundled fallback
/// when no UA reports exist). Not to be confused with the .dtsx-internal 3.0 scanner
/// (<see cref="ISsisDtsxScanner"/>), which owns
/// SSIS_IS_KW_SIGNAL_ISSUE/ISSUE_CODES/is_skip_listed assignment.
/// </summary>
public interface ISsisIssuesCsvLoader
{
    /// <summary>
    /// Loads, validates and dedupes the issues CSV. Dedupe key mirrors the
    /// Dedupe order-stability contract (code ‖ path ‖ start_line ‖ start_column ‖ end_line ‖ end_column ‖ context
    /// ‖ position), keeping the first occurrence. Issues are pre-templated here;
    /// a templating input failure surfaces as failure.
    /// </summary>
    Result<IReadOnlyList<SsisIssueRow>> Load(string issuesCsvPath);
}
