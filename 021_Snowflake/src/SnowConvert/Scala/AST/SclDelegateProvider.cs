/*
 * Supplies overridable hooks that a visitor over Scl syntax-tree nodes can call, five per node
 * type: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, each tagged by a
 * DelegateRequest attribute with that request kind. Each hook below does nothing of its own; it
 * forwards the same node and context to the same-kind hook of a more general node type. Defaults
 * therefore flow up chains such as With to Keyword to Atom, or PlusOrMinusOperator to Operator to
 * Atom. A subclass changes behaviour by overriding one hook, and that override also applies to
 * every more specific type whose hook still forwards to it. The context object is passed along
 * unchanged, so any state a subclass keeps in it is seen by every hook on the chain.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Class to allow the custom code provided by the delegates.
/// It's base abstract class for the Transpiler.
/// </summary>
/// <typeparam name="TContext">Context to send the state between the visitor</typeparam>
[DelegateProviderRoot(0, 258)]
public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Binds the provider to the shared SclLanguageServices.Instance; a subclass that needs
    /// different language services uses the other constructor.
    /// </summary>
    protected SclDelegateProvider() : base(SclLanguageServices.Instance)
    { }
    /// <summary>
    /// Passes the caller's language services straight to the base class in place of the shared
    /// instance, so a subclass can supply its own.
    /// </summary>
    protected SclDelegateProvider(LanguageServices language) : base(language)
    { }

    /// <summary>
    /// Keyword hooks are the middle link for With, ImplicitOrLazy, LocalModifierKeyword and
    /// ValOrVar. Overriding VisitKeyword changes the default Visit for all four, and VisitAtom is
    /// reached from them only while this method is left as is or its override calls
    /// base.VisitKeyword.
    /// </summary>
    [DelegateRequest(0, 244, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(SclKeyword node, TContext ctx)
        => VisitAtom(node, ctx);

    /// <summary>
    /// Same forwarding as VisitKeyword but for the BeforeChildren request; the request kind is kept
    /// along the whole chain, so a BeforeChildren hook never falls back to a Visit or EnterNode
    /// hook.
    /// </summary>
    [DelegateRequest(0, 244, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(SclKeyword node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(0, 244, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(SclKeyword node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode hooks form their own chains beside Visit, BeforeChildren and
    /// AfterChildren; overriding one kind leaves the other four still defaulting to their atom
    /// hooks.
    /// </summary>
    [DelegateRequest(0, 244, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(SclKeyword node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    [DelegateRequest(0, 244, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(SclKeyword node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// Two-step default: VisitWith calls VisitKeyword, which calls VisitAtom. If a subclass
    /// overrides VisitKeyword, a With node runs that override too unless VisitWith is overridden as
    /// well; an override of VisitWith that also wants the inherited path can call base.VisitWith,
    /// which still dispatches virtually to VisitKeyword.
    /// </summary>
    [DelegateRequest(0, 245, VisitorRequest.Visit)]
    protected virtual void VisitWith(SclWith node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(0, 245, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWith(SclWith node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 245, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWith(SclWith node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 245, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWith(SclWith node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// All five With hooks carry the same second attribute number, and no two node types in this
    /// class share one; the request kind is what tells a type's five hooks apart.
    /// </summary>
    [DelegateRequest(0, 245, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWith(SclWith node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Comma, Dot, Semi and Vertical all default to the Punctuator hooks, so one override there
    /// covers every punctuation node type that has no override of its own.
    /// </summary>
    [DelegateRequest(0, 246, VisitorRequest.Visit)]
    protected virtual void VisitComma(SclComma node, TContext ctx)
        => VisitPunctuator(node, ctx);

    [DelegateRequest(0, 246, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComma(SclComma node, TContext ctx)
        => BeforeChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 246, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComma(SclComma node, TContext ctx)
        => AfterChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 246, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComma(SclComma node, TContext ctx)
        => EnterNodePunctuator(node, ctx);

    [DelegateRequest(0, 246, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComma(SclComma node, TContext ctx)
        => ExitNodePunctuator(node, ctx);

    /// <summary>
    /// Dot follows the same route as Comma: Dot, then Punctuator, then Atom, with the node handed
    /// on as the more general type at each step.
    /// </summary>
    [DelegateRequest(0, 247, VisitorRequest.Visit)]
    protected virtual void VisitDot(SclDot node, TContext ctx)
        => VisitPunctuator(node, ctx);

    [DelegateRequest(0, 247, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDot(SclDot node, TContext ctx)
        => BeforeChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 247, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDot(SclDot node, TContext ctx)
        => AfterChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 247, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDot(SclDot node, TContext ctx)
        => EnterNodePunctuator(node, ctx);

    [DelegateRequest(0, 247, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDot(SclDot node, TContext ctx)
        => ExitNodePunctuator(node, ctx);

    /// <summary>
    /// The node parameter is typed SclPunctuator and the Comma, Dot, Semi and Vertical hooks pass
    /// their own nodes in, which compiles only because those types convert to SclPunctuator. An
    /// override here sees all four through this one parameter and can test the runtime type to tell
    /// them apart.
    /// </summary>
    [DelegateRequest(0, 248, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(SclPunctuator node, TContext ctx)
        => VisitAtom(node, ctx);

    [DelegateRequest(0, 248, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(SclPunctuator node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(0, 248, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(SclPunctuator node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    [DelegateRequest(0, 248, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(SclPunctuator node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    /// <summary>
    /// ExitNodePunctuator is the exit-time fallback for the four punctuation types, ending at
    /// ExitNodeAtom just as the other request kinds end at their own atom hook.
    /// </summary>
    [DelegateRequest(0, 248, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(SclPunctuator node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// Semi uses the Punctuator chain, so it picks up any Punctuator override.
    /// </summary>
    [DelegateRequest(0, 249, VisitorRequest.Visit)]
    protected virtual void VisitSemi(SclSemi node, TContext ctx)
        => VisitPunctuator(node, ctx);

    [DelegateRequest(0, 249, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSemi(SclSemi node, TContext ctx)
        => BeforeChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 249, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSemi(SclSemi node, TContext ctx)
        => AfterChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 249, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSemi(SclSemi node, TContext ctx)
        => EnterNodePunctuator(node, ctx);

    [DelegateRequest(0, 249, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSemi(SclSemi node, TContext ctx)
        => ExitNodePunctuator(node, ctx);

    /// <summary>
    /// Vertical also defaults through Punctuator to Atom.
    /// </summary>
    [DelegateRequest(0, 250, VisitorRequest.Visit)]
    protected virtual void VisitVertical(SclVertical node, TContext ctx)
        => VisitPunctuator(node, ctx);

    [DelegateRequest(0, 250, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVertical(SclVertical node, TContext ctx)
        => BeforeChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 250, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVertical(SclVertical node, TContext ctx)
        => AfterChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 250, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVertical(SclVertical node, TContext ctx)
        => EnterNodePunctuator(node, ctx);

    [DelegateRequest(0, 250, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVertical(SclVertical node, TContext ctx)
        => ExitNodePunctuator(node, ctx);

    /// <summary>
    /// Ident has no intermediate level and falls back straight to the atom hooks, so overriding a
    /// Keyword or Punctuator hook never changes how Ident nodes are handled.
    /// </summary>
    [DelegateRequest(0, 251, VisitorRequest.Visit)]
    protected virtual void VisitIdent(SclIdent node, TContext ctx)
        => VisitAtom(node, ctx);

    [DelegateRequest(0, 251, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdent(SclIdent node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(0, 251, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdent(SclIdent node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    [DelegateRequest(0, 251, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdent(SclIdent node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    [DelegateRequest(0, 251, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdent(SclIdent node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// ImplicitOrLazy defaults through Keyword, so a VisitKeyword override applies here unless this
    /// hook is overridden too.
    /// </summary>
    [DelegateRequest(0, 252, VisitorRequest.Visit)]
    protected virtual void VisitImplicitOrLazy(SclImplicitOrLazy node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(0, 252, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImplicitOrLazy(SclImplicitOrLazy node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 252, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImplicitOrLazy(SclImplicitOrLazy node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 252, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImplicitOrLazy(SclImplicitOrLazy node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(0, 252, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImplicitOrLazy(SclImplicitOrLazy node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// LiteralValue, like Ident and Operator, goes directly to the atom hooks with no shared level
    /// in between.
    /// </summary>
    [DelegateRequest(0, 253, VisitorRequest.Visit)]
    protected virtual void VisitLiteralValue(SclLiteralValue node, TContext ctx)
        => VisitAtom(node, ctx);

    [DelegateRequest(0, 253, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteralValue(SclLiteralValue node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(0, 253, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteralValue(SclLiteralValue node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    [DelegateRequest(0, 253, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteralValue(SclLiteralValue node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    [DelegateRequest(0, 253, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteralValue(SclLiteralValue node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// LocalModifierKeyword routes through Keyword and not through the AccessModifier hooks, so
    /// overriding the access-modifier chain leaves it unchanged.
    /// </summary>
    [DelegateRequest(0, 254, VisitorRequest.Visit)]
    protected virtual void VisitLocalModifierKeyword(SclLocalModifierKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(0, 254, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocalModifierKeyword(SclLocalModifierKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 254, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocalModifierKeyword(SclLocalModifierKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 254, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocalModifierKeyword(SclLocalModifierKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(0, 254, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocalModifierKeyword(SclLocalModifierKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Operator is the middle link for PlusOrMinusOperator and itself falls back to the atom hooks.
    /// </summary>
    [DelegateRequest(0, 255, VisitorRequest.Visit)]
    protected virtual void VisitOperator(SclOperator node, TContext ctx)
        => VisitAtom(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperator(SclOperator node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperator(SclOperator node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperator(SclOperator node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperator(SclOperator node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// Three-level chain traced: with no overrides, VisitPlusOrMinusOperator calls VisitOperator,
    /// which calls VisitAtom. Overriding only VisitOperator means a PlusOrMinusOperator node runs
    /// that override and reaches VisitAtom only if the override calls base.VisitOperator.
    /// </summary>
    [DelegateRequest(0, 256, VisitorRequest.Visit)]
    protected virtual void VisitPlusOrMinusOperator(SclPlusOrMinusOperator node, TContext ctx)
        => VisitOperator(node, ctx);

    [DelegateRequest(0, 256, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlusOrMinusOperator(SclPlusOrMinusOperator node, TContext ctx)
        => BeforeChildrenOperator(node, ctx);

    [DelegateRequest(0, 256, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlusOrMinusOperator(SclPlusOrMinusOperator node, TContext ctx)
        => AfterChildrenOperator(node, ctx);

    [DelegateRequest(0, 256, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlusOrMinusOperator(SclPlusOrMinusOperator node, TContext ctx)
        => EnterNodeOperator(node, ctx);

    /// <summary>
    /// ExitNode for PlusOrMinusOperator ends at ExitNodeAtom by way of ExitNodeOperator, matching
    /// its other four hooks.
    /// </summary>
    [DelegateRequest(0, 256, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlusOrMinusOperator(SclPlusOrMinusOperator node, TContext ctx)
        => ExitNodeOperator(node, ctx);

    /// <summary>
    /// ValOrVar falls back through Keyword like With, ImplicitOrLazy and LocalModifierKeyword.
    /// </summary>
    [DelegateRequest(0, 257, VisitorRequest.Visit)]
    protected virtual void VisitValOrVar(SclValOrVar node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenValOrVar(SclValOrVar node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenValOrVar(SclValOrVar node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeValOrVar(SclValOrVar node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeValOrVar(SclValOrVar node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// Private and Protected access modifiers both default to the AccessModifier hooks, so one
    /// override there handles both kinds of node.
    /// </summary>
    [DelegateRequest(0, 0, VisitorRequest.Visit)]
    protected virtual void VisitAccessModifierPrivate(SclAccessModifierPrivate node, TContext ctx)
        => VisitAccessModifier(node, ctx);

    [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessModifierPrivate(SclAccessModifierPrivate node, TContext ctx)
        => BeforeChildrenAccessModifier(node, ctx);

    [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessModifierPrivate(SclAccessModifierPrivate node, TContext ctx)
        => AfterChildrenAccessModifier(node, ctx);

    [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessModifierPrivate(SclAccessModifierPrivate node, TContext ctx)
        => EnterNodeAccessModifier(node, ctx);

    [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessModifierPrivate(SclAccessModifierPrivate node, TContext ctx)
        => ExitNodeAccessModifier(node, ctx);

    /// <summary>
    /// Protected mirrors Private hook for hook, differing only in node type and attribute number.
    /// </summary>
    [DelegateRequest(0, 1, VisitorRequest.Visit)]
    protected virtual void VisitAccessModifierProtected(SclAccessModifierProtected node, TContext ctx)
        => VisitAccessModifier(node, ctx);

    [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessModifierProtected(SclAccessModifierProtected node, TContext ctx)
        => BeforeChildrenAccessModifier(node, ctx);

    [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessModifierProtected(SclAccessModifierProtected node, TContext ctx)
        => AfterChildrenAccessModifier(node, ctx);

    [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessModifierProtected(SclAccessModifierProtected node, TContext ctx)
        => EnterNodeAccessModifier(node, ctx);

    [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessModifierProtected(SclAccessModifierProtected node, TContext ctx)
        => ExitNodeAccessModifier(node, ctx);

    /// <summary>
    /// Id and This qualifiers share the AccessQualifier hooks as their default, passing the node on
    /// as that more general type.
    /// </summary>
    [DelegateRequest(0, 2, VisitorRequest.Visit)]
    protected virtual void VisitAccessQualifierId(SclAccessQualifierId node, TContext ctx)
        => VisitAccessQualifier(node, ctx);

    [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessQualifierId(SclAccessQualifierId node, TContext ctx)
        => BeforeChildrenAccessQualifier(node, ctx);

    [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessQualifierId(SclAccessQualifierId node, TContext ctx)
        => AfterChildrenAccessQualifier(node, ctx);

    [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessQualifierId(SclAccessQualifierId node, TContext ctx)
        => EnterNodeAccessQualifier(node, ctx);

    [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessQualifierId(SclAccessQualifierId node, TContext ctx)
        => ExitNodeAccessQualifier(node, ctx);

    /// <summary>
    /// This follows the same AccessQualifier chain as Id, so an AccessQualifier override covers
    /// both.
    /// </summary>
    [DelegateRequest(0, 3, VisitorRequest.Visit)]
    protected virtual void VisitAccessQualifierThis(SclAccessQualifierThis node, TContext ctx)
        => VisitAccessQualifier(node, ctx);

    [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessQualifierThis(SclAccessQualifierThis node, TContext ctx)
        => BeforeChildrenAccessQualifier(node, ctx);

    [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessQualifierThis(SclAccessQualifierThis node, TContext ctx)
        => AfterChildrenAccessQualifier(node, ctx);

    [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessQualifierThis(SclAccessQualifierThis node, TContext ctx)
        => EnterNodeAccessQualifier(node, ctx);

    [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessQualifierThis(SclAccessQualifierThis node, TContext ctx)
        => ExitNodeAccessQualifier(node, ctx);

    /// <summary>
    /// BindingId defaults to the Binding hooks for each of its five request kinds.
    /// </summary>
    [DelegateRequest(0, 4, VisitorRequest.Visit)]
    protected virtual void VisitBindingId(SclBindingId node, TContext ctx)
        => VisitBinding(node, ctx);

    [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBindingId(SclBindingId node, TContext ctx)
        => BeforeChildrenBinding(node, ctx);

    [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBindingId(SclBindingId node, TContext ctx)
        => AfterChildrenBinding(node, ctx);

    [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBindingId(SclBindingId node, TContext ctx)
        => EnterNodeBinding(node, ctx);

    [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBindingId(SclBindingId node, TContext ctx)
        => ExitNodeBinding(node, ctx);

    /// <summary>
    /// BindingUnderscore defaults to VisitBinding exactly as BindingId does, so an override of
    /// VisitBinding covers both binding forms.
    /// </summary>
    [DelegateRequest(0, 5, VisitorRequest.Visit)]
    protected virtual void VisitBindingUnderscore(SclBindingUnderscore node, TContext ctx)
        => VisitBinding(node, ctx);
}
