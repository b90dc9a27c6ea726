/*
 * Flags ALTER TABLE statements that sit directly under a Redshift statement wrapper when any
 * action has a column DEFAULT that RSAddColumnDefaultSupport reports as unsupported. The statement
 * is kept and gets a limitations issue above it.
 */
namespace Miberia.Snow.RSToSnow
{
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;

    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;

    using Miberia.AnsiSql.AST;
    using Miberia.Pg.Sql.Ast;
    using Miberia.RS.Sql.Ast;
    using Miberia.Snow.AnsiToSnow;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSEmbeddedAlterTableAddColumnDefaultReplacer
        : SingleReplaceAstDelegate<PgAlterTableStatement, PgAlterTableStatement, RSToSnowContext>
    {
        protected override bool IsApplicable(PgAlterTableStatement node, RSToSnowContext context)
        {
            // One unsupported action is enough to apply. ALTER TABLE nodes whose parent is not an
            // RSStat are skipped.
            return context.Parent is RSStat
                && node.AlterTableAction.Any(action => RSAddColumnDefaultSupport.HasUnsupportedDefault(action, context));
        }

        protected override PgAlterTableStatement NewNode(PgAlterTableStatement node, RSToSnowContext ctx)
        {
            this.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.NodeWithLimitations,
                CommentPos.Above,
                "A DEFAULT ON A BINARY COLUMN, OR ONE THAT IS NOT A LITERAL OF THE COLUMN TYPE, IN ALTER TABLE ADD COLUMN IS");
            // The same node is returned, so the SQL is unchanged and only the decoration is added.
            return node;
        }
    }
}
