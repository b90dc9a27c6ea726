/*
 * Rewrites XMLELEMENT with a fixed element name and at most one content value into a string
 * concatenation that builds the element text. Calls are left unchanged and marked with an issue
 * when they use EVALNAME, when the name is not a plain name, when there is more than one content
 * value, or when the name is empty once its quotes are removed. For example, XMLELEMENT("emp",
 * ename) becomes the concatenation of '<emp>', COALESCE(CAST(ename AS string), '') and '</emp>'.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraXmlElementNameFormReplacer
                : OraSingleReplaceAstDelegate<OraXmlElement, SqlExpr, OraToSnowContext>
    {
        private const string FunctionName = "XMLELEMENT";

        protected override SqlExpr NewNode(OraXmlElement node, OraToSnowContext ctx)
        {
            if (node.IsEvalName)
            {
                base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotLogged_XMLTYPE_FUNCTION, default, [FunctionName]);
                return node;
            }

            if (node.ElementName is not ISqlName elementNameToken || node.Contents.Count > 1)
            {
                base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotLogged_XMLTYPE_FUNCTION, default, [FunctionName]);
                return node;
            }

            // Quotes are removed, so the tag text carries the bare name.
            var elementName = LiteralEmitterUtils.RemoveQuotes(elementNameToken.GetName(NameFormat.NonQuoted));
            if (string.IsNullOrEmpty(elementName))
            {
                base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotLogged_XMLTYPE_FUNCTION, default, [FunctionName]);
                return node;
            }

            // Coalesce is to force all to be string (to avoid issues with numeric conversions, etc...)
            SqlExpr valueAccessExpression;
            if (node.Contents.Count == 1)
            {
                // The content is read from a copy of the node made with the context, so the new
                // expression does not use the original subtree.
                valueAccessExpression = CoalesceToString(node.Copy(null, null, null, null, ctx).Contents[0]);
            } 
            else
            {
                // With no content, the result is an empty element such as '<emp></emp>'.
                valueAccessExpression = Sql.LiteralExpr(string.Empty);
            }
            var elementSelectExpression = Sql.Concatenation(Sql.Concatenation(Sql.LiteralExpr("<" + elementName + ">"), valueAccessExpression), Sql.LiteralExpr("</" + elementName + ">"));
            base.EwiProcessor.AddEwiDecoration(elementSelectExpression, ctx, IssueName.NotLogged_XMLTYPE_WITH_ELEMENT_NAME);
            return elementSelectExpression;
        }

        private static SqlExpr CoalesceToString(SqlExpr value)
        {
            // A null content becomes an empty string, so the tags still surround empty text and
            // the concatenation does not become null.
            var stringValue = Sql.ExplicitCast(value, Sf.StringType());
            return OraXmlFunctionCallBuilder.Call("COALESCE", stringValue, Sql.LiteralExpr(string.Empty));
        }
    }
}
