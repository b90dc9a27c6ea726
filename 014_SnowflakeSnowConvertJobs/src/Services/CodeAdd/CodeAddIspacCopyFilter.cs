using System.IO.Compression;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// What to drop from one staged .ispac archive: the entries that are byte-identical to loose files
/// of the same input, and whether the archive is left without packages (and so leaves the staged set).
/// </summary>
public sealed record CodeAddIspacArchivePlan(
    StagedFile Archive,
    IReadOnlyList<string> EntriesToRemove,
    IReadOnlyList<CodeAddSkippedCopy> SkippedEntries,
    IReadOnlyList<CodeAddDifferingIspacPackage> DifferingPackages,
    bool RemoveArchive);

/// <summary>
/// An SSIS project deployment archive (.ispac) often ships next to the loose packages it was built
/// from. Entries of a staged archive that have the same name and bytes as a loose staged file are
/// dropped, so the package is not added twice; same-named entries with other bytes are kept and
/// reported.
/// </summary>
public static class CodeAddIspacCopyFilter
{
    private const string IspacExtension = ".ispac";
    private const string PackageExtension = ".dtsx";

    /// <summary>
    /// Plans, per staged archive that holds at least one copy or differing namesake, what to drop.
    /// Fails when an archive cannot be read.
    /// </summary>
    public static Result<IReadOnlyList<CodeAddIspacArchivePlan>> Plan(
        IReadOnlyList<StagedFile> staged,
        IFileSystemService fileSystem)
    {
        var archives = staged.Where(f => IsIspac(f.RelativePath)).ToList();
        var plans = new List<CodeAddIspacArchivePlan>();
        if (archives.Count == 0)
        {
            return Result<IReadOnlyList<CodeAddIspacArchivePlan>>.Success(plans);
        }

        // Loose files by name; their hashes are computed only when an archive entry shares the name.
        var looseByName = staged
            .Where(f => !IsIspac(f.RelativePath))
            .GroupBy(f => Path.GetFileName(f.RelativePath), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.ToList(), StringComparer.OrdinalIgnoreCase);
        var looseHashes = new Dictionary<string, string>(StringComparer.Ordinal);

        foreach (var archive in archives)
        {
            try
            {
                using var stream = fileSystem.OpenRead(archive.AbsolutePath);
                using var zip = new ZipArchive(stream, ZipArchiveMode.Read);
                var remove = new List<string>();
                var skipped = new List<CodeAddSkippedCopy>();
                var differing = new List<CodeAddDifferingIspacPackage>();
                var packageEntries = 0;

                foreach (var entry in zip.Entries.Where(e => e.Name.Length > 0))
                {
                    var isPackage = entry.Name.EndsWith(PackageExtension, StringComparison.OrdinalIgnoreCase);
                    if (isPackage)
                    {
                        packageEntries++;
                    }

                    if (!looseByName.TryGetValue(entry.Name, out var namesakes))
                    {
                        continue;
                    }

                    string entryHash;
                    using (var entryStream = entry.Open())
                    {
                        entryHash = CodeAddContentHash.Of(entryStream);
                    }

                    var entryPath = archive.RelativePath.Replace('\\', '/') + "/" + entry.FullName;
                    var same = namesakes.FirstOrDefault(loose =>
                    {
                        if (!looseHashes.TryGetValue(loose.AbsolutePath, out var hash))
                        {
                            hash = CodeAddContentHash.OfFile(fileSystem, loose.AbsolutePath);
                            looseHashes[loose.AbsolutePath] = hash;
                        }
                        return string.Equals(hash, entryHash, StringComparison.Ordinal);
                    });

                    if (same is not null)
                    {
                        remove.Add(entry.FullName);
                        skipped.Add(new CodeAddSkippedCopy(archive.AbsolutePath, entryPath, same.RelativePath));
                    }
                    else if (isPackage)
                    {
                        differing.Add(new CodeAddDifferingIspacPackage(entryPath, namesakes[0].RelativePath));
                    }
                }

                if (remove.Count == 0 && differing.Count == 0)
                {
                    continue;
                }

                var removedPackages = remove.Count(e => e.EndsWith(PackageExtension, StringComparison.OrdinalIgnoreCase));
                plans.Add(new CodeAddIspacArchivePlan(
                    archive,
                    remove,
                    skipped,
                    differing,
                    RemoveArchive: packageEntries > 0 && removedPackages == packageEntries));
            }
            catch (Exception exception) when (exception is IOException or InvalidDataException or UnauthorizedAccessException)
            {
                return Result<IReadOnlyList<CodeAddIspacArchivePlan>>.Failure(
                    ScErrors.Add.CopyFailed,
                    exception.Message,
                    ("Path", archive.RelativePath));
            }
        }

        return Result<IReadOnlyList<CodeAddIspacArchivePlan>>.Success(plans);
    }

    /// <summary>
    /// Carries out one plan on the staged archive: deletes it when no package is left in it,
    /// otherwise rewrites it without the dropped entries.
    /// </summary>
    public static Result Apply(CodeAddIspacArchivePlan plan, IFileSystemService fileSystem, ILogger? logger)
    {
        try
        {
            if (plan.RemoveArchive)
            {
                fileSystem.DeleteFile(plan.Archive.AbsolutePath);
                logger?.LogInformation("Dropped staged archive {Path}: every package in it is a copy of a loose file", plan.Archive.RelativePath);
                return Result.Success();
            }

            if (plan.EntriesToRemove.Count == 0)
            {
                return Result.Success();
            }

            using var stream = new FileStream(plan.Archive.AbsolutePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            using var zip = new ZipArchive(stream, ZipArchiveMode.Update);
            foreach (var name in plan.EntriesToRemove)
            {
                zip.GetEntry(name)?.Delete();
            }

            return Result.Success();
        }
        catch (Exception exception) when (exception is IOException or InvalidDataException or UnauthorizedAccessException)
        {
            return Result.Failure(ScErrors.Add.CopyFailed, exception.Message, ("Path", plan.Archive.RelativePath));
        }
    }

    private static bool IsIspac(string path) => path.EndsWith(IspacExtension, StringComparison.OrdinalIgnoreCase);
}
