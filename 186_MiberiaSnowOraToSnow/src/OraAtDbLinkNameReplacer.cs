/*
 * Replaces an Oracle name-at-database-link with the Snowflake name returned by the link
 * transformation service. It attaches a DbLinksWereConnected note with the link name, user, masked
 * password and connection string. Unlike the expression form, it returns the service's name node
 * directly and sets nothing about child visiting.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAtDbLinkNameReplacer : OraSingleReplaceAstDelegate<OraAtDbLinkName, SqlName, OraToSnowContext>
    {
        private readonly IOraAtDbLinkTransformation OraAtDbLinkTransformationUtils;

        [ImportingConstructor]
        public OraAtDbLinkNameReplacer([Import(AllowDefault = true)] IOraAtDbLinkTransformation oraAtDbLinkTransformationUtils)
        {
            OraAtDbLinkTransformationUtils = oraAtDbLinkTransformationUtils;
        }

        protected override SqlName NewNode(OraAtDbLinkName node, OraToSnowContext ctx)
        {
            var snowflakeNode = OraAtDbLinkTransformationUtils.GetNewSqlName(node, ctx);
            var dbLinkInfo = OraAtDbLinkTransformationUtils.GetDbLinkInformation(node.Right, ctx);
            // A null or empty password stays as it is; any other value is replaced by asterisks.
            var maskedPassword = string.IsNullOrEmpty(dbLinkInfo.UserPassword) ? dbLinkInfo.UserPassword : "********";
            // The note location comes from the original node in the context.
            EwiProcessor.AddEwiDecoration(snowflakeNode, ((OraAtDbLinkName)ctx.OriginalNode).Right, ctx,
                IssueName.DbLinksWereConnected, args: [dbLinkInfo.Name, dbLinkInfo.UserName, maskedPassword, dbLinkInfo.ConnectionString]);
            return snowflakeNode;
        }
    }
}
