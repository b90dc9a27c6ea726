// Replaces part of the AWSSDK.Redshift package (not served by any registry): the
// GetClusterCredentials request and response (temporary database user and password).
namespace Amazon.Redshift.Model;

public class GetClusterCredentialsRequest
{
    public string? ClusterIdentifier { get; set; }

    /// <summary>Database user to issue the temporary password for.</summary>
    public string? DbUser { get; set; }

    public string? DbName { get; set; }
}

public class GetClusterCredentialsResponse
{
    /// <summary>The user name to log in with (Redshift prefixes it, e.g. "IAM:").</summary>
    public string? DbUser { get; set; }

    public string? DbPassword { get; set; }
}
