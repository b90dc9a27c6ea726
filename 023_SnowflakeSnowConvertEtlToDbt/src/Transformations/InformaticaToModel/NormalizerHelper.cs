/*
 * Converts an Informatica Normalizer instance into a NormalizerTransformation that pivots
 * multi-occurring source fields into rows. IsApplicable rejects the instance if it is not a
 * Normalizer, if its definition cannot be found, if it is VSAM, if no field has OCCURS above 1, if
 * the OCCURS counts differ, or if there is no GENERATED KEY port. It logs a warning for every
 * rejection except the type check. CreateAndConfigure reads the Reset and Restart flags and parses
 * the source-field schema, the transform ports and the incoming connectors. From these it builds
 * occurrence groups, passthrough columns and column lists. It relies on IsApplicable having
 * returned true for the same instance, because it uses the looked-up definition without checking
 * the lookup result.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// The ITransformationConfigurator export makes this configurator available for Informatica
/// instance elements, and IsApplicable decides whether it handles a given instance.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata(
    nameof(IConfiguratorTargetMetadata.SupportsSnowflakeScripting),
    true /* Supports snowflake scripting */)]
public class NormalizerTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    // Constants matching InfPc XML values
    private const string ResetAttribute = "Reset";
    private const string RestartAttribute = "Restart";
    private const string YesValue = "YES";
    /// <summary>
    /// A GRPITEM source field is a group whose member fields are nested inside it, and only the
    /// members are classified. ELEMITEM is the type given to group members and to plain fields that
    /// have no type.
    /// </summary>
    private const string GrpItemFieldType = "GRPITEM";
    private const string ElemItemFieldType = "ELEMITEM";
    /// <summary>
    /// Port types are matched by a case-insensitive substring test, so any port type containing
    /// this text counts as a generated key.
    /// </summary>
    private const string GeneratedKeyPortType = "GENERATED KEY";
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly ILogger logger;

    [ImportingConstructor]
    public NormalizerTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        ILogger logger)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.logger = logger;
    }

    public Transformations.Common.ConfiguratorKind Kind => Transformations.Common.ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// The checks run from cheapest to most expensive: the type string is compared first, then the
    /// definition lookup runs, then the definition is inspected. The first failing check returns
    /// false.
    /// </summary>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        if (instance.TransformationType.Value?.Value.AsString() != "Normalizer")
        {
            return false;
        }

        // A lookup service is created from the context on every call, and the definition it
        // returns is inspected by the remaining checks.
        if (!powrmartLookupServiceFactory.Create(context).TryGetTransformationDefinition(instance, out var transformationDef, out _))
        {
            logger.LogWarning(
                "NormalizerTransformationConfigurator not applicable: definition not found for Normalizer transformation instance '{InstanceName}' in folder '{FolderName}'",
                instance.Name?.Value.AsString(),
                context.Folder.Name.Value.AsString());
            return false;
        }

        // VSAM Normalizer transformations are not supported.
        if (string.Equals(transformationDef!.IsVsamNormalizer.Value?.Value.AsString(), YesValue, StringComparison.OrdinalIgnoreCase))
        {
            logger.LogWarning(
                "NormalizerTransformationConfigurator not applicable: VSAM Normalizer transformations are not supported for instance '{InstanceName}' in folder '{FolderName}'",
                instance.Name?.Value.AsString(),
                context.Folder.Name.Value.AsString());
            return false;
        }

        if (!HasMultiOccurringFields(transformationDef))
        {
            logger.LogWarning(
                "NormalizerTransformationConfigurator not applicable: Normalizer has no multi-occurring fields (no field with OCCURS > 1). A Normalizer without multi-occurring fields has no pivot operation to perform for instance '{InstanceName}' in folder '{FolderName}'",
                instance.Name?.Value.AsString(),
                context.Folder.Name.Value.AsString());
            return false;
        }

        // The transformation requires a uniform OCCURS count across all multi-occurring fields.
        // Mixed counts represent a cartesian product case (e.g. Name OCCURS 3 + Price OCCURS 4 → 12 rows)
        // which is not supported.
        if (HasMixedOccursCounts(transformationDef!, out var distinctOccurs))
        {
            logger.LogWarning(
                "NormalizerTransformationConfigurator not applicable: Normalizer has multi-occurring fields with different OCCURS counts ({OccursCounts}). This cartesian product case requires CROSS JOIN and is not supported for instance '{InstanceName}' in folder '{FolderName}'",
                string.Join(", ", distinctOccurs!.OrderBy(x => x)),
                instance.Name?.Value.AsString(),
                context.Folder.Name.Value.AsString());
            return false;
        }

        // This check runs after the OCCURS checks, so a Normalizer without multi-occurring fields
        // is reported for that reason even if it also has no generated key port.
        if (!HasGeneratedKeyPort(transformationDef))
        {
            logger.LogWarning(
                "NormalizerTransformationConfigurator not applicable: Normalizer has multi-occurring fields but no GENERATED KEY port for instance '{InstanceName}' in folder '{FolderName}'",
                instance.Name?.Value.AsString(),
                context.Folder.Name.Value.AsString());
            return false;
        }

        return true;
    }

    public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformation = new NormalizerTransformation();
        SetupDefaultProperties(instance, transformation, context);

        var service = powrmartLookupServiceFactory.Create(context);

        // The boolean result is ignored here because IsApplicable has already confirmed that this
        // lookup succeeds.
        service.TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName);
        transformation.DeclarationName = declarationName;

        // If no declaring origin is found, DeclaringFolderName stays null and the definition name
        // falls back to the definition's own Name.
        var originOfDefinition = service.GetDeclaringOrigin(instance);
        transformation.DeclaringFolderName = originOfDefinition?.FolderName;
        transformation.DeclaringDefinitionName = originOfDefinition?.TransformationName
            ?? transformationDef?.Name.Value.AsString();

        ExtractTableAttributes(transformationDef, transformation);

        // All three parses must finish before BuildOccurrenceGroups, which combines them.
        // ProcessColumns reads only the definition and fills separate lists.
        var sourceFieldSchema = ParseSourceFields(transformationDef);
        var portMapping = ParseTransformFields(transformationDef);
        var connectorMapping = ResolveConnectors(instance, service);
        BuildOccurrenceGroups(transformation, sourceFieldSchema, portMapping, connectorMapping);
        ProcessColumns(transformationDef, transformation);

        return transformation;
    }

    /// <summary>
    /// Each flag is true only when its table attribute equals YES, ignoring case. A missing
    /// attribute or any other value gives false.
    /// </summary>
    private void ExtractTableAttributes(InfPcTransformation transformationDef, NormalizerTransformation transformation)
    {
        var resetValue = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, ResetAttribute);
        transformation.IsReset = string.Equals(resetValue, YesValue, StringComparison.OrdinalIgnoreCase);

        var restartValue = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, RestartAttribute);
        transformation.IsRestart = string.Equals(restartValue, YesValue, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reads the schema only one level deep. A GRPITEM's members become children typed ELEMITEM
    /// whatever their own type is, and they are not searched for further nesting. Plain fields keep
    /// their type.
    /// </summary>
    private List<NormalizerSourceFieldInfo> ParseSourceFields(InfPcTransformation transformationDef)
    {
        var schema = new List<NormalizerSourceFieldInfo>();

        foreach (var field in transformationDef.SourceFields)
        {
            var fieldType = field.FieldType.Value?.Value.AsString();
            var fieldName = field.Name.Value.AsString();
            // When OCCURS is absent or not a number, TryParse leaves 0, which IsMultiOccurring
            // treats as a single-occurring field.
            int.TryParse(field.Occurs.Value?.Value.AsString(), out var occurs);

            if (string.Equals(fieldType, GrpItemFieldType, StringComparison.OrdinalIgnoreCase))
            {
                var children = new List<NormalizerSourceFieldInfo>();

                foreach (var memberField in field.SourceFields)
                {
                    var memberName = memberField.Name.Value.AsString();
                    int.TryParse(memberField.Occurs.Value?.Value.AsString(), out var memberOccurs);

                    children.Add(new NormalizerSourceFieldInfo
                    {
                        Name = memberName,
                        FieldType = ElemItemFieldType,
                        Occurs = memberOccurs,
                        ParentGrpItemName = fieldName
                    });
                }

                schema.Add(new NormalizerSourceFieldInfo
                {
                    Name = fieldName,
                    FieldType = GrpItemFieldType,
                    Occurs = occurs,
                    Children = children
                });
            }
            else
            {
                schema.Add(new NormalizerSourceFieldInfo
                {
                    Name = fieldName,
                    FieldType = fieldType ?? ElemItemFieldType,
                    Occurs = occurs
                });
            }
        }

        return schema;
    }

    /// <summary>
    /// Indexes the transform ports by name, ignoring case. If two ports share a name, the later one
    /// replaces the earlier. A missing RefSourceField is stored as an empty string.
    /// </summary>
    private Dictionary<string, NormalizerPortInfo> ParseTransformFields(InfPcTransformation transformationDef)
    {
        var mapping = new Dictionary<string, NormalizerPortInfo>(StringComparer.OrdinalIgnoreCase);

        foreach (var field in transformationDef.TransformFields)
        {
            var portName = field.Name.Value.AsString();
            var portType = field.PortType.Value.AsString();
            var refSourceField = field.RefSourceField.Value?.Value.AsString();

            mapping[portName] = new NormalizerPortInfo
            {
                Name = portName,
                PortType = portType,
                RefSourceField = refSourceField ?? string.Empty
            };
        }

        return mapping;
    }

    /// <summary>
    /// Builds a map from each Normalizer input port to the upstream field connected to it. Keys
    /// ignore case, and if two connectors feed the same port, the last one wins.
    /// </summary>
    private Dictionary<string, string> ResolveConnectors(InfPcInstanceElement instance, IPowrmartLookupService powrmartLookupService)
    {
        var mapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var connectors = powrmartLookupService.GetConnectorsToInstance(instance);

        foreach (var connector in connectors)
        {
            var toField = connector.ToField.Value.AsString();
            var fromField = connector.FromField.Value.AsString();

            // Key = the Normalizer's input port on the TO side (e.g. "Name_in1")
            // Value = the upstream port on the FROM side (e.g. "Name")
            if (toField != null && fromField != null)
            {
                mapping[toField] = fromField;
            }
        }

        return mapping;
    }

    /// <summary>
    /// Sorts every schema field, or GRPITEM member, into one of two kinds. A field with OCCURS
    /// above 1 gets an occurrence group listing one upstream column per occurrence. A field with
    /// OCCURS 1 or less becomes a passthrough column. It then records the shared OCCURS count and
    /// the generated key port.
    /// </summary>
    private void BuildOccurrenceGroups(
        NormalizerTransformation transformation,
        List<NormalizerSourceFieldInfo> sourceFieldSchema,
        Dictionary<string, NormalizerPortInfo> portMapping,
        Dictionary<string, string> connectorMapping)
    {
        var multiOccurringFields = new List<(string FieldName, int Occurs)>();

        // Passthrough columns are added as soon as they are met, so they keep the schema order.
        // Multi-occurring fields are collected and handled after the loop.
        void Classify(string fieldName, int occurs)
        {
            if (IsMultiOccurring(occurs))
            {
                multiOccurringFields.Add((fieldName, occurs));
            }
            else
            {
                AddPassthroughColumn(transformation, fieldName, connectorMapping);
            }
        }

        foreach (var schemaField in sourceFieldSchema)
        {
            if (string.Equals(schemaField.FieldType, GrpItemFieldType, StringComparison.OrdinalIgnoreCase))
            {
                // If the schema has more than one GRPITEM, the name of the last one is the one
                // kept.
                transformation.GrpItemName = schemaField.Name;

                foreach (var member in schemaField.Children)
                {
                    Classify(member.Name, member.Occurs);
                }
            }
            else
            {
                Classify(schemaField.Name, schemaField.Occurs);
            }
        }

        // When nothing is multi-occurring, OccursCount, the occurrence groups and GkPortName are
        // all left unset.
        if (multiOccurringFields.Count == 0)
        {
            return;
        }

        var distinctOccurs = multiOccurringFields.Select(f => f.Occurs).Distinct().ToList();
        // The first distinct count is taken as the count for the whole transformation, because
        // IsApplicable has already rejected definitions with mixed counts.
        transformation.OccursCount = distinctOccurs[0];

        foreach (var (fieldName, occurs) in multiOccurringFields)
        {
            var occurrenceGroup = new OccurrenceGroup
            {
                FieldName = fieldName,
                OutputPortName = fieldName,
                OccursCount = occurs
            };

            // The GCID port name is recorded only when a transform port named GCID_<field> exists;
            // the dictionary lookup ignores case.
            var gcidPortName = $"GCID_{fieldName}";
            if (portMapping.ContainsKey(gcidPortName))
            {
                occurrenceGroup.GcidPortName = gcidPortName;
            }

            // Example: Name with OCCURS 3 expects the input ports Name_in1, Name_in2 and Name_in3.
            // If only Name_in1 is connected, from FIRST_NAME, the upstream columns are FIRST_NAME,
            // name2 and name3. Unconnected ports fall back to the lowercased field name followed
            // by the occurrence number.
            for (int i = 1; i <= occurs; i++)
            {
                var inputPortName = $"{fieldName}_in{i}";

                var upstreamColumnName = connectorMapping.TryGetValue(inputPortName, out var mappedFromField)
                    ? mappedFromField
                    : $"{fieldName.ToLowerInvariant()}{i}";

                occurrenceGroup.UpstreamColumnNames.Add(upstreamColumnName);
            }

            transformation.OccurrenceGroups.Add(occurrenceGroup);
        }

        // The first port found whose type contains GENERATED KEY becomes GkPortName, and any
        // others are ignored.
        foreach (var (portName, portInfo) in portMapping)
        {
            if (IsGeneratedKeyPortType(portInfo.PortType))
            {
                transformation.GkPortName = portName;
                break;
            }
        }
    }

    /// <summary>
    /// A single-occurring field is read from the input port &lt;field&gt;_in, which has no index.
    /// Example: Dept is looked up as Dept_in, and if no connector feeds that port, the upstream
    /// column is dept.
    /// </summary>
    private static void AddPassthroughColumn(
        NormalizerTransformation transformation,
        string fieldName,
        Dictionary<string, string> connectorMapping)
    {
        var inputPortName = $"{fieldName}_in";
        var upstreamColumnName = connectorMapping.TryGetValue(inputPortName, out var mappedFromField)
            ? mappedFromField
            : fieldName.ToLowerInvariant();

        transformation.PassthroughColumns.Add(new PassthroughColumn
        {
            OutputPortName = fieldName,
            UpstreamColumnName = upstreamColumnName
        });
    }

    /// <summary>
    /// Every transform port is added to Columns. A port that is input but not output goes to
    /// InputColumns, and any port whose type contains the output marker goes to OutputColumns,
    /// including input/output ports. A port with neither marker appears only in Columns.
    /// </summary>
    private void ProcessColumns(InfPcTransformation transformationDef, NormalizerTransformation transformation)
    {
        foreach (var field in transformationDef.TransformFields)
        {
            var col = CreateColumn(field);
            var portType = field.PortType.Value.AsString();

            if (portType.Contains(InputPortType, StringComparison.OrdinalIgnoreCase) && !portType.Contains(OutputPortType, StringComparison.OrdinalIgnoreCase))
            {
                transformation.InputColumns.Add(col);
            }
            else if (portType.Contains(OutputPortType, StringComparison.OrdinalIgnoreCase))
            {
                transformation.OutputColumns.Add(col);
            }

            transformation.Columns.Add(col);
        }
    }

    /// <summary>
    /// Walks the source fields the same way ParseSourceFields does. For a GRPITEM only its members'
    /// OCCURS are checked, not the group's own count, and the method returns true at the first
    /// value above 1.
    /// </summary>
    private bool HasMultiOccurringFields(InfPcTransformation transformationDef)
    {
        foreach (var field in transformationDef.SourceFields)
        {
            var fieldType = field.FieldType.Value?.Value.AsString();
            int.TryParse(field.Occurs.Value?.Value.AsString(), out var occurs);

            if (string.Equals(fieldType, GrpItemFieldType, StringComparison.OrdinalIgnoreCase))
            {
                foreach (var memberField in field.SourceFields)
                {
                    int.TryParse(memberField.Occurs.Value?.Value.AsString(), out var memberOccurs);
                    if (IsMultiOccurring(memberOccurs))
                    {
                        return true;
                    }
                }
            }
            else if (IsMultiOccurring(occurs))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when multi-occurring fields have different OCCURS counts.
    /// The transformation requires a uniform count across all arrays.
    /// </summary>
    private bool HasMixedOccursCounts(InfPcTransformation transformationDef, out List<int>? distinctOccurs)
    {
        // On return, distinctOccurs always holds the distinct counts in ascending order, and it is
        // empty when nothing is multi-occurring. Example: member counts 3, 3 and 4 give [3, 4], so
        // the method returns true.
        var occursCounts = new List<int>();

        foreach (var field in transformationDef.SourceFields)
        {
            var fieldType = field.FieldType.Value?.Value.AsString();
            int.TryParse(field.Occurs.Value?.Value.AsString(), out var occurs);

            if (string.Equals(fieldType, GrpItemFieldType, StringComparison.OrdinalIgnoreCase))
            {
                foreach (var memberField in field.SourceFields)
                {
                    int.TryParse(memberField.Occurs.Value?.Value.AsString(), out var memberOccurs);
                    if (IsMultiOccurring(memberOccurs))
                    {
                        occursCounts.Add(memberOccurs);
                    }
                }
            }
            else if (IsMultiOccurring(occurs))
            {
                occursCounts.Add(occurs);
            }
        }

        distinctOccurs = occursCounts.Distinct().OrderBy(x => x).ToList();
        return distinctOccurs.Count > 1;
    }

    private bool HasGeneratedKeyPort(InfPcTransformation transformationDef)
    {
        // This uses the same substring test as BuildOccurrenceGroups, so whenever this returns
        // true, GkPortName is set if multi-occurring fields exist.
        return transformationDef.TransformFields.Any(field => IsGeneratedKeyPortType(field.PortType.Value.AsString()));
    }

    /// <summary>
    /// A null port type counts as not being a generated key.
    /// </summary>
    private static bool IsGeneratedKeyPortType(string? portType)
    {
        return portType?.Contains(GeneratedKeyPortType, StringComparison.OrdinalIgnoreCase) == true;
    }

    /// <summary>
    /// OCCURS 0, which includes a missing or unparsable value, counts as single-occurring just like
    /// 1.
    /// </summary>
    private static bool IsMultiOccurring(int occurs) => occurs > 1;

    /// <summary>
    /// Precision and Scale become 0 when their values are missing or not integers.
    /// </summary>
    private static Column CreateColumn(InfPcTransformField field)
    {
        var column = new Column
        {
            Name = field.Name.Value.AsString(),
            DataType = field.DataType.Value.AsString()
        };

        column.Precision = int.TryParse(field.Precision.Value.AsString(), out var precision)
            ? precision
            : 0;

        column.Scale = int.TryParse(field.Scale.Value?.Value.AsString(), out var scale)
            ? scale
            : 0;

        return column;
    }
}

/// <summary>
/// Holds one parsed source field. Children is filled only for a GRPITEM, and ParentGrpItemName only
/// for the members of one.
/// </summary>
internal sealed class NormalizerSourceFieldInfo
{
    public string Name { get; set; } = string.Empty;
    public string FieldType { get; set; } = string.Empty;
    public int Occurs { get; set; }
    public string? ParentGrpItemName { get; set; }
    public List<NormalizerSourceFieldInfo> Children { get; set; } = new();
}

/// <summary>
/// Holds one transform port as read by ParseTransformFields, with a null RefSourceField replaced by
/// an empty string.
/// </summary>
internal sealed class NormalizerPortInfo
{
    public string Name { get; set; } = string.Empty;
    public string PortType { get; set; } = string.Empty;
    public string RefSourceField { get; set; } = string.Empty;
}
