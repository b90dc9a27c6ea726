/*
 * Converts SSIS destination components into `TargetTransformation` models. The abstract base turns
 * each input column into a `Column` named after its destination (external metadata) column, and
 * keeps the context-resolved upstream name as `TableColumnReference`. An overridable hook lets
 * subclasses record where the destination's declared type differs from the incoming one. The
 * exported configurator sets table access and default properties, resolves the connection and
 * database, fills the input columns, and lists destination columns that no input feeds. Only when
 * the error output is wired to a downstream path does it store that output's RefId, plus
 * per-column type checks when rows are redirected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Globalization;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Holds the column-building logic for destinations; its external-metadata hook does nothing, so
/// subclasses that don't override it leave every external metadata field null.
/// </summary>
public abstract class SsisDestinationConfiguratorBase : BaseSsisConfigurator
{
    protected override void ProcessInputColumns(
        DtsxComponent component,
        Transformation transformation,
        SsisProjectionContext context,
        bool fillColumns,
        bool fillInputColumns)
    {
        foreach (var input in component.Inputs)
        {
            // Inputs with no input columns add nothing to the transformation.
            if (!input.InputColumns.Columns.IsEmpty)
            {
                foreach (var inCol in input.InputColumns.Columns)
                {
                    // The lookup goes through the column's `ExternalMetadataColumnId`; a missing
                    // id becomes an empty string, and a null result leaves the destination name
                    // empty.
                    var externalMetadataColumn = GetExternalMetadataColumn(
                        input.ExternalMetadataColumns,
                        inCol.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);
                    var externalMetadataName = externalMetadataColumn?.Name.Value?.Value.AsString()
                        ?? string.Empty;

                    // Parse data type properties from cached attributes
                    int precision, scale, length;
                    // A missing or non-numeric cached value makes `TryParse` leave the variable at
                    // 0.
                    var cachedPrecision = inCol.CachedPrecision;
                    int.TryParse(cachedPrecision.Value?.Value.AsString() ?? "0", out precision);

                    var cachedScale = inCol.CachedScale;
                    int.TryParse(cachedScale.Value?.Value.AsString() ?? "0", out scale);

                    var cachedLength = inCol.CachedLength;
                    int.TryParse(cachedLength.Value?.Value.AsString() ?? "0", out length);
                    
                    // When a length is given, use it as precision
                    if (length > 0)
                    {
                        // Length takes over precision before type mapping: a string column with
                        // CachedLength 50 and no precision goes into the mapper with precision 50.
                        precision = length;
                    }

                    // Get column name from CachedName
                    var cachedName = inCol.CachedName;
                    var strippedName = EtlNameUtilities.SanitizeIdentifier(cachedName.Value.Value.AsString(), true);

                    // Get LineageId
                    var lineageId = inCol.LineageId;
                    string? lineageIdValue = lineageId.Value?.AsString();

                    // Resolving through the lineage id picks up any upstream rename, so the
                    // reference matches the name the incoming column really carries.
                    var columnName = context.GetResolvedColumnName(strippedName, lineageIdValue ?? string.Empty);
                    // The `Name` of the built column comes from the destination's external
                    // metadata name, not from the upstream column.
                    var referenceName = EtlNameUtilities.SanitizeIdentifier(externalMetadataName, true);

                    // Build the column
                    var cachedDataType = inCol.CachedDataType;
                    // The mapper can adjust `precision` and `scale` by reference; the adjusted
                    // values feed both the column and the hook's comparison.
                    var sourceDataType = TypeMapper.MapToSnowflakeType(
                        cachedDataType.Value.Value.AsString(),
                        ref precision,
                        ref scale);
                    // These stay null unless the hook finds that the destination's type differs
                    // from the source type.
                    string? externalMetadataDataType = null;
                    int? externalMetadataPrecision = null;
                    int? externalMetadataLength = null;
                    int? externalMetadataScale = null;

                    PopulateExternalMetadata(
                        inCol,
                        input,
                        externalMetadataColumn,
                        sourceDataType,
                        precision,
                        scale,
                        ref externalMetadataDataType,
                        ref externalMetadataPrecision,
                        ref externalMetadataLength,
                        ref externalMetadataScale);

                    var column = new Column
                    {
                        Name = referenceName!,
                        DataType = sourceDataType,
                        Precision = precision,
                        Scale = scale,
                        TableColumnReference = columnName!,
                        ExternalMetadataDataType = externalMetadataDataType,
                        ExternalMetadataPrecision = externalMetadataPrecision,
                        ExternalMetadataLength = externalMetadataLength,
                        ExternalMetadataScale = externalMetadataScale
                    };

                    // The caller's flags decide which lists receive the same column instance.
                    if (fillInputColumns)
                        transformation.InputColumns.Add(column);

                    if (fillColumns)
                        transformation.Columns.Add(column);
                }
            }
        }
    }

    /// <summary>
    /// Records external metadata columns that are not represented by a mapped input column.
    /// SSIS destinations use these for unmapped columns; the generated dbt model should expose them through its output schema.
    /// </summary>
    protected void RecordUnmappedExternalColumns(
        DtsxComponent component,
        TargetTransformation target)
    {
        foreach (var input in component.Inputs)
        {
            // Mapped ids are gathered separately for each input, so only that input's own external
            // columns are tested against them.
            var mappedExternalColumnIds = new HashSet<string>(StringComparer.Ordinal);
            foreach (var inputColumn in input.InputColumns.Columns)
            {
                var inputExternalColumnId = inputColumn.ExternalMetadataColumnId.Value?.Value.AsString();
                if (!string.IsNullOrEmpty(inputExternalColumnId))
                {
                    mappedExternalColumnIds.Add(inputExternalColumnId);
                }
            }

            foreach (var externalMetadataColumn in input.ExternalMetadataColumns.Columns)
            {
                // An external column counts as mapped when some input column's
                // `ExternalMetadataColumnId` equals its RefId; the others become unmapped output
                // columns.
                if (!mappedExternalColumnIds.Contains(externalMetadataColumn.RefId.Value.AsString()))
                {
                    var name = externalMetadataColumn.Name.Value?.Value.AsString();
                    // External columns without a name are skipped rather than added as empty
                    // identifiers.
                    if (!string.IsNullOrEmpty(name))
                    {
                        target.UnmappedExternalColumns.Add(EtlNameUtilities.SanitizeIdentifier(name, true)!);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Receives the already mapped source type, precision and scale, and writes results through the
    /// ref parameters.
    /// </summary>
    protected virtual void PopulateExternalMetadata(
        DtsxInputColumn inputColumn,
        DtsxInput input,
        DtsxExternalMetadataColumn? externalMetadataColumn,
        string sourceDataType,
        int sourcePrecision,
        int sourceScale,
        ref string? externalMetadataDataType,
        ref int? externalMetadataPrecision,
        ref int? externalMetadataLength,
        ref int? externalMetadataScale)
    {
    }

}

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisDestinationTransformationConfigurator : SsisDestinationConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Compared case-insensitively against the `IsErrorOut` flag.
    /// </summary>
    private const string TrueValue = "true";

    private readonly ISsisConnectionDatabaseResolver connectionDatabaseResolver;

    [ImportingConstructor]
    public SsisDestinationTransformationConfigurator(
        ISsisConnectionDatabaseResolver connectionDatabaseResolver)
    {
        this.connectionDatabaseResolver = connectionDatabaseResolver;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var target = new TargetTransformation();
        SsisAccessModeHandler.SetupDestinationComponentTableAccess(source, target);
        SetupDefaultProperties(source, target);
        
        // Only the first connection is read; with no connections the id stays null.
        target.ConnectionManagerId = source.Connections.FirstOrDefault()?.ConnectionManagerID.Value?.AsString();
        // Database resolution goes to the injected resolver, which gets both the component and the
        // projection context.
        target.ConnectionDatabase = connectionDatabaseResolver.Resolve(source, context);
        
        // Both flags are true, so each input column lands in `InputColumns` and `Columns`.
        ProcessInputColumns(source, target, context, true, true);

        // Runs after the input columns are processed and reads only the component, so the order
        // between the two doesn't matter for its result.
        RecordUnmappedExternalColumns(source, target);

        // Only the first output flagged as an error output is considered.
        var errorOutputRefId = source.Outputs
            .FirstOrDefault(output => string.Equals(output.IsErrorOut.Value?.Value.AsString(), TrueValue, StringComparison.OrdinalIgnoreCase))
            ?.RefId.Value.AsString();

        // An error output that no path starts from is ignored, so `ErrorOutputRefId` stays unset
        // for unconnected error outputs.
        if (errorOutputRefId != null && context.GetPathsWithStartComponent(source.RefId.Value.AsString()).Any(path => path.StartId.Value?.Value.AsString() == errorOutputRefId))
        {
            target.ErrorOutputRefId = errorOutputRefId;

            // Column checks are added only when at least one input redirects error rows; with
            // other dispositions only the RefId is stored.
            if (RedirectsErrorRows(source))
            {
                target.ErrorOutputChecks.AddRange(BuildErrorOutputChecks(source));
            }
        }

        return target;
    }
    
    /// <summary>
    /// True when any input has `ErrorRowDisposition` "RedirectRow", compared case-insensitively.
    /// </summary>
    private static bool RedirectsErrorRows(DtsxComponent component) =>
        component.Inputs.Any(input => string.Equals(input.ErrorRowDisposition.Value?.Value.AsString(), "RedirectRow", StringComparison.OrdinalIgnoreCase));

    private static List<DestinationColumnCheck> BuildErrorOutputChecks(DtsxComponent component)
    {
        var checks = new List<DestinationColumnCheck>();

        foreach (var input in component.Inputs)
        {
            foreach (var inputColumn in input.InputColumns.Columns)
            {
                var externalId = inputColumn.ExternalMetadataColumnId.Value?.Value.AsString();
                // Input columns whose external id matches no external metadata column produce no
                // check.
                if (input.ExternalMetadataColumns?.Columns.FirstOrDefault(column => column.RefId.Value.AsString() == externalId) is not { } externalMetadataColumn)
                {
                    continue;
                }

                // Each check pairs the incoming column's cached type, length, precision, scale and
                // code page with the destination column's declared ones; missing numbers become 0.
                checks.Add(new DestinationColumnCheck(
                    EtlNameUtilities.SanitizeIdentifier(externalMetadataColumn.Name.Value?.Value.AsString() ?? string.Empty, true)!,
                    inputColumn.CachedDataType.Value?.Value.AsString(),
                    ParseInt(inputColumn.CachedLength),
                    ParseInt(inputColumn.CachedPrecision),
                    ParseInt(inputColumn.CachedScale),
                    inputColumn.CachedCodepage.Value?.Value.AsString(),
                    externalMetadataColumn.DataType.Value.AsString(),
                    ParseInt(externalMetadataColumn.Length),
                    ParseInt(externalMetadataColumn.Precision),
                    ParseInt(externalMetadataColumn.Scale),
                    externalMetadataColumn.CodePage.Value?.Value.AsString()));
            }
        }

        return checks;
    }

    /// <summary>
    /// Parses with invariant culture; an absent or non-integer literal yields 0.
    /// </summary>
    private static int ParseInt(Zenletia.Common.AST.Option<DtsxLiteral> literal)
        => int.TryParse(literal.Value?.Value.AsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? value
            : 0;

    protected override void PopulateExternalMetadata(
        DtsxInputColumn inputColumn,
        DtsxInput input,
        DtsxExternalMetadataColumn? externalMetadataColumn,
        string sourceDataType,
        int sourcePrecision,
        int sourceScale,
        ref string? externalMetadataDataType,
        ref int? externalMetadataPrecision,
        ref int? externalMetadataLength,
        ref int? externalMetadataScale)
    {
        // With no matched destination column, all external fields stay null.
        if (externalMetadataColumn is null)
        {
            return;
        }

        var externalDataTypeValue = externalMetadataColumn.DataType.Value.AsString();
        // An empty declared type also leaves all external fields null.
        if (string.IsNullOrEmpty(externalDataTypeValue))
        {
            return;
        }

        int externalPrecision = 0;
        int externalScale = 0;
        int externalLength = 0;

        // Absent precision, scale or length parse as "0".
        int.TryParse(
            externalMetadataColumn.Precision.HasValue ? externalMetadataColumn.Precision.Value.Value.AsString() : "0",
            out externalPrecision);
        int.TryParse(
            externalMetadataColumn.Scale.HasValue ? externalMetadataColumn.Scale.Value.Value.AsString() : "0",
            out externalScale);
        int.TryParse(
            externalMetadataColumn.Length.HasValue ? externalMetadataColumn.Length.Value.Value.AsString() : "0",
            out externalLength);

        // The mapper may rewrite `externalPrecision` and `externalScale` by reference, as it does
        // for the source side.
        var mappedType = TypeMapper.MapToSnowflakeType(externalDataTypeValue!, ref externalPrecision, ref externalScale);

        // Length wins over precision, as in `ProcessInputColumns`. Example: the source came in as
        // length 50 (precision 50) and the destination declares length 100, so 100 ≠ 50 and the
        // mapping differs.
        var externalPrecisionForType = externalLength > 0 ? externalLength : externalPrecision;
        var mappingDiffers =
            mappedType != sourceDataType ||
            externalPrecisionForType != sourcePrecision ||
            externalScale != sourceScale;

        // All four fields are set together or not at all; the stored precision is the mapped
        // precision, with length kept separately.
        if (mappingDiffers)
        {
            externalMetadataDataType = mappedType;
            externalMetadataPrecision = externalPrecision;
            externalMetadataLength = externalLength;
            externalMetadataScale = externalScale;
        }
    }

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        // Matches OLE DB and Oracle destinations by class id; ADO.NET destinations are detected by
        // `IsAdoNetDestination`.
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.OLEDBDestination" ||
               pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.SSISOracleDst" || pipelineElement.IsAdoNetDestination();
    }
    
    
}
