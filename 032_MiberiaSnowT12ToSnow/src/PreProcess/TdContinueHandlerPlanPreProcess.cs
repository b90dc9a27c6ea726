/*
 * Gives each CREATE PROCEDURE a fresh list of compounds. TdContinueHandlerCompoundPreProcess fills
 * that list while the procedure's children are walked, and on exit every collected compound is
 * classified and receives its continue-handler plan. The stack lets nested procedures each keep
 * their own list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdContinueHandlerPlanPreProcess : BaseSearchAstDelegate<SqlCreateProcedure, T12PreProcessContext>
{
    public override PriorityLevel SCPriority => unchecked((PriorityLevel)(-10));

    protected override void BeforeChildren(SqlCreateProcedure node, T12PreProcessContext ctx)
    {
        ctx.ContinueHandlerCompounds.Push(new List<SqlCompoundStat>());
    }

    protected override void AfterChildren(SqlCreateProcedure node, T12PreProcessContext ctx)
    {
        // An empty stack means there is nothing to plan.
        if (ctx.ContinueHandlerCompounds.Count == 0)
            return;

        List<SqlCompoundStat> compounds = ctx.ContinueHandlerCompounds.Pop();
        foreach (SqlCompoundStat compound in compounds)
        {
            TdDecorations.SetContinueHandlerPlan(compound, ctx.ItemInstance, TdContinueHandlerPlanClassifier.Classify(compound, ctx.ItemInstance));
        }
    }
}
