/*
 * Rewrites receiver.EXTRACT('/a/b/c') on an XMLTYPE receiver into XMLGET(XMLGET(receiver, 'b'),
 * 'c'). The path is checked and split by OraXmlPlainElementPath, and no issue is attached.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions 
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeExtractMethodReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// High priority, against Low for the not-supported fallback that shares the EXTRACT key.
        /// </summary>
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object SelectionKey => "EXTRACT";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // The member-access test keeps plain function calls named EXTRACT out. Paths with
            // attributes, predicates or wildcards fail TryGetSegments.
            return node.Name is SqlMemberAccessExpr &&
                OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, context) &&
                node.ArgumentList.Arguments.Count == 1 &&
                OraXmlPlainElementPath.TryGetSegments(node.ArgumentList.Arguments[0], out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var segments = OraXmlPlainElementPath.GetSegments(node.ArgumentList.Arguments[0]);
            return OraXmlPlainElementPath.BuildXmlGetChain(OraXmlTypeTransformationUtils.CopyReceiver(node, ctx), segments);
        }
    }
}
