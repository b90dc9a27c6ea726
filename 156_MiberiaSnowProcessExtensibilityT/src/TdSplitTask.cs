using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Splits Teradata SQL files into top-level objects.
/// </summary>
[Export("Teradata", typeof(IPreProcessTask))]
public class TdSplitTask : SqlSplitTask
{
    // Teradata's DDL has no CREATE SCHEMA object; it namespaces by database. Objects that
    // live at the root (no database context) are split under this unnamed-schema folder.
    private const string NoDatabaseFolder = "NA";

    // The Teradata DATABASE statement switches the current database for the objects that
    // follow it.
    private const string DatabaseKeyword = "DATABASE";
    private const string StatementTerminator = ";";

    /// <inheritdoc/>
    protected override bool SourceHasSchemas => false;

    // SQL files (.sql, .ddl, .dml) go through the splitter. Script files (BTEQ and the load
    // utilities) hold commands rather than SQL; CopyScriptFilesSeparated writes them to a
    // folder named for their utility.
    private readonly string[] sqlFileExtensions = new[] { ".sql", ".ddl", ".dml" };

    private readonly Dictionary<string, string> scriptExtensions = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".bteq", "BTEQ" },
        { ".btq", "BTEQ" },
        { ".fl", "FastLoad" },
        { ".fload", "FastLoad" },
        { ".ml", "MultiLoad" },
        { ".mld", "MultiLoad" },
        { ".mload", "MultiLoad" },
        { ".tp", "TPump" },
        { ".tpump", "TPump" },
        { ".tpt", "TPT" },
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="TdSplitTask"/> class.
    /// </summary>
    /// <param name="scriptFileClassifier">Classifies script-file paths the folder scan must not split.</param>
    [ImportingConstructor]
    public TdSplitTask(IScriptFileClassifier scriptFileClassifier)
        : base(scriptFileClassifier)
    {
    }

    /// <inheritdoc/>
    public override string TaskName => "Teradata Split TLO Task";

    /// <inheritdoc/>
    public override void Execute(string inputDirectory, string outputDirectory)
    {
        base.Execute(inputDirectory, outputDirectory);
        this.CopyScriptFilesSeparated(inputDirectory, outputDirectory);
    }

    /// <inheritdoc/>
    protected override IEnumerable<string> GetFiles(string folder)
    {
        // The extension test ignores case, so "X.SQL" and "x.Ddl" are both split.
        return Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
            .Where(file => this.sqlFileExtensions.Any(file.ToLower().EndsWith));
    }

    /// <inheritdoc/>
    protected override string TransformContent(SqlTopLevelObjectInformation obj)
    {
        string content = base.TransformContent(obj);

        // Database and schema objects, objects without a database, and statements that
        // already open with a DATABASE statement are written as they are.
        if (obj.ObjectType is "schema" or "database"
            || string.IsNullOrEmpty(obj.Schema)
            || obj.Schema == NoDatabaseFolder
            || HasLeadingDatabaseStatement(content))
        {
            return content;
        }

        // Prefix the object's database so it is created in the right database context.
        return $"{DatabaseKeyword} {obj.Schema}{StatementTerminator}{Environment.NewLine}{content}";
    }

    private static bool HasLeadingDatabaseStatement(string content)
    {
        // Comments and stray ";" tokens are skipped, so only the first real token decides. A
        // quoted string or identifier that holds "DATABASE" never matches, because its token keeps
        // its quotes.
        foreach (Match token in SqlTokenPattern.Matches(content))
        {
            if (token.Groups["comment"].Success || token.Value == StatementTerminator)
            {
                continue;
            }

            return string.Equals(token.Value, DatabaseKeyword, StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }

    /// <summary>
    /// Copies the Teradata script files (BTEQ and the load-family utilities) into the output
    /// directory, each into a folder named for its utility.
    /// </summary>
    /// <param name="inputDirectory">The input directory.</param>
    /// <param name="outputDirectory">The output directory.</param>
    private void CopyScriptFilesSeparated(string inputDirectory, string outputDirectory)
    {
        // This scans the whole input tree a second time, separately from the SQL file scan in the
        // base class.
        var files = Directory.GetFiles(inputDirectory, "*.*", SearchOption.AllDirectories);
        foreach (var file in files)
        {
            var extension = new FileInfo(file).Extension;
            // A file whose extension is not listed, or that has none, is not copied.
            if (this.scriptExtensions.TryGetValue(extension, out var scriptFolder))
            {
                this.CopyScriptFile(inputDirectory, outputDirectory, scriptFolder, file);
            }
        }
    }

    /// <summary>
    /// Copies a single script file into the output directory, preserving its relative folder
    /// structure under a separate script folder.
    /// </summary>
    /// <param name="inputDirectory">The input directory.</param>
    /// <param name="outputDirectory">The output directory.</param>
    /// <param name="scriptFolder">The name of the folder the file is placed in.</param>
    /// <param name="file">The full path of the file to copy.</param>
    private void CopyScriptFile(string inputDirectory, string outputDirectory, string scriptFolder, string file)
    {
        string relativePathToOriginal = Path.GetRelativePath(inputDirectory, file);
        // For example, "sub/a.btq" goes to "out/BTEQ/sub/a.btq", and an existing copy is
        // overwritten.
        string finalPath = Path.Combine(outputDirectory, scriptFolder, relativePathToOriginal);

        string? finalDirPath = Path.GetDirectoryName(finalPath);
        if (!string.IsNullOrEmpty(finalDirPath))
        {
            Directory.CreateDirectory(finalDirPath);
            File.Copy(file, finalPath, true);
        }
    }

    // Tokenizes SQL into comments, quoted strings, ";" terminators, words and symbols.
    [SuppressMessage("Style", "MA0009:Add regex evaluation timeout", Justification = "input is bounded SQL text")]
    private static readonly Regex SqlTokenPattern = new(
        @"(?<comment>/\*.*?\*/|--[^\r\n]*)|'(?:[^']|'')*'|""(?:[^""]|"""")*""|;|\w+|\S",
        RegexOptions.Singleline | RegexOptions.Compiled);
}
