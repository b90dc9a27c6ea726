using System.Diagnostics.CodeAnalysis;
using Amazon;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using CSnakes.Runtime.Locators;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Authentication method for AWS Redshift provisioned clusters using IAM credentials.
/// This variant resolves the cluster endpoint and temporary database credentials through AWS APIs.
/// </summary>
public class RedshiftIamProvisionedClusterCredentials : BaseRedshiftCredentials, IDataValidationSourceConnection
{
    /// <summary>Gets the authentication method used for these credentials (IamProvisionedCluster Auth).</summary>
    public override RedshiftAuthMethod AuthMethod => RedshiftAuthMethod.IamProvisionedCluster;

    /// <summary>
    /// Gets the Redshift cluster identifier.
    /// </summary>
    public required string ClusterId { get; set; }

    /// <summary>
    /// Gets the database name.
    /// </summary>
    public required string Database { get; set; }

    /// <summary>
    /// Gets the AWS geographic region of the cluster that matches the one of the AWS user credentials inserted.
    /// </summary>
    public required string Region { get; set; }

    /// <summary>
    /// Gets the AWS access key ID.
    /// </summary>
    public required string AccessKeyId { get; set; }

    /// <summary>
    /// Gets the AWS secret access key.
    /// </summary>
    [Secret]
    public required string SecretAccessKey { get; set; }

    /// <inheritdoc />
    public override TomlTable ToToml()
    {
        TomlTable table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(RedshiftAuthMethod.IamProvisionedCluster);
        table["cluster_id"] = ClusterId;
        table["database"] = Database;
        table["region"] = Region;
        table["access_key_id"] = AccessKeyId;
        table["secret_access_key"] = SecretAccessKey;
        return table;
    }

    /// <summary>
    /// Resolves the Redshift endpoint and temporary DB-user credentials for a provisioned cluster via AWS APIs.
    /// </summary>
    public async Task<(string Host, int Port, string TempUser, string TempPassword)> ResolveEndpointAndCredentialsAsync()
    {
        try
        {
            // A bad region throws InvalidOperationException, which the first catch passes through
            // unchanged.
            var (awsCredentials, regionEndpoint) = CreateAwsCredentials(AccessKeyId, SecretAccessKey, Region);

            // The configured connection timeout, or 30 seconds, also bounds each AWS API call.
            var config = new AmazonRedshiftConfig
            {
                Timeout = TimeSpan.FromSeconds(GetTimeoutSeconds()),
                RegionEndpoint = regionEndpoint
            };

            // One client serves both the describe and the credentials call and is disposed when
            // the method returns.
            using var redshiftClient = new AmazonRedshiftClient(awsCredentials, config);
            var describeResponse = await redshiftClient.DescribeClustersAsync(new DescribeClustersRequest { ClusterIdentifier = ClusterId });
            // Only the first cluster returned is used; the request filters by identifier, so at
            // most one is expected.
            var cluster = describeResponse.Clusters?.FirstOrDefault();
            if (cluster?.Endpoint is null)
            {
                throw new InvalidOperationException(
                    $"Cluster endpoint not available for ClusterId '{ClusterId}'. " +
                    $"The cluster may not be running or may not exist in region '{Region}'.");
            }

            // Guard against partial endpoints (e.g. Address populated but Port null) so the
            // port cast below can't NRE with no guidance.
            if (string.IsNullOrEmpty(cluster.Endpoint.Address) || cluster.Endpoint.Port == null)
            {
                throw new InvalidOperationException(
                    $"Cluster endpoint is incomplete for ClusterId '{ClusterId}'. " +
                    $"Address: '{cluster.Endpoint.Address}', Port: '{cluster.Endpoint.Port}'.");
            }

            // Fetch ephemeral database username and password
            var tempCredsResponse = await redshiftClient.GetClusterCredentialsAsync(new GetClusterCredentialsRequest
            {
                ClusterIdentifier = ClusterId,
                DbUser = Username,
                DbName = Database
            });

            // Both parts of the temporary login must be present, or the connection string would
            // carry an empty user or password.
            if (string.IsNullOrEmpty(tempCredsResponse.DbUser) || string.IsNullOrEmpty(tempCredsResponse.DbPassword))
            {
                throw new InvalidOperationException("Failed to retrieve temporary Redshift credentials from AWS. Verify that the IAM user has 'redshift:GetClusterCredentials' permission.");
            }

            // The stored Username is only a request for GetClusterCredentials; the returned
            // DbUser, which AWS may change, is the one used to log in.
            return (
                cluster.Endpoint.Address,
                cluster.Endpoint.Port.Value,
                tempCredsResponse.DbUser,
                tempCredsResponse.DbPassword
            );
        }
        catch (InvalidOperationException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // The catch wraps every other failure, including network timeouts, in an
            // InvalidOperationException with the original as the inner exception.
            throw TranslateAwsException(ex);
        }
    }
    /// <summary>
    /// Asynchronously resolves the cluster endpoint and generates a connection string for IAM provisioned clusters using temporary Redshift credentials.
    /// </summary>
    public override async Task<string> ToConnectionString()
    {
        // Each call goes back to AWS for a new endpoint and temporary password; the result is
        // never cached.
        var (host, port, tempUser, tempPassword) = await ResolveEndpointAndCredentialsAsync();
        return BuildRedshiftIamConnectionString(host, port, Database, tempUser, tempPassword);
    }

    public async Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        // The temporary password expires, so this source connection is only good for a short time
        // after it is built.
        var (host, port, tempUser, tempPassword) = await ResolveEndpointAndCredentialsAsync();

        var connection = new SourceConnection
        {
            Platform = "redshift",
            Host = host,
            Port = port,
            Database = Database,
            Username = tempUser,
            Password = tempPassword
        };

        return Result<SourceConnection>.Success(connection);
    }

    /// <summary>
    /// Translates AWS Redshift exceptions into meaningful, user-friendly exception messages.
    /// </summary>
    /// <param name="ex">The original exception thrown by the AWS SDK.</param>
    /// <returns>An InvalidOperationException containing a user-friendly explanation.</returns>
    private InvalidOperationException TranslateAwsException(Exception ex)
    {
        // Order matters: ClusterNotFoundException and AmazonRedshiftException derive from
        // AmazonServiceException and would otherwise fall into the generic service branch.
        return ex switch
        {
            ClusterNotFoundException =>
                new InvalidOperationException(
                    $"Redshift cluster '{ClusterId}' not found in region '{Region}'. " +
                    $"Verify the cluster ID and region are correct.", ex),

            AmazonRedshiftException redshiftEx when redshiftEx.ErrorCode == "AccessDenied" || redshiftEx.ErrorCode == "UnauthorizedOperation" =>
                new InvalidOperationException(
                    $"Insufficient IAM permissions to access cluster '{ClusterId}'. " +
                    $"Required permissions: 'redshift:DescribeClusters', 'redshift:GetClusterCredentials'.", ex),
            AmazonRedshiftException redshiftEx =>
                new InvalidOperationException(
                                $"AWS Redshift API error while resolving credentials: {redshiftEx.Message}", ex),

            AmazonServiceException awsEx =>
                new InvalidOperationException(
                $"AWS service error: {awsEx.Message}. Error Code: {awsEx.ErrorCode}, Status Code: {awsEx.StatusCode}", ex),

            _ => new InvalidOperationException(
                                            $"Unexpected error resolving Redshift IAM credentials: {ex.Message}", ex)
        };
    }
}
