/*
 * Holds shared names for cloud-direct credentials (AWS environment variable names, a GCS key
 * directory and key-file variable, secret suffixes and a secret key reference). It also has two
 * checks that tell a concrete AWS region or secret value from a missing or templated one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

public static class CloudDirectSettings
{
    public const string AwsAccessKeyIdEnv = "AWS_ACCESS_KEY_ID";
    public const string AwsSecretAccessKeyEnv = "AWS_SECRET_ACCESS_KEY";
    public const string AwsSessionTokenEnv = "AWS_SESSION_TOKEN";
    public const string GcsSecretDirectory = "/secrets/cloud-direct-gcs";
    public const string GcsKeyFileEnv = "CLOUD_DIRECT_GCS_KEY_FILE";
    public const string GenericStringSecretKeyRef = "secret_string";
    public const string S3CloudDirectSecretSuffix = "CLOUD_DIRECT_S3_SECRET";
    public const string S3SessionSecretSuffix = "CLOUD_DIRECT_S3_SESSION_SECRET";
    public const string GcsCloudDirectSecretSuffix = "CLOUD_DIRECT_GCS_SECRET";
    /// <summary>
    /// Needs lowercase letters or digits in at least two hyphen-joined groups: "us-east-1" matches,
    /// but "useast1" and "US-EAST-1" do not.
    /// </summary>
    private static readonly Regex AwsRegionName = new(
        @"^[a-z0-9]+(-[a-z0-9]+)+$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static bool IsConcreteAwsRegion(string? value)
    {
        return value is not null && AwsRegionName.IsMatch(value);
    }

    /// <summary>
    /// NotNullWhen(true) lets callers use the value without a null check after a true result. Any
    /// '&lt;' rejects the value, so "&lt;your-key&gt;" is not treated as concrete.
    /// </summary>
    public static bool IsConcreteSecret([NotNullWhen(true)] string? value)
    {
        return !string.IsNullOrWhiteSpace(value) && !value.Contains('<');
    }
}
