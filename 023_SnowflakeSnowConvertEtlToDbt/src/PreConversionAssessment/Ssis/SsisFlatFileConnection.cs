/*
 * Turns a flat file connection reference into a record holding the raw ID, a name, whether the
 * reference is project-level, and the connection manager found, which may be null.
 * Resolve(component) reads the first connection of a component and passes its ID to
 * Resolve(string), which chooses between the package's own managers and the project service. When
 * no manager or object name turns up, the name is read from the ID's last bracketed segment, and
 * with no name at all the result is null.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

public sealed record SsisFlatFileConnection(
    string RawConnectionManagerId,
    string Name,
    bool IsProjectLevel,
    DtsxExecutableConnectionManager ConnectionManager);

public sealed class SsisFlatFileConnectionResolver
{
    private readonly DtsxExecutable package;
    private readonly string packagePath;
    private readonly ISsisConnectionManagerService connectionManagerService;

    public SsisFlatFileConnectionResolver(
        DtsxExecutable package,
        string packagePath,
        ISsisConnectionManagerService connectionManagerService)
    {
        this.package = package;
        this.packagePath = packagePath;
        this.connectionManagerService = connectionManagerService;
    }

    public SsisFlatFileConnection Resolve(DtsxComponent component)
    {
        var connection = component.Connections.FirstOrDefault();
        var rawConnectionManagerId = connection?.ConnectionManagerID.Value?.Value.AsString();
        return string.IsNullOrWhiteSpace(rawConnectionManagerId) ? null : Resolve(rawConnectionManagerId);
    }

    public SsisFlatFileConnection Resolve(string rawId)
    {
        if (string.IsNullOrWhiteSpace(rawId))
        {
            return null;
        }

        var isProjectLevel = SsisFlatFileConnectionManagerReader.IsProjectLevelReference(rawId);
        // Project-level references go straight to the project service, while package references
        // try the package first and fall back to the project when nothing there matches.
        var connectionManager = isProjectLevel ? FromProject(rawId) : FromPackage(rawId) ?? FromProject(rawId);
        var name = connectionManager?.ObjectName.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(name))
        {
            name = NameFromRefId(rawId);
        }

        // The record is still built when only the name could be found, so its ConnectionManager
        // can be null.
        return string.IsNullOrWhiteSpace(name) ? null : new(rawId, name, isProjectLevel, connectionManager);
    }

    private DtsxExecutableConnectionManager FromPackage(string rawId)
    {
        if (package == null)
        {
            return null;
        }

        // Only the text before the first colon is compared against DTSID, with braces removed on
        // both sides, so a raw ID "{A1}:x" matches DTSID "A1"; RefId is compared against the whole
        // raw ID.
        var dtsId = StripBraces(rawId.Split(':')[0]);
        // The search by object name runs only when no manager matched by RefId or DTSID.
        return package.ConnectionManagers.FirstOrDefault(manager =>
                   string.Equals(manager.RefId.Value?.AsString(), rawId, StringComparison.OrdinalIgnoreCase)
                   || string.Equals(
                       StripBraces(manager.DTSID.Value?.AsString()),
                       dtsId,
                       StringComparison.OrdinalIgnoreCase))
               ?? package.ConnectionManagers.FirstOrDefault(manager =>
                   string.Equals(
                       manager.ObjectName.Value?.Value.AsString(),
                       rawId,
                       StringComparison.OrdinalIgnoreCase));
    }

    private DtsxExecutableConnectionManager FromProject(string rawId)
    {
        if (connectionManagerService == null)
        {
            return null;
        }

        // The text before the first colon is tried as a name first, and then the bracketed name
        // from the ID.
        var byName = connectionManagerService.GetConnectionManager(rawId.Split(':')[0], packagePath);
        if (byName != null)
        {
            return byName;
        }

        var name = NameFromRefId(rawId);
        return string.IsNullOrEmpty(name) ? null : connectionManagerService.GetConnectionManager(name, packagePath);
    }

    private static string NameFromRefId(string rawId)
    {
        var start = rawId.LastIndexOf('[');
        var end = rawId.LastIndexOf(']');
        // "Pkg.ConnectionManagers[Src]" gives "Src", while "[]" or a ']' that comes before the
        // last '[' gives null.
        return start < 0 || end <= start + 1 ? null : rawId[(start + 1)..end];
    }

    /// <summary>
    /// A null ID becomes empty, and braces are trimmed only at the two ends.
    /// </summary>
    private static string StripBraces(string dtsId) => (dtsId ?? string.Empty).Trim('{', '}');
}
