namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

using System.Collections.Generic;

/// <summary>
/// The origin of one ETL column value - its materialized dbt column, the named expression it was lifted from, a parameterized SQL query, a literal or a SQL Server Integration Services parameter.
/// </summary>
public sealed record EtlValueOrigin(EtlValueOriginKind Kind, string? Table, string? Column)
{
    #region Members

    /// <summary>
    /// Gets or sets the origin's kind.
    /// </summary>
    public EtlValueOriginKind Kind { get; init; } = Kind;

    /// <summary>
    /// Gets or sets the table the origin belongs to - the enclosing loader, extract or query - null when no table owns it.
    /// </summary>
    public string? Table { get; init; } = Table;

    /// <summary>
    /// Gets or sets the column the origin reads.
    /// </summary>
    public string? Column { get; init; } = Column;

    /// <summary>
    /// Gets or sets the expression text the origin spells - the derived-column expression, the sanitized SQL query, the parameter's binding or its default value - null for a materialized dbt column.
    /// </summary>
    public string? Expression { get; init; }

    /// <summary>
    /// Gets or sets the scalar function the origin's expression wraps around its subject, null when none.
    /// </summary>
    public string? FunctionName { get; init; }

    /// <summary>
    /// Gets or sets the columns the origin's function receives, in argument order - its subject first, null when the origin wraps nothing.
    /// </summary>
    public IReadOnlyList<EtlValueOrigin>? Arguments { get; init; }

    /// <summary>
    /// Gets or sets the columns the origin's own expression carries through, in expression order, null when the origin computes no value from columns.
    /// </summary>
    public IReadOnlyList<EtlValueOrigin>? Operands { get; init; }

    /// <summary>
    /// Gets or sets the parsed column chain of the origin's own expression - function calls, operators and column references - answering how the value is computed, null when the value is not derived from columns.
    /// </summary>
    public Snowflake.SnowConvert.Testbed.Contracts.ValueNode? ValueExpression { get; init; }

    /// <summary>
    /// Gets or sets the number of source-expression substitutions between the origin and the materialized column it reads.
    /// </summary>
    public int InlineDepth { get; init; }

    /// <summary>
    /// Gets or sets the SQL data type of a materialized column, null when unknown.
    /// </summary>
    public string? DataType { get; init; }

    /// <summary>
    /// Gets or sets the precision of a materialized column's data type, null when unknown.
    /// </summary>
    public int? Precision { get; init; }

    /// <summary>
    /// Gets or sets the scale of a materialized column's data type, null when unknown.
    /// </summary>
    public int? Scale { get; init; }

    /// <summary>
    /// Gets a value indicating whether the origin is a materialized dbt column.
    /// </summary>
    public bool IsColumn => Kind is EtlValueOriginKind.SourceColumn or EtlValueOriginKind.LookupColumn;

    /// <summary>
    /// Gets a value indicating whether the origin is a literal or a SSIS parameter - a value fixed before each run.
    /// </summary>
    public bool IsConstant => Kind is EtlValueOriginKind.Literal or EtlValueOriginKind.Parameter;

    /// <summary>
    /// Gets the origin's column reference - the column alone when the origin has no table, the column prefixed with the table otherwise.
    /// </summary>
    public string? QualifiedName => Table is null ? Column : $"{Table}.{Column}";

    #endregion
}
