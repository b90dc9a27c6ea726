namespace Miberia.Snow.Assessment.Interfaces;

using System.Collections.Generic;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

/// <summary>
/// Summary of the scope validation of the input files.
/// </summary>
public interface IScopeValidationSummary
{
    /// <summary>
    /// Validated files include both valid and invalid ones.
    /// </summary>
    int TotalValidatedFiles { get; }

    int TotalInvalidFiles { get; }

    /// <summary>
    /// The invalid-reason counters break down the invalid files by cause.
    /// </summary>
    int InvalidExtensions { get; }

    int InvalidEncodings { get; }

    int InvalidSystemObjects { get; }

    /// <summary>
    /// One row per file left out of the assessment.
    /// </summary>
    IEnumerable<UnassessedScopeFileRow> UnassessedScopeFiles { get; }
}
