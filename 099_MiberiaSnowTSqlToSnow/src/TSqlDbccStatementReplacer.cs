/*
 * Keeps DBCC statements unchanged in the TSql and Sy pipelines and skips their children. Each
 * statement gets an unsupported console command EWI on the right that carries the command name as
 * written.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces <c>DBCC</c> statements with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDbccStatementReplacer() :
    TSqlSingleReplaceAstDelegate<TSqlDbccStatement, TSqlDbccStatement, TSqlToSnowContext>
{
    protected override void BeforeChildren(TSqlDbccStatement node, TSqlToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
    }

    /// <summary>
    /// Statements with no command name are not handled here, so NewNode can read CommandName
    /// without a null check.
    /// </summary>
    protected override bool IsApplicable(
        TSqlDbccStatement node,
        TSqlToSnowContext context) => node.CommandName != null;

    protected override TSqlDbccStatement NewNode(TSqlDbccStatement node, TSqlToSnowContext ctx)
    {
        // The original name format keeps the command name exactly as it appeared in the source.
        var commandName = node.CommandName.GetName(AnsiSql.AST.NameFormat.Original);
        var result = node;

        EwiProcessor.AddEwiDecoration(
            result, ctx,
            IssueName.UnsupportedConsoleCommand, CommentPos.Right,
            commandName);

        return result;
    }
}
