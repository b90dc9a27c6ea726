/*
 * Finds the declared length of fixed-length CHARACTER or CHAR expressions. An explicit cast reads
 * the length from the cast's own data type, while names and cast specifications get their type
 * from the type solver. The length comes from the type's precision, a bare type without one counts
 * as length 1, and all other types fail.
 */
using System.Collections.Frozen;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public static class RSFixedCharType
{
    private const long BareCharLength = 1L;
    private static readonly FrozenSet<SqlType> FixedCharTypes =
        new[] { SqlType.Character, SqlType.Char }.ToFrozenSet();

    public static bool TryGetLength(
        SqlExpr expression,
        RSToSnowContext context,
        out long length)
    {
        length = 0L;
        var source = expression.GetExpr();

        // An explicit cast decides the result alone, so a cast to a non-character type returns
        // false without asking the solver.
        if (source is SqlExplicitCast cast && cast.DataType is { } castType)
        {
            return TryReadLength(castType.Value, castType.GetSize(), out length);
        }

        if (source is not SqlExprName and not SqlCastSpecification)
        {
            return false;
        }

        var symbolType = context.TypeSolver.GetType(
            source,
            key => context.SymbolResolver.GetSymbol(key));
        return symbolType != null &&
            TryReadLength(symbolType.Value, symbolType.GetSize(), out length);
    }

    private static bool TryReadLength(
        SqlType type,
        ITypeSize? size,
        out long length)
    {
        length = 0L;
        if (!FixedCharTypes.Contains(type))
        {
            return false;
        }

        length = BareCharLength;
        if (size is { HasPrecision: true })
        {
            length = size.Precision;
        }

        // A precision of zero or less fails, but length still holds that value.
        return length > 0L;
    }
}
