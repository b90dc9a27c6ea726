using System.Collections.Generic;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// The testbed's JSON projections live under the project's testbed directory,
/// one folder per producing command. These are the project-scoped forms; the object-scoped
/// overloads below add the per-object artifacts folder segment.
/// </summary>
public static class TestbedViewPaths
{
    public const string Root = "testbed";

    /// <summary>
    /// Same file name as the last segment of GenerateSummary; the two must be kept in step.
    /// </summary>
    public const string GenerateSummaryFileName = "generate-summary.json";

    public static IReadOnlyList<string> GenerateSummary { get; } =
        [Root, "generate", "generate-summary.json"];

    public static IReadOnlyList<string> ReadinessView { get; } =
        [Root, "validate", "readiness-view.json"];

    public static IReadOnlyList<string> EnrichmentView { get; } =
        [Root, "enrich", "enrichment-view.json"];

    public static IReadOnlyList<string> UnsolvedView { get; } =
        [Root, "mine", "unsolved-view.json"];

    /// <summary>
    /// Object-scoped views sit directly under artifactsPath/testbed with no per-command folder,
    /// unlike the project-scoped forms.
    /// </summary>
    public static IReadOnlyList<string> ObjectUnsolvedView(string artifactsPath) =>
        [artifactsPath, Root, "unsolved-view.json"];

    public static IReadOnlyList<string> ObjectReadinessView(string artifactsPath) =>
        [artifactsPath, Root, "readiness-view.json"];

    public static IReadOnlyList<string> ObjectEnrichmentView(string artifactsPath) =>
        [artifactsPath, Root, "enrichment-view.json"];

    /// <summary>
    /// Segments are joined after projectRoot in list order through the injected file system, so an
    /// absolute segment in the view follows Path.Combine's rooting rules.
    /// </summary>
    public static string Resolve(
        IFileSystem fileSystem,
        string projectRoot,
        IReadOnlyList<string> view) =>
        fileSystem.Path.Combine([projectRoot, .. view]);
}
