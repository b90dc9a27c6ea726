/*
 * Counts loop bodies as a critical statement for review, labelled by whether the surrounding code
 * is a function.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment.CriticalStatementsForReviewing;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlBaseLoopBodyCollector
    : BaseCollectors.BaseCriticalStatementForReviewingCollector<SqlBaseLoopBody>
{
    [ImportingConstructor]
    public SqlBaseLoopBodyCollector([Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator) : base(calculator)
    {
    }

    protected override string CriticalStatementToCollect(PreConversionAssessmentContext context)
    {
        // Every context that is not a function gets the procedure label, not only procedures: a
        // function context gives "LOOP In Functions", and any other context gives "LOOP In
        // Procedures".
        return (!context.IsFunction) ? "LOOP In Procedures" : "LOOP In Functions";
    }

    protected override bool IsApplicable(SqlBaseLoopBody node, PreConversionAssessmentContext ctx)
    {
        var parent = ctx.Parent;
        // Bodies of cursor FOR loops and query FOR loops are left out: a parent of type
        // OraPlCursorForLoop, or a SqlForStatement whose ForBody is a SqlForQueryBody, makes this
        // return false.
        return !(parent is OraPlCursorForLoop || ((parent as SqlForStatement)?.ForBody is SqlForQueryBody));
    }
}
