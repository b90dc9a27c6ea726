using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public class BaseInformaticaPowerCenterConfigurator
{
    protected const string DefaultDataType = "VARCHAR";
    protected const int DefaultPrecision = 0;
    protected const string LocalPortType = "LOCAL VARIABLE";
    protected const string InputPortType = "INPUT";
    protected const string InputOutputPortType = "INPUT/OUTPUT";
    protected const string OutputPortType = "OUTPUT";
    protected const string LookupOutputPortType = "LOOKUP/OUTPUT";
    protected const string DynLookupOutputPortType = "DYNLOOKUP/OUTPUT";
    protected const string GeneratedKeyInputOutputPortType = "GENERATED KEY/INPUT/OUTPUT";
    protected const string GroupFieldExpressionType = "GROUPBY";
    protected const string SorterTransformationType = "Sorter";
    protected const string AggregatorTransformationType = "Aggregator";
    protected const string RouterTransformationType = "Router";
    protected const string AscendingDirection = "ASCENDING";
    private const string SorterCaseSensitiveAttribute = "Case Sensitive";
    private const string SorterDistinctAttribute = "Distinct";

    protected void SetupDefaultProperties(
        InfPcInstanceElement instance,
        Transformation transformation,
        InformaticaProjectionContext informaticaProjectionContext)
    {
        // The instance name is both the model name and the key used to look up carry columns
        // below.
        var instanceName = instance.Name.Value.AsString();
        transformation.Name = instanceName;
        var folderId = informaticaProjectionContext.Folder.Name.Value.AsString();
        transformation.ContainingFolderName = folderId;
        var pipelineName = informaticaProjectionContext.PipelineContainer.GetName();
        transformation.Id = InfPcNameUtilities.FormatTransformationId(
            folderId, pipelineName, instanceName, instance.TransformationType.Value?.Value.AsString());
        transformation.Description = instance.Description.Value?.Value.AsString() ?? string.Empty;
        // Reusable is true only for a case-insensitive "YES"; a missing attribute counts as not
        // reusable.
        transformation.IsReusable = instance.Reusable.Value?.Value.AsString().Equals("YES", StringComparison.OrdinalIgnoreCase) ?? false;

        // Apply the carry columns registered for this instance, if any.
        if (informaticaProjectionContext.CarryColumns?.TryGetValue(instanceName, out var carryMappings) == true)
        {
            transformation.ReusableCarryColumns = carryMappings;
        }
    }

    /// <summary>
    /// Collects variable references from the transformation definition and sets them on the transformation.
    /// This is used for deployment order dependency resolution.
    /// </summary>
    protected virtual void CollectVariableReferences(
        InfPcTransformation transformationDef,
        Transformation transformation,
        InformaticaProjectionContext context,
        Variables.IEtlVariableReferenceExtractionService variableReferenceService)
    {
        var wrapper = new InfPcCompoundWrapper(transformationDef);
        // Pass the pipeline name as the scope container of the lookup.
        var pipelineName = context.PipelineContainer.GetName()?.Trim();

        transformation.VariableReferences = variableReferenceService.FindVariableReferences(wrapper, context.AllDefinitions, pipelineName);
    }

    /// <summary>
    /// Locates the closest upstream Sorter in the pipeline and converts its
    /// sort key fields into an ORDER BY specifier set. Used by the
    /// Aggregator configurator to drive deterministic group-by winners.
    /// </summary>
    protected bool TryResolveUpstreamSortOrder(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context,
        IPowrmartLookupService powrmartLookupService,
        out IReadOnlyList<OrderSpecifier> orderSpecifiers)
    {
        // The out value is always assigned, so callers get an empty list rather than null on
        // failure.
        orderSpecifiers = Array.Empty<OrderSpecifier>();

        // Only the first preceding Sorter is used when several are returned.
        var sorterInstance = context.GetPrecedingTransformationOfType(instance, SorterTransformationType).FirstOrDefault();
        if (sorterInstance is null
            || !powrmartLookupService.TryGetTransformationDefinition(sorterInstance, out var sorterDef, out _))
        {
            return false;
        }

        orderSpecifiers = BuildSorterKeyOrder(sorterDef);
        return true;
    }

    /// <summary>
    /// Reads the Source Qualifier's "Number Of Sorted Ports" count and returns
    /// ascending specifiers for its first N transform fields, provided each of
    /// them exists in <paramref name="inputPortNames"/>. Otherwise an empty
    /// list is returned.
    /// </summary>
    protected static IReadOnlyList<OrderSpecifier> BuildSortedPortSpecifiers(
        InfPcTransformation sourceQualifierDef,
        HashSet<string> inputPortNames)
    {
        var sortedPortsText = InformaticaProjectionHelper.GetAttributeValue(
            sourceQualifierDef.TableAttributes, "Number Of Sorted Ports");

        // A missing, non-numeric, zero or negative count gives no ordering.
        if (!int.TryParse(sortedPortsText?.Trim(), out var n) || n <= 0)
        {
            return Array.Empty<OrderSpecifier>();
        }

        var specifiers = new List<OrderSpecifier>();
        // Take(n) stops early when the count exceeds the number of fields, so "5" with three
        // fields yields three specifiers.
        foreach (var field in sourceQualifierDef.TransformFields.Take(n))
        {
            var fieldName = field.Name.Value?.AsString();
            // One unmatched field discards the whole list; a partial prefix is never returned.
            if (string.IsNullOrEmpty(fieldName) || !inputPortNames.Contains(fieldName))
            {
                // The first N outputs must each have a matching input; otherwise
                // no order can be asserted.
                return Array.Empty<OrderSpecifier>();
            }

            specifiers.Add(new OrderSpecifier(fieldName, OrderDirection.Ascending));
        }

        return specifiers;
    }

    /// <summary>
    /// Builds an ORDER BY specifier sequence from a Sorter <see cref="InfPcTransformation"/>
    /// definition. Sort fields are produced in declared order with their ASC/DESC direction
    /// and any "Null Treated Low" attribute preserved.
    /// </summary>
    protected static IReadOnlyList<OrderSpecifier> BuildSorterKeyOrder(InfPcTransformation sorterDef)
    {
        var nullTreatedLowAttr = sorterDef.TableAttributes?
            .FirstOrDefault(a => "Null Treated Low".Equals(a.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase))?
            .Value?.Value.AsString();

        // The attribute applies to every key of the sorter; anything other than "YES" means nulls
        // are not treated low.
        var nullTreatedLow = "YES".Equals(nullTreatedLowAttr, StringComparison.OrdinalIgnoreCase);

        return sorterDef.TransformFields
            .Where(field => "YES".Equals(field.IsSortKey.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            .Select(field => new OrderSpecifier(
                field.Name.Value.AsString(),
                GetSortDirection(field),
                nullTreatedLow,
                false))
            .ToArray();
    }

    /// <summary>
    /// True when a Sorter is configured case-insensitively.
    /// </summary>
    protected static bool IsCaseInsensitiveSorter(InfPcTransformation sorterDef)
    {
        // Only an explicit "NO" counts as case-insensitive; a missing attribute leaves the sorter
        // case-sensitive.
        return string.Equals(
            InformaticaProjectionHelper.GetAttributeValue(sorterDef.TableAttributes, SorterCaseSensitiveAttribute),
            "NO",
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when a Sorter is configured with Distinct enabled.
    /// </summary>
    protected static bool IsDistinctSorter(InfPcTransformation sorterDef)
    {
        // Only an explicit "YES" enables Distinct; absent or other values do not.
        return string.Equals(
            InformaticaProjectionHelper.GetAttributeValue(sorterDef.TableAttributes, SorterDistinctAttribute),
            "YES",
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Maps Informatica's sort-direction literal ("ASCENDING" / "DESCENDING") to the
    /// dbt OrderDirection enum. Returns null when the field has no direction set.
    /// </summary>
    protected static OrderDirection? GetSortDirection(InfPcTransformField field)
    {
        // A field with no direction at all yields null, distinct from an explicit ascending.
        if (!field.SortDirection.HasValue)
        {
            return null;
        }

        var raw = field.SortDirection.Value?.Value.AsString();
        // Any value beginning with "DESC", in any case, is descending; every other set value,
        // including unknown text, is ascending.
        return raw?.StartsWith("DESC", StringComparison.OrdinalIgnoreCase) == true
            ? OrderDirection.Descending
            : OrderDirection.Ascending;
    }

    protected static readonly HashSet<string> PassthroughOrderPreservingTypes =
        new(StringComparer.Ordinal) { "Expression", "Filter", "Update Strategy" };

    protected bool IsGroupByField(InfPcTransformField field)
    {
        return field.ExpressionType.Value?.Value.AsString() == GroupFieldExpressionType;
    }

    protected static bool IsOutputField(InfPcTransformField field)
    {
        return field.PortType.Value.AsString() == OutputPortType;
    }

    protected static bool IsInputField(InfPcTransformField field)
    {
        return field.PortType.Value.AsString() == InputPortType;
    }

    protected static bool IsInputOutputField(InfPcTransformField field)
    {
        return field.PortType.Value.AsString() == InputOutputPortType;
    }

    protected static bool IsLocalField(InfPcTransformField field)
    {
        return field.PortType.Value.AsString() == LocalPortType;
    }

    protected static Column CreateColumnWithPrecision(InfPcTransformField field, bool includeLocalPorts)
    {
        var portType = field.PortType.Value.AsString();
        var hasExpression = !string.IsNullOrWhiteSpace(field.Expression.Value?.Value.AsString());
        // An unparsable precision or scale falls back to 0.
        var precision = int.TryParse(field.Precision.Value.AsString(), out var prec) ? prec : DefaultPrecision;
        var scale = int.TryParse(field.Scale.Value?.Value.AsString(), out var sc) ? sc : DefaultPrecision;
        var isLocalField = includeLocalPorts && portType == LocalPortType;

        // Only OUTPUT ports with a non-blank expression, or local ports when requested, become
        // expression columns; INPUT/OUTPUT ports stay plain columns.
        if ((portType == OutputPortType && hasExpression) || isLocalField)
        {
            return new ColumnExpression
            {
                Name = field.Name.Value.AsString(),
                DataType = field.DataType.Value.AsString(),
                Precision = precision,
                Scale = scale,
                Expression = field.Expression.Value?.Value.AsString() ?? string.Empty,
                IsLocal = isLocalField
            };
        }
        else
        {
            return new Column
            {
                Name = field.Name.Value.AsString(),
                DataType = field.DataType.Value.AsString(),
                Precision = precision,
                Scale = scale
            };
        }
    }

    /// <summary>
    /// DYNLOOKUP/OUTPUT is not treated as an output port here.
    /// </summary>
    protected static bool IsOutputPort(string portType)
    {
        return portType == OutputPortType ||
               portType == InputOutputPortType ||
               portType == LookupOutputPortType ||
               portType == GeneratedKeyInputOutputPortType;
    }

    /// <summary>
    /// Resolves the actual mapplet name and folder, handling shortcuts.
    /// In Informatica, mapplets can be referenced via shortcuts pointing to the
    /// original in another folder.
    /// </summary>
    protected (string MappletName, string FolderName) ResolveMappletNameAndFolder(
        string instanceName,
        InfPcInstanceElement instance,
        InformaticaProjectionContext context)
    {
        // Check if instance name is itself a shortcut (shortcut to another mapplet)
        var shortcutResult = TryResolveViaShortcut(instanceName, context);
        if (shortcutResult.HasValue)
        {
            return shortcutResult.Value;
        }

        var transformationName = instance.TransformationName.Value?.Value.AsString();
        // When TRANSFORMATIONNAME is empty or equals the instance name, the instance name is used
        // in the current folder.
        if (!string.IsNullOrEmpty(transformationName) &&
            !transformationName.Equals(instanceName, StringComparison.OrdinalIgnoreCase))
        {
            // Try resolving TRANSFORMATIONNAME as a shortcut
            var fileShortcutResult = TryResolveViaShortcut(transformationName, context);
            if (fileShortcutResult.HasValue)
            {
                return fileShortcutResult.Value;
            }

            // No shortcut found — use TRANSFORMATIONNAME directly in current folder
            return (transformationName, context.Folder.Name.GetName());
        }

        return (instanceName, context.Folder.Name.GetName());
    }

    /// <summary>
    /// Shared logic for finding a mapplet definition by name and folder,
    /// looking in the current folder or in the matching shared folder.
    /// </summary>
    protected InfPcMapplet? FindMapplet(string mappletName, string folderName, InformaticaProjectionContext context)
    {
        var currentFolderName = context.Folder.Name.GetName();

        // Search in the current folder first
        if (folderName.Equals(currentFolderName, StringComparison.OrdinalIgnoreCase))
        {
            return context.Folder.Mapplets.FirstOrDefault(m =>
                m.Name.GetName().Equals(mappletName, StringComparison.OrdinalIgnoreCase));
        }

        // Search in shared folders
        foreach (var sharedFolder in context.SharedFolders)
        {
            // The first shared folder whose name matches is the only one searched; a later folder
            // with the same name is ignored.
            if (sharedFolder.Element.Name.GetName().Equals(folderName, StringComparison.OrdinalIgnoreCase))
            {
                return sharedFolder.Element.Mapplets.FirstOrDefault(m =>
                    m.Name.GetName().Equals(mappletName, StringComparison.OrdinalIgnoreCase));
            }
        }

        return null;
    }

    private static (string MappletName, string FolderName)? TryResolveViaShortcut(
        string name,
        InformaticaProjectionContext context)
    {
        var shortcutRef = InfPcShortcutResolver.Resolve(context.Folder, name).Shortcut;
        if (shortcutRef is not null)
        {
            // Returns the referenced object's name and folder, not the shortcut's own name.
            return (shortcutRef.RefObjectName.GetName(), shortcutRef.FolderName.GetName());
        }

        return null;
    }
}
