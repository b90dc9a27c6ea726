/*
 * Decodes a lookup stage record into one stream link, its reference links with their join keys,
 * and an output column projection, and returns null as soon as any part cannot be resolved.
 * TryDecode hands Decode to the project context as a deferred factory. Decode resolves the stage's
 * pin ids against the context's job record index and sorts input pins into stream and reference
 * pins by link type. It then gathers keys for each reference link from up to three sources, checks
 * that every link name it met belongs to this stage, and finally builds the projection.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>Decodes PxLookup stages with inline OSH metadata.</summary>
public static class DsxPxLookupStageDecoder
{
    /// <summary>Reads one decoded model value from project context, decoding it only once.</summary>
    public static DsxPxLookupDecodedLookup? TryDecode(DsxRecord source, DsxProjectorContext context)
    {
        // Decode is passed as a factory and is not called here; whether and when it runs is
        // decided by GetOrAddStageDecode.
        return context.GetOrAddStageDecode(source, () => Decode(source, context));
    }

    /// <summary>Returns the stage identifier referenced by an input pin.</summary>
    public static string UpstreamStageIdOf(DsxRecord pin)
    {
        var partner = pin.Property("Partner") ?? string.Empty;
        // Partner holds an id that may be followed by '|' and more text, and only the part before
        // the first bar is kept: "S1|P2" gives "S1", a value with no bar is returned whole, and a
        // missing Partner gives "".
        var barIndex = partner.IndexOf('|');
        return barIndex < 0 ? partner : partner[..barIndex];
    }

    /// <summary>Reads a named OSH operator property from an input pin.</summary>
    public static string ExtractPinPropertyValue(DsxRecord pin, string propertyName)
    {
        foreach (var subRecord in pin.Content.OfType<DsxSubRecord>())
        {
            // The first sub-record whose Name matches, ignoring case, wins; a missing Value and no
            // match at all both return "".
            if (string.Equals(subRecord.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return subRecord.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }

    /// <summary>Reads observed source-column names from a stream pin.</summary>
    public static IReadOnlySet<string> ReadLinkColumnNames(
        DsxRecord pin,
        IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        // The set ignores case, so column names that differ only in case count once.
        var columnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Columns are read from the partner pin's record, not from the pin passed in; an
        // unresolved partner yields an empty set.
        var linkPin = BaseDataStageConfigurator.FindRecord(jobRecords, BaseDataStageConfigurator.PartnerPinIdOf(pin));
        if (linkPin is null)
        {
            return columnNames;
        }

        foreach (var subRecord in linkPin.Content.OfType<DsxSubRecord>())
        {
            var name = subRecord.Property("Name");
            // Only sub-records carrying SqlType count as columns, and blank names are skipped.
            if (subRecord.Property("SqlType") is not null && !string.IsNullOrWhiteSpace(name))
            {
                columnNames.Add(name);
            }
        }

        return columnNames;
    }

    private static DsxPxLookupDecodedLookup? Decode(DsxRecord source, DsxProjectorContext context)
    {
        if (DsxPxLookupEligibility.IsCompactStage(source))
        {
            return null;
        }

        if (DsxPxLookupEligibility.IsRuntimeColumnPropagationEnabled(source) ||
            !DsxPxLookupEligibility.IsSupportedLookupOperator(source))
        {
            return null;
        }

        var jobRecords = context.JobRecordIndex;
        var outputPinIds = SplitPinIds(source.Property("OutputPins"));
        // Only the first output pin id is looked up, and the result may be null; the topology
        // check also receives the total id count.
        var outputPin = outputPinIds
            .Select(pinId => BaseDataStageConfigurator.FindRecord(jobRecords, pinId))
            .FirstOrDefault();
        var inputPins = SplitPinIds(source.Property("InputPins"))
            .Select(pinId => BaseDataStageConfigurator.FindRecord(jobRecords, pinId))
            .Where(pin => pin is not null)
            .Select(pin => pin!)
            .ToList();
        // LinkType "1" marks stream pins and "2" reference pins; pins of any other type stay in
        // inputPins but join neither list.
        var streamPins = inputPins.Where(IsStreamPin).ToList();
        var referencePins = inputPins.Where(IsReferencePin).ToList();
        // The code below reads streamPins[0] and dereferences outputPin, so it depends on this
        // check having confirmed that both exist.
        if (!DsxPxLookupEligibility.HasSupportedPinTopology(
                outputPin,
                outputPinIds.Length,
                inputPins,
                streamPins,
                referencePins))
        {
            return null;
        }

        var streamLinkName = streamPins[0].Property("Name") ?? string.Empty;
        var streamColumnNames = ReadLinkColumnNames(streamPins[0], jobRecords);
        // The result maps link names to key lists; null means the output pin's keys could not be
        // decoded, which rejects the stage.
        var streamKeys = DsxPxLookupKeyDecoder.DecodeKeys(outputPin!, streamLinkName, streamColumnNames);
        if (streamKeys is null)
        {
            return null;
        }

        var referenceLinks = new List<DsxLookupReferenceLink>(referencePins.Count);
        foreach (var referencePin in referencePins)
        {
            var linkName = referencePin.Property("Name") ?? string.Empty;
            // When the output pin gives no keys for this link, the keys are taken from the
            // reference link's own columns, or left empty.
            if (!streamKeys.TryGetValue(linkName, out var keys) || keys.Count == 0)
            {
                keys = DsxPxLookupKeyDecoder.DecodeKeysFromReferenceLinkColumns(
                    referencePin,
                    jobRecords,
                    streamLinkName,
                    streamColumnNames) ?? [];
            }

            var optionColumnKeys = DsxPxLookupKeyDecoder.DecodeKeysFromLookupOptions(
                referencePin,
                jobRecords,
                streamLinkName,
                streamColumnNames);
            // Keys from lookup options are appended, not substituted: one key from the output pin
            // plus two from options gives three.
            if (optionColumnKeys is { Count: > 0 })
            {
                keys = keys.Count == 0
                    ? optionColumnKeys
                    : keys.Concat(optionColumnKeys).ToList();
            }

            // A reference link that ends up with no keys from any source rejects the whole stage.
            if (keys.Count == 0)
            {
                return null;
            }

            var referenceLink = DsxPxLookupReferenceLinkDecoder.DecodeReferenceLink(referencePin, linkName, keys);
            if (referenceLink is null)
            {
                return null;
            }

            referenceLinks.Add(referenceLink);
        }

        // The known links are every reference link name plus the stream link name, compared
        // case-insensitively.
        var knownLinks = referenceLinks
            .Select(link => link.LinkName)
            .Append(streamLinkName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // The stage is rejected if the output pin's keys mention a link outside this stage, or if
        // any key points at an unknown stream link.
        if (streamKeys.Keys.Any(linkName => !knownLinks.Contains(linkName)) ||
            referenceLinks.SelectMany(link => link.Keys).Any(key => !knownLinks.Contains(key.StreamLinkName)))
        {
            return null;
        }

        var projection = DecodeProjection(outputPin!, knownLinks);
        if (projection is null)
        {
            return null;
        }

        return new DsxPxLookupDecodedLookup(
            streamLinkName,
            UpstreamStageIdOf(streamPins[0]),
            referenceLinks,
            projection);
    }

    /// <summary>
    /// Builds one projected column for each sub-record that has SqlType; a blank name, or a source
    /// not qualified by a known link, rejects the whole projection.
    /// </summary>
    private static IReadOnlyList<DsxLookupProjectedColumn>? DecodeProjection(
        DsxRecord outputPin,
        IReadOnlySet<string> knownLinks)
    {
        var projection = new List<DsxLookupProjectedColumn>();
        foreach (var subRecord in outputPin.Content.OfType<DsxSubRecord>())
        {
            if (subRecord.Property("SqlType") is null)
            {
                continue;
            }

            var column = subRecord.Property("Name");
            if (string.IsNullOrWhiteSpace(column))
            {
                return null;
            }

            // The source is taken from SourceColumn first, then ParsedDerivation, then Derivation.
            var sourceName = subRecord.Property("SourceColumn") ??
                             subRecord.Property("ParsedDerivation") ??
                             subRecord.Property("Derivation");
            var parsed = BaseDataStageConfigurator.SplitQualifiedName(sourceName);
            if (parsed is null || !knownLinks.Contains(parsed.Value.Container))
            {
                return null;
            }

            projection.Add(new DsxLookupProjectedColumn(column, parsed.Value.Container, parsed.Value.Name));
        }

        // A projection with no columns is treated as a failure.
        return projection.Count == 0 ? null : projection;
    }

    private static bool IsStreamPin(DsxRecord pin)
    {
        return string.Equals((pin.Property("LinkType") ?? string.Empty).Trim(), "1", StringComparison.Ordinal);
    }

    private static bool IsReferencePin(DsxRecord pin)
    {
        return string.Equals((pin.Property("LinkType") ?? string.Empty).Trim(), "2", StringComparison.Ordinal);
    }

    private static string[] SplitPinIds(string? pinsProperty)
    {
        // Empty segments are dropped, so null or "" gives an empty array and "a||b" gives two ids.
        return (pinsProperty ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries);
    }
}
