/*
 * Reads JAR coordinates from the first `dependencies { ... }` block of a Gradle build script.
 * Block comments and simple brace closures are stripped, then each remaining line becomes a
 * JarDependency. Results are lazily enumerated, so a line that JarDependency cannot parse throws
 * only when the results are consumed.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class GradleDependencyFinder : IGradleDependencyFinder
{
    /// <summary>
    /// Multiline: the block must start a line, and the capture ends at the first '}' that begins a
    /// line.
    /// </summary>
    private const string Pattern = @"^dependencies\s*{\s*((?:.*\n)+?)}";
    private const string BlockCommentPattern = @"\/\*(?:\*(?!\/)|[^*])*\*\/";
    /// <summary>
    /// Removes innermost `{...}` closures, but not `${...}` interpolations because of the
    /// lookbehind on '$'.
    /// </summary>
    private const string NestedClosurePattern = @"(?<!\$)\{[^{}]*\}";
    private const string SparkGroupId = "org.apache.spark";

    public bool SparkExclusiveDependencies { get; set; }

    public IEnumerable<JarDependency> GetDependenciesFromFile(string filePath)
    {
        if (File.Exists(filePath))
        {
            using var reader = new StreamReader(File.OpenRead(filePath));
            // The extension check alone misses ".gradle.kts", since GetExtension returns ".kts";
            // the EndsWith check covers it. Missing files and other extensions give an empty
            // result.
            if (Path.GetExtension(filePath) == ".gradle" || filePath.EndsWith(".gradle.kts"))
            {
                return GetDependencies(reader.ReadToEnd());
            };
        }
        return [];
    }

    public IEnumerable<JarDependency> GetDependencies(string gradleFile)
    {
        var regexOptions = RegexOptions.Multiline;
        var match = Regex.Match(gradleFile, Pattern, regexOptions);
        // When nothing matches, the group is "", which produces only empty lines that are filtered
        // out, so no dependencies are returned.
        var dependencies = ParseDependencies(match.Groups[1].Value.Trim());
        if (!SparkExclusiveDependencies)
        {
            return dependencies;
        }
        return dependencies.Where(x => x.GroupId == SparkGroupId);
    }

    private IEnumerable<JarDependency> ParseDependencies(string dependencies)
    {
        return Regex.Replace(Regex.Replace(dependencies, BlockCommentPattern, string.Empty), NestedClosurePattern, string.Empty)
            .Split('\n')
            .Select(x => x.Trim())
            .Where(x => !string.IsNullOrEmpty(x) && !x.StartsWith("//") && !x.StartsWith("test"))
            .Select(JarDependency.Create);
    }
}
