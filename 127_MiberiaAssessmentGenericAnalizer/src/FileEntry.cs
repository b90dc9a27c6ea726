/*
 * Holds one file's inventory record: its name, extension, size, line counts, content type,
 * technology, binary classification and whether analysis succeeded. The analyzer fills it,
 * FileEntryConverter turns it into a CSV row, and it is copied into the code model.
 */
namespace Miberia.Assessment.GenericAnalizer
{
    using Miberia.Assessment.GenericScanner.Common;

    public class FileEntry
    {
        public long Bytes { get; set; }

        public long CommentLines { get; set; }

        public long ContentLines { get; set; }

        public long BlankLines { get; set; }

        public string ContentType { get; set; }

        public string Extension { get; set; }

        public string FileName { get; set; }

        public EntryBinaryClassification IsBinaryFile { get; set; }

        public bool Analyzed { get; set; }

        public string Technology { get; set; }

        public FileEntry()
        {
            this.BlankLines = 0;
            this.Bytes = 0;
            this.CommentLines = 0;
            this.ContentLines = 0;
            this.ContentType = string.Empty;
            this.Extension = string.Empty;
            this.FileName = string.Empty;
            this.IsBinaryFile = EntryBinaryClassification.Unknown;
            // Analyzed starts true. The analyzer sets it to false only when counting throws, so
            // skipped or oversized files still read as analyzed.
            this.Analyzed = true;
            this.Technology = string.Empty;
        }
    }
}
