/*
 * Records a DSX arrange run's audit outcomes as rows in one CSV file. Each public method fixes the
 * RecordType column and maps its arguments onto the Kind, Name and Detail columns, with an empty
 * string for any column it does not use. All of them go through WriteRow, which opens the writer
 * and writes the header row before the first data row. Dispose closes the writer; after that, a
 * later row opens a new writer on the same path.
 */
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Appends the audit rows for one DSX arrange run to a per-run CSV, created on
/// the first row so a clean or non-DSX run leaves no empty artefact behind.
/// </summary>
public sealed class DsxArrangeReportWriter : IDisposable
{
    private readonly IFileSystemService fileSystem;
    private readonly string reportPath;
    /// <summary>
    /// Stays null until the first row is written, and is reset to null by Dispose.
    /// </summary>
    private TextWriter? writer;

    public DsxArrangeReportWriter(IFileSystemService fileSystem, string reportsPath, string timestamp)
    {
        this.fileSystem = fileSystem;
        // For example, timestamp "_01" under reports path R gives R/DsxArrange_01.csv.
        reportPath = fileSystem.PathCombine(reportsPath, $"DsxArrange{timestamp}.csv");
    }

    public void RejectedFile(string sourceFile, DsxRejectionReason reason)
        => WriteRow(sourceFile, "RejectedFile", string.Empty, string.Empty, reason.ToString());

    public void UnitNotWritten(string sourceFile, DsxUnitKind kind, string name, string detail)
        => WriteRow(sourceFile, "UnitNotWritten", kind.ToString(), name, detail);

    public void NameSubstitution(string sourceFile, DsxUnitKind kind, string name, string writtenFileName)
        => WriteRow(sourceFile, "NameSubstitution", kind.ToString(), name, writtenFileName);

    public void RequirementCatalogueAbsent(string sourceFile, string requirementKind, int unresolvedCount)
        => WriteRow(sourceFile, "RequirementCatalogueAbsent", requirementKind, string.Empty, unresolvedCount.ToString());

    public void RequirementNameNotFound(string sourceFile, string requirementKind, string name)
        => WriteRow(sourceFile, "RequirementNameNotFound", requirementKind, name, string.Empty);

    public void Dispose()
    {
        writer?.Dispose();
        // Clearing the field lets a second Dispose do nothing.
        writer = null;
    }

    private void WriteRow(string sourceFile, string recordType, string kind, string name, string detail)
    {
        if (writer is null)
        {
            // GetDirectoryName may return null, so an empty string is passed in that case.
            fileSystem.CreateDirectory(fileSystem.GetDirectoryName(reportPath) ?? string.Empty);
            writer = fileSystem.CreateFileWriter(reportPath);
            writer.WriteLine("SourceFile,RecordType,Kind,Name,Detail");
        }

        writer.WriteLine(string.Join(
            ',',
            CsvField(sourceFile),
            CsvField(recordType),
            CsvField(kind),
            CsvField(name),
            CsvField(detail)));
    }

    /// <summary>
    /// Quotes a field only when it holds a comma, quote or line break, and doubles any inner
    /// quotes: a"b,c becomes "a""b,c".
    /// </summary>
    private static string CsvField(string value)
        => value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0
            ? "\"" + value.Replace("\"", "\"\"") + "\""
            : value;
}
