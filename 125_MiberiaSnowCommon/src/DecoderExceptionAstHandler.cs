/*
 * Handles files that could not be decoded. It reads the file as UTF-8 lines and records the line
 * count, character count, byte size and relative path in an UntraceableAst. It then writes a copy
 * into the output tree, with the issue comments placed above the commented-out text, and finally
 * hands the record to the untraceable-AST calculator. The constructor fails fast when the
 * configuration is absent and stores the other dependencies as given.
 */
using System.ComponentModel.Composition;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

[Export(typeof(IUntraceableAstHandler))]
public class DecoderExceptionAstHandler : IUntraceableAstHandler
{
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IEwiFormatter ewiFormatter;
    private readonly IUntraceableAstCalculator untraceableAstCalculator;
    private readonly IScopeValidationSummary scopeValidationSummary;
    private readonly System.IO.Abstractions.IFileSystem fileSystem;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public DecoderExceptionAstHandler(IAssessmentConfigurationProvider configurationProvider, IEwiFormatter ewiFormatter, IUntraceableAstCalculator untraceableAstCalculator, IScopeValidationSummary scopeValidationSummary, System.IO.Abstractions.IFileSystem fileSystem, IMigrationDataService migrationDataService)
    {
        // Throws when either the provider or its Configuration is null, because the
        // null-conditional access passes null in both cases.
        ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);
        this.configurationProvider = configurationProvider;
        this.ewiFormatter = ewiFormatter;
        this.untraceableAstCalculator = untraceableAstCalculator;
        this.scopeValidationSummary = scopeValidationSummary;
        this.fileSystem = fileSystem;
        this.migrationDataService = migrationDataService;
    }

    private IFileDefinition FileDefinition => configurationProvider.Configuration.FileDefinition;

    private static readonly Encoding Encoding = Encoding.UTF8;
    // BOM MARK is excluded by File.ReadAllLines

    private static readonly string EncodingReason = "Encoding (Unable to parse)";

    public void Add(string fileName, List<IssueName> associatedIssues)
    {
        var lines = fileSystem.File.ReadAllLines(fileName, Encoding);

        // Characters counts the text after the lines are rejoined with Environment.NewLine, so it
        // can differ from FileSize, which is the byte length on disk.
        var allText = string.Join(Environment.NewLine, lines);
        var n_lines = lines.Length;
        var n_chars = allText.Length;
        // The recorded path is relative to the migration input folder, for example sub/b.sql for a
        // file under InputPath/sub.
        var relativePath = Path.GetRelativePath(migrationDataService.InputPath, fileName);

        var fileInfo = fileSystem.FileInfo.New(fileName);

        var unstraceableDecoded = new UntraceableAst(n_lines, n_chars, allText, fileName, associatedIssues, relativePath, fileInfo.Length, EncodingReason);

        // The commented copy is written before the record is registered, so an exception while
        // writing leaves the calculator without this file.
        WriteUntraceableAst(unstraceableDecoded);

        untraceableAstCalculator.Add(unstraceableDecoded);
    }

    public void Serialize()
    {

    }

    private void WriteUntraceableAst(IUntraceableAst uAst)
    {
        var output = new StringBuilder();
        var filename = fileSystem.Path.GetFileName(uAst.FileName);
        // Output mirrors the input folder layout: for InputPath /in and file /in/a/b.sql the
        // relative folder is a, and the copy is written to OutputPath/a/b.sql. A file with no
        // parent directory falls back to its path root.
        var parentFolder = fileSystem.Directory.GetParent(uAst.FileName)?.FullName ?? fileSystem.Path.GetPathRoot(uAst.FileName);
        var relativePath = fileSystem.Path.GetRelativePath(migrationDataService.InputPath, parentFolder);


        var newOutputFolder = fileSystem.Path.Combine(migrationDataService.OutputPath, relativePath);
        var newPath = fileSystem.Path.Combine(newOutputFolder, filename);

        AddEwis(uAst, output);

        AddCommentedOutContent(uAst, output);

        WriteOutput(newOutputFolder, newPath, output);
    }

    private static void AddCommentedOutContent(IUntraceableAst uAst, StringBuilder content)
    {
        // With Multiline, ^.+ matches each non-empty line and prefixes it with "-- ", so "SELECT
        // 1\n\nX" becomes "-- SELECT 1\n\n-- X" and blank lines stay bare.
        var textContent = Regex.Replace(uAst.TextContent, "^.+", "-- $0", RegexOptions.Multiline);
        content.AppendLine(textContent);
    }

    private void AddEwis(IUntraceableAst ast, StringBuilder content)
    {
        // Emits one block comment per associated issue, in list order, ahead of the commented-out
        // text.
        foreach (var issue in ast.AssociatedIssues)
        {
            content.AppendLine(this.GetEwi(issue));
        }
    }

    private string? GetEwi(IssueName issueName, params object[] args)
    {
        // AddEwis passes no arguments, so the formatter receives an empty array, and the result is
        // wrapped as a SQL block comment.
        return "/*" + ewiFormatter.CreateEwiComment(issueName, args) + "*/";
    }

    private void WriteOutput(string finalOutputFolder, string finalPath, StringBuilder content)
    {
        if (!fileSystem.Directory.Exists(finalOutputFolder))
        {
            fileSystem.Directory.CreateDirectory(finalOutputFolder);
        }

        // WriteAllText replaces any file already at the target path.
        fileSystem.File.WriteAllText(finalPath, content.ToString());
    }
}
