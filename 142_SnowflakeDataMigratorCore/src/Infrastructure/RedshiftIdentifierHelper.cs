/*
 * Wraps a Redshift identifier in double quotes unless it is already quoted. Null, empty or
 * whitespace input throws ArgumentException.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure;

public static class RedshiftIdentifierHelper
{
    public static string NormalizeIdentifier(string identifier)
    {
        if (string.IsNullOrWhiteSpace(identifier)) 
            throw new ArgumentException("Identifier cannot be null, empty or whitespace.", nameof(identifier));

        // For example, orders becomes "orders", while "Orders" is returned unchanged.
        return identifier.Length > 2 && identifier.StartsWith('"') && identifier.EndsWith('"')
            ? identifier
            : $"\"{identifier}\"";
    }
}
