namespace Miberia.Common.Utils.CsvUtils;

/// <summary>
/// Reads the objects of a CSV file through a converter; the header row is skipped when the
/// converter says the file has one.
/// </summary>
public static class CsvObjectReader<T>
{
    /// <summary>
    /// Reads as the sequence is enumerated; the file is closed when enumeration ends.
    /// </summary>
    public static IEnumerable<T> ReadAll(string filePath, ITableRecordConverter<T> converter)
    {
        using var reader = new CsvReader(filePath);
        if (converter.UseHeader)
        {
            reader.ReadRow();
        }

        foreach (var row in reader.ReadToEnd())
        {
            yield return converter.StringArrayToObject(row);
        }
    }
}
