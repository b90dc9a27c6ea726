/*
 * Comments out an ALTER TABLE statement with a release-rows issue when every one of its actions is
 * a release-rows action. The issue argument is the printed text of that clause.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>ALTER TABLE SET RELEASE ROWS has no Snowflake release-unused-space syntax.</summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAlterTableReleaseRowsReplacer : BaseCommentOutEwiReplacer<SqlAlterTableStatement, T12ToSnowReplacerContext> {
    public override PriorityLevel SCPriority => PriorityLevel.HIGHEST;

    protected override bool IsApplicable(SqlAlterTableStatement node, T12ToSnowReplacerContext context) {
        if (!base.IsApplicable(node, context)) {
            return false;
        }

        // Any() stops a statement with no actions from matching, since All is true on an empty
        // list.
        if (node.AlterTableAction.Any()) {
            return node.AlterTableAction.All(action => action is T12Data.Sql.Ast.TdAlterTableReleaseRows);
        }

        return false;
    }

    protected override IssueName IssueToApply(SqlAlterTableStatement node, T12ToSnowReplacerContext ctx) => IssueName.T12ReleaseRows;

    protected override string[] EwiArguments(SqlAlterTableStatement node, T12ToSnowReplacerContext ctx) =>
        [ReleaseClauseText(node)];

    private static string ReleaseClauseText(SqlAlterTableStatement node) {
        foreach (SqlAlterTableAction action in node.AlterTableAction) {
            if (action is T12Data.Sql.Ast.TdAlterTableReleaseRows releaseRows) {
                return NodePrinter.PrettyPrint(releaseRows);
            }
        }

        // IsApplicable guarantees at least one release-rows action, so this fixed text is only a
        // fallback.
        return "RELEASE ROWS";
    }
}
