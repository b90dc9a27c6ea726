/*
 * Handles CTE statements that WithSelectIntoTransformation accepts. It rewrites the CTE with the
 * injected transformation, then converts the result to Snow and adds it as a JavaScript statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlWithSelectIntoTransformer : TSqlBaseTransformer<SqlWithCte, TSqlToJSContext>
{
    private readonly WithSelectIntoTransformation withSelectIntoTransformation;

    [ImportingConstructor]
    public TSqlWithSelectIntoTransformer(WithSelectIntoTransformation withSelectIntoTransformation)
        : base()
    {
        this.withSelectIntoTransformation = withSelectIntoTransformation;
    }

    protected override bool IsApplicable(SqlWithCte delegator, TSqlToJSContext context)
    {
        // Applicability is decided by a static check on the CTE's inner statement, while the
        // rewrite uses the injected instance.
        return WithSelectIntoTransformation.IsAppplicable(delegator.Statement);
    }

    protected override void Transform(SqlWithCte node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(withSelectIntoTransformation.Transform(node), target, ctx);
    }
}
