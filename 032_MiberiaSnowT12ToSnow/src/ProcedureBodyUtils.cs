/*
 * Decorates the statement wrapped by a procedure body so later passes know its parent is that
 * body, unwrapping one label when the body statement is labeled.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class ProcedureBodyUtils
{
    public static void SetDecorationIsParentProcedureBody(TdProcedureBody node, IDecorable itemInstance)
    {
        // Other statement kinds are left undecorated.
        if (node.Statement is TdStat typedStrat)
        {
            Decorations.SetDecorationIsParentProcedureBody(typedStrat.Stat, itemInstance);
        }
        else if (node.Statement is SqlLabeledStat labeledStat)
        {
            Decorations.SetDecorationIsParentProcedureBody(((TdStat)labeledStat.Statement).Stat, itemInstance);
        }
    }
}
