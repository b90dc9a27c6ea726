namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Case category assigned to each seed-generated test vector. Selects what a case's
/// assertions mean, not where its data came from:
/// <list type="bullet">
///   <item>
///     <term><see cref="DataDriven"/>:</term>
///     <description>Values observed on the source (the trace's actual calls); external FNF/nulls; boundary values.</description>
///   </item>
///   <item>
///     <term><see cref="BusinessLogic"/>:</term>
///     <description>Generated synthetic per-procedure values; strict output chain-exercise contract turned on.</description>
///   </item>
///   <item>
///     <term><see cref="EdgeCases"/>:</term>
///     <description>Invalid or boundary inputs (empty strings, EQ-default, max length strings); accepted if the procedure stays safe.</description>
///   </item>
/// </list>
/// </summary>
internal enum SeedCaseCategory
{
    /// <summary>
    /// DataDriven is 0 and so is the default category for an unassigned case. The category sets
    /// what the assertions mean, not where the data came from. Boundary values and not-found probes
    /// can land in DataDriven even though they look like edge inputs.
    /// </summary>
    DataDriven,
    /// <summary>
    /// This is the only category that turns on the strict output chain-exercise contract.
    /// </summary>
    BusinessLogic,
    /// <summary>
    /// A case in this category passes if the procedure stays safe, even when its output differs.
    /// </summary>
    EdgeCases,
}
