/*
 * Base for the after-try-catch rules. Before a container's children are searched, it collects the
 * container's compound statements in order and hands the whole list, with the context, to
 * MarkStatementSequence.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public abstract class TSqlErrorAfterTryCatchContainerPreprocess<TContainer>
    : BaseSearchAstDelegate<TContainer, TSqlPreProcessContext>
    where TContainer : class, IAst
{
    protected abstract IEnumerable<ICompound> GetStatements(TContainer node);

    protected override void BeforeChildren(TContainer node, TSqlPreProcessContext ctx)
    {
        // The list is built before the children are visited, so the marks are in place when they
        // are searched.
        TSqlErrorAfterTryCatchUtils.MarkStatementSequence(GetStatements(node).ToList(), ctx);
        base.BeforeChildren(node, ctx);
    }
}
