/*
 * Turns a parallel join stage record into a join transformation, or into an unsupported fallback
 * when the stage's shape cannot be decoded exactly. Decode validates the operator, the pin wiring,
 * the key blob, the per-link columns and the output projection, and gathers the results into a
 * DecodedJoin record. IsApplicable and CreateAndConfigure both get that record through
 * DecodeCached, which passes Decode as a deferred factory to the context's GetOrAddStageDecode.
 * The remaining static helpers read subrecord properties out of stage and pin records and are
 * called from Decode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Decodes a DataStage 'PxJoin' stage into a <see cref="DsxJoinTransformation"/> when its link wiring and key
/// columns are exact, and otherwise falls back to an unsupported transformation. The stage needs exactly one
/// output pin and at least two stream input pins; the key columns must exist on every input link that exposes
/// columns, and the output pin's columns must reference the input links. The operator maps to the JoinType
/// enum: innerjoin → InnerJoin, leftouterjoin → LeftJoin, rightouterjoin → RightJoin, fullouterjoin → FullJoin.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxJoinStageConfigurator
    : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    /// <summary>
    /// Compared case-insensitively against the record's StageType property in IsApplicable.
    /// </summary>
    private const string PxJoinStageType = "PxJoin";

    /// <summary>
    /// Token that introduces a column name in a pin's space-separated Part/Col and Sort property
    /// values.
    /// </summary>
    private const string PartitionerKeyToken = "-key";
    /// <summary>
    /// Matches a backslash followed by a parenthesised run of digits, such as \(2), which
    /// DecodeKeyColumns uses as the separator between key blob tokens.
    /// </summary>
    private static readonly Regex FieldMarkRegex = new(@"\\\([0-9]+\)", RegexOptions.Compiled);

    /// <summary>
    /// Result of a successful Decode, copied field by field onto the transformation in
    /// CreateAndConfigure.
    /// </summary>
    private sealed record DecodedJoin(
        JoinType JoinType,
        IReadOnlyList<DsxJoinInputLink> InputLinks,
        IReadOnlyList<DsxJoinKeyPredicate> JoinKeys,
        IReadOnlyList<DsxJoinProjectedColumn> ProjectedColumns,
        string CollationSequence);

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// A PxJoin stage whose decode returns null is not claimed by this configurator.
    /// </summary>
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context) =>
        PxJoinStageType.Equals(pipelineElement.Definition.Property("StageType"), StringComparison.OrdinalIgnoreCase)
        && DecodeCached(pipelineElement.Definition, context) != null;

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var decoded = DecodeCached(source.Definition, context);
        if (decoded == null)
        {
            // Only reached when this method is called for a stage whose decode is null.
            return CreateUnsupportedFallback(source, context, IssueName.DataStageJoinUnsupportedShape);
        }

        var transformation = new DsxJoinTransformation();
        // Default properties are set first so that the decoded fields assigned afterwards take
        // precedence.
        SetupDefaultProperties(source.Definition, transformation);
        transformation.JoinType = decoded.JoinType;
        transformation.InputLinks = decoded.InputLinks;
        transformation.JoinKeys = decoded.JoinKeys;
        transformation.ProjectedColumns = decoded.ProjectedColumns;
        transformation.CollationSequence = decoded.CollationSequence;
        FillOutputColumns(transformation, decoded);
        return transformation;
    }

    /// <summary>
    /// Each projected column becomes one Column instance that is added to both OutputColumns and
    /// Columns, in projection order; an empty projection adds no columns here.
    /// </summary>
    private static void FillOutputColumns(DsxJoinTransformation transformation, DecodedJoin decoded)
    {
        foreach (var projected in decoded.ProjectedColumns)
        {
            var column = new Column { Name = projected.Name };
            transformation.OutputColumns.Add(column);
            transformation.Columns.Add(column);
        }
    }

    private static DecodedJoin? Decode(DsxRecord source, DsxProjectorContext context)
    {
        // Records whose OLEType is exactly CStage are rejected before any property is parsed.
        if (string.Equals(source.Property("OLEType"), "CStage", StringComparison.Ordinal))
        {
            return null;
        }

        // A missing operator property yields an empty string, which DecodeJoinType maps to null.
        var joinType = DecodeJoinType(ExtractPropertyValue(source, "operator"));
        if (joinType == null)
        {
            return null;
        }

        var jobRecords = IndexJobRecords(context);
        // OutputPins holds '|'-separated pin ids, so a value with two ids fails the single-output
        // check below.
        var outputPinIds = SplitPinIds(source.Property("OutputPins"));
        if (outputPinIds.Length != 1)
        {
            return null;
        }

        var outputPin = FindRecord(jobRecords, outputPinIds[0]);
        if (outputPin == null)
        {
            return null;
        }

        // Only stream pins carry data rows.
        var inputPinIds = SplitPinIds(source.Property("InputPins"));
        var inputPins = inputPinIds
            .Select(pinId => FindRecord(jobRecords, pinId))
            .Where(pin => pin != null)
            .Select(pin => pin!)
            .ToList();
        // Equal counts ensure that every listed pin id resolved to a record, since unresolved ids
        // are filtered out above.
        if (inputPins.Count < 2 || inputPins.Count != inputPinIds.Length || !inputPins.All(IsStreamPin))
        {
            return null;
        }

        var inputLinks = new List<DsxJoinInputLink>();
        foreach (var pin in inputPins)
        {
            var linkName = pin.Property("Name");
            // A pin without a name cannot be matched against the projection's link references, so
            // the whole decode fails.
            if (string.IsNullOrWhiteSpace(linkName))
            {
                return null;
            }

            // The upstream stage id comes from the pin's Partner property and the deduplication
            // flag from its SortAdv options.
            inputLinks.Add(new DsxJoinInputLink(linkName, UpstreamStageIdOf(pin), IsDeduplicated(pin)));
        }

        // The columns each input link carries, read from its partner pin, with their nullability.
        var columnsByLink = inputPins
            .Select((pin, ordinal) => (LinkName: inputLinks[ordinal].LinkName, Columns: ReadLinkColumns(pin, jobRecords)))
            .ToList();

        // A blob with no 'key' groups yields an empty list, which is rejected just like a
        // malformed blob.
        var keyColumns = DecodeKeyColumns(ExtractPropertyValue(source, "key"));
        if (keyColumns == null || keyColumns.Count == 0)
        {
            return null;
        }

        // Every key column must be present, compared case-insensitively, on each link whose
        // partner pin declared columns.
        foreach (var entry in columnsByLink)
        {
            // An empty link carries no metadata, so only a populated one exposes a wiring mismatch.
            if (entry.Columns.Count > 0 && keyColumns.Any(keyColumn => !entry.Columns.ContainsKey(keyColumn)))
            {
                return null;
            }
        }

        // Each key keeps its blob order; it is caseless if any input pin marks it with -ci, and
        // nullable if any link declares it nullable, so key ID nullable on only one of two links
        // is still nullable.
        var joinKeys = keyColumns
            .Select(keyColumn => new DsxJoinKeyPredicate(
                keyColumn,
                inputPins.Any(pin => IsCaselessKey(pin, keyColumn)),
                columnsByLink.Any(entry => entry.Columns.TryGetValue(keyColumn, out var nullable) && nullable)))
            .ToList();

        // Link names are matched case-insensitively against the link part of each projected
        // column's reference.
        var knownLinks = inputLinks.Select(link => link.LinkName).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var projectedColumns = DecodeProjection(outputPin, knownLinks);
        if (projectedColumns == null)
        {
            return null;
        }

        // An output pin without column subrecords is accepted only when the input columns can be
        // carried through unambiguously.
        if (projectedColumns.Count == 0 && !CanPropagateColumns(columnsByLink, keyColumns))
        {
            return null;
        }

        return new DecodedJoin(
            joinType.Value,
            inputLinks,
            joinKeys,
            projectedColumns,
            NonDefaultCollationSequence(source));
    }

    /// <summary>
    /// The operator is trimmed and lowercased first, so " LeftOuterJoin " maps to LeftJoin; any
    /// other value yields null.
    /// </summary>
    private static JoinType? DecodeJoinType(string operatorValue) => operatorValue.Trim().ToLowerInvariant() switch
    {
        "innerjoin" => JoinType.InnerJoin,
        "leftouterjoin" => JoinType.LeftJoin,
        "rightouterjoin" => JoinType.RightJoin,
        "fullouterjoin" => JoinType.FullJoin,
        _ => null,
    };

    /// <summary>
    /// Decodes the key blob: field-mark separated groups of 'key', the column and a flag, in which only the
    /// '0' flag is supported.
    /// </summary>
    private static List<string>? DecodeKeyColumns(string keyBlob)
    {
        // Splitting on field marks, trimming and dropping empty segments turns "key\(2)ID\(2)0"
        // into the tokens key, ID and 0.
        var tokens = FieldMarkRegex.Split(keyBlob)
            .Select(segment => segment.Trim())
            .Where(segment => segment.Length > 0)
            .ToList();

        var columns = new List<string>();
        for (var index = 0; index < tokens.Count; index++)
        {
            // Tokens that are not 'key' and are not consumed as a column or flag are ignored.
            if (string.Equals(tokens[index], "key", StringComparison.OrdinalIgnoreCase))
            {
                // A trailing 'key' with no column after it makes the whole blob invalid.
                if (index + 1 >= tokens.Count)
                {
                    return null;
                }

                // A missing flag becomes an empty string, which fails the '0' comparison just as
                // any other flag value does.
                var flag = index + 2 < tokens.Count ? tokens[index + 2] : string.Empty;
                if (!string.Equals(flag, "0", StringComparison.Ordinal))
                {
                    return null;
                }

                columns.Add(tokens[index + 1]);
                // Together with the loop increment this steps past the column and flag to the
                // token after the group.
                index += 2;
            }
        }

        return columns;
    }

    private static bool IsCaselessKey(DsxRecord pin, string keyColumn)
    {
        // A '-ci' following '-key <column>' marks that column as compared case-insensitively.
        foreach (var orderingProperty in new[] { "Part/Col", "Sort" })
        {
            // For "-key CUST -ci -key ID" the -ci is attributed to CUST, so CUST is caseless and
            // ID is not.
            var tokens = ExtractPropertyValue(pin, orderingProperty)
                .Split(' ', StringSplitOptions.RemoveEmptyEntries);

            var caselessColumn = string.Empty;
            for (var index = 0; index < tokens.Length; index++)
            {
                if (string.Equals(tokens[index], PartitionerKeyToken, StringComparison.OrdinalIgnoreCase)
                    && index + 1 < tokens.Length)
                {
                    caselessColumn = tokens[index + 1];
                }
                // The flag clause only attributes to the most recent '-key'.
                else if (string.Equals(tokens[index], "-ci", StringComparison.OrdinalIgnoreCase)
                         && string.Equals(caselessColumn, keyColumn, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Any occurrence of -unique in the SortAdv value, in any case, marks the link as deduplicated.
    /// </summary>
    private static bool IsDeduplicated(DsxRecord pin) =>
        ExtractPropertyValue(pin, "SortAdv").Contains("-unique", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the stage's collation sequence, or an empty string when it is unset or 'default'.
    /// </summary>
    private static string NonDefaultCollationSequence(DsxRecord source)
    {
        // A missing property reads as an empty string, so an unset value and 'default' both yield
        // an empty result.
        var collation = ExtractPropertyValue(source, "collation_sequence").Trim();
        return string.IsNullOrEmpty(collation) || string.Equals(collation, "default", StringComparison.OrdinalIgnoreCase)
            ? string.Empty
            : collation;
    }

    private static IReadOnlyList<DsxJoinProjectedColumn>? DecodeProjection(
        DsxRecord outputPin, IReadOnlySet<string> knownLinks)
    {
        var columns = new List<DsxJoinProjectedColumn>();
        // Subrecords are read in document order, which fixes the order of the projected columns.
        var subrecords = outputPin.Content.OfType<DsxSubRecord>();
        foreach (var subrecord in subrecords)
        {
            // Subrecords without a SqlType are not columns.
            if (subrecord.Property("SqlType") == null)
            {
                continue;
            }

            var name = subrecord.Property("Name");
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            // The reference is read from SourceColumn, then ParsedDerivation, then Derivation; the
            // first part of the split reference must name a known input link.
            var reference = SplitQualifiedName(
                subrecord.Property("SourceColumn")
                ?? subrecord.Property("ParsedDerivation")
                ?? subrecord.Property("Derivation"));
            if (reference == null || !knownLinks.Contains(reference.Value.Item1))
            {
                // An unresolvable or foreign-link reference fails the whole projection rather than
                // dropping that column.
                return null;
            }

            columns.Add(new DsxJoinProjectedColumn(name, reference.Value.Item1, reference.Value.Item2));
        }

        return columns;
    }

    /// <summary>
    /// Without an explicit projection, columns are only carried through when every link exposes its columns and
    /// no non-key column name appears on more than one link.
    /// </summary>
    private static bool CanPropagateColumns(
        IReadOnlyList<(string LinkName, Dictionary<string, bool> Columns)> columnsByLink,
        IReadOnlyCollection<string> keyColumns)
    {
        // A link with no declared columns leaves its contribution unknown, so propagation is
        // refused.
        if (columnsByLink.Any(entry => entry.Columns.Count == 0))
        {
            return false;
        }

        var keys = keyColumns.ToHashSet(StringComparer.OrdinalIgnoreCase);
        var seenNonKeyColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var entry in columnsByLink)
        {
            foreach (var columnName in entry.Columns.Keys)
            {
                // Key columns may repeat across links; with key ID, links A{ID,NAME} and
                // B{ID,NAME} fail because NAME is seen twice.
                if (!keys.Contains(columnName) && !seenNonKeyColumns.Add(columnName))
                {
                    return false;
                }
            }
        }

        return true;
    }

    private static Dictionary<string, bool> ReadLinkColumns(
        DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        // Names are keyed case-insensitively, so a later subrecord whose name differs only in case
        // overwrites the earlier one's nullability.
        var columns = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        var partnerRef = PartnerPinIdOf(pin);
        // A pin without a partner reference yields no columns, which callers treat as a link
        // without metadata.
        if (string.IsNullOrEmpty(partnerRef))
        {
            return columns;
        }

        var partner = FindRecord(jobRecords, partnerRef);
        if (partner == null)
        {
            return columns;
        }

        foreach (var subrecord in partner.Content.OfType<DsxSubRecord>())
        {
            var name = subrecord.Property("Name");
            if (subrecord.Property("SqlType") != null && !string.IsNullOrWhiteSpace(name))
            {
                // A column is nullable only when its trimmed Nullable value is exactly "1"; a
                // missing value counts as not nullable.
                columns[name] = string.Equals((subrecord.Property("Nullable") ?? string.Empty).Trim(), "1", StringComparison.Ordinal);
            }
        }

        return columns;
    }

    /// <summary>
    /// Only stream links, whose pin LinkType is 1, carry data rows.
    /// </summary>
    private static bool IsStreamPin(DsxRecord pin) =>
        string.Equals((pin.Property("LinkType") ?? string.Empty).Trim(), "1", StringComparison.Ordinal);

    private static string UpstreamStageIdOf(DsxRecord pin)
    {
        // A Partner value such as "S1|P2" yields "S1", a value without '|' is returned whole, and
        // a missing one yields an empty string.
        var partner = pin.Property("Partner") ?? string.Empty;
        var separatorIndex = partner.IndexOf('|');
        return separatorIndex < 0 ? partner : partner[..separatorIndex];
    }

    /// <summary>
    /// The first subrecord whose Name matches case-insensitively wins; the result is never null,
    /// with an empty string for a missing property or Value.
    /// </summary>
    private static string ExtractPropertyValue(DsxRecord record, string propertyName)
    {
        foreach (var subrecord in record.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(subrecord.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return subrecord.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// A null property is treated as empty and yields no ids.
    /// </summary>
    private static string[] SplitPinIds(string pinsProperty) =>
        (pinsProperty ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// Decode runs as the factory passed to GetOrAddStageDecode, keyed by the stage record, and its
    /// null result is returned unchanged to both callers.
    /// </summary>
    private static DecodedJoin? DecodeCached(DsxRecord source, DsxProjectorContext context) =>
        context.GetOrAddStageDecode(source, () => Decode(source, context));
}
