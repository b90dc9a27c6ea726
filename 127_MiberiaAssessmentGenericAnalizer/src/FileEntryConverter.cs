/*
 * Maps a FileEntry to and from a ten-column CSV row for the files inventory, in the order that
 * ColumnNames gives. On write, Analyzed becomes OK or FAILED and the binary classification becomes
 * its enum name. On read both are reversed, so any status text other than exactly OK reads back as
 * not analyzed.
 */
namespace Miberia.Assessment.GenericAnalizer
{
    using System;

    using Miberia.Assessment.GenericScanner.Common;
    using Miberia.Common.Utils.CsvUtils;

    public class FileEntryConverter : ITableRecordConverter<FileEntry>
    {
        public bool UseHeader { get; set; } = true;

        /// <summary>
        /// These headers must stay in the same order as the array positions used by both conversion
        /// methods.
        /// </summary>
        public string[] ColumnNames { get; set; } = new string[] { "FileName", "Extension", "Technology", "Status", "isBinary", "Bytes", "ContentType", "ContentLines", "CommentLines", "BlankLines" };

        public string[] ObjectToStringArray(FileEntry obj)
        {
            var status = obj.Analyzed ? "OK" : "FAILED";
            var isbinstr = obj.IsBinaryFile.ToString();
            return new string[]
            {
                obj.FileName,
                obj.Extension,
                obj.Technology,
                status,
                isbinstr,
                obj.Bytes.ToString(),
                obj.ContentType,
                obj.ContentLines.ToString(),
                obj.CommentLines.ToString(),
                obj.BlankLines.ToString(),
            };
        }

        public FileEntry StringArrayToObject(string[] value)
        {
            // The classification is parsed ignoring case. A non-numeric count or an unrecognised
            // classification name throws, and a row with fewer than ten fields throws
            // IndexOutOfRangeException.
            return new FileEntry
            {
                FileName = value[0],
                Extension = value[1],
                Technology = value[2],
                Analyzed = value[3] == "OK",
                IsBinaryFile = (EntryBinaryClassification)Enum.Parse(typeof(EntryBinaryClassification), value[4], true),
                Bytes = Convert.ToInt64(value[5]),
                ContentType = value[6],
                ContentLines = Convert.ToInt64(value[7]),
                CommentLines = Convert.ToInt64(value[8]),
                BlankLines = Convert.ToInt64(value[9]),
            };
        }
    }
}
