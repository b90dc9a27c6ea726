// Written for this build from its callers (SsisConnectionManagerService, SsisFullReplaceAnalyzer,
// DtsxSsisScEtlToDbtRunner); the first commit does not hold it.
namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// The keys connection managers are registered and looked up under: "{scope}:{id}", as the service's
/// container-prefixed lookup reads them, with the package file in front for package-scoped ones.
/// </summary>
public static class SsisConnectionManagerKeys
{
    public static string PackageScoped(string packagePath, string containerId, string connectionManagerId)
        => $"{packagePath}:{containerId}:{connectionManagerId}";

    public static string ExecutableScoped(string executableId, string? connectionManagerId)
        => $"{executableId}:{connectionManagerId}";
}
