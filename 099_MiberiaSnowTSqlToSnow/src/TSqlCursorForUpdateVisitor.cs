/*
 * Flags a procedural object with "CursorForUpdate" when an updatability clause belongs to a
 * cursor. IsApplicable checks the clause's ancestors first. VisitLogic then adds the flag to the
 * shared context.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Flags procedural objects that use a cursor with an updatability clause.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlCursorForUpdateVisitor : BaseAssessmentVisitor<SqlUpdatabilityClause, TSqlPreConversionAssessmentContext>
{
    protected override void VisitLogic(SqlUpdatabilityClause node, TSqlPreConversionAssessmentContext ctx)
    {
        ctx.AddFlagImpactingProceduralObject("CursorForUpdate");
    }

    protected override bool IsApplicable(SqlUpdatabilityClause node, TSqlPreConversionAssessmentContext ctx)
    {
        var parents = ctx.GetParents();
        // The clause counts only when a SqlCursorDeclare or TSqlSetCursor appears anywhere among
        // its parents. Clauses with neither ancestor are ignored.
        return parents
            .Any(ctx, (_, x) => x is SqlCursorDeclare or TSqlSetCursor);
    }
}
