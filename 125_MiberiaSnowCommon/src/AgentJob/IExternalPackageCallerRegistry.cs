/*
 * Receives package names one at a time, with no member to read them back.
 */
namespace Miberia.Snow.Common.AgentJob;

public interface IExternalPackageCallerRegistry
{
    void RegisterExternalPackageCaller(string packageName);
}
