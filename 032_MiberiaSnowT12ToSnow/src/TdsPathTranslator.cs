using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts T12Data Info.Import paths from Bash variables to Snowflake stage syntax.
    /// </summary>
    /// <remarks>
    /// CRITICAL: All methods MUST use the SqlEmit singleton (SqlEmit.Instance) to create AST nodes.
    /// DO NOT use generic object initializers (new SqlName {...}) or raw VisitorFactory.
    /// This ensures AST nodes integrate correctly with Snowflake code generation.
    /// </remarks>
    public static class TdsPathTranslator
    {
        private static readonly SfEmit SfEmit = SfEmit.Instance;
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;
        private const string ImportStageName = "@sc_import_stage";
        private const string FilesKeyword = "FILES";
        private const string FileUriPrefix = "file://";

        #region Path Analysis Methods

        /// <summary>
        /// Only matches when the whole path is one braced variable such as "${DIR}". "${DIR}/a.txt"
        /// does not match.
        /// </summary>
        private static readonly Regex SingleBashVariablePattern = new Regex(@"^\$\{[A-Za-z_][A-Za-z0-9_]*\}$", RegexOptions.Compiled);
        private static readonly Regex WindowsPathPattern = new Regex(@"^[A-Za-z]:[\\/]", RegexOptions.Compiled);
        /// <summary>
        /// Matches a name after "&amp;", "&amp;{", "$" or "${" that contains "login" or "logon" in
        /// any case, for example "${MY_LOGON_FILE}" or "&amp;login".
        /// </summary>
        private static readonly Regex LoginRelatedVariablePattern = new Regex(@"(?:&\{?|\$\{?)[A-Za-z0-9_]*(?:login|logon)[A-Za-z0-9_]*", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches "login" or "logon" anywhere in the name, case-insensitively, with no need for a
        /// variable prefix.
        /// </summary>
        private static readonly Regex LogonFileNamePattern = new Regex(@"log[io]n", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// A simple name has no dot, slash or "$". "*" and "data_01" match, but "data.csv" and
        /// "${F}" do not. An empty string also matches.
        /// </summary>
        private static readonly Regex SimpleFileNamePattern = new Regex(@"^[#a-zA-Z0-9_*]*$", RegexOptions.Compiled);

        /// <summary>
        /// Translates a T12Data Info.Import path to Snowflake PUT components.
        /// Main entry point for TDS→Snowflake file path conversion.
        /// </summary>
        /// <param name="importPath">Original path from Info.Import statement</param>
        /// <returns>TdsPathInformation with all PUT components</returns>
        public static TdsPathInformation Translate(string importPath)
        {
            // Quotes are removed before any analysis, so the detection patterns below see the bare
            // path content.
            var trimmedPath = importPath.Trim();
            var isQuotedPath = IsQuotedPath(trimmedPath);

            // Remove quotes to process path content
            if (isQuotedPath)
            {
                trimmedPath = RemoveQuotes(trimmedPath);
            }

            // Capture metadata before variable conversion
            var containsBashVariables = ContainsBashVariables(trimmedPath);
            // Both flags are taken from the path before conversion, because conversion rewrites
            // "${...}" into CLI syntax and would hide it.
            var containsLocalVariables = ContainsLocalVariables(trimmedPath);
            var isBashVariable = SingleBashVariablePattern.IsMatch(trimmedPath);

            // Convert Bash variables to Snowflake syntax
            var convertedPath = ConvertBashToSnowflakeVariables(trimmedPath);
            // The file name comes from the unconverted path so the FILES literal and the
            // simple-name test see the original text. Only the stage path uses the converted name.
            var originalFileName = ExtractFileName(trimmedPath);
            var normalizedFileName = ConvertBashToSnowflakeVariables(originalFileName);
            var isSimpleFileName = SimpleFileNamePattern.IsMatch(originalFileName);

            // Build sub-nodes using helper methods
            var putPath = BuildPutPath(convertedPath, isQuotedPath);
            var mappedSqlName = BuildCopyIntoComponents(originalFileName, normalizedFileName, isQuotedPath, isSimpleFileName);

            
            return new TdsPathInformation(
                PutPathExpression: putPath,
                CopyFromStage: mappedSqlName.Item1,
                FilesClause: mappedSqlName.Item2,
                SnowflakeFileName: normalizedFileName,
                IsOnlyBashVariable: isBashVariable,
                ContainsLocalVariables: containsLocalVariables,
                ContainsBashVariables: containsBashVariables);
        }

        #endregion

        #region Variable Conversion Methods

        /// <summary>
        /// Converts Bash-style variables to Snowflake CLI syntax.
        /// </summary>
        /// <param name="path">Path with Bash variables</param>
        /// <returns>Path with Snowflake CLI syntax: $VAR or <% ctx.env.VAR %>%</returns>
        private static string ConvertBashToSnowflakeVariables(string path)
        {
            return TdsToSnowBashVariableReplacingUtils.ConvertBashToCliSyntax(path);
        }

        #endregion

        #region Stage Construction Methods

        /// <summary>
        /// Creates the appropriate stage reference and FILES clause for COPY INTO based on path characteristics.
        /// </summary>
        /// <param name="fileName">Original file name (may contain Bash variables)</param>
        /// <param name="snowflakeFileName">Normalized file name for Snowflake filesystem</param>
        /// <param name="isQuoted">Whether the original path was quoted</param>
        /// <param name="isSimpleFileName">Whether the filename is a simple asterisk or identifier (no directories)</param>
        /// <returns>Tuple containing (SqlTableOrQueryFactor stage, SfNameExprValue? filesClause)</returns>
        private static (SqlTableOrQueryFactor, SfNameExprValue?) BuildCopyIntoComponents(
            string fileName,
            string snowflakeFileName,
            bool isQuoted,
            bool isSimpleFileName)
        {
            // An empty file name, for example from a path ending in a separator, references the
            // whole stage with no FILES clause.
            if (string.IsNullOrEmpty(fileName))
            {
                return (CreateStageReference(), null);
            }

            // Use FILES clause for quoted paths with complex filenames (containing dots)
            if (isQuoted && !isSimpleFileName)
            {
                // The FILES entry uses the original, unconverted file name. For example, quoted
                // 'dir/data.csv' gives FILES = ('data.csv').
                var fileList = SqlEmit.LiteralExpr(fileName);
                var nameExpr = SqlEmit.SimpleName(FilesKeyword);

                return (CreateStageReference(), SfEmit.NameExprValue(nameExpr, true, SqlEmit.ParenthesizedExpr(new List<SqlExpr> { fileList })));
            }


            // Unquoted paths or simple names point at the file inside the stage. For example,
            // "data.csv" becomes @sc_import_stage/data.csv.
            var path = SqlEmit.TableOrQueryFactor(
                    SqlEmit.SimpleName(SqlEmit.Ident($"{ImportStageName}/{snowflakeFileName}"))
                );

            // Other paths reference the file on the stage directly and have no FILES clause
            return (path, null);
        }
        #endregion

        #region PUT Path Construction Methods

        /// <summary>
        /// Determines if a path string is enclosed in quotes.
        /// </summary>
        /// <param name="path">Path string to check</param>
        /// <returns>True if path is wrapped in matching quotes</returns>
        private static bool IsQuotedPath(string path)
        {
            return CommonUtils.StartsAndEndsWithSingleQuotes(path);
        }

        private static string RemoveQuotes(string path)
        {
            // Drops exactly one character from each end. This relies on the caller having
            // confirmed that both ends are single quotes.
            return path[1..^1];
        }
        /// <summary>
        /// Checks if path contains Bash variable syntax.
        /// </summary>
        /// <param name="path">Path string to check</param>
        /// <returns>True if path contains braced Bash variables (${ pattern)</returns>
        private static bool ContainsBashVariables(string path)
        {
            return path.Contains("${");
        }

        /// <summary>
        /// Determines if path contains local variables (T12Data to Snowflake session variable conversions).
        /// </summary>
        /// <param name="path">Path string to check</param>
        /// <returns>True if path contains local variables (&VAR pattern)</returns>
        private static bool ContainsLocalVariables(string path)
        {
            return path.Contains('&');
        }

        /// <summary>
        /// Determines if path refers to a login/logon-related variable or file.
        /// </summary>
        /// <param name="path">Path string to analyze</param>
        /// <returns>True if path involves login-related variables</returns>
        public static bool IsLoginRelatedPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            return LoginRelatedVariablePattern.IsMatch(path);
        }

        /// <summary>
        /// Determines if a file name follows login/logon naming conventions.
        /// </summary>
        /// <param name="fileName">File name to analyze</param>
        /// <returns>True if file name suggests login-related usage</returns>
        public static bool IsLogonFileName(string? fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return false;
            return LogonFileNamePattern.IsMatch(fileName);
        }

        /// <summary>
        /// Validates if path contains placeholder variables that cannot be resolved at compile time.
        /// </summary>
        /// <param name="path">Path string to validate</param>
        /// <returns>True if path contains unresolvable variables</returns>
        public static bool ContainsUnresolvableVariable(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            // A "$" or "<%" indicates a CLI variable that is only resolved at run time.
            return path.Contains('$') ||
                   path.Contains("<%");
        }

        #endregion

        #region Basic AST Construction Methods

        /// <summary>
        /// Creates a table or query factor for the import stage.
        /// </summary>
        /// <returns>SqlTableOrQueryFactor for the import stage</returns>
        private static SqlTableOrQueryFactor CreateStageReference()
        {
            return SqlEmit.TableOrQueryFactor(SqlEmit.SimpleName(SqlEmit.Ident(ImportStageName)));
        }
        #endregion

        #region PUT Statement Construction Methods

        /// <summary>
        /// Builds the file path component of a Snowflake PUT statement.
        /// </summary>
        /// <param name="path">Path with quotes removed and Bash variables converted</param>
        /// <param name="isQuoted">Whether the original path was quoted</param>
        /// <returns>Combined SfFile expression for Snowflake PUT statement file path component</returns>
        private static ISfFile BuildPutPath(string path, bool isQuoted)
        {
            // The drive-letter test runs on the converted path, so a path starting with a variable
            // is never treated as a Windows path.
            var isWindowsPath = WindowsPathPattern.IsMatch(path);

            if (isWindowsPath && isQuoted)
            {
                // Windows path in FileLiteral - convert backslashes to forward slashes for URL format
                return SfEmit.FileLiteral($"{FileUriPrefix}{path.Replace('\\', '/')}");
            }

            // Unquoted Windows paths keep their backslashes unchanged.
            if (isWindowsPath)
            {
                // Windows
                return SfEmit.File(path);
            }

            if (isQuoted)
            {
                return SfEmit.FileLiteral($"{FileUriPrefix}{LiteralEmitterUtils.RemoveMultipleQuotes(path)}");
            }

            // The file-URI node prints file://<path> as one token (SfEmit.File spaces its parts).
            return SfEmit.FileUri((SqlIdent)(FileUriPrefix + path));
        }
        #endregion

        #region Path Component Extraction Methods

        /// <summary>
        /// Extracts the file name from Bash path with automatic normalization.
        /// </summary>
        /// <param name="path">Path containing both directory and file information</param>
        /// <returns>File name portion of the path</returns>
        private static string ExtractFileName(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            // Backslashes are normalised first so either separator splits the path. For example,
            // "C:\in\a.txt" gives "a.txt", and "dir/" gives an empty string.
            var normalizedPath = path.Replace('\\', '/');
            var lastSeparatorIndex = normalizedPath.LastIndexOf('/');

            if (lastSeparatorIndex < 0)
            {
                return normalizedPath;
            }

            return normalizedPath[(lastSeparatorIndex + 1)..];
        }
        #endregion
    }
}
