/*
 * Immutable request for reaching a source system. It carries host, port and login, plus optional
 * cloud-direct secrets and egress hosts, S3 and GCS credentials, a proxy name, and the names of an
 * existing integration and secret.
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

using System.Collections.Generic;

public record SourceAccessRequest(
    string SourceType,
    string Host,
    int Port,
    string Username,
    string Password,
    string MetadataDatabase,
    string? ServiceName = null,
    bool WindowsAuth = false,
    IReadOnlyDictionary<string, string>? CloudDirectSecrets = null,
    IReadOnlyList<string>? CloudDirectEgressHosts = null,
    string? S3Region = null,
    string? S3AccessKeyId = null,
    string? S3SecretAccessKey = null,
    string? S3SessionToken = null,
    string? S3BucketName = null,
    string? GcsCredentialJson = null,
    bool GcsEgress = false,
    string? DcpProxyName = null,
    string? ExistingEaiName = null,
    string? ExistingSecretFqn = null);
