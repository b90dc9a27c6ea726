using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for <c>PxSequentialFile</c> stages that act as intermediate sources
/// (they have output but no input). Extracts delimiter, file path, and header flags
/// from the DSX stage record. File paths are sourced from the
/// <c>file</c> CCustomProperty in the Properties section of the output pin.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxSequentialFileSourceConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string StageTypeName = "PxSequentialFile";

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // Source and target configurators share the stage type and differ only by pin direction; a
        // stage with both input and output pins, or neither, matches neither of them.
        return pipelineElement.Definition.Property("StageType") == StageTypeName
            && pipelineElement.OutputPins.Any()
            && !pipelineElement.InputPins.Any();
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxSequentialFileSource();
        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        // Only the first output pin is read; format and path on further output pins are ignored.
        DsxRecord outputPin = source.OutputPins.First();
        ApplySchemaFormat(outputPin, transformation);
        ApplyCustomProperties(outputPin, transformation);

        return transformation;
    }

    /// <summary>
    /// Parses the APT SchemaFormat from the output pin and applies
    /// delimiter, quoting, EOL, and formatting settings.
    /// </summary>
    private static void ApplySchemaFormat(DsxRecord pin, DsxSequentialFileSource transformation)
    {
        var metaSections = pin.Section("MetaBag", "CMetaProperty")
            .Where(sr => sr.Property("Owner") == "APT");
        // Only APT-owned meta properties count; with no SchemaFormat entry, Parse receives null.
        DsxSubRecord? schemaFormat = metaSections.FirstOrDefault(sr => sr.Property("Name") == "SchemaFormat");
        var parsed = DsxSchemaFormat.Parse(schemaFormat?.Property("Value"));

        transformation.Delim = parsed.Delim;
        transformation.Quote = parsed.Quote;
        transformation.NullField = parsed.NullField;
        transformation.RecordDelim = parsed.RecordDelim;
        transformation.RecordDelimString = parsed.RecordDelimString;
        transformation.IsFixedWidth = parsed.IsFixedWidth;
        transformation.DateFormat = parsed.DateFormat;
        transformation.TimestampFormat = parsed.TimestampFormat;
    }

    /// <summary>
    /// Extracts the file path and header row flag from CCustomProperty entries
    /// named <c>file</c> and <c>firstLineColumnNames</c> in the Properties section
    /// of the output pin. Overwrite is NOT set here — input pin properties are
    /// the authoritative source for write mode.
    /// </summary>
    private static void ApplyCustomProperties(DsxRecord pin, DsxSequentialFileSource transformation)
    {
        var props = pin.Section("Properties", "CCustomProperty").ToList();

        var filePath = FindPropertyValue(props, "file");
        // The path is stored encoded in the DSX and must be decoded; a missing path becomes an
        // empty string.
        transformation.FilePath = DsxEncodedPropertyValue.Decode(filePath) ?? string.Empty;

        var firstLineColumnNames = FindPropertyValue(props, "firstLineColumnNames");
        // Any non-blank value other than an explicit "false" turns the header row on.
        transformation.HeaderRow = !string.IsNullOrWhiteSpace(firstLineColumnNames)
            && !string.Equals(firstLineColumnNames.Trim(), "false", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the Value of the first sub-record whose Name matches, or null when none does.
    /// </summary>
    private static string? FindPropertyValue(IEnumerable<DsxSubRecord> subrecords, string name)
    {
        // Name matching is case-sensitive and exact, unlike the sort stage's property lookup.
        DsxSubRecord? match = subrecords.FirstOrDefault(sr => sr.Property("Name") == name);
        return match?.Property("Value");
    }
}
