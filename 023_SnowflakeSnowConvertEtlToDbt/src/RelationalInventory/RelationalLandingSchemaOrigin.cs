/*
 * Has a single member, so EtlColumns is also the enum's default value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalLandingSchemaOrigin
{
    EtlColumns
}
