using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Self-referencing SQs set IsSelfReferencingSource, fill SelfReferencingTableNames and may use
/// RefOverrides; otherwise those stay empty or null.
/// </summary>
public class SourceQualifier : Transformation
{
    /// <summary>
    /// SQL query to be executed by the SQ.
    /// </summary>
    public string? SqlQuery { get; set; }

    /// <summary>
    /// Pre-SQL.
    /// </summary>
    public string? PreSql { get; set; }

    /// <summary>
    /// Post-SQL.
    /// </summary>
    public string? PostSql { get; set; }

    /// <summary>
    /// User-defined join.
    /// </summary>
    public string? UserDefinedJoin { get; set; }

    /// <summary>
    /// WHERE-clause filter applied at the source.
    /// </summary>
    public string? SourceFilter { get; set; }

    /// <summary>
    /// Whether the SQ selects distinct rows.
    /// </summary>
    public bool SelectDistinct { get; set; }

    /// <summary>
    /// Per-table name override map for self-referencing sources. Null / empty
    /// for non-self-referencing SQs.
    /// </summary>
    public Dictionary<string, string>? RefOverrides { get; set; }

    /// <summary>
    /// Flat-file source metadata carried downstream, if any.
    /// </summary>
    public InfPcFlatFileSource? FlatFileSource { get; set; }

    /// <summary>
    /// Table names involved in a self-reference, compared case-insensitively.
    /// Empty (default) for non-self-referencing SQs.
    /// </summary>
    public System.Collections.Generic.HashSet<string> SelfReferencingTableNames { get; set; } =
        new(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Marks a self-referencing SQ.
    /// </summary>
    public bool IsSelfReferencingSource { get; set; }
}
