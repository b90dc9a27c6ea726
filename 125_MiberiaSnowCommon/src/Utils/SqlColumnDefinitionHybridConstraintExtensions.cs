/*
 * Computes a column's effective constraint flags by adding, to what GetColumnConstraints reports,
 * any constraint wrapped inside a column option under a public field or property named
 * ColumnConstraint. The wrapped value is read by reflection, so option types need no shared
 * interface. Names match ignoring case, and a field wins over a property of the same name. The
 * table-element extensions reuse the same reflection helper.
 */
namespace Miberia.Snow.Common.Utils;

using System.Reflection;
using Miberia.AnsiSql.AST;

internal static class HybridTableConstraintReflection
{
    internal static object? TryGetMemberValue(object target, string name)
    {
        var type = target.GetType();
        var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
        if (field != null)
        {
            return field.GetValue(target);
        }

        var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
        return property?.GetValue(target);
    }
}

public static class SqlColumnDefinitionHybridConstraintExtensions
{
    public static SqlConstraintType GetEffectiveColumnConstraints(this SqlColumnDefinition column)
    {
        var effective = column.GetColumnConstraints();

        foreach (var option in column.ColumnOptions)
        {
            if (option is SqlColumnConstraint || option is ISqlWrappedColumnConstraintOption)
            {
                continue;
            }

            if (TryGetWrappedColumnConstraint(option, out var constraint))
            {
                // Flags are OR-ed, so a PrimaryKey found in an option adds to the constraints
                // already gathered rather than replacing them.
                effective |= constraint.GetConstraintType();
            }
        }

        return effective;
    }

    private static bool TryGetWrappedColumnConstraint(
        ISqlColumnDefinitionOption option,
        out SqlColumnConstraint constraint)
    {
        var wrapped = HybridTableConstraintReflection.TryGetMemberValue(option, "ColumnConstraint") as SqlColumnConstraint;
        if (wrapped != null)
        {
            constraint = wrapped;
            return true;
        }

        constraint = null!;
        return false;
    }
}
