#nullable enable
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Spectre.Console.Cli;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Applies curated semantic enrichments to the workspace from a JSON document
/// provided on standard input.
/// </summary>
public sealed class TestbedProposeEnrichmentsCommand : TestbedCommandBase<ProposeEnrichmentsSettings>
{
    private readonly IEnrichmentApplier _applier;
    private readonly ITestbedValidator _validator;

    public TestbedProposeEnrichmentsCommand(
        CommandDependencies dependencies,
        IEnrichmentApplier applier,
        ITestbedValidator validator)
        : base(dependencies)
    {
        _applier = applier;
        _validator = validator;
    }

    protected override string CommandName => "propose-enrichments";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProposeEnrichmentsSettings settings,
        CancellationToken cancellationToken)
    {
        // Reads until end of input, so the command blocks until stdin is closed.
        var input = System.Console.In.ReadToEnd();
        // Empty or whitespace-only input is rejected before the applier runs, with code TBD0014.
        if (string.IsNullOrWhiteSpace(input))
        {
            return Result.Failure(
                "TBD0014",
                "No enrichment JSON was provided on stdin. Pipe the enrichment document to 'scai testbed propose-enrichments'.",
                System.Array.Empty<(string, object)>());
        }

        // Workspace is assumed set by the base class before execution; the null-forgiving operator
        // suppresses the check.
        var applyResult = await _applier.ApplyAsync(Workspace!, input, cancellationToken);
        // An apply failure returns before any view is written or metrics are recorded, leaving the
        // existing view untouched.
        if (!applyResult.Ok)
        {
            return Result.Failure(applyResult.Error!);
        }

        var diff = applyResult.Data!;
        // The view is persisted before the envelope is written; a validation problem here only
        // logs and never fails the command.
        await PersistViewAsync(diff, settings, cancellationToken);
        // Proposed comes from the diff directly while Applied and Skipped are list counts, so they
        // need not add up to Proposed.
        CompletedMetrics = new EnrichmentMetrics(diff.Proposed, diff.Applied.Count, diff.Skipped.Count);
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, diff);
        return Result.Success();
    }

    /// <summary>
    /// Materializes the enrichment view.
    /// Unscoped: one view for the whole workspace when validation passes, cleared otherwise.
    /// Scoped (an object was requested): scoped validation is run and the view is written into the
    /// object's artifacts directory when it passes, cleared when it fails. The written view
    /// includes the scoped validation.
    /// </summary>
    private async Task PersistViewAsync(EnrichmentDiff diff, ProposeEnrichmentsSettings settings, CancellationToken cancellationToken)
    {
        // Without a project root there is nowhere to write a view, so persistence is skipped
        // silently.
        var projectRoot = ProjectRoot;
        if (projectRoot is null)
        {
            return;
        }

        // A non-blank object request takes the scoped path only; the workspace-wide view is
        // neither written nor cleared.
        if (!string.IsNullOrWhiteSpace(settings.Object))
        {
            await PersistScopedViewAsync(projectRoot, diff, settings.Object!, cancellationToken);
            return;
        }

        var viewJson = await BuildEnrichmentViewJsonAsync(diff, cancellationToken);
        if (viewJson is not null)
        {
            TestbedArtifactWriter.TryWriteEnrichmentView(projectRoot, viewJson, Logger);
        }
        else
        {
            TestbedArtifactWriter.TryClearEnrichmentView(projectRoot, Logger);
        }
    }

    private async Task PersistScopedViewAsync(
        string projectRoot,
        EnrichmentDiff diff,
        string objectRequest,
        CancellationToken cancellationToken)
    {
        // Scoped validation runs after the apply, so it reflects the just-applied enrichments.
        var scopedResult = await _validator.ValidateScopedAsync(Workspace!, objectRequest, cancellationToken);
        if (!scopedResult.Ok)
        {
            // The enrichment itself succeeded (the diff is on the envelope). A scope that no longer
            // resolves to an object cannot be viewed; skip the view rather than fail the command.
            Logger.LogWarning(
                "Enrichment applied, but scoped readiness could not be evaluated so no object enrichment view was written: {Reason}",
                scopedResult.Error?.Message);
            return;
        }

        var scoped = scopedResult.Data!;
        // Both null and empty paths are treated as absent; the view is skipped with a warning
        // instead of cleared.
        if (string.IsNullOrEmpty(scoped.ArtifactsPath))
        {
            Logger.LogWarning(
                "Enrichment applied for '{Object}', but the object has no artifacts path so no enrichment view was written.",
                objectRequest);
            return;
        }

        // Not ready clears any stale object view, unlike the earlier early returns, which leave it
        // in place.
        if (!scoped.Report.Ready)
        {
            TestbedArtifactWriter.TryClearObjectEnrichmentView(projectRoot, scoped.ArtifactsPath, Logger);
            return;
        }

        // Same producer as the unscoped branch, with the scoped validation included.
        var viewJson = TestbedJsonWriter.Serialize(EnrichmentView.From(diff, scoped.Report, scoped.Scope));
        TestbedArtifactWriter.TryWriteObjectEnrichmentView(projectRoot, scoped.ArtifactsPath, viewJson, Logger);
    }

    /// <summary>
    /// Builds the enrichment view from the applied diff and the validation report. Returns
    /// null when readiness cannot be evaluated or the workspace is not ready.
    /// </summary>
    private async Task<string?> BuildEnrichmentViewJsonAsync(EnrichmentDiff diff, CancellationToken cancellationToken)
    {
        // Validation runs against the workspace after the apply, so readiness includes the new
        // enrichments.
        var report = await _validator.ValidateAsync(Workspace!, cancellationToken);
        if (!report.Ok)
        {
            // An evaluation error returns null, which makes the caller clear the workspace view as
            // it does for not ready.
            Logger.LogWarning(
                "Enrichment applied, but readiness could not be evaluated so no enrichment view was written: {Reason}",
                report.Error?.Message);
            return null;
        }

        if (!report.Data!.Ready)
        {
            // The curation is on the envelope; the view is cleared until validation passes.
            return null;
        }

        var view = EnrichmentView.From(diff, report.Data!);
        return TestbedJsonWriter.Serialize(view);
    }
}
