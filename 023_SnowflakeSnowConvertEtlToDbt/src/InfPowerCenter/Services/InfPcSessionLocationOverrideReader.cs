/*
 * Reads location attributes for a list of instance names, either from a session's per-instance
 * transformation attributes or from a mapping's table attributes. Session reads accept both the
 * recorded and the AST session shape. It also works out which instance names a location should be
 * looked up under. Each reader returns the first non-empty value it finds, or null when there is
 * none, so callers can chain fallbacks.
 */
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

[Export(typeof(IInfPcSessionLocationOverrideReader))]
public sealed class InfPcSessionLocationOverrideReader : IInfPcSessionLocationOverrideReader
{
    public string? ReadSessionAttribute(InfPcRecordedSession session, IReadOnlyList<string> instanceNames, string attributeName)
    {
        // Priority follows the order of the session's instances, not the order of instanceNames,
        // and the first matching instance with a non-empty value wins.
        foreach (var sessionInstance in session.TransformationInstances)
        {
            if (!instanceNames.Any(name => string.Equals(name, sessionInstance.SInstanceName?.Trim(), System.StringComparison.OrdinalIgnoreCase)))
            {
                continue;
            }

            var value = InfPcMappingSessionOverrideService.GetAttribute(sessionInstance.Attributes, attributeName);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return null;
    }

    public string? ReadSessionAttribute(InfPcSession session, IReadOnlyList<string> instanceNames, string attributeName)
    {
        foreach (var sessionInstance in session.SessTransformationInsts)
        {
            // Instances whose name cannot be read are skipped rather than compared.
            var instanceName = sessionInstance.SInstanceName?.Value?.AsString()?.Trim();
            if (instanceName is null || !instanceNames.Any(name => string.Equals(name, instanceName, System.StringComparison.OrdinalIgnoreCase)))
            {
                continue;
            }

            var value = InfPcMappingSessionOverrideService.GetAttribute(sessionInstance.Attributes, attributeName);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return null;
    }

    public string? ReadMappingAttribute(InfPcMappingRecord mapping, IReadOnlyList<string> instanceNames, string attributeName)
    {
        // Here instanceNames is walked in order, so an earlier name takes precedence over a later
        // one even when both carry the attribute.
        foreach (var name in instanceNames)
        {
            var instance = mapping.Instances.FirstOrDefault(candidate =>
                string.Equals(candidate.InstanceName, name, System.StringComparison.OrdinalIgnoreCase));
            if (instance is null)
            {
                continue;
            }

            var value = InfPcMappingSessionOverrideService.GetTableAttribute(instance.TableAttributes, attributeName);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return null;
    }

    public IReadOnlyList<string> ResolveSessionInstanceNames(InfPcMappingRecord mapping, InstanceLocationOverride instance)
    {
        // Every kind except Source is looked up under its own name.
        if (instance.Kind != InstanceLocationKind.Source)
        {
            return new[] { instance.InstanceName };
        }

        var record = mapping.Instances.FirstOrDefault(candidate =>
            string.Equals(candidate.InstanceName, instance.InstanceName, System.StringComparison.OrdinalIgnoreCase));
        var associated = record?.AssociatedSourceInstanceNames.Where(name => !string.IsNullOrEmpty(name)).ToList();
        // A Source instance whose mapping record lists associated source instances, e.g. SQ_ORDERS
        // with ORDERS_SRC, is read under ORDERS_SRC. An unknown instance, or a list with no
        // non-empty names, falls back to the instance's own name.
        return associated is { Count: > 0 } ? associated : new[] { instance.InstanceName };
    }
}
