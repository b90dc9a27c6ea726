/*
 * Reports top-level GRANT statements as out-of-scope code units, with separate keys for object
 * count and lines of code.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraGrantStatementCollector : OraOutOfScopeCodeUnitCollector<SqlGrantStatement>
{
    protected override bool IsApplicable(SqlGrantStatement node, OraPreConversionAssessmentContext ctx)
    {
        // A GRANT nested inside another code unit is skipped, so its lines are not counted twice.
        return Decorations.IsTopLevelCodeUnit(node, ctx.ItemInstance);
    }

    protected override string GetNumberOfCodeUnitsKey(SqlGrantStatement node, OraPreConversionAssessmentContext context)
    {
        return "GrantStatements";
    }

    protected override string GetLinesOfCodeKey(SqlGrantStatement node, OraPreConversionAssessmentContext context)
    {
        return "GrantStatementLinesOfCode";
    }
}
