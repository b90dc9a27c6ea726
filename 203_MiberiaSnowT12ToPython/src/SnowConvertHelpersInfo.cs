/*
 * Exposes the helpers version string as a compile-time constant.
 */
namespace Miberia.Snow.T12ToPython
{
    public static class SnowConvertHelpersInfo
    {
        public const string Version = "3.0.0";
    }
}
