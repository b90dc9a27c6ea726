/*
 * Row for a file left out of the assessment, holding its path, its reason and its size already
 * turned into readable text. The Name attributes give the CsvHelper column headers, and GetAsList
 * returns the same three values in that order.
 */
using System;
using System.Collections.Generic;
using CsvHelper.Configuration.Attributes;
using CsvHelper.TypeConversion;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class UnassessedScopeFileRow : DocxRow
{
    private static readonly string[] BytesSuffixes = { "B", "KB", "MB", "GB", "TB", "PB" };
    private const int Kilobyte = 1024;
    private const int BytesLimit = 1;

    public UnassessedScopeFileRow(string filePath, decimal fileSize, string reason)
    {
        FilePath = filePath;
        FileSize = HumanReadableFileSize(fileSize);
        Reason = reason;
    }

    [Name("File Path/Name")]
    public string FilePath { get; }

    [Name("File Size")]
    public string FileSize { get; }

    [Name("Reason")]
    public string Reason { get; }

    public override IList<string> GetAsList()
    {
        return new List<string> { FilePath, FileSize, Reason };
    }

    /// <summary>
    /// Divides by 1024 while the rounded quotient is at least 1. For example, 1500 gives 1.46,
    /// which rounds to 1, so the result is "1.5 KB". Math.Round on decimal rounds halves to even,
    /// so 512 gives 0.5, which rounds to 0, and stays "512.0 B".
    /// </summary>
    private static string HumanReadableFileSize(decimal fileSize)
    {
        var num = 0;
        while (Math.Round(fileSize / Kilobyte) >= decimal.One)
        {
            fileSize /= Kilobyte;
            num++;
        }

        return string.Format("{0:n1} {1}", fileSize, BytesSuffixes[num]);
    }
}
