namespace Snowflake.DataMigrator.Core.DataTypeMappers;

/// <summary>
/// Maps a source type name to the CLR type its values are written as.
/// </summary>
public interface IDataTypeMapper
{
    Type MapType(string sourceType);
}
