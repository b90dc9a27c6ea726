using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Emits the view that holds the computed columns of a converted <c>CREATE TABLE #t (…)</c>, right after
/// its <c>CREATE TABLE</c> at batch level.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlTemporaryComputedColumnViewBatchHandler : TSqlsStatHandler
{
    /// <summary>
    /// High priority so this runs before other batch handlers would otherwise claim the CREATE
    /// TABLE statement.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    public override bool AutoPreserveComment { get; set; }

    /// <summary>
    /// Commented-out statements are left alone, so they never receive a view.
    /// </summary>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) =>
        !node.Statement.IsCommented(context.ItemInstance)
        && TSqlTemporaryComputedColumnView.GetCreatedTable(node.Statement, context) is { } createTable
        && TSqlTemporaryComputedColumnView.IsCandidate(createTable, context);

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // The statement gets a terminator so that the view can follow it.
        var statement = node;
        if (!node.Termination.HasValue)
        {
            statement = node.Copy(null, Option.New(TSqls.StatementTermination(Miberia.Transact.Script.Ast.StatementTerminationEnum.Semicolon)), ctx);
        }

        var nodes = new List<ITSqlsStatement> { statement };

        // When no view was registered, only the (possibly terminated) statement is emitted.
        if (TSqlTemporaryComputedColumnView.TryTake(node.Statement, ctx, out var view) && view is not null)
        {
            nodes.Add(TSqls.Stat(view, TSqls.StatementTermination(Miberia.Transact.Script.Ast.StatementTerminationEnum.Semicolon)));
        }

        return nodes.ToArray();
    }
}
