using System.Text;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Stable readable PowerBI report identities derived from the project-relative source path of the
/// <c>.pbix</c>. <see cref="ReportKey"/> depends only on that path, not on discovery order or run.
/// </summary>
public static class PowerBiIdentity
{
    /// <summary>
    /// Custom kind marker for a CodeUnit that represents a discovered PowerBI report file rather
    /// than a database object. Never infer report status from this string, from the legacy id
    /// prefix or from <see cref="CodeUnitKind.Other"/> alone; use <see cref="IsReportUnit"/>.
    /// </summary>
    public const string ReportCustomKind = "powerBI";

    private const string ReportIdPrefix = "powerbi:report:";
    private const string MissingIdPrefix = "powerbi:missing:";

    /// <summary>
    /// Separator for the canonical planning-key input. Control characters cannot occur in SQL
    /// identifiers or file names, which keeps the hashed string free of component boundary
    /// ambiguity.
    /// </summary>
    private const char IdentitySeparator = '\u001F';

    /// <summary>
    /// Stable decision key for a PowerBI report: a sanitized, display-friendly file-name label
    /// (invalid characters and separators replaced with <c>-</c>, case preserved) plus a short
    /// SHA-256 digest of the normalized project-relative source path. Pattern:
    /// <c>{sanitizedFileName}-{short-hash}</c>. The digest keeps reports with identical file names
    /// in different folders apart.
    /// </summary>
    public static string ReportKey(string projectRelativeSourcePath)
    {
        // The key hashes the normalized path, so "./a\\b.pbix" and "a/b.pbix" give the same key.
        string normalized = NormalizeSourcePath(projectRelativeSourcePath);
        // Twelve hex digits keep 48 bits of the SHA-256 digest.
        string shortHash = Digest(normalized)[..12];
        // Anything other than a letter, digit, '-' or '_' becomes '-', so "Sales Q1.v2" gives the
        // label "Sales-Q1-v2".
        string label = new(System.IO.Path.GetFileNameWithoutExtension(normalized)
            .Select(character => char.IsLetterOrDigit(character) || character == '-' || character == '_'
                ? character
                : '-')
            .ToArray());
        // A name made only of replaced characters trims to empty and falls back to "report", so
        // the key never starts with a bare '-'.
        label = label.Trim('-');
        return (string.IsNullOrEmpty(label) ? "report" : label) + "-" + shortHash;
    }

    /// <summary>
    /// Pending planning key used before a PowerBI report source file has been discovered.
    /// </summary>
    public static string ReportPlanningKey(string projectRelativeSourcePath)
    {
        return "pending:" + ReportIdPrefix + ReportKey(projectRelativeSourcePath);
    }

    /// <summary>
    /// True when the supplied id uses the legacy PowerBI report format.
    /// </summary>
    public static bool IsLegacyReportCodeUnitId(string id)
    {
        return id != null && id.StartsWith(ReportIdPrefix, StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the supplied id uses the legacy missing-object format.
    /// </summary>
    public static bool IsLegacyMissingObjectCodeUnitId(string id)
    {
        return id != null && id.StartsWith(MissingIdPrefix, StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the CodeUnit is a PowerBI report item: a unit with a legacy report id, or a
    /// <see cref="CodeUnitKind.Other"/> unit carrying the PowerBI source kind. Missing units and
    /// legacy missing-object ids are authoritative negatives; selectors must never infer report
    /// status from <see cref="CodeUnitKind.Other"/> alone.
    /// </summary>
    public static bool IsReportUnit(this CodeUnit unit)
    {
        ArgumentNullException.ThrowIfNull(unit);

        // This check comes first, so a missing unit stays a non-report even when its id carries
        // the report prefix.
        if (unit.IsMissing == true)
        {
            return false;
        }

        if (IsLegacyReportCodeUnitId(unit.Id))
        {
            return true;
        }

        // A legacy missing-object id is a negative even on an Other unit whose source kind is the
        // PowerBI marker.
        if (IsLegacyMissingObjectCodeUnitId(unit.Id))
        {
            return false;
        }

        // The kind marker is compared without regard to case, so "PowerBI" also matches.
        return unit.Kind == CodeUnitKind.Other
            && string.Equals(unit.Source?.CustomKind, ReportCustomKind, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Pending planning key for a missing database object. The stable component is the hash of a
    /// canonical object-type, explicit parent platform/database, effective schema and leaf-name
    /// identity.
    /// </summary>
    public static string MissingObjectPlanningKey(
        string objectType,
        string platform,
        string customKind,
        string database,
        string schema,
        string name)
    {
        // Each component is normalized before joining, so "dbo" and "\"DBO\"" hash alike; the
        // separator keeps ("AB","C") apart from ("A","BC").
        string canonical = string.Join(
            IdentitySeparator,
            NormalizeComponent(objectType),
            NormalizeComponent(platform),
            NormalizeComponent(customKind),
            NormalizeComponent(database),
            NormalizeComponent(schema),
            NormalizeComponent(name));
        // The readable type prefix is lower-cased only for display, and the 16-hex-digit digest is
        // still taken over the upper-cased canonical string.
        return "pending:" + MissingIdPrefix
            + NormalizeComponent(objectType).ToLowerInvariant() + ":" + Digest(canonical)[..16];
    }

    /// <summary>
    /// Structured-identity normalization: <c>null</c> becomes the empty string, surrounding
    /// whitespace is trimmed, one pair of surrounding SQL double quotes is removed (and the inner
    /// text trimmed again), and the result is upper-cased. Quote characters inside the string
    /// remain part of the identity.
    /// </summary>
    public static string NormalizeComponent(string? value)
    {
        string processed = (value ?? string.Empty).Trim();
        // Only a single matching outer pair is removed: "\"\"x\"\"" becomes "\"X\"", and a lone
        // "\"" stays as it is.
        if (processed.Length >= 2 && processed[0] == '"' && processed[^1] == '"')
        {
            processed = processed[1..^1].Trim();
        }

        return processed.ToUpperInvariant();
    }

    /// <summary>
    /// Splits a possibly qualified object name into stripped parts. A name containing a double
    /// quote is never split on dots — it is itself, whole — so a legitimate dotted leaf such as
    /// <c>"TAB.JSON"</c> is not misread as the schema-qualified <c>"TAB"."JSON"</c>.
    /// </summary>
    public static IReadOnlyList<string> NameParts(string? name)
    {
        string processed = (name ?? string.Empty).Trim();
        // Any quote anywhere keeps the name whole, even a fully quoted "\"S\".\"T\"", which then
        // has no schema or database part.
        if (processed.Contains('"', StringComparison.Ordinal))
        {
            return new[] { processed };
        }

        string[] parts = processed.Split('.');
        // Only two- or three-part names are split; "a.b.c.d" and plain "a" come back as one part,
        // so the result is never empty.
        return parts.Length is >= 2 and <= 3 ? parts : new[] { processed };
    }

    /// <summary>
    /// The leaf component of a possibly qualified object name.
    /// </summary>
    public static string NameLeaf(string? name)
    {
        IReadOnlyList<string> parts = NameParts(name);
        // Parts are not trimmed or unquoted here, so "s. t" yields " t"; callers normalize
        // afterwards.
        return parts[^1];
    }

    /// <summary>
    /// The explicit effective schema: the reported schema when present, otherwise the schema
    /// component parsed from a qualified name. Ambiguity stays distinguishable from a genuine
    /// absence by returning <c>null</c> when no schema component exists.
    /// </summary>
    public static string? EffectiveSchema(string? schema, string? name)
    {
        if (!string.IsNullOrWhiteSpace(schema))
        {
            // A supplied schema is returned as given, not normalized.
            return schema;
        }

        IReadOnlyList<string> parts = NameParts(name);
        return parts.Count >= 2 ? parts[^2] : null;
    }

    /// <summary>
    /// The explicit effective database: the reported database when present, otherwise the
    /// database component parsed from a database-qualified (three-part) name.
    /// </summary>
    public static string? EffectiveDatabase(string? database, string? name)
    {
        if (!string.IsNullOrWhiteSpace(database))
        {
            return database;
        }

        IReadOnlyList<string> parts = NameParts(name);
        // A database is taken only from a three-part name; "s.t" gives null, while EffectiveSchema
        // gives "s".
        return parts.Count >= 3 ? parts[^3] : null;
    }

    /// <summary>
    /// Normalizes a project-relative source path: backslashes become forward slashes and leading
    /// <c>./</c> segments are removed. Project-relative paths are never absolutized.
    /// </summary>
    public static string NormalizeSourcePath(string projectRelativeSourcePath)
    {
        string normalized = projectRelativeSourcePath.Trim().Replace('\\', '/');
        // The loop strips repeated prefixes, so "././a" becomes "a"; "../" and an inner "./" are
        // left in place.
        while (normalized.StartsWith("./", StringComparison.Ordinal))
        {
            normalized = normalized[2..];
        }

        return normalized;
    }

    private static string Digest(string value)
    {
        // The digest is lower-case hex, so keys built from it stay lower-case regardless of
        // platform.
        return Convert.ToHexString(
            System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(value))).ToLowerInvariant();
    }
}
