/*
 * Holds Execute Package link results (SQL text by key, plus parents left unlinked with a reason)
 * and builds the CVT0039 link error.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

internal sealed record SsisExecutePackageLinks(
    IReadOnlyDictionary<string, string> Sql,
    IReadOnlyList<SsisUnlinkedExecutePackage> Unlinked);

internal sealed record SsisUnlinkedExecutePackage(
    string Parent,
    string Reason);

internal static class SsisExecutePackageLinkError
{
    internal const string DefaultNextStep =
        "Check the converted task graphs and the Execute Package file connections of the source packages named in the error, then convert again.";

    /// <summary>
    /// Pairs the caller's message with the fixed DefaultNextStep, so every caller reports the same
    /// next step.
    /// </summary>
    public static Error Create(string error)
    {
        return Result.CreateError("CVT0039", [("Error", error), ("NextStep", DefaultNextStep)]);
    }
}
