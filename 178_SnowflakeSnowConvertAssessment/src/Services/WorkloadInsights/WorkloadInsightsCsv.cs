using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Streams a headered query-history CSV row by row. Header names are matched case-insensitively;
/// a missing required column fails the read, a row that cannot be parsed is skipped with a warning.
/// </summary>
internal static class WorkloadInsightsCsv
{
    /// <summary>
    /// Calls <paramref name="parse"/> for every data row with a field accessor by column name.
    /// <paramref name="parse"/> returns a message to skip the row with a warning, or null.
    /// </summary>
    public static void Read(
        Stream stream,
        string path,
        string delimiter,
        IReadOnlyList<string> requiredColumns,
        Func<Func<string, string?>, string?> parse,
        Action<string> warn)
    {
        var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            Delimiter = delimiter,
            HasHeaderRecord = true,
            PrepareHeaderForMatch = args => args.Header.Trim().ToLowerInvariant(),
            MissingFieldFound = null,
            BadDataFound = null,
            DetectColumnCountChanges = false,
            TrimOptions = TrimOptions.Trim,
        };

        using var reader = new StreamReader(stream);
        using var csv = new CsvReader(reader, configuration);
        if (!csv.Read() || !csv.ReadHeader())
        {
            // An empty file holds no rows; there is nothing to aggregate.
            return;
        }

        var header = (csv.HeaderRecord ?? [])
            .Select((name, index) => (Name: name.Trim().ToLowerInvariant(), Index: index))
            .GroupBy(column => column.Name, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.First().Index, StringComparer.Ordinal);
        var missing = requiredColumns.Where(column => !header.ContainsKey(column.ToLowerInvariant())).ToList();
        if (missing.Count > 0)
        {
            throw new InvalidDataException(
                $"'{Path.GetFileName(path)}' is missing required column(s): {string.Join(", ", missing)}.");
        }

        while (csv.Read())
        {
            string? Field(string column)
            {
                if (!header.TryGetValue(column.ToLowerInvariant(), out var index) || index >= csv.Parser.Count)
                {
                    return null;
                }

                var value = csv.GetField(index);
                return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            }

            var problem = parse(Field);
            if (problem is not null)
            {
                warn($"{Path.GetFileName(path)} line {csv.Parser.RawRow}: {problem}; row skipped.");
            }
        }
    }

    public static bool TryParseTimestamp(string? value, out DateTime timestamp) =>
        DateTime.TryParse(
            value,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
            out timestamp);

    public static bool TryParseLong(string? value, out long number) =>
        long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);

    public static bool TryParseDecimal(string? value, out decimal number) =>
        decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
}
