using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// The drafted business use cases a coverage measure or a clustering starts from.
/// </summary>
/// <param name="Path">The file the draft was read from.</param>
/// <param name="File">The document as read.</param>
internal sealed record WaveDraft(string Path, BusinessUseCasesFile File)
{
    /// <summary>The drafted use cases; empty when the document lists none.</summary>
    public IReadOnlyList<BusinessUseCaseDraft> UseCases { get; } = File.UseCases ?? [];

    /// <summary>Every seed and member id the use cases name, each once, in first-seen order.</summary>
    public IReadOnlyList<string> Ids { get; } = (File.UseCases ?? [])
        .SelectMany(useCase => (useCase.SeedIds ?? []).Concat(useCase.MemberIds ?? []))
        .Where(id => !string.IsNullOrWhiteSpace(id))
        .Distinct(StringComparer.Ordinal)
        .ToList();
}

/// <summary>
/// Reads the wave draft: the given use cases file, else the project's
/// <c>business-use-cases.json</c>.
/// </summary>
internal static class WaveDraftFile
{
    /// <summary>
    /// Null data when the project has no draft yet. A given path that does not exist, or a draft
    /// that is not valid JSON, fails with ASM0053.
    /// </summary>
    public static Result<WaveDraft?> Read(IFileSystemService fileSystem, string projectRoot, string? useCasesPath)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        var explicitPath = !string.IsNullOrWhiteSpace(useCasesPath);
        var path = explicitPath
            ? (System.IO.Path.IsPathRooted(useCasesPath!) ? useCasesPath! : System.IO.Path.Combine(projectRoot, useCasesPath!))
            : WavesArtifactPaths.BusinessUseCases(projectRoot);

        if (!fileSystem.FileExists(path))
        {
            return explicitPath
                ? Result<WaveDraft?>.Failure("ASM0053", $"Use cases file '{path}' does not exist.")
                : Result<WaveDraft?>.Success(null);
        }

        BusinessUseCasesFile? file;
        try
        {
            file = WavesJson.Read<BusinessUseCasesFile>(fileSystem, path);
        }
        catch (JsonException ex)
        {
            return Result<WaveDraft?>.Failure("ASM0053", $"{path} is not valid JSON: {ex.Message}");
        }

        return Result<WaveDraft?>.Success(new WaveDraft(path, file ?? new BusinessUseCasesFile()));
    }
}
