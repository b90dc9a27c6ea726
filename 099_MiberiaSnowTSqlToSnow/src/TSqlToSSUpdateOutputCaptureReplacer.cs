/*
 * Replaces a wrapped UPDATE with several statements during a Snow Script migration, when the
 * injected ITSqlUpdateOutputCapture reports its OUTPUT capture as rewritable. BeforeChildren sets
 * the context's DmlOutputCaptureClaimed flag and AfterChildren clears it, so the flag holds only
 * while this node's children are visited. When no statements can be built, the node is kept and
 * decorated as a not-migrated OUTPUT clause.
 */
using Miberia.Snow.TSqlToSnow.Utils;
namespace Miberia.Snow.TSqlToSnow;

using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Rewrites rewritable <c>UPDATE ... OUTPUT</c> captures before the master
/// statement replacer, which cannot emit multi-statement Snow Script output.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSUpdateOutputCaptureReplacer : TSqlStatHandler
{
    /// <summary>
    /// Supplied through MEF constructor injection; both the applicability test and the statement
    /// building go through it.
    /// </summary>
    private readonly ITSqlUpdateOutputCapture outputCapture;

    [ImportingConstructor]
    public TSqlToSSUpdateOutputCaptureReplacer(ITSqlUpdateOutputCapture outputCapture)
    {
        this.outputCapture = outputCapture;
    }

    /// <inheritdoc/>
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript &&
               node.Stat is TSqlUpdateStatement update &&
               outputCapture.IsRewritable(update, context);
    }

    /// <inheritdoc/>
    public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
    {
        // The returned statements must not be claimed again by the update or OUTPUT handlers.
        context.DmlOutputCaptureClaimed = true;
    }

    /// <inheritdoc/>
    public override void AfterChildren(TSqlStat node, TSqlToSnowContext context)
    {
        // Clearing here keeps the flag from carrying over to statements visited after this one.
        context.DmlOutputCaptureClaimed = false;
    }

    /// <inheritdoc/>
    protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        ISqlTopLevelStatement[] statements = null;
        // Building needs two things: the current inner statement as a SqlUpdateStatement, and the
        // original T-SQL UPDATE from the context. If either is missing, statements stays null.
        if (node.Stat is SqlUpdateStatement snowUpdate &&
            ctx.OriginalNode is TSqlStat { Stat: TSqlUpdateStatement originalUpdate })
        {
            statements = outputCapture.BuildStatements(originalUpdate, snowUpdate, ctx);
        }

        if (statements is null)
        {
            // If ewiProcessor is null, no issue is recorded, but the node is still returned
            // unchanged as a one-element array.
            ewiProcessor?.AddEwiDecoration(node.Stat, ctx, IssueName.NotMigratedOutputClause, args: ["OUTPUT CLAUSE"]);
            return [node];
        }

        // Each built statement is cast to ISqlStatement and wrapped again as a TSqlStat, so the
        // handler returns statement nodes in build order.
        return statements
            .Select(statement => TSqlStatHandler.TSql.Stat((ISqlStatement)statement))
            .ToArray();
    }
}
