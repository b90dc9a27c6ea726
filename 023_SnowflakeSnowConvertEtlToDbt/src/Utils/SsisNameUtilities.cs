// Written for this build from its callers (FlatFileStageHelper, SsisIngestionSourceCollector, the SSIS
// configurators, translators and variable extractors); the first commit does not hold this class. Only the
// members called are here. It sits in the part's root namespace, where its callers in every sub-namespace see it
// without a using. SSIS ref ids read "Package\Container\Component" with ".Outputs[...]" etc. after a component.
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class SsisNameUtilities
{
    /// <summary>
    /// Landing-stage prefix of the files an SSIS connection manager reads, in the form
    /// <c>ssis/{package}/{connection manager?}/</c>; a project-level connection sits under its project
    /// scope instead of the package, and is told apart by its DTSID when it has one.
    /// </summary>
    public static string BuildLandPrefix(
        string? packageName,
        string? connectionManagerName,
        bool isProjectLevelConnection,
        string? connectionManagerDtsId,
        string? projectScope)
    {
        var owner = LandStageNaming.FoldSegment(isProjectLevelConnection ? projectScope : packageName);
        var connection = string.IsNullOrWhiteSpace(connectionManagerName)
            ? string.Empty
            : LandStageNaming.FoldIdentitySegment(connectionManagerName, connectionManagerDtsId) + "/";
        return $"{LandStageNaming.SsisScopeSegment}/{owner}/{connection}";
    }

    /// <summary>
    /// Landing-stage prefix of the files a Foreach Loop enumerates: the connection's prefix, then the
    /// loop's folder normalized as a land path (left out when it cannot be).
    /// </summary>
    public static string BuildForEachLandPrefix(
        string? packageName,
        string? connectionManagerName,
        bool isProjectLevelConnection,
        string? connectionManagerDtsId,
        string? projectScope,
        string? folder)
    {
        var prefix = BuildLandPrefix(packageName, connectionManagerName, isProjectLevelConnection, connectionManagerDtsId, projectScope);
        return LandStageNaming.TryNormalizeFilesystemFolder(folder, out var relativePath) && !string.IsNullOrWhiteSpace(relativePath)
            ? $"{prefix}{relativePath.Trim('/')}/"
            : prefix;
    }

    private const char RefIdSeparator = '\\';
    private static readonly string[] ComponentMemberMarkers = [".Outputs[", ".Inputs[", ".Connections[", ".Properties[", ".Columns["];

    /// <summary>A name as an identifier: every character but ASCII letters, digits and '_' becomes '_'.</summary>
    public static string SanitizeName(string name)
    {
        var builder = new StringBuilder(name.Length);
        foreach (var character in name.Trim())
            builder.Append(char.IsAsciiLetterOrDigit(character) || character == '_' ? character : '_');
        return builder.ToString();
    }

    /// <summary>
    /// The Snowflake identifier of an SSIS object from its name or full name ("Package\\Sequence\\Task"):
    /// sanitized, with a leading digit guarded by '_'.
    /// </summary>
    public static string GetFormattedSsisIdentifier(string name)
    {
        var sanitized = SanitizeName(name ?? string.Empty);
        return sanitized.Length > 0 && char.IsAsciiDigit(sanitized[0]) ? "_" + sanitized : sanitized;
    }

    /// <summary>The package's object name from its stage-scoped name ("param_package").</summary>
    public static string ObjectPackageName(string scopedPackageName) => GetFormattedSsisIdentifier(scopedPackageName);

    /// <summary>A package name without its ".dtsx" extension (empty for null).</summary>
    public static string RemoveDtsxSuffix(string? packageName)
    {
        var name = (packageName ?? string.Empty).Trim();
        return name.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase) ? name[..^5] : name;
    }

    /// <summary>
    /// The package's lineage prefix: the DTSX root's DTS:ObjectName (the first segment of its ref ids), or, for a
    /// package not parsed, its file name without extension.
    /// </summary>
    public static string ResolvePackageLineagePrefix(string? objectName, string filePath) =>
        string.IsNullOrEmpty(objectName) ? GetPackageNameFromFileName(filePath) : objectName;

    /// <summary>The package name of a package file: its file name without extension.</summary>
    public static string GetPackageNameFromFileName(string? fileName, IFileSystemService? fileSystemService = null)
    {
        if (string.IsNullOrWhiteSpace(fileName)) return string.Empty;
        return fileSystemService?.GetFileNameWithoutExtension(fileName) ?? Path.GetFileNameWithoutExtension(fileName);
    }

    /// <summary>
    /// Lineage id of an element of a package: the source's file name with '.' as '_' (package.dtsx gives
    /// package_dtsx), a '.', then the element's id.
    /// </summary>
    public static string FormatLineageIdForSourceAndId(IDecorated? decoratedSource, string? fileName, string id)
    {
        var name = string.IsNullOrEmpty(fileName) ? (decoratedSource as IRepositoryItem)?.GetItemName() ?? string.Empty : fileName;
        return $"{Path.GetFileName(name).Replace('.', '_')}.{id}";
    }

    /// <summary>A ref id without its member part (".Outputs[...]" ...).</summary>
    private static string ComponentPath(string refId)
    {
        var end = ComponentMemberMarkers.Select(m => refId.IndexOf(m, StringComparison.Ordinal)).Where(i => i >= 0).DefaultIfEmpty(refId.Length).Min();
        return refId[..end];
    }

    /// <summary>The component's own name from its ref id, as written ("Derived Column 2").</summary>
    public static string GetRawComponentNameFromRefId(string refId)
    {
        var path = ComponentPath(refId ?? string.Empty);
        return path[(path.LastIndexOf(RefIdSeparator) + 1)..];
    }

    /// <summary>The component's name from its ref id, sanitized.</summary>
    public static string GetComponentNameFromRefId(string refId) => SanitizeName(GetRawComponentNameFromRefId(refId));

    /// <summary>The ref id's path below the package ("Package\\For Loop" gives "For Loop").</summary>
    public static string GetComponentNameWithoutPackage(string refId)
    {
        var path = ComponentPath(refId ?? string.Empty);
        var separator = path.IndexOf(RefIdSeparator);
        return separator < 0 ? path : path[(separator + 1)..];
    }

    /// <summary>The package segment of a component's ref id.</summary>
    public static string PackageNameFromComponentRefId(string refId)
    {
        var path = refId ?? string.Empty;
        var separator = path.IndexOf(RefIdSeparator);
        return separator < 0 ? ComponentPath(path) : path[..separator];
    }

    /// <summary>The variable scopes of an executable, outermost first: its ref id's containers below the package, sanitized.</summary>
    public static List<string> BuildScopeHierarchy(string refId)
        => ComponentPath(refId ?? string.Empty).Split(RefIdSeparator).Skip(1).Select(SanitizeName).ToList();

    /// <summary>Splits "[db].[schema].[table]" at the dots outside [], "" and `` delimiters.</summary>
    public static string[] SplitQualifiedName(string qualifiedName)
    {
        var parts = new List<string>();
        var current = new StringBuilder();
        char? closing = null;
        foreach (var character in qualifiedName ?? string.Empty)
        {
            if (closing is null && character == '.') { parts.Add(current.ToString()); current.Clear(); continue; }
            if (closing is null && character is '[' or '"' or '`') closing = character == '[' ? ']' : character;
            else if (character == closing) closing = null;
            current.Append(character);
        }
        parts.Add(current.ToString());
        return parts.ToArray();
    }

    /// <summary>A name part without its delimiters ([x], "x", `x`) and surrounding blanks.</summary>
    public static string CleanIdentifierDelimiters(string namePart)
        => (namePart ?? string.Empty).Trim().Trim('[', ']', '"', '`');

    /// <summary>Runs of white space become one '_'.</summary>
    public static string ReplaceWhiteSpacesWithUnderscores(this string name) => Regex.Replace(name ?? string.Empty, @"\s+", "_");

    /// <summary>A data flow's object name: the package's object name (when scoped), '_', the data flow's name, sanitized.</summary>
    public static string DataFlowObjectName(string? scopedPackageName, string dataFlowName)
        => string.IsNullOrEmpty(scopedPackageName)
            ? SanitizeName(dataFlowName ?? string.Empty)
            : $"{ObjectPackageName(scopedPackageName)}_{SanitizeName(dataFlowName ?? string.Empty)}";

    /// <summary>The procedure name of a data flow's Snowflake Scripting output.</summary>
    public static string FormatDataFlowProcedureName(string dataFlowObjectName) => GetFormattedSsisIdentifier(dataFlowObjectName);

    /// <summary>The Data Source of an Excel connection string, unquoted; null when it has none.</summary>
    public static string? ExtractExcelDataSource(string? connectionString)
    {
        var match = Regex.Match(connectionString ?? string.Empty, @"(?:^|;)\s*Data Source\s*=\s*(?:""([^""]*)""|([^;]*))", RegexOptions.IgnoreCase);
        if (!match.Success) return null;
        var value = (match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value).Trim();
        return value.Length == 0 ? null : value;
    }

    /// <summary>An Excel OpenRowset ("Sheet1$", "[Sheet1$]", "'My Sheet$'") as the sheet's name; null stays null.</summary>
    public static string? CleanExcelSheetName(string? openRowset)
        => openRowset?.Trim().Trim('[', ']').Trim('\'', '"').TrimEnd('$');

    /// <summary>A rowset (table) name held in a variable ("[dbo].[Orders]") as a model name: its last part, undelimited.</summary>
    public static string GetNormalizedRowsetValue(string rowset)
        => CleanIdentifierDelimiters(SplitQualifiedName(rowset)[^1]);

    /// <summary>A bound variable ("$Package::Param", "User::Var", "@[User::Var]") as its Snowflake name ("Package_Param").</summary>
    public static string ConvertBindedVariableToSnowflakeReference(string variableReference)
    {
        var reference = (variableReference ?? string.Empty).Trim();
        if (reference.StartsWith("@[", StringComparison.Ordinal) && reference.EndsWith(']')) reference = reference[2..^1];
        var separator = reference.IndexOf("::", StringComparison.Ordinal);
        var name = separator < 0 ? reference : $"{reference[..separator].TrimStart('$')}_{reference[(separator + 2)..]}";
        return name.Replace(' ', '_');
    }
}
