/*
 * Fetches conversion status rows as key-value dictionaries and writes them to CSV, also supplying
 * the target path.
 */
namespace Miberia.Common.Controller.Interfaces;

public interface IConversionStatusService
{
    Task<List<Dictionary<string, string>>> FetchConversionStatusDataAsync();
    Task<bool> WriteConversionStatusDataToCsvAsync(List<Dictionary<string, string>> data, string filePath);
    string GetCsvFilePath();
}
