using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Stage-path and stage-call conventions shared by the flat-file emission paths.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The helpers here render the Land stage paths that source staging models and target macros bind to,
    /// the stage references used in <c>FROM</c> clauses, and the per-transformation <c>*_stage_path</c>
    /// variable names and definitions.
    /// </para>
    /// </remarks>
    internal static class FlatFileStageHelper
    {
        /// <summary>Snowflake <c>METADATA$FILE_ROW_NUMBER</c> stage pseudocolumn.</summary>
        internal const string MetadataFileRowNumber = "METADATA$FILE_ROW_NUMBER";

        /// <summary>Snowflake <c>METADATA$FILENAME</c> stage pseudocolumn.</summary>
        internal const string MetadataFilename = "METADATA$FILENAME";

        /// <summary>Suffix appended to the transformation's unquoted name to form the stage-path variable name.</summary>
        internal const string StagePathVariableSuffix = "_stage_path";

        /// <summary>
        /// Prefix of the per-target stage-path variable name, parallel to <see cref="StagePathVariableSuffix"/>.
        /// It keeps a target's variable apart from the variable of a same-named source or transformation.
        /// </summary>
        internal const string TargetStagePathPrefix = "TGT_";

        /// <summary>Snowflake <c>NUMBER</c> type name.</summary>
        internal const string SnowflakeNumber = "NUMBER";

        /// <summary>Snowflake <c>VARCHAR</c> type name; the data type of stage-path variables.</summary>
        internal const string SnowflakeVarchar = "VARCHAR";

        /// <summary>Flat File connection <c>TextQualifier</c> value meaning "no quote character".</summary>
        internal const string NoneQualifier = "NONE";

        /// <summary>Snowflake <c>UTF8</c> character encoding name.</summary>
        internal const string Utf8Encoding = "UTF8";

        private const string DsxTargetsLandFolder = "targets";
        private const string DsxSourcesLandFolder = "sources";

        /// <summary>
        /// Sentinel file name used when a flat-file source arrives with no resolvable file name.
        /// </summary>
        internal const string UnresolvedFileName = "UNKNOWN_FILE";

        private static SfEmit Sf => SfEmit.Instance;
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Land stage path for an SSIS-bound flat-file ingest, built from the package's and connection's land prefix.
        /// </summary>
        internal static string BuildSsisBoundLandStagePath(
            string packageName,
            string? connectionManagerName = null,
            bool isProjectLevelConnection = false,
            string? connectionManagerDtsId = null,
            string? projectScope = null)
        {
            var landPrefix = SsisNameUtilities.BuildLandPrefix(
                packageName, connectionManagerName, isProjectLevelConnection, connectionManagerDtsId, projectScope);
            return $"public.landing_stage/{landPrefix}";
        }

        /// <summary>
        /// Land stage path for a Foreach Loop, built from the Foreach land prefix of the connection and the given folder.
        /// </summary>
        internal static string BuildSsisBoundForEachLandStagePath(
            string packageName,
            string? connectionManagerName,
            bool isProjectLevelConnection,
            string? connectionManagerDtsId,
            string? projectScope,
            string folder)
        {
            var landPrefix = SsisNameUtilities.BuildForEachLandPrefix(
                packageName, connectionManagerName, isProjectLevelConnection, connectionManagerDtsId, projectScope, folder);
            return $"public.landing_stage/{landPrefix}";
        }

        /// <summary>
        /// Per-file Land stage path: <see cref="BuildSsisBoundLandStagePath"/> followed by the file name of
        /// <paramref name="connectionString"/>, or <see cref="UnresolvedFileName"/> when none can be resolved.
        /// </summary>
        internal static string BuildSsisBoundLandStageFilePath(
            string packageName,
            string connectionString,
            string? connectionManagerName = null,
            bool isProjectLevelConnection = false,
            string? connectionManagerDtsId = null,
            string? projectScope = null)
        {
            var rootPath = BuildSsisBoundLandStagePath(packageName, connectionManagerName, isProjectLevelConnection, connectionManagerDtsId, projectScope);
            var fileName = ExtractFileName(connectionString);
            // Whitespace-only and missing file names both fall back to UnresolvedFileName. The
            // root path is expected to end in a separator, since nothing is inserted between it
            // and the file name.
            return $"{rootPath}{(string.IsNullOrWhiteSpace(fileName) ? UnresolvedFileName : fileName)}";
        }

        /// <summary>
        /// True when <paramref name="connectionString"/> yields a non-empty file name.
        /// </summary>
        internal static bool HasResolvableFileName(string? connectionString) =>
            !string.IsNullOrWhiteSpace(ExtractFileName(connectionString));

        /// <summary>
        /// Inf-bound source path, built from the source land prefix of the folder and source definition.
        /// </summary>
        internal static string BuildInfBoundSourceLandStagePath(string? folderName, string sourceDefinitionName)
        {
            var landPrefix = InfPcNameUtilities.BuildSourceLandPrefix(folderName, sourceDefinitionName);
            return $"public.landing_stage/{landPrefix}";
        }

        /// <summary>
        /// Inf-bound path: <see cref="BuildInfBoundSourceLandStagePath"/> plus the source file's name (or
        /// <see cref="UnresolvedFileName"/> when no file name can be resolved).
        /// </summary>
        internal static string BuildInfBoundSourceLandStageFilePath(string? folderName, string sourceDefinitionName, string? sourceFileName)
        {
            var rootPath = BuildInfBoundSourceLandStagePath(folderName, sourceDefinitionName);
            var fileName = ExtractFileName(sourceFileName);
            // Same fallback rule as the SSIS-bound file path. The sentinel keeps the path
            // non-empty even when the source file name is null.
            return $"{rootPath}{(string.IsNullOrWhiteSpace(fileName) ? UnresolvedFileName : fileName)}";
        }

        /// <summary>
        /// Inf-bound target path, built from the target land prefix of the target definition.
        /// </summary>
        internal static string BuildInfBoundTargetLandStagePath(string targetDefinitionName)
        {
            var landPrefix = InfPcNameUtilities.BuildTargetLandPrefix(targetDefinitionName);
            return $"public.landing_stage/{landPrefix}";
        }

        /// <summary>
        /// DSX-bound target Land stage path: <c>dsx/targets/&lt;stage&gt;/</c>, followed by the folded file name
        /// of <paramref name="filePath"/> when one can be resolved.
        /// </summary>
        internal static string BuildDsxBoundTargetLandStagePath(string stageName, string? filePath)
        {
            // The stage name is folded with the readable variant, while the file name below uses
            // FoldSegment. The trailing slash marks the result as a folder prefix, whether or not
            // a file segment is added.
            var rootPath = $"{"dsx"}/{DsxTargetsLandFolder}/{LandStageNaming.FoldReadableSegment(stageName)}/";
            var fileNameOnly = ExtractFileName(filePath);
            if (!string.IsNullOrWhiteSpace(fileNameOnly))
            {
                // A file segment is appended only when a name resolves. Without one, the path
                // stops at the stage folder, unlike the SSIS and Inf builders, which append
                // UnresolvedFileName instead.
                rootPath += $"{LandStageNaming.FoldSegment(fileNameOnly)}/";
            }
            return $"public.landing_stage/{rootPath}";
        }

        /// <summary>DSX-bound source Land stage path. Parallel to <see cref="BuildDsxBoundTargetLandStagePath"/> with the <c>sources</c> folder.</summary>
        internal static string BuildDsxBoundSourceLandStagePath(string stageName, string? filePath)
        {
            var rootPath = $"{"dsx"}/{DsxSourcesLandFolder}/{LandStageNaming.FoldReadableSegment(stageName)}/";
            var fileNameOnly = ExtractFileName(filePath);
            if (!string.IsNullOrWhiteSpace(fileNameOnly))
            {
                rootPath += $"{LandStageNaming.FoldSegment(fileNameOnly)}/";
            }
            return $"public.landing_stage/{rootPath}";
        }

        /// <summary>
        /// True when the file name of <paramref name="filePath"/> contains a <c>*</c> or <c>?</c> wildcard.
        /// </summary>
        internal static bool HasWildcardFileSegment(string? filePath)
        {
            var name = ExtractFileName(filePath);
            // ExtractFileName returns null for empty input or a trailing separator, so this check
            // guards Contains. Only the final segment is tested, so a wildcard in a directory name
            // does not count.
            return name is not null && (name.Contains('*') || name.Contains('?'));
        }

        /// <summary>
        /// Builds the at-sign-prefixed stage file reference for an SSIS-bound Excel file under the package's
        /// Land stage path; falls back to <c>excel_file.xlsx</c> when no file name can be resolved.
        /// </summary>
        internal static string BuildSsisBoundExcelStageFilePath(string packageName, string fileName)
        {
            // Only the package name is passed, so the connection-specific parts of the land prefix
            // stay at their defaults for Excel files.
            var rootPath = BuildSsisBoundLandStagePath(packageName);
            var actualFileName = ExtractFileName(fileName);
            if (string.IsNullOrWhiteSpace(actualFileName))
            {
                actualFileName = "excel_file.xlsx";
            }
            // The leading '@' makes this a stage file reference rather than a bare path, which is
            // different from the other path builders in this class that return no '@'.
            return $"@{rootPath}{actualFileName}";
        }

        /// <summary>
        /// Returns the trailing path component, treating both <c>\</c> and <c>/</c> as separators.
        /// Returns <see langword="null"/> when the input or the component is empty.
        /// </summary>
        internal static string? ExtractFileName(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }

            // Both separator kinds are searched because connection strings can use Windows or
            // forward-slash paths. A missing separator gives -1 from each search, so the maximum
            // is -1 and the whole input is taken as the file name.
            var lastBackslash = filePath.LastIndexOf('\\');
            var lastForwardslash = filePath.LastIndexOf('/');
            var lastSeparator = Math.Max(lastBackslash, lastForwardslash);

            // Whatever follows the last separator of either kind is the file name, so mixed paths
            // such as "C:\in/data.csv" give "data.csv". A trailing separator leaves an empty
            // remainder, which the next line turns into null.
            var fileNameOnly = lastSeparator >= 0 ? filePath[(lastSeparator + 1)..] : filePath;
            return string.IsNullOrWhiteSpace(fileNameOnly) ? null : fileNameOnly;
        }

        /// <summary>
        /// Counterpart of <see cref="ExtractFileName"/> that returns the directory portion of a path.
        /// Treats both <c>\</c> and <c>/</c> as separators. Returns <see langword="null"/> when the input is empty
        /// or has no separator after its first character.
        /// </summary>
        internal static string? ExtractDirectoryPath(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }

            var lastBackslash = filePath.LastIndexOf('\\');
            var lastForwardslash = filePath.LastIndexOf('/');
            var lastSeparator = Math.Max(lastBackslash, lastForwardslash);

            // Requires the separator index to be above zero, so a path whose only separator is its
            // first character yields null rather than an empty directory. For example "/file.csv"
            // gives null, while "a/file.csv" gives "a".
            return lastSeparator > 0 ? filePath[..lastSeparator] : null;
        }

        /// <summary>
        /// Builds an AST <c>@&lt;boundStagePath&gt; (FILE_FORMAT =&gt; &lt;formatName&gt;)</c> table reference.
        /// </summary>
        internal static SqlTableOrQueryFactor BuildBoundLandStageCall(string boundStagePath, string formatName)
        {
            // The file format name is emitted as a literal expression inside the FILE_FORMAT
            // option, giving one option in a comma-separated sequence.
            var bareStageRef = Sql.LiteralExpr(Sql.Literal(formatName));
            var bareOpt      = Sf.StageFileFormatOption(bareStageRef);
            var optSeq       = Sequence.Create<SfStageQueryOption, SqlComma>(bareOpt);
            var stageOpts    = Sf.StageQueryOptions(optSeq);
            // The '@' is added here, so boundStagePath must not already begin with '@' or the
            // reference would contain it twice.
            var stageName    = Sql.SimpleName($"@{boundStagePath}");
            return Sql.TableOrQueryFactor(stageName, new ISqlTableFactorOption[] { stageOpts });
        }

        /// <summary>
        /// Expression-flavored sibling of <see cref="BuildBoundLandStageCall(string, string)"/>: takes the stage
        /// reference as a SQL expression instead of a static path.
        /// </summary>
        internal static SqlTableOrQueryFactorExpression BuildBoundLandStageCall(SqlExpr boundStagePath, string formatName)
        {
            var bareStageRef = Sql.LiteralExpr(Sql.Literal(formatName));
            var bareOpt      = Sf.StageFileFormatOption(bareStageRef);
            var optSeq       = Sequence.Create<SfStageQueryOption, SqlComma>(bareOpt);
            var stageOpts    = Sf.StageQueryOptions(optSeq);
            // Here the caller supplies the stage reference expression, including any '@', because
            // it is used as given.
            return Sql.TableOrQueryFactorExpression(boundStagePath, new ISqlTableFactorOption[] { stageOpts });
        }

        /// <summary>
        /// Per-transformation stage-path variable name: the transformation's unquoted name plus
        /// <see cref="StagePathVariableSuffix"/>, folded to identifier-safe characters and sanitized.
        /// </summary>
        internal static string BuildStagePathVariableName(string transformationName)
            => ComposeStagePathName(prefix: string.Empty, transformationName);

        /// <summary>
        /// Per-target stage-path variable name. Composed like <see cref="BuildStagePathVariableName"/>
        /// but prefixed with <see cref="TargetStagePathPrefix"/>.
        /// </summary>
        internal static string BuildTargetStagePathVariableName(string targetName)
            => ComposeStagePathName(prefix: TargetStagePathPrefix, targetName);

        /// <summary>
        /// Composes the sanitized File Format name <c>{folderName}_{contextName}_{rawObjectName}</c>, or
        /// <c>{contextName}_{rawObjectName}</c> when <paramref name="folderName"/> is empty. The name is sanitized
        /// once after joining.
        /// </summary>
        internal static string ComposeFileFormatName(string folderName, string contextName, string rawObjectName)
            => EtlNameUtilities.SanitizeIdentifier(
                string.IsNullOrEmpty(folderName)
                    ? $"{contextName}_{Unquote(rawObjectName)}"
                    : $"{folderName}_{contextName}_{Unquote(rawObjectName)}",
                true);

        /// <summary>
        /// An empty prefix gives "&lt;name&gt;_stage_path", and the target prefix gives
        /// "TGT_&lt;name&gt;_stage_path". For example, a transformation named "My Src" becomes
        /// "My_Src_stage_path" before sanitizing.
        /// </summary>
        private static string ComposeStagePathName(string prefix, string name)
        {
            // Fold any non-identifier character to '_' before sanitizing, so the name is emitted as a bare identifier.
            return EtlNameUtilities.SanitizeIdentifier(FoldToIdentifierSafe(prefix + Unquote(name) + StagePathVariableSuffix), true);
        }

        /// <summary>
        /// Replaces every character of <paramref name="name"/> that is not an ASCII letter, digit or <c>_</c> with <c>_</c>.
        /// </summary>
        private static string FoldToIdentifierSafe(string name)
            => new(name.Select(c => char.IsAsciiLetterOrDigit(c) || c == '_' ? c : '_').ToArray());

        /// <summary>
        /// A single '"' has length 1, so it is left as is instead of being sliced into an empty
        /// string. Only one pair of surrounding quotes is removed, and any inner quotes stay.
        /// </summary>
        private static string Unquote(string identifier)
            => identifier.Length > 1 && identifier.StartsWith('"') && identifier.EndsWith('"') ? identifier[1..^1] : identifier;

        /// <summary>
        /// Creates the project variable that holds a bound Land stage path.
        /// </summary>
        internal static EtlSyntheticVariableDefinition CreateStagePathVariable(
            string variableName,
            string value,
            string scope,
            string? orchestratorScope = null, IEnumerable<string>? scopeHierarchy = null, EtlVariableKeyShape keyShape = EtlVariableKeyShape.ScopedNamespaceName)
            => new()
            {
                Id               = variableName,
                Name             = variableName,
                DataType         = SnowflakeVarchar,
                Value            = value,
                Scope            = scope,
                OrchestratorScope = orchestratorScope ?? string.Empty,
                Namespace        = string.Empty,
                IsParameter      = false,
                IsProjectVariable = true,
                ScopeHierarchy        = scopeHierarchy ?? Array.Empty<string>(),
                KeyShape         = keyShape,
                RenderValueDoubleQuoted = true,
            };

        /// <summary>
        /// Decodes a Flat File connection's <c>TextQualifier</c> value into the quote character it stands for.
        /// <c>DOUBLE</c> or <c>"</c> gives <c>"</c>, <c>SINGLE</c> or <c>'</c> gives <c>'</c>; <c>NONE</c>,
        /// empty and unrecognized values give <c>null</c>. Matching ignores case.
        /// </summary>
        internal static string? DecodeTextQualifier(string? qualifier) =>
            string.IsNullOrEmpty(qualifier) ? null : qualifier.ToUpperInvariant() switch
            {
                NoneQualifier   => null,
                "DOUBLE" or "\"" => "\"",
                "SINGLE" or "'" => "'",
                _               => null,
            };

        /// <summary>
        /// Code page name to Snowflake character encoding mapping, matched case-insensitively.
        /// </summary>
        internal static readonly Dictionary<string, string> CodePageToEncoding = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Windows codepages
            ["MS1252"]  = "WINDOWS1252",
            ["MS1250"]  = "WINDOWS1250",
            ["MS1251"]  = "WINDOWS1251",
            ["MS1253"]  = "WINDOWS1253",
            ["MS1254"]  = "WINDOWS1254",
            ["MS1255"]  = "WINDOWS1255",
            ["MS1256"]  = "WINDOWS1256",
            ["MS874"]   = "WINDOWS874",
            ["MS932"]   = "SHIFT_JIS",
            ["MS936"]   = "GB18030",
            ["MS949"]   = "EUCKR",
            ["MS950"]   = "BIG5",
            // Unicode variants
            ["UTF-8"]   = "UTF8",
            ["UTF8"]    = "UTF8",
            ["US-ASCII"] = "UTF8",
            ["USASCII"] = "UTF8",
            // ISO-8859 variants
            ["ISO 8859-1"] = "ISO88591",
            ["ISO-8859-1"] = "ISO88591",
            ["ISO-8859-2"] = "ISO88592",
            ["ISO-8859-3"] = "ISO88593",
            ["ISO-8859-4"] = "ISO88594",
            ["ISO-8859-5"] = "ISO88595",
            ["ISO-8859-6"] = "ISO88596",
            ["ISO-8859-7"] = "ISO88597",
            ["ISO-8859-8"] = "ISO88598",
            ["ISO-8859-9"] = "ISO88599",
            ["ISO-8859-10"] = "ISO885910",
            ["ISO-8859-13"] = "ISO885913",
            ["ISO-8859-14"] = "ISO885914",
            ["ISO-8859-15"] = "ISO885915",
        };

        /// <summary>
        /// Escapes a value for inlining into Jinja-interpreted text. Backslashes are escaped first, then single
        /// and double quotes; the Jinja delimiters <c>{{</c>, <c>}}</c>, <c>{%</c> and <c>%}</c> are broken up
        /// with a space so the value is never evaluated as a Jinja expression or statement.
        /// </summary>
        internal static string EscapeForJinja(string value)
            => value
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\"", "\\\"")
                .Replace("{{", "{ {")
                .Replace("{{", "{ {")
                .Replace("}}", "} }")
                .Replace("}}", "} }")
                .Replace("{%", "{ %")
                .Replace("%}", "% }");
    }
}
