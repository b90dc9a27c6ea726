using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Class to represent a lookup transformation in Informatica PowerCenter.
/// </summary>
public class InfPcLookup : LookupTransformation
{
    /// <summary>
    /// Gets or sets the connection name.
    /// </summary>
    public string ConnectionName { get; set; }
    /// <summary>
    /// Gets or sets the database.
    /// </summary>
    public string Database { get; set; }
    /// <summary>
    /// Gets or sets the schema.
    /// </summary>
    public string Schema { get; set; }
    /// <summary>
    /// Gets or sets the filter.
    /// </summary>
    public string Filter { get; set; }
    /// <summary>
    /// Gets or sets the instance-level source filter.
    /// </summary>
    public string InstanceSourceFilter { get; set; }
    /// <summary>
    /// Gets or sets how multiple lookup matches are reconciled.
    /// </summary>
    public InfPcLookupPolicyMultipleMatchType PolicyMultipleMatch { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether string comparison is case-insensitive.
    /// </summary>
    public bool CaseInsensitiveStringComparison { get; set; }
}
