using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

internal static class OraCursorIsOpenOutCursorArguments
{
    /// <summary>
    /// Accepts both named and positional arguments, but only when the argument's expression is a
    /// bare name.
    /// </summary>
    public static ISqlName? GetCursorName(SqlArgumentBase argument)
    {
        if (argument is SqlNamedArgument { Expr: ISqlName namedName })
        {
            return namedName;
        }

        if (argument is SqlArgument { Expr: ISqlName positionalName })
        {
            return positionalName;
        }

        return null;
    }

    /// <summary>
    /// Finds the CALL's argument naming <paramref name="cursorFullName"/>. The comparison uses the
    /// fully-qualified name rather than the simple name, so that ref-cursor parameters sharing a
    /// simple name are not confused.
    /// </summary>
    public static ISqlName? FindCursorName(Sequence<SqlArgumentBase, SqlComma>? arguments, string cursorFullName)
    {
        if (arguments is null)
        {
            return null;
        }

        for (var i = 0; i < arguments.Count; i++)
        {
            var argumentName = GetCursorName(arguments[i]);

            // The comparison ignores case, so names that differ only in case match.
            if (argumentName is not null && string.Equals(argumentName.GetName(), cursorFullName, StringComparison.OrdinalIgnoreCase))
            {
                // The first matching argument wins; later arguments with the same name are
                // ignored.
                return argumentName;
            }
        }

        return null;
    }
}
