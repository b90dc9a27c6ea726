/*
 * Value types an ETL connection field may declare: string, integer or boolean.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

public enum EtlConnectionFieldType
{
    String,
    Integer,
    Boolean,
}
