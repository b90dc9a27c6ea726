/*
 * Holds the environment tags that configuration classes assign to their Environment property.
 */
namespace Snowflake.SnowConvert.Jobs.Controller.Configuration;

public static class EnvironmentNames {
    public const string Dev = "dev";
    public const string Test = "test";
    public const string Stage = "stage";
    public const string Prod = "prod";
}
