/*
 * Translates calls of the JSON object type API through OraJsonObjectTypeApiUtils, after the
 * selection keys narrow which function calls are considered. The same TryTranslateFunctionCall
 * both decides applicability and builds the result, so it runs twice for each replaced node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.BuiltInPackages;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSJsonObjectTypeFunctionReplacer : OraToSSSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        protected override object[] GetSelectionKeys() => OraJsonObjectTypeApiUtils.FunctionSelectionKeys;

        protected override bool CustomIsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return OraJsonObjectTypeApiUtils.TryTranslateFunctionCall(node, context, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // If the second translation attempt fails, the original call is returned unchanged.
            return OraJsonObjectTypeApiUtils.TryTranslateFunctionCall(node, ctx, out var result) ? result! : node;
        }
    }
}
