/*
 * Recognizes two-argument function calls whose second argument names the ISO or the COMPATIBLE
 * calendar, by upper-casing that argument's name and comparing it with a quoted literal.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class CalendarsUtils
{
    public static bool IsIsoCalendar(SqlFunctionExpr node)
    {
        // Index 1 is the second argument, and the compared text keeps its single quotes, so 'iso'
        // matches but a bare ISO does not.
        return node.ArgumentList.Arguments.Count is 2
            && NamingUtils.GetNonTopLevelObjectName(FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 1))
            .ToUpperInvariant()
            .Equals("'ISO'");
    }

    public static bool IsCompatibleCalendar(SqlFunctionExpr node)
    {
        return node.ArgumentList.Arguments.Count is 2
            && NamingUtils.GetNonTopLevelObjectName(FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 1))
                .ToUpperInvariant()
                .Equals("'COMPATIBLE'");
    }
}
