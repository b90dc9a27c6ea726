/*
 * Finds a session-level connection override for one mapping instance. The instance kind picks the
 * extension type to look for, and extensions are matched by trimmed type and trimmed instance
 * name, ignoring case. The first match with a non-empty connection variable becomes the override;
 * otherwise SessionConnectionOverride.None is returned.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

[Export(typeof(IInfPcSessionConnectionOverrideResolver))]
public sealed class InfPcSessionConnectionOverrideResolver : IInfPcSessionConnectionOverrideResolver
{
    private const string ReaderType = "READER";
    private const string WriterType = "WRITER";
    private const string LookupExtensionType = "LOOKUPEXTENSION";

    public SessionConnectionOverride Resolve(InfPcRecordedSession session, string instanceName, InstanceLocationKind kind)
    {
        var extensionType = ExtensionTypeFor(kind);
        foreach (var extension in session.Extensions)
        {
            if (!string.Equals(extension.Type?.Trim(), extensionType, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (!string.Equals(extension.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // A matching extension without a connection variable does not end the search, so a
            // later entry for the same instance can still supply one.
            if (!string.IsNullOrEmpty(extension.ConnectionVariable))
            {
                // Both values are quoted, e.g. variable $DBConn on instance SRC gives '$DBConn' ON
                // 'SRC'.
                return new SessionConnectionOverride(true, $"'{extension.ConnectionVariable}' ON '{instanceName}'");
            }
        }

        return SessionConnectionOverride.None;
    }

    private static string ExtensionTypeFor(InstanceLocationKind kind)
    {
        return kind switch
        {
            InstanceLocationKind.Source => ReaderType,
            InstanceLocationKind.Target => WriterType,
            InstanceLocationKind.Lookup => LookupExtensionType,
            _ => string.Empty,
        };
    }
}
