/*
 * Recognizes a PowerCenter mapping made of exactly one source instance, one pass-through source
 * qualifier and one relational target, and turns it into an ordered list of column copies.
 * TryResolve checks the mapping in stages and returns false at the first failed check. The stages
 * cover element counts, one instance per role, an identity qualifier, and matching folder
 * definitions that carry no attributes. They then require connectors that pair fields one to one
 * in both hops and a single target load order naming the target. Callers therefore get either a
 * complete Resolved or a null shape. ResolveConnection and IsFlatFileSource are standalone helpers
 * over instance and source elements.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Exact structural recognizer for the smallest complete
/// source -> identity SQ -> relational-target shape. It reports no
/// candidate when any element of the mapping is outside the shape.
/// </summary>
internal static class InfPcIdentityPassthroughShape
{
    private const string RelationalTargetType = "Target Definition";
    private const string InputOutputPortType = "INPUT/OUTPUT";

    internal static bool TryResolve(
        InfPcFolder folder,
        InfPcMapping mapping,
        [NotNullWhen(true)] out Resolved? shape)
    {
        // Cleared first so every early return leaves the out value null, which keeps the
        // NotNullWhen(true) contract.
        shape = null;
        // With exactly three instances and each role type required once below, the three instances
        // must be exactly one source, one qualifier and one target.
        if (!mapping.MappingVariables.IsEmpty ||
            !mapping.MapDependencies.IsEmpty ||
            mapping.Instances.Count() != 3 ||
            mapping.Transformations.Count() != 1)
        {
            return false;
        }

        // SingleOrNull returns null both when no instance has the type and when several do, so
        // a duplicate role also ends in rejection below.
        var sourceInstance = SingleOrNull(mapping.Instances, instance =>
            string.Equals(
                instance.TransformationType.Value?.Value.AsString(),
                "Source Definition",
                System.StringComparison.OrdinalIgnoreCase));
        var targetInstance = SingleOrNull(mapping.Instances, instance =>
            string.Equals(
                instance.TransformationType.Value?.Value.AsString(),
                RelationalTargetType,
                System.StringComparison.OrdinalIgnoreCase));
        var sourceQualifierInstance = SingleOrNull(mapping.Instances, instance =>
            string.Equals(
                instance.TransformationType.Value?.Value.AsString(),
                "Source Qualifier",
                System.StringComparison.OrdinalIgnoreCase));
        // Single cannot throw here because the count check above already demanded exactly one
        // transformation.
        var sourceQualifier = mapping.Transformations.Single();
        if (sourceInstance is null ||
            targetInstance is null ||
            sourceQualifierInstance is null ||
            !IsIdentitySourceQualifier(sourceQualifier) ||
            !sourceInstance.TableAttributes.IsEmpty ||
            !targetInstance.TableAttributes.IsEmpty ||
            !sourceQualifierInstance.TableAttributes.IsEmpty)
        {
            return false;
        }

        // The definition name comes from the instance's trimmed TransformationName. It falls back
        // to the instance's own name only when that attribute or its string is absent.
        var sourceDefinitionName = sourceInstance.TransformationName.Value?.Value.AsString()?.Trim()
            ?? sourceInstance.GetName();
        var targetDefinitionName = targetInstance.TransformationName.Value?.Value.AsString()?.Trim()
            ?? targetInstance.GetName();
        // Folder definitions are matched by trimmed, case-insensitive name. A name shared by two
        // definitions yields null and so rejects the mapping.
        var source = SingleOrNull(folder.Sources, definition =>
            string.Equals(
                definition.Name.Value.AsString()?.Trim(),
                sourceDefinitionName,
                System.StringComparison.OrdinalIgnoreCase));
        var target = SingleOrNull(folder.Targets, definition =>
            string.Equals(
                definition.Name.Value.AsString()?.Trim(),
                targetDefinitionName,
                System.StringComparison.OrdinalIgnoreCase));
        // The source needs at least one field. Neither definition may carry table or field
        // attributes, and a target with a flat-file part is rejected.
        if (source is null ||
            target is null ||
            source.SourceFields.IsEmpty ||
            !source.TableAttributes.IsEmpty ||
            source.SourceFields.Any(field => !field.FieldAttributes.IsEmpty) ||
            !target.TableAttributes.IsEmpty ||
            target.TargetFields.Any(field => !field.FieldAttributes.IsEmpty) ||
            target.FlatFile.HasValue ||
            !string.Equals(
                targetInstance.TransformationType.Value?.Value.AsString(),
                RelationalTargetType,
                System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Connectors are split by hop using the instance names, compared case-insensitively.
        var sourceToQualifier = mapping.Connectors
            .Where(connector => string.Equals(
                connector.FromInstance.Value.AsString(),
                sourceInstance.GetName(),
                System.StringComparison.OrdinalIgnoreCase) &&
                string.Equals(
                    connector.ToInstance.Value.AsString(),
                    sourceQualifierInstance.GetName(),
                    System.StringComparison.OrdinalIgnoreCase))
            .ToList();
        var qualifierToTarget = mapping.Connectors
            .Where(connector => string.Equals(
                connector.FromInstance.Value.AsString(),
                sourceQualifierInstance.GetName(),
                System.StringComparison.OrdinalIgnoreCase) &&
                string.Equals(
                    connector.ToInstance.Value.AsString(),
                    targetInstance.GetName(),
                    System.StringComparison.OrdinalIgnoreCase))
            .ToList();
        var sourceFieldCount = source.SourceFields.Count();
        // Example with three source fields: the mapping needs exactly six connectors, three per
        // hop, three target fields and three qualifier ports. Because the total is twice the
        // per-hop count, no connector can lie outside the two hops. Each first-hop connector must
        // keep the field name unchanged, and the distinct-name counts stop any field being used
        // twice in either hop.
        if (mapping.Connectors.Count() != sourceFieldCount * 2 ||
            sourceToQualifier.Count != sourceFieldCount ||
            qualifierToTarget.Count != sourceFieldCount ||
            target.TargetFields.Count() != sourceFieldCount ||
            sourceQualifier.TransformFields.Count() != sourceFieldCount ||
            sourceToQualifier.Any(connector => !string.Equals(
                connector.FromField.Value.AsString(),
                connector.ToField.Value.AsString(),
                System.StringComparison.OrdinalIgnoreCase)) ||
            sourceToQualifier
                .Select(connector => connector.FromField.Value.AsString())
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .Count() != sourceFieldCount ||
            qualifierToTarget
                .Select(connector => connector.FromField.Value.AsString())
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .Count() != sourceFieldCount ||
            qualifierToTarget
                .Select(connector => connector.ToField.Value.AsString())
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .Count() != sourceFieldCount)
        {
            return false;
        }

        // Keyed by target field name. The distinct ToField check above guarantees unique keys, so
        // ToDictionary does not meet a duplicate here.
        var sourceByNeutralName = qualifierToTarget.ToDictionary(
            connector => connector.ToField.Value.AsString(),
            connector => connector,
            System.StringComparer.OrdinalIgnoreCase);
        // Ordinal is the 1-based position in source field order, so the third source field gets 3.
        var sourceColumns = source.SourceFields.ToList()
            .Select((field, index) => (Name: field.Name.Value.AsString(), Ordinal: index + 1, Field: field))
            .ToDictionary(
                entry => entry.Name,
                entry => entry,
                System.StringComparer.OrdinalIgnoreCase);
        var columns = new System.Collections.Generic.List<InfPcDirectCopyColumn>();
        // Columns are produced in target-field order. Each target field is traced back through its
        // incoming connector to a source field. This works because the first hop keeps names
        // unchanged, so a qualifier port name equals its source field name.
        foreach (var targetField in target.TargetFields)
        {
            var targetName = targetField.Name.Value.AsString();
            if (!sourceByNeutralName.TryGetValue(targetName, out var connector) ||
                !sourceColumns.TryGetValue(connector.FromField.Value.AsString(), out var sourceColumn))
            {
                // A target field with no incoming connector, or one whose qualifier port has no
                // same-named source field, rejects the whole shape rather than skipping the
                // column.
                return false;
            }

            // Type, precision and scale come from the source field. A missing data type becomes
            // "string", and a precision or scale that is absent or not an integer becomes 0, so
            // "10" gives 10 and "" gives 0.
            columns.Add(new InfPcDirectCopyColumn(
                sourceColumn.Ordinal,
                sourceColumn.Field.DataType.Value?.Value.AsString() ?? "string",
                int.TryParse(sourceColumn.Field.Precision.Value?.Value.AsString(), out var precision) ? precision : 0,
                int.TryParse(sourceColumn.Field.Scale.Value?.Value.AsString(), out var scale) ? scale : 0,
                targetName,
                sourceColumn.Name));
        }

        // Exactly one target load order is allowed, and it must name this target instance.
        if (mapping.TargetLoadOrders.Count() != 1 ||
            !string.Equals(
                mapping.TargetLoadOrders.Single().TargetInstance.Value.AsString(),
                targetInstance.GetName(),
                System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Reached only after every check passes, so the out value is non-null exactly when true is
        // returned.
        shape = new Resolved(
            sourceInstance,
            targetInstance,
            source,
            target,
            sourceDefinitionName,
            targetDefinitionName,
            columns);
        return true;
    }

    /// <summary>
    /// Connection details are looked up by the instance's DBD name. An empty or missing name, or
    /// one with no entry in the dictionary, yields (null, null).
    /// </summary>
    internal static (string? ConnectionName, string? ConnectionType) ResolveConnection(
        InfPcInstanceElement instance,
        System.Collections.Generic.IReadOnlyDictionary<string, (string? ConnectionName, string? ConnectionType)> connectionMappings)
    {
        var dbdName = instance.DbdName.Value?.Value.AsString();
        return !string.IsNullOrEmpty(dbdName) && connectionMappings.TryGetValue(dbdName!, out var connection)
            ? connection
            : (null, null);
    }

    /// <summary>
    /// Treated as flat file when either the instance's DBD name is "FlatFile" or the source's
    /// database type is "Flat File", both compared case-insensitively.
    /// </summary>
    internal static bool IsFlatFileSource(InfPcInstanceElement instance, InfPcSourceElement source) =>
        string.Equals(
            instance.DbdName.Value?.Value.AsString(),
            "FlatFile",
            System.StringComparison.OrdinalIgnoreCase) ||
        string.Equals(
            source.DatabaseType.Value.AsString(),
            "Flat File",
            System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// An identity qualifier has the Source Qualifier type and none of the listed extra
    /// collections, plus at least one port. Every port must be INPUT/OUTPUT with no default,
    /// expression, expression type or port attributes.
    /// </summary>
    private static bool IsIdentitySourceQualifier(InfPcTransformation sourceQualifier)
    {
        if (!string.Equals(
                sourceQualifier.Type.Value.AsString(),
                "Source Qualifier",
                System.StringComparison.OrdinalIgnoreCase) ||
            !sourceQualifier.SourceFields.IsEmpty ||
            !sourceQualifier.Groups.IsEmpty ||
            !sourceQualifier.InitProps.IsEmpty ||
            !sourceQualifier.MetadataExtensions.IsEmpty ||
            !sourceQualifier.TransformFieldAttrDefs.IsEmpty ||
            !sourceQualifier.FieldDependencies.IsEmpty ||
            !sourceQualifier.ExprMacroDependencies.IsEmpty ||
            sourceQualifier.TransformFields.IsEmpty ||
            sourceQualifier.TransformFields.Any(field => !string.Equals(
                    field.PortType.Value.AsString(),
                    InputOutputPortType,
                    System.StringComparison.OrdinalIgnoreCase) ||
                HasValue(field.DefaultValue) ||
                HasValue(field.Expression) ||
                HasValue(field.ExpressionType) ||
                !field.TransformFieldAttrs.IsEmpty))
        {
            return false;
        }

        // Each table attribute must be neutral. Names and values are trimmed before the check, and
        // a single non-neutral attribute rejects the qualifier.
        foreach (var attribute in sourceQualifier.TableAttributes)
        {
            var name = attribute.Name.Value?.AsString()?.Trim();
            var value = attribute.Value.Value?.AsString()?.Trim();
            if (!IsNeutralSourceQualifierAttribute(name, value))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A literal that is present but blank or whitespace counts as absent, so an empty expression
    /// does not disqualify a port.
    /// </summary>
    private static bool HasValue(Zenletia.Common.AST.Option<InfPcLiteral> value) =>
        value.HasValue && !string.IsNullOrWhiteSpace(value.Value.Value.AsString());

    /// <summary>
    /// Returns the only matching item, or null when there is no match or more than one.
    /// </summary>
    private static T? SingleOrNull<T>(System.Collections.Generic.IEnumerable<T> items, System.Func<T, bool> predicate)
        where T : class
    {
        // Taking two matches is enough to tell a unique match from a duplicate without enumerating
        // the rest.
        var matches = items.Where(predicate).Take(2).ToList();
        return matches.Count == 1 ? matches[0] : null;
    }

    /// <summary>
    /// The attribute name is matched case-sensitively, and any name not listed rejects the
    /// qualifier. Listed names pass only with an empty or default-like value. For example, "Number
    /// Of Sorted Ports" passes with "0" and fails with "2", while "Tracing Level" accepts "normal"
    /// in any case.
    /// </summary>
    private static bool IsNeutralSourceQualifierAttribute(string? name, string? value) => name switch
    {
        "Sql Query" or "User Defined Join" or "Source Filter" or
            "Pre SQL" or "Post SQL" => string.IsNullOrEmpty(value),
        "Select Distinct" or "Is Partitionable" or "Output is deterministic" =>
            string.IsNullOrEmpty(value) ||
            string.Equals(value, "NO", System.StringComparison.OrdinalIgnoreCase),
        "Number Of Sorted Ports" =>
            string.IsNullOrEmpty(value) || value == "0",
        "Tracing Level" =>
            string.IsNullOrEmpty(value) ||
            string.Equals(value, "Normal", System.StringComparison.OrdinalIgnoreCase),
        "Output is repeatable" =>
            string.IsNullOrEmpty(value) ||
            string.Equals(value, "Never", System.StringComparison.OrdinalIgnoreCase),
        _ => false,
    };

    /// <summary>
    /// Result of a successful match. Columns follow target-field order, and the definition names
    /// are the trimmed names used to find the folder definitions.
    /// </summary>
    internal sealed record Resolved(
        InfPcInstanceElement SourceInstance,
        InfPcInstanceElement TargetInstance,
        InfPcSourceElement Source,
        InfPcTarget Target,
        string SourceDefinitionName,
        string TargetDefinitionName,
        System.Collections.Generic.IReadOnlyList<InfPcDirectCopyColumn> Columns);
}
