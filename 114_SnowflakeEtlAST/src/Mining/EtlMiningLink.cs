
namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A link between a component port and the expression bound there.
/// </summary>
/// <param name="Key">The link's identity key.</param>
/// <param name="Overwrite">Whether the link replaces an existing binding.</param>
/// <param name="Owner">The component the link hangs off.</param>
/// <param name="PortName">Its port.</param>
/// <param name="Port">The expression bound there.</param>
/// <param name="SourceKind">The source kind this link resolved to.</param>
/// <param name="NextKey">The key of the next link.</param>
public sealed record EtlMiningLink(
    string Key,
    bool Overwrite,
    IEtlMiningComponent Owner,
    string PortName,
    IEtlCompound Port,
    EtlMiningSourceKind SourceKind,
    string NextKey
)
{
    /// <summary>Upstream/downstream role of <see cref="Owner"/>.</summary>
    public required EtlMiningComponentRole UpstreamRole { get; init; }

    /// <summary>The upstream producing component's name, or <c>null</c>.</summary>
    public required string? UpstreamName { get; init; }

    /// <summary>The downstream recipient's name, or <c>null</c>.</summary>
    public required string? DownstreamName { get; init; }

    /// <summary>
    /// The copied reference column, or <c>null</c>.
    /// </summary>
    public required string? CopiedReferenceColumn { get; init; }
}
