/*
 * Sorts the staged files into ETL files this handler claims and ETL files it rejects, then reports
 * the rejected ones and copies the claimed ones into the project's ETL source folder.
 * ClassifyFiles builds a plan that holds both lists, and files it neither claims nor rejects are
 * left out of that plan. PrepareAsync only prints one warning per rejected file and always
 * succeeds. PromoteOutputsAsync passes the claimed absolute paths, the raw staging root and the
 * overwrite flag to the ETL copy service.
 */
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd.Handlers;

/// <summary>
/// Handles staged ETL programs (SSIS .dtsx/.params/.conmgr, DataStage .dsx, Informatica PowerCenter
/// .xml): claims them before the other handlers, rejects packages whose namespace is missing, and
/// promotes the valid ones into the project's source/_etl folder under their staged path.
/// </summary>
public sealed class EtlCodeAddSourceHandler(
    IEtlFileClassifier etlClassifier,
    IEtlCodeAddService etlCodeAddService,
    IAnsiConsole console) : ICodeAddSourceHandler
{
    /// <inheritdoc />
    public CodeSourceKind Kind => CodeSourceKind.Etl;

    /// <inheritdoc />
    public CodeAddSourcePlan ClassifyFiles(IReadOnlyList<StagedFile> available)
    {
        var claimed = new List<StagedFile>();
        var invalid = new List<CodeAddInvalidFile>();
        foreach (var file in available)
        {
            // A file with a non-ETL extension or under a build-output path is neither claimed nor
            // rejected, so it stays out of this plan.
            if (!etlClassifier.IsEtlExtension(file.AbsolutePath) || etlClassifier.IsBuildOutputPath(file.RelativePath))
            {
                continue;
            }

            var extension = Path.GetExtension(file.AbsolutePath);
            // Plain .xml is ETL only when it is PowerCenter; other XML stays with the next handlers.
            if (string.Equals(extension, IEtlFileClassifier.InfPcExtension, StringComparison.OrdinalIgnoreCase) &&
                etlClassifier.IsNonPowerCenterXml(file.AbsolutePath))
            {
                continue;
            }

            // Only the .dtsx and .params extensions get a namespace check; any other ETL extension
            // passes unchecked.
            var validation = extension.ToLowerInvariant() switch
            {
                IEtlFileClassifier.DtsxExtension => etlClassifier.ValidateDtsxNamespace(file.AbsolutePath),
                IEtlFileClassifier.ParamsExtension => etlClassifier.ValidateParamsNamespace(file.AbsolutePath),
                _ => Result.Success(),
            };
            if (validation.Ok)
            {
                claimed.Add(file);
            }
            else
            {
                // The rejected file keeps its relative path so PrepareAsync can name it in the
                // warning.
                invalid.Add(new CodeAddInvalidFile(file.AbsolutePath, file.RelativePath, validation.Error!));
            }
        }

        return new CodeAddSourcePlan(CodeSourceKind.Etl, claimed, invalid);
    }

    /// <inheritdoc />
    /// <remarks>Rejected packages are only reported; the valid ones are still added.</remarks>
    public Task<Result> PrepareAsync(CodeAddContext context, CodeAddSourcePlan plan, CancellationToken cancellationToken)
    {
        foreach (var invalidFile in plan.InvalidFiles)
        {
            console.MarkupLine(
                $"[yellow]⚠ Skipped ETL file {invalidFile.RelativePath.EscapeMarkup()}: {invalidFile.Error.Message.EscapeMarkup()}[/]");
        }

        return Task.FromResult(Result.Success());
    }

    /// <inheritdoc />
    public async Task<Result<CodeAddOutputSummary>> PromoteOutputsAsync(
        CodeAddContext context,
        CodeAddSourcePlan plan,
        CancellationToken cancellationToken)
    {
        var destination = context.ProjectPaths.SourceEtl;
        // With nothing claimed, the copy service is never called, and the summary reports zero
        // files at the same destination.
        if (plan.ClaimedFiles.Count == 0)
        {
            return Result<CodeAddOutputSummary>.Success(new CodeAddOutputSummary(CodeSourceKind.Etl, 0, destination));
        }

        // Cancellation is checked once before the copy, because the copy call takes no token and
        // cannot be stopped midway.
        cancellationToken.ThrowIfCancellationRequested();
        var copied = await etlCodeAddService.CopyValidEtlFilesAsync(
            context.RawStagingRoot,
            plan.ClaimedFiles.Select(f => f.AbsolutePath).ToList(),
            destination,
            context.Request.Overwrite);
        // A copy failure is passed on with the service's own error, and no success line is
        // printed.
        if (!copied.Ok)
        {
            return Result<CodeAddOutputSummary>.Failure(copied.Error!);
        }

        // The count shown is the number of claimed files, not a count returned by the copy
        // service.
        console.MarkupLine($"[bold green]✓ {plan.ClaimedFiles.Count} ETL file(s) copied to {destination.EscapeMarkup()}.[/]");
        return Result<CodeAddOutputSummary>.Success(
            new CodeAddOutputSummary(CodeSourceKind.Etl, plan.ClaimedFiles.Count, destination));
    }
}
