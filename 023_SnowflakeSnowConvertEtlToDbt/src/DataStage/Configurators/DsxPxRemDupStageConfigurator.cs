using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator that converts a DataStage <c>PxRemDup</c> (Remove Duplicates) stage
/// into a <see cref="DsxRemoveDuplicatesTransformation"/>.
///
/// The configurator decodes the dedup keys (with their case sensitivity), whether the
/// last duplicate is kept, and the ordering used to pick the surviving row. Ordering is
/// taken from the input pin's TSort text, then from a <c>sortmerge</c> partitioning
/// specification, then from an upstream <c>PxSort</c> stage's key blob; when none of
/// these resolves, the dedup keys are used in ascending order and the fallback is flagged.
///
/// Supported shape: exactly one input pin, one output pin, at least one dedup key,
/// no collation-sequence setting and no EBCDIC key.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxRemDupStageConfigurator
    : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    /// <summary>
    /// Matches a backslash followed by digits in parentheses. It is used only as a split separator.
    /// </summary>
    private static readonly Regex FieldMarkRegex = new(
        @"\\\([0-9]+\)",
        RegexOptions.Compiled);

    private const string PxRemDupStageType = "PxRemDup";

    private const string PxSortStageType = "PxSort";
    private const string KeepPropertyName = "keep";
    private const string KeyPropertyName = "key";
    private const string KeyToken = "key";

    private const string KeepLastValue = "last";

    private const string CaseInsensitiveValue = "ci";

    private const string EbcdicToken = "ebcdic";

    private const string SortMergePartitioner = "sortmerge";
    private const string KeyOptionToken = "-key";
    private const string AscendingOptionToken = "-asc";
    private const string DescendingOptionToken = "-desc";
    private const string NullsOptionToken = "-nulls";
    private const string NullsFirstValue = "first";
    private const string NullsLastValue = "last";

    /// <summary>
    /// In this regular string the doubled escapes yield the literal text ci\\cs, which is the
    /// segment label that precedes a ci or cs value.
    /// </summary>
    private const string CaseSensitivityOptionToken = "ci\\\\cs";
    /// <summary>
    /// This is likewise the literal label asc\\desc, which precedes the direction value in a PxSort
    /// key blob.
    /// </summary>
    private const string SortDirectionOptionToken = "asc\\\\desc";

    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    private sealed record DecodedDedupKeys(
        IReadOnlyList<DsxRemDupKey> Keys,
        bool HasEbcdicKey);

    /// <inheritdoc />
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        if (!PxRemDupStageType.Equals(
            pipelineElement.Definition.Property("StageType"),
            StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (pipelineElement.InputPins.Count != 1 || pipelineElement.OutputPins.Count != 1)
        {
            return false;
        }

        // Any non-blank collation sequence rules the stage out, since ordering under it is not
        // reproduced.
        if (ExtractPropertyValue(pipelineElement.Definition, "collation_sequence").Trim().Length > 0)
        {
            return false;
        }

        // Uses the cached decode, so the later CreateAndConfigure call reads the same keys without
        // decoding again.
        var decodedKeys = DecodeDedupKeysCached(pipelineElement.Definition, context);
        return decodedKeys.Keys.Count > 0 && !decodedKeys.HasEbcdicKey;
    }

    /// <inheritdoc />
    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var removeDuplicates = new DsxRemoveDuplicatesTransformation();
        SetupDefaultProperties(source.Definition, removeDuplicates);
        FillColumns(source.Definition, removeDuplicates, context);

        var decodedKeys = DecodeDedupKeysCached(source.Definition, context);

        removeDuplicates.DedupKeys = decodedKeys.Keys;
        // Any keep value other than "last", including an empty one, means the first row is kept.
        removeDuplicates.KeepLast = KeepLastValue.Equals(
            ExtractPropertyValue(source.Definition, KeepPropertyName).Trim(),
            StringComparison.OrdinalIgnoreCase);

        removeDuplicates.Ordering = ResolveOrdering(
            source, context, decodedKeys.Keys, out var isFallback);

        removeDuplicates.OrderIsUnresolvedFallback = isFallback;

        return removeDuplicates;
    }

    /// <summary>
    /// Resolves the per-key ordering: first from the input pin's TSort text, then from a
    /// <c>sortmerge</c> partitioning specification, then from an upstream PxSort stage.
    /// When none resolves, the dedup keys are returned in ascending order and
    /// <paramref name="isFallback"/> is set.
    /// </summary>
    private static IReadOnlyList<DsxRemDupOrderKey> ResolveOrdering(
        StageInfo source,
        DsxProjectorContext context,
        IReadOnlyList<DsxRemDupKey> dedupKeys,
        out bool isFallback)
    {
        var inputPin = source.InputPins.FirstOrDefault();
        // Case-insensitive matching is used, so an order key differing from a dedup key only in
        // case still inherits its ci flag.
        var caseInsensitiveColumns = dedupKeys
            .Where(key => key.CaseInsensitive)
            .Select(key => key.ColumnName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Sources are tried in a fixed order and the first non-empty result wins. A sortmerge spec
        // or upstream sort is consulted only when the pin's own Sort text yields no keys.
        if (inputPin is not null)
        {
            var tsortOrdering = ParseTsortOrdering(
                ExtractPropertyValue(inputPin, "Sort"), caseInsensitiveColumns);

            if (tsortOrdering.Count > 0)
            {
                isFallback = false;
                return tsortOrdering;
            }

            var partitioningJob = ExtractPropertyValue(inputPin, "Part/Col").Trim();

            // Only a sortmerge partitioner carries key options worth parsing. Other partitioning
            // text is skipped.
            if (partitioningJob.StartsWith(
                    SortMergePartitioner,
                    StringComparison.OrdinalIgnoreCase))
            {
                var sortMergeOrdering = ParseTsortOrdering(partitioningJob, caseInsensitiveColumns);

                if (sortMergeOrdering.Count > 0)
                {
                    isFallback = false;
                    return sortMergeOrdering;
                }
            }

            var upstreamOrdering = ResolveUpstreamSortOrdering(inputPin, context, caseInsensitiveColumns);

            if (upstreamOrdering.Count > 0)
            {
                isFallback = false;
                return upstreamOrdering;
            }
        }

        // The fallback orders by the dedup keys ascending with unspecified nulls. The flag lets
        // callers report that the order was assumed.
        isFallback = true;

        return dedupKeys
            .Select(key => new DsxRemDupOrderKey(
                key.ColumnName, false, key.CaseInsensitive, DsxRemDupNullPlacement.Unspecified))
            .ToList();
    }

    /// <summary>
    /// Resolves the ordering from the stage feeding the input pin when that stage is a
    /// PxSort stage, decoding its key blob.
    /// </summary>
    private static IReadOnlyList<DsxRemDupOrderKey> ResolveUpstreamSortOrdering(
        DsxRecord inputPin,
        DsxProjectorContext context,
        ISet<string> caseInsensitiveColumns)
    {
        var partner = inputPin.Property("Partner");
        // The partner must split into exactly two parts, such as "JobName|Pin". Zero, one or three
        // or more parts give no upstream stage.
        var upstreamJob = partner?.Split('|') is [var jobName, _] ? jobName : null;

        if (upstreamJob is null)
        {
            return [];
        }

        var jobRecords = BaseDataStageConfigurator.IndexJobRecords(context);

        if (!jobRecords.TryGetValue(upstreamJob, out var upstream))
        {
            return [];
        }

        var upstreamStageType = upstream.Property("StageType");

        // Ordering is inherited only from a directly feeding PxSort stage, not from further
        // upstream.
        if (!PxSortStageType.Equals(upstreamStageType, StringComparison.OrdinalIgnoreCase))
        {
            return [];
        }

        return DecodeSortStageOrdering(ExtractPropertyValue(upstream, KeyPropertyName), caseInsensitiveColumns);
    }

    /// <summary>
    /// Decodes the deduplication keys and the EBCDIC flag from a PxRemDup stage's key
    /// blob, reusing the per-stage cache so that <see cref="IsApplicable"/> and the
    /// conversion body share one decode.
    /// </summary>
    private static DecodedDedupKeys DecodeDedupKeysCached(
        DsxRecord source,
        DsxProjectorContext context)
    {
        return context.GetOrAddStageDecode(source, () =>
            DecodeDedupKeys(ExtractPropertyValue(source, KeyPropertyName)));
    }

    /// <summary>
    /// Decodes the deduplication keys and EBCDIC flag from a PxRemDup key blob.
    /// A <c>key</c> segment introduces a dedup key, a following <c>ci\\cs</c> segment
    /// gives that key's case sensitivity (<c>ci</c> = case-insensitive), and an
    /// <c>ebcdic</c> segment sets the EBCDIC flag.
    /// </summary>
    private static DecodedDedupKeys DecodeDedupKeys(string keyBlob)
    {
        var keys = new List<DsxRemDupKey>();
        var keyCaseFlags = new List<bool>();
        var hasEbcdicKey = false;

        var segments = SplitFieldMarks(keyBlob);

        for (var i = 0; i < segments.Count; i += 1)
        {
            var segment = segments[i];

            if (string.Equals(segment, KeyToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < segments.Count)
            {
                // A key label with no following segment is ignored. Otherwise the next segment is
                // the column and is consumed.
                keys.Add(new DsxRemDupKey(segments[i + 1], false));
                keyCaseFlags.Add(false);
                i += 1;
                continue;
            }

            if (string.Equals(segment, CaseSensitivityOptionToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < segments.Count
                && keyCaseFlags.Count > 0)
            {
                keyCaseFlags[^1] = string.Equals(
                    segments[i + 1], CaseInsensitiveValue, StringComparison.OrdinalIgnoreCase);
                i += 1;
                continue;
            }

            // An ebcdic segment anywhere in the blob sets the flag. IsApplicable then rejects the
            // stage.
            if (string.Equals(segment, EbcdicToken, StringComparison.OrdinalIgnoreCase))
            {
                hasEbcdicKey = true;
            }
        }

        // The flags list is kept parallel to the keys so that a later ci\\cs segment can update
        // the key it follows. The two lists are merged once decoding is done.
        var combinedKeys = new List<DsxRemDupKey>(keys.Count);
        for (var i = 0; i < keys.Count; i += 1)
        {
            combinedKeys.Add(new DsxRemDupKey(keys[i].ColumnName, keyCaseFlags[i]));
        }

        return new DecodedDedupKeys(combinedKeys, hasEbcdicKey);
    }

    /// <summary>
    /// Decodes a PxSort stage's key blob into direction-only orderings. Case
    /// sensitivity is taken from the matching dedup key's case-insensitive flag.
    /// </summary>
    private static IReadOnlyList<DsxRemDupOrderKey> DecodeSortStageOrdering(
        string keyBlob,
        ISet<string> caseInsensitiveColumns)
    {
        var names = new List<string>();
        var descendingFlags = new List<bool>();

        var segments = SplitFieldMarks(keyBlob);

        for (var i = 0; i < segments.Count; i += 1)
        {
            var segment = segments[i];

            if (string.Equals(segment, KeyToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < segments.Count)
            {
                names.Add(segments[i + 1]);
                descendingFlags.Add(false);
                i += 1;
                continue;
            }

            if (string.Equals(segment, SortDirectionOptionToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < segments.Count
                && descendingFlags.Count > 0)
            {
                // The comparison value is "desc". Any other direction value, including an
                // unrecognised one, leaves the key ascending.
                descendingFlags[^1] = string.Equals(
                    segments[i + 1], DescendingOptionToken.TrimStart('-'), StringComparison.OrdinalIgnoreCase);
                i += 1;
            }
        }

        var orderKeys = new List<DsxRemDupOrderKey>(names.Count);
        for (var i = 0; i < names.Count; i += 1)
        {
            orderKeys.Add(new DsxRemDupOrderKey(
                names[i],
                descendingFlags[i],
                caseInsensitiveColumns.Contains(names[i]),
                DsxRemDupNullPlacement.Unspecified));
        }

        return orderKeys;
    }

    /// <summary>
    /// Decodes sort option text (e.g. "-key A -asc -nulls first") into per-key
    /// orderings. Direction applies to the preceding key; the last recognized
    /// <c>-nulls</c> value applies to all keys.
    /// </summary>
    private static IReadOnlyList<DsxRemDupOrderKey> ParseTsortOrdering(
        string sortText,
        ISet<string> caseInsensitiveColumns)
    {
        // Tokens are split only on spaces, so a key name containing a space is broken up.
        var tokens = sortText.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var names = new List<string>();
        var descendingFlags = new List<bool>();
        var nullPlacement = DsxRemDupNullPlacement.Unspecified;

        for (var i = 0; i < tokens.Length; i += 1)
        {
            var token = tokens[i];

            if (string.Equals(token, KeyOptionToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < tokens.Length)
            {
                names.Add(tokens[i + 1]);
                descendingFlags.Add(false);
                i += 1;
                continue;
            }

            // A direction before the first -key has no key to apply to and is dropped.
            if (string.Equals(token, DescendingOptionToken, StringComparison.OrdinalIgnoreCase)
                && descendingFlags.Count > 0)
            {
                descendingFlags[^1] = true;
                continue;
            }

            if (string.Equals(token, AscendingOptionToken, StringComparison.OrdinalIgnoreCase)
                && descendingFlags.Count > 0)
            {
                descendingFlags[^1] = false;
                continue;
            }

            if (string.Equals(token, NullsOptionToken, StringComparison.OrdinalIgnoreCase)
                && i + 1 < tokens.Length)
            {
                // An unrecognised -nulls value still consumes its argument but keeps the previous
                // placement.
                if (string.Equals(tokens[i + 1], NullsFirstValue, StringComparison.OrdinalIgnoreCase))
                {
                    nullPlacement = DsxRemDupNullPlacement.First;
                }
                else if (string.Equals(tokens[i + 1], NullsLastValue, StringComparison.OrdinalIgnoreCase))
                {
                    nullPlacement = DsxRemDupNullPlacement.Last;
                }

                i += 1;
            }
        }

        // One null placement applies to all keys. For "-key A -nulls first -key B -nulls last",
        // both A and B get Last.
        var orderKeys = new List<DsxRemDupOrderKey>(names.Count);
        for (var i = 0; i < names.Count; i += 1)
        {
            orderKeys.Add(new DsxRemDupOrderKey(
                names[i],
                descendingFlags[i],
                caseInsensitiveColumns.Contains(names[i]),
                nullPlacement));
        }

        return orderKeys;
    }

    /// <summary>
    /// Splits a DataStage suboption blob on its <c>\(NN)</c> field markers (a backslash
    /// followed by digits in parentheses), trimming the segments and dropping empty ones.
    /// </summary>
    private static IReadOnlyList<string> SplitFieldMarks(string blob)
    {
        // A blank blob yields no segments, so callers see no keys rather than one empty key.
        if (string.IsNullOrWhiteSpace(blob))
        {
            return [];
        }

        return FieldMarkRegex
            .Split(blob)
            .Select(segment => segment.Trim())
            .Where(segment => segment.Length > 0)
            .ToList();
    }

    private static string ExtractPropertyValue(DsxRecord record, string propertyName)
    {
        // The aligned F13 (names) and F14 (values) lists, separated by \V, are read
        // first; named sub-records are the fallback.
        var values = record.Property("F14");
        if (!string.IsNullOrEmpty(values))
        {
            var names = (record.Property("F13") ?? string.Empty).Split("\\V");
            var parsedValues = values.Split("\\V");
            // A name is matched by position against the F14 values. If it is missing, or its index
            // exceeds the values list, the sub-record lookup is used instead.
            var index = Array.FindIndex(names, name =>
                string.Equals(name.Trim(), propertyName, StringComparison.OrdinalIgnoreCase));

            if (index >= 0 && index < parsedValues.Length)
            {
                // The value is returned untrimmed. Callers trim it where a comparison needs that.
                return parsedValues[index];
            }
        }

        foreach (var subRecord in record.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(subRecord.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return subRecord.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }
}
