/*
 * Decides whether a Source Definition instance reads a flat file that no Source Qualifier
 * consumes, and if so builds an InfPcFlatFileSource for it. Columns, field layouts and file
 * settings are taken first from the Repository source definition. Session data from the pipeline
 * container's driving sessions then fills in the source file name and can override the layout. The
 * order matters: the Repository pass sets defaults, and the session pass keeps those defaults
 * wherever a recorded value is null or unparsable. BuildFromSourceDefinition offers only the
 * Repository part, with no instance or session data.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Handles Source Definition transformations whose flat file metadata (delimiters, quotes,
/// skip rows, code page) lives in the Repository objects. Produces an
/// <see cref="InfPcFlatFileSource"/>.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
public class InfPcFlatFileSourceConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Both names are matched ignoring case. The first is compared with the source definition's
    /// database type, and the second with the instance's DBD name.
    /// </summary>
    internal const string FlatFileDatabaseType = "Flat File";
    internal const string FlatFileDbdName = "FlatFile";
    private const string YesValue = "YES";

    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    /// <summary>
    /// Checks the instance's DBD name first, which needs no lookup. Only if that fails does it
    /// resolve the source definition and compare its database type. A null lookup service or a
    /// missing definition gives false.
    /// </summary>
    internal static bool IsFlatFileSource(InfPcInstanceElement instance, IPowrmartLookupService? lookupService)
    {
        if (string.Equals(instance.DbdName.Value?.Value.AsString(), FlatFileDbdName, StringComparison.OrdinalIgnoreCase))
            return true;

        if (lookupService is null)
            return false;

        var sourceDef = lookupService.GetSourceDefinition(instance);
        if (sourceDef is null)
            return false;

        var databaseType = sourceDef.DatabaseType.Value.AsString();
        return string.Equals(databaseType, FlatFileDatabaseType, StringComparison.OrdinalIgnoreCase);
    }

    [ImportingConstructor]
    public InfPcFlatFileSourceConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    /// <summary>
    /// Three gates apply in order: the transformation type must be Source Definition, the source
    /// must be a flat file, and no Source Qualifier in the mapping may list this instance. Failing
    /// any gate makes this configurator decline the instance.
    /// </summary>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        if (!string.Equals(instance.TransformationType.Value?.Value.AsString(), "Source Definition", StringComparison.OrdinalIgnoreCase))
            return false;
        var lookupService = powrmartLookupServiceFactory.Create(context);
        if (!IsFlatFileSource(instance, lookupService))
            return false;
        if (HasAssociatedSourceQualifier(instance, context))
            return false;
        return true;
    }

    /// <summary>
    /// Scans every Source Qualifier instance in the current mapping for an associated source whose
    /// name matches this instance, ignoring case. An empty instance name or a missing mapping
    /// counts as no qualifier.
    /// </summary>
    private static bool HasAssociatedSourceQualifier(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var instanceName = instance.Name.Value.AsString();
        if (string.IsNullOrEmpty(instanceName) || context.Mapping is null)
            return false;
        foreach (var other in context.Mapping.Instances)
        {
            if (!string.Equals(other.TransformationType.Value?.Value.AsString(), "Source Qualifier", StringComparison.OrdinalIgnoreCase))
                continue;
            foreach (var assoc in other.AssociatedSourceInstances)
            {
                if (string.Equals(assoc.Name.Value.AsString(), instanceName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
        }
        return false;
    }

    public Snowflake.SnowConvert.EtlToDbt.Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformation = new InfPcFlatFileSource();
        // Defaults are set before the lookup. If no source definition is found, a bare
        // transformation is still returned, with no columns or file metadata.
        SetupDefaultProperties(instance, transformation, context);

        if (!powrmartLookupServiceFactory.Create(context).TryGetSourceDefinition(instance, out var sourceDef, out var owningFolderName))
            return transformation;

        transformation.TableName = sourceDef.Name.Value.AsString()?.Trim();
        transformation.SourceFolderName = owningFolderName;
        transformation.SourceInstanceName = instance.Name.Value.AsString()?.Trim();
        PopulateSourceColumnsFrom(sourceDef, transformation);
        // Repository metadata must be applied before the session steps, because the session layout
        // overlays it.
        PopulateFlatFileMetadataFrom(sourceDef, transformation);
        PopulateSessionSourceFileName(instance, transformation, context);
        PopulateSessionFlatFileMetadata(instance, transformation, context);

        return transformation;
    }

    /// <summary>
    /// SourceFileName is always set from the driving sessions. An expression is then resolved as
    /// well. When there is no expression and the sessions' READER extensions name different static
    /// files, a per-session control key is set. In that case the indirect flag is true only if
    /// every reader is indirect.
    /// </summary>
    internal static void PopulateSessionSourceFileName(
        InfPcInstanceElement instance,
        InfPcFlatFileSource transformation,
        InformaticaProjectionContext context)
    {
        var containerName = context.PipelineContainer.GetName();
        var instanceName = instance.Name.Value.AsString()?.Trim();
        if (string.IsNullOrWhiteSpace(containerName) || string.IsNullOrWhiteSpace(instanceName))
            return;

        var drivingSessions = context.GetDrivingSessions(containerName).ToList();
        transformation.SourceFileName = InfPcRecordedSessionExtractor.ResolveStaticSourceFileName(drivingSessions, instanceName);

        transformation.SourceFileExpression = InfPcRecordedSessionExtractor.ResolveSourceFileExpression(drivingSessions, instanceName);
        if (transformation.SourceFileExpression is null && InfPcRecordedSessionExtractor.HasDisagreeingStaticFiles(drivingSessions, instanceName, "READER"))
        {
            transformation.PerSessionSourceFileKey = InfPcRecordedSessionExtractor.PerSessionSourceFileControlKey(containerName, instanceName);
            transformation.IsIndirectListFile = InfPcRecordedSessionExtractor.EveryReaderIsIndirect(drivingSessions, instanceName);
            return;
        }

        // Otherwise the indirect flag looks at the first session only. It is true when any READER
        // extension for this instance there has source file type Indirect, ignoring case. With no
        // sessions it is false.
        var firstSession = drivingSessions.FirstOrDefault();
        transformation.IsIndirectListFile = firstSession is not null
            && InfPcRecordedSessionExtractor.FindExtension(firstSession, instanceName, "READER")
                .Any(extension => string.Equals(extension.SourceFileType, "Indirect", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Collects the recorded flat-file layouts for this instance across the driving sessions, with
    /// duplicates removed by the record type's equality. Two or more distinct layouts only set
    /// HasDisagreeingSessionLayouts and leave the Repository values in place. Exactly one non-null
    /// layout is overlaid onto them. None changes nothing.
    /// </summary>
    internal static void PopulateSessionFlatFileMetadata(
        InfPcInstanceElement instance,
        InfPcFlatFileSource transformation,
        InformaticaProjectionContext context)
    {
        var containerName = context.PipelineContainer.GetName();
        var instanceName = instance.Name.Value.AsString()?.Trim();
        if (string.IsNullOrWhiteSpace(containerName) || string.IsNullOrWhiteSpace(instanceName))
            return;

        var flatFiles = InfPcRecordedSessionExtractor.SessionFlatFiles(context.GetDrivingSessions(containerName), instanceName)
            .Distinct()
            .ToList();
        if (flatFiles.Count > 1)
        {
            transformation.HasDisagreeingSessionLayouts = true;
            return;
        }
        if (flatFiles is { Count: 1 } && flatFiles[0] is { } flatFile)
            ApplyRecordedFlatFileMetadata(flatFile, transformation);
    }

    /// <summary>
    /// Builds the file-layout record from the parsed Repository source definition.
    /// </summary>
    internal static InfPcFlatFileSource BuildFromSourceDefinition(InfPcSourceElement sourceDef, string? owningFolderName = null)
    {
        // A null name becomes empty, and the same trimmed name fills both Name and TableName.
        var name = sourceDef.Name.Value.AsString()?.Trim() ?? string.Empty;
        var transformation = new InfPcFlatFileSource
        {
            Name = name,
            TableName = name,
            SourceFolderName = owningFolderName,
        };

        PopulateSourceColumnsFrom(sourceDef, transformation);
        PopulateFlatFileMetadataFrom(sourceDef, transformation);
        return transformation;
    }

    private static void PopulateSourceColumnsFrom(InfPcSourceElement sourceDef, InfPcFlatFileSource transformation)
    {
        // Columns and field layouts are built from the same SourceFields sequence in the same
        // order, so the two lists line up by index. A missing data type defaults to string, and
        // unparsable precision or scale becomes 0.
        transformation.SourceColumns = sourceDef.SourceFields
            .Select(field => new Column
            {
                Name = field.Name.Value.AsString() ?? string.Empty,
                DataType = field.DataType.Value?.Value.AsString() ?? InfPcDataTypeMapping.DefaultInformaticaStringType,
                Precision = int.TryParse(field.Precision.Value?.Value.AsString(), out var precision) ? precision : 0,
                Scale = int.TryParse(field.Scale.Value?.Value.AsString(), out var scale) ? scale : 0,
            })
            .ToList();

        // Offset and length stay null when absent or unparsable, while Occurs and FieldProperty
        // fall back to 0.
        transformation.FieldLayouts = sourceDef.SourceFields
            .Select(field => new InfPcFlatFileFieldLayout(
                PhysicalOffset: ParseOptionalInt(field.PhysicalOffset.Value?.Value.AsString()),
                PhysicalLength: ParseOptionalInt(field.PhysicalLength.Value?.Value.AsString()),
                Occurs: ParseOptionalInt(field.Occurs.Value?.Value.AsString()) ?? 0,
                FieldProperty: ParseOptionalInt(field.FieldProperty.Value?.Value.AsString()) ?? 0))
            .ToList();

        // All three properties point to one list object, so a change made through one is seen by
        // the others.
        transformation.InputColumns = transformation.SourceColumns;
        transformation.Columns = transformation.SourceColumns;
    }

    private static void PopulateFlatFileMetadataFrom(InfPcSourceElement sourceDef, InfPcFlatFileSource transformation)
    {
        ApplyFlatFileMetadata(sourceDef.FlatFile.Value, transformation);
    }

    /// <summary>
    /// A null flat file leaves every property as it was. Each boolean flag is true only for YES in
    /// any case; any other value, including null, sets it to false.
    /// </summary>
    internal static void ApplyFlatFileMetadata(InfPcFlatFile? flatFile, InfPcFlatFileSource transformation)
    {
        if (flatFile is null)
            return;

        transformation.IsDelimited = IsYes(flatFile.Delimited.Value?.Value.AsString());

        var delimiter = flatFile.Delimiters.Value?.Value.AsString();
        // An empty or missing delimiter falls back to a comma. Code page and quote character fall
        // back to their defaults only when null.
        transformation.Delimiter = string.IsNullOrEmpty(delimiter) ? "," : delimiter;

        transformation.CodePage = flatFile.CodePage.Value?.Value.AsString() ?? "MS1252";
        transformation.TextQualifier = flatFile.QuoteCharacter.Value?.Value.AsString() ?? "NONE";

        // SkipRows and PadBytes are assigned only when the text parses; otherwise the earlier
        // value is kept.
        if (int.TryParse(flatFile.SkipRows.Value?.Value.AsString(), out var skipRows))
            transformation.SkipRows = skipRows;

        transformation.IsLineSequential = IsYes(flatFile.LineSequential.Value?.Value.AsString());

        if (int.TryParse(flatFile.PadBytes.Value?.Value.AsString(), out var padBytes))
            transformation.PadBytes = padBytes;

        transformation.StripTrailingBlanks = IsYes(flatFile.StripTrailingBlanks.Value?.Value.AsString());
        transformation.NullCharacter = flatFile.NullCharacter.Value?.Value.AsString() ?? string.Empty;
        transformation.NullCharType = flatFile.NullCharType.Value?.Value.AsString() ?? string.Empty;
        transformation.IsNullCharacterRepeatable = IsYes(flatFile.Repeatable.Value?.Value.AsString());
    }

    /// <summary>
    /// Overlays session values onto the Repository ones, and null or unparsable fields keep what
    /// ApplyFlatFileMetadata set. For example, a session with empty Delimiters and SkipRows of 2
    /// keeps the Repository delimiter but sets SkipRows to 2. A flag is changed only when the
    /// session records it, and then any value other than YES turns it off.
    /// </summary>
    private static void ApplyRecordedFlatFileMetadata(InfPcRecordedFlatFile flatFile, InfPcFlatFileSource transformation)
    {
        if (flatFile.Delimited is not null)
            transformation.IsDelimited = IsYes(flatFile.Delimited);

        if (!string.IsNullOrEmpty(flatFile.Delimiters))
            transformation.Delimiter = flatFile.Delimiters;

        transformation.CodePage = flatFile.CodePage ?? transformation.CodePage;
        transformation.TextQualifier = flatFile.QuoteCharacter ?? transformation.TextQualifier;

        if (int.TryParse(flatFile.SkipRows, out var skipRows))
            transformation.SkipRows = skipRows;

        if (flatFile.LineSequential is not null)
            transformation.IsLineSequential = IsYes(flatFile.LineSequential);

        if (int.TryParse(flatFile.PadBytes, out var padBytes))
            transformation.PadBytes = padBytes;

        if (flatFile.StripTrailingBlanks is not null)
            transformation.StripTrailingBlanks = IsYes(flatFile.StripTrailingBlanks);

        transformation.NullCharacter = flatFile.NullCharacter ?? transformation.NullCharacter;
        transformation.NullCharType = flatFile.NullCharType ?? transformation.NullCharType;

        if (flatFile.Repeatable is not null)
            transformation.IsNullCharacterRepeatable = IsYes(flatFile.Repeatable);
    }

    /// <summary>
    /// Matches YES ignoring case, and null is simply not a match.
    /// </summary>
    private static bool IsYes(string? value) => string.Equals(value, YesValue, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Returns null rather than 0 so callers can tell a missing value from a recorded zero.
    /// </summary>
    private static int? ParseOptionalInt(string? value) => int.TryParse(value, out var parsed) ? parsed : null;
}
