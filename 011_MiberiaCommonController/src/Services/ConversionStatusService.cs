/*
 * Downloads conversion status records from an HTTP endpoint and saves them as a CSV file under the
 * application data folder. GetCsvFilePath yields the target path and
 * FetchConversionStatusDataAsync yields the rows. WriteConversionStatusDataToCsvAsync takes both
 * and forwards non-empty data to the injected CSV service. Every fetch failure is logged and
 * turned into a null result instead of an exception.
 */
using System.Text.Json;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using System.Net.Http;

namespace Miberia.Common.Controller.Services;

public class ConversionStatusService : IConversionStatusService
{
    private const string DefaultCompanyFolder = "Example Vendor";
    private const string DefaultResultsFolder = "Conversion Status";
    private readonly string fileName;
    private readonly string companyFolder;
    private readonly string resultsFolder;
    private readonly string apiEndpoint;
    private readonly string assessmentApiUri;
    private readonly IHttpClient httpClient;
    private readonly ILogger? logger;
    private readonly IFilePathProvider filePathProvider;
    private readonly ICsvService csvService;

    public ConversionStatusService(
        string assessmentApiUri,
        IHttpClient httpClient,
        ILogger? logger,
        IFilePathProvider filePathProvider,
        ICsvService csvService,
        string fileName,
        string apiEndpoint,
        string companyFolder = DefaultCompanyFolder,
        string resultsFolder = DefaultResultsFolder)
    {
        this.assessmentApiUri = assessmentApiUri;
        this.httpClient = httpClient;
        this.logger = logger;
        this.filePathProvider = filePathProvider;
        this.csvService = csvService;
        this.fileName = fileName;
        this.apiEndpoint = apiEndpoint;
        this.companyFolder = companyFolder;
        this.resultsFolder = resultsFolder;
    }

    /// <summary>
    /// Builds appdata/companyFolder/resultsFolder/fileName. It creates the results directory on
    /// each call so the later file write has a folder to land in.
    /// </summary>
    public string GetCsvFilePath()
    {
        var applicationDataFolder = filePathProvider.GetApplicationDataFolder();
        var resultsDirectory = filePathProvider.CombinePath(applicationDataFolder, companyFolder, resultsFolder);
        filePathProvider.CreateDirectory(resultsDirectory);
        return filePathProvider.CombinePath(resultsDirectory, fileName);
    }

    public async Task<List<Dictionary<string, string>>> FetchConversionStatusDataAsync()
    {
        // The base URI and endpoint are joined by plain concatenation with no separator added, so
        // the slash between them must come from one of the two strings.
        var requestUri = assessmentApiUri + apiEndpoint;
        using var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
        try
        {
            using var response = await httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                logger?.LogError($"Failed to fetch data. Status code: {response.StatusCode}");
                return null;
            }

            var responseStream = await response.Content.ReadAsStreamAsync();
            await using var _ = responseStream.ConfigureAwait(false);

            using var jsonDocument = await JsonDocument.ParseAsync(responseStream);
            
            if (jsonDocument.RootElement.ValueKind != JsonValueKind.Array)
            {
                logger?.LogError("JSON response is not an array");
                return null;
            }

            var result = new List<Dictionary<string, string>>();
            
            // Each array element must be a JSON object; any other element makes EnumerateObject
            // throw, and the catch below turns the whole fetch into null. Property values become
            // strings via JsonElement.ToString, and a repeated property name keeps its last value.
            foreach (var item in jsonDocument.RootElement.EnumerateArray())
            {
                var row = new Dictionary<string, string>();
                foreach (var property in item.EnumerateObject())
                {
                    row[property.Name] = property.Value.ToString();
                }
                result.Add(row);
            }

            return result;
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Unexpected error when fetching conversion status data");
            return null;
        }
    }

    public async Task<bool> WriteConversionStatusDataToCsvAsync(List<Dictionary<string, string>> data, string filePath)
    {
        // Null or empty data returns false without touching the CSV service, so a null result from
        // a failed fetch ends here as a logged warning rather than an exception.
        if (data == null || data.Count == 0)
        {
            logger?.LogWarning("No conversion status data to write to CSV");
            return false;
        }

        return await csvService.WriteToCsvAsync(filePath, data);
    }
}
