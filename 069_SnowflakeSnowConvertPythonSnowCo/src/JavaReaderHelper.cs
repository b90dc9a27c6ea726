/*
 * Collects the target of each Java import statement in a file, paired with its one-based line
 * number. Lines come through an injected file system abstraction. An exception thrown by the read
 * call is logged, and the method then returns no imports.
 */
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool;

public class JavaReaderHelper
{
    private const string ImportPattern = @"import\s+(.+)\s*;";
    private static Regex RegexImport;

    private readonly IFileSystem fileSystem;
    private readonly ILogger logger;

    public JavaReaderHelper(IFileSystem fileSystem, ILogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;

        // The compiled regex is shared by all instances and built by the first constructor, and
        // its 100 ms timeout bounds each match.
        if (RegexImport == null)
            RegexImport = new Regex(ImportPattern, RegexOptions.Compiled, TimeSpan.FromMilliseconds(100));
    }

    public IEnumerable<(int LineNumber, string Import)> GetImports(string filePath)
    {
        IEnumerable<string> lines = ReadFileLines(filePath);
        List<(int, string)> imports = new();

        int lineCounter = 0;
        foreach (string l in lines)
        {
            // The counter is incremented before matching, so the first line is numbered 1.
            lineCounter++;

            MatchCollection mc = RegexImport.Matches(l);
            // Only the first match on a line is used, and group 1 holds the text between "import"
            // and the semicolon. For example, "import java.util.List;" gives "java.util.List".
            bool success = mc.Any() && mc[0].Groups.Count > 1;

            if (!success)
                continue;

            string import = mc[0].Groups[1].Value;

            if (string.IsNullOrEmpty(import))
                continue;

            // The greedy group also captures any whitespace before the semicolon, which Trim
            // removes.
            imports.Add((lineCounter, import.Trim()));
        }
        return imports;
    }

    private IEnumerable<string> ReadFileLines(string filePath)
    {
        try
        {
            return fileSystem.File.ReadLines(filePath);
        }
        catch (Exception ex)
        {
            logger?.LogError("Error reading file: {FilePath}. Error message: {Message}. Stack trace: {StackTrace}", 
                filePath, ex.Message, ex.StackTrace);
            return Array.Empty<string>();
        }
    }
}
