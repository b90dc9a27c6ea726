namespace Miberia.Common.Utils.CsvUtils;

/// <summary>
/// Reads a CSV file row by row (see <see cref="CsvFormat"/> for the format).
/// </summary>
public sealed class CsvReader : IDisposable
{
    private readonly StreamReader reader;

    public CsvReader(string filePath)
    {
        reader = new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), CsvFormat.Encoding, detectEncodingFromByteOrderMarks: true);
    }

    public CsvReader(Stream stream)
    {
        reader = new StreamReader(stream, CsvFormat.Encoding, detectEncodingFromByteOrderMarks: true);
    }

    /// <summary>
    /// The next row, or null at the end of the file.
    /// </summary>
    public string[]? ReadRow() => CsvFormat.ReadRow(reader);

    /// <summary>
    /// The remaining rows, read as the sequence is enumerated.
    /// </summary>
    public IEnumerable<string[]> ReadToEnd()
    {
        while (ReadRow() is { } row)
        {
            yield return row;
        }
    }

    public void Dispose() => reader.Dispose();
}
