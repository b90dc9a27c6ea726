using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Rejects dynamic mart queries whose render-time shape can be altered
/// by rendered-text strategies or opaque sproc text. This includes dynamic
/// Value/Text OverwriteDirect queries and Value destination mart queries whose
/// non-arg SQL is same-physical-target even without overwrite.
/// </summary>
public interface ISsisDynamicTableQueryEligibilityAnalyzer
{
    /// <summary>
    /// Returns <see langword="true"/> when the dynamic mart is safe to emit.
    /// On <see langword="false"/>, <paramref name="code"/> identifies the
    /// cause and <paramref name="detail"/> carries a rejection reason.
    /// </summary>
    bool TryAccept(
        MartQueryForDbt              mart,
        IReadOnlyList<ISqlQueryForDbt> sqlQueries,
        IReadOnlySet<string>          macroNames,
        out SsisFullReplaceDecisionCode code,
        out string                      detail);
}
