/*
 * Rewrites a qualified name that carries a type-name target alias into alias.DATA_TYPE, whatever
 * the original qualifier and column were. When a source type catalog was also recorded, it appends
 * an issue saying that the data type values differ. The Specific priority ranks this below the
 * MostSpecific factor replacer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlTypeCatalogNameColumnReplacer : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Specific;

        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            return !string.IsNullOrEmpty(node.GetTypeNameColumnTargetAlias(ctx.ItemInstance));
        }

        protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            var columnCatalogAlias = node.GetTypeNameColumnTargetAlias(ctx.ItemInstance);
            // For example, the alias "c" yields c.DATA_TYPE.
            var replacement = Sql.QualifiedNameExpr(Sql.SingleNameExpr(columnCatalogAlias), Sql.SingleNameExpr("DATA_TYPE"));

            var typeCatalogSourceName = node.GetTypeNameValueSourceCatalog(ctx.ItemInstance);
            // The issue is added only when the source catalog decoration is non-empty. It names
            // the 'name' column and that catalog.
            if (!string.IsNullOrEmpty(typeCatalogSourceName))
            {
                EwiProcessor.AddEwiDecoration(
                    replacement,
                    ctx,
                    IssueName.SystemTypeCatalogDataTypeValuesDifferFromSqlServer,
                    Zenletia.Common.AST.CommentPos.AfterNode,
                    ["'name'", typeCatalogSourceName]);
            }

            return replacement;
        }

        protected override void BeforeChildren(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            // Passes false to SkipChildren, so child traversal is not suppressed for this node.
            ctx.Visitor.SkipChildren(false);
        }
    }
}
