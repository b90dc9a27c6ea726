/*
 * Maps a FileEntry to and from the ten string columns of the file-inventory CSV, in the order
 * given by ColumnNames. Writing turns Analyzed into OK or FAILED and the binary classification
 * into its enum name. Reading reverses both, so a written row reads back to the same field values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Snowflake.Assessment.GenericScanner.Common;
using Miberia.Common.Utils.CsvUtils;

namespace Snowflake.Assessment.GenericAnalizer;

public class FileEntryConverter: ITableRecordConverter<FileEntry>
{
    public string[] ObjectToStringArray(FileEntry obj)
    {
        var status = obj.Analyzed ? "OK" : "FAILED";
        var isbinaryStr = obj.IsBinaryFile.ToString();
        var result = new[] {obj.FileName, obj.Extension, obj.Technology, status, isbinaryStr, obj.Bytes.ToString(), obj.ContentType, obj.ContentLines.ToString(), obj.CommentLines.ToString(), obj.BlankLines.ToString()};
        return result;
    }

    public FileEntry StringArrayToObject(string[] value)
    {
        // Expects at least ten columns in ColumnNames order; fewer columns throw, and so does
        // non-numeric text in a count column.
        var obj = new FileEntry
        {
            FileName = value[0],
            Extension = value[1],
            Technology = value[2],
            Analyzed = value[3] =="OK" ,
            IsBinaryFile = (EntryBinaryClassification)Enum.Parse(typeof(EntryBinaryClassification), value[4], ignoreCase: true),
            Bytes = Convert.ToInt64(value[5]),
            ContentType = value[6],
            ContentLines = Convert.ToInt64(value[7]),
            CommentLines = Convert.ToInt64(value[8]),
            BlankLines = Convert.ToInt64(value[9]),
        };
        return obj;
    }

    public bool UseHeader { get; set; } = true;
    public string[] ColumnNames { get; set; } = new []
    {
        "FileName", 
        "Extension", 
        "Technology",
        "Status",
        "isBinary",
        "Bytes",
        "ContentType",
        "ContentLines",
        "CommentLines",
        "BlankLines"
    };
}
