/*
 * Writes a CSV report with one row per arranged element that carries parse errors, giving its
 * source, destination, error count and messages. The header row is always written, so input
 * without errors yields a header-only file. The text is written as UTF-8 without a byte order
 * mark.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.Text;

namespace Snowflake.SnowConvert.Arrange;

public sealed class TSqlErrorReportWriter
{
    private const string Header = "FILE_NAME,EXTRACTED,COUNT,ERRORS";
    private readonly IFileSystem fileSystem;
    private readonly string newLine;

    public TSqlErrorReportWriter(IFileSystem fileSystem, string newLine)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(newLine);
        this.fileSystem = fileSystem;
        this.newLine = newLine;
    }

    public void Write(string file, IEnumerable<ArrangedElement> elements)
    {
        ArgumentNullException.ThrowIfNull(elements);
        var builder = new StringBuilder();
        builder.Append(Header).Append(newLine);

        foreach (ArrangedElement element in elements
            .Where(element => element.Errors.Count > 0))
        {
            // Commas inside each message become semicolons so the message fields after COUNT stay
            // separable, e.g. "a, b" is written as "a; b".
            string errors = string.Join(",", element.Errors.Select(error => error.Replace(",", ";", StringComparison.Ordinal)));
            string count = element.Errors.Count.ToString(CultureInfo.InvariantCulture);
            builder.Append($"{element.Source},{element.Destination},{count},{errors}").Append(newLine);
        }
        fileSystem.File.WriteAllText(file, builder.ToString(), new UTF8Encoding(false));
    }
}
