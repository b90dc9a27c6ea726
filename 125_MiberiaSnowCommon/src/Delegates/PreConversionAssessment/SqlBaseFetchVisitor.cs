/*
 * Flags the current procedural object with FetchStatement for every FETCH statement visited;
 * unlike the loop visitors, it adds the flag without checking whether the context is a function or
 * procedure.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlBaseFetchVisitor : BaseAssessmentVisitor<SqlFetchStatement, PreConversionAssessmentContext>
{
    protected override void VisitLogic(SqlFetchStatement node, PreConversionAssessmentContext ctx)
    {
        ctx.AddFlagImpactingProceduralObject("FetchStatement");
    }
}
