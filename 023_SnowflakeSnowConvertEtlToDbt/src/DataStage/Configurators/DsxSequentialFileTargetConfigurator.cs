using System;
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
/// Configurator for <c>PxSequentialFile</c> stages that act as terminal targets
/// (they have input but no output). Extracts delimiter, file path, overwrite mode,
/// and header flags from the DSX stage record and its input pin properties.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxSequentialFileTargetConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string StageTypeName = "PxSequentialFile";

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        return pipelineElement.Definition.Property("StageType") == StageTypeName
            && pipelineElement.InputPins.Any()
            && !pipelineElement.OutputPins.Any();
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxSequentialFileTarget();
        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        // Only the first input pin is read; any further input pins do not contribute format or
        // path.
        DsxRecord inputPin = source.InputPins.First();
        ApplySchemaFormat(inputPin, transformation);
        ApplyCustomProperties(inputPin, transformation);

        return transformation;
    }

    /// <summary>
    /// Parses the APT SchemaFormat from the input pin and applies
    /// delimiter, quoting, EOL, and formatting settings.
    /// </summary>
    private static void ApplySchemaFormat(DsxRecord pin, DsxSequentialFileTarget transformation)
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
    /// Extracts the file path, overwrite mode, and header row flag from CCustomProperty
    /// entries on the input pin Properties section. The <c>append\\overwrite</c> property
    /// is the authoritative source for write mode.
    /// </summary>
    private static void ApplyCustomProperties(DsxRecord pin, DsxSequentialFileTarget transformation)
    {
        var props = pin.Section("Properties", "CCustomProperty").ToList();

        string? filePath = FindPropertyValue(props, "file");
        // The path is stored encoded in the DSX and must be decoded; a missing path becomes an
        // empty string.
        transformation.FilePath = DsxEncodedPropertyValue.Decode(filePath) ?? string.Empty;

        // The property name contains a literal double backslash, so it must match the DSX text
        // exactly.
        string? writeMode = FindPropertyValue(props, "append\\\\overwrite");
        // Overwrite is the default: only an explicit "append" turns it off, so a missing property
        // means overwrite.
        transformation.Overwrite = !string.Equals(writeMode, "append", StringComparison.OrdinalIgnoreCase);

        string? headerRow = FindPropertyValue(props, "firstLineColumnNames");
        // Any non-blank value other than an explicit "false" turns the header row on.
        transformation.HeaderRow = !string.IsNullOrWhiteSpace(headerRow)
            && !string.Equals(headerRow.Trim(), "false", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the Value of the first sub-record whose Name matches, or null when none does.
    /// </summary>
    private static string? FindPropertyValue(IEnumerable<DsxSubRecord> subrecords, string name)
    {
        DsxSubRecord? match = subrecords.FirstOrDefault(sr => sr.Property("Name") == name);
        return match?.Property("Value");
    }
}
