// Replaces the events of the transformation visitors of the maker's framework Zenletia.Common.Tools.Transform
// (not in the first commit): NodeReplaced, NodeReplaceFailed, NodeTransformed, NodeTransformFailed,
// NodeTransformMissed, ReplacerStarted/Finished, TransformerStarted/Finished and their argument structs.
// The visitors publish them through the EventAggregator of their MEF container (Miberia.Common.Events)
// under the contract name of their delegates; listeners (098 AssessmentMode, 008 RulesPrinter, 125
// ConversionMappingRecorder, FunctionsReferencesCollector) subscribe for some contracts.
using Miberia.Common.Events;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Zenletia.Common.Tools.Transform;

/// <summary>What a replacement changed.</summary>
public readonly struct NodeReplacedEventArgs
{
    public NodeReplacedEventArgs(IReplaceState context, IAst node, IAst newNode, IAst[] newNodes)
    {
        Context = context;
        Node = node;
        NewNode = newNode;
        NewNodes = newNodes;
    }

    /// <summary>The context of the replacer (its ReplaceState.OriginalNode is the node replaced).</summary>
    public IReplaceState Context { get; }

    /// <summary>The node replaced, as it stood in the tree walked.</summary>
    public IAst Node { get; }

    /// <summary>The replacement, when it is a single node (null otherwise).</summary>
    public IAst NewNode { get; }

    /// <summary>The replacements, when there are several (null otherwise); neither this nor <see cref="NewNode"/>: the node was removed.</summary>
    public IAst[] NewNodes { get; }
}

/// <summary>The walk a replacer starts or ends.</summary>
public readonly struct ReplacerEventArgs
{
    public ReplacerEventArgs(IAst node, object context)
    {
        Node = node;
        Context = context;
    }

    /// <summary>The root of the tree walked.</summary>
    public IAst Node { get; }

    /// <summary>The context of the walk.</summary>
    public object Context { get; }
}

/// <summary>The walk a transformer starts or ends.</summary>
public readonly struct TransformerEventArgs
{
    public TransformerEventArgs(ICompound node, object context)
    {
        Node = node;
        Context = context;
    }

    /// <summary>The root of the tree walked.</summary>
    public ICompound Node { get; }

    /// <summary>The context of the walk.</summary>
    public object Context { get; }
}

/// <summary>A replace delegate replaced a node.</summary>
[EventDefinition(typeof(IExtensibleAstDelegate))]
public delegate void NodeReplaced(IExtensibleAstDelegate sender, in NodeReplacedEventArgs args);

/// <summary>A replace delegate failed on a node (an exception its HandleException handled).</summary>
[EventDefinition(typeof(IExtensibleAstDelegate))]
public delegate void NodeReplaceFailed(IExtensibleAstDelegate sender, IAst node, IReplaceContext context);

/// <summary>A transform delegate transformed a node (or a replace delegate reported one as transformed).</summary>
[EventDefinition(typeof(IExtensibleAstDelegate))]
public delegate void NodeTransformed(IExtensibleAstDelegate sender, IAst node, ISearchContext context);

/// <summary>A transform delegate failed on a node.</summary>
[EventDefinition(typeof(IExtensibleAstDelegate))]
public delegate void NodeTransformFailed(IExtensibleAstDelegate sender, IAst node, ISearchContext context);

/// <summary>No transform delegate handled a node the transformation needed.</summary>
[EventDefinition(typeof(IExtensibleAstDelegate))]
public delegate void NodeTransformMissed(ISearchContext context, ICompound node);

/// <summary>A replacer starts a walk.</summary>
[EventDefinition(typeof(TransformationVisitor))]
public delegate void ReplacerStarted(object sender, in ReplacerEventArgs args);

/// <summary>A replacer ended a walk.</summary>
[EventDefinition(typeof(TransformationVisitor))]
public delegate void ReplacerFinished(object sender, in ReplacerEventArgs args);

/// <summary>A transformer starts a walk.</summary>
[EventDefinition(typeof(TransformationVisitor))]
public delegate void TransformerStarted(object sender, in TransformerEventArgs args);

/// <summary>A transformer ended a walk.</summary>
[EventDefinition(typeof(TransformationVisitor))]
public delegate void TransformerFinished(object sender, in TransformerEventArgs args);
