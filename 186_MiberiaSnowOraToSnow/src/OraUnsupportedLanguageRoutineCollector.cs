/*
 * Base for out-of-scope routine collectors whose extended calculation adds one to the count of
 * functions and procedures with unsupported languages.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraUnsupportedLanguageRoutineCollector<TNode> : OraOutOfScopeCodeUnitCollector<TNode>
where TNode : class, ICompound
{
    protected override void PerformExtendedCalculations(TNode node, OraPreConversionAssessmentContext context)
        => SourceCalculator.Add("FunctionsAndProceduresWithUnsupportedLanguages", 1, false);
}
