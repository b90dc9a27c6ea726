/*
 * A source node naming a table: database, schema, table name, SQL dialect, database type and
 * connection name. Every member except the dialect may be null.
 */
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class Source : Transformation
{
    public string? Database { get; set; }
    public string? Schema { get; set; }
    public string? TableName { get; set; }
    public SourceLanguage Dialect { get; set; }
    public string? DatabaseType { get; set; }
    public string? ConnectionName { get; set; }
}
