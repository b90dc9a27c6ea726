/*
 * Holds one file's inventory record: its size, line counts, content type, extension, binary
 * classification, technology and whether analysis succeeded.
 */
using Snowflake.Assessment.GenericScanner.Common;

namespace Snowflake.Assessment.GenericAnalizer;

public class FileEntry
{
    public long Bytes { get; set; }
    /// <summary>
    /// File comment lines
    /// </summary>
    public long CommentLines { get; set; }
    public long ContentLines { get; set; }
    public long BlankLines { get; set; }
    public string ContentType  { get; set; }
    public string Extension { get; set; }
    public string FileName { get; set; }
    public EntryBinaryClassification IsBinaryFile { get; set; }
    public bool Analyzed { get; set; }
    public string Technology { get; set; }
    public FileEntry()
    {
        BlankLines = 0;
        Bytes = 0;
        CommentLines = 0;
        ContentLines = 0;
        ContentType = string.Empty;
        Extension = string.Empty;
        FileName = string.Empty;
        IsBinaryFile = EntryBinaryClassification.UNKNOWN;
        // An entry starts as analyzed, and strings start empty rather than null; the analyzer sets
        // this to false only when counting throws.
        Analyzed = true;
        Technology = string.Empty;
    }
    
}
