/*
 * Counts a view under "ViewsWithSelectAsteriskOnly" when the context marks the item as a view and
 * ViewWithSelectAsteriskUtils accepts its query expression's select format.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlViewWithSelectAsteriskCollector : BaseAssessmentCollector<SqlViewQueryExpression, PreConversionAssessmentContext>
{
    protected override string Key => "ViewsWithSelectAsteriskOnly";

    protected override bool IsApplicable(SqlViewQueryExpression node, PreConversionAssessmentContext ctx)
    {
        return ctx.IsView && ViewWithSelectAsteriskUtils.IsSelectValidFormat(node);
    }
}
