namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <span class="brief-description">A single T-SQL HAVING operand reference.</span>
/// <para>
/// The resolved column name and the qualifying table alias or name, carrying whether the
/// qualifier names a real FROM or JOIN source (<see cref="TableUnresolved" /> false) or an
/// outer query, window function, or sibling subquery scope (<see cref="TableUnresolved" /> true).
/// </para>
/// </summary>
public readonly record struct TSqlOperandColumn(
    string Column,
    string Table,
    bool TableUnresolved,
    IReadOnlyList<string> QueryTables);
