using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Classifies a <c>PxLookup</c> stage against the builder's decoder surface, answering
/// only whether the stage <em>is</em> one the framework can fold.
/// </summary>
public static class DsxPxLookupEligibility
{
    /// <summary>
    /// Whether the stage record is a compact <c>CStage</c> record.
    /// </summary>
    public static bool IsCompactStage(DsxRecord source)
    {
        // The comparison is ordinal, so a record whose OLEType differs only in case is not treated
        // as compact.
        return string.Equals(source.Property("OLEType"),
                             "CStage",
                             StringComparison.Ordinal);
    }

    /// <summary>
    /// Whether the stage expects its link metadata to be propagated at run time.
    /// </summary>
    public static bool IsRuntimeColumnPropagationEnabled(DsxRecord source)
    {
        foreach (var subRecord in source.Content.OfType<DsxSubRecord>())
        {
            // The property name matches in any case, but only the exact value "1" (after trimming)
            // enables propagation; "true" or "yes" leave it off.
            if (string.Equals(subRecord.Property("Name"),
                              "RTColumnProp",
                              StringComparison.OrdinalIgnoreCase)
                && string.Equals((subRecord.Property("Value") ?? string.Empty).Trim(),
                                 "1",
                                 StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether the stage's <c>LookupOperator</c> custom property is absent, empty or names an
    /// ordinary lookup (<c>lookup</c> or <c>transform</c>, in any case).
    /// </summary>
    public static bool IsSupportedLookupOperator(DsxRecord source)
    {
        foreach (var subRecord in source.Content.OfType<DsxSubRecord>())
        {
            // Only the first LookupOperator sub-record decides; any later one is never examined.
            if (!string.Equals(subRecord.Property("Name"),
                               "LookupOperator",
                               StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var operatorValue = (subRecord.Property("Value") ?? string.Empty).Trim();

            return string.IsNullOrEmpty(operatorValue)
                || string.Equals(operatorValue, "lookup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(operatorValue, "transform", StringComparison.OrdinalIgnoreCase);
        }

        // A stage that carries no LookupOperator property at all counts as an ordinary lookup.
        return true;
    }

    /// <summary>
    /// Inspects the pin topology that materializes a real <c>PxLookup</c> stage: one terminal
    /// output link, exactly one ordinary <c>Stream</c> input, and one or more <c>Reference</c>
    /// inputs. Every other arrangement still carries the same stage type and is left
    /// unconfigured.
    /// </summary>
    public static bool HasSupportedPinTopology(DsxRecord? outputPin,
                                               int outputPinCount,
                                               IReadOnlyList<DsxRecord> inputPins,
                                               IReadOnlyList<DsxRecord> streamPins,
                                               IReadOnlyList<DsxRecord> referencePins)
    {
        // The last check rejects any input pin that is neither Stream nor Reference, e.g. one
        // stream, two references and a third kind of input give 3 != 4.
        return outputPin is not null
            && outputPinCount == 1
            && streamPins.Count == 1
            && referencePins.Count > 0
            && streamPins.Count + referencePins.Count == inputPins.Count;
    }
}
