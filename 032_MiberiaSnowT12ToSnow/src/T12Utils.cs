/*
 * Extension helpers for translating assignment statements and statement text: they copy a
 * per-variable flag from one variable to another, choose how a variable's name is spelled, and
 * make sure a string ends in a semicolon.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class T12Utils
{
    public static void CheckAssignedVariableValidQuery(this TdAssignmentStat node, IForbiddenVariableContext ctx)
    {

        if (node.Right is not SqlSingleNameExpr nameExpr)
        {
            // When the right side is not a plain name, the left variable's existing entry is left
            // unchanged.
            return;
        }

        var name = nameExpr.GetName(NameFormat.NameOnly);
        // A right-side name with no entry counts as false, so assigning from an unflagged variable
        // clears the left variable's flag.
        ctx.DontExecuteVariable[node.Left.GetName(NameFormat.NameOnly)] = ctx.DontExecuteVariable.ContainsKey(name) && ctx.DontExecuteVariable[name];
    }

    public static string GetVarName(this TdAssignmentStat node, IAnsiSymbolResolver resolver)
    {
        string varName = node.Left.GetName(NameFormat.AnyName);
        varName = SymbolUtils.IsLocalOrParameterSymbol(node.Left, resolver) ? varName.ToUpper() : varName;
        return varName;
    }

    public static string AddSemicolonToString(this string value)
    {
        if (!value.EndsWith(";"))
        {
            value = value + ";";
        }
        return value;
    }
}
