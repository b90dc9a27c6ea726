/*
 * Rewrites receiver.EXISTSNODE('/a/b') on an XMLTYPE receiver into two nested IFF calls built
 * around an XMLGET chain. The path check and the chain both come from OraXmlPlainElementPath.
 * Calls that fail IsApplicable remain for OraXmlTypeMethodNotSupportedReplacer, whose test accepts
 * any member-access call with this key.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions 
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeExistsNodeMethodReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const string MethodName = "EXISTSNODE";

        /// <summary>
        /// High priority, against Low for OraXmlTypeMethodNotSupportedReplacer, which also selects
        /// EXISTSNODE.
        /// </summary>
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object SelectionKey => MethodName;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Requires the member-call form on an XMLTYPE receiver with exactly one literal
            // argument that is a plain element path.
            return node.Name is SqlMemberAccessExpr &&
                OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, context) &&
                node.ArgumentList.Arguments.Count == 1 &&
                OraXmlPlainElementPath.TryGetSegments(node.ArgumentList.Arguments[0], out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
           var segments = OraXmlPlainElementPath.GetSegments(node.ArgumentList.Arguments[0]);
            // Separate copies of the receiver are made, one for the outer null test and one as the
            // base of the XMLGET chain.
            var receiverForNullCheck = OraXmlTypeTransformationUtils.CopyReceiverNullTestOperand(node, ctx);
            var result = OraXmlPlainElementPath.BuildXmlGetChain(OraXmlTypeTransformationUtils.CopyReceiver(node, ctx), segments);
            var resultNullTest = Sql.NullPredicate(result, Sql.NullPredicateIsNotNull());
            // The inner IFF tests whether the XMLGET chain result is not null and chooses between
            // the literals 0 and 1.
            var exists = OraXmlFunctionCallBuilder.Call("IFF", [resultNullTest, Sql.LiteralExpr(0), Sql.LiteralExpr(1)]);
            var receiverNullTest = Sql.NullPredicate(receiverForNullCheck, Sql.NullPredicateIsNotNull());
            // The outer IFF tests the receiver copy for not null and chooses between a NULL name
            // and the inner IFF.
            return OraXmlFunctionCallBuilder.Call("IFF", [receiverNullTest, Sql.SingleNameExpr(Sql.Ident("NULL")), exists]);
        }
    }
}
