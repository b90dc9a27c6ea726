/*
 * Immutable result naming a secret, a network rule and an integration, with optional cloud-direct,
 * S3, GCS and DCP counterparts.
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

using System.Collections.Generic;

public record SourceAccessResult(
    string SecretFqn,
    string RuleFqn,
    string EaiName,
    IReadOnlyDictionary<string, string>? CloudDirectSecretFqns = null,
    string? S3SecretFqn = null,
    string? S3SessionSecretFqn = null,
    string? GcsSecretFqn = null,
    string? DcpRuleFqn = null,
    string? DcpEaiName = null,
    string? ProxyName = null)
{
    /// <summary>
    /// The DCP integration is added only when it is non-blank and differs ignoring case, so "EAI"
    /// and "eai" give just ["EAI"].
    /// </summary>
    public IReadOnlyList<string> ServiceEaiNames =>
        !string.IsNullOrWhiteSpace(DcpEaiName) &&
        !DcpEaiName.Equals(EaiName, System.StringComparison.OrdinalIgnoreCase)
            ? [EaiName, DcpEaiName]
            : [EaiName];
}
