using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Post-processes converted files to uncomment Python function bodies that the conversion
/// wrapped in a block comment labelled <c># uncomment python code</c>.
/// </summary>
[Export("RedShift", typeof(IPostProcessTask))]
public class PgPythonUncommentPostProcessTask : IPostProcessTask
{
    private readonly ILogger? logger;

    [ImportingConstructor]
    public PgPythonUncommentPostProcessTask(ILogger? logger)
    {
        this.logger = logger;
    }

    public ILogger? Logger => logger;

    public string TaskName => "PostgreSQL Python Function Uncomment Post-Process Task";

    public int Order => 0;

    public void Execute(IEnumerable<string> filePaths)
    {
        foreach (var filePath in filePaths)
        {
            ProcessFile(filePath);
        }
    }

    /// <summary>
    /// Matches a <c>/* # uncomment python code</c> block and captures the code inside it for
    /// unwrapping. Compiled once for performance.
    /// </summary>
    private static readonly Regex UncommentPattern = new(
        @"/\*\s*# uncomment python code\s*\n([\s\S]*?)\s*\*/",
        RegexOptions.Compiled);

    private void ProcessFile(string filePath)
    {
        try
        {
            var content = File.ReadAllText(filePath);
            // This plain substring check skips the regex for files that cannot match.
            if (!content.Contains("# uncomment python code"))
                return;

            var result = UncommentPythonCode(content);
            if (content != result)
            {
                File.WriteAllText(filePath, result);
                logger?.LogInformation("Uncommented Python code in: {FilePath}", filePath);
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error post-processing file: {FilePath}", filePath);
        }
    }

    /// <summary>
    /// Replaces every sentinel block with the code it wraps.
    /// </summary>
    public static string UncommentPythonCode(string code)
    {
        return UncommentPattern.Replace(code, match => match.Groups[1].Value);
    }
}
