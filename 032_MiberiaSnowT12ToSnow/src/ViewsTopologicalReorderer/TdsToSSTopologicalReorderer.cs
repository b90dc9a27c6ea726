/*
 * Reorders the statements of a Snowflake compound statement whose parent is a $$-delimited body,
 * using the topological level recorded in assessment decorations. NewNode keys each statement with
 * GetTopologicalLevel and sorts stably, so equal levels keep their order. It then copies the node
 * with the sorted list and skips its children.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.ViewsTopologicalReorderer;

[Export("ViewsTopologicalReorderer", typeof(IExtensibleAstDelegate))]
public class TdsToSSTopologicalReorderer : TdSingleReplaceAstDelegate<SfCompoundStat, SfCompoundStat, TopologicalReordererContext>
{
    public override bool AutoPreserveComments => false;

    protected override bool IsApplicable(SfCompoundStat node, TopologicalReordererContext context)
    {
        return context.Parent is SfDoubleDollarSignBody;
    }

    protected override SfCompoundStat NewNode(SfCompoundStat node, TopologicalReordererContext ctx)
    {
        var statements = node.Statements
            .OrderBy(stat => GetTopologicalLevel(stat, ctx))
            .ToList();

        var newNode = node.Copy(statements: statements.ToSeq());

        ctx.Visitor.SkipChildren(true);

        return newNode;
    }

    /// <summary>
    /// Only SfStat wrappers are looked up, through the statement that GetOriginalPositionStatement
    /// picks. Other statements and undecorated ones, which have level -1, reuse LastIndex, the
    /// highest level seen so far, and any larger level raises it.
    /// </summary>
    private int GetTopologicalLevel(ISqlStatement statement, TopologicalReordererContext context)
    {
        if (statement is not SfStat sfStat)
        {
            return context.LastIndex;
        }

        var originalStat = GetOriginalPositionStatement(sfStat.Stat);

        var topologicalLevel = AssessmentDecorations
            .GetDecorationTopologicalLevel(originalStat, context.ItemInstance);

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

    /// <summary>
    /// When the wrapped statement is a non-empty compound whose first entry is an SfStat, the
    /// decoration is read from that first inner statement rather than from the compound. In every
    /// other case the statement itself is used.
    /// </summary>
    private ISqlStatement GetOriginalPositionStatement(ISqlStatement statement)
    {
        if (statement is SfCompoundStat sfCompoundStat
            && sfCompoundStat.Statements.Count is > 0)
        {
            if (sfCompoundStat.Statements[0] is SfStat sfStat)
            {
                return sfStat.Stat;
            }
        }

        return statement;
    }
}
