/*
 * Defines JSON records that describe a constraint not yet resolved: its object, table and column,
 * a kind string, a detail string and source evidence, plus optional fields whose meaning depends
 * on the kind. Operands form a tree, because an operand can hold its arguments as further
 * operands. The JsonPropertyName attributes fix the snake_case wire names apart from the C#
 * property names.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The first six parameters are required; the rest default to null, or false for
/// OperandIdentityUnresolved, so callers may omit them.
/// </summary>
public sealed record UnsolvedConstraint(
    [property:JsonPropertyName("object")] string Object,
    [property:JsonPropertyName("table")] string Table,
    [property:JsonPropertyName("column")] string Column,
    [property:JsonPropertyName("kind")] string Kind,
    [property:JsonPropertyName("detail")] string Detail,
    [property:JsonPropertyName("source_evidence")] IReadOnlyList<string> SourceEvidence,
    [property:JsonPropertyName("branch_id")] string? BranchId = null,
    [property:JsonPropertyName("parameters")] IReadOnlyList<string>? Parameters = null,
    [property:JsonPropertyName("columns")] IReadOnlyList<ConstraintColumn>? Columns = null,
    [property:JsonPropertyName("left")] UnsolvedOperand? Left = null,
    [property:JsonPropertyName("op")] string? Op = null,
    [property:JsonPropertyName("right")] IReadOnlyList<UnsolvedOperand>? Right = null,
    [property:JsonPropertyName("operand_identity_unresolved")] bool OperandIdentityUnresolved = false,
    [property:JsonPropertyName("right_table")] string? RightTable = null,
    [property:JsonPropertyName("right_column")] string? RightColumn = null,
    [property:JsonPropertyName("table_key_columns")] IReadOnlyList<string>? TableKeyColumns = null,
    [property:JsonPropertyName("right_table_key_columns")] IReadOnlyList<string>? RightTableKeyColumns = null,
    [property:JsonPropertyName("column_is_key")] bool? ColumnIsKey = null,
    [property:JsonPropertyName("right_column_is_key")] bool? RightColumnIsKey = null
)
{
    /// <summary>
    /// Candidate values for Kind; the record itself does not check that Kind is one of them.
    /// </summary>
    public const string KindBranchPredicate = "branch_predicate";

    public const string KindJoinEdge = "join_edge";

    public const string KindCheck = "check";

    public const string KindForeignKey = "fk";

    public const string KindEnumDomain = "enum_domain";

    public const string KindComputedColumn = "computed_column";

    public const string KindCalendarColumn = "calendar_column";

    public const string KindDatePair = "date_pair";
}

/// <summary>
/// Table and column pair used as an element of the Columns list.
/// </summary>
public sealed record ConstraintColumn(
    [property: JsonPropertyName("table")] string Table,
    [property: JsonPropertyName("column")] string Column
);

/// <summary>
/// Tagged by Kind; every other field is optional, and Args nests further operands, so a function
/// call can contain columns, literals or other calls.
/// </summary>
public sealed record UnsolvedOperand(
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("value")] string? Value = null,
    [property: JsonPropertyName("column")] string? Column = null,
    [property: JsonPropertyName("parameter")] string? Parameter = null,
    [property: JsonPropertyName("fn")] string? Fn = null,
    [property: JsonPropertyName("args")] IReadOnlyList<UnsolvedOperand>? Args = null
)
{
    /// <summary>
    /// Candidate values for UnsolvedOperand.Kind, which the record likewise does not enforce.
    /// </summary>
    public const string KindColumn = "column";

    public const string KindLiteral = "literal";

    public const string KindParam = "param";

    public const string KindFn = "fn";

    public const string KindUnresolved = "unresolved";
}
