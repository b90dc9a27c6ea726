using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using IssueName = Miberia.Snow.Issues.IssueName;
using SystemStringComparer = System.StringComparer;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Converts a DataStage <c>PxAggregator</c> group stage into a neutral
/// <see cref="DsxAggregatorTransformation"/>.
///
/// <para>The grouping keys and reductions are read from the stage's encoded
/// <c>key</c> and <c>reduce</c> properties. The output columns come from the
/// stage's single output pin; the input columns are read through the single
/// incoming link.</para>
/// </summary>
/// <remarks>
/// Grouping keys are taken from the <c>key</c> blob in encoded order. Each
/// <c>reduce</c> entry names a source column; the <c>sum</c>, <c>max</c>,
/// <c>min</c>, <c>mean</c>, <c>count</c>, and <c>missing</c> entries after it name
/// reduction outputs of that column. An unsupported reduce function fails the
/// transformation. A reduction's <c>preserveType</c>, <c>mval</c>, and
/// <c>decimal</c> entries set its output attributes; <c>defaultToDecimal</c> is the
/// stage-wide decimal type.
///
/// <para>A count aggregation (<c>selection=count</c>) decodes as a single
/// <c>RecordCount</c> reduction named by the <c>countField</c> property.</para>
/// </remarks>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxAggregatorStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string PxAggregatorStageType = "PxAggregator";
    private const string CaseInsensitiveKeyFlag = "ci";

    /// <summary>
    /// Input column SQL type codes that are classified as numeric.
    /// </summary>
    private static readonly HashSet<string> NumericSqlTypes = new()
    {
        "4", "5", "-6", "-5", "2", "3", "6", "7", "8",
    };

    /// <summary>
    /// Function names a <c>Derivation</c> expression may name, mapped to their
    /// aggregate functions.
    /// </summary>
    private static readonly Dictionary<string, DsxAggregateFunction> DerivationFunctions = new(SystemStringComparer.OrdinalIgnoreCase)
    {
        ["Sum"] = DsxAggregateFunction.Sum,
        ["Max"] = DsxAggregateFunction.Max,
        ["Min"] = DsxAggregateFunction.Min,
        ["Avg"] = DsxAggregateFunction.Mean,
        ["Count"] = DsxAggregateFunction.NonMissingCount,
    };

    /// <summary>
    /// The stage's decoded group shape, decoded once and shared by
    /// <see cref="IsApplicable"/> and <see cref="CreateAndConfigure"/> through the
    /// projector context.
    /// </summary>
    /// <param name="GroupingKeys">The grouping keys, in encoded order.</param>
    /// <param name="Reductions">The reductions, in declared output order.</param>
    /// <param name="AllowNullOutput">Whether the stage allows a null result.</param>
    /// <param name="DroppedInputColumns">The input columns the group drops.</param>
    /// <param name="CountFieldReplacingInputColumn">The input column the count field replaces.</param>
    /// <param name="RuntimeColumnPropagation">Whether runtime column propagation is enabled.</param>
    private sealed record DecodedAggregator(
        IReadOnlyList<string> GroupingKeys,
        IReadOnlyList<DsxAggregatorReduction> Reductions,
        bool AllowNullOutput,
        IReadOnlyList<string> DroppedInputColumns,
        string CountFieldReplacingInputColumn,
        bool RuntimeColumnPropagation);

    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <inheritdoc />
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // The type check runs first so decoding, which is cached in the context, only happens for
        // aggregator stages.
        return PxAggregatorStageType.Equals(pipelineElement.Definition.Property("StageType"), StringComparison.OrdinalIgnoreCase)
            && DecodeCached(pipelineElement.Definition, context) is not null;
    }

    /// <inheritdoc />
    public Models.Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var decoded = DecodeCached(source.Definition, context);
        if (decoded is null)
        {
            // A stage that reaches here without a decode is converted into a fallback carrying a
            // transformation-failure issue instead of a partial aggregation.
            return CreateUnsupportedFallback(source, context, IssueName.TransformationFailure);
        }
        var transformation = new DsxAggregatorTransformation();
        SetupDefaultProperties(source.Definition, transformation);

        transformation.GroupingKeys = decoded.GroupingKeys;
        transformation.Reductions = decoded.Reductions;
        transformation.AllowNullOutput = decoded.AllowNullOutput;
        transformation.DroppedInputColumns = decoded.DroppedInputColumns;
        transformation.CountFieldReplacingInputColumn = decoded.CountFieldReplacingInputColumn;
        transformation.RuntimeColumnPropagation = decoded.RuntimeColumnPropagation;
        FillOutputColumns(transformation, decoded);

        return transformation;
    }

    private static void FillOutputColumns(DsxAggregatorTransformation transformation, DecodedAggregator decoded)
    {
        // Output columns are grouping keys first, then reductions in projected order; each column
        // object is added to both OutputColumns and Columns.
        foreach (var name in decoded.GroupingKeys.Concat(decoded.Reductions.Select(reduction => reduction.OutputColumnName)))
        {
            var column = new Column { Name = name };
            transformation.OutputColumns.Add(column);
            transformation.Columns.Add(column);
        }
    }

    private static DecodedAggregator? Decode(DsxRecord source, DsxProjectorContext context)
    {
        // Stages of this OLE type are not converted.
        if (string.Equals(source.Property("OLEType"), "CStage", StringComparison.Ordinal))
        {
            return null;
        }

        var jobRecords = IndexJobRecords(context);
        var inputPinIds = SplitPinIds(source.Property("InputPins"));
        var outputPinIds = SplitPinIds(source.Property("OutputPins"));
        // The decode relies on exactly one input and one output link; more or fewer makes the
        // stage unconvertible.
        if (inputPinIds.Length != 1 || outputPinIds.Length != 1)
        {
            return null;
        }

        var inputPin = FindRecord(jobRecords, inputPinIds[0]);
        var outputPin = FindRecord(jobRecords, outputPinIds[0]);
        if (inputPin is null || outputPin is null)
        {
            return null;
        }

        // Any sort option containing "-unique" on the input link makes the stage unconvertible.
        if (ExtractPropertyValue(inputPin, "SortAdv").Contains("-unique", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var selection = ExtractPropertyValue(source, "selection").Trim();
        var isCountAggregation = string.Equals(selection, "count", StringComparison.OrdinalIgnoreCase);
        var isReduceAggregation = string.Equals(selection, "reduce", StringComparison.OrdinalIgnoreCase);
        if (!isCountAggregation && !isReduceAggregation)
        {
            return null;
        }

        var groupingKeys = DecodeGroupingKeys(ExtractPropertyValue(source, "key"));
        if (groupingKeys is null)
        {
            return null;
        }

        var inputColumns = ReadLinkColumns(inputPin, jobRecords);
        var stageWideDecimal = DecodeSingleValue(ExtractPropertyValue(source, "defaultToDecimal"), "defaultToDecimal");
        var countFieldProperty = DecodeSingleValue(ExtractPropertyValue(source, "countField"), "countField");

        var reductions = new List<DsxAggregatorReduction>();
        if (isCountAggregation)
        {
            // A count aggregation has a single record-count reduction named by the
            // `countField` property.
            if (string.IsNullOrEmpty(countFieldProperty))
            {
                return null;
            }
            reductions.Add(new DsxAggregatorReduction(
                countFieldProperty,
                DsxAggregateFunction.RecordCount,
                string.Empty,
                null,
                PreserveType: false,
                SourceIsNumeric: true));
        }
        else
        {
            var decodedReductions = DecodeReductions(ExtractPropertyValue(source, "reduce"), stageWideDecimal, inputColumns);
            if (decodedReductions is null)
            {
                return null;
            }
            reductions.AddRange(decodedReductions);
        }

        var declaredReductions = ProjectDeclaredColumns(outputPin, groupingKeys, reductions, inputColumns);
        if (declaredReductions is null)
        {
            return null;
        }

        // A stage with neither grouping keys nor reductions would produce no output columns, so it
        // is rejected.
        if (groupingKeys.Count == 0 && declaredReductions.Count == 0)
        {
            return null;
        }

        // A count field that names an input column replaces that input column.
        var countFieldCollision = isCountAggregation && inputColumns.ContainsKey(countFieldProperty)
            ? countFieldProperty
            : null;

        var droppedInputColumns = DroppedColumns(inputColumns, groupingKeys, declaredReductions, countFieldCollision);

        return new DecodedAggregator(
            groupingKeys,
            declaredReductions,
            AllowNullOutput: IsNullResultAllowed(source),
            DroppedInputColumns: droppedInputColumns,
            CountFieldReplacingInputColumn: countFieldCollision,
            RuntimeColumnPropagation: string.Equals(ExtractPropertyValue(inputPin, "RTColumnProp").Trim(), "1", StringComparison.Ordinal));
    }

    /// <summary>
    /// Decodes the <c>key</c> blob, returning the grouping-key columns in the
    /// encoded key order. Returns <c>null</c> for a case-insensitive key (a
    /// <c>ci</c> entry) or a key entry that is empty or whose flag is not 0.
    /// </summary>
    private static IReadOnlyList<string>? DecodeGroupingKeys(string keyBlob)
    {
        var keys = new List<string>();
        foreach (var entry in DsxEncodedPropertyList.Decode(keyBlob))
        {
            // Any case-insensitive key marker fails the whole decode, even one after keys already
            // read.
            if (string.Equals(entry.Token, CaseInsensitiveKeyFlag, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // Tokens other than "key" and "ci" are skipped so unrelated entries in the blob do not
            // affect the key list.
            if (!string.Equals(entry.Token, "key", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            // Only key entries with flag "0" and a non-empty payload are accepted; any other flag
            // fails the decode.
            if (entry.Payload.Length == 0 || !string.Equals(entry.Flag, "0", StringComparison.Ordinal))
            {
                return null;
            }
            keys.Add(entry.Payload);
        }
        return keys;
    }

    /// <summary>
    /// Decodes the <c>reduce</c> blob, returning the reductions in their encoded
    /// order. A <c>reduce</c> entry names the source column; each following function
    /// entry names a reduction output of that column, and the <c>preserveType</c>,
    /// <c>mval</c>, and <c>decimal</c> entries adjust the last reduction. An
    /// unsupported reduce function fails the decode.
    /// </summary>
    /// <param name="reduceBlob">The <c>reduce</c> property value.</param>
    /// <param name="stageWideDecimal">The stage-wide <c>defaultToDecimal</c> type.</param>
    /// <param name="inputColumns">The input column metadata, for source numeric classification.</param>
    private static IReadOnlyList<DsxAggregatorReduction>? DecodeReductions(
        string reduceBlob,
        string stageWideDecimal,
        IReadOnlyDictionary<string, string> inputColumns)
    {
        var reductions = new List<DsxAggregatorReduction>();
        var currentSource = string.Empty;
        foreach (var entry in DsxEncodedPropertyList.Decode(reduceBlob))
        {
            // This check runs before the token is mapped, so an unsupported function anywhere in
            // the blob fails the whole decode even after valid reductions.
            if (DsxRecordWellKnownValues.UnsupportedReduceFunctions.Contains(entry.Token, SystemStringComparer.OrdinalIgnoreCase))
            {
                return null;
            }

            if (string.Equals(entry.Token, "reduce", StringComparison.OrdinalIgnoreCase))
            {
                if (entry.Payload.Length == 0)
                {
                    return null;
                }
                currentSource = entry.Payload;
                continue;
            }

            var function = MapReduceFunction(entry.Token);
            if (function is { } mapped)
            {
                // A function entry needs a preceding reduce entry naming its source and its own
                // output name; either missing fails the decode rather than producing an unnamed or
                // sourceless reduction.
                if (currentSource.Length == 0 || entry.Payload.Length == 0)
                {
                    return null;
                }
                reductions.Add(new DsxAggregatorReduction(
                    entry.Payload,
                    mapped,
                    currentSource,
                    string.IsNullOrEmpty(stageWideDecimal) ? null : stageWideDecimal,
                    PreserveType: false,
                    SourceIsNumeric: IsNumericColumn(inputColumns, currentSource)));
                continue;
            }

            // Attribute entries seen before any function entry have no reduction to attach to and
            // are ignored; this also skips unrecognised tokens at the start of the blob.
            if (reductions.Count == 0)
            {
                continue;
            }
            var last = reductions[^1];
            if (string.Equals(entry.Token, "preserveType", StringComparison.OrdinalIgnoreCase))
            {
                // preserveType and decimal cancel each other: the later of the two entries for the
                // same reduction wins, so "decimal" then "preserveType" keeps the source type and
                // clears the decimal type.
                reductions[^1] = last with { PreserveType = true, DecimalType = null };
            }
            else if (string.Equals(entry.Token, "mval", StringComparison.OrdinalIgnoreCase))
            {
                reductions[^1] = last with { MissingValue = entry.Payload };
            }
            else if (string.Equals(entry.Token, "decimal", StringComparison.OrdinalIgnoreCase) && entry.Payload.Length > 0)
            {
                reductions[^1] = last with { DecimalType = entry.Payload, PreserveType = false };
            }
        }
        return reductions;
    }

    private static DsxAggregateFunction? MapReduceFunction(string token)
    {
        if (string.Equals(token, "sum", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.Sum;
        }
        if (string.Equals(token, "max", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.Max;
        }
        if (string.Equals(token, "min", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.Min;
        }
        if (string.Equals(token, "mean", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.Mean;
        }
        if (string.Equals(token, "count", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.NonMissingCount;
        }
        if (string.Equals(token, "missing", StringComparison.OrdinalIgnoreCase))
        {
            return DsxAggregateFunction.MissingCount;
        }
        return null;
    }

    /// <summary>
    /// Orders the reductions by the output pin's declared columns, skipping the
    /// grouping keys. A declared column that no decoded reduction names is read
    /// from its derivation. Returns the decoded reductions unchanged when the pin
    /// declares no typed columns, or <c>null</c> when a column cannot be resolved.
    /// </summary>
    private static IReadOnlyList<DsxAggregatorReduction>? ProjectDeclaredColumns(
        DsxRecord outputPin,
        IReadOnlyList<string> groupingKeys,
        IReadOnlyList<DsxAggregatorReduction> reductions,
        IReadOnlyDictionary<string, string> inputColumns)
    {
        var declaredColumns = outputPin.Content.OfType<DsxSubRecord>()
            .Where(rec => rec.Property("SqlType") is not null)
            .ToList();
        if (declaredColumns.Count == 0)
        {
            // With no typed columns on the pin there is nothing to order by, so the encoded order
            // is kept and no derivations are read.
            return reductions;
        }

        var keys = groupingKeys.ToHashSet(SystemStringComparer.OrdinalIgnoreCase);
        var reductionIndexes = new Dictionary<string, int>(SystemStringComparer.OrdinalIgnoreCase);
        for (var position = 0; position < reductions.Count; position++)
        {
            // TryAdd keeps the first reduction for a duplicated output name, so a second reduction
            // with the same name is never projected by name and can only be picked up through a
            // derived match.
            reductionIndexes.TryAdd(reductions[position].OutputColumnName, position);
        }

        var consumed = new HashSet<int>();
        var projected = new List<DsxAggregatorReduction>();
        foreach (var column in declaredColumns)
        {
            var name = column.Property("Name");
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }
            // Grouping keys are skipped here because FillOutputColumns emits them ahead of every
            // reduction; the result holds reductions only.
            if (keys.Contains(name))
            {
                continue;
            }
            if (reductionIndexes.TryGetValue(name, out var index))
            {
                consumed.Add(index);
                projected.Add(reductions[index]);
                continue;
            }
            var derived = ReadDerivedReduction(column, name, inputColumns);
            if (derived is null)
            {
                return null;
            }
            // A derived reduction borrows the output attributes of a matching encoded reduction
            // that no declared column claimed by name. Declared names are matched first in
            // declared order, so a derived column only takes what is left.
            projected.Add(WithEncodedOutputType(derived, reductions, consumed));
        }
        return projected;
    }

    /// <summary>
    /// Copies the output attributes of the first unconsumed encoded reduction with
    /// the same function and source column onto a derived reduction.
    /// </summary>
    private static DsxAggregatorReduction WithEncodedOutputType(
        DsxAggregatorReduction derived,
        IReadOnlyList<DsxAggregatorReduction> encoded,
        HashSet<int> consumed)
    {
        for (var index = 0; index < encoded.Count; index++)
        {
            if (!consumed.Contains(index)
                && encoded[index].Function == derived.Function
                && string.Equals(encoded[index].SourceColumnName, derived.SourceColumnName, StringComparison.OrdinalIgnoreCase))
            {
                // Marking the index consumed stops a second derived column with the same function
                // and source from copying the same attributes.
                consumed.Add(index);
                return derived with
                {
                    DecimalType = encoded[index].DecimalType,
                    PreserveType = encoded[index].PreserveType,
                    MissingValue = encoded[index].MissingValue,
                };
            }
        }
        return derived;
    }

    /// <summary>
    /// Resolves a reduction output column that the <c>reduce</c> blob did not
    /// name from its derivation: a <c>RecCount()</c> derivation is a record count,
    /// and a <c>Fn(source)</c> derivation over a plain source column is the mapped
    /// aggregate of that column. Returns <c>null</c> for any other derivation.
    /// </summary>
    /// <param name="column">The output pin subrecord declaring the reduction.</param>
    /// <param name="outputName">The output column name (the subrecord <c>Name</c>).</param>
    /// <param name="inputColumns">The input column metadata, for source numeric classification.</param>
    private static DsxAggregatorReduction? ReadDerivedReduction(
        DsxSubRecord column,
        string outputName,
        IReadOnlyDictionary<string, string> inputColumns)
    {
        // ParsedDerivation takes precedence over Derivation when both are present.
        var derivation = (column.Property("ParsedDerivation") ?? column.Property("Derivation") ?? string.Empty).Trim();
        if (derivation.Length == 0)
        {
            return null;
        }
        // The record count derivation compares case-insensitively.
        if (string.Equals(derivation, "RecCount()", StringComparison.OrdinalIgnoreCase))
        {
            return new DsxAggregatorReduction(
                outputName,
                DsxAggregateFunction.RecordCount,
                string.Empty,
                null,
                PreserveType: false,
                SourceIsNumeric: true);
        }
        var open = derivation.IndexOf('(');
        // open <= 0 rejects both a missing parenthesis and one in first position, so the function
        // name is never empty.
        if (open <= 0 || !derivation.EndsWith(')'))
        {
            return null;
        }
        if (!DerivationFunctions.TryGetValue(derivation[..open].Trim(), out var function))
        {
            return null;
        }
        var source = UnqualifiedColumnName(derivation[(open + 1)..^1].Trim());
        if (source is null)
        {
            return null;
        }
        return new DsxAggregatorReduction(
            outputName,
            function,
            source,
            null,
            PreserveType: false,
            SourceIsNumeric: IsNumericColumn(inputColumns, source));
    }

    /// <summary>
    /// Returns the bare column name out of a one- or two-part reference, or
    /// <c>null</c> when the reference is empty or not a plain column reference.
    /// </summary>
    private static string? UnqualifiedColumnName(string reference)
    {
        if (reference.Length == 0)
        {
            return null;
        }
        var parts = reference.Split('.');
        // A reference with more than two parts, an empty part such as "a..b" or ".x", or any
        // character other than a letter, digit, underscore or dollar sign is rejected, so
        // expressions inside the call never pass. For "lnk.AMT" this returns "AMT".
        if (parts.Length > 2 || parts.Any(part => part.Length == 0 || part.Any(IsNotNamePart)))
        {
            return null;
        }
        return parts[^1];
    }

    private static bool IsNotNamePart(char character)
    {
        return !char.IsLetterOrDigit(character) && character != '_' && character != '$';
    }

    /// <summary>
    /// Whether the stage's <c>nul_res</c> option is set.
    /// </summary>
    private static bool IsNullResultAllowed(DsxRecord source)
    {
        return string.Equals(ExtractPropertyValue(source, "nul_res").Trim(), "nul_res", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Input columns the group drops: every column the grouping keys, reductions,
    /// and count field do not carry.
    /// </summary>
    private static IReadOnlyList<string> DroppedColumns(
        IReadOnlyDictionary<string, string> inputColumns,
        IReadOnlyList<string> groupingKeys,
        IReadOnlyList<DsxAggregatorReduction> reductions,
        string? countFieldCollision)
    {
        var carried = new HashSet<string>(groupingKeys, SystemStringComparer.OrdinalIgnoreCase);
        // Record-count reductions have an empty source column and carry no input column.
        foreach (var reduction in reductions.Where(reduction => reduction.SourceColumnName.Length > 0))
        {
            carried.Add(reduction.SourceColumnName);
        }
        if (countFieldCollision is not null)
        {
            carried.Add(countFieldCollision);
        }
        return inputColumns.Keys.Where(column => !carried.Contains(column)).ToList();
    }

    private static bool IsNumericColumn(IReadOnlyDictionary<string, string> inputColumns, string columnName)
    {
        // A column with no metadata on the link is treated as numeric.
        return !inputColumns.TryGetValue(columnName, out var sqlType) || NumericSqlTypes.Contains(sqlType.Trim());
    }

    /// <summary>
    /// Decodes a property value that holds an encoded entry with the given token,
    /// or the raw blob when it carries no encoding marker at all.
    /// </summary>
    private static string DecodeSingleValue(string blob, string token)
    {
        var entry = DsxEncodedPropertyList.Decode(blob)
            .FirstOrDefault(candidate => string.Equals(candidate.Token, token, StringComparison.OrdinalIgnoreCase));
        if (entry is not null)
        {
            return entry.Payload;
        }
        // A blob holding a backslash but no entry for the token is encoded for some other token
        // and yields empty; a plain blob with no backslash is taken as the value itself.
        return blob.Contains('\\') ? string.Empty : blob.Trim();
    }

    /// <summary>
    /// Reads the described columns of a link pin, falling back to the partner pin
    /// on the other end of the link when the pin itself declares none.
    /// </summary>
    private static Dictionary<string, string> ReadLinkColumns(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        var columns = new Dictionary<string, string>(SystemStringComparer.OrdinalIgnoreCase);

        // The partner pin is consulted only when this pin has no described columns; if neither has
        // any, the map stays empty and every column counts as numeric.
        var describingPin = HasDescribedColumns(pin) ? pin : ResolvePartnerPin(pin, jobRecords);
        if (describingPin is null)
        {
            return columns;
        }

        foreach (DsxSubRecord column in describingPin.Content.OfType<DsxSubRecord>())
        {
            var name = column.Property("Name");
            var type = column.Property("SqlType");
            if (type is not null && !string.IsNullOrWhiteSpace(name))
            {
                // Later subrecords with the same name, compared case-insensitively, overwrite
                // earlier ones, so the last declared type wins.
                columns[name] = type;
            }
        }
        return columns;
    }

    private static string ExtractPropertyValue(DsxRecord record, string propertyName)
    {
        foreach (DsxSubRecord rec in record.Content.OfType<DsxSubRecord>())
        {
            var name = rec.Property("Name");
            if (string.Equals(name, propertyName, StringComparison.OrdinalIgnoreCase))
            {
                // Only the first subrecord whose Name matches is read; a missing Value yields an
                // empty string, never null.
                return rec.Property("Value") ?? string.Empty;
            }
        }

        return string.Empty;
    }

    private static string[] SplitPinIds(string? pinsProperty)
    {
        // Empty segments are removed, so "a||b" gives two pin ids and a missing property gives
        // none.
        return (pinsProperty ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries);
    }

    private static DecodedAggregator? DecodeCached(DsxRecord source, DsxProjectorContext context)
    {
        return context.GetOrAddStageDecode(source, () => Decode(source, context));
    }
}
