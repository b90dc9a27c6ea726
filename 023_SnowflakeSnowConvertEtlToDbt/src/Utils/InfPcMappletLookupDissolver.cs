/*
 * Inlines lookup-bearing mapplet instances into their parent mapping and returns the rebuilt
 * mapping from `mapping.Copy`. `DissolveLookupBearingMapplets` collects the mapping's mapplet
 * instances and resolves each one to its mapplet definition. It skips any mapplet that is not
 * dissolvable or has no interface transformation. It passes the mapping returned by one
 * dissolution into the next. `DissolveSingleMapplet` reads the mapplet's inner boundary connectors
 * and translates outer port names through `BuildRefByPort`. It then copies the inner steps into
 * the parent, stamps copied lookups with their mapplet's name, reroutes the outer connectors to
 * the inner endpoints and drops the mapplet instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcMappletLookupDissolver
{
    /// <summary>
    /// Matched case-insensitively against each interface field's mapplet group to split the
    /// interface ports into the input side and the output side.
    /// </summary>
    private const string InputMappletGroup = "INPUT";
    private const string OutputMappletGroup = "OUTPUT";

    /// <summary>
    /// Attribute name stamped on dissolved lookups to preserve
    /// the mapplet origin name.
    /// </summary>
    public const string DeclaringMappletAttributeName = "__sc_declaring_mapplet";
    /// <summary>
    /// Tries to dissolve all dissolvable lookup mapplet instances within a mapping by
    /// copying their inner transformations and instances into the parent mapping and repairing connectors.
    /// </summary>
    public static InfPcMapping DissolveLookupBearingMapplets(
        InfPcMapping mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders)
    {
        // The candidate list comes from the original mapping, and each entry is later matched by
        // name against the mapping as it has been rebuilt so far.
        var mappletInstances = mapping.GetInstances()
            .Where(InfPcAstUtilities.IsMapplet)
            .ToList();

        if (mappletInstances.Count == 0)
        {
            return mapping;
        }

        // Each dissolution returns a new mapping, so the next mapplet is dissolved against
        // connectors that earlier iterations have already rewired.
        var currentMapping = mapping;

        foreach (var instance in mappletInstances)
        {
            var instanceName = instance.GetName();
            // When the instance carries no transformation name, the instance name itself is used
            // to look up the mapplet definition.
            var mappletReferenceName = instance.TransformationName.Value?.Value.AsString() ?? instanceName;

            var (mapplet, _) = InfPcAstUtilities.FindMappletByName(allFolders, folder, mappletReferenceName);
            // Skipped instances stay in the mapping untouched, together with all their connectors.
            if (mapplet == null || !mapplet.IsDissolvableLookupMapplet())
            {
                continue;
            }

            var interfaceTransformation = mapplet.GetMappletInterfaceTransformation();
            if (interfaceTransformation == null)
            {
                continue;
            }

            currentMapping = DissolveSingleMapplet(
                currentMapping,
                instanceName,
                mapplet,
                interfaceTransformation);
        }

        return currentMapping;
    }

    /// <summary>
    /// Dissolves one mapplet instance in three passes: it records the inner boundary links, it
    /// copies the inner transformations and instances, and it rewrites the outer connectors that
    /// touch the instance.
    /// </summary>
    private static InfPcMapping DissolveSingleMapplet(
        InfPcMapping mapping,
        string mappletInstanceName,
        InfPcMapplet mapplet,
        InfPcTransformation interfaceTransformation)
    {
        // Both maps go from an outer port name to the interface field's ref field, for example
        // port `IN_ID` with ref field `ID` gives `ID`.
        var inputRefByPort = BuildRefByPort(interfaceTransformation, InputMappletGroup);
        var outputRefByPort = BuildRefByPort(interfaceTransformation, OutputMappletGroup);

        var inputBoundaryByField = new Dictionary<string, List<ConnectorEndpoint>>(StringComparer.OrdinalIgnoreCase);
        // Only one inner source is kept per output field, so when two inner connectors feed the
        // same output field the later one wins.
        var outputBoundaryByField = new Dictionary<string, ConnectorEndpoint>(StringComparer.OrdinalIgnoreCase);

        foreach (var connector in mapplet.GetConnectors())
        {
            var fromInstanceType = connector.FromInstanceType.Value.AsString();
            var toInstanceType = connector.ToInstanceType.Value.AsString();

            // The input test looks at the from side and the output test at the to side, and only
            // connectors touching the boundary fill these maps.
            if ("Input Transformation".Equals(fromInstanceType, StringComparison.OrdinalIgnoreCase))
            {
                // Every connector per interface field is kept, so a port that fans out to several
                // inner steps is rewired to all of them.
                var inputField = connector.FromField.Value.AsString();
                if (!inputBoundaryByField.TryGetValue(inputField, out var targets))
                {
                    targets = new List<ConnectorEndpoint>();
                    inputBoundaryByField[inputField] = targets;
                }

                targets.Add(new ConnectorEndpoint(
                    connector.ToInstance.Value.AsString(),
                    connector.ToInstanceType.Value.AsString(),
                    connector.ToField.Value.AsString()));
            }
            else if ("Output Transformation".Equals(toInstanceType, StringComparison.OrdinalIgnoreCase))
            {
                outputBoundaryByField[connector.ToField.Value.AsString()] = new ConnectorEndpoint(
                    connector.FromInstance.Value.AsString(),
                    connector.FromInstanceType.Value.AsString(),
                    connector.FromField.Value.AsString());
            }
        }

        // The builders start from the parent's current members, and the inner members are appended
        // after them.
        var transformations = mapping.GetTransformations().ToBuilder();
        foreach (var childTransform in mapplet.GetTransformations())
        {
            // Boundary, interface and nested-mapplet transformations are not copied, because the
            // rewired connectors bypass them.
            if (IsBoundaryOrInterfaceType(childTransform.Type.Value?.AsString()))
            {
                continue;
            }

            transformations.Add(childTransform);
        }

        var declaringMappletName = mapplet.Name.Value.AsString();

        var instances = mapping.GetInstances().ToBuilder();
        foreach (var childInstance in mapplet.GetInstances())
        {
            var childType = childInstance.TransformationType.Value?.AsString();
            if (IsBoundaryOrInterfaceType(childType))
            {
                continue;
            }

            // The stamp is added only when the mapplet has a non-empty name, so later steps can
            // tell where each dissolved lookup came from.
            if ("Lookup Procedure".Equals(childType, StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(declaringMappletName))
            {
                // Stamp the declaring mapplet name on the copied lookup instance.
                var modifiedAttrs = childInstance.TableAttributes.ToBuilder();
                modifiedAttrs.Add(InfPcAstBuilderUtility.CreateNameValuePair(
                    DeclaringMappletAttributeName, declaringMappletName));

                // Only the table attributes are replaced, and every other member is copied from
                // the child instance.
                instances.Add(childInstance.Copy(
                    tableAttributes: modifiedAttrs.Build()));
            }
            else
            {
                instances.Add(childInstance);
            }
        }

        var connectorsToAdd = new List<InfPcConnector>();
        var connectorsToRemove = new List<InfPcConnector>();

        // Changes are collected while reading the original connectors and applied afterwards, so
        // the collection is never changed while it is being enumerated.
        foreach (var connector in mapping.GetConnectors())
        {
            if (mappletInstanceName.Equals(connector.ToInstance.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                var inputPortName = connector.ToField.Value.AsString();
                // A port that is missing from the interface map is looked up under its own name.
                var mappletInputPort = inputRefByPort.GetValueOrDefault(inputPortName, inputPortName);
                // A connector into an input port with no matching inner boundary link is dropped,
                // since the mapplet instance it points at is removed below.
                if (!inputBoundaryByField.TryGetValue(mappletInputPort, out var sources))
                {
                    connectorsToRemove.Add(connector);
                    continue;
                }

                // One outer connector can become several, for example `A.X` to `M.IN_ID`, with
                // `IN_ID` referring to `ID` and inner `ID` feeding `LKP.ID` and `EXP.ID`, gives
                // `A.X` to `LKP.ID` and `A.X` to `EXP.ID`.
                foreach (var source in sources)
                {
                    connectorsToAdd.Add(InfPcAstBuilderUtility.CreateConnector(
                        connector.FromInstance.Value.AsString(),
                        connector.FromInstanceType.Value.AsString(),
                        connector.FromField.Value.AsString(),
                        source.Instance,
                        source.InstanceType,
                        source.Field));
                }
                connectorsToRemove.Add(connector);
                continue;
            }

            // Connectors that neither enter nor leave the mapplet instance are kept as they are.
            if (!mappletInstanceName.Equals(connector.FromInstance.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var outputPortName = connector.FromField.Value.AsString();
            var mappletOutputPort = outputRefByPort.GetValueOrDefault(outputPortName, outputPortName);
            if (!outputBoundaryByField.TryGetValue(mappletOutputPort, out var destination))
            {
                continue;
            }

            // The inner step that fed the output boundary becomes the new source, for example
            // `M.OUT_V` with inner source `LKP.V` gives `LKP.V` to `T.V`.
            connectorsToAdd.Add(InfPcAstBuilderUtility.CreateConnector(
                destination.Instance,
                destination.InstanceType,
                destination.Field,
                connector.ToInstance.Value.AsString(),
                connector.ToInstanceType.Value.AsString(),
                connector.ToField.Value.AsString()));
            connectorsToRemove.Add(connector);
        }

        var connectors = mapping.GetConnectors().ToBuilder();
        foreach (var connector in connectorsToAdd)
        {
            connectors.Add(connector);
        }
        // The new connectors are added before the old ones are removed, and the two lists never
        // share an element, so the order does not change the result.
        foreach (var connector in connectorsToRemove)
        {
            connectors.Remove(connector);
        }

        // The instance is found case-insensitively in the incoming mapping and removed from the
        // builder, so the copied inner instances take its place.
        var mappletInstance = mapping.GetInstances().FirstOrDefault(
            i => i.GetName().Equals(mappletInstanceName, StringComparison.OrdinalIgnoreCase));

        if (mappletInstance != null)
        {
            instances.Remove(mappletInstance);
        }

        return mapping.Copy(
            transformations: transformations.Build(),
            instances: instances.Build(),
            connectors: connectors.Build());
    }

    /// <summary>
    /// Builds a case-insensitive map from port name to ref field for the interface fields in one
    /// mapplet group, falling back to the port's own name when the ref field is empty.
    /// </summary>
    private static Dictionary<string, string> BuildRefByPort(InfPcTransformation interfaceTransformation, string group)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var field in interfaceTransformation.TransformFields)
        {
            if (!group.Equals(field.MappletGroup.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var portName = field.Name.Value.AsString();
            // Fields without a name cannot be matched against connector fields, so they are left
            // out of the map.
            if (string.IsNullOrEmpty(portName))
            {
                continue;
            }

            var refField = field.RefField.Value?.Value.AsString();
            result[portName] = string.IsNullOrEmpty(refField) ? portName : refField;
        }

        return result;
    }

    /// <summary>
    /// A null type matches none of the three names, so the step it belongs to is kept.
    /// </summary>
    private static bool IsBoundaryOrInterfaceType(string? type)
    {
        return "Input Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Output Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Mapplet".Equals(type, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// This is a value type with structural equality that holds one side of a connector taken from
    /// the mapplet's inner boundary.
    /// </summary>
    private readonly record struct ConnectorEndpoint(
        string Instance,
        string InstanceType,
        string Field);
}
