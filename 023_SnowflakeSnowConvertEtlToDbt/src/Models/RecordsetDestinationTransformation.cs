using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// SSIS Recordset Destination writing into an object variable.
/// </summary>
public class RecordsetDestinationTransformation : Transformation
{
    /// <summary>The SSIS variable name the recordset is written into.</summary>
    public string VariableName { get; set; } = string.Empty;

    /// <summary>Target table name. May be empty.</summary>
    public string TableName { get; set; } = string.Empty;

    /// <summary>Target schema name (optional).</summary>
    public string SchemaName { get; set; } = string.Empty;

    /// <summary>Columns to project, in order.</summary>
    public IReadOnlyList<string> RecordsetColumnNames { get; set; } = System.Array.Empty<string>();
}
