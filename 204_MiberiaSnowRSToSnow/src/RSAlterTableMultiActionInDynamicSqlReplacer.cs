/*
 * Flags an ALTER TABLE statement that has more than one action and sits inside dynamic SQL. The
 * node is returned unchanged, but an EmbeddedQueryNotFullyConverted issue is placed above it.
 * Statements with a single action, or statements outside dynamic SQL, are not touched by this
 * class.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Detects <c>ALTER TABLE</c> statements used as dynamic SQL strings that have more than one alter table action.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSAlterTableMultiActionInDynamicSqlReplacer : SingleReplaceAstDelegate<PgAlterTableStatement, PgAlterTableStatement, RSToSnowContext>
{
    protected override bool IsApplicable(PgAlterTableStatement node, RSToSnowContext context)
        => node.AlterTableAction.Count > 1 && RSDynamicSql.IsDynamicSql(context);

    protected override PgAlterTableStatement NewNode(PgAlterTableStatement node, RSToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.EmbeddedQueryNotFullyConverted, CommentPos.Above, "ALTER TABLE WITH SEVERAL ACTIONS");
        return node;
    }
}
