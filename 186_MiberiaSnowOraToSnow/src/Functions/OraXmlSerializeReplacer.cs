/*
 * Replaces XMLSERIALIZE with a TO_VARCHAR call on its converted value expression and attaches a
 * "collection not transformed" issue to the new call.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlSerializeReplacer : OraSingleReplaceAstDelegate<OraXmlSerialize, SqlExpr, OraToSnowContext>
    {
        private const string FunctionName = "XMLSERIALIZE";

        protected override SqlExpr NewNode(OraXmlSerialize node, OraToSnowContext ctx)
        {
            // Without a value expression there is nothing to convert, so the original node is kept
            // with a not-supported issue above it.
            if (node.ValueExpr == null)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.ExpressionNotSuported, CommentPos.Above, FunctionName);
                return node;
            }

            // The whole node is copied through the context so its children get converted, but only
            // the value expression is kept. Any other parts of the serialize expression are
            // dropped.
            var transformedExpression = node.Copy(null, null, null, null, ctx).ValueExpr;
            var replacement = OraXmlFunctionCallBuilder.Call("TO_VARCHAR", [transformedExpression]);
            EwiProcessor.AddEwiDecoration(replacement, ctx, Snow.Issues.IssueName.CollectionNotTransformed);
            return replacement;
        }
    }
}
