using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>
/// A DataStage connector stage used as a source.
/// </summary>
public class DsxConnectorSourceTransformation : Transformation
{
    /// <summary>The link name.</summary>
    public required string LinkName { get; init; }
    /// <summary>The resolved full table name.</summary>
    public required string FullName { get; init; }

    /// <summary>
    /// The mode decision for this connector read.
    /// </summary>
    public required DsxConnectorReadDecision ReadDecision { get; init; }
    /// <summary>
    /// The DataStage layout metadata table name.
    /// </summary>
    public string TableName { get; init; }
    /// <summary>
    /// The unresolved layout value used as the table identity parameter, or null
    /// when the table identity resolved.
    /// </summary>
    public string UnresolvedTableIdentityParameter { get; init; }
    /// <summary>True when the DataStage row limit is enabled for this source read.</summary>
    public bool LimitRowsEnabled { get; init; }
    /// <summary>The SQL select statement of the source.</summary>
    public string SelectStatement { get; init; }
    /// <summary>The source database flavor, used for SQL-language checking.</summary>
    public SourceLanguage? Dialect { get; init; }
}
