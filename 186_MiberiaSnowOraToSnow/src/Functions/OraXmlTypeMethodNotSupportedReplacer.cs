/*
 * Acts as the fallback for XMLTYPE member methods. A member-access call with one of the listed
 * names gets a not-supported issue naming the method in upper case, and the call is left
 * unchanged. It runs at Low priority beside High-priority replacers that handle some of these
 * methods when their forms fit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeMethodNotSupportedReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private static readonly object[] SelectionKeys =
        [
            "EXISTSNODE",
            "EXTRACT",
            "GETBLOBVAL",
            "GETCLOBVAL",
            "GETNUMBERVAL",
            "GETROOTELEMENT",
            "GETSTRINGVAL",
            "ISFRAGMENT",
        ];

        protected override object[]? GetSelectionKeys() => SelectionKeys;

        /// <summary>
        /// Low priority, below the High-priority EXTRACT, EXISTSNODE, GETROOTELEMENT and
        /// string-accessor replacers.
        /// </summary>
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Low;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only the call shape is checked, not the receiver type, so a member call with these
            // names on any receiver qualifies.
            return node.Name is SqlMemberAccessExpr;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The method name is read from a member access or from a semi-structured access. Any
            // other name shape returns the node without an issue.
            var memberName =
                node.Name is SqlMemberAccessExpr memberAccess ? memberAccess.Member.GetName(NameFormat.Source) :
                node.Name is Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression semiStructuredAccess ? semiStructuredAccess.MemberName.GetName(NameFormat.Source) :
                null;
            if (memberName is null)
                return node;

            // Upper-casing makes the issue text uniform, so getClobVal is reported as GETCLOBVAL.
            memberName = memberName.ToUpperInvariant();
            EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.ExpressionNotSuported, CommentPos.Above, memberName);
            return node;
        }
    }
}
