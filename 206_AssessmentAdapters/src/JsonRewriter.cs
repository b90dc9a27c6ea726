/*
 * Parses an ETL-IR JSON document and reads a provider value from a root property. When rewriting
 * is enabled and that value equals a fixed identifier, it rewrites the string value of each item
 * in every entry's nested items array through a series of regex replacements. Every item with a
 * non-null value is counted even when nothing is rewritten. Each changed value adds an old-to-new
 * note to the returned RewriteState. The document is always serialized back with indentation,
 * whether or not anything changed.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using App.Resources;

namespace AssessmentAdapters;

/// <summary>
/// Rewrites string values inside ETL-IR documents that carry the legacy
/// integration-services engine tag, and records every change that was made.
/// </summary>
internal static class JsonRewriter
{
    internal const string IntegrationServicesName = "SqlServerIntegrationServices";

    internal static (string DocumentText, RewriteState State) RewriteJson(
        string documentText,
        RewriteOptions options = RewriteOptions.Enabled)
    {
        // Parse throws on invalid JSON and AsObject throws if the root is not an object; a
        // document of just null gives a null node and fails with NullReferenceException.
        var root = JsonNode.Parse(documentText)!.AsObject();
        // A missing or null provider property gives null, which never equals the identifier, so
        // nothing is rewritten; GetValue throws if the property is not a JSON string.
        var providerId = root.TryGetPropertyValue(StringTable.dt(), out var providerNode) && providerNode != null
            ? providerNode.GetValue<string>()
            : null;
        var isLegacyProvider = string.Equals(providerId, StringTable.dU(), StringComparison.Ordinal);

        var state = new RewriteState { PropertyValue = providerId };
        state.SetFlagged(options.HasFlag(RewriteOptions.Enabled));
        // Flagged records only that rewriting was requested, while Replaced also needs the legacy
        // provider, and only Replaced gates the rewriting below; e.g. Enabled with another
        // provider gives flagged true and replaced false.
        state.SetReplaced(options.HasFlag(RewriteOptions.Enabled) & isLegacyProvider);

        // The entries array and each entry's nested object must exist or this throws. Entries
        // without the items property, or with a non-array there, are skipped.
        foreach (var entry in root[StringTable.GetString216()]!.AsArray())
        {
            if (!entry!.AsObject()[StringTable.GetString218()]!.AsObject()
                    .TryGetPropertyValue(StringTable.GetString248(), out var itemsNode))
            {
                continue;
            }

            if (itemsNode is not JsonArray items)
            {
                continue;
            }

            foreach (var item in items)
            {
                var itemObject = item!.AsObject();
                if (!itemObject.TryGetPropertyValue(StringTable.GetString135(), out var valueNode) || valueNode == null)
                {
                    continue;
                }

                // Counts values before the Replaced check, so the count also grows when rewriting
                // is off.
                state.SetPosition(state.GetPosition() + 1);
                if (state.IsReplaced())
                {
                    var original = valueNode.GetValue<string>();
                    var rewritten = RewriteValue(original);
                    // Only real changes are noted and written back, so unchanged items keep their
                    // original node.
                    if (!string.Equals(original, rewritten, StringComparison.Ordinal))
                    {
                        state.GetNotes().Add(original + StringTable.GetString204() + rewritten);
                        itemObject[StringTable.GetString135()] = rewritten;
                    }
                }
            }
        }

        return (root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }), state);
    }

    private static string RewriteValue(string value)
    {
        // The second replacement always runs. The third runs only if the check pattern matched the
        // text after the first replacement; that test happens before the second replacement can
        // change the text.
        var result = Regex.Replace(value, StringTable.du(), StringTable.dV());
        var matched = Regex.IsMatch(result, StringTable.dv());
        result = Regex.Replace(result, StringTable.dW(), StringTable.dw());
        if (matched)
        {
            result = Regex.Replace(result, StringTable.dX(), StringTable.dx());
        }

        return result;
    }

    /// <summary>
    /// Outcome of a rewrite: the engine tag that was read, how many values
    /// were visited, and the notes for each changed value.
    /// </summary>
    internal sealed record RewriteState
    {
        private readonly List<string> notes = new();

        internal string? PropertyValue { get; init; }

        private int position;
        private bool replaced;
        private bool flagged;

        internal List<string> GetNotes() => notes;

        internal int GetPosition() => position;

        internal void SetPosition(int value) => position = value;

        internal bool IsReplaced() => replaced;

        internal void SetReplaced(bool value) => replaced = value;

        internal bool IsFlagged() => flagged;

        internal void SetFlagged(bool value) => flagged = value;

        internal string Describe()
            => $"{StringTable.gp()}{PropertyValue ?? StringTable.gQ()}{StringTable.GetString40()}" +
               $"{StringTable.gq()}{(IsReplaced() ? StringTable.gS() : !IsFlagged() ? StringTable.gr() : StringTable.gR())}{StringTable.GetString40()}" +
               $"{StringTable.gs()}{GetPosition()}{StringTable.GetString40()}" +
               $"{StringTable.gT()}{GetNotes().Count}";
    }

    [Flags]
    internal enum RewriteOptions
    {
        None = 0,
        Enabled = 1,
        /// <summary>
        /// Default has the same value as Enabled, so callers that omit the options argument get
        /// rewriting turned on.
        /// </summary>
        Default = 1,
    }
}
