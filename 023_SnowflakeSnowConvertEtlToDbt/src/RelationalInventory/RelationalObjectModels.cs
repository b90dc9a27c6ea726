/*
 * Defines records for projected columns, usages and call sites of relational objects, and builds
 * stable IDs for tables, queries and unresolved usages. Each ID is a fixed prefix plus the first
 * 12 lowercase hex characters of a SHA-256 digest over NUL-joined, normalized parts.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

/// <summary>
/// Represents a column projected from a relational query. Static projections
/// may carry declared metadata while unresolved/runtime-dependent projections
/// leave that metadata empty.
/// </summary>
public sealed record RelationalObjectProjectedColumn(
    string Name,
    string? SourceDataType = null,
    int? Length = null,
    int? Precision = null,
    int? Scale = null,
    bool? Nullable = null
);

public sealed record RelationalObjectUsage(
    string Id,
    RelationalObjectTechnology Technology,
    RelationalObjectUsageDirection Direction,
    string OwnerName,
    string ConnectionName,
    RelationalObjectCallSite CallSite
);

/// <summary>
/// Folder, workflow and session are optional and default to null.
/// </summary>
public sealed record RelationalObjectCallSite(
    string PackageOrRepositoryName,
    string DataFlowOrMappingName,
    string ComponentOrInstanceName,
    string? FolderName = null,
    string? WorkflowName = null,
    string? SessionName = null
);

public static class RelationalObjectIdentityFactory
{
    public static string CreateTableId(RelationalObjectIdentity identity)
    {
        ArgumentNullException.ThrowIfNull(identity);

        // Parts are trimmed and upper-cased first, so " dbo " and "DBO" give the same ID.
        return "relational:table:" + Hash(Canonicalize(
            identity.Server.Kind.ToString(),
            identity.Server.Value,
            identity.Database,
            identity.Schema,
            identity.Table));
    }

    public static string CreateQueryId(RelationalQueryDescriptor query)
    {
        ArgumentNullException.ThrowIfNull(query);

        var server = Canonicalize(
            query.Server.Kind.ToString(),
            query.Server.Value,
            query.Database,
            query.Dialect);

        // Only the server part is case-folded; query text just has whitespace collapsed, so
        // "SELECT" and "select" give different IDs.
        return "relational:query:" + Hash(server + "\0" + NormalizeQueryText(query.SourceExpression));
    }

    public static string CreateUnresolvedId(string usageId, string contentId)
    {
        // contentId is unchecked; null, empty and blank content all canonicalize to an empty part.
        ArgumentException.ThrowIfNullOrWhiteSpace(usageId);

        return "relational:unresolved:" + Hash(Canonicalize(usageId, contentId));
    }

    private static string Canonicalize(params string?[] values)
    {
        return string.Join(
            '\0',
            values.Select(value => value?.Trim().ToUpperInvariant() ?? string.Empty));
    }

    private static string Hash(string value)
    {
        // Twelve hex characters keep 48 bits of the digest.
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(value)))[..12].ToLowerInvariant();
    }

    /// <summary>
    /// Normalizes query text for identity hashing by collapsing all runs of
    /// whitespace into single spaces. Casing and comments are preserved.
    /// </summary>
    /// <param name="value">
    /// Query text, taken from
    /// <see cref="RelationalQueryDescriptor.SourceExpression"/>.
    /// </param>
    internal static string NormalizeQueryText(string value)
    {
        // A null separator array splits on any whitespace, so "a \n  b" becomes "a b".
        return string.Join(' ', value.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
    }
}
