// Written for this build from its callers (FlatFileStageHelper, SsisIngestionSourceCollector); the first
// commit does not hold this class. Only the land-prefix members are here: the others its callers name
// (GetFormattedSsisIdentifier, SanitizeName, ...) are not written yet, and those callers stay out.
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SsisNameUtilities
{
    /// <summary>
    /// Landing-stage prefix of the files an SSIS connection manager reads, in the form
    /// <c>ssis/{package}/{connection manager?}/</c>; a project-level connection sits under its project
    /// scope instead of the package, and is told apart by its DTSID when it has one.
    /// </summary>
    public static string BuildLandPrefix(
        string? packageName,
        string? connectionManagerName,
        bool isProjectLevelConnection,
        string? connectionManagerDtsId,
        string? projectScope)
    {
        var owner = LandStageNaming.FoldSegment(isProjectLevelConnection ? projectScope : packageName);
        var connection = string.IsNullOrWhiteSpace(connectionManagerName)
            ? string.Empty
            : LandStageNaming.FoldIdentitySegment(connectionManagerName, connectionManagerDtsId) + "/";
        return $"{LandStageNaming.SsisScopeSegment}/{owner}/{connection}";
    }

    /// <summary>
    /// Landing-stage prefix of the files a Foreach Loop enumerates: the connection's prefix, then the
    /// loop's folder normalized as a land path (left out when it cannot be).
    /// </summary>
    public static string BuildForEachLandPrefix(
        string? packageName,
        string? connectionManagerName,
        bool isProjectLevelConnection,
        string? connectionManagerDtsId,
        string? projectScope,
        string? folder)
    {
        var prefix = BuildLandPrefix(packageName, connectionManagerName, isProjectLevelConnection, connectionManagerDtsId, projectScope);
        return LandStageNaming.TryNormalizeFilesystemFolder(folder, out var relativePath) && !string.IsNullOrWhiteSpace(relativePath)
            ? $"{prefix}{relativePath.Trim('/')}/"
            : prefix;
    }
}
