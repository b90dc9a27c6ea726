using System.Collections.Generic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Attaches the loaded issue rows to the partitioned components (csv_raw copied
/// verbatim from the loaded issue CSV — no re-templating). The outcome carries the
/// stderr lines (warnOrphanIssues, warnNoMatchForIssue). Mutates each component's
/// issues in place; callers that published via <c>WithComponentIssues</c> re-publish
/// the mutated components.
/// </summary>
public interface ISsisIssueAttacher
{
    /// <summary>
    /// Mutates the issues of the given components in place, so a caller holding published copies
    /// has to re-publish them after this returns.
    /// </summary>
    Result<SsisIssueAttachmentResult> Attach(
        IReadOnlyDictionary<(string File, string Component), Models.Ssis.SsisComponent> components,
        IReadOnlyList<SsisIssueRow> issues);
}
