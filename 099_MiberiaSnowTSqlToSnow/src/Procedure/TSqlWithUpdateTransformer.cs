/*
 * Handles CTE statements accepted by the injected IWithUpdateHelper, which is imported under the
 * "Transformer" contract. It rewrites the CTE through that helper, then converts the result to
 * Snow and adds it as a JavaScript statement.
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
public class TSqlWithUpdateTransformer : TSqlBaseTransformer<SqlWithCte, TSqlToJSContext>
{
    internal readonly IWithUpdateHelper WithUpdateHelper;

    [ImportingConstructor]
    public TSqlWithUpdateTransformer([Import("Transformer", AllowDefault = true)] IWithUpdateHelper withUpdateHelper)
    {
        this.WithUpdateHelper = withUpdateHelper;
    }

    protected override bool IsApplicable(SqlWithCte delegator, TSqlToJSContext context)
    {
        // Applicability is judged on the CTE's inner statement, not on the CTE node itself.
        return WithUpdateHelper.IsAppplicable(delegator.Statement);
    }

    protected override void Transform(SqlWithCte node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(WithUpdateHelper.Transform(node), target, ctx);
    }
}
