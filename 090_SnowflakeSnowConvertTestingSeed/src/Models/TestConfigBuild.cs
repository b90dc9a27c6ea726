namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Complete output of the code unit run loop.
/// Holds all built test configs and all code units that were skipped during processing.
///
/// Producer invariant: <see cref="Configs"/> and <see cref="Skipped"/> partition the post-cap
/// (<c>--max-code-units</c>) code-unit population — a code unit lands in exactly one of the two,
/// and every non-testable classification is surfaced as a <c>Configs</c> member carrying a populated
/// <see cref="StepBasedTestConfiguration.Validation"/><c>.NotTestable</c> block, never folded into
/// any <c>*Skipped</c> count. The validate and wire enumerators lean on this: counting
/// <c>Configs</c> counts every code unit that entered the run. See docs/CODE_UNIT_PIPELINE.md.
/// </summary>
internal sealed record TestConfigBuild(
    IReadOnlyList<BuiltTestConfig> Configs,
    IReadOnlyList<SkippedCodeUnitInfo> Skipped);
