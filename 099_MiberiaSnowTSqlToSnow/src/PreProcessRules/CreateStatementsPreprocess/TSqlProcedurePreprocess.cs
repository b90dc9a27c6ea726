/*
 * Manages per-procedure state on the context around each CREATE PROCEDURE. Entry creates a fresh
 * case-insensitive map of MERGE output tables and a new WAITFOR delay analysis, clears
 * routine-scoped names and literal initializer facts, and sets IsInsideProcedure. Exit clears the
 * same state and sets ResultSetCount to zero. The scope visit marks the procedure when an embedded
 * bulk insert was flagged and then applies the delay analysis decorations.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlProcedurePreprocess : BaseScopeSearchAstDelegate<SqlCreateProcedure, TSqlPreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Important;
    protected override void EnterNodeLogic(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        ctx.MergeOutputTables = new Dictionary<string, SortedSet<MergeAction>>(StringComparer.OrdinalIgnoreCase);
        ctx.ClearRoutineScopedNames();
        ctx.ClearLiteralVariableInitializerFacts();
        ctx.IsInsideProcedure = true;
        ctx.WaitForDelayAnalysis = new TSqlWaitForDelayAnalysis(ctx.TypeSolver);
    }

    protected override void VisitScope(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        if (ctx.HasEmbeddedBulkInsert)
        {
            TSqlDecorations.MarkWithEmbeddedBulkInsert(node, ctx.ItemInstance);
            // The flag is reset after use, so a later procedure is not marked because of this
            // one's bulk insert.
            ctx.HasEmbeddedBulkInsert = false;
        }

        ctx.WaitForDelayAnalysis?.ApplyDecorations(ctx.ItemInstance);
    }

    protected override void ExitNode(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        ctx.MergeOutputTables = null;
        ctx.ClearRoutineScopedNames();
        ctx.ClearLiteralVariableInitializerFacts();
        ctx.WaitForDelayAnalysis = null;
        ctx.IsInsideProcedure = false;
        ctx.ResultSetCount = 0;
    }
}
