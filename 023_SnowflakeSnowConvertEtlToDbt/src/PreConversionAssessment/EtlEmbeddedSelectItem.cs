using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// A projection item of an embedded database read-step: a bare column or the source text of a computed expression.
/// <c>BaseTable</c>/<c>BaseColumn</c> name the source occurrence of a forwarded column.
/// </summary>
internal sealed record EtlEmbeddedSelectItem(
    string OutputName, string BaseTable, string BaseColumn, string Expression)
{
    /// <summary>
    /// A null Expression marks a bare column item; any non-null text, even empty, counts as
    /// computed.
    /// </summary>
    internal bool IsExpression => Expression != null;

    /// <summary>
    /// Pairs are (table, column), the resolved operand columns the reader records.
    /// </summary>
    internal IReadOnlyList<(string Table, string Column)> Operands { get; init; }

    /// <summary>
    /// The item as structure; <see cref="Operands"/> is its bare/written operand projection.
    /// </summary>
    internal ValueNode ValueExpression { get; init; }

    /// <summary>
    /// The column the item carries through, as table and column.
    /// </summary>
    internal (string Table, string Column)? CarriedColumn { get; init; }
}
