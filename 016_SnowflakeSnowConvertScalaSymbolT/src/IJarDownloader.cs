namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Interface for downloading JAR artifacts
/// </summary>
public interface IJarDownloader
{
    /// <summary>
    /// Downloads a JAR file for the specified artifact
    /// </summary>
    /// <param name="groupId">The Maven group ID</param>
    /// <param name="name">The artifact name</param>
    /// <param name="version">The artifact version</param>
    /// <param name="localDirectory">The local directory where the JAR will be saved</param>
    /// <returns>True if the JAR was successfully downloaded, false otherwise</returns>
    bool DownloadArtifact(string groupId, string name, string version, string localDirectory);
}
