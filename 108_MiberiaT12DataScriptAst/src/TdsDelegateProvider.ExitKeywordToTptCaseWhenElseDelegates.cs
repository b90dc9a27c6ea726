/*
 * Connects a set of script AST node types to the provider's hook methods for each type. Each
 * nested class is an AstDelegate for one node type. It keeps the provider that created it and
 * overrides five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook
 * passes the node and context straight to the provider method whose name joins the hook name to
 * the node's type name. The delegates hold no state besides that provider reference, so anything a
 * traversal builds up must live in the context object or on the provider. Nothing here calls the
 * hooks; when and in what order they run is decided by the AstDelegate base and whatever drives
 * it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast;

/// <summary>
/// An abstract definition for AST delegate dispatchers.
/// </summary>
/// <typeparam name="TContext">The type of the delegate context.</typeparam>
public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
{
    /// <summary>
    /// Sends TdsExitKeyword nodes to the provider's ExitKeyword hooks. The generic argument fixes
    /// the node type, so each override receives a typed TdsExitKeyword and needs no cast or type
    /// check.
    /// </summary>
    private class ExitKeywordDelegate : AstDelegate<TdsExitKeyword, TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly and set only by the
        /// constructor, so a delegate instance stays bound to one provider for its whole lifetime.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes unchanged to the AstDelegate base. The owner argument is not checked
        /// for null; a null owner shows up only as a NullReferenceException when the first hook
        /// runs.
        /// </summary>
        public ExitKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// Example: a TdsExitKeyword K passed to Visit becomes owner.VisitExitKeyword(K, ctx) with
        /// the same node and context objects. Any exception thrown there reaches the caller
        /// unchanged, because nothing here catches it.
        /// </summary>
        protected override void Visit(TdsExitKeyword node, TContext ctx)
            => owner.VisitExitKeyword(node, ctx);
        protected override void BeforeChildren(TdsExitKeyword node, TContext ctx)
            => owner.BeforeChildrenExitKeyword(node, ctx);
        protected override void AfterChildren(TdsExitKeyword node, TContext ctx)
            => owner.AfterChildrenExitKeyword(node, ctx);
        /// <summary>
        /// Every hook maps to its own owner method. If two forwarding targets were swapped, the
        /// code would still compile but, for example, exit logic would run on entry, so these names
        /// must stay matched to their hooks.
        /// </summary>
        protected override void EnterNode(TdsExitKeyword node, TContext ctx)
            => owner.EnterNodeExitKeyword(node, ctx);
        protected override void ExitNode(TdsExitKeyword node, TContext ctx)
            => owner.ExitNodeExitKeyword(node, ctx);
    }
    /// <summary>
    /// The same forwarding pattern, for TdsExpressionList. Because the class is private and nested,
    /// only code inside TdsDelegateProvider can construct it. It also shares the enclosing
    /// provider's TContext, so the context type always matches the provider's.
    /// </summary>
    private class ExpressionListDelegate : AstDelegate<TdsExpressionList, TContext>
    {
        /// <summary>
        /// Like every owner field in this file, this is the only link from the delegate back to the
        /// provider's hook methods.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;
        public ExpressionListDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// Only the list node itself is forwarded. This override reads none of the list's elements,
        /// so any handling of individual expressions is up to the owner method or the traversal.
        /// </summary>
        protected override void Visit(TdsExpressionList node, TContext ctx)
            => owner.VisitExpressionList(node, ctx);
        protected override void BeforeChildren(TdsExpressionList node, TContext ctx)
            => owner.BeforeChildrenExpressionList(node, ctx);
        protected override void AfterChildren(TdsExpressionList node, TContext ctx)
            => owner.AfterChildrenExpressionList(node, ctx);
        protected override void EnterNode(TdsExpressionList node, TContext ctx)
            => owner.EnterNodeExpressionList(node, ctx);
        protected override void ExitNode(TdsExpressionList node, TContext ctx)
            => owner.ExitNodeExpressionList(node, ctx);
    }
    /// <summary>
    /// Delegate for TdsIgnore nodes. All five hooks are still forwarded; whether anything is
    /// skipped depends entirely on the provider's Ignore methods, not on this class.
    /// </summary>
    private class IgnoreDelegate : AstDelegate<TdsIgnore, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public IgnoreDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// The node is not inspected before forwarding, so a VisitIgnore that does nothing is the
        /// only way this node kind produces no effect at Visit.
        /// </summary>
        protected override void Visit(TdsIgnore node, TContext ctx)
            => owner.VisitIgnore(node, ctx);
        protected override void BeforeChildren(TdsIgnore node, TContext ctx)
            => owner.BeforeChildrenIgnore(node, ctx);
        protected override void AfterChildren(TdsIgnore node, TContext ctx)
            => owner.AfterChildrenIgnore(node, ctx);
        protected override void EnterNode(TdsIgnore node, TContext ctx)
            => owner.EnterNodeIgnore(node, ctx);
        protected override void ExitNode(TdsIgnore node, TContext ctx)
            => owner.ExitNodeIgnore(node, ctx);
    }
    /// <summary>
    /// Handles TdsLiteralHeadingArgument. To add a node type, follow this same shape: an owner
    /// field, a constructor that passes the request to the base, and five overrides that each name
    /// the owner method for that hook and type.
    /// </summary>
    private class LiteralHeadingArgumentDelegate : AstDelegate<TdsLiteralHeadingArgument, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        /// <summary>
        /// Beyond storing the owner, the constructor does no work, so creating a delegate has no
        /// side effect on the provider.
        /// </summary>
        public LiteralHeadingArgumentDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsLiteralHeadingArgument node, TContext ctx)
            => owner.VisitLiteralHeadingArgument(node, ctx);
        protected override void BeforeChildren(TdsLiteralHeadingArgument node, TContext ctx)
            => owner.BeforeChildrenLiteralHeadingArgument(node, ctx);
        protected override void AfterChildren(TdsLiteralHeadingArgument node, TContext ctx)
            => owner.AfterChildrenLiteralHeadingArgument(node, ctx);
        protected override void EnterNode(TdsLiteralHeadingArgument node, TContext ctx)
            => owner.EnterNodeLiteralHeadingArgument(node, ctx);
        protected override void ExitNode(TdsLiteralHeadingArgument node, TContext ctx)
            => owner.ExitNodeLiteralHeadingArgument(node, ctx);
    }
    /// <summary>
    /// Sends TdsNameSequence nodes to the NameSequence hooks. The parenthesized form has its own
    /// delegate and owner hooks further down, so a change meant for both forms has to be made in
    /// both sets of owner methods.
    /// </summary>
    private class NameSequenceDelegate : AstDelegate<TdsNameSequence, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public NameSequenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsNameSequence node, TContext ctx)
            => owner.VisitNameSequence(node, ctx);
        /// <summary>
        /// BeforeChildren and AfterChildren go to separate owner methods. Any state the provider
        /// sets up in one and clears in the other must be carried in ctx or on the provider,
        /// because the delegate stores nothing between calls.
        /// </summary>
        protected override void BeforeChildren(TdsNameSequence node, TContext ctx)
            => owner.BeforeChildrenNameSequence(node, ctx);
        protected override void AfterChildren(TdsNameSequence node, TContext ctx)
            => owner.AfterChildrenNameSequence(node, ctx);
        protected override void EnterNode(TdsNameSequence node, TContext ctx)
            => owner.EnterNodeNameSequence(node, ctx);
        protected override void ExitNode(TdsNameSequence node, TContext ctx)
            => owner.ExitNodeNameSequence(node, ctx);
    }
    /// <summary>
    /// Handles TdsOnOffArgument. The delegate reads nothing from the node; any value the node
    /// carries is read, if at all, by the owner methods.
    /// </summary>
    private class OnOffArgumentDelegate : AstDelegate<TdsOnOffArgument, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public OnOffArgumentDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// Like every override here, this returns void and passes back no result, so a hook can
        /// only affect the traversal through side effects on ctx, the node or the provider.
        /// </summary>
        protected override void Visit(TdsOnOffArgument node, TContext ctx)
            => owner.VisitOnOffArgument(node, ctx);
        protected override void BeforeChildren(TdsOnOffArgument node, TContext ctx)
            => owner.BeforeChildrenOnOffArgument(node, ctx);
        protected override void AfterChildren(TdsOnOffArgument node, TContext ctx)
            => owner.AfterChildrenOnOffArgument(node, ctx);
        protected override void EnterNode(TdsOnOffArgument node, TContext ctx)
            => owner.EnterNodeOnOffArgument(node, ctx);
        protected override void ExitNode(TdsOnOffArgument node, TContext ctx)
            => owner.ExitNodeOnOffArgument(node, ctx);
    }
    /// <summary>
    /// The parenthesized counterpart of NameSequenceDelegate. A TdsParenthesizedNameSequence
    /// reaches only the ParenthesizedNameSequence hooks here, never the NameSequence ones.
    /// </summary>
    private class ParenthesizedNameSequenceDelegate : AstDelegate<TdsParenthesizedNameSequence, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public ParenthesizedNameSequenceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsParenthesizedNameSequence node, TContext ctx)
            => owner.VisitParenthesizedNameSequence(node, ctx);
        protected override void BeforeChildren(TdsParenthesizedNameSequence node, TContext ctx)
            => owner.BeforeChildrenParenthesizedNameSequence(node, ctx);
        protected override void AfterChildren(TdsParenthesizedNameSequence node, TContext ctx)
            => owner.AfterChildrenParenthesizedNameSequence(node, ctx);
        protected override void EnterNode(TdsParenthesizedNameSequence node, TContext ctx)
            => owner.EnterNodeParenthesizedNameSequence(node, ctx);
        protected override void ExitNode(TdsParenthesizedNameSequence node, TContext ctx)
            => owner.ExitNodeParenthesizedNameSequence(node, ctx);
    }
    /// <summary>
    /// Handles TdsPath. Example: with context S, calling EnterNode on a path node P runs
    /// owner.EnterNodePath(P, S). If TContext is a reference type, changes the owner makes to S are
    /// visible to later hooks. If it is a value type, each call gets a copy, and changes to it are
    /// lost when the call returns.
    /// </summary>
    private class PathDelegate : AstDelegate<TdsPath, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public PathDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsPath node, TContext ctx)
            => owner.VisitPath(node, ctx);
        /// <summary>
        /// The hook name is the only part of the target method name that changes between the five
        /// overrides; the Path suffix is the same in all of them.
        /// </summary>
        protected override void BeforeChildren(TdsPath node, TContext ctx)
            => owner.BeforeChildrenPath(node, ctx);
        protected override void AfterChildren(TdsPath node, TContext ctx)
            => owner.AfterChildrenPath(node, ctx);
        protected override void EnterNode(TdsPath node, TContext ctx)
            => owner.EnterNodePath(node, ctx);
        protected override void ExitNode(TdsPath node, TContext ctx)
            => owner.ExitNodePath(node, ctx);
    }
    /// <summary>
    /// Kept separate from IgnoreDelegate. A TdsRunWithIgnore node goes to the RunWithIgnore hooks,
    /// and none of the Ignore hooks run for it from here.
    /// </summary>
    private class RunWithIgnoreDelegate : AstDelegate<TdsRunWithIgnore, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public RunWithIgnoreDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// Forwarding is a single call with no guard or fallback, so the owner method's behaviour
        /// for a RunWithIgnore node is the whole outcome of Visit.
        /// </summary>
        protected override void Visit(TdsRunWithIgnore node, TContext ctx)
            => owner.VisitRunWithIgnore(node, ctx);
        protected override void BeforeChildren(TdsRunWithIgnore node, TContext ctx)
            => owner.BeforeChildrenRunWithIgnore(node, ctx);
        protected override void AfterChildren(TdsRunWithIgnore node, TContext ctx)
            => owner.AfterChildrenRunWithIgnore(node, ctx);
        protected override void EnterNode(TdsRunWithIgnore node, TContext ctx)
            => owner.EnterNodeRunWithIgnore(node, ctx);
        protected override void ExitNode(TdsRunWithIgnore node, TContext ctx)
            => owner.ExitNodeRunWithIgnore(node, ctx);
    }
    /// <summary>
    /// Handles TdsTableName with the standard five-hook forwarding. The owner reference and the ctx
    /// argument are the only inputs the owner method receives besides the node.
    /// </summary>
    private class TableNameDelegate : AstDelegate<TdsTableName, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TableNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// Example: visiting a table-name node T with context C runs exactly one call,
        /// owner.VisitTableName(T, C), and returns when that call returns.
        /// </summary>
        protected override void Visit(TdsTableName node, TContext ctx)
            => owner.VisitTableName(node, ctx);
        protected override void BeforeChildren(TdsTableName node, TContext ctx)
            => owner.BeforeChildrenTableName(node, ctx);
        protected override void AfterChildren(TdsTableName node, TContext ctx)
            => owner.AfterChildrenTableName(node, ctx);
        protected override void EnterNode(TdsTableName node, TContext ctx)
            => owner.EnterNodeTableName(node, ctx);
        protected override void ExitNode(TdsTableName node, TContext ctx)
            => owner.ExitNodeTableName(node, ctx);
    }
    /// <summary>
    /// First of three delegates for the Tdpid node family: TdsTdpid, TdsTdpidPort and
    /// TdsTdpidValue. Each sends its nodes to its own set of owner hooks, so a provider that treats
    /// them as one group must handle all three sets.
    /// </summary>
    private class TdpidDelegate : AstDelegate<TdsTdpid, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TdpidDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTdpid node, TContext ctx)
            => owner.VisitTdpid(node, ctx);
        /// <summary>
        /// The Tdpid suffix must match the owner's method names exactly. If one of those methods is
        /// renamed, this forwarding call has to change with it.
        /// </summary>
        protected override void BeforeChildren(TdsTdpid node, TContext ctx)
            => owner.BeforeChildrenTdpid(node, ctx);
        protected override void AfterChildren(TdsTdpid node, TContext ctx)
            => owner.AfterChildrenTdpid(node, ctx);
        protected override void EnterNode(TdsTdpid node, TContext ctx)
            => owner.EnterNodeTdpid(node, ctx);
        protected override void ExitNode(TdsTdpid node, TContext ctx)
            => owner.ExitNodeTdpid(node, ctx);
    }
    /// <summary>
    /// The port member of the Tdpid family. Its nodes reach only the TdpidPort hooks, never the
    /// TdpidValue or Tdpid ones.
    /// </summary>
    private class TdpidPortDelegate : AstDelegate<TdsTdpidPort, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TdpidPortDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTdpidPort node, TContext ctx)
            => owner.VisitTdpidPort(node, ctx);
        protected override void BeforeChildren(TdsTdpidPort node, TContext ctx)
            => owner.BeforeChildrenTdpidPort(node, ctx);
        protected override void AfterChildren(TdsTdpidPort node, TContext ctx)
            => owner.AfterChildrenTdpidPort(node, ctx);
        protected override void EnterNode(TdsTdpidPort node, TContext ctx)
            => owner.EnterNodeTdpidPort(node, ctx);
        protected override void ExitNode(TdsTdpidPort node, TContext ctx)
            => owner.ExitNodeTdpidPort(node, ctx);
    }
    /// <summary>
    /// The value member of the Tdpid family, with the same forwarding pattern and its own
    /// TdpidValue hooks.
    /// </summary>
    private class TdpidValueDelegate : AstDelegate<TdsTdpidValue, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TdpidValueDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// The value node is passed as is; no conversion or parsing happens in the delegate.
        /// </summary>
        protected override void Visit(TdsTdpidValue node, TContext ctx)
            => owner.VisitTdpidValue(node, ctx);
        protected override void BeforeChildren(TdsTdpidValue node, TContext ctx)
            => owner.BeforeChildrenTdpidValue(node, ctx);
        protected override void AfterChildren(TdsTdpidValue node, TContext ctx)
            => owner.AfterChildrenTdpidValue(node, ctx);
        protected override void EnterNode(TdsTdpidValue node, TContext ctx)
            => owner.EnterNodeTdpidValue(node, ctx);
        protected override void ExitNode(TdsTdpidValue node, TContext ctx)
            => owner.ExitNodeTdpidValue(node, ctx);
    }
    /// <summary>
    /// Handles TdsThru. The ThruWithCharposOne form below is a separate node type with its own
    /// delegate, so its nodes do not pass through these Thru hooks.
    /// </summary>
    private class ThruDelegate : AstDelegate<TdsThru, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public ThruDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsThru node, TContext ctx)
            => owner.VisitThru(node, ctx);
        protected override void BeforeChildren(TdsThru node, TContext ctx)
            => owner.BeforeChildrenThru(node, ctx);
        protected override void AfterChildren(TdsThru node, TContext ctx)
            => owner.AfterChildrenThru(node, ctx);
        protected override void EnterNode(TdsThru node, TContext ctx)
            => owner.EnterNodeThru(node, ctx);
        protected override void ExitNode(TdsThru node, TContext ctx)
            => owner.ExitNodeThru(node, ctx);
    }
    /// <summary>
    /// Delegate for TdsThruWithCharposOne, forwarding to the ThruWithCharposOne hooks. Logic meant
    /// for both Thru forms has to be placed in both sets of owner methods.
    /// </summary>
    private class ThruWithCharposOneDelegate : AstDelegate<TdsThruWithCharposOne, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public ThruWithCharposOneDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        /// <summary>
        /// The node is forwarded without any change to its contents.
        /// </summary>
        protected override void Visit(TdsThruWithCharposOne node, TContext ctx)
            => owner.VisitThruWithCharposOne(node, ctx);
        protected override void BeforeChildren(TdsThruWithCharposOne node, TContext ctx)
            => owner.BeforeChildrenThruWithCharposOne(node, ctx);
        protected override void AfterChildren(TdsThruWithCharposOne node, TContext ctx)
            => owner.AfterChildrenThruWithCharposOne(node, ctx);
        protected override void EnterNode(TdsThruWithCharposOne node, TContext ctx)
            => owner.EnterNodeThruWithCharposOne(node, ctx);
        protected override void ExitNode(TdsThruWithCharposOne node, TContext ctx)
            => owner.ExitNodeThruWithCharposOne(node, ctx);
    }
    /// <summary>
    /// Handles TdsUnit with the same five-hook forwarding. The delegate adds no behaviour of its
    /// own, so the provider's Unit methods fully decide what happens for these nodes.
    /// </summary>
    private class UnitDelegate : AstDelegate<TdsUnit, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public UnitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsUnit node, TContext ctx)
            => owner.VisitUnit(node, ctx);
        protected override void BeforeChildren(TdsUnit node, TContext ctx)
            => owner.BeforeChildrenUnit(node, ctx);
        protected override void AfterChildren(TdsUnit node, TContext ctx)
            => owner.AfterChildrenUnit(node, ctx);
        protected override void EnterNode(TdsUnit node, TContext ctx)
            => owner.EnterNodeUnit(node, ctx);
        protected override void ExitNode(TdsUnit node, TContext ctx)
            => owner.ExitNodeUnit(node, ctx);
    }
    /// <summary>
    /// The delegates from here on cover the Tpt-prefixed node types. The owner method names keep
    /// that prefix, for example VisitTptAdjustUnicode or ExitNodeTptAdjustUnicode.
    /// </summary>
    private class TptAdjustUnicodeDelegate : AstDelegate<TdsTptAdjustUnicode, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptAdjustUnicodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptAdjustUnicode node, TContext ctx)
            => owner.VisitTptAdjustUnicode(node, ctx);
        protected override void BeforeChildren(TdsTptAdjustUnicode node, TContext ctx)
            => owner.BeforeChildrenTptAdjustUnicode(node, ctx);
        protected override void AfterChildren(TdsTptAdjustUnicode node, TContext ctx)
            => owner.AfterChildrenTptAdjustUnicode(node, ctx);
        protected override void EnterNode(TdsTptAdjustUnicode node, TContext ctx)
            => owner.EnterNodeTptAdjustUnicode(node, ctx);
        protected override void ExitNode(TdsTptAdjustUnicode node, TContext ctx)
            => owner.ExitNodeTptAdjustUnicode(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptApplyQuerySpec. ApplyStatement and ApplyToOperator below are separate node
    /// types, each with its own delegate and owner hooks.
    /// </summary>
    private class TptApplyQuerySpecDelegate : AstDelegate<TdsTptApplyQuerySpec, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptApplyQuerySpecDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptApplyQuerySpec node, TContext ctx)
            => owner.VisitTptApplyQuerySpec(node, ctx);
        protected override void BeforeChildren(TdsTptApplyQuerySpec node, TContext ctx)
            => owner.BeforeChildrenTptApplyQuerySpec(node, ctx);
        /// <summary>
        /// The call is passed through directly, so the ctx the owner receives is the very argument
        /// given to AfterChildren.
        /// </summary>
        protected override void AfterChildren(TdsTptApplyQuerySpec node, TContext ctx)
            => owner.AfterChildrenTptApplyQuerySpec(node, ctx);
        protected override void EnterNode(TdsTptApplyQuerySpec node, TContext ctx)
            => owner.EnterNodeTptApplyQuerySpec(node, ctx);
        protected override void ExitNode(TdsTptApplyQuerySpec node, TContext ctx)
            => owner.ExitNodeTptApplyQuerySpec(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptApplyStatement, forwarding only to the TptApplyStatement hooks.
    /// </summary>
    private class TptApplyStatementDelegate : AstDelegate<TdsTptApplyStatement, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptApplyStatementDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptApplyStatement node, TContext ctx)
            => owner.VisitTptApplyStatement(node, ctx);
        protected override void BeforeChildren(TdsTptApplyStatement node, TContext ctx)
            => owner.BeforeChildrenTptApplyStatement(node, ctx);
        protected override void AfterChildren(TdsTptApplyStatement node, TContext ctx)
            => owner.AfterChildrenTptApplyStatement(node, ctx);
        protected override void EnterNode(TdsTptApplyStatement node, TContext ctx)
            => owner.EnterNodeTptApplyStatement(node, ctx);
        protected override void ExitNode(TdsTptApplyStatement node, TContext ctx)
            => owner.ExitNodeTptApplyStatement(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptApplyToOperator. Any shared handling with the other Apply node types has to
    /// live in the provider, because each delegate here calls only its own hooks.
    /// </summary>
    private class TptApplyToOperatorDelegate : AstDelegate<TdsTptApplyToOperator, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptApplyToOperatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptApplyToOperator node, TContext ctx)
            => owner.VisitTptApplyToOperator(node, ctx);
        protected override void BeforeChildren(TdsTptApplyToOperator node, TContext ctx)
            => owner.BeforeChildrenTptApplyToOperator(node, ctx);
        protected override void AfterChildren(TdsTptApplyToOperator node, TContext ctx)
            => owner.AfterChildrenTptApplyToOperator(node, ctx);
        protected override void EnterNode(TdsTptApplyToOperator node, TContext ctx)
            => owner.EnterNodeTptApplyToOperator(node, ctx);
        protected override void ExitNode(TdsTptApplyToOperator node, TContext ctx)
            => owner.ExitNodeTptApplyToOperator(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptArraySupport with the standard forwarding and no extra checks on the node.
    /// </summary>
    private class TptArraySupportDelegate : AstDelegate<TdsTptArraySupport, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptArraySupportDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptArraySupport node, TContext ctx)
            => owner.VisitTptArraySupport(node, ctx);
        protected override void BeforeChildren(TdsTptArraySupport node, TContext ctx)
            => owner.BeforeChildrenTptArraySupport(node, ctx);
        protected override void AfterChildren(TdsTptArraySupport node, TContext ctx)
            => owner.AfterChildrenTptArraySupport(node, ctx);
        protected override void EnterNode(TdsTptArraySupport node, TContext ctx)
            => owner.EnterNodeTptArraySupport(node, ctx);
        protected override void ExitNode(TdsTptArraySupport node, TContext ctx)
            => owner.ExitNodeTptArraySupport(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptAsDeferred. The delegate runs its owner hooks immediately when called; nothing
    /// here defers or queues the calls.
    /// </summary>
    private class TptAsDeferredDelegate : AstDelegate<TdsTptAsDeferred, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptAsDeferredDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptAsDeferred node, TContext ctx)
            => owner.VisitTptAsDeferred(node, ctx);
        protected override void BeforeChildren(TdsTptAsDeferred node, TContext ctx)
            => owner.BeforeChildrenTptAsDeferred(node, ctx);
        protected override void AfterChildren(TdsTptAsDeferred node, TContext ctx)
            => owner.AfterChildrenTptAsDeferred(node, ctx);
        protected override void EnterNode(TdsTptAsDeferred node, TContext ctx)
            => owner.EnterNodeTptAsDeferred(node, ctx);
        protected override void ExitNode(TdsTptAsDeferred node, TContext ctx)
            => owner.ExitNodeTptAsDeferred(node, ctx);
    }
    /// <summary>
    /// Handles single TdsTptAttributeAssignment nodes. The list form below has its own delegate, so
    /// an assignment and its containing list reach different owner hooks.
    /// </summary>
    private class TptAttributeAssignmentDelegate : AstDelegate<TdsTptAttributeAssignment, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptAttributeAssignmentDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptAttributeAssignment node, TContext ctx)
            => owner.VisitTptAttributeAssignment(node, ctx);
        protected override void BeforeChildren(TdsTptAttributeAssignment node, TContext ctx)
            => owner.BeforeChildrenTptAttributeAssignment(node, ctx);
        protected override void AfterChildren(TdsTptAttributeAssignment node, TContext ctx)
            => owner.AfterChildrenTptAttributeAssignment(node, ctx);
        protected override void EnterNode(TdsTptAttributeAssignment node, TContext ctx)
            => owner.EnterNodeTptAttributeAssignment(node, ctx);
        protected override void ExitNode(TdsTptAttributeAssignment node, TContext ctx)
            => owner.ExitNodeTptAttributeAssignment(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptAttributeAssignmentList. Only the list node is forwarded here; the assignments
    /// inside it are passed to AttributeAssignmentDelegate only if the traversal visits them.
    /// </summary>
    private class TptAttributeAssignmentListDelegate : AstDelegate<TdsTptAttributeAssignmentList, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptAttributeAssignmentListDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptAttributeAssignmentList node, TContext ctx)
            => owner.VisitTptAttributeAssignmentList(node, ctx);
        /// <summary>
        /// BeforeChildrenTptAttributeAssignmentList and AfterChildrenTptAttributeAssignmentList are
        /// the provider's hooks on either side of this list's children. The delegate itself does
        /// not walk those children.
        /// </summary>
        protected override void BeforeChildren(TdsTptAttributeAssignmentList node, TContext ctx)
            => owner.BeforeChildrenTptAttributeAssignmentList(node, ctx);
        protected override void AfterChildren(TdsTptAttributeAssignmentList node, TContext ctx)
            => owner.AfterChildrenTptAttributeAssignmentList(node, ctx);
        protected override void EnterNode(TdsTptAttributeAssignmentList node, TContext ctx)
            => owner.EnterNodeTptAttributeAssignmentList(node, ctx);
        protected override void ExitNode(TdsTptAttributeAssignmentList node, TContext ctx)
            => owner.ExitNodeTptAttributeAssignmentList(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptAttributeDeclarationType with the standard five-hook forwarding.
    /// </summary>
    private class TptAttributeDeclarationTypeDelegate : AstDelegate<TdsTptAttributeDeclarationType, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptAttributeDeclarationTypeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptAttributeDeclarationType node, TContext ctx)
            => owner.VisitTptAttributeDeclarationType(node, ctx);
        protected override void BeforeChildren(TdsTptAttributeDeclarationType node, TContext ctx)
            => owner.BeforeChildrenTptAttributeDeclarationType(node, ctx);
        protected override void AfterChildren(TdsTptAttributeDeclarationType node, TContext ctx)
            => owner.AfterChildrenTptAttributeDeclarationType(node, ctx);
        protected override void EnterNode(TdsTptAttributeDeclarationType node, TContext ctx)
            => owner.EnterNodeTptAttributeDeclarationType(node, ctx);
        protected override void ExitNode(TdsTptAttributeDeclarationType node, TContext ctx)
            => owner.ExitNodeTptAttributeDeclarationType(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptBracketCount. The delegate computes nothing from the node; any count is read,
    /// if at all, by the owner hooks.
    /// </summary>
    private class TptBracketCountDelegate : AstDelegate<TdsTptBracketCount, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptBracketCountDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptBracketCount node, TContext ctx)
            => owner.VisitTptBracketCount(node, ctx);
        protected override void BeforeChildren(TdsTptBracketCount node, TContext ctx)
            => owner.BeforeChildrenTptBracketCount(node, ctx);
        protected override void AfterChildren(TdsTptBracketCount node, TContext ctx)
            => owner.AfterChildrenTptBracketCount(node, ctx);
        protected override void EnterNode(TdsTptBracketCount node, TContext ctx)
            => owner.EnterNodeTptBracketCount(node, ctx);
        protected override void ExitNode(TdsTptBracketCount node, TContext ctx)
            => owner.ExitNodeTptBracketCount(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptCaseDmlExpr. The value-expression form that follows is a different node type
    /// with its own TptCaseValueExpr hooks.
    /// </summary>
    private class TptCaseDmlExprDelegate : AstDelegate<TdsTptCaseDmlExpr, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptCaseDmlExprDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptCaseDmlExpr node, TContext ctx)
            => owner.VisitTptCaseDmlExpr(node, ctx);
        protected override void BeforeChildren(TdsTptCaseDmlExpr node, TContext ctx)
            => owner.BeforeChildrenTptCaseDmlExpr(node, ctx);
        protected override void AfterChildren(TdsTptCaseDmlExpr node, TContext ctx)
            => owner.AfterChildrenTptCaseDmlExpr(node, ctx);
        protected override void EnterNode(TdsTptCaseDmlExpr node, TContext ctx)
            => owner.EnterNodeTptCaseDmlExpr(node, ctx);
        protected override void ExitNode(TdsTptCaseDmlExpr node, TContext ctx)
            => owner.ExitNodeTptCaseDmlExpr(node, ctx);
    }
    /// <summary>
    /// Handles TdsTptCaseValueExpr, forwarding to the TptCaseValueExpr hooks only.
    /// </summary>
    private class TptCaseValueExprDelegate : AstDelegate<TdsTptCaseValueExpr, TContext>
    {
        private readonly TdsDelegateProvider<TContext> owner;
        public TptCaseValueExprDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            => this.owner = owner;
        protected override void Visit(TdsTptCaseValueExpr node, TContext ctx)
            => owner.VisitTptCaseValueExpr(node, ctx);
        protected override void BeforeChildren(TdsTptCaseValueExpr node, TContext ctx)
            => owner.BeforeChildrenTptCaseValueExpr(node, ctx);
        protected override void AfterChildren(TdsTptCaseValueExpr node, TContext ctx)
            => owner.AfterChildrenTptCaseValueExpr(node, ctx);
        /// <summary>
        /// As in every delegate here, EnterNode and Visit are separate calls to separate owner
        /// methods. Logic placed in one does not run for the other.
        /// </summary>
        protected override void EnterNode(TdsTptCaseValueExpr node, TContext ctx)
            => owner.EnterNodeTptCaseValueExpr(node, ctx);
        protected override void ExitNode(TdsTptCaseValueExpr node, TContext ctx)
            => owner.ExitNodeTptCaseValueExpr(node, ctx);
    }
    private partial class TptCaseWhenElseDelegate : AstDelegate<TdsTptCaseWhenElse, TContext>
    {
        /// <summary>
        /// Readonly, so it can be assigned only in a constructor or initializer of
        /// TptCaseWhenElseDelegate, and it stays fixed for the delegate's lifetime.
        /// </summary>
        private readonly TdsDelegateProvider<TContext> owner;
    }
}
