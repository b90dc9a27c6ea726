/*
 * Rewrites receiver.GETROOTELEMENT() on an XMLTYPE receiver into GET(receiver, '@') cast to a
 * string type.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions 
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeGetRootElementReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const string MethodName = "GETROOTELEMENT";

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object SelectionKey => MethodName;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only the zero-argument member-call form on an XMLTYPE receiver is accepted.
            return node.Name is SqlMemberAccessExpr &&
                OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, context) &&
                node.ArgumentList.Arguments.Count == 0;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // In Snowflake, GET with the key '@' on an XML value returns the element's tag name.
            var get = OraXmlFunctionCallBuilder.Call("GET", [OraXmlTypeTransformationUtils.CopyReceiver(node, ctx), Sql.LiteralExpr("@")]);
            // The cast returns text rather than the semi-structured value GET yields, and the cast
            // expression is then copied through the context.
            return Sql.ExplicitCast(get, Sf.StringType(null)).Copy(null, null, ctx);
        }
    }
}
