/*
 * Replaces an Oracle name-at-database-link expression with a Snowflake name expression built from
 * the name that the link transformation service produces. The new node gets a DbLinksWereConnected
 * note that lists the link's name, user, masked password and connection string. BeforeChildren
 * tells the visitor not to skip this node's children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAtDbLinkNameExprReplacer : OraSingleReplaceAstDelegate<OraAtDbLinkNameExpr, SqlExprName, OraToSnowContext>
    {
        private readonly IOraAtDbLinkTransformation OraAtDbLinkTransformationUtils;

        [ImportingConstructor]
        public OraAtDbLinkNameExprReplacer([Import(AllowDefault = true)] IOraAtDbLinkTransformation oraAtDbLinkTransformationUtils)
        {
            OraAtDbLinkTransformationUtils = oraAtDbLinkTransformationUtils;
        }

        protected override void BeforeChildren(OraAtDbLinkNameExpr node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override SqlExprName NewNode(OraAtDbLinkNameExpr node, OraToSnowContext ctx)
        {
            var snowflakeNode = CommonUtils.EmitSqlExprName(OraAtDbLinkTransformationUtils.GetNewSqlName(node.DbLinkName, ctx).GetName(NameFormat.AsIs));
            var dbLinkInfo = OraAtDbLinkTransformationUtils.GetDbLinkInformation(node.DbLinkName.Right, ctx);
            // A null or empty password passes through unchanged; any other becomes eight
            // asterisks, so the real value never reaches the note.
            var maskedPassword = string.IsNullOrEmpty(dbLinkInfo.UserPassword) ? dbLinkInfo.UserPassword : "********";
            // The note is tied to the link part of the original node held in the context, not of
            // the node passed in.
            EwiProcessor.AddEwiDecoration(snowflakeNode, ((OraAtDbLinkNameExpr)ctx.OriginalNode).DbLinkName.Right, ctx,
                IssueName.DbLinksWereConnected, args: [dbLinkInfo.Name, dbLinkInfo.UserName, maskedPassword, dbLinkInfo.ConnectionString]);
            return snowflakeNode;
        }
    }
}
