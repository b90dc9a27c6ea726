using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// An abstract delegate provider for SCL nodes, providing virtual methods for visiting and processing nodes.
/// </summary>
/// <typeparam name="TContext">The type of the context object passed to the visitor methods.</typeparam>
public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{    

    #region SclAtom

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclAtom"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclAtom"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 303, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtom(SclAtom node, TContext ctx)
    {

    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclAtom"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclAtom"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 303, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtom(SclAtom node, TContext ctx)
    {

    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclAtom"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclAtom"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 303, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtom(SclAtom node, TContext ctx)
    {

    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclAtom"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclAtom"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 303, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtom(SclAtom node, TContext ctx)
    {

    }

    #endregion

    #region SclPath1

    /// <summary>
    /// Performs an action on the specified <see cref="SclPath1"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclPath1"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 304, VisitorRequest.Visit)]
    protected virtual void VisitPath1(SclPath1 node, TContext ctx)
    {
        // Path1 nodes get no handling of their own here. This call hands them to the shared
        // compound step. An override that leaves out the base call also drops that step for every
        // Path1 node.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclPath1"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclPath1"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 304, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPath1(SclPath1 node, TContext ctx)
    {
        // This forwards to the shared compound before-children step, unlike SclAtom, whose hooks
        // are empty and never forward. Keep this call in an override unless Path1 should stop
        // behaving like a compound node before its children.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclPath1"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclPath1"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 304, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPath1(SclPath1 node, TContext ctx)
    {
        // This after-children hook pairs with BeforeChildrenPath1 through request id 304. If one
        // is overridden to skip the compound call, the other should match, or the before and after
        // halves of the compound handling run unevenly.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclPath1"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclPath1"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 304, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePath1(SclPath1 node, TContext ctx)
    {
        // Entering a Path1 node runs the shared compound enter step. An override that runs its own
        // logic before or after this call decides whether that logic sees the node before or after
        // the compound step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclPath1"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclPath1"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 304, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePath1(SclPath1 node, TContext ctx)
    {
        // The exit hook mirrors EnterNodePath1. Dropping the call here while keeping the enter
        // call leaves the compound enter step without its matching exit for this node kind.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclCompoundType

    /// <summary>
    /// Performs an action on the specified <see cref="SclCompoundType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclCompoundType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 305, VisitorRequest.Visit)]
    protected virtual void VisitCompoundType(SclCompoundType node, TContext ctx)
    {
        // SclCompoundType uses the same shared compound step as the other kinds in this file. The
        // node type alone does not give it any handling of its own here.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclCompoundType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclCompoundType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 305, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompoundType(SclCompoundType node, TContext ctx)
    {
        // This forwards to the compound before-children step for request id 305. An override
        // should call the base method to keep that step.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclCompoundType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclCompoundType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 305, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompoundType(SclCompoundType node, TContext ctx)
    {
        // The after-children step for id 305 goes to the shared compound handling, matching
        // BeforeChildrenCompoundType.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclCompoundType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclCompoundType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 305, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompoundType(SclCompoundType node, TContext ctx)
    {
        // Entering a compound type runs the shared compound enter step. Logic placed before this
        // call sees the node before that step runs.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclCompoundType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclCompoundType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 305, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompoundType(SclCompoundType node, TContext ctx)
    {
        // This exit mirrors EnterNodeCompoundType. Keep the two consistent when overriding.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclExistentialDcl

    /// <summary>
    /// Performs an action on the specified <see cref="SclExistentialDcl"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclExistentialDcl"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 306, VisitorRequest.Visit)]
    protected virtual void VisitExistentialDcl(SclExistentialDcl node, TContext ctx)
    {
        // Existential declarations are visited through the shared compound step under request id
        // 306. They have no separate handling in this class.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclExistentialDcl"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclExistentialDcl"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 306, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExistentialDcl(SclExistentialDcl node, TContext ctx)
    {
        // The before-children step for id 306 forwards to the compound handling. An override that
        // omits the base call skips it.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclExistentialDcl"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclExistentialDcl"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 306, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExistentialDcl(SclExistentialDcl node, TContext ctx)
    {
        // The after-children step for id 306 forwards to the compound handling and pairs with
        // BeforeChildrenExistentialDcl.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclExistentialDcl"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclExistentialDcl"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 306, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExistentialDcl(SclExistentialDcl node, TContext ctx)
    {
        // Entering an existential declaration runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclExistentialDcl"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclExistentialDcl"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 306, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExistentialDcl(SclExistentialDcl node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeExistentialDcl.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclFunctionArgTypes

    /// <summary>
    /// Performs an action on the specified <see cref="SclFunctionArgTypes"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclFunctionArgTypes"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 307, VisitorRequest.Visit)]
    protected virtual void VisitFunctionArgTypes(SclFunctionArgTypes node, TContext ctx)
    {
        // Function argument type lists are visited through the shared compound step under request
        // id 307.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclFunctionArgTypes"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclFunctionArgTypes"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 307, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionArgTypes(SclFunctionArgTypes node, TContext ctx)
    {
        // The before-children step for id 307 forwards to the compound handling. Keep the base
        // call in overrides to retain it.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclFunctionArgTypes"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclFunctionArgTypes"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 307, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionArgTypes(SclFunctionArgTypes node, TContext ctx)
    {
        // The after-children step for id 307 forwards to the compound handling and pairs with the
        // before-children hook.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclFunctionArgTypes"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclFunctionArgTypes"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 307, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionArgTypes(SclFunctionArgTypes node, TContext ctx)
    {
        // Entering a function argument type list runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclFunctionArgTypes"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclFunctionArgTypes"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 307, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionArgTypes(SclFunctionArgTypes node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeFunctionArgTypes.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclRefineStat

    /// <summary>
    /// Performs an action on the specified <see cref="SclRefineStat"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclRefineStat"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 308, VisitorRequest.Visit)]
    protected virtual void VisitRefineStat(SclRefineStat node, TContext ctx)
    {
        // Refinement statements are visited through the shared compound step under request id 308.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclRefineStat"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclRefineStat"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 308, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRefineStat(SclRefineStat node, TContext ctx)
    {
        // The before-children step for id 308 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclRefineStat"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclRefineStat"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 308, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRefineStat(SclRefineStat node, TContext ctx)
    {
        // The after-children step for id 308 forwards to the compound handling and pairs with
        // BeforeChildrenRefineStat.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclRefineStat"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclRefineStat"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 308, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRefineStat(SclRefineStat node, TContext ctx)
    {
        // Entering a refinement statement runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclRefineStat"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclRefineStat"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 308, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRefineStat(SclRefineStat node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeRefineStat.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclSelfType

    /// <summary>
    /// Performs an action on the specified <see cref="SclSelfType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSelfType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 309, VisitorRequest.Visit)]
    protected virtual void VisitSelfType(SclSelfType node, TContext ctx)
    {
        // Self types are visited through the shared compound step under request id 309.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclSelfType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSelfType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 309, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelfType(SclSelfType node, TContext ctx)
    {
        // The before-children step for id 309 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclSelfType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSelfType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 309, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelfType(SclSelfType node, TContext ctx)
    {
        // The after-children step for id 309 forwards to the compound handling and pairs with
        // BeforeChildrenSelfType.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclSelfType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSelfType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 309, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelfType(SclSelfType node, TContext ctx)
    {
        // Entering a self type runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclSelfType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSelfType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 309, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelfType(SclSelfType node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeSelfType.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclSimpleType

    /// <summary>
    /// Performs an action on the specified <see cref="SclSimpleType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSimpleType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 310, VisitorRequest.Visit)]
    protected virtual void VisitSimpleType(SclSimpleType node, TContext ctx)
    {
        // Simple types are visited through the shared compound step under request id 310.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclSimpleType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSimpleType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 310, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleType(SclSimpleType node, TContext ctx)
    {
        // The before-children step for id 310 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclSimpleType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSimpleType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 310, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleType(SclSimpleType node, TContext ctx)
    {
        // The after-children step for id 310 forwards to the compound handling and pairs with
        // BeforeChildrenSimpleType.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclSimpleType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSimpleType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 310, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleType(SclSimpleType node, TContext ctx)
    {
        // Entering a simple type runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclSimpleType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclSimpleType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 310, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleType(SclSimpleType node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeSimpleType.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclTypeParam

    /// <summary>
    /// Performs an action on the specified <see cref="SclTypeParam"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclTypeParam"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 311, VisitorRequest.Visit)]
    protected virtual void VisitTypeParam(SclTypeParam node, TContext ctx)
    {
        // Type parameters are visited through the shared compound step under request id 311.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclTypeParam"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclTypeParam"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 311, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeParam(SclTypeParam node, TContext ctx)
    {
        // The before-children step for id 311 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclTypeParam"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclTypeParam"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 311, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeParam(SclTypeParam node, TContext ctx)
    {
        // The after-children step for id 311 forwards to the compound handling and pairs with
        // BeforeChildrenTypeParam.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclTypeParam"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclTypeParam"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 311, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeParam(SclTypeParam node, TContext ctx)
    {
        // Entering a type parameter runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclTypeParam"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclTypeParam"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 311, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeParam(SclTypeParam node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeTypeParam.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclType

    /// <summary>
    /// Performs an action on the specified <see cref="SclType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 312, VisitorRequest.Visit)]
    protected virtual void VisitType(SclType node, TContext ctx)
    {
        // SclType nodes are visited through the shared compound step under request id 312. An
        // override here changes only this node kind, not the other type kinds that have their own
        // hooks.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 312, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenType(SclType node, TContext ctx)
    {
        // The before-children step for id 312 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 312, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenType(SclType node, TContext ctx)
    {
        // The after-children step for id 312 forwards to the compound handling and pairs with
        // BeforeChildrenType.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 312, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeType(SclType node, TContext ctx)
    {
        // Entering an SclType node runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 312, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeType(SclType node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeType.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region SclParamType

    /// <summary>
    /// Performs an action on the specified <see cref="SclParamType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclParamType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 313, VisitorRequest.Visit)]
    protected virtual void VisitParamType(SclParamType node, TContext ctx)
    {
        // Parameter types are visited through the shared compound step under request id 313.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action before visiting the children of the specified <see cref="SclParamType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclParamType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 313, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamType(SclParamType node, TContext ctx)
    {
        // The before-children step for id 313 forwards to the compound handling.
        BeforeChildrenCompound(node, ctx);
    }

     /// <summary>
    /// Performs an action after visiting the children of the specified <see cref="SclParamType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclParamType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 313, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamType(SclParamType node, TContext ctx)
    {
        // The after-children step for id 313 forwards to the compound handling and pairs with
        // BeforeChildrenParamType.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when entering the specified <see cref="SclParamType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclParamType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 313, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamType(SclParamType node, TContext ctx)
    {
        // Entering a parameter type runs the compound enter step.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Performs an action when exiting the specified <see cref="SclParamType"/> node.
    /// </summary>
    /// <param name="node">The <see cref="SclParamType"/> node being visited.</param>
    /// <param name="ctx">The <typeparamref name="TContext"/> passed to the visitor methods.</param>
    [DelegateRequest(0, 313, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamType(SclParamType node, TContext ctx)
    {
        // Exiting runs the compound exit step and mirrors EnterNodeParamType.
        ExitNodeCompound(node, ctx);
    }

    #endregion
}
