/*
 * Tracks file counts, sizes, lines of code and not-generated files for each file extension kind.
 * It also reports whether the total size or the file quantity exceeds its limits.
 */
namespace Miberia.Snow.Assessment;
public interface IAssessmentFileCalculator
{
    long TotalSize { get; }
    int TotalFiles { get; }
    int TotalFilesNotGenerated { get; }
    bool IsEmptyFile(string path);
    int GetCount(FileExtensions kind);
    long GetSize(FileExtensions kind);
    string GetFormattedSize(FileExtensions? kind = null, bool forceMb = false);
    bool ExceedsSize();
    bool ExceedsQuantity();
    void AddParsedFile();
    void AddFileNotGenerated(string file);
    void AddLinesOfCode(string file, int lines);
    int GetFilesNotGenerated(FileExtensions kind);
    int GetFileLinesOfCode(FileExtensions kind);
    /// <summary>
    /// quantity defaults to 1, so a single call with just a name registers one file.
    /// </summary>
    void AddFile(string fileName, int quantity = 1);
    void AddUnrecognizedElement(int linesOfCode, FileExtensions fileExtension);
}
