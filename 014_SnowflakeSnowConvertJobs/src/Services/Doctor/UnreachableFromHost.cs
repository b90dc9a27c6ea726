using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

/// <summary>
/// Shared wording for checks that cannot read the source because the host running the
/// check cannot reach it. The worker runs in SPCS and connects over its own network, so
/// a failure here does not mean the worker fails too.
/// </summary>
internal static class UnreachableFromHost
{
    public const string ConnectionSuggestion =
        "Run doctor from a machine that can reach the source to check the source rows, " +
        "and make sure the SPCS worker's external access integration allows the source host.";

    /// <summary>
    /// The error text is embedded as given, and the message points out that this failure says
    /// nothing about the worker's reach.
    /// </summary>
    public static string ConnectionDetail(string error) =>
        $"Could not connect to the source from this machine: {error}. " +
        "The SPCS worker connects over its own network, so doctor can't confirm it will reach the source.";

    public static string NotChecked(string reason, string unconfirmed) =>
        $"Not checked: the source isn't reachable from this machine ({reason}), " +
        $"so doctor can't confirm {unconfirmed}.";

    /// <summary>
    /// An unreachable source yields a warning rather than a failure, because the worker may still
    /// reach the source over its own network.
    /// </summary>
    public static DoctorCheck PrerequisiteNotChecked(
        string label,
        string reason,
        string unconfirmed,
        string suggestion) =>
        new()
        {
            Label = label,
            Status = DoctorCheckStatus.Warning,
            Detail = NotChecked(reason, unconfirmed),
            Suggestion = suggestion,
            Section = "Data validation",
        };
}
