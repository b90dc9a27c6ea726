using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// What the input-file write delivered: the manifest entries, the generation warnings and
/// the content source of every delivered flat file.
/// </summary>
/// <param name="Entries">One manifest entry per planned slot.</param>
/// <param name="Warnings">Generation-level warnings.</param>
/// <param name="ContentSourceByCsvPath">
/// Delivered flat files' content sources, by csv relative path.
/// </param>
internal sealed record InputFileWriteResult(
    IReadOnlyList<ManifestEntry> Entries,
    IReadOnlyList<string> Warnings,
    IReadOnlyDictionary<string, string> ContentSourceByCsvPath)
{
    /// <summary>
    /// Copies the given entries forward, refining each flat file's
    /// <see cref="ManifestDelivery.DeliveredBy"/> to the stand-in that delivered it.
    /// </summary>
    public IEnumerable<ManifestEntry> MarkFlatFilesDeliveredByStandIns(
        IEnumerable<ManifestEntry> entries)
    {
        // First encountered wins — one owner per object. Ordinal comparer + ordinal-ordered
        // enumeration keep the result machine-invariant (case-variant names, locale).
        var deliverers = new Dictionary<string, string>(StringComparer.Ordinal);
        // Folder-loop overrides get their own map, so they never compete with other overrides for
        // the first-wins slot.
        var loopDeliverers = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (ManifestEntry entry in Entries.OrderBy(entry => entry.Object, StringComparer.Ordinal))
        {
            // Only entries carrying an override and a recorded content source register a
            // deliverer.
            ManifestDeliveryOverride? servedOverride = entry.Delivery?.Override;
            if (servedOverride is not null
                && ContentSourceByCsvPath.TryGetValue(entry.CsvPath, out string? servingModuleName))
            {
                (string.Equals(servedOverride.Kind, "foreach_folder", StringComparison.Ordinal)
                    ? loopDeliverers
                    : deliverers).TryAdd(servingModuleName, entry.Object);
            }
        }

        // Deferred: the lookup runs each time the result is enumerated, over the maps built above.
        return entries.Select(entry =>
        {
            // Anything other than a flat file with a delivery passes through as the same instance.
            if (!string.Equals(entry.Kind, "flat_file", StringComparison.Ordinal)
                || entry.Delivery is not { } delivery)
            {
                return entry;
            }

            // A loop deliverer takes precedence. Other deliverers apply only when the entry itself
            // has no override. The result may be null, which clears DeliveredBy.
            string? standIn = loopDeliverers.GetValueOrDefault(entry.CsvPath)
                              ?? (delivery.Override is null
                                  ? deliverers.GetValueOrDefault(entry.CsvPath) : null);
            // Unchanged entries are returned as-is, so only differing ones are copied.
            return string.Equals(delivery.DeliveredBy, standIn, StringComparison.Ordinal)
                ? entry
                : entry with { Delivery = delivery with { DeliveredBy = standIn } };
        });
    }
};
