/*
 * The two issue severity strings: blocking and advisory.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal static class Severities
{
    internal const string Blocking = "blocking";
    internal const string Advisory = "advisory";
}
