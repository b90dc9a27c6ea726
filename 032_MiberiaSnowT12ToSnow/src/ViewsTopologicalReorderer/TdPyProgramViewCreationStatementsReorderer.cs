/*
 * Reorders the statements of a Python function named main by the topological level stored in each
 * statement's assessment decoration. It is one delegate of the ViewsTopologicalReorderer export
 * group. NewNode sorts with a stable OrderBy keyed by GetTopologicalLevel, rebuilds the block and
 * skips its children.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Python.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.ViewsTopologicalReorderer;

[Export("ViewsTopologicalReorderer", typeof(IExtensibleAstDelegate))]
public class TdPyProgramViewCreationStatementsReorderer : TdSingleReplaceAstDelegate<PyBlock, PyBlock, TopologicalReordererContext>
{
    public override bool AutoPreserveComments => false;

    protected override bool IsApplicable(PyBlock node, TopologicalReordererContext context)
    {
        return context.Parent is PyFuncDef2 pyFuncDef2 && pyFuncDef2.Name.Text.Equals("main");
    }

    protected override PyBlock NewNode(PyBlock node, TopologicalReordererContext ctx)
    {
        var statements = node.Stats
            .OrderBy(pyStat => GetTopologicalLevel(pyStat, ctx))
            .ToList();

        var newNode = PyEmit.Instance.Block(statements.ToSeq());

        ctx.Visitor.SkipChildren(true);

        return newNode;
    }

    /// <summary>
    /// Non-expression statements and undecorated ones, which have level -1, take context.LastIndex.
    /// LastIndex is the highest level recorded so far and rises as decorated statements are keyed.
    /// As a result, the position such a statement gets depends on the statements keyed before it.
    /// </summary>
    private int GetTopologicalLevel(PyStat statement, TopologicalReordererContext context)
    {
        if (statement is not PyExprStat)
        {
            return context.LastIndex;
        }

        var topologicalLevel = AssessmentDecorations
            .GetDecorationTopologicalLevel(statement, context.ItemInstance);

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
