/*
 * Immutable facts about one input file. IsEmpty is true when either the size or the line count is
 * zero, so a default value also counts as empty.
 */
namespace Miberia.Snow.Assessment;

public struct SnowFileInfo
{
    public SnowFileInfo(FileExtensions kind, long size, string fileName, string path, int totalLines)
    {
        Kind = kind;
        Size = size;
        FileName = fileName;
        Path = path;
        TotalLines = totalLines;
    }

    public FileExtensions Kind { get; private set; }
    public long Size { get; private set; }
    public string FileName { get; private set; }
    public string Path { get; private set; }
    public int TotalLines { get; private set; }
    public bool IsEmpty => TotalLines == 0 || Size == 0;
}
