/*
 * Writes a list of string dictionaries to a CSV file with invariant culture. It returns true on
 * success, and false after logging on empty input or any exception.
 */
using System.Globalization;
using CsvHelper;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.Controller.Services;

public class CsvService : ICsvService
{
    private readonly ILogger? logger;

    public CsvService(ILogger? logger)
    {
        this.logger = logger;
    }

    public async Task<bool> WriteToCsvAsync(string filePath, List<Dictionary<string, string>> data)
    {
        if (data == null || data.Count == 0)
        {
            this.logger?.LogWarning("No data to write to CSV file.");
            return false;
        }

        try
        {
            // StreamWriter replaces any existing file at filePath rather than appending.
            await using var writer = new StreamWriter(filePath);
            await using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture);

            // Write headers
            if (data.Count > 0)
            {
                // Column order comes from the first row's keys alone and later rows are written
                // against that header. With rows {a,b} and {b,c} the header is a,b, the second row
                // prints an empty a and its b, and its c is dropped.
                foreach (var key in data[0].Keys)
                {
                    csv.WriteField(key);
                }
                
                await csv.NextRecordAsync();
            }

            // Write data rows
            var count = 0;
            foreach (var item in data)
            {
                foreach (var key in data[0].Keys)
                {
                    if (item.TryGetValue(key, out var value))
                    {
                        csv.WriteField(value);
                    }
                    else
                    {
                        csv.WriteField(string.Empty);
                    }
                }
                
                await csv.NextRecordAsync();
                count++;
            }

            this.logger?.LogInfo($"Successfully wrote {count} items to {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            this.logger?.LogError(ex, "Error writing to CSV file: " + filePath);
            return false;
        }
    }
}
