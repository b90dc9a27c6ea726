/*
 * Rewrites the zero-argument GETCLOBVAL and GETSTRINGVAL calls on an XMLTYPE receiver into
 * TO_VARCHAR(receiver). It attaches a "collection not transformed" issue to the result.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions 
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeStringAccessorReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private static readonly object[] MethodNames = ["GETCLOBVAL", "GETSTRINGVAL"];

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object[]? GetSelectionKeys() => MethodNames;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // A call with arguments fails here and falls to the Low-priority not-supported
            // replacer.
            return node.Name is SqlMemberAccessExpr &&
                OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, context) &&
                node.ArgumentList.Arguments.Count == 0;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Both method names give the same output, so doc.getStringVal() and doc.getClobVal()
            // each become TO_VARCHAR(doc).
            var replacement = OraXmlFunctionCallBuilder.Call("TO_VARCHAR", [OraXmlTypeTransformationUtils.CopyReceiver(node, ctx)]);
            EwiProcessor.AddEwiDecoration(replacement, ctx, Snow.Issues.IssueName.CollectionNotTransformed);
            return replacement;
        }
    }
}
