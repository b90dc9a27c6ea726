/*
 * String helpers for dotted Python names: joining and splitting qualified names, deriving a
 * package name from a file path relative to a root folder, and trimming the marker segments
 * $stdlib, $builtins, __init__ and _SpecialErrorPackage.
 */
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public static class NamesHelper
{
    public const string InitModuleName = "__init__";

    /// <summary>
    /// A null or empty qualifiedName gives name alone, so ("", "x") gives "x" while ("a.b", "x")
    /// gives "a.b.x".
    /// </summary>
    public static string ConcatQualifiedName(string qualifiedName, string name)
    {
        return string.IsNullOrEmpty(qualifiedName)
            ? name
            : qualifiedName + "." + name;
    }

    /// <summary>
    /// Empty segments are dropped, so "a.b." returns "b"; a name with no dot is returned unchanged.
    /// </summary>
    public static string? GetNameWithoutPrefixes(string name)
    {
        if (name == null)
        {
            return null;
        }

        return IsCompoundName(name)
            ? name.Split(".", StringSplitOptions.RemoveEmptyEntries).LastOrDefault()
            : name;
    }

    public static bool IsCompoundName(string? name)
    {
        return name != null && name.Contains(".");
    }

    /// <summary>
    /// Both paths are normalized before they are compared. Under the root, diffIndex counts the
    /// separators in the normalized root and that many leading segments are skipped: with root
    /// "/src/" (two separators) and file "/src/pkg/mod.py", the segments are "", "src", "pkg",
    /// "mod", and skipping two gives "pkg.mod". Outside the root the volume separator is removed
    /// and every segment is kept.
    /// </summary>
    public static string GetPackageName(string filePath, string rootFolderPath)
    {
        filePath = PathsHelper.NormalizePath(filePath);
        rootFolderPath = PathsHelper.NormalizeFolderPath(rootFolderPath);
        var moduleFullPath = Path.ChangeExtension(filePath, null);
        var diffIndex = 0;
        if (moduleFullPath.StartsWith(rootFolderPath))
        {
            diffIndex = rootFolderPath.Count(c => c == Path.DirectorySeparatorChar);
        }
        else
        {
            moduleFullPath = moduleFullPath.Replace(Path.VolumeSeparatorChar.ToString(), string.Empty);
        }

        return string.Join(".",
            moduleFullPath
                .Split(Path.DirectorySeparatorChar)
                .Skip(diffIndex));
    }

    /// <summary>
    /// Any name starting with $builtins gives an empty list. Otherwise a leading $stdlib segment
    /// and a trailing __init__ segment are dropped, so "$stdlib.os.__init__" gives ["os"].
    /// </summary>
    public static IList<string> GetScopedPackageNames(string currentPackageName)
    {
        var currentPartNames = currentPackageName.Split('.').ToList();
        if (!currentPackageName.StartsWith("$builtins"))
        {
            if (currentPartNames.FirstOrDefault().Equals("$stdlib"))
            {
                // The Default namespace does not provide any additional information, just adds padding.
                currentPartNames.RemoveAt(0);
            }

            if (currentPartNames.Last() == NamesHelper.InitModuleName)
            {
                // The __init__ module does not provide any additional information, just adds padding.
                currentPartNames.RemoveAt(currentPartNames.Count - 1);
            }
        }
        else
        {
            currentPartNames.Clear();
        }

        return currentPartNames;
    }

    public static string GetScopedPackageName(string packageName)
    {
        return string.Join(".", GetScopedPackageNames(packageName));
    }

    /// <summary>
    /// A null packageName gives false, because the null-conditional yields null, which never equals
    /// "__init__".
    /// </summary>
    public static bool IsInitModule(string? packageName)
    {
        return packageName?.Split('.').Last() == InitModuleName;
    }

    /// <summary>
    /// Matches the bare marker or any name under it, but not a name such as "_SpecialErrorPackageX"
    /// that only shares its leading letters.
    /// </summary>
    public static bool IsSpecialErrorPackage(string fullName)
    {
        return fullName.StartsWith("_SpecialErrorPackage.") ||
               fullName == "_SpecialErrorPackage";
    }

    /// <summary>
    /// Only the prefix with its trailing dot is removed, so the bare "_SpecialErrorPackage" is
    /// returned unchanged.
    /// </summary>
    public static string TrimStartSpecialErrorPackage(this string fullName)
    {
        var prefix = "_SpecialErrorPackage.";
        var result = fullName;
        if (fullName.StartsWith(prefix))
        {
            result = fullName.Substring(prefix.Length);
        }

        return result;
    }
}
