/*
 * Reports cursor definitions as critical statements for review through a calculator that
 * composition imports into the constructor. The category comes from the context alone: inside a
 * function or otherwise.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPlCursorDefinitionCollector : BaseCriticalStatementForReviewingCollector<OraPlCursorDefinition>
{
    [ImportingConstructor]
    public OraPlCursorDefinitionCollector([Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator)
    : base(calculator) { }

    /// <summary>
    /// Any context that is not a function, package level included, falls into the procedure
    /// category.
    /// </summary>
    protected override string CriticalStatementToCollect(PreConversionAssessmentContext context)
        => context.IsFunction ? "Cursors In Functions" : "Cursors In Procedures";
}
