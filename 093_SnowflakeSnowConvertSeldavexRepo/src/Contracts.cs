/*
 * Holds one shared name, equal to the replacer key the orchestrator requests.
 */
namespace Snowflake.SnowConvert.SeldavexRepointing;

public static class Contracts
{
    public const string SeldavexRepointContract = "SeldavexRepointing";
}
