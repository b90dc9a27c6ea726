using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Shared functionality and base configuration for DataStage configurators.
/// </summary>
public class BaseDataStageConfigurator
{
    /// <summary>
    /// Default naming rules are shared by concrete configurators.
    /// </summary>
    /// <param name="inputNode">DataStage source node.</param>
    /// <param name="transformation">Current transformation.</param>
    protected void SetupDefaultProperties(DsxRecord inputNode, Transformation transformation)
    {
        // Absent stage names and identifiers fall back to fixed placeholders, so every
        // transformation always carries a non-null name and id.
        transformation.Name = DsxStagingModelNames.Sanitize(inputNode.Property("Name") ?? "NO_NAME");
        transformation.Id = inputNode.Property("Identifier") ?? "NoID";
    }

    /// <summary>
    /// Returns the job's records indexed by identifier, as held by the <see cref="DsxProjectorContext"/>,
    /// for link resolution.
    /// </summary>
    protected static IReadOnlyDictionary<string, DsxRecord> IndexJobRecords(DsxProjectorContext context)
    {
        return context.JobRecordIndex;
    }

    /// <summary>
    /// Fills input and output columns from DataStage link metadata.
    /// </summary>
    protected static void FillColumns(DsxRecord source, Transformation transformation, DsxProjectorContext context)
    {
        var jobRecords = IndexJobRecords(context);

        // Input pins are filled before output pins, so the shared Columns collection lists input
        // columns first, then output columns.
        FillColumnsForPins(jobRecords, source.Property("InputPins"), transformation.InputColumns, transformation.Columns);
        FillColumnsForPins(jobRecords, source.Property("OutputPins"), transformation.OutputColumns, transformation.Columns);
    }

    /// <summary>
    /// Resolves each pin of a stage and copies DataStage column metadata into the transformation.
    /// </summary>
    protected static void FillColumnsForPins(
        IReadOnlyDictionary<string, DsxRecord> jobRecords,
        string? pinsProperty,
        ICollection<Column> directionColumns,
        ICollection<Column> allColumns)
    {
        // StringSplitOptions.None keeps empty entries, so a value like "a||b" yields an empty
        // identifier that the lookup below skips.
        var pins = pinsProperty?.Split('|', StringSplitOptions.None) ?? Array.Empty<string>();
        foreach (var pinIdentifier in pins)
        {
            // Pin identifiers with no record in the job are skipped silently, so a dangling
            // reference drops columns rather than failing.
            if (!jobRecords.TryGetValue(pinIdentifier, out var pin))
                continue;
            var describing = pin;
            // A pin with no described columns borrows them from its partner pin; when the partner
            // cannot be resolved, the pin itself is used and contributes no columns.
            if (!HasDescribedColumns(pin))
                describing = ResolvePartnerPin(pin, jobRecords) ?? pin;
            AddDescribedColumns(describing, directionColumns, allColumns);
        }
    }

    /// <summary>
    /// Whether a link pin carries column metadata (at least one described <c>Column_NNNNN</c> record).
    /// </summary>
    protected static bool HasDescribedColumns(DsxRecord pin) => pin.Content
        .OfType<DsxSubRecord>()
        .Any(rec => rec.Property("SqlType") != null);

    /// <summary>
    /// Resolves the partner pin of a pin through its two-segment <c>Partner</c> pointer, or <c>null</c>
    /// when the pointer is absent, malformed, or references no record of the job.
    /// </summary>
    protected static DsxRecord? ResolvePartnerPin(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        var segments = pin.Property("Partner")?.Split('|');
        // Only a pointer with exactly two segments is accepted: "X|Y" resolves Y, while "Y" or
        // "X|Y|Z" gives null.
        var partnerIdentifier = segments is { Length: 2 } ? segments[1] : null;
        return partnerIdentifier != null && jobRecords.TryGetValue(partnerIdentifier, out var partner)
            ? partner
            : null;
    }

    /// <summary>
    /// The identifier a pin's <c>Partner</c> pointer references (the text after the first <c>|</c>), or
    /// empty when the pointer is absent or unstructured.
    /// </summary>
    internal static string PartnerPinIdOf(DsxRecord pin)
    {
        var partner = pin.Property("Partner") ?? string.Empty;
        var boundary = partner.IndexOf('|');
        // Unlike ResolvePartnerPin, this keeps everything after the first separator, so "X|Y|Z"
        // returns "Y|Z".
        return boundary < 0 ? string.Empty : partner[(boundary + 1)..];
    }

    /// <summary>
    /// Splits a qualified reference identifier into its <c>(container, member)</c> pair, or <c>null</c>
    /// when the value is not a two-segment identifier — a one-segment name, a three-segment shape, or a
    /// string with characters outside the identifier alphabet.
    /// </summary>
    internal static (string Container, string Name)? SplitQualifiedName(string? reference)
    {
        // The (container, member) qualified shape is two non-empty dot-free words of letters,
        // digits, underscores and dollars.
        if (string.IsNullOrWhiteSpace(reference))
            return null;
        var trimmed = reference.Trim();
        var segments = trimmed.Split('.');
        // "db.tbl" splits to (db, tbl). "db..tbl", "a.b.c" and "db.t-1" are rejected, as are empty
        // segments and any character outside the alphabet.
        if (segments.Length != 2 || segments.Any(part => part.Length == 0 || part.Any(IsNotNamePart)))
            return null;
        return (segments[0], segments[1]);
    }

    /// <summary>True for any character outside the qualified-name alphabet (letters, digits, underscore, dollar).</summary>
    private static bool IsNotNamePart(char character) =>
        !char.IsLetterOrDigit(character) && character != '_' && character != '$';

    /// <summary>
    /// Resolves a record by identifier through the job-wide identifier index; <c>null</c> on a miss.
    /// </summary>
    internal static DsxRecord? FindRecord(IReadOnlyDictionary<string, DsxRecord> jobRecords, string identifier)
    {
        return jobRecords.GetValueOrDefault(identifier);
    }

    /// <summary>
    /// Adds described <c>Column_NNNNN</c> records of a pin to the pin's direction collection and the complete collection.
    /// </summary>
    protected static void AddDescribedColumns(DsxRecord pin, ICollection<Column> directionColumns, ICollection<Column> allColumns)
    {
        foreach (var columnRecord in pin.Content.OfType<DsxSubRecord>())
        {
            var column = BuildDescribedColumn(columnRecord);
            // Sub-records without SqlType are not column descriptions and are skipped.
            if (column == null) continue;
            directionColumns.Add(column);
            allColumns.Add(column);
        }
    }

    /// <summary>
    /// Builds a typed model column from a described <c>Column_NNNNN</c> record, or <c>null</c> when unresolvable.
    /// </summary>
    protected static Column? BuildDescribedColumn(DsxSubRecord rec)
    {
        var sqlType = rec.Property("SqlType");
        if (sqlType == null) return null;
        var name = rec.Property("Name") ?? "NO_NAME";
        var precision = ParseInt(rec.Property("Precision"));
        // Scale is read from Scale first, and ColScale is used only when Scale is absent.
        var scale = ParseInt(rec.Property("Scale") ?? rec.Property("ColScale"));
        // Only a parsable KeyPosition above zero marks a primary key; "0", blank or non-numeric
        // values do not.
        var isPrimaryKey = int.TryParse(rec.Property("KeyPosition"), out var keyPosition) && keyPosition > 0;
        // Only a Nullable value of exactly "0" after trimming means not-null; an absent or any
        // other value counts as nullable.
        var isNullable = !"0".Equals(rec.Property("Nullable")?.Trim(), StringComparison.Ordinal);
        var rule = new DsxDataSetColumn(name, sqlType.Trim(), precision, scale, isNullable, isPrimaryKey);
        return new Column
        {
            Name = name,
            IsPrimaryKey = isPrimaryKey,
            IsNullable = isNullable,
            DataType = DsxDataSetTypeRenderer.RenderType(rule),
            Precision = precision ?? 0,
            Scale = scale ?? 0,
            DeclaredPrecision = precision,
            DeclaredScale = scale
        };
    }

    /// <summary>
    /// Whitespace is trimmed before parsing, so " 10 " parses as 10; an empty or non-numeric value
    /// gives null.
    /// </summary>
    private static int? ParseInt(string? raw) => int.TryParse(raw?.Trim(), out var value) ? value : null;

    /// <summary>
    /// Builds an unsupported fallback with the original stage text embedded.
    /// </summary>
    /// <param name="source">Source stage.</param>
    /// <param name="context">Current context.</param>
    /// <param name="issueCode">Specific unsupported issue.</param>
    protected UnsupportedTransformation CreateUnsupportedFallback(
        StageInfo source,
        DsxProjectorContext context,
        Miberia.Snow.Issues.IssueName issueCode = Miberia.Snow.Issues.IssueName.FutureElementFound
    )
    {
        var transformation = new UnsupportedTransformation();
        SetupDefaultProperties(source.Definition, transformation);
        transformation.IssueCodeForNotConverted = issueCode;
        transformation.OriginalTransformationText = GetOriginalTransformationText(source, context);
        FillColumns(source.Definition, transformation, context);
        // A stage with no output columns passes its input columns through, so downstream models
        // still see a schema.
        if (transformation.OutputColumns.Count == 0)
        {
            foreach (var column in transformation.InputColumns)
            {
                transformation.OutputColumns.Add(column);
            }
        }

        return transformation;
    }

    private static string GetOriginalTransformationText(StageInfo source, DsxProjectorContext context)
    {
        var stageText = new System.Text.StringBuilder();
        // The stage record comes first, then its input pins, then its output pins, each followed
        // by a newline.
        stageText.Append(PrintDsxRecord(source.Definition, context));
        stageText.Append(Environment.NewLine);

        foreach (var pin in source.InputPins.Concat(source.OutputPins))
        {
            stageText.Append(PrintDsxRecord(pin, context));
            stageText.Append(Environment.NewLine);
        }

        // Code-page escapes are decoded once over the whole combined text rather than per record.
        return DsxUnicodeEscapeUtils.Decode(stageText.ToString(), context.CharacterSet);
    }

    private static string PrintDsxRecord(DsxRecord record, DsxProjectorContext context)
    {
        return DsxPrettyPrintUtils.CaptureOutput(output =>
        {
            record.Services.PrettyPrinter.Print(
                record,
                output,
                PrettyPrinterOptions.Spaced(),
                context.Source,
                context.Source.GetLocatorToken());
        });
    }
}
