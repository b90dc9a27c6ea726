/*
 * Recognizes connected lookups whose definition's Source Type attribute names a flat file, and
 * turns them into a lookup model carrying a pre-built flat file source. IsApplicable relies on the
 * base lookup matcher to find the definition, then compares that attribute case-insensitively.
 * CreateAndConfigure runs the base lookup setup, fetches the definition again, and only then adds
 * dynamic cache settings and the flat file source. BuildFlatFileSource also accepts unconnected
 * lookups. It takes file format from the definition or, failing that, from the recorded sessions
 * driving the current pipeline container.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Configurator for connected Flat File Lookup transformations.
/// Connected lookups are returned via the data path, like regular lookups.
/// Reads Source Type / Flat File attributes to build a pre-populated InfPcFlatFileSource.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata(nameof(IConfiguratorTargetMetadata.SupportsSnowflakeScripting), true)]
[method: ImportingConstructor]
public class InfPcConnectedFlatFileLookupConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory) : LookupConfigurator(powrmartLookupServiceFactory), ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement pipelineElement, InformaticaProjectionContext context)
    {
        // Both a failed match and a match without a definition reject the instance.
        if (!TryMatchConnectedLookup(pipelineElement, context, out var transformationDef)
            || transformationDef == null)
        {
            return false;
        }

        var sourceTypeValue = InformaticaProjectionHelper.GetAttributeValue(
            transformationDef.TableAttributes, SourceTypeAttribute);
        return string.Equals(sourceTypeValue, FlatFileSourceTypeValue, StringComparison.OrdinalIgnoreCase);
    }

    public Models.Transformation CreateAndConfigure(InfPcInstanceElement source, InformaticaProjectionContext context)
    {
        var lookup = CreateAndConfigureBase<InfPcConnectedFlatFileLookup>(source, context);

        var powrmartService = powrmartLookupServiceFactory.Create(context);
        // If the definition cannot be fetched, the base-configured lookup is returned without
        // cache or flat file settings.
        if (!powrmartService.TryGetTransformationDefinition(source, out var transformationDef, out _)
            || transformationDef == null)
        {
            return lookup;
        }

        ConfigureDynamicLookupCache(lookup, transformationDef);
        lookup.FlatFileSource = BuildFlatFileSource(lookup, transformationDef, context);

        return lookup;
    }

    internal static InfPcFlatFileSource BuildFlatFileSource(
        InfPcLookup lookup,
        InfPcTransformation transformationDef,
        InformaticaProjectionContext context)
    {
        // Name precedence is Source first, then the instance Name when Source is empty.
        // DeclaringDefinitionName overrides both when both declaring names are non-blank; for
        // example Source "", Name "LKP_A", folder "Shared" and definition "LKP_DEF" gives
        // "LKP_DEF".
        var innerName = lookup.Source;
        if (string.IsNullOrEmpty(innerName))
        {
            innerName = lookup.Name;
        }

        if (!string.IsNullOrWhiteSpace(lookup.DeclaringFolderName)
            && !string.IsNullOrWhiteSpace(lookup.DeclaringDefinitionName))
        {
            innerName = lookup.DeclaringDefinitionName;
        }

        var columns = lookup.LookupColumns.ToList();
        // For unconnected lookups the return column is appended unless a lookup column already has
        // that name ignoring case, so it is never listed twice.
        if (lookup is InfPcUnconnectedLookup unconnected && unconnected.ReturnColumn != null
            && columns.All(column => !string.Equals(column.Name, unconnected.ReturnColumn.Name, StringComparison.OrdinalIgnoreCase)))
        {
            columns.Add(unconnected.ReturnColumn);
        }

        var source = new InfPcFlatFileSource
        {
            Name = innerName,
            TableName = innerName,
            SourceFolderName = lookup.DeclaringFolderName,
            SourceInstanceName = lookup.Name,
            SourceColumns = columns
        };
        // Input and full column lists are set from the source columns, so all three describe the
        // same columns.
        source.InputColumns = source.SourceColumns;
        source.Columns = source.SourceColumns;

        var containerName = context.PipelineContainer.GetName();
        // With a blank container name no driving sessions are looked up, so file format and file
        // name stay unset.
        if (!string.IsNullOrWhiteSpace(containerName))
        {
            var drivingSessions = context.GetDrivingSessions(containerName).ToList();

            var flatFileMetadata = transformationDef.FlatFile.Value;
            InfPcFlatFileSourceConfigurator.ApplyFlatFileMetadata(flatFileMetadata, source);

            // Recorded session metadata is consulted only when the definition carries no flat file
            // metadata of its own.
            if (flatFileMetadata is null)
            {
                ApplyRecordedFlatFileMetadata(
                    InfPcRecordedSessionExtractor.ResolveLookupFlatFile(drivingSessions, lookup.Name),
                    source);
            }

            var sourceFilename = InfPcRecordedSessionExtractor.ResolveLookupFileExpression(drivingSessions, lookup.Name);
            source.SourceFileExpression = sourceFilename;
            // The expression is always kept, but a plain file name is set only when it contains no
            // '$'. For example "cust.csv" fills both, while "$Dir/cust.csv" keeps only the
            // expression; a null result also reaches this branch and sets a null name.
            if (sourceFilename?.Contains('$', StringComparison.Ordinal) != true)
            {
                source.SourceFileName = sourceFilename;
            }
        }

        return source;
    }

    private static void ApplyRecordedFlatFileMetadata(InfPcRecordedFlatFile? metadata, InfPcFlatFileSource source)
    {
        if (metadata is null)
            return;

        // Only "YES", ignoring case, marks the file delimited. Empty delimiters default to a
        // comma, a missing code page to "MS1252" and a missing quote character to "NONE". A
        // non-integer skip-row count leaves SkipRows unchanged.
        source.IsDelimited = string.Equals(metadata.Delimited, "YES", StringComparison.OrdinalIgnoreCase);
        source.Delimiter = string.IsNullOrEmpty(metadata.Delimiters) ? "," : metadata.Delimiters;
        source.CodePage = metadata.CodePage ?? "MS1252";
        source.TextQualifier = metadata.QuoteCharacter ?? "NONE";
        if (int.TryParse(metadata.SkipRows, out var parsedSkipRows))
            source.SkipRows = parsedSkipRows;
    }
}
