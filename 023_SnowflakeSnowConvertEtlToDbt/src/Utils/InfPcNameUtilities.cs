using System;
using System.Linq;
using System.Text;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcNameUtilities
{
    /// <summary>
    /// Appended to transformation IDs of source and target definitions, so a source and a target
    /// sharing a name get distinct IDs.
    /// </summary>
    private const string SourceNameSuffix = "[source]";
    private const string TargetNameSuffix = "[target]";

    /// <summary>
    /// Segment between the DBT tool folder and the rowset: sources/{folder?}/{root}/… only.
    /// </summary>
    private const string SourcesLandFolder = "sources";

    private const string TargetsLandFolder = "targets";
    private const char VariablePrefixChar = '$';
    /// <summary>
    /// "$$", the prefix that marks user-defined variables.
    /// </summary>
    private static readonly string UserDefinedVariablePrefix = new string(VariablePrefixChar, 2);

    private static readonly string[] ServiceDirectoryVariables =
    [
        "PMSOURCEFILEDIR",
        "PMLOOKUPFILEDIR"
    ];

    /// <summary>
    /// Builds the Landing-stage location prefix for reader landing objects.
    /// </summary>
    /// <remarks>
    /// The result has the form <c>infpc/sources/{folder?}/{root}/</c>.
    /// </remarks>
    public static string BuildSourceLandPrefix(string? folderName, string sourceDefinitionName)
    {
        var folderSegment = string.Empty;
        // A blank folder name drops the segment entirely, so no empty "//" appears in the prefix.
        if (!string.IsNullOrWhiteSpace(folderName))
            folderSegment = LandStageNaming.FoldSegment(folderName) + "/";

        return $"infpc/{SourcesLandFolder}/" +
               $"{folderSegment}" +
               $"{LandStageNaming.FoldSegment(sourceDefinitionName)}/";
    }

    /// <summary>
    /// Uses the readable folding, not FoldSegment as source prefixes do, and has no folder segment.
    /// </summary>
    public static string BuildTargetLandPrefix(string targetDefinitionName)
        => $"infpc/{TargetsLandFolder}/" +
           $"{LandStageNaming.FoldReadableSegment(targetDefinitionName)}/";

    /// <summary>
    /// Trims each dot-separated part, then turns dots, hyphens and spaces into underscores.
    /// Example: "A. my-task" becomes "A_my_task".
    /// </summary>
    public static string GetFormattedFullNameForDdl(this string fullName)
        => string.Join('.', fullName.Split('.').Select(part => part.Trim())).Replace('-', '_').Replace(' ', '_').Replace('.', '_');

    public static string GetScopeVariableName(string taskInstanceName, bool isInsideStoredProcedure)
    {
        // Outside a stored procedure the name is the fixed "scope"; inside, it is prefixed per
        // task so several tasks can share one procedure.
        if (!isInsideStoredProcedure)
            return "scope";
        return GetFormattedFullNameForDdl(taskInstanceName) + "_scope";
    }

    public static string GetConfigVariableName(string taskInstanceName, bool isInsideStoredProcedure)
    {
        if (!isInsideStoredProcedure)
            return "config";
        return GetFormattedFullNameForDdl(taskInstanceName) + "_config";
    }

    public static string GetAncestorsVariableName(string taskInstanceName)
        => GetFormattedFullNameForDdl(taskInstanceName) + "_ancestors";

    public static string GetParamfileVariableName(string taskInstanceName)
        => GetFormattedFullNameForDdl(taskInstanceName) + "_paramfile";

    public static string BuildWorkflowSourceName(string folderName, string workflowName)
        => folderName.Trim() + "." + workflowName.Trim();

    public static string BuildMappingSourceName(string originFolder, string mappingName)
        => originFolder.Trim() + "." + mappingName.Trim();

    /// <summary>
    /// Formats a transformation ID using the conventional <c>folder.mapping.transformation</c> format.
    /// </summary>
    public static string FormatTransformationId(string folderName, string mappingName, string transformationName, string transformationType)
    {
        // Only source and target definitions get a suffix. Example: folder F, mapping M, source S
        // gives "F.M.S[source]".
        var transformationSubType = GetSubTypeIfRequired(transformationType);
        return $"{folderName}.{mappingName}.{transformationName}{transformationSubType}";
    }

    /// <summary>
    /// Formats a transformation ID used in session context (session instance within a workflow).
    /// </summary>
    public static string FormatSessionTransformationId(string folderName, string workflowName, string sessionName, string transformationName, string? transformationType = null)
    {
        var transformationSubType = transformationType != null ? GetSubTypeIfRequired(transformationType) : string.Empty;
        return $"{folderName}.{workflowName}.{sessionName}.{transformationName}{transformationSubType}";
    }

    /// <summary>
    /// Returns the session-scoped transformation ID when all session components are known;
    /// otherwise returns the mapping-scoped ID unchanged.
    /// </summary>
    public static string ResolveSessionOrMappingLineageId(string? folderName, string? workflowName, string? sessionName, string transformationName, string mappingLineageId, string? transformationType = null)
    {
        // A session component that is null or empty means no session context, so the
        // mapping-scoped ID is used.
        if (string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(workflowName) || string.IsNullOrEmpty(sessionName))
            return mappingLineageId;

        return FormatSessionTransformationId(folderName, workflowName, sessionName, transformationName, transformationType);
    }

    private static string GetSubTypeIfRequired(string type) => type switch
    {
        "Source Definition" => SourceNameSuffix,
        "Target Definition" => TargetNameSuffix,
        _ => string.Empty
    };

    /// <summary>
    /// Removes the [source] or [target] suffix from a transformation full name if present.
    /// </summary>
    public static string RemoveTransformationSuffixIfRequired(string fullName)
    {
        // Checked with culture-sensitive EndsWith, and at most one suffix is removed.
        if (fullName.EndsWith(SourceNameSuffix))
            return fullName.Substring(0, fullName.Length - SourceNameSuffix.Length);
        if (fullName.EndsWith(TargetNameSuffix))
            return fullName.Substring(0, fullName.Length - TargetNameSuffix.Length);
        return fullName;
    }

    /// <summary>
    /// Removes leading $ characters from PowerCenter parameter names (e.g. "$PMSessionLogFile" → "PMSessionLogFile").
    /// </summary>
    public static string StripVariablePrefix(this string? variableName)
    {
        // Null or whitespace input is returned as it is, so the result can be null despite the
        // return type.
        if (string.IsNullOrWhiteSpace(variableName))
            return variableName!;
        // Removes every leading '$', so both "$$X" and "$X" become "X".
        return variableName.Trim().TrimStart(VariablePrefixChar);
    }

    /// <summary>
    /// Raw value using single-$ escape form (e.g. "$PMSessionLogFile").
    /// </summary>
    public static bool IsBuiltInVariable(string? rawVariableName)
    {
        if (string.IsNullOrWhiteSpace(rawVariableName))
            return false;
        var raw = rawVariableName.Trim();
        // Exactly one leading '$' after trimming; "$$X" is a user-defined variable, not a
        // built-in.
        return raw.StartsWith(VariablePrefixChar) && !raw.StartsWith(UserDefinedVariablePrefix);
    }

    /// <summary>
    /// Trimmed backslash/slash segment after removing any single leading <c>$</c> (framework service dirs).
    /// </summary>
    public static bool IsServiceDirectoryVariable(string? segment)
    {
        // Only built-in variables qualify. "$$PMSourceFileDir" fails here, and segments are
        // matched as a whole, case-insensitively.
        if (string.IsNullOrWhiteSpace(segment) || !IsBuiltInVariable(segment))
            return false;

        var stripped = StripVariablePrefix(segment);
        return ServiceDirectoryVariables.Contains(stripped, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Removes exact <c>$PMSourceFileDir</c> / <c>$PMLookupFileDir</c> path segments only
    /// (not <c>$$</c> variables or folder-prefixed tokens).
    /// </summary>
    public static string StripServiceDirectorySegments(string? pathExpression)
    {
        var trimmed = pathExpression?.Trim();
        if (string.IsNullOrEmpty(trimmed))
            return string.Empty;

        // Backslashes become slashes before splitting, so Windows and Unix paths are filtered the
        // same way.
        var normalized = trimmed.Replace('\\', '/');
        // Taken before splitting, because RemoveEmptyEntries drops the empty segments that mark a
        // UNC "//" start.
        var isUncPath = normalized.StartsWith("//", StringComparison.Ordinal);
        var isRootedPath = !isUncPath && normalized.StartsWith('/');
        var filteredSegments = normalized
            .Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(segment => !IsServiceDirectoryVariable(segment));
        // Empty and repeated separators collapse. Example: "$PMSourceFileDir\\in\\a.csv" becomes
        // "in/a.csv".
        var rebuilt = string.Join("/", filteredSegments);

        if (rebuilt.Length == 0)
            return string.Empty;

        return isUncPath ? "//" + rebuilt : isRootedPath ? "/" + rebuilt : rebuilt;
    }

    public static bool HasVariableSyntax(string? name)
    {
        if (string.IsNullOrWhiteSpace(name))
            return false;
        return name.Trim().StartsWith(VariablePrefixChar);
    }

    /// <summary>
    /// Raw value using the parameter-file form (e.g. "$$API_COUNTER_VALUE").
    /// </summary>
    public static bool IsUserDefinedVariable(string? rawVariableName)
    {
        if (string.IsNullOrWhiteSpace(rawVariableName))
            return false;
        return rawVariableName.Trim().StartsWith(UserDefinedVariablePrefix);
    }

    /// <summary>
    /// Classifies a raw value and returns the appropriate (literal, userVariable, builtInVariable) triple.
    /// Leading "$" is stripped from user-defined and built-in parameters.
    /// </summary>
    public static (string literal, string? userVariable, string? builtInVariable) SplitVariableOrLiteral(string? rawValue)
    {
        var trimmed = rawValue?.Trim();
        if (string.IsNullOrEmpty(trimmed))
            return (null!, null, null);

        // Variable references: a "$$" prefix marks a user-defined variable,
        // while a single "$" marks a built-in variable.
        if (HasVariableSyntax(trimmed))
        {
            var name = StripVariablePrefix(trimmed);
            // A value made only of '$' characters is neither a variable nor a literal.
            if (string.IsNullOrEmpty(name))
                return (null!, null, null);

            // Checked on the trimmed raw value, because the stripped name no longer shows one or
            // two '$'.
            return IsUserDefinedVariable(trimmed)
                ? (null!, name, null)
                : (null!, null, name);
        }

        // Plain literal value
        return (trimmed, null, null);
    }

    public static InfPcTargetSchemaPrefix SplitTargetSchemaPrefix(string? rawValue)
    {
        var (literal, userVariable, builtInVariable) = SplitVariableOrLiteral(rawValue);

        if (userVariable is not null) // $$SchemaName
            return new(null, null, userVariable, null, null);

        if (builtInVariable is not null) // $PMDatabase etc.
            return new(null, null, null, builtInVariable, null);

        // Reached only when the input was null or blank.
        if (literal is null)
            return InfPcTargetSchemaPrefix.None;

        var parts = Miberia.Snow.Common.CommonUtils.SplitQualifiedName(literal)
            .Where(part => !string.IsNullOrEmpty(part))
            .ToList();

        if (parts.Count == 0) return InfPcTargetSchemaPrefix.None;

        // The last part is always the schema and the one before it the database. With more than
        // two parts, the raw literal is also passed on.
        var schema = parts[^1];
        if (parts.Count < 2) return new InfPcTargetSchemaPrefix(null, schema, null, null, null);

        if (parts.Count > 2) return new InfPcTargetSchemaPrefix(parts[^2], schema, null, null, literal);

        return new InfPcTargetSchemaPrefix(parts[^2], schema, null, null, null);
    }

    /// <summary>
    /// Sanitizes a name for use as a dbt model name. Non-alphanumeric, non-underscore
    /// characters are replaced with underscores and whitespace is trimmed.
    /// </summary>
    public static string? SanitizeForDbtModelName(string? name)
    {
        // Null and empty are returned as they are; an all-whitespace name becomes empty after
        // trimming.
        if (string.IsNullOrEmpty(name)) return name;

        var trimmed = name.Trim();
        var sb = new StringBuilder(trimmed.Length);

        foreach (var ch in trimmed)
            sb.Append(IsSafeIdentifierChar(ch) ? ch : '_');

        return sb.ToString();
    }

    /// <summary>
    /// Only ASCII letters and digits count, so accented letters are also replaced by '_'.
    /// </summary>
    private static bool IsSafeIdentifierChar(char ch) =>
        (ch is >= 'A' and <= 'Z') ||
        (ch is >= 'a' and <= 'z') ||
        (ch is >= '0' and <= '9') ||
        ch == '_';
}
