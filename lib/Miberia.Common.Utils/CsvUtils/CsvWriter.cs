// Part of Miberia.Common.Utils (own library the first commit uses but does not hold): the writer of
// plain rows of fields, as 008's report writers call it (CsvWriter.WriteAll(path, rows)).
namespace Miberia.Common.Utils.CsvUtils;

public static class CsvWriter
{
    /// <summary>
    /// Writes <paramref name="rows"/> to a new file at <paramref name="filePath"/> (replacing one that
    /// is there), one line per row, fields formatted as <see cref="CsvFormat"/> writes them.
    /// </summary>
    public static void WriteAll(string filePath, IEnumerable<string[]> rows)
    {
        var directory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        using var writer = new StreamWriter(filePath, append: false, CsvFormat.Encoding);
        foreach (var row in rows)
        {
            writer.WriteLine(CsvFormat.FormatRow(row));
        }
    }
}
