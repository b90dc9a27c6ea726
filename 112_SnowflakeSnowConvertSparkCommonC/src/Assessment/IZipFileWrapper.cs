namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Defines the methods that the zip file wrapper should implement.
/// </summary>
public interface IZipFileWrapper
{
    /// <summary>
    /// Compresses an entire directory and all its content to an archive.
    /// </summary>
    /// <param name="sourceDirectoryName">The full path of the directory to compress.</param>
    /// <param name="destinationArchiveFileName">The full path of the compressed file to create.</param>
    public void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName);
}
