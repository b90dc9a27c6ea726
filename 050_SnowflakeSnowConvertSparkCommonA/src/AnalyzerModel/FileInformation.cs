/*
 * Describes one input file: its name, path, extension, technology, size and line count, plus a
 * parse result and notebook sizing statistics that can be replaced later. For notebooks the line
 * count is not fixed at construction: once the sizing statistics are replaced, UpdateLinesOfCode
 * recomputes it from the per-language counts. Other non-notebook files can be built through a
 * factory that fills in zero lines and zero characters.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

public class FileInformation
{
    public string Name { get; }
    public string Fullname { get; }
    public string Extension { get; }
    public bool IsNotebook { get; }
    public bool IsProjectConfigurationFile { get; }
    public int LinesOfCode { get; private set; }
    public long Size { get; }
    public int CharacterLength { get; }
    public ParseResult ParseResult { get; set; }
    public Technology Technology { get; }
    public ISizingStats SizingStats { get; set; }
    public bool Ignored { get; set; }

    public FileInformation(
        string name,
        string fullname,
        bool isNotebook,
        bool isProjectConfigurationFile,
        int linesOfCode,
        long size,
        int characterLength,
        Technology technology,
        bool ignored,
        ParseResult parseResult = ParseResult.NOT_PARSED
    )
    {
        Name = name;
        Fullname = fullname;
        // Path.GetExtension keeps the leading dot, so "src/job.py" yields ".py", and a path with
        // no extension yields an empty string.
        Extension = Path.GetExtension(fullname);
        IsNotebook = isNotebook;
        IsProjectConfigurationFile = isProjectConfigurationFile;
        LinesOfCode = linesOfCode;
        Size = size;
        CharacterLength = characterLength;
        Technology = technology;
        ParseResult = parseResult;
        // Starts each file with an all-zero SizingStats so SizingStats is never null before a
        // caller supplies real statistics.
        SizingStats = new SizingStats();
        Ignored = ignored;
    }

    /// <summary>
    /// Only notebooks are recounted, as the sum of the Scala, Python and SQL line counts; cell
    /// counts are not included. For example, 10 Scala, 25 Python and 5 SQL lines give 40.
    /// Non-notebook files keep the count passed to the constructor.
    /// </summary>
    public void UpdateLinesOfCode()
    {
        if (!IsNotebook)
        {
            return;
        }
        var newLOCValue = SizingStats.ScalaLOCCount + SizingStats.PythonLOCCount + SizingStats.SqlLOCCount;
        LinesOfCode = newLOCValue;
    }

    /// <summary>
    /// Builds a non-notebook entry with zero lines and characters, leaving the parse result at
    /// NOT_PARSED.
    /// </summary>
    public static FileInformation OtherFileInformation(string name, string fullname, bool isProjectConfigurationFile, long size, Technology technology, bool ignored)
    {
        return new FileInformation(name: name,
            fullname: fullname,
            isNotebook: false,
            isProjectConfigurationFile: isProjectConfigurationFile,
            linesOfCode: 0,
            characterLength: 0,
            size: size,
            technology: technology,
            ignored: ignored
        );
    }

}
