/*
 * Implements IZipFileWrapper by calling ZipFile.CreateFromDirectory, which archives the folder's
 * contents and fails if the destination already exists.
 */
using System.IO.Compression;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;
public class ZipFileWrapper : IZipFileWrapper
{
    public void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName)
    {
        ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName);
    }
}
