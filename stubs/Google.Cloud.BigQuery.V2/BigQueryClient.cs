// Replaces the NuGet package Google.Cloud.BigQuery.V2 (not served): a BigQuery client over the
// BigQuery v2 REST API (datasets.get, datasets.list, jobs.insert, jobs.get, jobs.getQueryResults)
// with HttpClient, authorised with Google.Apis.Auth access tokens. Only the members its callers use.
using System.Globalization;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Bigquery.v2.Data;

namespace Google.Cloud.BigQuery.V2;

public sealed class BigQueryClient : IDisposable
{
    /// <summary>The service endpoint used when no emulator host is set.</summary>
    public const string DefaultBaseUri = "https://bigquery.googleapis.com/bigquery/v2/";

    /// <summary>
    /// Setting: when this environment variable holds a host[:port] (or a URL), requests go to
    /// http://host:port/bigquery/v2/ without credentials, as Google's clients do for an emulator.
    /// </summary>
    public const string EmulatorHostEnvironmentVariable = "BIGQUERY_EMULATOR_HOST";

    private const string BigQueryScope = "https://www.googleapis.com/auth/bigquery";
    private const int ResultsPageWaitMilliseconds = 10_000;

    private readonly HttpClient _httpClient;
    private readonly ITokenAccess _tokenAccess;

    private BigQueryClient(string projectId, Uri baseUri, ITokenAccess tokenAccess)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectId);
        ProjectId = projectId;
        BaseUri = baseUri;
        _tokenAccess = tokenAccess;
        _httpClient = new HttpClient();
    }

    /// <summary>The project that datasets are listed in and jobs run in.</summary>
    public string ProjectId { get; }

    /// <summary>The REST endpoint the requests go to (ends with a slash).</summary>
    public Uri BaseUri { get; }

    /// <summary>
    /// Creates a client for <paramref name="projectId"/>. The endpoint comes from the
    /// <see cref="EmulatorHostEnvironmentVariable"/> setting when it is set, otherwise it is
    /// <see cref="DefaultBaseUri"/> and <paramref name="credential"/> authorises the requests.
    /// </summary>
    public static BigQueryClient Create(string projectId, GoogleCredential credential = null)
    {
        var emulatorHost = Environment.GetEnvironmentVariable(EmulatorHostEnvironmentVariable);
        if (!string.IsNullOrWhiteSpace(emulatorHost))
        {
            return new BigQueryClient(projectId, EmulatorBaseUri(emulatorHost), null);
        }

        if (credential is null)
        {
            throw new ArgumentNullException(nameof(credential), "A credential is required to call BigQuery.");
        }

        var scoped = credential.IsCreateScopedRequired ? credential.CreateScoped(BigQueryScope) : credential;
        return new BigQueryClient(projectId, new Uri(DefaultBaseUri), scoped);
    }

    private static Uri EmulatorBaseUri(string host)
    {
        var root = host.Contains("://", StringComparison.Ordinal) ? host : "http://" + host;
        return new Uri(root.TrimEnd('/') + "/bigquery/v2/");
    }

    /// <summary>
    /// Gets a dataset of the client's project; a dataset that does not exist gives a
    /// <see cref="GoogleApiException"/> with status NotFound.
    /// </summary>
    public async Task<BigQueryDataset> GetDatasetAsync(string datasetId, CancellationToken cancellationToken = default)
    {
        var json = await SendAsync(HttpMethod.Get, $"projects/{Escape(ProjectId)}/datasets/{Escape(datasetId)}", null, cancellationToken)
            .ConfigureAwait(false);
        return new BigQueryDataset(ReadDatasetReference(json?["datasetReference"]));
    }

    /// <summary>
    /// The datasets of the client's project, fetched a page at a time as the caller reads on.
    /// </summary>
    public async IAsyncEnumerable<BigQueryDataset> ListDatasetsAsync(
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        string pageToken = null;
        do
        {
            var path = $"projects/{Escape(ProjectId)}/datasets" + (pageToken is null ? string.Empty : $"?pageToken={Escape(pageToken)}");
            var json = await SendAsync(HttpMethod.Get, path, null, cancellationToken).ConfigureAwait(false);
            foreach (var dataset in json?["datasets"]?.AsArray() ?? [])
            {
                yield return new BigQueryDataset(ReadDatasetReference(dataset?["datasetReference"]));
            }

            pageToken = json?["nextPageToken"]?.GetValue<string>();
        }
        while (!string.IsNullOrEmpty(pageToken));
    }

    /// <summary>
    /// Starts a GoogleSQL query job with named parameters and returns it as soon as the service
    /// accepted it.
    /// </summary>
    public async Task<BigQueryJob> CreateQueryJobAsync(
        string sql,
        IEnumerable<BigQueryParameter> parameters,
        QueryOptions options = null,
        CancellationToken cancellationToken = default)
    {
        var query = new JsonObject
        {
            ["query"] = sql,
            ["useLegacySql"] = false,
            ["parameterMode"] = "NAMED",
            ["queryParameters"] = new JsonArray((parameters ?? []).Select(p => (JsonNode)ToJson(p)).ToArray())
        };
        if (options?.UseQueryCache is bool useQueryCache)
        {
            query["useQueryCache"] = useQueryCache;
        }

        var body = new JsonObject { ["configuration"] = new JsonObject { ["query"] = query } };
        var json = await SendAsync(HttpMethod.Post, $"projects/{Escape(ProjectId)}/jobs", body, cancellationToken).ConfigureAwait(false);
        return ReadJob(json);
    }

    internal async Task<BigQueryJob> GetJobAsync(JobReference reference, CancellationToken cancellationToken)
    {
        var json = await SendAsync(HttpMethod.Get, JobPath("jobs", reference, null), null, cancellationToken).ConfigureAwait(false);
        return ReadJob(json);
    }

    internal async Task<BigQueryJob> CancelJobAsync(JobReference reference, CancellationToken cancellationToken)
    {
        // The service answers with the job under "job".
        var json = await SendAsync(HttpMethod.Post, JobPath("jobs", reference, null, "/cancel"), null, cancellationToken).ConfigureAwait(false);
        return ReadJob(json?["job"]);
    }

    /// <summary>
    /// Reads every row of a query job's result, page after page, waiting for the job to finish if
    /// it is still running. A job that failed gives a <see cref="GoogleApiException"/>.
    /// </summary>
    public async Task<BigQueryResults> GetQueryResultsAsync(JobReference jobReference, CancellationToken cancellationToken = default)
    {
        TableSchema schema = null;
        var rows = new List<BigQueryRow>();
        string pageToken = null;
        while (true)
        {
            var json = await SendAsync(HttpMethod.Get, JobPath("queries", jobReference, pageToken), null, cancellationToken).ConfigureAwait(false);
            if (json?["jobComplete"]?.GetValue<bool>() == false)
            {
                // The wait of one request ran out before the job finished: ask again.
                continue;
            }

            schema ??= ReadSchema(json?["schema"]);
            foreach (var row in json?["rows"]?.AsArray() ?? [])
            {
                rows.Add(BigQueryRow.FromJson(row, schema.Fields));
            }

            pageToken = json?["pageToken"]?.GetValue<string>();
            if (string.IsNullOrEmpty(pageToken))
            {
                return new BigQueryResults(schema, rows);
            }
        }
    }

    public void Dispose() => _httpClient.Dispose();

    private string JobPath(string collection, JobReference reference, string pageToken, string action = "")
    {
        var query = new List<string>();
        if (!string.IsNullOrEmpty(reference.Location))
        {
            query.Add("location=" + Escape(reference.Location));
        }

        if (collection == "queries")
        {
            query.Add("timeoutMs=" + ResultsPageWaitMilliseconds.ToString(CultureInfo.InvariantCulture));
        }

        if (!string.IsNullOrEmpty(pageToken))
        {
            query.Add("pageToken=" + Escape(pageToken));
        }

        var path = $"projects/{Escape(reference.ProjectId ?? ProjectId)}/{collection}/{Escape(reference.JobId)}{action}";
        return query.Count == 0 ? path : path + "?" + string.Join("&", query);
    }

    private async Task<JsonNode> SendAsync(HttpMethod method, string relativePath, JsonNode body, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage(method, new Uri(BaseUri, relativePath));
        if (body is not null)
        {
            request.Content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json");
        }

        if (_tokenAccess is not null)
        {
            var token = await _tokenAccess.GetAccessTokenForRequestAsync(BaseUri.ToString(), cancellationToken).ConfigureAwait(false);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        using var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        var content = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            throw CreateException(response.StatusCode, content);
        }

        return string.IsNullOrWhiteSpace(content) ? null : JsonNode.Parse(content);
    }

    /// <summary>
    /// Error bodies look like {"error":{"code":404,"message":"Not found: Dataset p:d","errors":[...]}}.
    /// </summary>
    private static GoogleApiException CreateException(System.Net.HttpStatusCode statusCode, string content)
    {
        string message = null;
        try
        {
            message = JsonNode.Parse(content)?["error"]?["message"]?.GetValue<string>();
        }
        catch (System.Text.Json.JsonException)
        {
            // Not JSON: the status code alone describes the failure.
        }

        message ??= $"The BigQuery service returned {(int)statusCode} ({statusCode}).";
        return new GoogleApiException("bigquery", message) { HttpStatusCode = statusCode };
    }

    private BigQueryJob ReadJob(JsonNode json)
    {
        var reference = json?["jobReference"];
        var status = json?["status"];
        var error = status?["errorResult"];
        return new BigQueryJob(
            this,
            new JobReference
            {
                ProjectId = reference?["projectId"]?.GetValue<string>() ?? ProjectId,
                JobId = reference?["jobId"]?.GetValue<string>(),
                Location = reference?["location"]?.GetValue<string>()
            },
            new JobStatus
            {
                State = status?["state"]?.GetValue<string>(),
                ErrorResult = error is null
                    ? null
                    : new ErrorProto
                    {
                        Reason = error["reason"]?.GetValue<string>(),
                        Location = error["location"]?.GetValue<string>(),
                        Message = error["message"]?.GetValue<string>()
                    }
            });
    }

    private DatasetReference ReadDatasetReference(JsonNode reference) => new()
    {
        ProjectId = reference?["projectId"]?.GetValue<string>() ?? ProjectId,
        DatasetId = reference?["datasetId"]?.GetValue<string>()
    };

    private static TableSchema ReadSchema(JsonNode schema) => new() { Fields = ReadFields(schema?["fields"]) };

    private static IList<TableFieldSchema> ReadFields(JsonNode fields)
        => (fields?.AsArray() ?? []).Select(field => new TableFieldSchema
        {
            Name = field?["name"]?.GetValue<string>(),
            Type = field?["type"]?.GetValue<string>(),
            Mode = field?["mode"]?.GetValue<string>(),
            Fields = field?["fields"] is null ? null : ReadFields(field["fields"])
        }).ToList();

    private static JsonObject ToJson(BigQueryParameter parameter)
    {
        var value = new JsonObject();
        if (parameter.Value is not null)
        {
            value["value"] = parameter.Type switch
            {
                BigQueryDbType.Int64 => Convert.ToInt64(parameter.Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                BigQueryDbType.Float64 => Convert.ToDouble(parameter.Value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture),
                BigQueryDbType.Bool => Convert.ToBoolean(parameter.Value, CultureInfo.InvariantCulture) ? "true" : "false",
                _ => Convert.ToString(parameter.Value, CultureInfo.InvariantCulture)
            };
        }

        return new JsonObject
        {
            ["name"] = parameter.Name,
            ["parameterType"] = new JsonObject { ["type"] = TypeName(parameter.Type) },
            ["parameterValue"] = value
        };
    }

    private static string TypeName(BigQueryDbType type) => type switch
    {
        BigQueryDbType.Int64 => "INT64",
        BigQueryDbType.Float64 => "FLOAT64",
        BigQueryDbType.Bool => "BOOL",
        _ => "STRING"
    };

    private static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);
}
