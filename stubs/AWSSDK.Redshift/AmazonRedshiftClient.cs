// Replaces part of the AWSSDK.Redshift package (not served by any registry): the Amazon Redshift
// client, with the calls the parts make, spoken in Redshift's Query protocol (form-encoded POST,
// XML answer, API version 2012-12-01).
using System.Globalization;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using Amazon.Internal;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using Amazon.Util;

namespace Amazon.Redshift;

public class AmazonRedshiftClient : IDisposable
{
    private const string ApiVersion = "2012-12-01";

    private readonly AWSCredentials credentials;
    private readonly AmazonRedshiftConfig config;
    private readonly HttpClient http;

    public AmazonRedshiftClient(AWSCredentials credentials, AmazonRedshiftConfig config)
    {
        this.credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
        this.config = config ?? throw new ArgumentNullException(nameof(config));
        http = new HttpClient { Timeout = config.Timeout ?? TimeSpan.FromSeconds(100) };
    }

    /// <summary>
    /// Only ClusterIdentifier is sent, and only each cluster's endpoint address and port are read.
    /// The SDK's DescribeClusters also pages with MaxRecords and Marker and fills the other Cluster
    /// fields.
    /// </summary>
    public async Task<DescribeClustersResponse> DescribeClustersAsync(
        DescribeClustersRequest request, CancellationToken cancellationToken = default)
    {
        var parameters = new List<KeyValuePair<string, string?>>
        {
            new("ClusterIdentifier", request.ClusterIdentifier),
        };
        var result = await InvokeAsync("DescribeClusters", parameters, cancellationToken).ConfigureAwait(false);

        var response = new DescribeClustersResponse();
        var clusters = Child(result, "Clusters");
        if (clusters is not null)
        {
            foreach (var element in clusters.Elements().Where(e => e.Name.LocalName == "Cluster"))
            {
                var endpoint = Child(element, "Endpoint");
                response.Clusters.Add(new Cluster
                {
                    Endpoint = endpoint is null
                        ? null
                        : new Endpoint
                        {
                            Address = Child(endpoint, "Address")?.Value,
                            Port = int.TryParse(Child(endpoint, "Port")?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var port)
                                ? port
                                : null,
                        },
                });
            }
        }

        return response;
    }

    /// <summary>
    /// Only ClusterIdentifier, DbName and DbUser are sent, and only DbUser and DbPassword are read.
    /// The SDK's call also takes options such as DurationSeconds, AutoCreate and DbGroups, and
    /// returns Expiration.
    /// </summary>
    public async Task<GetClusterCredentialsResponse> GetClusterCredentialsAsync(
        GetClusterCredentialsRequest request, CancellationToken cancellationToken = default)
    {
        var parameters = new List<KeyValuePair<string, string?>>
        {
            new("ClusterIdentifier", request.ClusterIdentifier),
            new("DbName", request.DbName),
            new("DbUser", request.DbUser),
        };
        var result = await InvokeAsync("GetClusterCredentials", parameters, cancellationToken).ConfigureAwait(false);
        return new GetClusterCredentialsResponse
        {
            DbUser = Child(result, "DbUser")?.Value,
            DbPassword = Child(result, "DbPassword")?.Value,
        };
    }

    /// <summary>
    /// Sends one Query-protocol action and returns its &lt;ActionResult&gt; element; an error
    /// answer becomes <see cref="ClusterNotFoundException"/> or <see cref="AmazonRedshiftException"/>.
    /// </summary>
    private async Task<XElement> InvokeAsync(
        string action, IEnumerable<KeyValuePair<string, string?>> parameters, CancellationToken cancellationToken)
    {
        var form = new List<KeyValuePair<string, string?>> { new("Action", action), new("Version", ApiVersion) };
        form.AddRange(parameters.Where(parameter => parameter.Value is not null));
        var body = string.Join("&", form.Select(parameter =>
            AWSSDKUtils.UrlEncode(parameter.Key, false) + "=" + AWSSDKUtils.UrlEncode(parameter.Value!, false)));

        var endpoint = SignedAwsHttp.ResolveEndpoint(config.ServiceURL, config.RegionEndpoint, "redshift", "REDSHIFT");
        // Each action is sent once, unlike the SDK client, which by default retries throttled and
        // transient failures.
        var response = await SignedAwsHttp.PostAsync(
            http,
            endpoint,
            credentials,
            config.RegionEndpoint?.SystemName ?? "us-east-1",
            "redshift",
            "application/x-www-form-urlencoded; charset=utf-8",
            body,
            target: null,
            cancellationToken).ConfigureAwait(false);

        XDocument? document = null;
        try
        {
            document = XDocument.Parse(response.Body);
        }
        catch (XmlException) when ((int)response.StatusCode >= 300)
        {
            // Error answers from proxies or gateways may not be XML; handled below.
        }

        if ((int)response.StatusCode >= 300 || document?.Root?.Name.LocalName == "ErrorResponse")
        {
            throw CreateException(response, document);
        }

        return Child(document!.Root!, action + "Result")
            ?? throw new AmazonRedshiftException(
                $"The {action} answer has no {action}Result element.", null, ErrorType.Unknown, null, response.RequestId, response.StatusCode);
    }

    private static AmazonRedshiftException CreateException(AwsHttpResponse response, XDocument? document)
    {
        var error = document?.Root is { } root ? Child(root, "Error") : null;
        var code = error is null ? null : Child(error, "Code")?.Value;
        var message = (error is null ? null : Child(error, "Message")?.Value)
            ?? $"Amazon Redshift answered {(int)response.StatusCode} ({response.StatusCode}).";
        var errorType = (error is null ? null : Child(error, "Type")?.Value) switch
        {
            "Sender" => ErrorType.Sender,
            "Receiver" => ErrorType.Receiver,
            _ => ErrorType.Unknown,
        };
        var requestId = (document?.Root is { } r ? Child(r, "RequestId")?.Value : null) ?? response.RequestId;

        return code == "ClusterNotFound"
            ? new ClusterNotFoundException(message, null, errorType, code, requestId, response.StatusCode)
            : new AmazonRedshiftException(message, null, errorType, code, requestId, response.StatusCode);
    }

    private static XElement? Child(XElement parent, string localName) =>
        parent.Elements().FirstOrDefault(element => element.Name.LocalName == localName);

    public void Dispose()
    {
        http.Dispose();
        GC.SuppressFinalize(this);
    }
}
