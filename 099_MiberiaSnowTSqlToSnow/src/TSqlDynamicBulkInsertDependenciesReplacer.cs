using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Normalizes dynamic BULK INSERT edges before the generic BULK INSERT generation
/// rule receives the statement.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlDynamicBulkInsertDependenciesReplacer : TSqlBulkInsertDependenciesReplacer
{
    /// <summary>
    /// Runs before the statement-specific generator.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Whether comments are preserved automatically.
    /// </summary>
    public override bool AutoPreserveComment { get; set; }

    /// <summary>
    /// Applies only to BULK INSERT statements generated inside dynamic SQL.
    /// </summary>
    /// <inheritdoc />
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) =>
        context.IsInsideDynamicSqlBlock && node.Statement is TSqlBulkInsert;

    /// <summary>
    /// Preserves analyzer comments before delegating to the standard BULK INSERT process.
    /// </summary>
    /// <inheritdoc />
    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // Only analyzer marker comments are collected; other comments stay on the node and go
        // through the base conversion as usual.
        var markedComments = CommentUtils.Natives.GetCommentsAtPosition(node, CommentPos.Anywhere)?
            .Where(MarkerCommentFilter.IsAnalyzerMarker)
            .ToList();

        var sourceNode = node;
        // Marker comments are pruned before the base conversion so it cannot duplicate or misplace
        // them.
        if (markedComments != null && markedComments.Any())
        {
            // Reference equality matches the exact comment instances collected above, not
            // equal-looking comments elsewhere.
            var moved = new HashSet<IComment>(markedComments, ReferenceEqualityComparer.Instance);
            sourceNode = node.PruneComments(
                (_, _, comment, _) => moved.Contains(comment),
                ctx);
        }

        var nodes = base.NewNodes(sourceNode, ctx);
        if (nodes is null)
            return null;

        // The markers are reattached only to the first emitted statement, so each appears once
        // however many statements the base produces.
        if (markedComments != null && markedComments.Any())
        {
            var statement = nodes[0];
            NodeCommentsUtils.AddOriginalComments(ref statement, markedComments, null, null, null, ctx);
            nodes[0] = statement;
        }

        return nodes;
    }
}
