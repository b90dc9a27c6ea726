/*
 * Builds a storage integration name from a location. It drops any scheme, takes the first
 * non-empty path segment as the bucket, and turns that into a lowercase identifier ending in
 * _integration.
 */
using System.Linq;
using System.Text;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Derives the Snowflake STORAGE INTEGRATION name from a Redshift external location
/// (e.g. <c>s3://bucket-item1/example-folder/</c> -> <c>bucket_item1_integration</c>).
/// </summary>
public static class RSStorageIntegrationNameBuilder
{
    private const string IntegrationNameSuffix = "_integration";

    public static string Build(string location)
    {
        var withoutScheme = location;
        var schemeIndex = withoutScheme.IndexOf("://", System.StringComparison.Ordinal);
        if (schemeIndex >= 0)
        {
            withoutScheme = withoutScheme.Substring(schemeIndex + 3);
        }

        // Empty segments are skipped, so a leading slash still finds the bucket. A location with
        // no segments gives an empty bucket name.
        var bucketName = withoutScheme.Split('/').FirstOrDefault(part => part.Length > 0) ?? string.Empty;

        var sb = new StringBuilder();
        foreach (var c in bucketName)
        {
            if (char.IsLetterOrDigit(c))
            {
                sb.Append(char.ToLowerInvariant(c));
            }
            else
            {
                // Hyphens, dots and every other non-alphanumeric character become underscores.
                sb.Append('_');
            }
        }

        if (sb.Length == 0 || !char.IsLetter(sb[0]))
        {
            sb.Insert(0, "s");
        }

        return sb.Append(IntegrationNameSuffix).ToString();
    }
}
