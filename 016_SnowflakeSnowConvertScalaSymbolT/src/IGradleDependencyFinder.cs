using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Interface for finding dependencies in Gradle build files
/// </summary>
public interface IGradleDependencyFinder
{
    /// <summary>
    /// Gets the dependencies from a Gradle build file content
    /// </summary>
    /// <param name="gradleFile">The content of the Gradle build file</param>
    /// <returns>A list of JAR dependencies found in the build file</returns>
    IEnumerable<JarDependency> GetDependencies(string gradleFile);

    /// <summary>
    /// Gets the dependencies from a Gradle build file
    /// </summary>
    /// <param name="filePath">Path to the Gradle build file</param>
    /// <returns>A list of JAR dependencies found in the build file</returns>
    IEnumerable<JarDependency> GetDependenciesFromFile(string filePath);
}
