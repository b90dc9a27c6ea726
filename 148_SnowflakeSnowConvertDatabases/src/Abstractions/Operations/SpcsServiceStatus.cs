namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Outcome of inspecting an SPCS service across all tiers — an unreachable service set
/// (<c>SHOW</c> fails), an out-of-date deployed image, a failed container, or healthy.
/// Written by the worker's start verb (see the contract doc §5.3); read by <c>worker status</c>.
/// </summary>
/// <param name="SpecHidden">
/// The worker's tier-2 <c>DESCRIBE</c> was forbidden: its worker service's spec is hidden         (<c>ACCESS_DENIED</c> — it runs as its log owner's role under a UUID name). Recovery is a         human action, not a flag: grant the viewer the owning role, or recreate the worker         service under your own role (<see cref="SpcsSpecHiddenRecovery"/>).
/// </param>
/// <param name="Owner">
/// The SHOW <c>owner</c> column — the role whose identity the worker runs as under         "Run as owner", and the role named by recovery guidance. Unquoted, as SHOW emits it         (internal roles appear quoted); <see cref="SpcsSpecHiddenRecovery.Steps"/> re-quotes.         <c>null</c> when unknown.
/// </param>
public sealed record SpcsServiceStatus(
    bool Ok,
    string? Status,
    string? ErrorMessage,
    string? DeployedVersion,
    string? TargetVersion,
    bool IsOutOfDate,
    string? DeployedAffinity = null,
    SpcsSourceBinding? DeployedSource = null,
    SpcsContainerStatus? Container = null,
    bool SpecHidden = false,
    string? Owner = null,
    string? DeployedCustomImage = null);
