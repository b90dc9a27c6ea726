/*
 * Builds an SsisLookupTransformation model from an SSIS Lookup component (class id
 * "Microsoft.Lookup") in a DTSX package. CreateAndConfigure reads the SQL command, the no-match
 * behaviour, the match, no-match and error output ref ids, the join conditions, the reference
 * columns and the cache and connection settings. The no-match and error ref ids are kept only when
 * a path in the context starts at that output. It then fills the column lists in a fixed order:
 * input columns through the base class, then output columns through the override here, which
 * registers lineage-based name collisions with the shared SsisProjectionContext.
 * IsErrorOutputTranslated is public so other code can ask the same question that
 * ConfigureErrorOutput asks.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Exported as a MEF part; IsApplicable decides which DTSX components this configurator claims.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class LookupConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private const string NoMatchBehaviorProperty = "NoMatchBehavior";

    /// <summary>
    /// A NoMatchBehavior of "1" takes precedence in both DetermineNoMatchBehavior and
    /// IsErrorOutputTranslated, so the two stay consistent.
    /// </summary>
    private const string RedirectToNoMatchValue = "1";

    /// <summary>
    /// Matched exactly and case-sensitively; an output with any other name leaves MatchOutputRefId
    /// null and makes DetermineNoMatchBehavior return FailComponent.
    /// </summary>
    private const string LookupMatchOutputName = "Lookup Match Output";
    private readonly ISsisConnectionDatabaseResolver connectionDatabaseResolver;

    [ImportingConstructor]
    public LookupConfigurator(ISsisConnectionDatabaseResolver connectionDatabaseResolver)
        : base()
    {
        this.connectionDatabaseResolver = connectionDatabaseResolver;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(
        DtsxComponent pipelineElement,
        SsisProjectionContext context)
    {
        // Ordinal string comparison, so the class id must match exactly.
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.Lookup";
    }

    public Transformation CreateAndConfigure(
        DtsxComponent source,
        SsisProjectionContext context)
    {
        var transformation = new SsisLookupTransformation();
        SetupDefaultProperties(source, transformation);
        // Single throws if the component has no SqlCommand property or has more than one.
        transformation.SqlOverride = source.Properties
            .Single(p => p.Name.Value.AsString() == "SqlCommand")
            .TextContents.Value.AsString();
        transformation.NoMatchBehavior = DetermineNoMatchBehavior(source);

        var matchOutput = source.Outputs
            .FirstOrDefault(output => output.Name.Value?.Value.AsString() == LookupMatchOutputName);
        transformation.MatchOutputRefId = matchOutput?.RefId.Value.AsString();

        // Both calls set their ref ids only when a path leaves that output, so an unconnected
        // output stays null on the model.
        ConfigureNoMatchOutput(source, context, transformation);
        ConfigureErrorOutput(source, context, transformation);
        var (joinToReferenceNames, conditions) = ConfigureJoinConditions(source);
        transformation.JoinToReferenceNames = joinToReferenceNames;
        transformation.Conditions = conditions;
        transformation.LookupColumns = ConfigureLookupColumns(source);
        transformation.CacheType = ConfigureCacheType(source);
        // An unparseable value, or an integer that is not a defined SsisLookupConnectionType,
        // yields null rather than an exception.
        transformation.ConnectionType = ToConnectionType(GetIntProperty(source, "ConnectionType"));
        transformation.TreatDuplicateKeysAsError = GetBoolProperty(source, "TreatDuplicateKeysAsError");
        transformation.DatabaseName = connectionDatabaseResolver.Resolve(source, context);
        // Only the first connection is used; with no connections the id is null.
        transformation.ConnectionManagerId =
            source.Connections.FirstOrDefault()?.ConnectionManagerID.Value?.AsString();

        // Effective columns are processed before output columns, and table references are
        // defaulted before collisions are resolved; ProcessOutputColumns here is the override
        // below.
        // The columns the lookup passes through are its input columns (read from the input CTE); its
        // output columns are the reference columns it adds (read from the lookup CTE), as SsisLookupTranslator reads them.
        ProcessEffectiveColumns(source, transformation, context,
            fillColumns: true, fillInputColumns: true, fillOutputColumns: false);
        ProcessOutputColumns(source, transformation, context,
            fillColumns: true, fillOutputColumns: true);

        // Runs after both column passes, so it catches columns from either pass that still lack a
        // table reference, before collision handling uses them.
        SetDefaultTableColumnReferences(transformation);
        DetectAndResolveCollisions(source, transformation, context);

        return transformation;
    }

    /// <summary>
    /// Collects columns from every output except error outputs, so both match and no-match output
    /// columns are included. It renames them through the context before adding them to the model.
    /// </summary>
    protected override void ProcessOutputColumns(
        DtsxComponent component,
        Transformation transformation,
        SsisProjectionContext context,
        bool fillColumns,
        bool fillOutputColumns)
    {
        var collisionCandidates = new List<(Column Column, string LineageId, string ComponentRef)>();

        foreach (var output in component.Outputs)
        {
            // Suffix test on the output name; an error output renamed without this suffix would be
            // treated as a normal output.
            if (output.Name.Value.Value.AsString().EndsWith("Error Output"))
            {
                continue;
            }

            if (output.OutputColumns.HasValue)
            {
                foreach (var columnSource in output.OutputColumns.Value.Columns)
                {
                    // A missing value becomes "0", and TryParse also leaves 0 on a bad value. Both
                    // values go by ref to TypeMapper, which may adjust them, but only the
                    // precision is stored on the column.
                    _ = int.TryParse(columnSource.Precision.Value?.Value.AsString() ?? "0", out var precision);
                    _ = int.TryParse(columnSource.Scale.Value?.Value.AsString() ?? "0", out var scale);
                    var columnName = EtlNameUtilities.SanitizeIdentifier(
                        columnSource.Name.Value.Value.AsString(), true);

                    // The CopyFromReferenceColumn value names the reference-table column this
                    // output copies. For an output "CustName" copying "Name", TableColumnReference
                    // becomes the sanitized "Name"; without the property it is the column's own
                    // name.
                    var copyFromReferenceColumn = columnSource.Properties.Value?.Properties
                       .FirstOrDefault(p => p.Name.Value.AsString() == "CopyFromReferenceColumn")?
                       .TextContents.Value.AsString();

                    var lineageId = columnSource.LineageId.Value.AsString();
                    var componentRefId = component.RefId.Value?.Value.AsString();

                    var column = new Column
                    {
                        Name = columnName,
                        DataType = TypeMapper.MapToSnowflakeType(
                            columnSource.DataType.Value.Value.AsString(),
                            ref precision,
                            ref scale),
                        Precision = precision,
                        TableColumnReference = copyFromReferenceColumn != null
                            ? EtlNameUtilities.SanitizeIdentifier(copyFromReferenceColumn, true)
                            : columnName
                    };

                    // All candidates are gathered first so collisions are detected across the
                    // whole set before any column is renamed.
                    collisionCandidates.Add((column, lineageId, componentRefId));
                }
            }
        }

        context.DetectAndRegisterCollisions(collisionCandidates);

        foreach (var (column, lineageId, _) in collisionCandidates)
        {
            // Resolution is keyed on the original name plus lineage id; a missing lineage id is
            // looked up as an empty string.
            var resolvedName = context.GetResolvedColumnName(column.Name, lineageId ?? string.Empty);
            column.Name = resolvedName;
            // TableColumnReference was fixed before renaming, so it keeps pointing at the source
            // column even when Name changes. Only an empty reference takes the resolved name.
            if (string.IsNullOrEmpty(column.TableColumnReference))
            {
                column.TableColumnReference = column.Name;
            }

            if (fillOutputColumns)
            {
                // With both flags set, the same Column instance goes into both lists, so a later
                // change made through one list shows in the other.
                transformation.OutputColumns.Add(column);
            }

            if (fillColumns)
            {
                transformation.Columns.Add(column);
            }
        }
    }

    private static SsisLookupCacheType ConfigureCacheType(DtsxComponent source)
    {
        var cacheTypeValue = source.Properties
            .FirstOrDefault(p => p.Name.Value.AsString() == "CacheType")?
            .TextContents.Value.AsString();

        // A missing or unrecognised value falls back to FullCache; for example "2" gives NoCache
        // and "7" gives FullCache.
        return cacheTypeValue switch
        {
            "0" => SsisLookupCacheType.FullCache,
            "1" => SsisLookupCacheType.PartialCache,
            "2" => SsisLookupCacheType.NoCache,
            _ => SsisLookupCacheType.FullCache
        };
    }

    private static SsisLookupConnectionType? ToConnectionType(int? value)
    {
        // Enum.IsDefined filters values outside the enum, so an undefined integer such as 99 maps
        // to null instead of an unnamed enum value.
        return value.HasValue && Enum.IsDefined(typeof(SsisLookupConnectionType), value.Value)
            ? (SsisLookupConnectionType)value.Value
            : null;
    }

    private static int? GetIntProperty(DtsxComponent source, string propertyName)
    {
        var value = source.Properties
            .FirstOrDefault(property => property.Name.Value.AsString() == propertyName)?
            .TextContents.Value.AsString();
        // TryParse fails on null, so a missing property also yields null.
        return int.TryParse(value, out var parsed) ? parsed : null;
    }

    private static bool? GetBoolProperty(DtsxComponent source, string propertyName)
    {
        var value = source.Properties
            .FirstOrDefault(property => property.Name.Value.AsString() == propertyName)?
            .TextContents.Value.AsString();
        // bool.TryParse accepts only "true" or "false" in any casing; "1" or a missing property
        // gives null.
        return bool.TryParse(value, out var parsed) ? parsed : null;
    }

    /// <summary>
    /// Emits one equality condition per lookup input column, with the reference column on the left
    /// and the input column's cached name on the right. For example, "CustId" joined to
    /// "CustomerID" gives CustomerID = CustId. JoinToReferenceNames holds the left sides in the
    /// same order.
    /// </summary>
    private (List<string> JoinToReferenceNames, List<Condition> Conditions) ConfigureJoinConditions(
        DtsxComponent source)
    {
        // Throws if no input is named "Lookup Input", and the Single below throws if any input
        // column lacks JoinToReferenceColumn.
        var inputColumns = source.Inputs.FirstOrDefault(input => input.Name.Value.Value.AsString() == "Lookup Input")!
            .InputColumns.Columns;
        var joinToReferenceNames = new List<string>();
        var conditions = new List<Condition>();

        foreach (var columnSource in inputColumns)
        {
            var joinToReferenceValue = EtlNameUtilities.SanitizeIdentifier(
                columnSource.Properties
                .Single(p => p.Name.Value.AsString() == "JoinToReferenceColumn")
                .TextContents.Value.AsString(), true);
            var cachedName = EtlNameUtilities.SanitizeIdentifier(
                columnSource.CachedName.Value.Value.AsString(), true);
            joinToReferenceNames.Add(joinToReferenceValue);
            conditions.Add(new Condition
            {
                Left = joinToReferenceValue,
                Operator = "=",
                Right = cachedName
            });
        }

        return (joinToReferenceNames, conditions);
    }

    private List<Column> ConfigureLookupColumns(DtsxComponent source)
    {
        // XDocument.Parse throws on malformed XML, and Single throws if the property is absent or
        // repeated.
        var metadataXml = XDocument.Parse(source.Properties.Single(p => p.Name.Value.AsString() == "ReferenceMetadataXml").TextContents.Value.AsString());
        var lookupColumns = new List<Column>();
        // Descendants finds referenceColumn elements at any depth, in document order.
        foreach (var referenceColumn in metadataXml.Descendants("referenceColumn"))
        {
            // Missing attributes give an empty name, an empty data type or a precision of 0. The
            // data type is kept as written and, unlike the output columns, is not passed through
            // TypeMapper.
            var name = referenceColumn.Attribute("name")?.Value ?? string.Empty;
            lookupColumns.Add(new Column
            {
                Name = EtlNameUtilities.SanitizeIdentifier(name, true),
                DataType = referenceColumn.Attribute("dataType")?.Value ?? string.Empty,
                Precision = int.TryParse(referenceColumn.Attribute("precision")?.Value, out int preci) ? preci : 0
            });
        }

        return lookupColumns;
    }

    /// <summary>
    /// Fills any empty TableColumnReference with the column's name in both lists.
    /// </summary>
    private void SetDefaultTableColumnReferences(SsisLookupTransformation transformation)
    {
        foreach (var column in transformation.Columns)
        {
            if (string.IsNullOrEmpty(column.TableColumnReference))
            {
                column.TableColumnReference = column.Name;
            }
        }

        foreach (var outputColumn in transformation.OutputColumns)
        {
            if (string.IsNullOrEmpty(outputColumn.TableColumnReference))
            {
                outputColumn.TableColumnReference = outputColumn.Name;
            }
        }
    }

    /// <summary>
    /// Checked in order: a redirect-to-no-match setting wins; otherwise a missing match output
    /// means FailComponent; otherwise the match output's ErrorRowDisposition decides.
    /// </summary>
    private SsisLookupNoMatchBehavior DetermineNoMatchBehavior(DtsxComponent source)
    {
        var noMatchBehaviorValue = source.Properties
            .FirstOrDefault(p => p.Name.Value.AsString() == NoMatchBehaviorProperty)?
            .TextContents.Value.AsString();

        if (noMatchBehaviorValue == RedirectToNoMatchValue)
        {
            return SsisLookupNoMatchBehavior.RedirectToNoMatch;
        }

        var matchOutput = source.Outputs
            .FirstOrDefault(output => output.Name.Value?.Value.AsString() == LookupMatchOutputName);
        if (matchOutput == null)
        {
            return SsisLookupNoMatchBehavior.FailComponent;
        }

        // Upper-casing makes the comparison case-insensitive; a null or unknown disposition falls
        // to FailComponent.
        return matchOutput.ErrorRowDisposition.Value?.AsString()?.ToUpperInvariant() switch
        {
            "IGNOREFAILURE" => SsisLookupNoMatchBehavior.IgnoreFailure,
            "REDIRECTROW" => SsisLookupNoMatchBehavior.RedirectToError,
            _ => SsisLookupNoMatchBehavior.FailComponent
        };
    }

    /// <summary>
    /// True only when rows are not sent to the no-match output, the match output exists with
    /// ErrorRowDisposition RedirectRow, and no truncation redirect is set on the output or any of
    /// its columns. For example, error RedirectRow with truncation FailComponent everywhere gives
    /// true.
    /// </summary>
    public static bool IsErrorOutputTranslated(DtsxComponent source)
    {
        var noMatchBehaviorValue = source.Properties
            .FirstOrDefault(p => p.Name.Value.AsString() == NoMatchBehaviorProperty)?
            .TextContents.Value.AsString();
        var matchOutput = source.Outputs.FirstOrDefault(output => output.Name.Value?.Value.AsString() == LookupMatchOutputName);
        if (noMatchBehaviorValue == RedirectToNoMatchValue || matchOutput == null
            || !IsRedirectRow(matchOutput.ErrorRowDisposition.Value?.AsString()))
        {
            return false;
        }

        if (IsRedirectRow(matchOutput.TruncationRowDisposition.Value?.AsString()))
        {
            return false;
        }

        // A match output without output columns has no column-level truncation setting to check,
        // so it counts as translated.
        return matchOutput.OutputColumns.HasValue
            ? !matchOutput.OutputColumns.Value.Columns.Any(
                column => IsRedirectRow(column.TruncationRowDisposition.Value?.Value.AsString()))
            : true;
    }

    /// <summary>
    /// A null disposition compares unequal, so it returns false.
    /// </summary>
    private static bool IsRedirectRow(string disposition) =>
        string.Equals(disposition, "RedirectRow", StringComparison.OrdinalIgnoreCase);

    private static void ConfigureErrorOutput(
        DtsxComponent source,
        SsisProjectionContext context,
        SsisLookupTransformation transformation)
    {
        // Takes the first output flagged as an error output; even when one exists, the ref id is
        // recorded only if the error output is translated.
        var errorOutput = source.Outputs.FirstOrDefault(o => (bool)o.IsErrorOut);
        if (errorOutput == null || !IsErrorOutputTranslated(source))
        {
            return;
        }

        var errorOutputRefId = errorOutput.RefId.Value.AsString();
        // Looks only at paths starting from this component and requires one whose start id is the
        // error output itself.
        if (context.GetPathsWithStartComponent(source.RefId.Value.AsString())
            .Any(path => path.StartId.Value?.Value.AsString() == errorOutputRefId))
        {
            transformation.ErrorOutputRefId = errorOutputRefId;
        }
    }

    private void ConfigureNoMatchOutput(
        DtsxComponent source,
        SsisProjectionContext context,
        SsisLookupTransformation transformation)
    {
        // Found by exact output name; a component without it leaves NoMatchOutputRefId unset.
        var noMatchOutput = source.Outputs
            .FirstOrDefault(o => o.Name.Value?.Value.AsString() == "Lookup No Match Output");

        if (noMatchOutput == null)
        {
            return;
        }

        var noMatchOutputRefId = noMatchOutput.RefId.Value.AsString();
        var hasPath = context.GetPathsWithStartComponent(source.RefId.Value.AsString())
            .Any(path => path.StartId.Value?.Value.AsString() == noMatchOutputRefId);

        // An unconnected no-match output is ignored, so the model references it only when rows can
        // actually flow from it.
        if (hasPath)
        {
            transformation.NoMatchOutputRefId = noMatchOutputRefId;
        }
    }
}
