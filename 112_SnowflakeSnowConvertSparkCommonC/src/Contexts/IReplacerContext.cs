using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
/// <summary>
/// Defines the contract for the context used to perform AST transformations.
/// </summary>
public interface IReplacerContext : IContext, IReplaceContext, IAssessmentContext, ICompositeAwareContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Gets the collection of visitors available to transform and update the AST.
    /// </summary>
    public TransformationVisitors TransformationVisitors { get; set; }

    /// <summary>
    /// The state of the replace walk in progress (the context itself when it is one).
    /// </summary>
    ReplaceContext ReplaceContext => this as ReplaceContext;

    /// <summary>
    /// Gets the stack of nodes that are being visited.
    /// </summary>
    public Stack<IAst> ApplicableNodeStack { get; }

    /// <summary>
    /// Gets the issue manager for issues reported during this Context.
    /// </summary> 
    public IIssueManager IssueManager { get; }

    /// <summary>
    /// Gets whether currently visiting an ast quare bracket node, inside a SQL embedded for function.
    /// </summary>
    public bool IsSqlEmbeddedFunction { get; set; }
}
