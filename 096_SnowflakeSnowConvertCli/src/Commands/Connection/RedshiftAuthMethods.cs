/*
 * Defines three auth method identifiers for Redshift connections: two IAM variants and "standard".
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class RedshiftAuthMethods
{
    public const string IamServerless = "iam-serverless";
    public const string IamProvisionedCluster = "iam-provisioned-cluster";
    public const string Standard = "standard";
}
