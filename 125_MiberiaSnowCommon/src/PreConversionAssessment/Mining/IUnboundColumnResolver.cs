using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Column resolver for WHERE-only predicates (no enclosing SELECT scope): a qualifier alias (or a matching range-variable) maps to the FROM factor, overriding the dependency resolver's table-wins lookup -- UPDATE FROM `o` alias OVER a real `o` table scores the alias; bare/unknown-qualifier columns fall back to the dependency resolver.
/// </summary>
public interface IUnboundColumnResolver
{
    /// <summary>
    /// The column an operand refers to, preferring a qualifier alias's scope, falling back to the dependency resolver's table-wins lookup.
    /// </summary>
    IColumnSymbol? ResolveColumn(SqlExpr operand, IReadOnlyList<SqlTableFactor> tableSources, IAnsiSymbolResolver resolver);
}
