// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): the
// GetCredentials request and response (temporary database user and password for a workgroup).
namespace Amazon.RedshiftServerless.Model;

public class GetCredentialsRequest
{
    public string? WorkgroupName { get; set; }

    public string? DbName { get; set; }
}

public class GetCredentialsResponse
{
    public string? DbUser { get; set; }

    public string? DbPassword { get; set; }
}
