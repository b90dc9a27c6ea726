/*
 * Writes rows of column-to-value dictionaries to a CSV file, returning success as a bool.
 */
namespace Miberia.Common.Controller.Interfaces;

public interface ICsvService
{
    Task<bool> WriteToCsvAsync(string filePath, List<Dictionary<string, string>> data);
}
