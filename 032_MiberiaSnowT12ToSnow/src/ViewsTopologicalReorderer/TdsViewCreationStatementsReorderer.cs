/*
 * Reorders the top-level statements of a TDS script unit by the topological level found in
 * assessment decorations. It rebuilds the unit from the sorted list and skips the new unit's
 * children. The sort is a stable OrderBy, so statements with equal levels keep their relative
 * order.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.ViewsTopologicalReorderer;

[Export("ViewsTopologicalReorderer", typeof(IExtensibleAstDelegate))]
public class TdsViewCreationStatementsReorderer : TdSingleReplaceAstDelegate<TdsUnit, TdsUnit, TopologicalReordererContext>
{
    public override bool AutoPreserveComments => false;

    protected override TdsUnit NewNode(TdsUnit node, TopologicalReordererContext ctx)
    {
        var statements = node.Stats
            .OrderBy(tdsStat => GetTopologicalLevel(tdsStat, ctx))
            .ToList();

        var newNode = TdsEmit.Instance.Unit(statements.ToSeq());

        ctx.Visitor.SkipChildren(true);

        return newNode;
    }

    /// <summary>
    /// Only semicolon-terminated statements are looked up, through their inner Statement. Other
    /// statements and undecorated ones, which have level -1, get LastIndex, which each larger level
    /// raises. They therefore sort with the decorated statements keyed just before them.
    /// </summary>
    private int GetTopologicalLevel(IScriptStat statement, TopologicalReordererContext context)
    {
        if (statement is not TdsStatementSColon tdsStatementSColon)
        {
            return context.LastIndex;
        }

        var topologicalLevel = AssessmentDecorations
            .GetDecorationTopologicalLevel(tdsStatementSColon.Statement, context.ItemInstance);

        if (topologicalLevel == -1)
        {
            return context.LastIndex;
        }

        if (topologicalLevel > context.LastIndex)
        {
            context.LastIndex = topologicalLevel;
        }

        return topologicalLevel;
    }
}
