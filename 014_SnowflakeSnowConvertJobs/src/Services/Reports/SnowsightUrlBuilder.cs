namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Links into Snowsight, the Snowflake web interface.
/// </summary>
public static class SnowsightUrlBuilder
{
    private const string SnowsightBaseUrl = "https://app.snowflake.com";

    /// <summary>
    /// The Snowsight page of a schema, or null when a part is missing. The account is either
    /// "organization-account" or a locator with its region ("locator.region"); both are the path
    /// prefix Snowsight uses.
    /// </summary>
    public static string? BuildSchemaUrl(string? account, string? database, string? schema)
    {
        if (string.IsNullOrWhiteSpace(account) || string.IsNullOrWhiteSpace(database) || string.IsNullOrWhiteSpace(schema))
        {
            return null;
        }

        var accountPath = AccountPath(account.Trim());
        if (accountPath is null)
        {
            return null;
        }

        return $"{SnowsightBaseUrl}/{accountPath}/#/data/databases/{Uri.EscapeDataString(database)}/schemas/{Uri.EscapeDataString(schema)}";
    }

    private static string? AccountPath(string account)
    {
        // "xy12345.us-east-1.aws" -> "us-east-1.aws/xy12345"
        var dot = account.IndexOf('.');
        if (dot > 0 && dot < account.Length - 1)
        {
            return $"{Uri.EscapeDataString(account[(dot + 1)..].ToLowerInvariant())}/{Uri.EscapeDataString(account[..dot].ToLowerInvariant())}";
        }

        // "myorg-myaccount" -> "myorg/myaccount"
        var dash = account.IndexOf('-');
        if (dash > 0 && dash < account.Length - 1)
        {
            return $"{Uri.EscapeDataString(account[..dash].ToLowerInvariant())}/{Uri.EscapeDataString(account[(dash + 1)..].ToLowerInvariant())}";
        }

        return null;
    }
}
