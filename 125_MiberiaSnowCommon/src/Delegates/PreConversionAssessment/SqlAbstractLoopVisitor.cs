/*
 * Base for loop visitors that track FETCH names per loop. Entering a loop pushes an empty set.
 * Leaving it pops that set, adds its size to the FetchInLoop total, and flags a function or
 * procedure when the set is not empty.
 */
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

public abstract class SqlAbstractLoopVisitor<TNode, TContext>
    : BaseAssessmentVisitor<TNode, TContext>
    where TNode : SqlCompound
    where TContext : PreConversionAssessmentContext
{

    protected override void EnterNodeLogic(TNode node, TContext ctx)
    {
        // The comparer ignores case, so "c1" and "C1" count once; enter and exit must pair up,
        // since Pop on an empty stack throws.
        ctx.FetchInLoopsStack.Push(new HashSet<string>(System.StringComparer.OrdinalIgnoreCase));
    }

    protected override void ExitNodeLogic(TNode node, TContext ctx)
    {
        var fetchCount = ctx.FetchInLoopsStack.Pop();
        SourceCalculator.Add("FetchInLoop", fetchCount.Count);
        if (fetchCount.Count > 0)
        {
            if (ctx.IsFunction || ctx.IsProcedure)
            {
                ctx.AddFlagImpactingProceduralObject("FetchInLoop");
            }
        }
    }
}
