/*
 * Maps a source type to Snowflake; precision and scale are ref parameters.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Transformations;

public interface ITypeMapper
{
    string MapToSnowflakeType(string sourceType, ref int precision, ref int scale);
}
