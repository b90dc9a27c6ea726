using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Issue severity for the effort estimation model. Declared in severity order
/// (<c>None/Info &lt; Low &lt; Medium &lt; High &lt; Critical</c>), so
/// <see cref="System.Linq.Enumerable.Max"/> yields the worst severity in a batch and
/// comparisons use numeric index (per the IAL §3.4 shared-model note).
/// </summary>
internal enum IssueSeverity
{
    /// <summary>
    /// Max and numeric comparisons rely on this order, so inserting or reordering members changes
    /// which severity counts as worst.
    /// </summary>
    NoneInfo,
    Low,
    Medium,
    High,
    Critical
}
