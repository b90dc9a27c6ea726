/*
 * Converts a T-SQL CAST expression for the JavaScript target by handing it to the shared
 * expression-into-select utility, then clears the context's HasScalarValue flag once the cast's
 * children have been visited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCastSpecificationTransformer : TSqlBaseTransformer<SqlCastSpecification, TSqlToJSContext>
{
    protected override void Transform(SqlCastSpecification node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlExprIntoSelectUtilities.Instance.PutExpressionIntoSelect(node, target, ctx);
    }

    protected override void AfterChildren(SqlCastSpecification node, TSqlToJSContext ctx)
    {
        // Cleared after the children are done, so the next node starts with the flag false.
        ctx.HasScalarValue = false;
    }
}
