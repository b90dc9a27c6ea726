/*
 * Normalizes Spark full names by cutting off argument lists and bracketed generics, and by
 * removing the working folder names that SMA inserts.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public static class SparkFullNameUtils
{
    /// <summary>
    /// Arguments are cut first, then generics. For example, "a.b[Int](x: Int)" becomes "a.b[Int]"
    /// and then "a.b".
    /// </summary>
    public static string CleanFullName(string fullName)
    {
        var cleanFromArguments = RemoveArguments(fullName);
        return RemoveGenerics(cleanFromArguments);
    }

    public static string RemoveGenerics(string fullName)
    {
        // Each bracket group is removed along with one optional leading space, so "Map[K, V]"
        // gives "Map". Null or empty input returns null.
        return string.IsNullOrEmpty(fullName)
            ? null
            : Regex.Replace(fullName, @" ?\[.*?\]", string.Empty);
    }

    public static string RemoveArguments(this string fullname)
    {
        if (string.IsNullOrEmpty(fullname))
        {
            return null;
        }
        var cleanedName = fullname;
        // Everything from the first '(' onward is dropped. A name without '(' is returned
        // unchanged.
        var parenthesisIndex = fullname.IndexOf('(');
        if (parenthesisIndex >= 0)
        {
            cleanedName = fullname.Substring(0, parenthesisIndex);
        }

        return cleanedName;
    }

    /// <summary>
    /// Remove ConvertedNotebooksWorkingFolderName and DbcWorkingFolderName from full name while preserving rest of the path.
    /// These folders are added by SMA to organize files and should not be part of the normalized name.
    /// </summary>
    public static string GetNormalizedFullName(string fullName)
    {
        if (string.IsNullOrEmpty(fullName))
        {
            return fullName;
        }

        // Only the first match of each folder pattern is removed. Collapsing ".." afterwards
        // rejoins the dotted path, so "a.F.b" with F matching becomes "a..b" and then "a.b".
        var normalizedFullName = FolderNames.ConvertedNotebooksWorkingFolderName.Regex.Replace(fullName, string.Empty, 1);
        normalizedFullName = normalizedFullName.Replace("..", ".");
        normalizedFullName = FolderNames.DbcWorkingFolderName.Regex.Replace(normalizedFullName, string.Empty, 1);
        normalizedFullName = normalizedFullName.Replace("..", ".");
        return normalizedFullName;
    }
}
