/*
 * Returns the node that the replace context records as replaced when it is a labeled statement,
 * otherwise the given node.
 */
using Zenletia.Common.Tools;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>The original of a labeled statement a converter re-creates</summary>
public static class TSqlLabeledStatSource
{
    public static Transact.Sql.Ast.TSqlLabeledMultiStat Original(Transact.Sql.Ast.TSqlLabeledMultiStat node, TSqlToSnowContext context)
    {
        return ((ReplaceState)context).OriginalNode is Transact.Sql.Ast.TSqlLabeledMultiStat original ? original : node;
    }
}
