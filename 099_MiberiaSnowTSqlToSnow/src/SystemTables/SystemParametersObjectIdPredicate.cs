/*
 * Recognizes an equality whose left side is the sys.parameters object_id column and whose right
 * side has the shape TSqlSystemTablesUtilities checks for, with a literal argument. It extracts
 * the routine name from that literal. Success also requires GenerateNewColumnDefinition to produce
 * a non-empty new name.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class SystemParametersObjectIdPredicate
{
    public static bool TryGetRoutineName(
        SqlEql node,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        out string routineName,
        out string alias)
    {
        routineName = string.Empty;
        // object_id must be the left operand, and alias receives that operand's qualifier.
        if (!SystemParametersColumnScope.IsParametersColumn(node.Left, ctx, mapper, "object_id", out alias))
        {
            return false;
        }

        if (!TSqlSystemTablesUtilities.IsCorrectPatternForObjectName(node) ||
            !TSqlSystemTablesUtilities.IsNodeFunctionExprArgument(node, out SqlLiteralExpr? call) ||
            call == null)
        {
            return false;
        }

        // The literal is read unquoted, and routineName keeps this value even if the checks below
        // return false.
        routineName = call.GetLiteral(LiteralFormat.Unquoted);
        // newRoutineName is checked only for being non-empty and is not returned to the caller.
        return !string.IsNullOrEmpty(routineName) &&
               TSqlSystemTablesUtilities.GenerateNewColumnDefinition(routineName, out _, out _, out string? newRoutineName) &&
               !string.IsNullOrEmpty(newRoutineName);
    }
}
