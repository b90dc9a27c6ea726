/*
 * Scans the project's Power BI source folder for .pbit and .pbix archives and extracts each .pbit
 * into a per-run workspace. Members named DataModelSchema or UnappliedChanges are parsed as JSON,
 * with UTF-8 or UTF-16 detected, and rewritten as indented UTF-8. From these it derives table,
 * column, measure and partition metadata plus filtered connection hints, then moves each finished
 * extraction into its final folder. Extract drives the run: ValidateArchive checks member paths
 * and declared sizes before anything is written, ExtractOne builds one report, and
 * PublishDirectory swaps the result into place. One artifact lists every report and a catalog
 * built from the code unit registry; afterwards, output folders of reports not extracted in this
 * run are deleted and the run workspace is removed.
 */
using System.Collections.Immutable;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

public sealed class PowerBiExtractionService : IPowerBiExtractionService
{
    /// <summary>
    /// Substrings that mark a hint value as holding credentials. IsCredentialBearing rejects a
    /// value only when one of these is followed, after optional whitespace, by ':' or '='.
    /// </summary>
    private static readonly string[] SensitiveHintKeys =
        ["password", "passwd", "pwd", "token", "secret", "api_key", "apikey", "accountkey", "sharedaccesskey", "credential", "user id", "userid", "uid", "sig", "private_key"];
    /// <summary>
    /// Member file names, matched case-insensitively at any depth, that are parsed and rewritten
    /// under "normalized". Every other member is only copied raw.
    /// </summary>
    private static readonly HashSet<string> Utf16JsonMembers = new(StringComparer.OrdinalIgnoreCase) { "DataModelSchema", "UnappliedChanges" };
    /// <summary>
    /// At most 64 distinct hints are kept, and each "name=value" hint is at most 256 characters,
    /// with the value truncated to fit.
    /// </summary>
    internal const int MaxConnectionHintCount = 64;
    internal const int MaxConnectionHintLength = 256;

    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<PowerBiExtractionService> _logger;
    private readonly PowerBiExtractionLimits _limits;

    /// <summary>
    /// Uses PowerBiExtractionLimits.Default; the internal overload accepts other limits.
    /// </summary>
    public PowerBiExtractionService(ICodeUnitRegistryProvider registryProvider, IFileSystemService fileSystem, ILogger<PowerBiExtractionService> logger) : this(
        registryProvider, fileSystem, logger, PowerBiExtractionLimits.Default)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException if any dependency or the limits object is null.
    /// </summary>
    internal PowerBiExtractionService(ICodeUnitRegistryProvider registryProvider, IFileSystemService fileSystem, ILogger<PowerBiExtractionService> logger, PowerBiExtractionLimits limits)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(limits);
        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _logger = logger;
        _limits = limits;
    }

    /// <summary>
    /// Fails with ASM0037 for an invalid project, ASM0038 or ASM0039 when no report reached
    /// Extracted, and ASM0040 for any other exception. The artifact is written even in the ASM0038
    /// and ASM0039 cases.
    /// </summary>
    public Result<PowerBiExtractionOutput> Extract(PowerBiExtractionInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        // Declared outside the try block so the finally block can delete the workspace. It stays
        // null when validation fails first, so there is nothing to delete.
        string? runWorkspace = null;
        try
        {
            var projectValidation = ValidateProject(input.ProjectRoot);
            if (!projectValidation.Ok)
            {
                return Result<PowerBiExtractionOutput>.Failure(projectValidation.Error);
            }

            // A failed registry lookup does not stop extraction. It is logged as a warning and the
            // catalog stays empty.
            IReadOnlyList<CodeUnitRegistry.CodeUnit> codeUnits = Array.Empty<CodeUnitRegistry.CodeUnit>();
            var registryResult = _registryProvider.FindAll(input.ProjectRoot);
            if (!registryResult.Ok)
            {
                _logger.LogWarning("Power BI extraction could not load the code unit catalog ({Message}); continuing with an empty catalog.",
                    registryResult.Error?.Message ?? "unknown error");
            }
            else
            {
                // Null data is treated as an empty catalog.
                codeUnits = registryResult.Data ?? Array.Empty<CodeUnitRegistry.CodeUnit>();
            }

            var sourceDirectory = ProjectPaths.GetPowerBiSourceDirectory(input.ProjectRoot);
            // A fresh GUID gives every run its own workspace; the "N" format is 32 hex digits with
            // no hyphens. Pending and backup folders both live under it.
            runWorkspace = Path.Combine(ProjectPaths.GetPowerBiWorkingDirectory(input.ProjectRoot), $"run-{Guid.NewGuid():N}");
            _fileSystem.CreateDirectory(runWorkspace);

            var reports = new List<PowerBiExtractedReport>();
            // A missing source folder produces zero reports, which leads to the "No .pbit
            // templates were found" failure below.
            if (_fileSystem.DirectoryExists(sourceDirectory))
            {
                // Searches recursively and filters by extension case-insensitively. Sorting by
                // project-relative path with ordinal comparison keeps report order the same from
                // run to run, whatever order the file system returns.
                var archives = _fileSystem.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories)
                    .Where(path => string.Equals(Path.GetExtension(path), ".pbit", StringComparison.OrdinalIgnoreCase) ||
                                   string.Equals(Path.GetExtension(path), ".pbix", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(path => ProjectRelative(input.ProjectRoot, path), StringComparer.Ordinal)
                    .ToArray();
                foreach (var archive in archives)
                {
                    // Every archive yields exactly one report. A .pbix is never opened and gets an
                    // Unsupported report; a .pbit goes through ExtractOne.
                    reports.Add(string.Equals(Path.GetExtension(archive), ".pbix", StringComparison.OrdinalIgnoreCase) ?
                        UnsupportedPbix(input.ProjectRoot, archive) :
                        ExtractOne(input.ProjectRoot, archive, runWorkspace));
                }
            }

            // The artifact lists all reports, including Unsupported and Error ones.
            var artifact = new PowerBiExtractionArtifact
            {
                GeneratedAtUtc = input.GeneratedAtUtc,
                Reports = reports,
                CurCatalog = BuildCurCatalog(codeUnits)
            };
            var outputPath = ProjectPaths.GetPowerBiExtractionArtifactPath(input.ProjectRoot);
            // Written before success is checked, so the failure message below can point at the
            // artifact.
            WriteArtifact(outputPath, artifact);

            // Runs after the artifact is written. It deletes any earlier output folder whose key
            // is not an Extracted report in this run, for example the folder of an archive that
            // now fails or has been removed.
            ReconcileExtractedDirectories(input.ProjectRoot, reports);

            // The run succeeds only if at least one report was extracted.
            if (!reports.Any(report => report.Status == PowerBiExtractionStatus.Extracted))
            {
                var artifactPath = ProjectRelative(input.ProjectRoot, outputPath);
                // With reports present, the message joins their distinct error texts in order of
                // first appearance, so two .pbix files add the unsupported text once. With no
                // reports, the message names the source folder instead.
                var message = reports.Count > 0 ?
                    "No usable .pbit templates were found. " + string.Join(" ", reports.SelectMany(r => r.Errors).Distinct(StringComparer.Ordinal)) + " Artifact: " + artifactPath + "." :
                    "No .pbit templates were found under '" + ProjectRelative(input.ProjectRoot, sourceDirectory) + "'. Artifact: " + artifactPath + ".";
                // Returns ASM0038 if any report carries it, meaning bad archive content; otherwise
                // returns ASM0039.
                return Result<PowerBiExtractionOutput>.Failure(reports.Any(report => report.ErrorCode == "ASM0038") ? "ASM0038" : "ASM0039", message);
            }
            return Result<PowerBiExtractionOutput>.Success(new PowerBiExtractionOutput { OutputPath = outputPath, Artifact = artifact });
        }
        catch (Exception ex)
        {
            // The exception message goes through Sanitize before it enters the result.
            _logger.LogError(ex, "Power BI extraction failed.");
            return Result<PowerBiExtractionOutput>.Failure("ASM0040", $"Power BI extraction failed: {PowerBiDiagnosticText.Sanitize(ex.Message)}");
        }
        finally
        {
            // Removes the whole run workspace, including pending and backup folders, whether the
            // run succeeded or not.
            if (runWorkspace is not null)
            {
                _fileSystem.TryDeleteDirectory(runWorkspace, recursive: true);
            }
        }
    }

    /// <summary>
    /// Null, blank and nonexistent roots all get the same message. Registry initialization is
    /// checked only after the folder exists.
    /// </summary>
    private Result ValidateProject(string? projectRoot)
    {
        if (string.IsNullOrWhiteSpace(projectRoot) || !_fileSystem.DirectoryExists(projectRoot))
        {
            return Result.Failure("ASM0037", "A valid project root is required.");
        }
        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result.Failure("ASM0037", $"Registry is not initialized under '{projectRoot}'.");
        }
        return Result.Success();
    }

    /// <summary>
    /// The report has no hash, no members and no ErrorCode; only the error text is set.
    /// </summary>
    private PowerBiExtractedReport UnsupportedPbix(string projectRoot, string path)
    {
        var sourcePath = ProjectRelative(projectRoot, path);
        return new PowerBiExtractedReport
        {
            ReportKey = PowerBiIdentity.ReportKey(sourcePath),
            Name = Path.GetFileNameWithoutExtension(path),
            SourcePath = sourcePath,
            Status = PowerBiExtractionStatus.Unsupported,
            Errors = [".pbix files are unsupported; provide the corresponding .pbit template."]
        };
    }

    /// <summary>
    /// Returns an Error report with ASM0038 for invalid archive content, and one with no code for
    /// read or write failures. Any other exception reaches the catch-all in Extract and fails the
    /// whole run.
    /// </summary>
    private PowerBiExtractedReport ExtractOne(string projectRoot, string archivePath, string runWorkspace)
    {
        var sourcePath = ProjectRelative(projectRoot, archivePath);
        var reportKey = PowerBiIdentity.ReportKey(sourcePath);
        // Stays null if the file cannot be read for hashing, so error reports may carry no hash.
        string? hash = null;
        try
        {
            // The hash covers the whole file from its own read, and that stream is closed before
            // the file is reopened as a zip.
            using (var hashInput = _fileSystem.OpenRead(archivePath))
            {
                // 64 lowercase hex characters.
                hash = Convert.ToHexString(SHA256.HashData(hashInput)).ToLowerInvariant();
            }

            using var stream = _fileSystem.OpenRead(archivePath);
            using var archive = new ZipArchive(stream, ZipArchiveMode.Read, leaveOpen: false);
            // Validation runs before anything is written, so a rejected archive leaves no pending
            // folder behind.
            var archiveValidation = ValidateArchive(archive, out var normalizedPaths);
            if (!archiveValidation.Ok)
            {
                // Uses the error details if present and falls back to the message.
                return ErrorReport(reportKey, archivePath, sourcePath, hash, archiveValidation.Error!.Details ?? archiveValidation.Error.Message, "ASM0038");
            }

            // The final folder is named by the report key taken from the project-relative path.
            // All work happens under pendingDirectory in the run workspace and is moved into place
            // only once complete.
            var finalExtractionDirectory = Path.Combine(ProjectPaths.GetPowerBiExtractionDirectory(projectRoot), reportKey);
            var pendingDirectory = Path.Combine(runWorkspace, reportKey + ".pending");
            var rawDirectory = Path.Combine(pendingDirectory, "raw");
            var normalizedDirectory = Path.Combine(pendingDirectory, "normalized");
            // Both subfolders are created even when nothing gets normalized, so published output
            // always has a "normalized" folder.
            _fileSystem.CreateDirectory(rawDirectory);
            _fileSystem.CreateDirectory(normalizedDirectory);
            var members = new List<PowerBiArchiveMember>();
            // Keyed by normalized member path. The documents are owned here and disposed in the
            // inner finally block.
            var normalizedJson = new Dictionary<string, JsonDocument>(StringComparer.Ordinal);
            var errors = new List<string>();
            var warnings = new List<string>();
            // One running total is passed by ref into every copy, so the bounded copy sees the
            // whole archive's decompressed bytes, not just the current entry's.
            long totalUncompressedBytes = 0;
            try
            {
                // Pairs each entry with the path ValidateArchive normalized for it, in the same
                // order. The lists line up because validation produced one path per entry, folder
                // entries included.
                foreach (var (entry, normalizedPath) in archive.Entries.Zip(normalizedPaths))
                {
                    // Folder entries are skipped here, but they still use a slot in
                    // normalizedPaths, which keeps the pairing aligned.
                    if (entry.FullName.EndsWith('/') || entry.FullName.EndsWith('\\')) continue;
                    // SafeDestination throws InvalidDataException if the path resolves outside
                    // "raw"; the outer catch turns that into an ASM0038 report.
                    var rawDestination = SafeDestination(rawDirectory, normalizedPath);
                    _fileSystem.CreateDirectory(RequireParentDirectory(rawDestination));
                    using (var source = entry.Open())
                    using (var destination = _fileSystem.OpenWrite(rawDestination))
                    {
                        // Bytes pass through PowerBiBoundedCopy with the limits and the shared
                        // total instead of being extracted directly.
                        PowerBiBoundedCopy.Copy(source, destination, _limits, ref totalUncompressedBytes);
                    }

                    string? normalizedName = null;
                    string? normalizationError = null;
                    // Matched on file name only, so "Report/DataModelSchema" qualifies as well as
                    // a top-level member.
                    if (Utf16JsonMembers.Contains(Path.GetFileName(normalizedPath)))
                    {
                        // ".json" is appended, so DataModelSchema becomes DataModelSchema.json
                        // under "normalized".
                        var normalizedDestination = SafeDestination(normalizedDirectory, normalizedPath + ".json");
                        JsonDocument? document = null;
                        try
                        {
                            // Parsed from the raw copy already on disk, not from the zip stream.
                            document = ReadJsonDocument(rawDestination);
                            normalizedName = normalizedPath + ".json";
                            _fileSystem.CreateDirectory(RequireParentDirectory(normalizedDestination));
                            WriteNormalizedJson(normalizedDestination, document);
                            // Ownership moves into the dictionary, and clearing the local stops
                            // the finally block from disposing it. ValidateArchive already
                            // rejected duplicate paths, so Add cannot meet an existing key.
                            normalizedJson.Add(normalizedPath, document);
                            document = null;
                        }
                        catch (Exception error) when (error is JsonException or DecoderFallbackException or IOException or UnauthorizedAccessException)
                        {
                            // A member that fails to normalize is recorded as an error on the
                            // report but does not stop extraction. Any partly written .json is
                            // deleted so it is not published.
                            normalizedName = null;
                            if (_fileSystem.FileExists(normalizedDestination)) _fileSystem.DeleteFile(normalizedDestination);
                            // Only the exception type name is included, not its message.
                            normalizationError = $"Could not normalize '{PowerBiDiagnosticText.Sanitize(normalizedPath)}' as JSON ({error.GetType().Name}).";
                            errors.Add(normalizationError);
                        }
                        finally
                        {
                            // Disposes the document only when parsing succeeded but a later step
                            // threw.
                            document?.Dispose();
                        }
                    }
                    // Paths are recorded where the files will sit after publishing, not in the
                    // pending folder. The byte counts are the sizes declared in the zip header.
                    members.Add(new PowerBiArchiveMember
                    {
                        Path = normalizedPath,
                        RawPath = ProjectRelative(projectRoot, Path.Combine(finalExtractionDirectory, "raw", normalizedPath)),
                        NormalizedPath = normalizedName is null ? null : ProjectRelative(projectRoot, Path.Combine(finalExtractionDirectory, "normalized", normalizedName)),
                        NormalizationError = normalizationError,
                        CompressedBytes = entry.CompressedLength,
                        UncompressedBytes = entry.Length
                    });
                }

                // Runs after all members are copied, because the Connections member is read from
                // the raw folder on disk.
                var metadata = DeriveMetadata(normalizedJson, archive, rawDirectory, warnings);
                // Warns when no DataModelSchema was parsed, whether it was absent or failed to
                // normalize.
                if (!normalizedJson.Keys.Any(path => string.Equals(Path.GetFileName(path), "DataModelSchema", StringComparison.OrdinalIgnoreCase)))
                {
                    warnings.Add("No valid DataModelSchema was available; model tables, columns, measures, and partitions are empty.");
                }

                // Publishes after all members are written and metadata is derived. Normalization
                // errors do not block publishing.
                PublishDirectory(pendingDirectory, finalExtractionDirectory, runWorkspace);
                return new PowerBiExtractedReport
                {
                    ReportKey = reportKey,
                    Name = Path.GetFileNameWithoutExtension(archivePath),
                    SourcePath = sourcePath,
                    ArchiveSha256 = hash,
                    Status = PowerBiExtractionStatus.Extracted,
                    Errors = errors,
                    Warnings = warnings,
                    RawPath = ProjectRelative(projectRoot, Path.Combine(finalExtractionDirectory, "raw")),
                    NormalizedPath = ProjectRelative(projectRoot, Path.Combine(finalExtractionDirectory, "normalized")),
                    Members = members.OrderBy(member => member.Path, StringComparer.Ordinal).ToArray(),
                    Metadata = metadata
                };
            }
            catch
            {
                // On any failure the pending folder is removed and the exception is rethrown, to
                // the outer catches or to Extract.
                _fileSystem.TryDeleteDirectory(pendingDirectory, recursive: true);
                throw;
            }
            finally
            {
                // Disposes every parsed document on both success and failure; the returned
                // metadata holds only strings read out of them.
                foreach (var document in normalizedJson.Values) document.Dispose();
            }
        }
        catch (Exception ex) when (ex is InvalidDataException or JsonException)
        {
            var hint = PowerBiDiagnosticText.Sanitize(ex.Message);
            return ErrorReport(reportKey, archivePath, sourcePath, hash, hint, errorCode: "ASM0038");
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Read and write failures produce an Error report with no error code. If those are the
            // only failures, Extract returns ASM0039.
            return ErrorReport(reportKey, archivePath, sourcePath, hash, $"Template could not be read or written ({ex.GetType().Name}).");
        }
    }

    /// <summary>
    /// On every failure normalizedPaths is empty. On success it holds one normalized path per
    /// entry, in entry order.
    /// </summary>
    private Result ValidateArchive(ZipArchive archive, out IReadOnlyList<string> normalizedPaths)
    {
        if (archive.Entries.Count == 0)
        {
            normalizedPaths = Array.Empty<string>();
            return Result.Failure("ASM0038", "Archive contains no members.");
        }
        // The entry count is checked first, with zero sizes, so an archive with too many entries
        // is rejected before any path is normalized.
        var count = PowerBiArchiveSafety.ValidateLimits(archive.Entries.Count, 0, 0, _limits);
        if (!count.Ok)
        {
            normalizedPaths = Array.Empty<string>();
            return count;
        }

        var paths = new List<string>(archive.Entries.Count);
        // Compared case-insensitively, so entries that differ only by case are rejected as
        // duplicates.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        long declaredTotal = 0, largest = 0;
        foreach (var entry in archive.Entries)
        {
            if (!PowerBiArchiveSafety.NormalizeMemberPath(entry.FullName).TryRead(out var normalized, out var error))
            {
                normalizedPaths = Array.Empty<string>();
                return Result.Failure(error);
            }
            if (!seen.Add(normalized))
            {
                normalizedPaths = Array.Empty<string>();
                return Result.Failure("ASM0038", $"Archive contains duplicate normalized destination '{PowerBiDiagnosticText.Sanitize(normalized)}'.");
            }
            paths.Add(normalized);
            // Uses the declared Length from the zip header. Actual decompressed bytes are checked
            // separately during the copy.
            largest = Math.Max(largest, entry.Length);
            // Stops at the first oversized member and passes the current figures to ValidateLimits
            // to build the failure.
            if (entry.Length > _limits.MaxMemberBytes)
            {
                normalizedPaths = Array.Empty<string>();
                return PowerBiArchiveSafety.ValidateLimits(archive.Entries.Count, largest, declaredTotal + entry.Length, _limits);
            }
            declaredTotal += entry.Length;
            // Example: with a total limit of 100 and entries of 60 and 50, declaredTotal becomes
            // 110 after the second entry and validation stops there.
            if (declaredTotal > _limits.MaxTotalBytes)
            {
                normalizedPaths = Array.Empty<string>();
                return PowerBiArchiveSafety.ValidateLimits(archive.Entries.Count, largest, declaredTotal, _limits);
            }
        }

        normalizedPaths = paths;
        // Last check, with the entry count, largest member and declared total together.
        return PowerBiArchiveSafety.ValidateLimits(archive.Entries.Count, largest, declaredTotal, _limits);
    }

    /// <summary>
    /// Parses the file directly when it is UTF-8. Otherwise it transcodes to strict UTF-8, so
    /// invalid bytes raise DecoderFallbackException, which callers catch.
    /// </summary>
    private JsonDocument ReadJsonDocument(string rawPath)
    {
        using var stream = _fileSystem.OpenRead(rawPath);
        var detection = DetectJsonEncoding(stream);
        var encoding = detection.Encoding;
        var preambleBytes = detection.PreambleBytes;
        // Skips any byte order mark; DetectJsonEncoding left the position at 0.
        stream.Position = preambleBytes;
        // Every UTF8Encoding instance uses code page 65001, whatever its options.
        if (encoding.CodePage == Encoding.UTF8.CodePage)
        {
            return JsonDocument.Parse(stream);
        }

        using var utf8Stream = Encoding.CreateTranscodingStream(stream, encoding, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false, throwOnInvalidBytes: true));
        // JsonDocument.Parse reads the whole stream before returning, so the document stays usable
        // after both streams are disposed.
        return JsonDocument.Parse(utf8Stream);
    }

    /// <summary>
    /// Checks for a UTF-8, UTF-16LE or UTF-16BE byte order mark and returns its length in bytes.
    /// Without one, it infers the encoding from where zero bytes fall in the first 64 bytes and
    /// returns 0. It always leaves the stream at position 0.
    /// </summary>
    private static (Encoding Encoding, int PreambleBytes) DetectJsonEncoding(Stream stream)
    {
        Span<byte> preamble = stackalloc byte[64];
        // Read may return fewer than 64 bytes, so count bounds every check below.
        var count = stream.Read(preamble);
        stream.Position = 0;
        if (count >= 3 && preamble[0] == 0xEF && preamble[1] == 0xBB && preamble[2] == 0xBF)
            return (new UTF8Encoding(false, throwOnInvalidBytes: true), 3);
        if (count >= 2 && preamble[0] == 0xFF && preamble[1] == 0xFE)
            return (new UnicodeEncoding(false, byteOrderMark: false, throwOnInvalidBytes: true), 2);
        if (count >= 2 && preamble[0] == 0xFE && preamble[1] == 0xFF)
            return (new UnicodeEncoding(true, byteOrderMark: false, throwOnInvalidBytes: true), 2);
        // ASCII-range characters in UTF-16LE put the zero byte at odd indexes, and in big-endian
        // at even ones. For example, '{' '"' in UTF-16LE is 7B 00 22 00: two zeros at odd indexes,
        // so little-endian.
        int oddZeroes = 0, evenZeroes = 0;
        for (var index = 0; index < count; ++index)
        {
            if (preamble[index] != 0)
                continue;
            if (index % 2 == 0) evenZeroes += 1;
            else oddZeroes += 1;
        }
        if (oddZeroes > evenZeroes && oddZeroes > 0) return (new UnicodeEncoding(false, byteOrderMark: false, throwOnInvalidBytes: true), 0);
        if (evenZeroes > oddZeroes && evenZeroes > 0) return (new UnicodeEncoding(true, byteOrderMark: false, throwOnInvalidBytes: true), 0);
        // No zero bytes, or equal counts at odd and even indexes, falls back to strict UTF-8.
        return (new UTF8Encoding(false, throwOnInvalidBytes: true), 0);
    }

    /// <summary>
    /// Writes indented UTF-8 with no byte order mark. The writer is declared after the output
    /// stream, so it is disposed and flushed first.
    /// </summary>
    private void WriteNormalizedJson(string path, JsonDocument document)
    {
        using var output = _fileSystem.OpenWrite(path);
        using var writer = new Utf8JsonWriter(output, new JsonWriterOptions { Indented = true });
        document.RootElement.WriteTo(writer);
    }

    /// <summary>
    /// Tables come from the first DataModelSchema in ordinal path order. Hints come from partition
    /// M expressions and from the first Connections member.
    /// </summary>
    private PowerBiStructuredMetadata DeriveMetadata(IReadOnlyDictionary<string, JsonDocument> normalizedJson, ZipArchive archive, string rawDirectory, ICollection<string> warnings)
    {
        var tables = new List<PowerBiModelTable>();
        var hints = new SortedSet<string>(StringComparer.Ordinal);
        // For example, with "a/DataModelSchema" and "b/DataModelSchema" both parsed, "a/…" is used
        // and a warning names it.
        var dataModels = normalizedJson.Where(pair => string.Equals(Path.GetFileName(pair.Key), "DataModelSchema", StringComparison.OrdinalIgnoreCase)).OrderBy(pair => pair.Key, StringComparer.Ordinal).ToArray();
        if (dataModels.Length > 1) warnings.Add($"Multiple DataModelSchema members were found; metadata uses '{PowerBiDiagnosticText.Sanitize(dataModels[0].Key)}'.");
        // On an empty array, FirstOrDefault returns a default pair whose Value is null, so the
        // table block is skipped.
        var dataModel = dataModels.FirstOrDefault().Value;
        if (dataModel is not null)
        {
            var root = dataModel.RootElement;
            // Accepts a root that wraps the model in a "model" property, or a root that is the
            // model itself.
            var model = root.TryGetProperty("model", out var modelElement) ? modelElement : root;
            if (model.TryGetProperty("tables", out var tablesElement) && tablesElement.ValueKind == JsonValueKind.Array)
            {
                foreach (var tableElement in tablesElement.EnumerateArray())
                {
                    var columns = ReadNamedItems(tableElement, "columns");
                    var measures = ReadExpressionItems(tableElement, "measures");
                    var partitions = ReadPartitions(tableElement);
                    // Each non-blank partition expression may give one function-name hint, stored
                    // under the "MSource" name.
                    foreach (var expression in partitions.Select(partition => partition.Expression).Where(expression => !string.IsNullOrWhiteSpace(expression)))
                    {
                        if (ExpressionHint(expression!) is { } hint)
                        {
                            TryAddHint("MSource", hint, hints);
                        }
                    }
                    tables.Add(new PowerBiModelTable
                    {
                        Name = GetString(tableElement, "name") ?? string.Empty,
                        Columns = columns,
                        Measures = measures,
                        Partitions = partitions
                    });
                }
            }
        }

        // Connections is not in Utf16JsonMembers, so it is found among the archive entries by file
        // name and read from its raw copy on disk.
        var connectionEntries = archive.Entries.Where(entry =>
            !entry.FullName.EndsWith('/') && !entry.FullName.EndsWith('\\') &&
            string.Equals(Path.GetFileName(entry.FullName), "Connections", StringComparison.OrdinalIgnoreCase))
            .OrderBy(entry => entry.FullName, StringComparer.Ordinal).ToArray();
        if (connectionEntries.Length > 1) warnings.Add($"Multiple Connections members were found; hints use '{PowerBiDiagnosticText.Sanitize(connectionEntries[0].FullName)}'.");
        var connectionEntry = connectionEntries.FirstOrDefault();
        // Read only when its declared size is within the per-member limit.
        if (connectionEntry is not null && connectionEntry.Length <= _limits.MaxMemberBytes)
        {
            // Normalization of this same name already succeeded in ValidateArchive, which is why
            // Data is taken without a check.
            var connectionPath = PowerBiArchiveSafety.NormalizeMemberPath(connectionEntry.FullName).Data!;
            var destination = SafeDestination(rawDirectory, connectionPath);
            TryCollectConnectionHints(destination, hints, warnings, connectionPath);
        }
        return new PowerBiStructuredMetadata
        {
            Tables = tables.OrderBy(table => table.Name, StringComparer.Ordinal).ToArray(),
            ConnectionHints = [.. hints.Take(MaxConnectionHintCount)]
        };
    }

    /// <summary>
    /// Read or parse failures become warnings rather than errors.
    /// </summary>
    private void TryCollectConnectionHints(string path, ISet<string> hints, ICollection<string> warnings, string memberPath)
    {
        try
        {
            using var document = ReadJsonDocument(path);
            CollectSafeHintFields(document.RootElement, hints);
        }
        catch (Exception ex) when (ex is JsonException or DecoderFallbackException or IOException or UnauthorizedAccessException)
        {
            warnings.Add($"Could not read connection hints from '{PowerBiDiagnosticText.Sanitize(memberPath)}' ({ex.GetType().Name}).");
        }
    }

    /// <summary>
    /// Walks the tree recursively. A string property with an allowed name becomes a hint, and every
    /// other property value is descended into. The cap is checked on every call, so the walk stops
    /// adding once 64 hints exist.
    /// </summary>
    private static void CollectSafeHintFields(JsonElement element, ISet<string> hints)
    {
        if (hints.Count >= MaxConnectionHintCount) return;
        if (element.ValueKind == JsonValueKind.Object)
        {
            foreach (var property in element.EnumerateObject())
            {
                if (property.Value.ValueKind == JsonValueKind.String && IsAllowedHintName(property.Name))
                {
                    TryAddHint(property.Name, property.Value.GetString(), hints);
                }
                else CollectSafeHintFields(property.Value, hints);
            }
        }
        else if (element.ValueKind == JsonValueKind.Array)
        {
            foreach (var child in element.EnumerateArray()) CollectSafeHintFields(child, hints);
        }
    }

    /// <summary>
    /// Names are compared case-insensitively; the hint keeps the property name as written.
    /// </summary>
    private static bool IsAllowedHintName(string name) =>
        name.Equals("Name", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("Server", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("Database", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("DataSource", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("Provider", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("Type", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Example: for "Server" (6 characters), the value may be up to 256 − 6 − 1 = 249 characters,
    /// so "Server=value" never exceeds 256.
    /// </summary>
    private static void TryAddHint(string name, string? value, ISet<string> hints)
    {
        if (hints.Count >= MaxConnectionHintCount || string.IsNullOrWhiteSpace(value) || IsCredentialBearing(value)) return;
        // Control characters such as embedded line breaks are removed after trimming.
        var cleaned = new string(value.Trim().Where(character => !char.IsControl(character)).ToArray());
        // Preserve the field name/delimiter contract when the value itself reaches the limit.
        var maxValueLength = MaxConnectionHintLength - name.Length - 1;
        // A name of 255 or more characters, or a value made only of control characters, is
        // dropped.
        if (maxValueLength <= 0 || cleaned.Length == 0) return;
        if (cleaned.Length > maxValueLength) cleaned = cleaned[..maxValueLength];
        hints.Add($"{name}={cleaned}");
    }

    /// <summary>
    /// Example: "Server=x;Password = y" finds "password", skips the space, sees '=', and returns
    /// true. "pwdless" fails because 'l' follows the key.
    /// </summary>
    private static bool IsCredentialBearing(string value)
    {
        foreach (var key in SensitiveHintKeys)
        {
            var searchFrom = 0;
            while (searchFrom < value.Length)
            {
                var index = value.IndexOf(key, searchFrom, StringComparison.OrdinalIgnoreCase);
                if (index < 0) break;
                var valueIndex = index + key.Length;
                while (valueIndex < value.Length && char.IsWhiteSpace(value[valueIndex])) valueIndex += 1;
                if (valueIndex < value.Length && value[valueIndex] is ':' or '=') return true;
                // Advancing by one character also catches overlapping occurrences of the key.
                searchFrom = index + 1;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns empty for a missing or non-array property. A missing name becomes an empty string,
    /// and items are sorted by name with ordinal comparison.
    /// </summary>
    private static IReadOnlyList<PowerBiNamedItem> ReadNamedItems(JsonElement parent, string propertyName)
    {
        if (!parent.TryGetProperty(propertyName, out var array) || array.ValueKind != JsonValueKind.Array) return Array.Empty<PowerBiNamedItem>();
        return array.EnumerateArray().Select(item => new PowerBiNamedItem { Name = GetString(item, "name") ?? string.Empty })
            .OrderBy(item => item.Name, StringComparer.Ordinal).ToArray();
    }

    private static IReadOnlyList<PowerBiExpressionItem> ReadExpressionItems(JsonElement parent, string propertyName)
    {
        if (!parent.TryGetProperty(propertyName, out var array) || array.ValueKind != JsonValueKind.Array) return Array.Empty<PowerBiExpressionItem>();
        // Same shape as ReadNamedItems, with each item's expression added.
        return array.EnumerateArray().Select(item => new PowerBiExpressionItem { Name = GetString(item, "name") ?? string.Empty, Expression = ReadExpression(item) })
            .OrderBy(item => item.Name, StringComparer.Ordinal).ToArray();
    }

    private static IReadOnlyList<PowerBiExpressionItem> ReadPartitions(JsonElement table)
    {
        if (!table.TryGetProperty("partitions", out var array) || array.ValueKind != JsonValueKind.Array) return Array.Empty<PowerBiExpressionItem>();
        return array.EnumerateArray().Select(item =>
        {
            // Reads the expression from the partition's "source" object when present, otherwise
            // from the partition itself.
            var source = item.TryGetProperty("source", out var sourceElement) ? ReadExpression(sourceElement) : ReadExpression(item);
            return new PowerBiExpressionItem { Name = GetString(item, "name") ?? string.Empty, Expression = source };
        }).OrderBy(item => item.Name, StringComparer.Ordinal).ToArray();
    }

    /// <summary>
    /// A string is returned as is, and an array has its string elements joined with
    /// Environment.NewLine, other elements dropped. Any other kind returns raw JSON text, and a
    /// missing property returns null.
    /// </summary>
    private static string? ReadExpression(JsonElement item)
    {
        if (!item.TryGetProperty("expression", out var expression)) return null;
        return expression.ValueKind switch
        {
            JsonValueKind.String => expression.GetString(),
            JsonValueKind.Array => string.Join(Environment.NewLine, expression.EnumerateArray()
                .Where(value => value.ValueKind == JsonValueKind.String)
                .Select(value => value.GetString())),
            _ => expression.GetRawText()
        };
    }

    /// <summary>
    /// Takes the text before the first '(' and keeps what follows the last '=', '\n' or '\r',
    /// trimmed. The result must be 1 to 128 letters, digits, '.' or '_'. Example: "let\n  Source =
    /// Sql.Database(\"s\")" gives "Sql.Database". No '(' or a leading '(' gives null.
    /// </summary>
    private static string? ExpressionHint(string expression)
    {
        var openParen = expression.IndexOf('(');
        if (openParen <= 0) return null;
        var prefix = expression[..openParen];
        var equals = Math.Max(prefix.LastIndexOf('='), Math.Max(prefix.LastIndexOf('\n'), prefix.LastIndexOf('\r')));
        var candidate = prefix[(equals + 1)..].Trim();
        return candidate.Length > 0 && candidate.Length <= 128 && candidate.All(character => char.IsLetterOrDigit(character) || character == '.' || character == '_') ? candidate : null;
    }

    private static string? GetString(JsonElement element, string propertyName) =>
        element.TryGetProperty(propertyName, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>
    /// Skips units with a blank Id. Enum values become strings, a missing Kind becomes "unknown",
    /// and entries are sorted by Id with ordinal comparison.
    /// </summary>
    private static IReadOnlyList<PowerBiCurCatalogEntry> BuildCurCatalog(IReadOnlyList<CodeUnitRegistry.CodeUnit> codeUnits) =>
        codeUnits.Where(unit => !string.IsNullOrWhiteSpace(unit.Id)).Select(unit => new PowerBiCurCatalogEntry
        {
            Id = unit.Id!,
            Kind = unit.Kind?.ToString() ?? "unknown",
            IsMissing = unit.IsMissing ?? false,
            Source = unit.Source is null ? null : new PowerBiCurSourceIdentity
            {
                ObjectType = unit.Source.ObjectType?.ToString(),
                Name = unit.Source.Name,
                Platform = unit.Source.Platform?.ToString(),
                CustomKind = unit.Source.CustomKind,
                Database = unit.Source.Database,
                Schema = unit.Source.Schema
            }
        }).OrderBy(unit => unit.Id, StringComparer.Ordinal).ToArray();

    private void WriteArtifact(string outputPath, PowerBiExtractionArtifact artifact) => PowerBiArtifactWriter.Write(_fileSystem, outputPath, artifact);
    /// <summary>
    /// Throws for a path that has no parent folder, such as a root.
    /// </summary>
    private string RequireParentDirectory(string path) => _fileSystem.GetDirectoryName(path) is { Length: > 0 } parent ? parent : throw new ArgumentException($"'{path}' does not include a parent directory.", nameof(path));

    /// <summary>
    /// Moves any existing final folder to a backup in the run workspace before moving the new one
    /// in. If that move fails, the backup is restored only when the final folder is absent and the
    /// backup still exists. A leftover backup is removed along with the workspace.
    /// </summary>
    private void PublishDirectory(string temporaryDirectory, string finalDirectory, string runWorkspace)
    {
        var parent = RequireParentDirectory(finalDirectory);
        if (!_fileSystem.DirectoryExists(parent)) _fileSystem.CreateDirectory(parent);
        var backup = Path.Combine(runWorkspace, Path.GetFileName(finalDirectory) + ".backup");
        var hadFinal = _fileSystem.DirectoryExists(finalDirectory);
        if (hadFinal) _fileSystem.MoveDirectory(finalDirectory, backup);
        try
        {
            _fileSystem.MoveDirectory(temporaryDirectory, finalDirectory);
            if (hadFinal) _fileSystem.TryDeleteDirectory(backup, recursive: true);
        }
        catch
        {
            if (hadFinal && !_fileSystem.DirectoryExists(finalDirectory) && _fileSystem.DirectoryExists(backup)) _fileSystem.MoveDirectory(backup, finalDirectory);
            throw;
        }
    }

    /// <summary>
    /// Looks only at folders directly under the extraction folder and compares their names
    /// ordinally with the keys of extracted reports.
    /// </summary>
    private void ReconcileExtractedDirectories(string projectRoot, IReadOnlyList<PowerBiExtractedReport> reports)
    {
        var extractionDirectory = ProjectPaths.GetPowerBiExtractionDirectory(projectRoot);
        if (!_fileSystem.DirectoryExists(extractionDirectory)) return;
        var activeKeys = reports.Where(report => report.Status == PowerBiExtractionStatus.Extracted).Select(report => report.ReportKey).ToHashSet(StringComparer.Ordinal);
        foreach (var directory in _fileSystem.GetDirectories(extractionDirectory))
        {
            if (!activeKeys.Contains(Path.GetFileName(directory))) _fileSystem.DeleteDirectory(directory, recursive: true);
        }
    }

    /// <summary>
    /// Example: root "/p/raw" and member "../a" resolve to "/p/a", which does not start with
    /// "/p/raw/", so it throws. The trailing separator also keeps "/p/raw2/x" from matching
    /// "/p/raw".
    /// </summary>
    private static string SafeDestination(string root, string memberPath)
    {
        var destination = Path.GetFullPath(Path.Combine(root, memberPath.Replace('/', Path.DirectorySeparatorChar)));
        var normalizedRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        if (!destination.StartsWith(normalizedRoot, StringComparison.Ordinal))
        {
            throw new InvalidDataException($"Archive member '{PowerBiDiagnosticText.Sanitize(memberPath)}' resolves outside the extraction directory.");
        }
        return destination;
    }

    /// <summary>
    /// The error code is optional; read and write failures pass none.
    /// </summary>
    private static PowerBiExtractedReport ErrorReport(string reportKey, string archivePath, string sourcePath, string? hash, string error, string? errorCode = null) => new()
    {
        ReportKey = reportKey,
        Name = Path.GetFileNameWithoutExtension(archivePath),
        SourcePath = sourcePath,
        ArchiveSha256 = hash,
        Status = PowerBiExtractionStatus.Error,
        ErrorCode = errorCode,
        Errors = [error]
    };
    /// <summary>
    /// All recorded paths use forward slashes on every operating system.
    /// </summary>
    private static string ProjectRelative(string projectRoot, string path) => Path.GetRelativePath(projectRoot, path).Replace('\\', '/');
}
