/*
 * Records holding the results of a change scan and of checksum and file validation, each built
 * from a JSON string by a FromJson factory. Each factory parses the text into a JsonDocument,
 * copies the values it needs into lists and records, and disposes the document when it returns.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public record SourceCodeChanges(
    IReadOnlyDictionary<string, IReadOnlyList<FileChange>> CodeUnitChanges,
    IReadOnlyList<FileChange> UntrackedFiles,
    IReadOnlyList<ChecksumScanError> Errors)
{
    /// <summary>
    /// All three top-level sections are optional: a missing code_unit_changes, untracked_files or
    /// errors key yields an empty dictionary or list, never null.
    /// </summary>
    internal static SourceCodeChanges FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var root = doc.RootElement;

        var changes = new Dictionary<string, IReadOnlyList<FileChange>>();
        if (root.TryGetProperty("code_unit_changes", out var cu))
        {
            foreach (var prop in cu.EnumerateObject())
            {
                var items = new List<FileChange>();
                foreach (var item in prop.Value.EnumerateArray())
                    items.Add(FileChange.FromJson(item));
                // Keyed by property name, so if the JSON repeats a name, the later array replaces
                // the earlier one.
                changes[prop.Name] = items;
            }
        }

        var untracked = new List<FileChange>();
        if (root.TryGetProperty("untracked_files", out var uf))
        {
            foreach (var item in uf.EnumerateArray())
                untracked.Add(FileChange.FromJson(item));
        }

        var errors = new List<ChecksumScanError>();
        if (root.TryGetProperty("errors", out var errs))
        {
            foreach (var item in errs.EnumerateArray())
                errors.Add(ChecksumScanError.FromJson(item));
        }

        return new SourceCodeChanges(changes, untracked, errors);
    }
}

public record ChecksumValidationEntry(
    string Field,
    string Status,
    string? StoredChecksum,
    string? ComputedChecksum);

public record ChecksumValidationReport(IReadOnlyList<ChecksumValidationEntry> Entries)
{
    internal static ChecksumValidationReport FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var entries = new List<ChecksumValidationEntry>();

        // Unlike SourceCodeChanges, entries is required here, and GetProperty throws
        // KeyNotFoundException when it is missing.
        var entriesArray = doc.RootElement.GetProperty("entries");
        foreach (var item in entriesArray.EnumerateArray())
        {
            // Field and Status fall back to empty strings on JSON null, while both checksums stay
            // null; all four keys must still be present.
            entries.Add(new ChecksumValidationEntry(
                item.GetProperty("field").GetString() ?? "",
                item.GetProperty("status").GetString() ?? "",
                item.GetProperty("stored_checksum").GetString(),
                item.GetProperty("computed_checksum").GetString()));
        }

        return new ChecksumValidationReport(entries);
    }
}

public record ValidationIssue(
    string File,
    string Kind,
    string Message,
    int? ErrorCode = null);

public record ValidationReport(
    bool IsValid,
    int FilesChecked,
    IReadOnlyList<ValidationIssue> Issues)
{
    internal static ValidationReport FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var root = doc.RootElement;
        // is_valid, files_checked and issues are required, and GetInt32 throws FormatException
        // unless files_checked is a whole number within Int32 range.
        var isValid = root.GetProperty("is_valid").GetBoolean();
        var filesChecked = root.GetProperty("files_checked").GetInt32();
        var issues = new List<ValidationIssue>();

        var issuesArray = root.GetProperty("issues");
        foreach (var item in issuesArray.EnumerateArray())
        {
            int? errorCode = null;
            // error_code is optional: an absent, null or string value leaves it null, e.g.
            // {"error_code": 42} gives 42 but {"error_code": "42"} gives null.
            if (item.TryGetProperty("error_code", out var ec) && ec.ValueKind == JsonValueKind.Number)
                errorCode = ec.GetInt32();

            issues.Add(new ValidationIssue(
                item.GetProperty("file").GetString() ?? "",
                item.GetProperty("kind").GetString() ?? "",
                item.GetProperty("message").GetString() ?? "",
                errorCode));
        }

        return new ValidationReport(isValid, filesChecked, issues);
    }
}
