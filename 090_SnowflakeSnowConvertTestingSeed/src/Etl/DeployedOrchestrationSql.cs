/*
 * Stores the SQL that was actually deployed in a JSON artifact beside the reusable SQL file,
 * together with a SHA-256 fingerprint of the reusable SQL it came from. WriteAsync records a
 * snapshot. ReadCurrent returns the stored SQL only while the reusable SQL is unchanged, which
 * tells the caller when it must redeploy.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>Persists deployed SQL beside a reusable SQL file, tagged with a hash of that reusable SQL.</summary>
public sealed class DeployedOrchestrationSql
{
    internal const string ArtifactSuffix = ".scai-deployed.json";

    private const int FormatVersion = 1;

    private readonly IFileSystem fileSystem;

    public DeployedOrchestrationSql(IFileSystem fileSystem) => this.fileSystem = fileSystem;

    public async Task WriteAsync(string sqlPath, string reusableSql, string deployedSql)
    {
        var artifactPath = sqlPath + ArtifactSuffix;
        // A fresh name per call keeps concurrent writers from sharing a temporary file. The
        // artifact path is replaced only after the whole JSON has been written.
        var temporaryPath = artifactPath + $".{Guid.NewGuid():N}.tmp";
        var snapshot = new Snapshot(FormatVersion, Fingerprint(reusableSql), deployedSql);
        try
        {
            await fileSystem.File.WriteAllTextAsync(temporaryPath, JsonSerializer.Serialize(snapshot), CancellationToken.None);
            fileSystem.File.Move(temporaryPath, artifactPath, overwrite: true);
        }
        finally
        {
            // After a successful move the temporary file is gone; otherwise remove it.
            fileSystem.File.Delete(temporaryPath);
        }
    }

    /// <summary>Null means redeploy – the stored SQL was deployed from different reusable SQL, or none is stored.</summary>
    public string? ReadCurrent(string sqlPath, string reusableSql)
    {
        var artifactPath = sqlPath + ArtifactSuffix;
        if (!fileSystem.File.Exists(artifactPath))
        {
            return null;
        }
        Snapshot? snapshot;
        try
        {
            snapshot = JsonSerializer.Deserialize<Snapshot>(fileSystem.File.ReadAllText(artifactPath));
        }
        catch (Exception exception) when (exception is JsonException or IOException or UnauthorizedAccessException)
        {
            // A present but unreadable artifact is an error rather than null, so a damaged file is
            // not treated as an ordinary redeploy.
            throw new InvalidDataException($"Could not read deployed SQL identity at '{artifactPath}'. Redeploy before seeding.", exception);
        }
        // Rejects a snapshot from another format version, a hash that is not 64 characters long,
        // or a missing SQL body.
        if (snapshot is not { Version: FormatVersion, SourceHash: { Length: 64 }, Sql: not null })
        {
            throw new InvalidDataException($"Invalid deployed SQL identity at '{artifactPath}'. Redeploy before seeding.");
        }
        return string.Equals(snapshot.SourceHash, Fingerprint(reusableSql), StringComparison.Ordinal) ? snapshot.Sql : null;
    }

    /// <summary>
    /// SHA-256 gives 32 bytes, rendered as 64 uppercase hex characters. ReadCurrent compares hashes
    /// ordinally, so a stored hash must match this exact casing.
    /// </summary>
    private static string Fingerprint(string sql) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(sql)));

    private sealed record Snapshot(int Version, string SourceHash, string Sql);
}
