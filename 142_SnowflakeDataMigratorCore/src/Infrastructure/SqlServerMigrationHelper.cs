using System.Text.RegularExpressions;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Provides helper methods for SQL Server migration tasks.
/// </summary>
public static class SqlServerMigrationHelper
{
    /// <summary>
    /// Generates a stage folder path.
    /// </summary>
    /// <param name="tableMetadata">The metadata of the table, including schema and table name.</param>
    /// <returns>A string representing the generated stage folder path.</returns>
    /// <remarks>
    /// This method sanitizes the schema and table name, replacing any characters other than alphanumeric
    /// and underscores, and constructs a unique folder path using the current UTC timestamp.
    /// </remarks>
    public static string GenerateStageFolderName(this TableMetadata tableMetadata)
    {
        // Every character other than ASCII letters, digits and underscore becomes "_", so "dbo.My
        // Table" becomes "dbo_My_Table".
        var regex = new Regex("[^a-zA-Z0-9_]");
        var sanitizedSchemaName = regex.Replace(tableMetadata.Schema, "_");
        var sanitizedTableName = regex.Replace(tableMetadata.Name, "_");
        // The timestamp has one-second resolution, so two calls for the same table within a second
        // give the same folder.
        var timeStamp = DateTime.UtcNow.ToString("yyyy-MM-dd_HH-mm-ss");

        // Example: schema "sales", table "Order-Lines" at 14:05:09 UTC on a given day gives
        // "SnowflakeDataMigrator/sales_Order_Lines/yyyy-MM-dd_14-05-09".
        return $"SnowflakeDataMigrator/{sanitizedSchemaName}_{sanitizedTableName}/{timeStamp}";
    }
}
