/*
 * Distinguishes dbt pre-hooks from post-hooks.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public enum DbtHookType
{
    PreHook,
    PostHook
}
