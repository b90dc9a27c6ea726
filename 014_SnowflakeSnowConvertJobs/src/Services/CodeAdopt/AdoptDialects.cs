/*
 * Dialect names for adoption. The default source is the teradata string and the default target is
 * the snowflake string.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

public static class AdoptDialects
{
    public const string Teradata = "teradata";
    public const string Snowflake = "snowflake";
    public const string DefaultSource = "teradata";
    public const string DefaultTarget = "snowflake";
}
