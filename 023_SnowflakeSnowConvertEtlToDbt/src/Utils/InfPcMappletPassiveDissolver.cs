using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

///<summary>
/// Replaces passive multi-group mapplet instances with direct connections between
/// the upstream transformations and the downstream transformations they feed.
///
/// For each eligible mapplet instance:
///   - the mapplet's internal transformations and instances (except its Input/Output
///     Transformation boundaries) are added to the mapping,
///   - its connectors that do not touch the Input/Output Transformation boundaries are added,
///   - connectors into the mapplet instance are rewired to the transformations fed by the
///     matching Input Transformation port, and connectors out of it are rewired from the
///     transformations feeding the matching Output Transformation port.
///
/// The mapplet instance and the rewired connectors are removed.
///
/// Eligibility is decided by <see cref="InfPcExtensionUtils.IsDissolvablePassiveMapplet"/>.
///</summary>
public static class InfPcMappletPassiveDissolver
{
    /// <summary>
    /// Other end of a mapplet-internal connector that touches a boundary: the instance, its type
    /// and its field.
    /// </summary>
    private readonly record struct ConnectorEndpoint(string Instance, string InstanceType, string Field);
    /// <summary>
    /// A boundary instance and field inside the mapplet that an interface port resolves to.
    /// </summary>
    private readonly record struct BoundaryPort(string Instance, string Field);

    private const string InputPortType = "INPUT";
    private const string OutputPortType = "OUTPUT";

    /// <summary>
    /// Returns the mapping with all eligible passive multi-group mapplet instances dissolved.
    /// Mappings without eligible mapplets are returned unchanged.
    /// </summary>
    public static InfPcMapping DissolvePassiveMultiGroupMapplets(
        InfPcMapping mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders)
    {
        // Only mapplet instances are candidates; a mapping without any is returned as the same
        // object.
        var instances = mapping.GetInstances().Where(InfPcAstUtilities.IsMapplet).ToList();
        if (instances.Count == 0)
            return mapping;

        // Each dissolution returns a new mapping, so later mapplets are dissolved against the
        // result of earlier ones.
        var result = mapping;
        foreach (var mapplet in instances)
        {
            var instanceName = mapplet.GetName();
            // Falls back to the instance name when the instance carries no transformation name.
            var mappletName = mapplet.TransformationName.Value?.Value.AsString() ?? instanceName;

            // Resolve by name only so the mapplet definition in the same folder is tried first.
            var (mappletDef, _) = InfPcAstUtilities.FindMappletByName(allFolders, folder, mappletName);

            // Mapplets that cannot be found, are not dissolvable or have no interface
            // transformation are left in place untouched.
            if (mappletDef is null
                || !mappletDef.IsDissolvablePassiveMapplet()
                || mappletDef.GetMappletInterfaceTransformation() is not { } interfaceTransformation)
                continue;

            result = DissolveSingleMapplet(result, instanceName, mappletDef, interfaceTransformation);
        }

        return result;
    }

    private static InfPcMapping DissolveSingleMapplet(
        InfPcMapping mapping,
        string mappletInstanceName,
        InfPcMapplet mapplet,
        InfPcTransformation interfaceTransformation)
    {
        // Keyed by interface port name, case-insensitively; ports without a mapplet group are
        // absent, so connectors on them are not rewired.
        var inputBoundaries = BuildPortMap(interfaceTransformation, InputPortType);
        var outputBoundaries = BuildPortMap(interfaceTransformation, OutputPortType);

        // Endpoint maps: (boundaryInstance, boundaryField) -> (otherInstance, type, otherField)
        var upstreamByBoundary = new Dictionary<string, List<ConnectorEndpoint>>(StringComparer.OrdinalIgnoreCase);
        // The upstream map holds every endpoint an input port feeds; the downstream map holds one
        // endpoint per output port, and the last one read wins.
        var downstreamByBoundary = new Dictionary<string, ConnectorEndpoint>(StringComparer.OrdinalIgnoreCase);

        var connectorsToAdd = new List<InfPcConnector>();

        foreach (var connector in mapplet.GetConnectors())
        {
            // The from-type and to-type are checked separately: a connector from an Input
            // Transformation is treated as upstream even if it also ends at an Output
            // Transformation.
            var fromType = connector.FromInstanceType.Value.AsString();
            var toType = connector.ToInstanceType.Value.AsString();

            // Connectors leaving the Input Transformation are not copied; they only record where
            // each input port leads inside the mapplet.
            if ("Input Transformation".Equals(fromType, StringComparison.OrdinalIgnoreCase))
            {
                var upstreamKey = BoundaryKey(
                    connector.FromInstance.Value.AsString(),
                    connector.FromField.Value.AsString());
                if (!upstreamByBoundary.TryGetValue(upstreamKey, out var endpoints))
                    upstreamByBoundary[upstreamKey] = endpoints = new List<ConnectorEndpoint>();
                endpoints.Add(new ConnectorEndpoint(
                    connector.ToInstance.Value.AsString(),
                    connector.ToInstanceType.Value.AsString(),
                    connector.ToField.Value.AsString()));
                continue;
            }

            // Connectors entering the Output Transformation are not copied; they only record which
            // internal field feeds each output port.
            if ("Output Transformation".Equals(toType, StringComparison.OrdinalIgnoreCase))
            {
                downstreamByBoundary[BoundaryKey(
                    connector.ToInstance.Value.AsString(),
                    connector.ToField.Value.AsString())] = new ConnectorEndpoint(
                    connector.FromInstance.Value.AsString(),
                    connector.FromInstanceType.Value.AsString(),
                    connector.FromField.Value.AsString());
                continue;
            }

            // Purely internal connectors are copied into the mapping unchanged.
            connectorsToAdd.Add(connector);
        }

        // Merge the mapplet's internal transformations and instances into the mapping,
        // skipping boundaries and mapplet instances.
        var transformations = mapping.GetTransformations().ToBuilder();
        foreach (var transformation in mapplet.GetTransformations())
        {
            // Boundary transformations and nested mapplets are not copied, so nested mapplets are
            // not inlined by this pass.
            if (!IsBoundaryOrInterfaceType(transformation.Type.Value?.AsString()))
                transformations.Add(transformation);
        }

        var instances = mapping.GetInstances().ToBuilder();
        foreach (var instance in mapplet.GetInstances())
        {
            if (!IsBoundaryOrInterfaceType(instance.TransformationType.Value?.Value.AsString()))
                instances.Add(instance);
        }

        // Synthesize direct connectors and remove old boundary connectors at the same time.
        var connectorsToRemove = new List<InfPcConnector>();

        // Scans the mapping's original connectors, not the ones just collected, so copied internal
        // connectors are never rewired.
        foreach (var connector in mapping.GetConnectors())
        {
            // An outer connector into the mapplet becomes connectors from its source to each
            // internal consumer of the matching input port. With no matching port or internal
            // endpoint, the connector stays as it is.
            if (mappletInstanceName.Equals(connector.ToInstance.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                var toField = connector.ToField.Value.AsString();
                if (inputBoundaries.TryGetValue(toField, out var inputBoundary) &&
                    upstreamByBoundary.TryGetValue(BoundaryKey(inputBoundary.Instance, inputBoundary.Field), out var upstreams))
                {
                    foreach (var upstream in upstreams)
                        connectorsToAdd.Add(InfPcAstBuilderUtility.CreateConnector(
                            connector.FromInstance.Value.AsString(),
                            connector.FromInstanceType.Value.AsString(),
                            connector.FromField.Value.AsString(),
                            upstream.Instance,
                            upstream.InstanceType,
                            upstream.Field));
                    connectorsToRemove.Add(connector);
                }
                // Skips the outgoing check, so a connector from the mapplet instance to itself is
                // handled only as incoming.
                continue;
            }

            // An outer connector out of the mapplet becomes a connector from the internal producer
            // of the matching output port to its target.
            if (mappletInstanceName.Equals(connector.FromInstance.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            {
                var fromField = connector.FromField.Value.AsString();
                if (outputBoundaries.TryGetValue(fromField, out var outputBoundary) &&
                    downstreamByBoundary.TryGetValue(BoundaryKey(outputBoundary.Instance, outputBoundary.Field), out var downstream))
                {
                    connectorsToAdd.Add(InfPcAstBuilderUtility.CreateConnector(
                        downstream.Instance,
                        downstream.InstanceType,
                        downstream.Field,
                        connector.ToInstance.Value.AsString(),
                        connector.ToInstanceType.Value.AsString(),
                        connector.ToField.Value.AsString()));
                    connectorsToRemove.Add(connector);
                }
            }
        }

        // Additions come before removals; both lists hold distinct connectors, so the order does
        // not change the result.
        var connectors = mapping.GetConnectors().ToBuilder();
        foreach (var connectorToAdd in connectorsToAdd)
            connectors.Add(connectorToAdd);

        foreach (var connectorToRemove in connectorsToRemove)
            connectors.Remove(connectorToRemove);

        // Only the first instance whose name matches case-insensitively is removed.
        var mappletInstance = mapping
            .GetInstances()
            .FirstOrDefault(i => i.GetName().Equals(mappletInstanceName, StringComparison.OrdinalIgnoreCase));

        if (mappletInstance is not null)
            instances.Remove(mappletInstance);

        // The input mapping is not modified; a copy with the merged lists is returned.
        return mapping.Copy(
            transformations: transformations.Build(),
            instances: instances.Build(),
            connectors: connectors.Build());
    }

    /// <summary>
    /// Maps INPUT/OUTPUT field name → (mapplet group, ref field or field name).
    /// </summary>
    private static Dictionary<string, BoundaryPort> BuildPortMap(
        InfPcTransformation interfaceTransformation,
        string portType)
    {
        // The keys are the interface field names; the value's Instance is the mapplet group, and
        // its Field is RefField when set, otherwise the port name. A repeated port name keeps the
        // last field read.
        var map = new Dictionary<string, BoundaryPort>(StringComparer.OrdinalIgnoreCase);

        foreach (var field in interfaceTransformation.TransformFields)
        {
            if (!portType.Equals(field.PortType.Value.AsString(), StringComparison.OrdinalIgnoreCase))
                continue;

            var port = field.Name.Value.AsString();
            if (string.IsNullOrEmpty(port))
                continue;

            var group = field.MappletGroup.Value?.Value.AsString();
            if (string.IsNullOrEmpty(group))
                continue;

            var refField = field.RefField.Value?.Value.AsString();
            var internalField = string.IsNullOrEmpty(refField) ? port : refField;

            map[port] = new BoundaryPort(group, internalField);
        }

        return map;
    }

    /// <summary>
    /// Upper-cases both parts so the key compares case-insensitively. The NUL separator keeps pairs
    /// such as ("AB","C") and ("A","BC") from giving the same key.
    /// </summary>
    private static string BoundaryKey(string instance, string field)
        => instance.ToUpperInvariant() + "\0" + field.ToUpperInvariant();

    private static bool IsBoundaryOrInterfaceType(string? type)
        => "Input Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Output Transformation".Equals(type, StringComparison.OrdinalIgnoreCase)
            || "Mapplet".Equals(type, StringComparison.OrdinalIgnoreCase);
}
