/*
 * Checks whether the DEFAULT of a column added by ALTER TABLE ADD can be carried over to
 * Snowflake. HasUnsupportedDefault unwraps the Pg action wrapper, looks at every added column
 * definition and reports true as soon as one fails HasSnowflakeAddColumnDefault. That check
 * accepts a column with no default, or one literal (optionally in parentheses and negated once)
 * whose type family (character, numeric or boolean) matches the column's family. A NULL default is
 * also accepted for datetime, date, time and variant columns.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Detects RS ALTER TABLE ADD column defaults that do not have a safe Snowflake equivalent.
/// </summary>
public static class RSAddColumnDefaultSupport
{
    public const string NotSupportedMessage = "A DEFAULT ON A BINARY COLUMN, OR ONE THAT IS NOT A LITERAL OF THE COLUMN TYPE, IN ALTER TABLE ADD COLUMN IS";

    private static readonly PgMappings Mappings = new();
    /// <summary>
    /// NULL defaults are accepted for these types even though GetDefaultFamily gives them no
    /// family; the set removes duplicates if Date or Time is already among the datetime types.
    /// </summary>
    private static readonly HashSet<SqlType> NullDefaultTypes = new(Mappings.DatetimeTypes)
    {
        SqlType.Date,
        SqlType.Time,
    };

    public static bool HasUnsupportedDefault(SqlAlterTableAction item, RSToSnowContext ctx)
    {
        // The Pg wrapper is unwrapped so that wrapped and bare actions go through the same
        // SqlAddTableElement check.
        var action = (item as PgAlterTableActionElement)?.Action ?? item;
        return action is SqlAddTableElement add
            && add.Elements.OfType<SqlAddColumnTableElement>().Any(addColumn =>
                addColumn.Element is SqlColumnDefinition column
                && !HasSnowflakeAddColumnDefault(
                    column,
                    ctx.SymbolResolver.KeyFactory.TypeAnalyzer,
                    ctx.TypeSolver));
    }

    private static bool HasSnowflakeAddColumnDefault(
        SqlColumnDefinition column,
        SqlTypeAnalyzer typeAnalyzer,
        AnsiTypeSolver typeSolver)
    {
        var defaults = column.ColumnOptions.OfType<SqlDefaultColumnConstraint>().ToList();
        if (defaults.Count == 0)
            return true;

        // Two DEFAULT options, or a default clause that yields no expression, count as
        // unsupported.
        if (defaults.Count > 1 || defaults[0].DefaultClause.GetExpressionValue() is not { } expr)
            return false;

        // Parentheses are stripped before one leading minus is peeled off, but not after it: (-5)
        // gives literal 5 with a negative sign, while -(5) leaves a parenthesized expression that
        // fails the literal test below.
        var (hasNegativeSign, valueExpr) = GetNonParenthesizedExpr(expr) is SqlNegate neg
            ? (true, neg.Expr)
            : (false, GetNonParenthesizedExpr(expr));

        // An explicit plus sign, as in +5, is rejected along with any non-literal value.
        if (valueExpr is not SqlLiteralExpr literal
            || literal is SqlSignedNumericLiteral { Sign.Value: SqlPlusOperator })
        {
            return false;
        }

        if (!column.ColumnType.HasValue
            || typeAnalyzer.CreateType(column.ColumnType.Value) is not { } targetType)
        {
            return false;
        }

        var targetFamily = GetDefaultFamily(targetType.Value, typeSolver);
        // Only a plain NULL takes this path; -NULL falls through to the type comparison.
        if (!hasNegativeSign && literal.Literal.Kind == Miberia.AnsiSql.AST.LiteralKind.Null)
        {
            return targetFamily.HasValue ||
                NullDefaultTypes.Contains(targetType.Value) ||
                column.ColumnType.Value is SqlVariantType;
        }

        // A minus is allowed only on numeric literals, so -'a' on a VARCHAR column fails. The
        // families must be equal, so DEFAULT 1 on a BOOLEAN column fails (numeric against
        // boolean), and any column type without a family never matches.
        if (typeSolver.GetType(literal, null, null, true) is { } valueType
            && GetDefaultFamily(valueType.Value, typeSolver) is { } valueFamily
            && !(hasNegativeSign && valueFamily != SqlTypeFamily.Numeric)
            && valueFamily == targetFamily)
        {
            return true;
        }

        return false;
    }

    private static SqlExpr GetNonParenthesizedExpr(SqlExpr expr)
    {
        // Only single-item parentheses are unwrapped: ((5)) becomes 5, but a two-item list stays
        // as it is.
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            expr = parenthesized.Expr[0];
        }
        return expr;
    }

    private static SqlTypeFamily? GetDefaultFamily(SqlType type, AnsiTypeSolver typeSolver)
    {
        // Binary types are excluded even when they appear among the string types, so they get no
        // family and their literal defaults are rejected.
        if (Mappings.StringTypes.Contains(type) && !Mappings.BinaryTypes.Contains(type))
            return SqlTypeFamily.Character;
        if (typeSolver.IsNumericType(type))
            return SqlTypeFamily.Numeric;
        if (Mappings.BooleanTypes.Contains(type))
            return SqlTypeFamily.Boolean;
        return null;
    }

    private enum SqlTypeFamily
    {
        Character,
        Numeric,
        Boolean,
    }
}
