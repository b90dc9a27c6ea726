/*
 * Works out one collation specifier for each computed column in a table definition, derived from
 * the collations of the columns its expression reads. Base columns are first gathered into a
 * case-insensitive name map holding each one's mapped collation. Each computed expression is then
 * walked recursively: literals contribute nothing, column references read the map, and
 * concatenation, CASE options and recognised functions merge their parts through Combine. Anything
 * unrecognised makes the whole expression unresolved, and only expressions that end with a
 * non-null specifier are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlComputedColumnCollationResolver
{
    /// <summary>
    /// Functions whose result is resolved from argument 0 alone, so later arguments such as lengths
    /// or positions never affect the collation.
    /// </summary>
    private static readonly HashSet<string> FirstOperandFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "UPPER", "LOWER", "LEFT", "RIGHT", "SUBSTRING", "LTRIM", "RTRIM", "REVERSE",
    };

    /// <summary>
    /// Functions whose every argument is merged, so all of them must agree on a specifier.
    /// </summary>
    private static readonly HashSet<string> ValueUnionFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "ISNULL", "COALESCE",
    };

    /// <summary>
    /// The converted value is argument 1, since argument 0 is the target type.
    /// </summary>
    private static readonly HashSet<string> ConversionFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "CONVERT", "TRY_CONVERT",
    };

    /// <summary>
    /// A column counts as computed only when its first option is an AS expression; columns without
    /// a resolved specifier are left out of the result.
    /// </summary>
    public static List<(SqlColumnDefinition Column, string CollationSpecifier)> ResolveComputedColumns(
        IReadOnlyList<SqlColumnDefinition> tableColumns)
    {
        var resolvedColumns = new List<(SqlColumnDefinition Column, string CollationSpecifier)>();
        bool HasComputedColumn(SqlColumnDefinition column) =>
            column.ColumnOptions.FirstOrDefault() is TSqlAsExpressionColumnOption;

        // With no computed column the base map is never built and the list comes back empty.
        if (!tableColumns.Any(HasComputedColumn))
        {
            return resolvedColumns;
        }

        var baseColumns = CollectBaseColumns(tableColumns);

        foreach (var column in tableColumns)
        {
            if (column.ColumnOptions.FirstOrDefault() is not TSqlAsExpressionColumnOption expressionColumn)
            {
                continue;
            }

            var resolved = Resolve(expressionColumn.GetComputedExpression, baseColumns);

            // This pattern drops both Unresolved and None, because None is resolved but has a null
            // specifier.
            if (resolved is { IsResolved: true, Specifier: { } specifier })
            {
                resolvedColumns.Add((column, specifier));
            }
        }

        return resolvedColumns;
    }

    private static Dictionary<string, ExpressionCollation> CollectBaseColumns(
        IReadOnlyList<SqlColumnDefinition> tableColumns)
    {
        var baseColumns = new Dictionary<string, ExpressionCollation>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in tableColumns)
        {
            var name = TSqlIdentifierName.Undelimit(column.ColumnName.GetName(NameFormat.Original));

            // When two columns share a name under Undelimit and case-insensitive comparison, the
            // entry becomes Unresolved, so references to that name cannot resolve.
            if (!baseColumns.TryAdd(name, GetDeclaredCollation(column)))
            {
                baseColumns[name] = ExpressionCollation.Unresolved;
            }
        }

        return baseColumns;
    }

    /// <summary>
    /// Computed columns map to Unresolved, so one computed column referencing another never
    /// resolves.
    /// </summary>
    private static ExpressionCollation GetDeclaredCollation(SqlColumnDefinition column)
    {
        if (column.ColumnOptions.Any(option => option is TSqlAsExpressionColumnOption))
        {
            return ExpressionCollation.Unresolved;
        }

        var collationOption = column.ColumnOptions.OfType<SqlCollate>().FirstOrDefault();

        if (collationOption is null)
        {
            return ExpressionCollation.None;
        }

        // A COLLATE name that TryMap cannot translate is treated like no COLLATE at all (None),
        // not as Unresolved.
        return TSqlCollationMapper.TryMap(
            collationOption.CollationName.GetName(NameFormat.Original),
            out var specifier,
            out _)
            ? new ExpressionCollation(specifier, true)
            : ExpressionCollation.None;
    }

    private static ExpressionCollation Resolve(
        SqlExpr expression,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        var expr = expression.GetExpr();

        // For example, col + N'x' where col maps to specifier S gives Combine(S, None) = S, while
        // a subtraction falls to the default arm and is Unresolved.
        return expr switch
        {
            SqlLiteralExpr or SqlNLiteralExpr =>
                ExpressionCollation.None,
            SqlExprName name =>
                ResolveColumn(name, baseColumns),
            SqlPlus plus =>
                Combine(Resolve(plus.Left, baseColumns), Resolve(plus.Right, baseColumns)),
            SqlCaseExpr caseExpr =>
                ResolveCase(caseExpr, baseColumns),
            SqlCastSpecification { CastOperand.Operand: { HasValue1: true } operand } =>
                ResolveConversion(operand.Value1, baseColumns),
            SqlFunctionExpr function =>
                ResolveFunction(function, baseColumns),
            _ => ExpressionCollation.Unresolved,
        };
    }

    private static ExpressionCollation ResolveColumn(
        SqlExprName name,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        var columnName = TSqlIdentifierName.Undelimit(name.GetName(NameFormat.Original));

        // A name missing from the map, such as a column of another table or a variable, yields
        // Unresolved.
        return baseColumns.GetValueOrDefault(columnName, ExpressionCollation.Unresolved);

    }

    private static ExpressionCollation ResolveCase(
        SqlCaseExpr caseExpr,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        // Starting from None lets the first option's specifier pass through Combine unchanged;
        // each later option must then match it or be None.
        var result = ExpressionCollation.None;

        foreach (var caseOption in caseExpr.CaseOption)
        {
            var optionCollation = caseOption switch
            {
                SqlCaseWhen @when =>
                    Resolve(@when.Expr, baseColumns),
                SqlCaseElse @else =>
                    Resolve(@else.Expr, baseColumns),
                _ => ExpressionCollation.Unresolved,
            };

            result = Combine(result, optionCollation);
        }

        return result;
    }

    private static ExpressionCollation ResolveFunction(
        SqlFunctionExpr function,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        if (function.Name is not SqlExprName name)
        {
            return ExpressionCollation.Unresolved;
        }

        var functionName = name.GetName(NameFormat.Original);
        var arguments = function.ArgumentList.Arguments;

        // When argument 0 cannot be fetched, checking continues with the later rules and ends in
        // Unresolved for these names.
        if (FirstOperandFunctions.Contains(functionName)
            && FunctionArgumentUtils.GetArgumentAt(function, 0) is SqlArgument firstOperand)
        {
            return Resolve(firstOperand.Expr, baseColumns);
        }

        if (ValueUnionFunctions.Contains(functionName) && arguments.Count > 0)
        {
            return CombineArguments(function, 0, arguments.Count, baseColumns);
        }

        // IIF skips its condition at index 0 and merges only the two result arguments at indexes 1
        // and 2.
        if (string.Equals(functionName, "IIF", StringComparison.OrdinalIgnoreCase) && arguments.Count == 3)
        {
            return CombineArguments(function, 1, arguments.Count, baseColumns);
        }

        if (ConversionFunctions.Contains(functionName)
            && FunctionArgumentUtils.GetArgumentAt(function, 1) is SqlArgument convertedValue)
        {
            return ResolveConversion(convertedValue.Expr, baseColumns);
        }

        return ExpressionCollation.Unresolved;
    }

    private static ExpressionCollation CombineArguments(
        SqlFunctionExpr function,
        int first,
        int count,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        var result = ExpressionCollation.None;

        // count is used as the exclusive end index, not as a number of items to take from first.
        for (var index = first; index < count; index++)
        {
            // A gap in the argument list makes the whole call Unresolved instead of being skipped.
            if (FunctionArgumentUtils.GetArgumentAt(function, index) is not SqlArgument argument)
            {
                return ExpressionCollation.Unresolved;
            }

            result = Combine(result, Resolve(argument.Expr, baseColumns));
        }

        return result;
    }

    private static ExpressionCollation ResolveConversion(
        SqlExpr operand,
        IReadOnlyDictionary<string, ExpressionCollation> baseColumns)
    {
        var resolvedOperand = Resolve(operand, baseColumns);

        // Only an operand with no collation (None) converts cleanly; a collated or unresolved
        // operand makes the conversion Unresolved. For example, CONVERT(varchar(10), 'x') gives
        // None, while converting a column mapped to S gives Unresolved.
        return resolvedOperand is { IsResolved: true, Specifier: null }
            ? ExpressionCollation.None
            : ExpressionCollation.Unresolved;
    }

    /// <summary>
    /// Merge rules: (S, None) or (None, S) gives S, (S, s) compares without case and gives the left
    /// spelling, (S, T) gives Unresolved, (None, None) gives None, and any Unresolved input wins.
    /// </summary>
    private static ExpressionCollation Combine(ExpressionCollation left, ExpressionCollation right)
    {
        if (!left.IsResolved || !right.IsResolved)
        {
            return ExpressionCollation.Unresolved;
        }

        return (left.Specifier, right.Specifier) switch
        {
            ({ } leftSpecifier, { } rightSpecifier) when
                !string.Equals(leftSpecifier, rightSpecifier, StringComparison.OrdinalIgnoreCase) =>
                ExpressionCollation.Unresolved,
            ({ } leftSpecifier, _) =>
                new ExpressionCollation(leftSpecifier, true),
            (_, { } rightSpecifier) =>
                new ExpressionCollation(rightSpecifier, true),
            _ =>
                ExpressionCollation.None,
        };
    }

    /// <summary>
    /// IsResolved false means the collation cannot be determined; IsResolved true with a null
    /// Specifier means the value carries no collation.
    /// </summary>
    private sealed record ExpressionCollation(string? Specifier, bool IsResolved)
    {
        public static ExpressionCollation None { get; } = new(null, true);
        public static ExpressionCollation Unresolved { get; } = new(null, false);
    }
}
