#nullable enable
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class DynamicSqlConversionResult
{
    public string? ConvertedExpression { get; init; }
    /// <summary>
    /// Whitespace-only output counts as failure, so a result can carry Issues while IsSuccess is
    /// false.
    /// </summary>
    public bool IsSuccess => !string.IsNullOrWhiteSpace(ConvertedExpression);
    public IEnumerable<IssueName> Issues { get; init; } = Enumerable.Empty<IssueName>();
    /// <summary>
    /// EWIs that concern a system variable, each scoped to that variable's own name (e.g.
    /// "JobName") so it is not counted per-element in the assessment. These are tracked on
    /// the per-unit builder instead of the result-scoped <see cref="Issues"/>.
    /// </summary>
    public IReadOnlyList<(IssueName Issue, string VariableName)> SystemVariableIssues { get; init; } = System.Array.Empty<(IssueName, string)>();
}
