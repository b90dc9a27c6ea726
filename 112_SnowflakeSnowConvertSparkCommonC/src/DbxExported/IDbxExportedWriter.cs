namespace Snowflake.SnowConvert.SparkCommon.Contracts.DbxExported;
/// <summary>
/// Defines the expected methods for converting a DBX exported file.
/// </summary>
public interface IDbxExportedWriter
{
    /// <summary>
    /// Returns the converted text of an exported source without writing it.
    /// </summary>
    public string Convert(string source);

    /// <summary>
    /// Persists content already produced, for example by Convert, to filePath.
    /// </summary>
    public void Write(string filePath, string content);
}
