#nullable enable
using System.Text;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

/// <summary>
/// Cloud-direct S3 destination settings embedded in the zero-ODBC SPCS runner.
/// </summary>
public sealed record SpcsS3WriteSettings(
    string Region,
    string AccessKeyId,
    string SecretAccessKey,
    string? SessionToken = null,
    string? BucketName = null)
{
    /// <summary>
    /// Replaces the record's compiler-generated member list, so ToString shows the secret key and
    /// session token only as "***" while region, key id and bucket stay readable.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("Region = ");
        builder.Append(Region);
        builder.Append(", AccessKeyId = ");
        builder.Append(AccessKeyId);
        builder.Append(", SecretAccessKey = ");
        // A null secret prints as empty, so logs still show whether a value was present.
        builder.Append(SecretAccessKey is null ? null : "***");
        builder.Append(", SessionToken = ");
        builder.Append(SessionToken is null ? null : "***");
        builder.Append(", BucketName = ");
        builder.Append(BucketName);
        return true;
    }
}

/// <summary>
/// Cloud-direct object write setup for the zero-ODBC SPCS runner.
/// </summary>
public sealed record SpcsCloudDirectSetup(
    string ObjectStore,
    SpcsS3WriteSettings? S3,
    string? GcsCredentialJson,
    bool GcsEgress,
    string? Refusal)
{
    /// <summary>
    /// Masks the GCS credential JSON in ToString; the nested S3 settings print through their own
    /// masking PrintMembers.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("ObjectStore = ");
        builder.Append(ObjectStore);
        builder.Append(", S3 = ");
        builder.Append(S3);
        builder.Append(", GcsCredentialJson = ");
        builder.Append(GcsCredentialJson is null ? null : "***");
        builder.Append(", GcsEgress = ");
        // ToString here emits "True" or "False".
        builder.Append(GcsEgress.ToString());
        builder.Append(", Refusal = ");
        builder.Append(Refusal);
        return true;
    }
}

/// <summary>
/// The TLS mode selected by a resolved Synapse SPCS job.
/// </summary>
public sealed record SpcsSynapseTlsSettings(string Encrypt, string MinTlsVersion);
