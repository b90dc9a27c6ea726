/*
 * Exposes one shared string constant, LogInfoUDP, for other code to reference.
 */
namespace Miberia.Snow;

public static class SnowConvertHelperNames
{
    public const string LogInfoUDP = "LOG_INFO_UDP";
}
