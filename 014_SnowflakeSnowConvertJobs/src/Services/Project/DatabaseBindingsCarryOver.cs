using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Core;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Carries a project's database bindings file across a regeneration. <see cref="Snapshot"/>
/// captures the file before it is regenerated, and <see cref="Restore"/> merges the captured
/// bindings back into the regenerated file.
/// </summary>
public static class DatabaseBindingsCarryOver
{
    /// <summary>The fixed file name of the bindings file.</summary>
    public const string FileName = "database-bindings.yaml";

    /// <summary>The on-disk location of the bindings sidecar under a project root.</summary>
    public static string BindingsFilePath(string projectRoot) =>
        Path.Combine(projectRoot, ProjectPaths.Bindings, FileName);

    /// <summary>
    /// The <c>source:</c> section of the project's bindings file as a case-insensitive map,
    /// with keys and values trimmed.
    /// </summary>
    /// <remarks>
    /// Empty when the project root is blank, the file is missing, unreadable or does not
    /// parse. Entries with a blank key or value are skipped.
    /// </remarks>
    public static IReadOnlyDictionary<string, string> ReadSourceMap(IFileSystemService fileSystem, string? projectRoot)
    {
        var empty = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (string.IsNullOrWhiteSpace(projectRoot)) return empty;

        var path = BindingsFilePath(projectRoot);
        try
        {
            if (!fileSystem.FileExists(path)) return empty;
            // A null line array is joined as an empty document, which parses with no sections and
            // so yields the empty map.
            var read = Parse(string.Join("\n", fileSystem.ReadAllLines(path) ?? []), "CVT0042", path);
            if (!read.Ok || read.Data?.Source == null) return empty;

            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (token, physical) in read.Data.Source)
            {
                // Keys are trimmed after the blank check, so " a " and "A" collapse into one
                // entry; the later one in file order wins.
                if (!string.IsNullOrWhiteSpace(token) && !string.IsNullOrWhiteSpace(physical))
                    map[token.Trim()] = physical.Trim();
            }
            return map;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // A file that cannot be read is treated as absent.
            return empty;
        }
    }

    /// <summary>
    /// The bindings file's text exactly as it stands on disk, or <c>null</c> when no such
    /// file exists. Fails when the file cannot be read or does not parse.
    /// <para>
    /// Capture this BEFORE the bindings file is regenerated, and hand it to
    /// <see cref="Restore"/> afterwards — <see cref="Snapshot"/> and <see cref="Restore"/>
    /// are one pair.
    /// </para>
    /// </summary>
    public static Result<string?> Snapshot(IFileSystemService fileSystem, string? projectRoot)
    {
        var path = BindingsFilePath(projectRoot!);
        try
        {
            if (!fileSystem.FileExists(path)) return Result<string?>.Success(null);

            // Lines are rejoined with "\n" whatever the file's original line endings were, so the
            // snapshot text may differ from the raw bytes on disk.
            var yaml = string.Join("\n", fileSystem.ReadAllLines(path));
            var parsed = Parse(yaml, "CVT0042", path);
            // The text is only validated here; an unparsable file fails now rather than later,
            // during the merge in Restore.
            return parsed.Ok ? Result<string?>.Success(yaml)
                             : Result<string?>.Failure(parsed.Error!);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<string?>.Failure("CVT0041", ("Path", path), ("Error", ex.Message));
        }
    }

    /// <summary>
    /// Merge the previously captured bindings into the regenerated bindings file and write
    /// the union back.
    /// <para>
    /// Within the <c>source:</c> and <c>snow:</c> sections the previous value wins for a key
    /// both documents hold (matched case-insensitively); a key the regenerated file lacks is
    /// added. The <c>placeholders:</c> lists are combined without duplicates and sorted.
    /// See <see cref="MergeSection"/>.
    /// </para>
    /// </summary>
    /// <param name="projectRoot">The project folder.</param>
    /// <param name="previous">
    /// The bindings text captured by <see cref="Snapshot"/> before the file was regenerated.
    /// </param>
    /// <returns>
    /// <c>true</c> when a union was written; <c>false</c> when there was nothing to carry —
    /// no previous text, no regenerated file, or a union identical to the regenerated file.
    /// </returns>
    public static Result<bool> Restore(IFileSystemService fileSystem, string? projectRoot, string? previous)
    {
        var path = BindingsFilePath(projectRoot!);
        try
        {
            // A blank snapshot means there was no file before the regeneration, so there is
            // nothing to carry over.
            if (string.IsNullOrWhiteSpace(previous) || !fileSystem.FileExists(path))
                return Result<bool>.Success(false);

            var regenerated = string.Join("\n", fileSystem.ReadAllLines(path));
            var merged = Merge(previous, regenerated, path);
            if (!merged.Ok) return Result<bool>.Failure(merged.Error!);
            // Null means the regenerated file already equals the union, so the write is skipped
            // and the file is left untouched.
            if (merged.Data == null) return Result<bool>.Success(false);

            // The merged text is the reserialized union, so formatting and comments from both
            // inputs are not preserved.
            fileSystem.WriteAllText(path, merged.Data);
            return Result<bool>.Success(true);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<bool>.Failure("CVT0040", ("Path", path), ("Error", ex.Message));
        }
    }

    /// <summary>
    /// The union of the two documents, or <c>null</c> when the union serializes the same as
    /// <paramref name="regenerated"/> and there is nothing to write back. Within each section
    /// the value from <paramref name="previous"/> wins for a key both hold; one the
    /// regenerated document lacks is appended.
    /// </summary>
    internal static Result<string?> Merge(string? previous, string regenerated, string path)
    {
        // A previous text that fails to parse is reported with the snapshot's code; a regenerated
        // file that fails to parse is reported with the write code.
        if (!Parse(previous!, "CVT0042", path).TryRead(out var before, out var parseError))
            return Result<string?>.Failure(parseError!);
        if (!Parse(regenerated, "CVT0040", path).TryRead(out var after, out var regenParseError))
            return Result<string?>.Failure(regenParseError!);

        var merged = new BindingsDocument
        {
            Source = MergeSection(before.Source, after.Source),
            Snow = MergeSection(before.Snow, after.Snow),
            Placeholders = MergePlaceholders(before.Placeholders, after.Placeholders),
        };
        // Null sections are omitted and aliases disabled, so two documents with equal content
        // serialize to the same text and the comparison below is reliable.
        var text = Serializer.Serialize(merged);

        // Nothing gained: the regenerated file already holds the union.
        return Result<string?>.Success(text == Serializer.Serialize(after) ? null : text);
    }

    private static Dictionary<string, string>? MergeSection(
        Dictionary<string, string>? before, Dictionary<string, string>? after)
    {
        if (after == null) return before;             // a whole section the regeneration did not produce
        // Copies the regenerated entries first so any previous value written into this copy
        // overrides them.
        var merged = new Dictionary<string, string>(after);
        if (before == null) return merged;

        foreach (var (token, physical) in before)
        {
            // A previous entry with a blank value is dropped, so it never overwrites the
            // regenerated value for that key.
            if (string.IsNullOrWhiteSpace(physical)) continue;

            // A YAML mapping key is case-sensitive, so the same name may appear in another
            // spelling. Match case-insensitively so that key is updated rather than duplicated;
            // the previous value wins.
            var existing = merged.Keys.FirstOrDefault(key =>
                string.Equals(key, token, StringComparison.OrdinalIgnoreCase)) ?? token;

            merged[existing] = physical;
        }

        return merged;
    }

    private static List<string>? MergePlaceholders(List<string>? before, List<string>? after)
    {
        // The regenerated names come first, so when two spellings differ only in case, Distinct
        // keeps the regenerated spelling. Sorting makes the result independent of input order.
        var merged = (after ?? new List<string>())
            .Concat(before ?? new List<string>())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
            .ToList();
        // An empty list becomes null, so the serializer (which omits nulls) leaves out the section
        // instead of writing an empty one.
        return merged.Count > 0 ? merged : null;
    }

    private static Result<BindingsDocument> Parse(string yaml, string errorCode, string path)
    {
        try
        {
            // Unknown top-level keys are ignored, so only the three known sections survive a
            // merge; anything else in the file is lost when the union is written.
            var doc = new DeserializerBuilder()
                .IgnoreUnmatchedProperties()
                .Build()
                .Deserialize<BindingsDocument>(yaml) ?? new BindingsDocument();
            return Result<BindingsDocument>.Success(doc);
        }
        catch (YamlException ex)
        {
            return Result<BindingsDocument>.Failure(errorCode, ("Path", path), ("Error", ex.Message));
        }
    }

    private static readonly ISerializer Serializer = new SerializerBuilder()
        .WithIndentedSequences()
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
        .DisableAliases()
        .Build();

    private sealed class BindingsDocument
    {
        [YamlMember(Alias = "source")]
        public Dictionary<string, string>? Source { get; set; }

        [YamlMember(Alias = "snow")]
        public Dictionary<string, string>? Snow { get; set; }

        [YamlMember(Alias = "placeholders")]
        public List<string>? Placeholders { get; set; }
    }
}
