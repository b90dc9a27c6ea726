/*
 * Handles a statement wrapper whose statement is a BULK INSERT or carries one embedded. Before the
 * children are visited, it puts a new bulk-insert manager on the context and passes it the current
 * manager. After the visit, that manager builds the replacement statements and the context is set
 * back to its Enclosing manager. The set in BeforeChildren and the reset in NewNodes must pair up,
 * so that each nested BULK INSERT sees the manager of its own statement.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Wraps a TSqlsStat that carries an embedded BULK INSERT statement.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlBulkInsertDependenciesReplacer : TSqlsStatHandler
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        return node.Statement is TSqlBulkInsert
            || TSqlDecorations.HasEmbeddedBulkInsert(node.Statement, context.ItemInstance);
    }

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // The BULK INSERT replacer reads ctx.BulkInsertManager while the children are visited, so
        // the manager must be in place before the visit starts.
        ctx.BulkInsertManager = new TSqlBulkInsertManager(ewiProcessor, ctx.BulkInsertManager);
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        var manager = ctx.BulkInsertManager;
        // With no manager there are no dependencies to build, so null is returned instead of
        // replacement nodes.
        if (manager == null)
        {
            return null;
        }
        // The dependencies are built from the terminated form of the statement.
        var nodes = manager.BuildDependencies(WithTermination(node, ctx));
        // Without this reset, later sibling statements would still see this statement's manager.
        ctx.BulkInsertManager = manager.Enclosing;
        return nodes;
    }

    /// <summary>
    /// Ensures that the statement carries a terminator.
    /// Preserves statements that are already terminated or commented out.
    /// </summary>
    private static TSqlsStat WithTermination(TSqlsStat node, TSqlToSnowContext ctx)
    {
        if (((TSqlsEmptyStat)node).Termination.HasValue ||
            Snow.Common.Decorations.IsCommented(node.Statement, ctx.ItemInstance))
        {
            return node;
        }
        // Builds a new wrapper around the same statement with a semicolon terminator, leaving the
        // input node as it is.
        return TSqlsEmit.Instance.Stat(
            node.Statement,
            TSqlsEmit.Instance.StatementTermination(
                StatementTerminationEnum.Semicolon));
    }
}
