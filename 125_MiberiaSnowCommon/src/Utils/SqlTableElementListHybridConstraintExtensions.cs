/*
 * Extends a table's element list so that constraints held inside wrapper elements count alongside
 * ordinary table constraints. The enumerator first yields every pair from
 * GetTableConstraintsByColumn, then reflects into each remaining element. That element's public
 * Item member, and that item's Constraint member, must lead to a SqlTableConstraintDefinition.
 * HasEffectivePrimaryKey checks three sources in turn and returns at the first hit.
 */
namespace Miberia.Snow.Common.Utils;

using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;

public static class SqlTableElementListHybridConstraintExtensions
{
    /// <summary>
    /// Lazy: the reflection pass runs only as the caller enumerates, and a caller that stops early,
    /// as HasEffectivePrimaryKey does on a match, skips it.
    /// </summary>
    public static IEnumerable<(SqlConstraintType, IEnumerable<string>)> GetEffectiveTableConstraintsByColumn(this SqlTableElementList elements)
    {
        foreach (var constraintInfo in elements.GetTableConstraintsByColumn())
        {
            yield return constraintInfo;
        }

        foreach (var element in elements.TableElements)
        {
            if (element is SqlTableConstraintDefinition || element is ISqlWrappedTableConstraintElement)
            {
                continue;
            }

            if (TryGetWrappedTableConstraintDefinition(element, out var definition))
            {
                yield return definition.TableConstraint.GetConstraintInfo();
            }
        }
    }

    public static bool HasEffectivePrimaryKey(this SqlTableElementList elements)
    {
        if (elements.GetPrimaryKeyColumns().Count > 0)
        {
            return true;
        }

        foreach (var constraintInfo in elements.GetEffectiveTableConstraintsByColumn())
        {
            if (constraintInfo.Item1 == SqlConstraintType.PrimaryKey)
            {
                return true;
            }
        }

        // Last resort is a column whose effective flags, including wrapped options, contain
        // PrimaryKey. The bitwise test still matches a column that carries other constraints as
        // well.
        return elements.TableElements
            .OfType<SqlColumnDefinition>()
            .Any(column => (column.GetEffectiveColumnConstraints() & SqlConstraintType.PrimaryKey) != 0);
    }

    private static bool TryGetWrappedTableConstraintDefinition(
        ISqlTableElement element,
        out SqlTableConstraintDefinition definition)
    {
        var item = HybridTableConstraintReflection.TryGetMemberValue(element, "Item");
        if (item == null)
        {
            definition = null!;
            return false;
        }

        var wrapped = HybridTableConstraintReflection.TryGetMemberValue(item, "Constraint") as SqlTableConstraintDefinition;
        if (wrapped != null)
        {
            definition = wrapped;
            return true;
        }

        definition = null!;
        return false;
    }
}
