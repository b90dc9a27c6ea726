using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Services;

/// <summary>
/// Reads a code unit's <see cref="CoverageNodeKinds.Source"/> view from the mapping artifact
/// scai wrote for it. Every step that fails to yield nodes — missing artifact, malformed or
/// empty mapping, unreadable source, checksum drift, path escaping the project root — returns
/// null, so the caller keeps its converted view.
/// </summary>
internal sealed class SourceNodeReader : ISourceNodeReader
{
    private readonly IFileSystem fs;
    private readonly ArtifactResolver artifactResolver;
    private readonly IScaiLogger logger;

    public SourceNodeReader(IFileSystem fs, ArtifactResolver artifactResolver, IScaiLogger logger)
    {
        this.fs = fs;
        this.artifactResolver = artifactResolver;
        this.logger = logger;
    }

    public List<CoverableNode>? TryRead(ScaiRegistryEntry entry, string projectRoot)
    {
        string? mappingPath;
        // A path saved by the baseline takes precedence over the artifacts directory, and when
        // that saved file cannot be used the search stops there with no fallback to the latest
        // mapping.
        if (entry.SourceMappingPath is { } savedPath)
        {
            mappingPath = SavedMapping(entry, savedPath, projectRoot);
            if (mappingPath is null)
                return null;
        }
        else if ((mappingPath = LatestMapping(entry, projectRoot)) is null)
        {
            return null;
        }

        string json;
        try
        {
            // Only IO and access errors are caught; any other exception from reading reaches the
            // caller.
            json = fs.File.ReadAllText(mappingPath);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            logger.Error("Could not read the mapping artifact; reporting the converted view only", exception,
                new Dictionary<string, object> { ["path"] = mappingPath, ["code_unit_id"] = entry.Id });
            return null;
        }

        var mapping = MappingFile.Parse(json);
        if (mapping is null)
        {
            logger.Warning("Malformed mapping artifact; reporting the converted view only",
                new Dictionary<string, object> { ["path"] = mappingPath, ["code_unit_id"] = entry.Id });
            return null;
        }

        // A mapping that parses but holds no nodes is reported with a hint that nodes first appear
        // in schema version 1.1.
        if (mapping.Nodes.Count == 0)
        {
            logger.Warning("Mapping artifact carries no source nodes; re-convert with a newer scai to measure the source view",
                new Dictionary<string, object>
                {
                    ["path"] = mappingPath,
                    ["code_unit_id"] = entry.Id,
                    ["schema_version"] = mapping.SchemaVersion ?? "(none)",
                    ["first_version_with_nodes"] = "1.1"
                });
            return null;
        }

        // The checksum is compared only after parsing, because the expected value comes from the
        // mapping itself.
        if (!DescribesCurrentSource(mapping, entry, projectRoot, mappingPath))
            return null;

        // Nodes are tagged with the entry's id so each one can be tied back to its code unit.
        return SourceCoverableNode.ToCoverableNodes(mapping.Nodes, entry.Id);
    }

    /// <summary>
    /// The mapping file the artifact resolver finds under the entry's recorded artifacts
    /// directory, warning when the directory holds none.
    /// </summary>
    private string? LatestMapping(ScaiRegistryEntry entry, string projectRoot)
    {
        if (entry.ArtifactsPath is null)
            return null;

        var artifactsDirectory = fs.Path.Combine(projectRoot, entry.ArtifactsPath);
        // A missing or escaping artifacts directory returns null silently; the warning is logged
        // only when the directory exists but holds no mapping.
        if (!PathGuard.IsWithinDirectory(artifactsDirectory, projectRoot) || !fs.Directory.Exists(artifactsDirectory))
            return null;

        var mappingPath = artifactResolver.FindMappingFile(artifactsDirectory);
        if (mappingPath is null)
            logger.Warning("No mapping artifact; reporting the converted view only", new Dictionary<string, object>
            {
                ["code_unit_id"] = entry.Id
            });
        return mappingPath;
    }

    /// <summary>
    /// The file the baseline recorded, consulted instead of the artifacts directory. Warns when
    /// the recorded file is missing or lies outside the project root.
    /// </summary>
    private string? SavedMapping(ScaiRegistryEntry entry, string savedPath, string projectRoot)
    {
        // The saved path is joined to the project root and then checked for containment, so a
        // rooted or parent-relative saved path is refused.
        var mappingPath = fs.Path.Combine(projectRoot, savedPath);
        if (PathGuard.IsWithinDirectory(mappingPath, projectRoot) && fs.File.Exists(mappingPath))
            return mappingPath;

        logger.Warning("The baseline's saved mapping is missing; reporting the converted view only", new Dictionary<string, object>
        {
            ["code_unit_id"] = entry.Id,
            ["path"] = savedPath
        });
        return null;
    }

    /// <summary>
    /// Guards against an artifact that describes a different source than the registry claims:
    /// nodes are only trusted when the original file's checksum matches the mapper's. An
    /// unreadable source is treated as drift.
    /// </summary>
    private bool DescribesCurrentSource(MappingFile mapping, ScaiRegistryEntry entry, string projectRoot, string mappingPath)
    {
        // The containment check is repeated here because this reader also accepts entries not
        // produced by the registry reader's filtering.
        var sourcePath = System.IO.Path.Combine(projectRoot, entry.SourceFilePath);
        if (!PathGuard.IsWithinDirectory(sourcePath, projectRoot))
        {
            logger.Warning("Source path escapes the project root; reporting the converted view only", new Dictionary<string, object>
            {
                ["code_unit_id"] = entry.Id,
                ["project_root"] = projectRoot
            });
            return false;
        }

        if (!fs.File.Exists(sourcePath))
        {
            logger.Warning("Source file not found, so the artifact cannot be checked against it; reporting the converted view only", new Dictionary<string, object>
            {
                ["code_unit_id"] = entry.Id,
                ["path"] = sourcePath
            });
            return false;
        }

        string checksum;
        try
        {
            // The hash is lowercase hex of SHA-256 over the raw file bytes, and it is compared
            // ordinally, so the mapper must record it in the same lowercase form.
            checksum = Convert.ToHexString(SHA256.HashData(fs.File.ReadAllBytes(sourcePath))).ToLowerInvariant();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            logger.Error($"Could not checksum {sourcePath}; reporting the converted view only", exception);
            return false;
        }

        // A mapping with no recorded checksum never matches, so it is treated as drift.
        if (!string.Equals(checksum, mapping.SourceChecksum, StringComparison.Ordinal))
        {
            logger.Warning("Mapping artifact describes different source text; reporting the converted view only",
                new Dictionary<string, object>
                {
                    ["path"] = mappingPath,
                    ["code_unit_id"] = entry.Id,
                    ["expected_checksum"] = checksum,
                    ["artifact_checksum"] = mapping.SourceChecksum ?? "(none)"
                });
            return false;
        }

        return true;
    }
}
