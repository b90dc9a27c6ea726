using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Interface for extracting class information from JAR files
/// </summary>
public interface IJarExtractor
{
    /// <summary>
    /// Extracts all class symbols (content from .class and/or .sig files) from a JAR file and saves them to the local directory
    /// </summary>
    /// <param name="groupId">The Maven group ID</param>
    /// <param name="name">The artifact name</param>
    /// <param name="version">The artifact version</param>
    /// <param name="package">Optional package filter, can also be a class name</param>
    /// <param name="localDirectory">The local directory where the JAR exists and symbols will be saved</param>
    /// <returns>True if the symbols were successfully extracted, false otherwise</returns>
    bool ExtractAllClassSymbols(
        string groupId,
        string name,
        string version,
        string package,
        string localDirectory);

    /// <summary>
    /// Extracts the class definition of a class from a JAR file
    /// </summary>
    /// <param name="classPath">The path to the JAR file</param>
    /// <param name="fullyQualifiedClassName">The fully qualified class name (without the .class extension)</param>
    /// <returns>The class definition as a string, or null if not found</returns>
    string ExtractClassDefinition(string classPath, string fullyQualifiedClassName);

    /// <summary>
    /// Gets the list of classes from a JAR file
    /// </summary>
    /// <param name="jarFilePath">The path to the JAR file</param>
    /// <returns>A list of fully qualified class names</returns>
    IList<string> GetClassList(string jarFilePath);
}
