/*
 * Turns generic AST visiting into per-node-type callbacks on SqlDelegateProvider. Each nested
 * private class derives from AstDelegate for one SQL node type. Every hook it overrides passes the
 * same node and context straight to a matching method on the owning provider, named hook plus node
 * name. The delegates hold no logic, and their only state is that owner reference, so the
 * provider's methods and whatever ctx carries are the only shared state. When the hooks fire, and
 * in which order, is set by the visiting machinery behind AstDelegate, not by these classes.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> {

    private partial class MergeUsingTableReferenceDelegate : AstDelegate<SqlMergeUsingTableReference, TContext>
    {
        /// <summary>
        /// Forwards Visit for a SqlMergeUsingTableReference to the provider. The node already
        /// arrives with its concrete type, so the provider method gets it without a cast. All five
        /// hooks of this class call through the same owner reference, so they reach one provider
        /// instance.
        /// </summary>
        protected override void Visit(SqlMergeUsingTableReference node, TContext ctx) {
             owner.VisitMergeUsingTableReference(node, ctx);
        }
        /// <summary>
        /// The target name is the hook name plus the node name. If the provider method is renamed
        /// without updating this call, the build fails rather than the visit going wrong at run
        /// time.
        /// </summary>
        protected override void BeforeChildren(SqlMergeUsingTableReference node, TContext ctx) {
             owner.BeforeChildrenMergeUsingTableReference(node, ctx);
        }
   
        /// <summary>
        /// As with every hook here, ctx is passed as it is. If TContext is a value type, changes
        /// the provider makes to its own parameter copy do not flow back to this caller.
        /// </summary>
        protected override void AfterChildren(SqlMergeUsingTableReference node, TContext ctx) {
             owner.AfterChildrenMergeUsingTableReference(node, ctx);
        }
        /// <summary>
        /// Like its siblings, this hook returns nothing, so the provider can only change the node,
        /// mutate a reference-type ctx, or throw. An exception thrown there leaves this call
        /// unhandled.
        /// </summary>
        protected override void EnterNode(SqlMergeUsingTableReference node, TContext ctx) {
             owner.EnterNodeMergeUsingTableReference(node, ctx);
        }
        protected override void ExitNode(SqlMergeUsingTableReference node, TContext ctx) {
             owner.ExitNodeMergeUsingTableReference(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlMergeWhenMatchedClause nodes, with the layout the remaining classes repeat:
    /// one readonly owner, one constructor taking the owner and a VisitorRequest, and five
    /// overrides that each make a single call.
    /// </summary>
    private class MergeWhenMatchedClauseDelegate : AstDelegate<SqlMergeWhenMatchedClause, TContext>
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned. It is not null-checked, so a null
        /// owner only shows up as a NullReferenceException the first time any hook of this delegate
        /// runs.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The request goes to the AstDelegate base untouched. This class keeps no copy of it and
        /// reads nothing from it.
        /// </summary>
        public MergeWhenMatchedClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Passes the merge clause and context on unchanged. Any work done for this node type
        /// belongs in the provider's VisitMergeWhenMatchedClause, not here.
        /// </summary>
        protected override void Visit(SqlMergeWhenMatchedClause node, TContext ctx) {
             owner.VisitMergeWhenMatchedClause(node, ctx);
        }
        protected override void BeforeChildren(SqlMergeWhenMatchedClause node, TContext ctx) {
             owner.BeforeChildrenMergeWhenMatchedClause(node, ctx);
        }
   
        protected override void AfterChildren(SqlMergeWhenMatchedClause node, TContext ctx) {
             owner.AfterChildrenMergeWhenMatchedClause(node, ctx);
        }
        protected override void EnterNode(SqlMergeWhenMatchedClause node, TContext ctx) {
             owner.EnterNodeMergeWhenMatchedClause(node, ctx);
        }
        protected override void ExitNode(SqlMergeWhenMatchedClause node, TContext ctx) {
             owner.ExitNodeMergeWhenMatchedClause(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlOutputClause nodes. Because it is private and nested, only
    /// SqlDelegateProvider code can construct it. It shares the provider's TContext, so the context
    /// type cannot differ between delegates of one provider.
    /// </summary>
    private class OutputClauseDelegate : AstDelegate<SqlOutputClause, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// Same constructor contract as the other delegates: the owner is stored for the hooks, and
        /// the request is handed to the base.
        /// </summary>
        public OutputClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Does no filtering or null check on node. A null node reaches the provider's
        /// VisitOutputClause as it is.
        /// </summary>
        protected override void Visit(SqlOutputClause node, TContext ctx) {
             owner.VisitOutputClause(node, ctx);
        }
        protected override void BeforeChildren(SqlOutputClause node, TContext ctx) {
             owner.BeforeChildrenOutputClause(node, ctx);
        }
   
        protected override void AfterChildren(SqlOutputClause node, TContext ctx) {
             owner.AfterChildrenOutputClause(node, ctx);
        }
        protected override void EnterNode(SqlOutputClause node, TContext ctx) {
             owner.EnterNodeOutputClause(node, ctx);
        }
        protected override void ExitNode(SqlOutputClause node, TContext ctx) {
             owner.ExitNodeOutputClause(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlDotName nodes, forwarding each of its five hooks to the provider method of
    /// matching name.
    /// </summary>
    private class DotNameDelegate : AstDelegate<SqlDotName, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The owner passed here decides which provider's methods run. Two providers can each build
        /// their own DotNameDelegate without sharing state, since the only field is this reference.
        /// </summary>
        public DotNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit. The provider method receives SqlDotName directly, so overrides in
        /// derived providers can use its members without casting.
        /// </summary>
        protected override void Visit(SqlDotName node, TContext ctx) {
             owner.VisitDotName(node, ctx);
        }
        protected override void BeforeChildren(SqlDotName node, TContext ctx) {
             owner.BeforeChildrenDotName(node, ctx);
        }
   
        protected override void AfterChildren(SqlDotName node, TContext ctx) {
             owner.AfterChildrenDotName(node, ctx);
        }
        protected override void EnterNode(SqlDotName node, TContext ctx) {
             owner.EnterNodeDotName(node, ctx);
        }
        protected override void ExitNode(SqlDotName node, TContext ctx) {
             owner.ExitNodeDotName(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlIdent nodes. It has the same five forwarding hooks as its neighbours and
    /// adds nothing of its own.
    /// </summary>
    private class IdentDelegate : AstDelegate<SqlIdent, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// Stores the owner and passes the request to the base. No other setup happens, so building
        /// one of these has no side effect on the provider.
        /// </summary>
        public IdentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Single-line forward. To change how SqlIdent nodes are handled, edit or override
        /// VisitIdent on the provider instead of this class.
        /// </summary>
        protected override void Visit(SqlIdent node, TContext ctx) {
             owner.VisitIdent(node, ctx);
        }
        protected override void BeforeChildren(SqlIdent node, TContext ctx) {
             owner.BeforeChildrenIdent(node, ctx);
        }
   
        protected override void AfterChildren(SqlIdent node, TContext ctx) {
             owner.AfterChildrenIdent(node, ctx);
        }
        protected override void EnterNode(SqlIdent node, TContext ctx) {
             owner.EnterNodeIdent(node, ctx);
        }
        protected override void ExitNode(SqlIdent node, TContext ctx) {
             owner.ExitNodeIdent(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlIdentMultipleLines nodes. It is a separate class from IdentDelegate because
    /// AstDelegate is typed per node class, so each node type needs its own wrapper.
    /// </summary>
    private class IdentMultipleLinesDelegate : AstDelegate<SqlIdentMultipleLines, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public IdentMultipleLinesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit for SqlIdentMultipleLines to the provider's VisitIdentMultipleLines, with
        /// node and context unchanged.
        /// </summary>
        protected override void Visit(SqlIdentMultipleLines node, TContext ctx) {
             owner.VisitIdentMultipleLines(node, ctx);
        }
        protected override void BeforeChildren(SqlIdentMultipleLines node, TContext ctx) {
             owner.BeforeChildrenIdentMultipleLines(node, ctx);
        }
   
        protected override void AfterChildren(SqlIdentMultipleLines node, TContext ctx) {
             owner.AfterChildrenIdentMultipleLines(node, ctx);
        }
        protected override void EnterNode(SqlIdentMultipleLines node, TContext ctx) {
             owner.EnterNodeIdentMultipleLines(node, ctx);
        }
        protected override void ExitNode(SqlIdentMultipleLines node, TContext ctx) {
             owner.ExitNodeIdentMultipleLines(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlNameReplacement nodes, following the same owner-plus-request construction.
    /// </summary>
    private class NameReplacementDelegate : AstDelegate<SqlNameReplacement, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// The owner must be the provider that will receive the calls. Nothing here checks that it
        /// is the same provider that registered this delegate.
        /// </summary>
        public NameReplacementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Hands the node to VisitNameReplacement. The delegate neither reads nor replaces anything
        /// itself.
        /// </summary>
        protected override void Visit(SqlNameReplacement node, TContext ctx) {
             owner.VisitNameReplacement(node, ctx);
        }
        protected override void BeforeChildren(SqlNameReplacement node, TContext ctx) {
             owner.BeforeChildrenNameReplacement(node, ctx);
        }
   
        protected override void AfterChildren(SqlNameReplacement node, TContext ctx) {
             owner.AfterChildrenNameReplacement(node, ctx);
        }
        protected override void EnterNode(SqlNameReplacement node, TContext ctx) {
             owner.EnterNodeNameReplacement(node, ctx);
        }
        protected override void ExitNode(SqlNameReplacement node, TContext ctx) {
             owner.ExitNodeNameReplacement(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlReferencedName nodes. Each override maps one base hook to one provider
    /// method, with no branching.
    /// </summary>
    private class ReferencedNameDelegate : AstDelegate<SqlReferencedName, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public ReferencedNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit. The node is passed by reference, so any change the provider makes to it
        /// is seen by later hooks on the same node.
        /// </summary>
        protected override void Visit(SqlReferencedName node, TContext ctx) {
             owner.VisitReferencedName(node, ctx);
        }
        protected override void BeforeChildren(SqlReferencedName node, TContext ctx) {
             owner.BeforeChildrenReferencedName(node, ctx);
        }
   
        protected override void AfterChildren(SqlReferencedName node, TContext ctx) {
             owner.AfterChildrenReferencedName(node, ctx);
        }
        protected override void EnterNode(SqlReferencedName node, TContext ctx) {
             owner.EnterNodeReferencedName(node, ctx);
        }
        protected override void ExitNode(SqlReferencedName node, TContext ctx) {
             owner.ExitNodeReferencedName(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlSimpleName nodes. Its shape is the same as every other fully written
    /// delegate in this file.
    /// </summary>
    private class SimpleNameDelegate : AstDelegate<SqlSimpleName, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public SimpleNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit for SqlSimpleName. The result of handling this node lives only in the
        /// node or ctx, since the call returns nothing.
        /// </summary>
        protected override void Visit(SqlSimpleName node, TContext ctx) {
             owner.VisitSimpleName(node, ctx);
        }
        protected override void BeforeChildren(SqlSimpleName node, TContext ctx) {
             owner.BeforeChildrenSimpleName(node, ctx);
        }
   
        protected override void AfterChildren(SqlSimpleName node, TContext ctx) {
             owner.AfterChildrenSimpleName(node, ctx);
        }
        protected override void EnterNode(SqlSimpleName node, TContext ctx) {
             owner.EnterNodeSimpleName(node, ctx);
        }
        protected override void ExitNode(SqlSimpleName node, TContext ctx) {
             owner.ExitNodeSimpleName(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlConcatenation nodes. This class only relays hooks; any handling of the
    /// node's children happens in the base traversal and the provider.
    /// </summary>
    private class ConcatenationDelegate : AstDelegate<SqlConcatenation, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public ConcatenationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit. Work on the concatenation's parts belongs in the provider's methods or
        /// in the delegates of the child node types.
        /// </summary>
        protected override void Visit(SqlConcatenation node, TContext ctx) {
             owner.VisitConcatenation(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren. This class controls no traversal step itself; it only passes
        /// the call on.
        /// </summary>
        protected override void BeforeChildren(SqlConcatenation node, TContext ctx) {
             owner.BeforeChildrenConcatenation(node, ctx);
        }
   
        protected override void AfterChildren(SqlConcatenation node, TContext ctx) {
             owner.AfterChildrenConcatenation(node, ctx);
        }
        protected override void EnterNode(SqlConcatenation node, TContext ctx) {
             owner.EnterNodeConcatenation(node, ctx);
        }
        protected override void ExitNode(SqlConcatenation node, TContext ctx) {
             owner.ExitNodeConcatenation(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlDeference nodes, kept under that exact name to match the node class and the
    /// provider methods it calls.
    /// </summary>
    private class DeferenceDelegate : AstDelegate<SqlDeference, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public DeferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitDeference on the provider.
        /// </summary>
        protected override void Visit(SqlDeference node, TContext ctx) {
             owner.VisitDeference(node, ctx);
        }
        protected override void BeforeChildren(SqlDeference node, TContext ctx) {
             owner.BeforeChildrenDeference(node, ctx);
        }
   
        protected override void AfterChildren(SqlDeference node, TContext ctx) {
             owner.AfterChildrenDeference(node, ctx);
        }
        protected override void EnterNode(SqlDeference node, TContext ctx) {
             owner.EnterNodeDeference(node, ctx);
        }
        protected override void ExitNode(SqlDeference node, TContext ctx) {
             owner.ExitNodeDeference(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlDiv nodes. This file has one such wrapper for each operator node type, so
    /// each operator can be handled on its own in the provider.
    /// </summary>
    private class DivDelegate : AstDelegate<SqlDiv, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public DivDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit for SqlDiv with no evaluation. Nothing here computes or checks the
        /// operator's operands.
        /// </summary>
        protected override void Visit(SqlDiv node, TContext ctx) {
             owner.VisitDiv(node, ctx);
        }
        protected override void BeforeChildren(SqlDiv node, TContext ctx) {
             owner.BeforeChildrenDiv(node, ctx);
        }
   
        protected override void AfterChildren(SqlDiv node, TContext ctx) {
             owner.AfterChildrenDiv(node, ctx);
        }
        protected override void EnterNode(SqlDiv node, TContext ctx) {
             owner.EnterNodeDiv(node, ctx);
        }
        protected override void ExitNode(SqlDiv node, TContext ctx) {
             owner.ExitNodeDiv(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLogicalAnd nodes. It is a different class from AndDelegate because
    /// SqlLogicalAnd and SqlAnd are separate node types with separate provider methods.
    /// </summary>
    private class LogicalAndDelegate : AstDelegate<SqlLogicalAnd, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LogicalAndDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLogicalAnd. Mixing this up with VisitAnd would send one node kind
        /// to the other's handler.
        /// </summary>
        protected override void Visit(SqlLogicalAnd node, TContext ctx) {
             owner.VisitLogicalAnd(node, ctx);
        }
        protected override void BeforeChildren(SqlLogicalAnd node, TContext ctx) {
             owner.BeforeChildrenLogicalAnd(node, ctx);
        }
   
        protected override void AfterChildren(SqlLogicalAnd node, TContext ctx) {
             owner.AfterChildrenLogicalAnd(node, ctx);
        }
        protected override void EnterNode(SqlLogicalAnd node, TContext ctx) {
             owner.EnterNodeLogicalAnd(node, ctx);
        }
        protected override void ExitNode(SqlLogicalAnd node, TContext ctx) {
             owner.ExitNodeLogicalAnd(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLogicalOr nodes, the counterpart of LogicalAndDelegate, kept apart from
    /// OrDelegate for the same reason.
    /// </summary>
    private class LogicalOrDelegate : AstDelegate<SqlLogicalOr, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LogicalOrDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLogicalOr on the provider.
        /// </summary>
        protected override void Visit(SqlLogicalOr node, TContext ctx) {
             owner.VisitLogicalOr(node, ctx);
        }
        protected override void BeforeChildren(SqlLogicalOr node, TContext ctx) {
             owner.BeforeChildrenLogicalOr(node, ctx);
        }
   
        protected override void AfterChildren(SqlLogicalOr node, TContext ctx) {
             owner.AfterChildrenLogicalOr(node, ctx);
        }
        protected override void EnterNode(SqlLogicalOr node, TContext ctx) {
             owner.EnterNodeLogicalOr(node, ctx);
        }
        protected override void ExitNode(SqlLogicalOr node, TContext ctx) {
             owner.ExitNodeLogicalOr(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLShift nodes, with the standard owner field and five forwarding hooks.
    /// </summary>
    private class LShiftDelegate : AstDelegate<SqlLShift, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LShiftDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLShift, passing node and context as received.
        /// </summary>
        protected override void Visit(SqlLShift node, TContext ctx) {
             owner.VisitLShift(node, ctx);
        }
        protected override void BeforeChildren(SqlLShift node, TContext ctx) {
             owner.BeforeChildrenLShift(node, ctx);
        }
   
        protected override void AfterChildren(SqlLShift node, TContext ctx) {
             owner.AfterChildrenLShift(node, ctx);
        }
        protected override void EnterNode(SqlLShift node, TContext ctx) {
             owner.EnterNodeLShift(node, ctx);
        }
        protected override void ExitNode(SqlLShift node, TContext ctx) {
             owner.ExitNodeLShift(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlMinus nodes. The wrapper is fixed to this node type by its generic argument,
    /// so it cannot be used for SqlPlus or other arithmetic nodes.
    /// </summary>
    private class MinusDelegate : AstDelegate<SqlMinus, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public MinusDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitMinus on the provider.
        /// </summary>
        protected override void Visit(SqlMinus node, TContext ctx) {
             owner.VisitMinus(node, ctx);
        }
        protected override void BeforeChildren(SqlMinus node, TContext ctx) {
             owner.BeforeChildrenMinus(node, ctx);
        }
   
        protected override void AfterChildren(SqlMinus node, TContext ctx) {
             owner.AfterChildrenMinus(node, ctx);
        }
        protected override void EnterNode(SqlMinus node, TContext ctx) {
             owner.EnterNodeMinus(node, ctx);
        }
        protected override void ExitNode(SqlMinus node, TContext ctx) {
             owner.ExitNodeMinus(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlMod nodes, with the same construction contract as its siblings.
    /// </summary>
    private class ModDelegate : AstDelegate<SqlMod, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public ModDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitMod. No operand inspection happens here.
        /// </summary>
        protected override void Visit(SqlMod node, TContext ctx) {
             owner.VisitMod(node, ctx);
        }
        protected override void BeforeChildren(SqlMod node, TContext ctx) {
             owner.BeforeChildrenMod(node, ctx);
        }
   
        protected override void AfterChildren(SqlMod node, TContext ctx) {
             owner.AfterChildrenMod(node, ctx);
        }
        protected override void EnterNode(SqlMod node, TContext ctx) {
             owner.EnterNodeMod(node, ctx);
        }
        protected override void ExitNode(SqlMod node, TContext ctx) {
             owner.ExitNodeMod(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlMult nodes.
    /// </summary>
    private class MultDelegate : AstDelegate<SqlMult, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public MultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitMult, passing node and context unchanged.
        /// </summary>
        protected override void Visit(SqlMult node, TContext ctx) {
             owner.VisitMult(node, ctx);
        }
        protected override void BeforeChildren(SqlMult node, TContext ctx) {
             owner.BeforeChildrenMult(node, ctx);
        }
   
        protected override void AfterChildren(SqlMult node, TContext ctx) {
             owner.AfterChildrenMult(node, ctx);
        }
        protected override void EnterNode(SqlMult node, TContext ctx) {
             owner.EnterNodeMult(node, ctx);
        }
        protected override void ExitNode(SqlMult node, TContext ctx) {
             owner.ExitNodeMult(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlPlus nodes. It differs from the other arithmetic wrappers only in its node
    /// type and the provider method names.
    /// </summary>
    private class PlusDelegate : AstDelegate<SqlPlus, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public PlusDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitPlus on the provider.
        /// </summary>
        protected override void Visit(SqlPlus node, TContext ctx) {
             owner.VisitPlus(node, ctx);
        }
        protected override void BeforeChildren(SqlPlus node, TContext ctx) {
             owner.BeforeChildrenPlus(node, ctx);
        }
   
        protected override void AfterChildren(SqlPlus node, TContext ctx) {
             owner.AfterChildrenPlus(node, ctx);
        }
        protected override void EnterNode(SqlPlus node, TContext ctx) {
             owner.EnterNodePlus(node, ctx);
        }
        protected override void ExitNode(SqlPlus node, TContext ctx) {
             owner.ExitNodePlus(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlRShift nodes, the partner of LShiftDelegate.
    /// </summary>
    private class RShiftDelegate : AstDelegate<SqlRShift, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public RShiftDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitRShift.
        /// </summary>
        protected override void Visit(SqlRShift node, TContext ctx) {
             owner.VisitRShift(node, ctx);
        }
        protected override void BeforeChildren(SqlRShift node, TContext ctx) {
             owner.BeforeChildrenRShift(node, ctx);
        }
   
        protected override void AfterChildren(SqlRShift node, TContext ctx) {
             owner.AfterChildrenRShift(node, ctx);
        }
        protected override void EnterNode(SqlRShift node, TContext ctx) {
             owner.EnterNodeRShift(node, ctx);
        }
        protected override void ExitNode(SqlRShift node, TContext ctx) {
             owner.ExitNodeRShift(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlAnd nodes. It is a separate type from SqlLogicalAnd, so its calls go to the
    /// And methods rather than the LogicalAnd ones.
    /// </summary>
    private class AndDelegate : AstDelegate<SqlAnd, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public AndDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitAnd.
        /// </summary>
        protected override void Visit(SqlAnd node, TContext ctx) {
             owner.VisitAnd(node, ctx);
        }
        protected override void BeforeChildren(SqlAnd node, TContext ctx) {
             owner.BeforeChildrenAnd(node, ctx);
        }
   
        protected override void AfterChildren(SqlAnd node, TContext ctx) {
             owner.AfterChildrenAnd(node, ctx);
        }
        protected override void EnterNode(SqlAnd node, TContext ctx) {
             owner.EnterNodeAnd(node, ctx);
        }
        protected override void ExitNode(SqlAnd node, TContext ctx) {
             owner.ExitNodeAnd(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlOr nodes, calling the provider's Or methods, not its LogicalOr ones.
    /// </summary>
    private class OrDelegate : AstDelegate<SqlOr, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public OrDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitOr on the provider.
        /// </summary>
        protected override void Visit(SqlOr node, TContext ctx) {
             owner.VisitOr(node, ctx);
        }
        protected override void BeforeChildren(SqlOr node, TContext ctx) {
             owner.BeforeChildrenOr(node, ctx);
        }
   
        protected override void AfterChildren(SqlOr node, TContext ctx) {
             owner.AfterChildrenOr(node, ctx);
        }
        protected override void EnterNode(SqlOr node, TContext ctx) {
             owner.EnterNodeOr(node, ctx);
        }
        protected override void ExitNode(SqlOr node, TContext ctx) {
             owner.ExitNodeOr(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlDifferent nodes. It is a separate wrapper from LegacyDifferentDelegate, so
    /// the two node types reach different provider methods.
    /// </summary>
    private class DifferentDelegate : AstDelegate<SqlDifferent, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public DifferentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitDifferent.
        /// </summary>
        protected override void Visit(SqlDifferent node, TContext ctx) {
             owner.VisitDifferent(node, ctx);
        }
        protected override void BeforeChildren(SqlDifferent node, TContext ctx) {
             owner.BeforeChildrenDifferent(node, ctx);
        }
   
        protected override void AfterChildren(SqlDifferent node, TContext ctx) {
             owner.AfterChildrenDifferent(node, ctx);
        }
        protected override void EnterNode(SqlDifferent node, TContext ctx) {
             owner.EnterNodeDifferent(node, ctx);
        }
        protected override void ExitNode(SqlDifferent node, TContext ctx) {
             owner.ExitNodeDifferent(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlEql nodes, with the usual readonly owner and request-forwarding constructor.
    /// </summary>
    private class EqlDelegate : AstDelegate<SqlEql, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public EqlDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitEql, passing node and context unchanged.
        /// </summary>
        protected override void Visit(SqlEql node, TContext ctx) {
             owner.VisitEql(node, ctx);
        }
        protected override void BeforeChildren(SqlEql node, TContext ctx) {
             owner.BeforeChildrenEql(node, ctx);
        }
   
        protected override void AfterChildren(SqlEql node, TContext ctx) {
             owner.AfterChildrenEql(node, ctx);
        }
        protected override void EnterNode(SqlEql node, TContext ctx) {
             owner.EnterNodeEql(node, ctx);
        }
        protected override void ExitNode(SqlEql node, TContext ctx) {
             owner.ExitNodeEql(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlGt nodes.
    /// </summary>
    private class GtDelegate : AstDelegate<SqlGt, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public GtDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitGt on the provider.
        /// </summary>
        protected override void Visit(SqlGt node, TContext ctx) {
             owner.VisitGt(node, ctx);
        }
        protected override void BeforeChildren(SqlGt node, TContext ctx) {
             owner.BeforeChildrenGt(node, ctx);
        }
   
        protected override void AfterChildren(SqlGt node, TContext ctx) {
             owner.AfterChildrenGt(node, ctx);
        }
        protected override void EnterNode(SqlGt node, TContext ctx) {
             owner.EnterNodeGt(node, ctx);
        }
        protected override void ExitNode(SqlGt node, TContext ctx) {
             owner.ExitNodeGt(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlGtEq nodes. It is a separate type from LegacyGtEqDelegate, with its own set
    /// of provider methods.
    /// </summary>
    private class GtEqDelegate : AstDelegate<SqlGtEq, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public GtEqDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitGtEq.
        /// </summary>
        protected override void Visit(SqlGtEq node, TContext ctx) {
             owner.VisitGtEq(node, ctx);
        }
        protected override void BeforeChildren(SqlGtEq node, TContext ctx) {
             owner.BeforeChildrenGtEq(node, ctx);
        }
   
        protected override void AfterChildren(SqlGtEq node, TContext ctx) {
             owner.AfterChildrenGtEq(node, ctx);
        }
        protected override void EnterNode(SqlGtEq node, TContext ctx) {
             owner.EnterNodeGtEq(node, ctx);
        }
        protected override void ExitNode(SqlGtEq node, TContext ctx) {
             owner.ExitNodeGtEq(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLegacyDifferent nodes. It has the same structure as DifferentDelegate but is
    /// bound to the legacy node type.
    /// </summary>
    private class LegacyDifferentDelegate : AstDelegate<SqlLegacyDifferent, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LegacyDifferentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLegacyDifferent. A provider that handles both variants the same
        /// way has to do so in both methods.
        /// </summary>
        protected override void Visit(SqlLegacyDifferent node, TContext ctx) {
             owner.VisitLegacyDifferent(node, ctx);
        }
        protected override void BeforeChildren(SqlLegacyDifferent node, TContext ctx) {
             owner.BeforeChildrenLegacyDifferent(node, ctx);
        }
   
        protected override void AfterChildren(SqlLegacyDifferent node, TContext ctx) {
             owner.AfterChildrenLegacyDifferent(node, ctx);
        }
        protected override void EnterNode(SqlLegacyDifferent node, TContext ctx) {
             owner.EnterNodeLegacyDifferent(node, ctx);
        }
        protected override void ExitNode(SqlLegacyDifferent node, TContext ctx) {
             owner.ExitNodeLegacyDifferent(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLegacyGtEq nodes.
    /// </summary>
    private class LegacyGtEqDelegate : AstDelegate<SqlLegacyGtEq, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LegacyGtEqDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLegacyGtEq on the provider.
        /// </summary>
        protected override void Visit(SqlLegacyGtEq node, TContext ctx) {
             owner.VisitLegacyGtEq(node, ctx);
        }
        protected override void BeforeChildren(SqlLegacyGtEq node, TContext ctx) {
             owner.BeforeChildrenLegacyGtEq(node, ctx);
        }
   
        protected override void AfterChildren(SqlLegacyGtEq node, TContext ctx) {
             owner.AfterChildrenLegacyGtEq(node, ctx);
        }
        protected override void EnterNode(SqlLegacyGtEq node, TContext ctx) {
             owner.EnterNodeLegacyGtEq(node, ctx);
        }
        protected override void ExitNode(SqlLegacyGtEq node, TContext ctx) {
             owner.ExitNodeLegacyGtEq(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLegacyLtEq nodes, with the standard five forwarding hooks.
    /// </summary>
    private class LegacyLtEqDelegate : AstDelegate<SqlLegacyLtEq, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LegacyLtEqDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLegacyLtEq.
        /// </summary>
        protected override void Visit(SqlLegacyLtEq node, TContext ctx) {
             owner.VisitLegacyLtEq(node, ctx);
        }
        protected override void BeforeChildren(SqlLegacyLtEq node, TContext ctx) {
             owner.BeforeChildrenLegacyLtEq(node, ctx);
        }
   
        protected override void AfterChildren(SqlLegacyLtEq node, TContext ctx) {
             owner.AfterChildrenLegacyLtEq(node, ctx);
        }
        protected override void EnterNode(SqlLegacyLtEq node, TContext ctx) {
             owner.EnterNodeLegacyLtEq(node, ctx);
        }
        protected override void ExitNode(SqlLegacyLtEq node, TContext ctx) {
             owner.ExitNodeLegacyLtEq(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SqlLegacyNotEq nodes, bound to that legacy node type and its provider methods.
    /// </summary>
    private class LegacyNotEqDelegate : AstDelegate<SqlLegacyNotEq, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        
        public LegacyNotEqDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLegacyNotEq, with node and context unchanged.
        /// </summary>
        protected override void Visit(SqlLegacyNotEq node, TContext ctx) {
             owner.VisitLegacyNotEq(node, ctx);
        }
        protected override void BeforeChildren(SqlLegacyNotEq node, TContext ctx) {
             owner.BeforeChildrenLegacyNotEq(node, ctx);
        }
   
        protected override void AfterChildren(SqlLegacyNotEq node, TContext ctx) {
             owner.AfterChildrenLegacyNotEq(node, ctx);
        }
        protected override void EnterNode(SqlLegacyNotEq node, TContext ctx) {
             owner.EnterNodeLegacyNotEq(node, ctx);
        }
        protected override void ExitNode(SqlLegacyNotEq node, TContext ctx) {
             owner.ExitNodeLegacyNotEq(node, ctx);
        }
    }
    private partial class LtDelegate : AstDelegate<SqlLt, TContext>
    {
        /// <summary>
        /// Owner for the SqlLt delegate. This class is declared partial, and this declaration
        /// overrides Visit, BeforeChildren and AfterChildren, each forwarding to the matching Lt
        /// method on the provider.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;
        
        /// <summary>
        /// Stores the owner and passes the request to the base, like every other delegate
        /// constructor here.
        /// </summary>
        public LtDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) {
            this.owner = owner;
        }
        
        /// <summary>
        /// Forwards Visit to VisitLt on the provider.
        /// </summary>
        protected override void Visit(SqlLt node, TContext ctx) {
             owner.VisitLt(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenLt, passing node and context unchanged.
        /// </summary>
        protected override void BeforeChildren(SqlLt node, TContext ctx) {
             owner.BeforeChildrenLt(node, ctx);
        }
   
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenLt. Like the other hooks, it returns nothing and
        /// adds no handling of its own.
        /// </summary>
        protected override void AfterChildren(SqlLt node, TContext ctx) {
             owner.AfterChildrenLt(node, ctx);
        }
    }
}
