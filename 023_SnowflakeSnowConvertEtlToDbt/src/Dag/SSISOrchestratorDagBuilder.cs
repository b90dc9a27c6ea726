/*
 * Exported under the name SsisToDbt. For each DtsxPrecedenceConstraint link it copies refId,
 * evalOp, constraint value and combinator onto the edge, and adds the expression only when its
 * text is non-blank. Other link kinds keep the base edge. The static predicates read that metadata
 * back ignoring case and return false when a key is absent, so callers can pass them as edge
 * filters, for example as HasPath's canFollow.
 */
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Dag;

/// <summary>
/// DAG builder for SSIS orchestrators. Specializes the base edge shape to carry
/// per-edge precedence-constraint metadata (refId / evalOp / value / combinator /
/// expression) so downstream schedulers can decide whether a successor runs when
/// the predecessor completed, failed, or evaluated an expression — the SSIS
/// PrecedenceConstraint evalOp distinctions.
/// </summary>
[Export("SsisToDbt", typeof(IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask>))]
public class SSISOrchestratorDagBuilder : EtlOrchestratorDagBuilder
{
    public const string ConstraintRefIdMetadataKey = "refId";
    public const string ConstraintEvalOpMetadataKey = "evalOp";
    public const string ConstraintValueMetadataKey = "constraintValue";
    public const string ConstraintCombinatorMetadataKey = "combinator";
    public const string ConstraintExpressionMetadataKey = "expression";

    [ImportingConstructor]
    public SSISOrchestratorDagBuilder(ILogger logger) : base(logger)
    {
    }

    protected override DagEdge<IEtlOrchestratorTask> CreateDagEdge(
        DagNode<IEtlOrchestratorTask> fromNode,
        DagNode<IEtlOrchestratorTask> toNode,
        IEtlOrchestratorTaskLink link)
    {
        var dagEdge = base.CreateDagEdge(fromNode, toNode, link);

        if (link is DtsxPrecedenceConstraint constraint)
        {
            // These four keys are added for every constraint without a blank check; only the
            // expression below is conditional.
            dagEdge.AddMetadata(ConstraintRefIdMetadataKey, constraint.RefId.Value.AsString());
            dagEdge.AddMetadata(ConstraintEvalOpMetadataKey, constraint.GetEvalOpTextValue());
            dagEdge.AddMetadata(ConstraintValueMetadataKey, constraint.GetConstraintValue());
            dagEdge.AddMetadata(ConstraintCombinatorMetadataKey, constraint.GetCombinator());

            var expressionText = constraint.GetExpressionText();
            if (!string.IsNullOrWhiteSpace(expressionText))
            {
                dagEdge.AddMetadata(ConstraintExpressionMetadataKey, expressionText);
            }
        }

        return dagEdge;
    }

    /// <summary>
    /// Matches evalOp "Expression" exactly, ignoring case, so "ExpressionOrConstraint" does not
    /// count here; the next predicate covers that value separately.
    /// </summary>
    public static bool IsExpressionOnly<T>(DagEdge<T> edge)
        => HasMetadata(edge, ConstraintEvalOpMetadataKey, "Expression");

    public static bool IsExpressionOrConstraint<T>(DagEdge<T> edge)
        => HasMetadata(edge, ConstraintEvalOpMetadataKey, "ExpressionOrConstraint");

    /// <summary>
    /// Completion and Failure test the constraint value, not evalOp. An ExpressionOrConstraint edge
    /// with value Failure therefore satisfies both IsExpressionOrConstraint and IsFailure.
    /// </summary>
    public static bool IsCompletion<T>(DagEdge<T> edge)
        => HasMetadata(edge, ConstraintValueMetadataKey, "Completion");

    public static bool IsFailure<T>(DagEdge<T> edge)
        => HasMetadata(edge, ConstraintValueMetadataKey, "Failure");

    /// <summary>
    /// Node Ids are compared ignoring case, the same way HasPath compares them.
    /// </summary>
    public static bool IsEdgeTo<T>(DagEdge<T> edge, string taskId)
        => string.Equals(edge.To.Id, taskId, StringComparison.OrdinalIgnoreCase);

    public static bool IsEdgeFrom<T>(DagEdge<T> edge, string taskId)
        => string.Equals(edge.From.Id, taskId, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A missing key yields false rather than throwing.
    /// </summary>
    private static bool HasMetadata<T>(DagEdge<T> edge, string key, string expected)
        => edge.TryGetMetadata(key, out var value)
           && string.Equals(value, expected, StringComparison.OrdinalIgnoreCase);
}
