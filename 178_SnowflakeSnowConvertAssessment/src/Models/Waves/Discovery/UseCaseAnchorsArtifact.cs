namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// Counts block of the use-case-anchors artifact.
/// </summary>
public sealed record UseCaseAnchorsSummary
{
    /// <summary>Anchor-scan counts.</summary>
    public required AnchorScanCounts Scan { get; init; }

    /// <summary>Number of anchor groups.</summary>
    public required int Groups { get; init; }

    /// <summary>Objects carrying a technicalGroup or copy classification (foundations included).</summary>
    public required int DeployableObjects { get; init; }

    /// <summary>Objects reached through references.</summary>
    public required int ReachedObjects { get; init; }

    /// <summary>Foundation objects.</summary>
    public required int FoundationObjects { get; init; }

    /// <summary>Caller-supplied warehouse target type, when given.</summary>
    public string? WarehouseTargetType { get; init; }
}

/// <summary>
/// The whole use-case-anchors artifact: anchor groups over the full estate and the flat per-member label table.
/// </summary>
public sealed record UseCaseAnchorsArtifact
{
    /// <summary>Schema version; defaults to 1.</summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>generatedAt: supplied invocation instant.</summary>
    public required string GeneratedAt { get; init; }

    /// <summary>Estate counts.</summary>
    public required UseCaseAnchorsSummary Summary { get; init; }

    /// <summary>Anchor groups.</summary>
    public required IReadOnlyList<AnchorGroup> Groups { get; init; }

    /// <summary>Flat per-member label table.</summary>
    public required IReadOnlyList<UseCaseAnchor> Anchors { get; init; }
}
