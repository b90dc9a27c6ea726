/*
 * Turns the invalid-file sets of a finished validation into report rows, one row per file per
 * failed check, each with the relative path, the file's size on disk and a fixed reason label.
 * Rows come out grouped by check in a fixed order: encoding, extension, system object, ambiguous
 * comment. A file flagged by two checks appears twice. The file-format and extraction checks add
 * no rows because they keep no file lists.
 */
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.ScopeValidator.Results;

namespace Miberia.Snow.ScopeValidator.FilesOutScopeReport;

public static class FilesOutOfScopeInfo
{
    private const string EncodingReason = "Encoding (BOM not found)";
    /// <summary>
    /// Must stay equal to the reason text ValidatorInfoCollector filters on, or its extension query
    /// returns nothing.
    /// </summary>
    private const string ExtensionReason = "File Type";
    private const string SystemObjectReason = "System Object";
    private const string AmbiguousCommentReason = "Ambiguous Comment";

    public static IEnumerable<UnassessedScopeFileRow> GetRows(ref ScopeValidationInfo scopeValidationInfo, string inputPath)
    {
        var invalidFilesEncoding = scopeValidationInfo.EncodingValidationInfo.InvalidFiles.ToList();
        var invalidFilesExtension = scopeValidationInfo.ExtensionValidationInfo.InvalidFiles.ToList();
        var invalidFilesSystemObject = scopeValidationInfo.SystemObjectValidationInfo.InvalidFiles.ToList();
        var invalidFilesAmbiguousComment = scopeValidationInfo.AmbiguousCommentValidationInfo.InvalidFiles.ToList();

        var filesOutOfScopeRows = new List<UnassessedScopeFileRow>();
        FillFilesOutOfScopeRows(invalidFilesEncoding, inputPath, EncodingReason, ref filesOutOfScopeRows);
        FillFilesOutOfScopeRows(invalidFilesExtension, inputPath, ExtensionReason, ref filesOutOfScopeRows);
        FillFilesOutOfScopeRows(invalidFilesSystemObject, inputPath, SystemObjectReason, ref filesOutOfScopeRows);
        FillFilesOutOfScopeRows(invalidFilesAmbiguousComment, inputPath, AmbiguousCommentReason, ref filesOutOfScopeRows);

        return filesOutOfScopeRows;
    }

    private static void FillFilesOutOfScopeRows(IEnumerable<string> invalidFilePaths, string inputPath, string reason, ref List<UnassessedScopeFileRow> filesOutOfScopeRows)
    {
        filesOutOfScopeRows.AddRange(invalidFilePaths.Select(relativeFilePath =>
        {
            // Paths in the sets are relative to inputPath, so they are rejoined here to read the
            // size; FileInfo.Length throws if the file no longer exists.
            var fileInfo = new FileInfo(Path.Combine(inputPath, relativeFilePath));
            return new UnassessedScopeFileRow(relativeFilePath, fileInfo.Length, reason);
        }));
    }
}
