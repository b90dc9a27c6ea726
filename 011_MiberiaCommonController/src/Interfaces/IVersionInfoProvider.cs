/*
 * Declares one source of application version information, returned as an AppVersionInfo.
 */
using Miberia.Common.Controller.Model;

namespace Miberia.Common.Controller.Interfaces;

public interface IVersionInfoProvider
{
    AppVersionInfo GetVersionInfo();
}
