using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Outcome of attaching issues to the components of a package.
/// </summary>
/// <param name="ComponentsWithIssues">
/// Components associated with at least one matched issue, keyed by
/// (domain, code).
/// </param>
/// <param name="Matched">
/// Number of issues that were matched to a component.
/// </param>
/// <param name="Unmatched">
/// Number of issues that could not be matched to a component.
/// </param>
public sealed record SsisIssueAttachmentResult(
    IReadOnlyDictionary<(string domain, string code), SsisComponent> ComponentsWithIssues,
    int Matched,
    int Unmatched);
