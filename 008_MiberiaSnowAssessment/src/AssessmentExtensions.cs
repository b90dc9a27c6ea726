/*
 * Helpers over the assessment model, its detailed conversion entries, object summaries, types and
 * file paths. Entry helpers read named values from each entry's AdditionalDetails text map; some
 * fall back to "N/A", "OTHER", -1 or 0, while others index or parse directly. Top-level queries
 * chain: GetDetailedEntriesWithAdditionalDetails feeds GetTopLevelObjects, which the predicate,
 * line-count and effort overloads filter or project. Summary helpers read the summary key, and the
 * path helpers derive relative paths and directories.
 */
namespace Miberia.Snow.Assessment;

using Miberia.AnsiSql.SymbolTable;
using System.Linq;
using System.Linq.Expressions;
using global::Miberia.Assessment.AssessmentMode.Interfaces;
using global::Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reflection;

public static class AssessmentExtensions
{
    /// <summary>
    /// Yields each top-level entry's TotalLineCount, in entry order.
    /// </summary>
    public static IEnumerable<int> GetTopLevelObjectsLinesOfCode(this IAssessmentModeModel model, Func<IDetailedConversionEntry, bool> predicate, bool ignoreOutOfScopeUnits = false)
    {
        return model.GetTopLevelObjects(predicate, ignoreOutOfScopeUnits).Select(entry => entry.NodeConversionSummary.TotalLineCount);
    }

    /// <summary>
    /// Each value comes from GetObjectEffort, so an entry without a numeric SizeEffort makes
    /// enumeration throw.
    /// </summary>
    public static IEnumerable<double> GetTopLevelObjectEfforts(this IAssessmentModeModel model, Func<IDetailedConversionEntry, bool> predicate, bool ignoreOutOfScopeUnits = false)
    {
        return model.GetTopLevelObjects(predicate, ignoreOutOfScopeUnits).Select(entry => entry.GetObjectEffort());
    }

    public static IEnumerable<IDetailedConversionEntry> GetTopLevelObjects(this IAssessmentModeModel model, Func<IDetailedConversionEntry, bool> predicate, bool ignoreOutOfScopeUnits = false)
    {
        return model.GetTopLevelObjects(ignoreOutOfScopeUnits).Where(predicate);
    }

    public static IEnumerable<IDetailedConversionEntry> GetTopLevelObjects(this IAssessmentModeModel model, bool ignoreOutOfScopeUnits = false)
    {
        // Passing Unit makes the category test true for any entry that gets that far. This
        // therefore keeps every entry with details that is not embedded and, when asked, not out
        // of scope.
        return model.GetDetailedEntriesWithAdditionalDetails().Where(conversionEntry => conversionEntry.IsTopLevelOfCategory(TopLevelCategory.Unit, ignoreOutOfScopeUnits));
    }

    public static IEnumerable<IDetailedConversionEntry> GetDetailedEntriesWithAdditionalDetails(this IAssessmentModeModel model)
    {
        // Uses the model's own list when it provides one; otherwise drops entries whose
        // AdditionalDetails is null.
        return model is IDetailedEntriesWithAdditionalDetails detailedEntriesWithAdditionalDetails
            ? detailedEntriesWithAdditionalDetails.DetailedConversionEntriesWithAdditionalDetails
            : model.DetailedConversionEntries.Where(conversionEntry => conversionEntry.AdditionalDetails != null);
    }

    public static bool IsTopLevelOfCategory(this IDetailedConversionEntry detailedConversionEntry, TopLevelCategory topLevelCategory, bool ignoreOutOfScopeUnits = false)
    {
        // Entries without details, or marked embedded, are never top level of any category.
        if (detailedConversionEntry.AdditionalDetails is null || detailedConversionEntry.IsEmbedded)
        {
            return false;
        }

        // IsOutOfScope is read only when filtering is requested. bool.Parse accepts "True" or
        // "false" in any case and throws on other text.
        if (ignoreOutOfScopeUnits && bool.Parse(detailedConversionEntry.AdditionalDetails["IsOutOfScope"]))
        {
            return false;
        }

        // The entry's ObjectCategory must equal the category's text form exactly, case included.
        // Unit accepts any category, even a missing one.
        return detailedConversionEntry.GetObjectCategory().Equals(topLevelCategory.ToText())
               || topLevelCategory == TopLevelCategory.Unit;
    }

    public static string GetSize(this IDetailedConversionEntry detailedConversionEntry)
    {
        // "N/A" when the entry has no Size detail.
        return !detailedConversionEntry.AdditionalDetails.TryGetValue("Size", out var size) ? "N/A" : size;
    }

    public static string GetCodeUnitType(this IDetailedConversionEntry detailedConversionEntry)
    {
        // "OTHER" when CodeUnit is missing or null.
        return detailedConversionEntry.AdditionalDetails.TryGetValue("CodeUnit", out var codeUnit) && codeUnit is not null ? codeUnit : "OTHER";
    }

    public static double GetObjectEffort(this IDetailedConversionEntry detailedConversionEntry)
    {
        var conversionRate = detailedConversionEntry.LoCConversionRate;
        // Throws when "SizeEffort" is missing or not a number; parsing uses the invariant culture.
        var objectSizeEffort = double.Parse(detailedConversionEntry.GetObjectSizeEffort(), System.Globalization.CultureInfo.InvariantCulture);
        // The converted share is taken off the size effort: with SizeEffort "10" and a rate of
        // 0.25, the result is 10 - 2.5 = 7.5.
        return objectSizeEffort - (objectSizeEffort * conversionRate);
    }

    public static bool IsKnownTopLevelCodeUnit(this IDetailedConversionEntry detailedConversionEntry)
    {
        // Any code unit type except FROM, in any case, counts as known. A missing type reads as
        // OTHER and so also counts as known.
        return !detailedConversionEntry.GetCodeUnitType().Equals("FROM", StringComparison.OrdinalIgnoreCase);
    }

    public static IEnumerable<IDetailedConversionEntry> GetKnownTopLevelCodeUnits(this IAssessmentModeModel model)
    {
        return model.GetTopLevelObjects().Where(x => x.IsKnownTopLevelCodeUnit());
    }

    public static string GetObjectSizeEffort(this IDetailedConversionEntry detailedConversionEntry)
    {
        return detailedConversionEntry.AdditionalDetails["SizeEffort"];
    }

    public static int GetObjectStartLine(this IDetailedConversionEntry detailedConversionEntry)
    {
        // -1 marks a line number that is not an integer; GetObjectEndLine below does the same for
        // the end line.
        if (!int.TryParse(detailedConversionEntry.AdditionalDetails["LineNumber"], out var lineNumber))
        {
            return -1;
        }

        return lineNumber;
    }

    public static int GetObjectEndLine(this IDetailedConversionEntry detailedConversionEntry)
    {
        if (!int.TryParse(detailedConversionEntry.AdditionalDetails["EndLineNumber"], out var endLineNumber))
        {
            return -1;
        }

        return endLineNumber;
    }

    public static string GetObjectId(this IDetailedConversionEntry detailedConversionEntry)
    {
        return detailedConversionEntry.AdditionalDetails["CodeUnitId"];
    }

    public static int GetConversionErrors(this IDetailedConversionEntry detailedConversionEntry)
    {
        // Text that is not an integer counts as zero errors.
        if (!int.TryParse(detailedConversionEntry.AdditionalDetails["ConversionErrors"], out var errors))
        {
            return 0;
        }
        return errors;
    }

    public static string GetRelativePath(this string inputFolderPath, string parentPath)
    {
        // Either path null gives an empty string; equal paths give the last segment of the path.
        if (inputFolderPath == null || parentPath == null)
        {
            return string.Empty;
        }

        if (inputFolderPath.Equals(parentPath))
        {
            return Path.GetFileName(parentPath);
        }

        // Removes one trailing separator so GetFileName returns the folder's own name rather than
        // an empty string.
        var inputFolderPathWithEndingSlash = inputFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? inputFolderPath.Remove(inputFolderPath.Length-1) : inputFolderPath;

        string inputFolderWithSeparator =
            Path.DirectorySeparatorChar + Path.GetFileName(inputFolderPathWithEndingSlash) + Path.DirectorySeparatorChar;

        // The last occurrence of the folder name wrapped in separators marks where the relative
        // part begins. With separator '/', input "/data/in/" and parent "/data/in/sub/a.sql", the
        // search text is "/in/", found at 5, so the result is "sub/a.sql".
        var lastIndex = parentPath.LastIndexOf(inputFolderWithSeparator, StringComparison.Ordinal);
        if (lastIndex == -1)
        {
            // When the folder name is not found, only the parent's last segment is returned.
            return Path.GetFileName(parentPath);
        }

        var relativePath = parentPath.Substring(lastIndex + inputFolderWithSeparator.Length);
        return relativePath;
    }

    public static string ReplaceFileName(this string originalPath, string newFileName)
    {
        // Keeps the directory and swaps the last segment; when there is no directory, the result
        // is just the new name.
        return Path.Combine(Path.GetDirectoryName(originalPath) ?? string.Empty, newFileName);
    }

    /// <summary>
    /// Gets the name of the object.
    /// </summary>
    /// <param name="summary">The object summary.</param>
    public static string GetName(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        return summary.GetKey().Name;
    }

    /// <summary>
    /// Gets the kind of the object file.
    /// </summary>
    /// <param name="summary">The object summary.</param>
    public static FileKind GetFileKind(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        return summary.GetFileExtension().GetKind();
    }

    /// <summary>
    /// Gets the file extension of the object file.
    /// </summary>
    /// <param name="summary">The object summary.</param>
    public static FileExtensions GetFileExtension(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        return summary.GetKey().Extension;
    }

    /// <summary>
    /// Determines whether this instance is embedded.
    /// </summary>
    /// <param name="summary">The object summary.</param>
    /// <returns>
    /// 	<c>true</c> if the specified summary is embedded; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsEmbedded(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        return summary.GetKey().IsEmbedded;
    }

    public static string GetCodeUnit(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        return summary.Key is CodeUnitSummaryKey key ? key.CodeUnit : string.Empty;
    }

    public static bool IsTopLevelCodeUnit(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        const string topLevelNesting = "1";
        // True only for a CodeUnitSummaryKey with a non-empty code unit and a nesting level that
        // is exactly the text "1".
        return summary.Key is CodeUnitSummaryKey codeUnitKey &&
               !string.IsNullOrEmpty(codeUnitKey.CodeUnit) &&
               codeUnitKey.NestingLevel == topLevelNesting;
    }

    public static IEnumerable<PropertyInfo> GetRelevantObjectProperties(this Type type)
    {
        // Only public properties that carry RelevanceAttribute are returned.
        return type.GetProperties()
            .Where((PropertyInfo property) => property.IsObjectRelevantCriteria());
    }

    public static string GetExecutionDirectory(this IPath path)
    {
        // Directory of the running assembly, read through the IPath abstraction, or an empty
        // string when there is none.
        return path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
    }

    private static bool IsObjectRelevantCriteria(this MemberInfo propertyInfo)
    {
        return propertyInfo.GetCustomAttribute(typeof(RelevanceAttribute)) is RelevanceAttribute;
    }

    private static ObjectSummaryKey GetKey(this Miberia.Assessment.AssessmentMode.Model.ObjectSummary summary)
    {
        // Cast without a check: a summary whose key is not an ObjectSummaryKey makes GetName,
        // GetFileExtension, GetFileKind and IsEmbedded throw InvalidCastException.
        return (ObjectSummaryKey)summary.Key;
    }

    private static string GetObjectCategory(this IDetailedConversionEntry detailedConversionEntry)
    {
        // A missing ObjectCategory reads as an empty string.
        if (!detailedConversionEntry.AdditionalDetails.TryGetValue("ObjectCategory", out var objectCategory))
        {
            return string.Empty;
        }

        return objectCategory;
    }
}
