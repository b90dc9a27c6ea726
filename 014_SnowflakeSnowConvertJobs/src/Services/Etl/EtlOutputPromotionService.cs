/*
 * Copies the Engine's ETL replatform output into the project's Snowflake `_etl` directory by
 * building a complete replacement tree and swapping it into place. PromoteLatestEtlOutput first
 * calls LinkExecutePackageGraphs. That method gathers the already promoted SQL and the Engine's
 * SQL keyed by their final promoted paths, adds source `.dtsx` context only when the marker text
 * appears, and passes everything to the graph linker. StageAndPublish then layers the existing
 * output, the Engine output and the SQL the linker changed into a sibling staging tree. It moves
 * that tree over the destination and keeps a backup until the move succeeds. Link, copy and
 * filesystem failures come back as failed results instead of propagating.
 */
#nullable enable
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Promotes successfully produced Engine ETL output into the Snowflake
/// <c>_etl</c> directory. Failures are reported as a promotion outcome rather
/// than thrown.
/// </summary>
public sealed class EtlOutputPromotionService : IEtlOutputPromotionService
{
    private readonly IFileSystemService _fileSystemService;
    private readonly ILogger<EtlOutputPromotionService> _logger;
    private readonly SsisExecutePackageReferenceMap _executePackageReferences;
    private readonly SsisExecutePackageGraphLinker _executePackageLinker;
    /// <summary>
    /// One naming instance is shared by the reference map, the linker and
    /// SsisExecutePackagePrecedence.Read, so all three name packages the same way.
    /// </summary>
    private readonly SsisPackageNaming _naming = new();

    public EtlOutputPromotionService(IFileSystemService fileSystemService, ILogger<EtlOutputPromotionService> logger)
    {
        _fileSystemService = fileSystemService;
        _logger = logger;
        _executePackageReferences = new SsisExecutePackageReferenceMap(_naming);
        _executePackageLinker = new SsisExecutePackageGraphLinker(_naming);
    }

    /// <inheritdoc />
    public Result<EtlOutputPromotion> PromoteLatestEtlOutput(CurrentProjectPaths projectPaths)
    {
        var engineEtlOutput = ProjectPaths.GetEtlReplatformOutputPath(projectPaths.ProjectRoot);
        var snowflakeEtlPath = Path.Combine(projectPaths.Snowflake, "_etl");
        // Files under this inner folder are mapped relative to it by PromotedPath, and it is
        // excluded from the main copy and copied on its own in StageAndPublish.
        var engineInnerEtl = Path.Combine(engineEtlOutput, "_etl");

        try
        {
            // A missing or empty Engine output counts as nothing to promote: the result is success
            // with EtlOutputPromotion.Complete, and the existing `_etl` directory is not touched.
            if (!_fileSystemService.DirectoryExists(engineEtlOutput) ||
                IsDirectoryEmpty(engineEtlOutput))
            {
                return Result<EtlOutputPromotion>.Success(EtlOutputPromotion.Complete);
            }

            var linked = LinkExecutePackageGraphs(
                engineEtlOutput, engineInnerEtl, snowflakeEtlPath, projectPaths.SourceEtl);
            // Every failure from LinkExecutePackageGraphs, including a reference-index build
            // failure, stops here before any staging starts, so the published `_etl` tree stays as
            // it was.
            if (!linked.TryRead(out var links, out var error))
            {
                _logger.LogWarning("Refusing to promote an SSIS graph that executes a child package without waiting: {Error}", error.Message);
                return Result<EtlOutputPromotion>.Failure(error);
            }

            // Only the SQL the linker actually changed is passed on; every other file reaches
            // staging through the directory copies.
            var stage = StageAndPublish(
                engineEtlOutput,
                engineInnerEtl,
                snowflakeEtlPath,
                links.Sql);
            if (stage.Error is { } stagingError)
            {
                return Result<EtlOutputPromotion>.Failure(stagingError);
            }
            // Unlinked execute-package references do not fail promotion: each is turned into an
            // EtlUnlinkedExecutePackage, logged as a warning and returned in the outcome.
            var unlinked = links.Unlinked.Select(
                unlinkedPackage => new EtlUnlinkedExecutePackage(
                    unlinkedPackage.Parent, unlinkedPackage.Reason)).ToList();
            foreach (var unlink in unlinked)
            {
                _logger.LogWarning("{Message}", unlink.Message);
            }
            return Result<EtlOutputPromotion>.Success(new EtlOutputPromotion(unlinked));
        }
        catch (IOException ex)
        {
            return LogAndFail(snowflakeEtlPath, ex);
        }
        catch (UnauthorizedAccessException ex)
        {
            return LogAndFail(snowflakeEtlPath, ex);
        }
        catch (Exception ex)
        {
            // Promotion runs only after Engine and generated SQL materialization
            // have succeeded. Preserve those results by converting a promotion-only
            // fault into the supplemental artifact outcome.
            return LogAndFail(snowflakeEtlPath, ex);
        }
    }

    /// <summary>
    /// Copies the existing output, then the complete Engine output and the
    /// linked SQL rewrites, into a sibling staging tree and swaps it into place,
    /// restoring the previous directory if the swap fails.
    /// </summary>
    private Result StageAndPublish(
        string engineEtlOutput,
        string engineInnerEtl,
        string snowflakeEtlPath,
        IReadOnlyDictionary<string, string> linkedSql)
    {
        // Staging and backup are siblings of the destination with fresh 32-hex-digit GUID
        // suffixes, so leftovers from an earlier run cannot clash with this run's paths.
        var stagingPath = $"{snowflakeEtlPath}.staging-{Guid.NewGuid():N}";
        var backupPath = $"{snowflakeEtlPath}.backup-{Guid.NewGuid():N}";
        try
        {
            if (_fileSystemService.DirectoryExists(snowflakeEtlPath))
            {
                // Seed staging with the existing output, including empty
                // directories, so the predecessor stays intact until publication.
                var snowflakeCopy = _fileSystemService.CopyDirectoryAsync(
                    new CopyOperationParams
                    {
                        Source = snowflakeEtlPath,
                        Destination = stagingPath,
                        AllowNonEmptyDestination = true,
                        DeleteSourceAfterCopy = false,
                    }).GetAwaiter().GetResult();
                if (!snowflakeCopy.TryRead(out _, out var snowflakeCopyError))
                {
                    return Result.Failure(snowflakeCopyError);
                }
                PreserveDirectoryStructure(snowflakeEtlPath, stagingPath);
            }

            // Engine output is layered over the seeded tree, so files from the previous output
            // that this run did not produce survive publication; the inner `_etl` folder is
            // skipped here.
            var copyResult = _fileSystemService.CopyDirectoryAsync(new CopyOperationParams
            {
                Source = engineEtlOutput,
                Destination = stagingPath,
                ExcludePath = engineInnerEtl,
                AllowNonEmptyDestination = true,
                DeleteSourceAfterCopy = false,
            }).GetAwaiter().GetResult();
            if (!copyResult.Ok)
            {
                return Result.Failure(copyResult.Error);
            }

            // inner etl/_etl copied separately so its relative name is preserved at
            // the canonical location (Etl/_etl/...).
            if (_fileSystemService.DirectoryExists(engineInnerEtl))
            {
                var innerCopy = _fileSystemService.CopyPathToDirectoryAsync(
                    engineInnerEtl, stagingPath, allowNonEmptyDestination: true).GetAwaiter().GetResult();
                if (!innerCopy.Ok)
                {
                    return Result.Failure(innerCopy.Error);
                }
            }

            // Keys are promoted paths under snowflakeEtlPath, so each is rebased onto staging, for
            // example `<_etl>/pkg/a.sql` to `<staging>/pkg/a.sql`. These writes come after the
            // copies, so the linker's text replaces the copied Engine text.
            foreach (var (path, text) in linkedSql)
            {
                var destination = Path.Combine(
                    stagingPath,
                    Path.GetRelativePath(snowflakeEtlPath, path));
                _fileSystemService.WriteAllText(destination, text);
            }

            // Publish by swapping the staging tree into place, keeping the
            // predecessor as a backup until the swap succeeds.
            var hadPredecessor = false;
            // The predecessor is moved aside first and flagged, so the catch knows whether there
            // is a backup to restore.
            try
            {
                if (_fileSystemService.DirectoryExists(snowflakeEtlPath))
                {
                    _fileSystemService.MoveDirectory(snowflakeEtlPath, backupPath);
                    hadPredecessor = true;
                }
                // If this move fails after the backup move, the catch moves the backup back before
                // rethrowing.
                _fileSystemService.MoveDirectory(stagingPath, snowflakeEtlPath);
            }
            catch (Exception second)
            {
                // Preserve predecessor artifacts unless the rollback itself fails;
                // do not mask the move failure when restoration succeeds.
                if (hadPredecessor)
                {
                    try
                    {
                        _fileSystemService.MoveDirectory(backupPath, snowflakeEtlPath);
                    }
                    catch (Exception restore)
                    {
                        // When the restore also fails, both exceptions are wrapped and the message
                        // names the backup path, because that directory is now the only copy of
                        // the previous artifacts.
                        throw new IOException(
                            $"ETL publication and restoration failed. Previous artifacts remain at '{backupPath}'.",
                            new AggregateException(second, restore));
                    }
                }
                // After a successful restore, the original move exception is rethrown, and
                // PromoteLatestEtlOutput turns it into a CVT0025 failure through LogAndFail.
                throw;
            }
            // A backup that cannot be deleted is only logged; promotion still succeeds and the
            // backup directory stays on disk.
            if (hadPredecessor && !_fileSystemService.TryDeleteDirectory(backupPath, true))
            {
                _logger.LogWarning("Could not remove previous ETL artifacts at {BackupPath}", backupPath);
            }

            return Result.Success();
        }
        finally
        {
            // This runs on every exit. After a successful swap the staging path no longer exists,
            // so only staging left by an early return or exception is deleted, and a failed delete
            // is logged rather than thrown.
            if (_fileSystemService.DirectoryExists(stagingPath) &&
                !_fileSystemService.TryDeleteDirectory(stagingPath, true))
            {
                _logger.LogWarning("Could not remove staged ETL artifacts at {StagingPath}", stagingPath);
            }
        }
    }

    /// <summary>
    /// Walks source depth-first with an explicit stack and creates each directory's counterpart
    /// under destination, starting with the root itself (relative path "."). For example,
    /// `source/a/b` becomes `destination/a/b`, which keeps empty directories the file copy may not
    /// carry.
    /// </summary>
    private void PreserveDirectoryStructure(string source, string destination)
    {
        var pending = new Stack<string>();
        pending.Push(source);
        while (pending.TryPop(out var directory))
        {
            _fileSystemService.CreateDirectory(
                Path.Combine(destination, Path.GetRelativePath(source, directory)));
            foreach (var child in _fileSystemService.GetDirectories(directory))
            {
                pending.Push(child);
            }
        }
    }

    private Result<SsisExecutePackageLinks> LinkExecutePackageGraphs(
        string engineEtlOutput,
        string engineInnerEtl,
        string snowflakeEtlPath,
        string sourceEtlPath)
    {
        // Keys are final paths under snowflakeEtlPath. The map starts with the current promoted
        // SQL, then Engine SQL overwrites entries at the same path, so the linker sees the tree as
        // it will look after publication.
        var promotedSql = new Dictionary<string, string>(StringComparer.Ordinal);
        if (_fileSystemService.DirectoryExists(snowflakeEtlPath))
        {
            foreach (var path in _fileSystemService.GetFiles(snowflakeEtlPath, "*.sql", SearchOption.AllDirectories))
                promotedSql[path] = _fileSystemService.ReadAllText(path);
        }
        // Records which keys this Engine run supplied, as distinct from SQL carried over from the
        // predecessor.
        var replacedPaths = new HashSet<string>(StringComparer.Ordinal);
        foreach (var path in _fileSystemService.GetFiles(engineEtlOutput, "*.sql", SearchOption.AllDirectories))
        {
            var destination = PromotedPath(path, engineEtlOutput, engineInnerEtl, snowflakeEtlPath);
            promotedSql[destination] = _fileSystemService.ReadAllText(path);
            replacedPaths.Add(destination);
        }
        IReadOnlyDictionary<string, string> fallbackReferences = new Dictionary<string, string>();
        var promotedPrecedence = SsisExecutePackagePrecedence.None;
        // The marker search covers both carried-over and new SQL. Without a match, the linker gets
        // an empty reference map and SsisExecutePackagePrecedence.None.
        if (promotedSql.Values.Any(text => text.Contains("SSC-EWI-SSIS0005", StringComparison.Ordinal)))
        {
            // Only output carrying this marker needs source package context.
            var sourcePackages = new List<KeyValuePair<string, string>>();
            // A missing source directory leaves sourcePackages empty, so Build and Read receive no
            // packages rather than failing here.
            if (_fileSystemService.DirectoryExists(sourceEtlPath))
            {
                foreach (var package in _fileSystemService.GetFiles(sourceEtlPath, "*.dtsx", SearchOption.AllDirectories))
                {
                    sourcePackages.Add(new(package, _fileSystemService.ReadAllText(package)));
                }
            }
            if (!_executePackageReferences.Build(sourcePackages.Select(package => package.Value))
                .TryRead(out fallbackReferences, out var indexError))
            {
                return Result<SsisExecutePackageLinks>.Failure(indexError);
            }
            promotedPrecedence = SsisExecutePackagePrecedence.Read(sourcePackages, _naming);
        }
        var linked = _executePackageLinker.Link(
            promotedSql, fallbackReferences, replacedPaths, promotedPrecedence);
        if (!linked.TryRead(out var links, out var error))
        {
            return Result<SsisExecutePackageLinks>.Failure(error);
        }
        // Retain only SQL whose text the linker changed.
        var sql = links.Sql
            .Where(pair => !string.Equals(promotedSql[pair.Key], pair.Value, StringComparison.Ordinal))
            .ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.Ordinal);
        // Unchanged files are dropped so StageAndPublish rewrites only the files the linker
        // altered; the with-expression keeps the Unlinked list and the other members as they are.
        return Result<SsisExecutePackageLinks>.Success(links with { Sql = sql });
    }

    private static string PromotedPath(
        string engineFile, string engineEtlOutput,
        string engineInnerEtl, string snowflakeEtlPath)
    {
        // A file inside engineInnerEtl keeps its path relative to that folder; otherwise
        // GetRelativePath yields ".." or a rooted path, and the path relative to the Engine root
        // is used instead. For example, `engine/_etl/x/a.sql` maps to `<_etl>/x/a.sql` and
        // `engine/y/b.sql` maps to `<_etl>/y/b.sql`.
        var innerRelative = Path.GetRelativePath(engineInnerEtl, engineFile);
        var relative = innerRelative.StartsWith("..", StringComparison.Ordinal)
            || Path.IsPathRooted(innerRelative)
                ? Path.GetRelativePath(engineEtlOutput, engineFile)
                : innerRelative;
        return Path.Combine(snowflakeEtlPath, relative);
    }

    private bool IsDirectoryEmpty(string directoryPath)
    {
        // Only the top level is inspected, so any subdirectory, even an empty one, makes the
        // output count as non-empty.
        return _fileSystemService.GetDirectories(directoryPath).Length == 0
            && _fileSystemService.GetFiles(directoryPath, "*").Length == 0;
    }

    /// <summary>
    /// Shared by all three catches in PromoteLatestEtlOutput: the exception is logged with its
    /// stack, and only its message goes into the CVT0025 error alongside the destination.
    /// </summary>
    private Result<EtlOutputPromotion> LogAndFail(string snowflakeEtlPath, Exception ex)
    {
        _logger.LogWarning(
            ex,
            "Filesystem error while promoting engine ETL output to {Destination}",
            snowflakeEtlPath);

        return Result<EtlOutputPromotion>.Failure(Result.CreateError(
            "CVT0025",
            ("Destination", snowflakeEtlPath),
            ("Error", ex.Message)));
    }
}
