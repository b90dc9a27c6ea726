/*
 * Counts each cursor declaration as a critical statement for review, using the base delegate's
 * applicability check and a label chosen from the context.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment.CriticalStatementsForReviewing;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlCursorDeclarationCollector
    : BaseCollectors.BaseCriticalStatementForReviewingCollector<SqlCursorDeclare>
{
    [ImportingConstructor]
    public SqlCursorDeclarationCollector([Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator) : base(calculator)
    {
    }

    protected override string CriticalStatementToCollect(PreConversionAssessmentContext context)
    {
        // A function context yields "Cursors In Functions"; any other context, including one that
        // is not a procedure, yields "Cursors In Procedures".
        return (!context.IsFunction) ? "Cursors In Procedures" : "Cursors In Functions";
    }
}
