/*
 * Names the source ETL technology of an object; Ssis is the default value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public enum RelationalObjectTechnology
{
    Ssis,
    InformaticaPowerCenter
}
