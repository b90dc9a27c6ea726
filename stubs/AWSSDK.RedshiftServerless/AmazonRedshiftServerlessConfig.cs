// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): client settings.
namespace Amazon.RedshiftServerless;

public class AmazonRedshiftServerlessConfig
{
    /// <summary>Region whose endpoint is called and whose name signs the requests.</summary>
    public RegionEndpoint? RegionEndpoint { get; set; }

    /// <summary>
    /// Endpoint to call instead of the regional one (for example a local test server). When
    /// unset, the environment variables AWS_ENDPOINT_URL_REDSHIFT_SERVERLESS and then
    /// AWS_ENDPOINT_URL are used.
    /// </summary>
    public string? ServiceURL { get; set; }

    /// <summary>Time allowed for each HTTP request; 100 seconds when unset.</summary>
    public TimeSpan? Timeout { get; set; }
}
