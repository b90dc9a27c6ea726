// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): the Amazon
// Redshift Serverless client, with the calls the parts make, spoken in the service's JSON 1.1
// protocol (POST with X-Amz-Target RedshiftServerless.<Operation>).
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Amazon.Internal;
using Amazon.RedshiftServerless.Model;
using Amazon.Runtime;

namespace Amazon.RedshiftServerless;

public class AmazonRedshiftServerlessClient : IDisposable
{
    private readonly AWSCredentials credentials;
    private readonly AmazonRedshiftServerlessConfig config;
    private readonly HttpClient http;

    public AmazonRedshiftServerlessClient(AWSCredentials credentials, AmazonRedshiftServerlessConfig config)
    {
        this.credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
        this.config = config ?? throw new ArgumentNullException(nameof(config));
        http = new HttpClient { Timeout = config.Timeout ?? TimeSpan.FromSeconds(100) };
    }

    public async Task<GetWorkgroupResponse> GetWorkgroupAsync(
        GetWorkgroupRequest request, CancellationToken cancellationToken = default)
    {
        var answer = await InvokeAsync(
            "GetWorkgroup",
            new JsonObject { ["workgroupName"] = request.WorkgroupName },
            cancellationToken).ConfigureAwait(false);

        var workgroup = answer["workgroup"] as JsonObject;
        var endpoint = workgroup?["endpoint"] as JsonObject;
        return new GetWorkgroupResponse
        {
            Workgroup = workgroup is null
                ? null
                : new Workgroup
                {
                    Endpoint = endpoint is null
                        ? null
                        : new Endpoint
                        {
                            Address = endpoint["address"]?.GetValue<string>(),
                            Port = endpoint["port"]?.GetValue<int>(),
                        },
                },
        };
    }

    public async Task<GetCredentialsResponse> GetCredentialsAsync(
        GetCredentialsRequest request, CancellationToken cancellationToken = default)
    {
        var body = new JsonObject { ["workgroupName"] = request.WorkgroupName };
        if (request.DbName is not null)
        {
            body["dbName"] = request.DbName;
        }

        var answer = await InvokeAsync("GetCredentials", body, cancellationToken).ConfigureAwait(false);
        return new GetCredentialsResponse
        {
            DbUser = answer["dbUser"]?.GetValue<string>(),
            DbPassword = answer["dbPassword"]?.GetValue<string>(),
        };
    }

    /// <summary>
    /// Sends one JSON 1.1 operation and returns the answer object; an error answer becomes
    /// <see cref="ResourceNotFoundException"/> or <see cref="AmazonRedshiftServerlessException"/>.
    /// </summary>
    private async Task<JsonObject> InvokeAsync(string operation, JsonObject body, CancellationToken cancellationToken)
    {
        // With no RegionEndpoint, requests are signed for us-east-1; the AWS SDK instead looks for
        // a region in its usual sources, such as AWS_REGION or the shared profile.
        var endpoint = SignedAwsHttp.ResolveEndpoint(
            config.ServiceURL, config.RegionEndpoint, "redshift-serverless", "REDSHIFT_SERVERLESS");
        // Each request is sent once; unlike the AWS SDK client, this stub never retries on
        // throttling or server errors.
        var response = await SignedAwsHttp.PostAsync(
            http,
            endpoint,
            credentials,
            config.RegionEndpoint?.SystemName ?? "us-east-1",
            "redshift-serverless",
            "application/x-amz-json-1.1",
            body.ToJsonString(),
            "RedshiftServerless." + operation,
            cancellationToken).ConfigureAwait(false);

        JsonObject? answer = null;
        try
        {
            answer = string.IsNullOrWhiteSpace(response.Body) ? new JsonObject() : JsonNode.Parse(response.Body) as JsonObject;
        }
        catch (JsonException) when ((int)response.StatusCode >= 300)
        {
            // Error answers from proxies or gateways may not be JSON; handled below.
        }

        if ((int)response.StatusCode >= 300)
        {
            throw CreateException(response, answer);
        }

        return answer ?? throw new AmazonRedshiftServerlessException(
            $"The {operation} answer is not a JSON object.", null, ErrorType.Unknown, null, response.RequestId, response.StatusCode);
    }

    private static AmazonRedshiftServerlessException CreateException(AwsHttpResponse response, JsonObject? answer)
    {
        // "__type" (or the x-amzn-ErrorType header) looks like "ResourceNotFoundException",
        // "namespace#ResourceNotFoundException" or "ResourceNotFoundException:http://...".
        var type = (answer?["__type"] as JsonValue)?.GetValue<string>() ?? response.ErrorTypeHeader;
        var code = type?.Split(':')[0];
        if (code is not null && code.Contains('#'))
        {
            code = code[(code.LastIndexOf('#') + 1)..];
        }

        var message = ((answer?["message"] ?? answer?["Message"]) as JsonValue)?.GetValue<string>()
            ?? $"Amazon Redshift Serverless answered {(int)response.StatusCode} ({response.StatusCode}).";
        var errorType = (int)response.StatusCode >= 500 ? ErrorType.Receiver : ErrorType.Sender;

        // Only ResourceNotFoundException gets its own class here; the AWS SDK maps other codes
        // such as ValidationException or AccessDeniedException to their own classes, which this
        // stub throws as the base exception.
        return code == "ResourceNotFoundException"
            ? new ResourceNotFoundException(message, null, errorType, code, response.RequestId, response.StatusCode)
            : new AmazonRedshiftServerlessException(message, null, errorType, code, response.RequestId, response.StatusCode);
    }

    public void Dispose()
    {
        http.Dispose();
        GC.SuppressFinalize(this);
    }
}
