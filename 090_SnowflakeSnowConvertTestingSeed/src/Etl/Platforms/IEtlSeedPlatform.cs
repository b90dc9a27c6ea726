using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;

/// <summary>
/// The per-platform contract of the ETL seed. <see cref="Platform"/> values match <c>source.platform</c>.
/// </summary>
internal interface IEtlSeedPlatform
{
    /// <summary>
    /// The platform key, matching <c>source.platform</c>.
    /// </summary>
    string Platform { get; }

    /// <summary>
    /// The source header's notes for a filled source.
    /// </summary>
    IReadOnlyList<string> SourceHeaderNotes(IEtlSource source);

    /// <summary>
    /// Builds the source for the unit.
    /// </summary>
    Task<IEtlSource> BuildSourceAsync(EtlSeedUnitContext context, CancellationToken cancellationToken);

    /// <summary>
    /// Run-scoped copy built from the caller's source-query runner. Default: the platform itself.
    /// </summary>
    IEtlSeedPlatform ForRun(Abstractions.ISourceQueryRunner sourceQueryRunner) => this;

    /// <summary>
    /// Part-target mapping for a unit's parts. <paramref name="projectRoot"/> is the run root.
    /// Default: parts unchanged.
    /// </summary>
    List<CodeUnitRegistry.Parts> MapParts(CodeUnitRegistry.CodeUnit unit, List<CodeUnitRegistry.Parts> parts, string projectRoot) => parts;

    /// <summary>
    /// Whether <paramref name="part"/> is this platform's scaffolding. Default: false.
    /// </summary>
    bool IsScaffoldingPart(CodeUnitRegistry.Parts part) => false;

    /// <summary>
    /// Heuristic platform skip. Default: none.
    /// </summary>
    SeedSkipReason? FindSkipReason(EtlSeedUnitContext context) => null;

    /// <summary>
    /// Builds the target for the unit, or null when none can be built. Default: null.
    /// </summary>
    IEtlTarget? BuildTarget(EtlSeedUnitContext context) => null;

    /// <summary>
    /// Copies the user-editable nodes the platform owns from the existing header onto the fresh one.
    /// Default: nothing user-editable.
    /// </summary>
    void PreserveUserEdits(Dictionary<object, object> existing, Dictionary<object, object> fresh) {}
}
