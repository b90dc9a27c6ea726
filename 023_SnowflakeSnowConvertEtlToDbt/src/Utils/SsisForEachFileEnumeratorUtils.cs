using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils 
{
    /// <summary>
    /// Utilities for converting SSIS File Enumerator configurations into SQL expressions.
    /// Used to migrate SSIS packages with file enumeration to dbt/Snowflake SQL patterns.
    /// </summary>
    public static class SsisForEachFileEnumeratorUtils 
    {
        /// <summary>
        /// The column name reference used when generating file enumeration SQL.
        /// This is the positional reference to the first column in the LIST results.
        /// </summary>
        private const string ColumnName = "$1";

        /// <summary>
        /// The field/column name used in Snowflake cursor row access.
        /// Maps to the values(FILE_VALUE) result from a table cursor iteration.
        /// </summary>
        public const string FileValueColumn = "FILE_VALUE";

        /// <summary>
        /// The virtual column name containing the actual Snowflake stage path.
        /// Used in non-recursive mode to expose the real stage location.
        /// </summary>
        public const string StageFilePathColumn = "STAGE_FILE_PATH";

        public const string LastQueryIdFunction = "LAST_QUERY_ID";
        public const string ResultScanFunction = "RESULT_SCAN";
        public const string TableFunction = "TABLE";
        private const string RegexpSubstrFunction = "REGEXP_SUBSTR";
        private const string RegexpReplaceFunction = "REGEXP_REPLACE";

        /// <summary>
        /// Placeholder used for stage path substitution in generated LIST commands.
        /// Will be replaced at runtime by the actual dbt variable or stage prefix.
        /// </summary>
        private const string StagePlaceholder = "@<STAGE_PLACEHOLDER>";

        // File path/name extraction patterns
        private const string FileNamePattern = @"[^/]+$";
        private const string FileExtensionPattern = @"\.[^.]*$";
        private const string ListedStageNamePattern = @"^[^/]+/";

        private const string NonRecursiveFilterBase = "%/%/%";
        private const string NonRecursiveFilterFormat = "%{0}/%/%";
        private const string BackslashSeparator = "\\";
        private const string ForwardSlashSeparator = "/";
        private const string DefaultWildcardPattern = ".*";
        private const string PathPatternFormat = ".*/{0}";

        // Wildcard to regex conversion

        /// <summary>
        /// Converts SSIS File Enumerator wildcard patterns to regex for Snowflake LIST PATTERN.
        /// * matches zero or more characters, ? matches exactly one character.
        /// Returns only the pattern body (no leading/trailing slashes) to avoid path prefix interference;
        /// callers prepend ".*/" when building a LIST PATTERN.
        /// </summary>
        public static string ConvertWildcardToRegex(string wildcardPattern)
        {
            return ConvertWildcardToRegex(wildcardPattern, WildcardRegexMode.List);
        }

        /// <summary>
        /// Builds a COPY pattern from a wildcard pattern. When subfolders are traversed,
        /// any number of leading folder segments is accepted before the file name.
        /// </summary>
        public static string BuildCopyPattern(string wildcardPattern, bool traverseSubfolders)
        {
            string pattern = ConvertWildcardToRegex(wildcardPattern, WildcardRegexMode.Copy);
            // The prefix accepts zero or more whole "segment/" parts, so files at the top level
            // still match. For example, "*.csv" with subfolders becomes "(?:[^/]+/)*[^/]*\.csv".
            return traverseSubfolders ? $"(?:[^/]+/)*{pattern}" : pattern;
        }

        // Wildcard → regex (Snowflake LIST PATTERN)

        private enum WildcardRegexMode
        {
            List,
            Copy,
        }

        /// <summary>
        /// Converts a wildcard pattern to regex. In list mode wildcards match any character;
        /// in copy mode they do not cross folder separators and runs of ? use a quantifier.
        /// </summary>
        private static string ConvertWildcardToRegex(string wildcardPattern, WildcardRegexMode mode)
        {
            // The trailing period is stripped before the conversion; otherwise "Auth_*.csv." would
            // become ".*\.csv\." and would need a literal dot at the end of the file name.
            wildcardPattern = StripTrailingExtensionPeriod(wildcardPattern);
            // In list mode the wildcards may cross '/', so the LIST PATTERN can match at any
            // depth. In copy mode they stop at a folder separator, so folder depth is controlled
            // only by the prefix added in BuildCopyPattern.
            var (anyChars, singleChar, useQuantifier) = mode switch
            {
                WildcardRegexMode.List => (DefaultWildcardPattern, ".", false),
                WildcardRegexMode.Copy => ("[^/]*", "[^/]", true),
                _ => throw new System.ArgumentOutOfRangeException(nameof(mode), mode, null),
            };

            if (string.IsNullOrEmpty(wildcardPattern))
                return anyChars;

            var builder = new System.Text.StringBuilder();
            for (int i = 0; i < wildcardPattern.Length; i++)
            {
                char current = wildcardPattern[i];
                if (current == '*')
                {
                    builder.Append(anyChars);
                    continue;
                }

                if (current != '?')
                {
                    // Every character other than '*' and '?' is escaped so that it matches
                    // literally. For example, "." becomes "\." and "+" becomes "\+".
                    builder.Append(Regex.Escape(current.ToString()));
                    continue;
                }

                // This counts consecutive '?' characters so that copy mode can emit one quantifier
                // for the whole run instead of repeating the single-character class.
                int run = 1;
                while (i + run < wildcardPattern.Length && wildcardPattern[i + run] == '?')
                    run++;

                // A lone '?' is always emitted as a single class, even in copy mode, because
                // "[^/]{1}" would add nothing.
                if (useQuantifier && run > 1)
                {
                    builder.Append(singleChar).Append('{').Append(run).Append('}');
                }
                else
                {
                    for (int j = 0; j < run; j++)
                        builder.Append(singleChar);
                }

                // The loop's own increment adds one more, so adding run - 1 here leaves i on the
                // first character after the run of '?'. For example, "a???b" becomes "a[^/]{3}b"
                // in copy mode and "a...b" in list mode.
                i += run - 1;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Escapes text for use inside a SQL string literal.
        /// </summary>
        public static string EscapeSqlStringLiteralContent(string value) 
        {
            // Quotes are doubled for a SQL literal, so "it's" becomes "it''s". A null value throws
            // NullReferenceException.
            return value.Replace("'", "''", System.StringComparison.Ordinal);
        }

        // Directive emission

        /// <summary>
        /// Normalizes the folder path by converting Windows backslashes to forward slashes,
        /// stripping drive roots, and removing leading/trailing slashes.
        /// Stage-virtual source folders are expressed as a forward-slash path whose first
        /// segment is the stage's qualified name (e.g., <c>MY_STAGE/coffee/csv</c>).
        /// </summary>
        public static string NormalizeFolderPath(string path) 
        {
            if (string.IsNullOrEmpty(path)) 
                return string.Empty;

            string normalized = path.Replace("\\", "/");
            // This removes a drive root or a UNC server-and-share prefix after the backslashes
            // have been converted. For example, "C:\data\in" becomes "data/in", and
            // "\\srv\share\in" becomes "in".
            normalized = DriveRootRemovalRegex.Replace(normalized, string.Empty);
            // Outer slashes are trimmed so that the path joins to the placeholder with exactly one
            // '/'.
            return normalized.Trim('/');
        }

        // Snowflake stage path special characters that require literal quoting
        private static readonly Regex DriveRootRemovalRegex = new Regex(@"^(?:[a-zA-Z]:/|//[^/]+/[^/]+/?)", RegexOptions.Compiled);
        /// <summary>
        /// Any character other than a letter, digit, '_', '/' or '-' forces quoting. For example,
        /// "my folder" and "v1.2" are emitted as string literals.
        /// </summary>
        private static readonly Regex StagePathSpecialCharsRegex = new Regex(@"[\s]|[^a-zA-Z0-9_/\-]", RegexOptions.Compiled);

        /// <summary>
        /// Indicates if a value must be wrapped in quotes later on.
        /// </summary>
        private static bool RequiresQuoting(string path) 
        {
            return !string.IsNullOrEmpty(path) && StagePathSpecialCharsRegex.IsMatch(path);
        }

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Emits the SQL expression for extracting file names according to the specified retrieval mode.
        /// This creates the SELECT clause component that extracts just the filename part from
        /// the full file path provided by Snowflake LIST command results in the $1 column.
        /// </summary>
        /// <returns>SQL expression for file name extraction</returns>
        public static SqlExpr EmitFileNameExtractionExpression(RetrieveFileNameMode mode) => EmitFileNameExtractionExpression(mode, Sql.SingleNameExpr(ColumnName));

        /// <summary>
        /// Emits the SQL expression for extracting file names according to the specified
        /// retrieval mode from the supplied name source expression.
        /// </summary>
        public static SqlExpr EmitFileNameExtractionExpression(RetrieveFileNameMode mode, SqlExpr nameColumn)
        {
            // A null column is rejected here so that no function call with a missing argument is
            // ever emitted.
            if (nameColumn == null) throw new System.ArgumentNullException(nameof(nameColumn));
            return mode switch
            {
                RetrieveFileNameMode.NameAndExtension => EmitNameAndExtensionExpression(nameColumn),
                RetrieveFileNameMode.NameOnly => EmitNameOnlyExpression(nameColumn),
                _ => nameColumn,
            };
        }

        /// <summary>
        /// Emits a Snowflake LIST command with PATTERN for file enumeration.
        /// The folder path is prefixed with a stage placeholder that will be substituted at runtime.
        /// PATTERN is always present even when the file specification is empty.
        /// </summary>
        public static ISqlStatement EmitListCommand(string folderPath, string fileSpec) 
        {
            var normalized = NormalizeFolderPath(folderPath);
            var literalPath = $"{StagePlaceholder}/{normalized}";
            // A path that needs quoting is emitted as a quoted literal. Otherwise it is emitted as
            // a bare identifier such as @<STAGE_PLACEHOLDER>/data/in.
            var listFolderPath = RequiresQuoting(normalized)
                ? (SqlExpr)Sql.LiteralExpr(Sql.Literal(literalPath))
                : Sql.SingleNameExpr(Sql.Ident(literalPath));
            return EmitListCommand(listFolderPath, fileSpec);
        }

        /// <summary>
        /// Emits a Snowflake LIST command with PATTERN for a stage supplied at runtime.
        /// The stage prefix may contain placeholder expressions such as {{ ... }}.
        /// </summary>
        public static ISqlStatement EmitBoundListCommand(string stagePath, string fileSpec) 
        {
            // Trailing slashes are trimmed so the stage reference does not end in '/'. For
            // example, "{{ var }}/in/" becomes "@{{ var }}/in".
            return EmitListCommand(Sql.SingleNameExpr(Sql.Ident("@" + stagePath.TrimEnd('/'))), fileSpec);
        }

        private static ISqlStatement EmitListCommand(SqlExpr stagePathExpr, string fileSpec) 
        {
            var regex = ConvertWildcardToRegex(fileSpec);
            var patternValue = string.Format(PathPatternFormat, regex);
            var patternLiteralExpr = Sql.LiteralExpr(Sql.Literal(patternValue));
            var patternArg = Sql.NameExprValue(Sql.Ident("PATTERN"), true, patternLiteralExpr);
            var listExprCmd = Sf.List(stagePathExpr, patternArg);
            return Sf.Stat(listExprCmd, semicolon: true);
        }

        // Non-Recursive mode filtering helpers

        /// <summary>
        /// Gets the non-recursive filter pattern for Snowflake LIST results.
        /// For files directly in the stage root: returns base pattern "%/%/%".
        /// For files in a subfolder: returns "%{folder}/%/%" where the base separators are always used.
        /// </summary>
        public static string GetNonRecursiveFilterPattern(string folderPath)
        {
            // An empty folder yields "%/%/%". This keeps "stage/file.csv" and drops
            // "stage/x/file.csv", so only files directly under the stage survive.
            var normalized = NormalizeFolderPath(folderPath);
            // Always include base components "%/" before folder and separators "%/%" after
            // This matches Snowflake's "fully qualified names" return format
            return normalized is not null && normalized.Length != 0
                ? string.Format(NonRecursiveFilterFormat, normalized)
                : NonRecursiveFilterBase;
        }

        /// <summary>
        /// Gets the non-recursive filter pattern for a `stage::folder` path (partial-stage source).
        /// </summary>
        public static string GetBoundStageNonRecursiveFilterPattern(string boundStagePath)
            => GetNonRecursiveFilterPattern(SplitBoundStagePath(boundStagePath).folder);

        // Snowflake cursor construction from LIST results

        /// <summary>
        /// Emits the results of a Snowflake LIST command as backed by a RESULT_SCAN query.
        /// This is used for implementing SSIS ForEach File Enumerator in Snowflake cursors.
        /// The scanned result contains $1=file paths and is extracted as FILE_VALUE=<filename>.
        /// When traverseSubfolders=false, applies filtering to exclude files in subfolders;
        /// the LIST PATTERN returns the fully qualified path, so filtering is performed at query time.
        /// </summary>
        /// <param name="cursorName">Name of the cursor to create</param>
        /// <returns>SQL statement defining a Snowflake cursor with file enumeration results</returns>
        public static ISqlStatement EmitResultScanCursor(string cursorName, RetrieveFileNameMode retrieveMode, string folderPath, bool traverseSubfolders, string boundStagePath = null)
        {
            var selectExpr = EmitFileNameExtractionExpression(retrieveMode);
            var asClause = Sql.AsClause(Sql.SimpleName(FileValueColumn), true);
            var exprFileValue = Sql.ExprAlias(selectExpr, asClause); // e.g. REGEXP_SUBSTR($1, '[^/]+$') AS FILE_VALUE

            // Snowflake always returns fully qualified stage file paths (e.g., 'stage/folder/file.ext').
            // We must filter out files from subfolders when traverseSubfolders = false.
            // For partial-stage source (boundStagePath set), filter pattern is relative to the syntactic part's folder.
            var fromList = Sql.FunctionExpr(Sql.SingleNameExpr(LastQueryIdFunction));
            // RESULT_SCAN(LAST_QUERY_ID()) reads the result of the most recent query in the
            // session, so the LIST statement must run immediately before this cursor is opened.
            // Any statement in between would make the cursor read that statement's result instead.
            var fromLeftSide = Sql.SingleNameExpr(ResultScanFunction);
            var fromRightSide = new[] { Sql.Argument(fromList) };
            var fromArgument = Sql.ArgumentList([.. fromRightSide]);
            var resultScanCommand = Sql.FunctionExpr(fromLeftSide, fromArgument);
            var stmtFromExpr = Sql.TableValuedFunctionCall(Sql.SimpleName(TableFunction), Sql.ArgumentList([Sql.Argument(resultScanCommand)]));
            var fromClause = Sql.FromClause(true, [stmtFromExpr]);

            var selectItems = new List<SqlExpr> { exprFileValue };
            // STAGE_FILE_PATH is added only for a non-blank bound stage path; otherwise the cursor
            // exposes FILE_VALUE alone.
            if (!string.IsNullOrWhiteSpace(boundStagePath))
            {
                selectItems.Add(Sql.ExprAlias(EmitQualifiedStageFilePathExpression(boundStagePath), Sql.AsClause(Sql.SimpleName(StageFilePathColumn), true)));
            }
            var selectListItems = Sequence.Create<SqlExpr, SqlComma>(selectItems, null);

            var selectBodyClauses = new List<SqlSelectBodyClause> { fromClause };
            if (!traverseSubfolders)
            {
                var singleNexExpr = Sql.SingleNameExpr(Sql.Ident(ColumnName)); // $1
                // With folder "DATA_FILES" the filter is "%DATA_FILES/%/%". A path like
                // "stage/DATA_FILES/a.csv" does not match it and is kept, while
                // "stage/DATA_FILES/sub/a.csv" matches it and is excluded by NOT LIKE.
                var filterPattern = GetNonRecursiveFilterPattern(folderPath);
                // When a bound stage path is given, its folder part replaces folderPath for
                // filtering, because the listed paths are relative to that bound stage.
                if (!string.IsNullOrWhiteSpace(boundStagePath))
                {
                    filterPattern = GetBoundStageNonRecursiveFilterPattern(boundStagePath);
                }
                var literalExpr = Sql.LiteralExpr(Sql.Literal(filterPattern)); // e.g. 'DATA_FILES/%/%'
                var likeExpr = Sql.LikeExpression(singleNexExpr, literalExpr, Sql.NotKeyword()); // e.g. $1 NOT LIKE 'DATA_FILES/%/%'
                var whereClause = Sql.WhereClause(likeExpr);
                selectBodyClauses.Add(whereClause); // e.g. WHERE $1 NOT LIKE 'DATA_FILES/%/%'
            }

            var body = Sql.SelectBody(null, selectListItems, Sequence.Create(selectBodyClauses.ToArray())); // SELECT ... FROM (...)
            var select = Sql.Select(body);

            // Wrap in a Snowflake cursor definition: DECLARE <cursorName> CURSOR FOR <select>;
            var cursorDecl = Sf.CursorDeclaration(Sql.SimpleName(cursorName), Sql.CursorSetQueryOrName(select));
            // The cursor is declared inline, so this statement must appear where declarations are
            // allowed, before the loop that fetches the rows.
            var cursors = Sf.InlineDeclaration(cursorDecl);
            return Sf.Stat(cursors, semicolon: true);
        }

        /// <summary>
        /// Emits the path column for <c>stage::folder</c> mixed sources: REGEXP_REPLACE(...) strips the listed stage name
        /// from <c>$1</c> (the file path from the LIST output) and the remainder is appended to the <c>@stage/</c> prefix.
        /// </summary>
        private static SqlExpr EmitQualifiedStageFilePathExpression(string boundStagePath)
        {
            // For example, with boundStagePath "MY_STAGE/coffee/csv" and $1
            // "my_stage/coffee/csv/a.csv", the expression strips "my_stage/" and yields
            // '@MY_STAGE/' || 'coffee/csv/a.csv'.
            var (stage, _) = SplitBoundStagePath(boundStagePath);
            var stripStagePrefix = Sql.FunctionExpr(Sql.SingleNameExpr(RegexpReplaceFunction), Sql.ArgumentList([
                    Sql.Argument(Sql.SingleNameExpr(ColumnName)),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(ListedStageNamePattern))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty))),
                ]));
            // The stage name is embedded in a string literal, so any quote in it is doubled first.
            return Sql.Concatenation(Sql.LiteralExpr(Sql.Literal(EscapeSqlStringLiteralContent($"@{stage}/"))), stripStagePrefix);
        }

        /// <summary>
        /// Splits a normalized <c>stage::folder</c> path into its
        /// stage and folder halves. The stage half is always a single segment; the folder
        /// half is the remaining forward-slash-normalized path.
        /// </summary>
        private static (string stage, string folder) SplitBoundStagePath(string boundStagePath)
        {
            // The split happens at the first '/', so the stage part is a single segment. For
            // example, "S/a/b" splits into "S" and "a/b".
            var idx = boundStagePath.IndexOf('/', System.StringComparison.Ordinal);
            return idx < 0
                ? (boundStagePath, string.Empty)
                : (boundStagePath.Substring(0, idx), boundStagePath.Substring(idx + 1));
        }

        /// <summary>
        /// Emits a variable assignment per file returned by the File Enumerator cursor.
        /// This directive assigns the current file from the cursor to the specified variable.
        /// Used in SSIS Foreach File Enumerator to iterate through files matching the criteria.
        /// </summary>
        /// <param name="variableName">Target variable name to receive the current file</param>
        /// <param name="rowVariableName">Name of the cursor row variable</param>
        /// <returns>SQL statement assigning current file to variable</returns>
        public static ISqlStatement EmitVariableAssignment(string variableName, string rowVariableName) =>
            SsisForEachVariableAssignmentUtils.EmitVariableAssignment(variableName, rowVariableName, FileValueColumn);

        private static SqlExpr EmitNameAndExtensionExpression(SqlExpr nameColumn)
        {
            // This takes the text after the last '/', so "stage/f/a.tar.gz" yields "a.tar.gz".
            return Sql.FunctionExpr(Sql.SingleNameExpr(RegexpSubstrFunction), Sql.ArgumentList([Sql.Argument(nameColumn), Sql.Argument(Sql.LiteralExpr(Sql.Literal(FileNamePattern)))]));
        }

        private static SqlExpr EmitNameOnlyExpression(SqlExpr nameColumn)
        {
            // Only the last extension is removed, so "stage/f/a.tar.gz" yields "a.tar". A name
            // with no dot is returned unchanged.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(RegexpReplaceFunction),
                Sql.ArgumentList([Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr(RegexpSubstrFunction), Sql.ArgumentList([Sql.Argument(nameColumn), Sql.Argument(Sql.LiteralExpr(Sql.Literal(FileNamePattern)))]))), Sql.Argument(Sql.LiteralExpr(Sql.Literal(FileExtensionPattern))), Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty)))]));
        }

        /// <summary>
        /// Strips a trailing period (dot) that appears immediately after the extension segment
        /// at the end of a file-enumerator wildcard pattern. Writing <c>Auth_*.csv.</c> is
        /// equivalent to <c>Auth_*.csv</c>; the trailing dot is part of the syntax and must
        /// not be treated as a regex match.
        /// </summary>
        internal static string StripTrailingExtensionPeriod(string wildcardPattern)
        {
            if (string.IsNullOrEmpty(wildcardPattern))
                return wildcardPattern;

            // Match the pattern <c>.&lt;extension&gt;.&lt;end-of-string&gt;</c> — i.e. a period, one or more
            // alphanumeric characters (the extension), then a trailing period at the end.
            // This captures: Auth_*.csv. → Auth_*.csv
            if (!TrailingExtensionPeriodRegex.IsMatch(wildcardPattern))
                return wildcardPattern;

            // Only the final period is dropped; the extension and the rest of the pattern are kept
            // unchanged.
            return wildcardPattern.Substring(0, wildcardPattern.Length - 1);
        }

        /// <summary>
        /// This needs at least one letter or digit between the two periods. It matches
        /// "Auth_*.csv." but not "file.." or "*.c v.".
        /// </summary>
        private static readonly Regex TrailingExtensionPeriodRegex = new Regex(@"\.[A-Za-z0-9]+\.$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    }
}
