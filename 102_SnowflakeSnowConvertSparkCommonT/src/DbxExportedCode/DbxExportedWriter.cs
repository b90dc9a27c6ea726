/*
 * Turns a JSON notebook back into Databricks-exported source text. Convert reads the notebook's
 * language, sets the comment token and the derived header and separator lines, then emits the
 * header followed by each cell. A cell becomes a %sql magic block, another magic block or plain
 * code, followed by a separator line and a blank line. These fields are overwritten on every
 * Convert call. GenerateTargetFilePath maps a notebook path in the working folder to its output
 * source path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.DbxExported;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;

public class DbxExportedWriter : IDbxExportedWriter
{
    #region Properties

    /// <summary>
    /// Matches a leading "%" plus word characters, for example "%md" in "%md\n# Title".
    /// </summary>
    private const string MagicPattern = "^(%(\\w)*)";

    private const string CommandsKey = "commands";
    private const string CommandKey = "command";
    private const string LanguageKey = "language";

    private const string CodeLineFormat = "{0} MAGIC {1}";
    private const string CommandLineFormat = "{0} COMMAND ----------";
    private const string DatabricksNotebookSourceLineFormat = "{0} Databricks notebook source";

    private const char EndLineCharacter = '\n';
    private const string PercentageToken = "%";
    private const string SqlMagicToken = "%sql";

    private Microsoft.Extensions.Logging.ILogger logger;
    /// <summary>
    /// Lookup ignores case, so "Python" and "python" both give "#".
    /// </summary>
    readonly IDictionary<string, string> CommentTokenByLanguage = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
    {
        {"scala", "//"},
        {"sql", "--"},
        {"python", "#"},
    };

    string commentToken;
    string commandLine;
    string databricksNotebookSourceLine;
    Regex magicRegex;

    #endregion

    #region Constructor

    public DbxExportedWriter(ILogger logger)
    {
        this.logger = logger;
        // "#" is the default until Convert sees a known language.
        commentToken = "#";
        databricksNotebookSourceLine = string.Format(DatabricksNotebookSourceLineFormat, commentToken);
        commandLine = string.Format(CommandLineFormat, commentToken);
        magicRegex = new(MagicPattern);
    }

    #endregion

    #region Methods

    public void Write(string filePath, string content)
    {
        FilesHelper.CreateFile(filePath, content);
    }

    public string Convert(string source)
    {
        // System.Text.Json's GetProperty throws KeyNotFoundException when "language" or "commands"
        // is missing. Such errors are not caught here.
        var jsonElement = JsonSerializer.Deserialize<JsonElement>(source);
        var language = jsonElement.GetProperty(LanguageKey).ToString();
        commentToken = GetCommentToken(language);
        commandLine = string.Format(CommandLineFormat, commentToken);
        databricksNotebookSourceLine = string.Format(DatabricksNotebookSourceLineFormat, commentToken);
        JsonElement.ArrayEnumerator commands = jsonElement.GetProperty(CommandsKey).EnumerateArray();
        return ProcessCommands(commands);
    }

    public string GenerateTargetFilePath(string sourcePath, string workingDirectoryName, string outputPath, string inputPath, IFileSystem fileSystem)
    {
        var workingDirectoryPath = fileSystem.Path.Combine(inputPath, workingDirectoryName);
        // Example: inputPath /in, working folder W, outputPath /out and source /in/W/a/b.python
        // give /out/a/b.py.
        var targetFilePath = sourcePath.Replace(workingDirectoryPath, outputPath).Replace(".python", ".py");
        // SQL notebooks were written with .dbxsql, so their output goes back to .sql.
        if (Path.GetExtension(targetFilePath).Equals(".dbxsql", StringComparison.OrdinalIgnoreCase))
        {
            targetFilePath = Path.ChangeExtension(targetFilePath, ".sql");
        }
        return targetFilePath;
    }

    private string ProcessCommands(JsonElement.ArrayEnumerator commands)
    {
        StringBuilder fileContentBuilder = new StringBuilder();
        fileContentBuilder.AppendLine(databricksNotebookSourceLine);
        string statement = string.Empty;
        foreach (var command in commands)
        {
            try
            {
                string cellCodeContentAppendline = null;

                var cellCodeContent = command.GetProperty(CommandKey);
                statement = cellCodeContent.ToString();
                // %sql is tested first because it also starts with "%" and would otherwise take
                // the generic magic branch.
                bool hasMagicSql = statement.StartsWith(SqlMagicToken);
                bool hasMagic = statement.StartsWith(PercentageToken);

                if (hasMagicSql)
                {
                    cellCodeContentAppendline = ProcessMagicSqlCell(statement);
                    fileContentBuilder.AppendLine(cellCodeContentAppendline);
                }
                else if (hasMagic)
                {
                    cellCodeContentAppendline = ProcessMagicCell(statement);
                    fileContentBuilder.AppendLine(cellCodeContentAppendline);
                }
                else
                {
                    cellCodeContentAppendline = ProcessCodeCell(statement);
                    fileContentBuilder.AppendLine(cellCodeContentAppendline);
                }

                // Every successfully written cell is closed by a separator line and a blank line.
                fileContentBuilder.AppendLine(commandLine);
                fileContentBuilder.AppendLine();
            }
            catch (Exception e)
            {
                // A failing cell is logged and replaced by a blank line with no separator; later
                // cells still run.
                string errorMessage = $"Statement: {statement} - Error: {e.Message}";
                logger.LogError(errorMessage);
                statement = string.Empty;
                fileContentBuilder.AppendLine();
            }
        }
        return fileContentBuilder.ToString();
    }

    /// <summary>
    /// Example with the Python token: "%sql\nSELECT 1" becomes "# MAGIC %sql" and "# MAGIC SELECT
    /// 1". TrimStart removes the line break after the token.
    /// </summary>
    private string ProcessMagicSqlCell(string cellCodeContent)
    {
        StringBuilder magicCodeContentBuilder = new StringBuilder();
        // Takes the text after the leading "%sql"; later mentions of "%sql" are kept.
        var sqlStatement = cellCodeContent.Substring(SqlMagicToken.Length).TrimStart();
        var magicSqlContent = string.Format(CodeLineFormat, commentToken, SqlMagicToken);
        magicCodeContentBuilder.AppendLine(magicSqlContent);
        // Each SQL line goes on its own MAGIC line, so every line gets the comment prefix.
        foreach (var sqlLine in sqlStatement.Split(EndLineCharacter))
        {
            var sqlContent = string.Format(CodeLineFormat, commentToken, sqlLine);
            magicCodeContentBuilder.AppendLine(sqlContent);
        }

        return magicCodeContentBuilder.ToString();
    }


    /// <summary>
    /// Example: "%md\n# Title" gives the token "%md" and the body "# Title", written as "# MAGIC
    /// %md" and "# MAGIC # Title". The body is the text after the last occurrence of the token.
    /// </summary>
    private string ProcessMagicCell(string cellCodeContent)
    {
        StringBuilder magicCodeContentBuilder = new StringBuilder();
        var magicContent = magicRegex.Match(cellCodeContent).Value;
        // Each body line becomes its own MAGIC line, which keeps the cell readable as a
        // notebook on re-import.
        var magicUsageContent = cellCodeContent.Split(magicContent).Last().Trim().Split(EndLineCharacter);
        var magicFirstLine = string.Format(CodeLineFormat, commentToken, magicContent);
        magicCodeContentBuilder.AppendLine(magicFirstLine);
        foreach (var item in magicUsageContent)
        {
            var magicCommandLine = string.Format(CodeLineFormat, commentToken, item);
            magicCodeContentBuilder.AppendLine(magicCommandLine);
        }

        return magicCodeContentBuilder.ToString();
    }

    /// <summary>
    /// Plain code lines are written as they are, with no comment prefix, one AppendLine per line.
    /// </summary>
    private string ProcessCodeCell(string cellCodeContent)
    {
        StringBuilder codeContentBuilder = new StringBuilder();
        var codeExpressions = cellCodeContent.Split(EndLineCharacter).Length == 1 ?
            new string[] { cellCodeContent } :
            cellCodeContent.Split(EndLineCharacter);
        foreach (var codeExpression in codeExpressions)
        {
            codeContentBuilder.AppendLine(codeExpression);
        }

        return codeContentBuilder.ToString();
    }

    /// <summary>
    /// An unknown language keeps the current token: "#" on a fresh writer, or else the token from
    /// the previous Convert call.
    /// </summary>
    private string GetCommentToken(string language)
    {
        string token = commentToken;
        if (CommentTokenByLanguage.ContainsKey(language))
        {
            // return appropiate comment token per language  
            token = CommentTokenByLanguage[language];
        }

        return token;
    }

    #endregion
}
