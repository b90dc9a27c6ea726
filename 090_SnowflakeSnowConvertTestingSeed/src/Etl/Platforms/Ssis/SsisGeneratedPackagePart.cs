namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// Points an SSIS unit's target-less Package part at the SQL file generated for the package,
/// when that file is on disk; otherwise the part stays target-less.
/// </summary>
internal sealed class SsisGeneratedPackagePart(CodeUnitRegistry.IScaiLogger logger, System.IO.Abstractions.IFileSystem fileSystem)
{
    /// <summary>
    /// Point the unit's target-less Package part at the generated package SQL when it is on
    /// disk. File-system only.
    /// </summary>
    internal List<CodeUnitRegistry.Parts> Map(CodeUnitRegistry.CodeUnit unit, List<CodeUnitRegistry.Parts> parts, string projectRoot)
    {
        var packagePart = parts.FirstOrDefault(part => part.Target?.Format == null && EtlPartPaths.IsPackagePart(part));
        if (packagePart is null || GeneratedSqlPath(unit, packagePart, projectRoot) is not { } located) return parts;
        var mapped = new CodeUnitRegistry.Parts
        {
            Id = packagePart.Id,
            Name = packagePart.Name,
            PartType = packagePart.PartType,
            Dependencies = packagePart.Dependencies,
            Target = new CodeUnitRegistry.PartTarget
            {
                Format = CodeUnitRegistry.TargetFormat.SqlCode,
                ObjectType = "task",
                Path = located.WorkspaceRelative,
            },
        };
        return [.. parts.Select(p => ReferenceEquals(p, packagePart) ? mapped : p)];
    }

    /// <summary>
    /// The generated SQL file for the unit's package body: the first existing candidate folder of
    /// the unit's converted folder joined with the source file's stem and <c>.sql</c>.
    /// Workspace-relative path plus the absolute path probed.
    /// </summary>
    private (string WorkspaceRelative, string Absolute)? GeneratedSqlPath(CodeUnitRegistry.CodeUnit unit, CodeUnitRegistry.Parts packagePart, string projectRoot)
    {
        var convertedFolder = unit.Files?.Converted?.Path;
        var sourceFile = unit.Files?.Source?.Path;
        if (unit.Source?.Platform != CodeUnitRegistry.SourcePlatform.Ssis
            || string.IsNullOrWhiteSpace(convertedFolder)
            || string.IsNullOrWhiteSpace(sourceFile)) return null;
        var generatedName = EtlPartPaths.SourceStem(sourceFile) + ".sql";
        string? probedAbsolute = null;
        try
        {
            var candidates = EtlPartPaths.EnumeratePartPathCandidates(convertedFolder.TrimEnd('/', '\\'), projectRoot).ToList();
            var folder = candidates.FirstOrDefault(dir => fileSystem.Directory.Exists(dir) || fileSystem.File.Exists(dir)) ?? candidates[0];
            probedAbsolute = fileSystem.Path.Combine(folder, generatedName);
            if (fileSystem.File.Exists(probedAbsolute))
                return (fileSystem.Path.GetRelativePath(projectRoot, probedAbsolute).Replace('\\', '/'), probedAbsolute);
            logger.Warning("ETL seed: SSIS Package part left target-less: generated package SQL not on disk",
                new Dictionary<string, object> { ["unitId"] = unit.Id ?? string.Empty, ["partId"] = packagePart.Id ?? string.Empty, ["path"] = probedAbsolute });
        }
        catch (Exception ex)
        {
            logger.Error("ETL seed: could not probe the generated package SQL", ex,
                new Dictionary<string, object> { ["unitId"] = unit.Id ?? string.Empty, ["path"] = probedAbsolute ?? convertedFolder });
        }
        return null;
    }
}
