/*
 * Routes visitor callbacks for a set of DB2 syntax-tree node types back into the provider that
 * encloses them. Each nested class binds one node type to AstDelegate<TNode, TContext> and keeps a
 * readonly reference to its provider. It overrides the five hooks Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode with one-line calls to the provider's methods of the same
 * suffix. The node and the caller's TContext pass through unchanged, so state shared between hooks
 * lives either in the provider instance or in the context object. The delegates hold no logic of
 * their own; what happens at a node is decided entirely by the provider's methods.
 */
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast;

#region AST Delegate Provider Manager
/// <summary>
/// Base class for all the provider managers
/// </summary>
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class TruncStringTrucateStringOptionDelegate : AstDelegate<Db2TruncStringTrucateStringOption, TContext>
    {
        /// <summary>
        /// Forwards each of the five hooks for a Db2TruncStringTrucateStringOption node to the
        /// owner method named by joining the hook name and TruncStringTrucateStringOption, for
        /// example VisitTruncStringTrucateStringOption. The node and context go across as received;
        /// every hook is void, so nothing comes back to the base class from here.
        /// </summary>
        protected override void Visit(Db2TruncStringTrucateStringOption node, TContext ctx) => owner.VisitTruncStringTrucateStringOption(node, ctx);
        protected override void BeforeChildren(Db2TruncStringTrucateStringOption node, TContext ctx) => owner.BeforeChildrenTruncStringTrucateStringOption(node, ctx);
        protected override void AfterChildren(Db2TruncStringTrucateStringOption node, TContext ctx) => owner.AfterChildrenTruncStringTrucateStringOption(node, ctx);
        protected override void EnterNode(Db2TruncStringTrucateStringOption node, TContext ctx) => owner.EnterNodeTruncStringTrucateStringOption(node, ctx);
        protected override void ExitNode(Db2TruncStringTrucateStringOption node, TContext ctx) => owner.ExitNodeTruncStringTrucateStringOption(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2TypedTableOption nodes with the same shape as its siblings: an owner field, a
    /// constructor taking the owner and a VisitorRequest, and five forwarding overrides.
    /// </summary>
    private class TypedTableOptionDelegate : AstDelegate<Db2TypedTableOption, TContext>
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so the delegate stays tied to the
        /// provider that built it for its whole life. A null owner is not rejected here and would
        /// surface as a NullReferenceException on the first hook call.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request straight to the AstDelegate base constructor and then stores owner; the
        /// delegate itself does nothing else with the request.
        /// </summary>
        public TypedTableOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Each override is expression-bodied, with no try/catch and no null check on node. An
        /// exception thrown by the owner's method therefore propagates out of the hook unchanged,
        /// and a null node reaches the owner as null.
        /// </summary>
        protected override void Visit(Db2TypedTableOption node, TContext ctx) => owner.VisitTypedTableOption(node, ctx);
        protected override void BeforeChildren(Db2TypedTableOption node, TContext ctx) => owner.BeforeChildrenTypedTableOption(node, ctx);
        protected override void AfterChildren(Db2TypedTableOption node, TContext ctx) => owner.AfterChildrenTypedTableOption(node, ctx);
        protected override void EnterNode(Db2TypedTableOption node, TContext ctx) => owner.EnterNodeTypedTableOption(node, ctx);
        protected override void ExitNode(Db2TypedTableOption node, TContext ctx) => owner.ExitNodeTypedTableOption(node, ctx);
    }
    /// <summary>
    /// Routes Db2WaitForOutcome nodes. The five overrides map one to one onto VisitWaitForOutcome,
    /// BeforeChildrenWaitForOutcome, AfterChildrenWaitForOutcome, EnterNodeWaitForOutcome and
    /// ExitNodeWaitForOutcome, so renaming any of those owner methods means editing the matching
    /// line here.
    /// </summary>
    private class WaitForOutcomeDelegate : AstDelegate<Db2WaitForOutcome, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WaitForOutcomeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2WaitForOutcome node, TContext ctx) => owner.VisitWaitForOutcome(node, ctx);
        protected override void BeforeChildren(Db2WaitForOutcome node, TContext ctx) => owner.BeforeChildrenWaitForOutcome(node, ctx);
        protected override void AfterChildren(Db2WaitForOutcome node, TContext ctx) => owner.AfterChildrenWaitForOutcome(node, ctx);
        protected override void EnterNode(Db2WaitForOutcome node, TContext ctx) => owner.EnterNodeWaitForOutcome(node, ctx);
        protected override void ExitNode(Db2WaitForOutcome node, TContext ctx) => owner.ExitNodeWaitForOutcome(node, ctx);
    }
    /// <summary>
    /// Handles Db2WaitTimeSec nodes. The generic argument fixes the node parameter type of every
    /// override, so each owner method called below must accept a Db2WaitTimeSec, or a type it
    /// converts to, together with TContext.
    /// </summary>
    private class WaitTimeSecDelegate : AstDelegate<Db2WaitTimeSec, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WaitTimeSecDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2WaitTimeSec node, TContext ctx) => owner.VisitWaitTimeSec(node, ctx);
        protected override void BeforeChildren(Db2WaitTimeSec node, TContext ctx) => owner.BeforeChildrenWaitTimeSec(node, ctx);
        protected override void AfterChildren(Db2WaitTimeSec node, TContext ctx) => owner.AfterChildrenWaitTimeSec(node, ctx);
        protected override void EnterNode(Db2WaitTimeSec node, TContext ctx) => owner.EnterNodeWaitTimeSec(node, ctx);
        protected override void ExitNode(Db2WaitTimeSec node, TContext ctx) => owner.ExitNodeWaitTimeSec(node, ctx);
    }
    /// <summary>
    /// Forwards Db2WithEmptyTable callbacks. Each delegate spells out its forwards by hand, so any
    /// change to the hook set means changing this class and each sibling in the same way.
    /// </summary>
    private class WithEmptyTableDelegate : AstDelegate<Db2WithEmptyTable, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WithEmptyTableDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2WithEmptyTable node, TContext ctx) => owner.VisitWithEmptyTable(node, ctx);
        protected override void BeforeChildren(Db2WithEmptyTable node, TContext ctx) => owner.BeforeChildrenWithEmptyTable(node, ctx);
        protected override void AfterChildren(Db2WithEmptyTable node, TContext ctx) => owner.AfterChildrenWithEmptyTable(node, ctx);
        protected override void EnterNode(Db2WithEmptyTable node, TContext ctx) => owner.EnterNodeWithEmptyTable(node, ctx);
        protected override void ExitNode(Db2WithEmptyTable node, TContext ctx) => owner.ExitNodeWithEmptyTable(node, ctx);
    }
    /// <summary>
    /// Forwards Db2WithIsolationLevel callbacks and passes ctx without wrapping it. If TContext is
    /// a value type, each call receives its own copy, so changes made in one owner hook are not
    /// seen by the next; state that must carry across hooks then has to live in the provider.
    /// </summary>
    private class WithIsolationLevelDelegate : AstDelegate<Db2WithIsolationLevel, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WithIsolationLevelDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2WithIsolationLevel node, TContext ctx) => owner.VisitWithIsolationLevel(node, ctx);
        protected override void BeforeChildren(Db2WithIsolationLevel node, TContext ctx) => owner.BeforeChildrenWithIsolationLevel(node, ctx);
        protected override void AfterChildren(Db2WithIsolationLevel node, TContext ctx) => owner.AfterChildrenWithIsolationLevel(node, ctx);
        protected override void EnterNode(Db2WithIsolationLevel node, TContext ctx) => owner.EnterNodeWithIsolationLevel(node, ctx);
        protected override void ExitNode(Db2WithIsolationLevel node, TContext ctx) => owner.ExitNodeWithIsolationLevel(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2WithReturn nodes. Apart from the owner reference it keeps no mutable state,
    /// so whether concurrent traversals can share it depends only on the owner's methods and the
    /// context objects passed in.
    /// </summary>
    private class WithReturnDelegate : AstDelegate<Db2WithReturn, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WithReturnDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2WithReturn node, TContext ctx) => owner.VisitWithReturn(node, ctx);
        protected override void BeforeChildren(Db2WithReturn node, TContext ctx) => owner.BeforeChildrenWithReturn(node, ctx);
        protected override void AfterChildren(Db2WithReturn node, TContext ctx) => owner.AfterChildrenWithReturn(node, ctx);
        protected override void EnterNode(Db2WithReturn node, TContext ctx) => owner.EnterNodeWithReturn(node, ctx);
        protected override void ExitNode(Db2WithReturn node, TContext ctx) => owner.ExitNodeWithReturn(node, ctx);
    }
    /// <summary>
    /// Routes Db2XmlPassingClauseExpr nodes to the owner methods ending in XmlPassingClauseExpr.
    /// The owner method names drop the Db2 prefix that the node type carries.
    /// </summary>
    private class XmlPassingClauseExprDelegate : AstDelegate<Db2XmlPassingClauseExpr, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public XmlPassingClauseExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2XmlPassingClauseExpr node, TContext ctx) => owner.VisitXmlPassingClauseExpr(node, ctx);
        protected override void BeforeChildren(Db2XmlPassingClauseExpr node, TContext ctx) => owner.BeforeChildrenXmlPassingClauseExpr(node, ctx);
        protected override void AfterChildren(Db2XmlPassingClauseExpr node, TContext ctx) => owner.AfterChildrenXmlPassingClauseExpr(node, ctx);
        protected override void EnterNode(Db2XmlPassingClauseExpr node, TContext ctx) => owner.EnterNodeXmlPassingClauseExpr(node, ctx);
        protected override void ExitNode(Db2XmlPassingClauseExpr node, TContext ctx) => owner.ExitNodeXmlPassingClauseExpr(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2XmlRegularColumnDefinition. The hooks are protected overrides, so they run
    /// only when invoked through the AstDelegate machinery or a derived class, never directly by
    /// outside callers.
    /// </summary>
    private class XmlRegularColumnDefinitionDelegate : AstDelegate<Db2XmlRegularColumnDefinition, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public XmlRegularColumnDefinitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2XmlRegularColumnDefinition node, TContext ctx) => owner.VisitXmlRegularColumnDefinition(node, ctx);
        protected override void BeforeChildren(Db2XmlRegularColumnDefinition node, TContext ctx) => owner.BeforeChildrenXmlRegularColumnDefinition(node, ctx);
        protected override void AfterChildren(Db2XmlRegularColumnDefinition node, TContext ctx) => owner.AfterChildrenXmlRegularColumnDefinition(node, ctx);
        protected override void EnterNode(Db2XmlRegularColumnDefinition node, TContext ctx) => owner.EnterNodeXmlRegularColumnDefinition(node, ctx);
        protected override void ExitNode(Db2XmlRegularColumnDefinition node, TContext ctx) => owner.ExitNodeXmlRegularColumnDefinition(node, ctx);
    }
    /// <summary>
    /// Forwards Db2AccordingToClause callbacks. The stored owner reference keeps the provider
    /// reachable for as long as this delegate is referenced.
    /// </summary>
    private class AccordingToClauseDelegate : AstDelegate<Db2AccordingToClause, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public AccordingToClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2AccordingToClause node, TContext ctx) => owner.VisitAccordingToClause(node, ctx);
        protected override void BeforeChildren(Db2AccordingToClause node, TContext ctx) => owner.BeforeChildrenAccordingToClause(node, ctx);
        protected override void AfterChildren(Db2AccordingToClause node, TContext ctx) => owner.AfterChildrenAccordingToClause(node, ctx);
        protected override void EnterNode(Db2AccordingToClause node, TContext ctx) => owner.EnterNodeAccordingToClause(node, ctx);
        protected override void ExitNode(Db2AccordingToClause node, TContext ctx) => owner.ExitNodeAccordingToClause(node, ctx);
    }
    /// <summary>
    /// Routes Db2ArrayFullSelect nodes. As an example of the naming rule, a Visit call here becomes
    /// owner.VisitArrayFullSelect(node, ctx), and ExitNode becomes
    /// owner.ExitNodeArrayFullSelect(node, ctx).
    /// </summary>
    private class ArrayFullSelectDelegate : AstDelegate<Db2ArrayFullSelect, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public ArrayFullSelectDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2ArrayFullSelect node, TContext ctx) => owner.VisitArrayFullSelect(node, ctx);
        protected override void BeforeChildren(Db2ArrayFullSelect node, TContext ctx) => owner.BeforeChildrenArrayFullSelect(node, ctx);
        protected override void AfterChildren(Db2ArrayFullSelect node, TContext ctx) => owner.AfterChildrenArrayFullSelect(node, ctx);
        protected override void EnterNode(Db2ArrayFullSelect node, TContext ctx) => owner.EnterNodeArrayFullSelect(node, ctx);
        protected override void ExitNode(Db2ArrayFullSelect node, TContext ctx) => owner.ExitNodeArrayFullSelect(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2AttributeAccess nodes. It does not inspect the node, so every
    /// attribute-access node gets the same five calls whatever its content.
    /// </summary>
    private class AttributeAccessDelegate : AstDelegate<Db2AttributeAccess, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public AttributeAccessDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2AttributeAccess node, TContext ctx) => owner.VisitAttributeAccess(node, ctx);
        protected override void BeforeChildren(Db2AttributeAccess node, TContext ctx) => owner.BeforeChildrenAttributeAccess(node, ctx);
        protected override void AfterChildren(Db2AttributeAccess node, TContext ctx) => owner.AfterChildrenAttributeAccess(node, ctx);
        protected override void EnterNode(Db2AttributeAccess node, TContext ctx) => owner.EnterNodeAttributeAccess(node, ctx);
        protected override void ExitNode(Db2AttributeAccess node, TContext ctx) => owner.ExitNodeAttributeAccess(node, ctx);
    }
    /// <summary>
    /// Forwards Db2BooleanPredicate callbacks with no filtering. Deciding to skip or alter handling
    /// for particular predicates has to happen inside the owner's BooleanPredicate methods.
    /// </summary>
    private class BooleanPredicateDelegate : AstDelegate<Db2BooleanPredicate, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public BooleanPredicateDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2BooleanPredicate node, TContext ctx) => owner.VisitBooleanPredicate(node, ctx);
        protected override void BeforeChildren(Db2BooleanPredicate node, TContext ctx) => owner.BeforeChildrenBooleanPredicate(node, ctx);
        protected override void AfterChildren(Db2BooleanPredicate node, TContext ctx) => owner.AfterChildrenBooleanPredicate(node, ctx);
        protected override void EnterNode(Db2BooleanPredicate node, TContext ctx) => owner.EnterNodeBooleanPredicate(node, ctx);
        protected override void ExitNode(Db2BooleanPredicate node, TContext ctx) => owner.ExitNodeBooleanPredicate(node, ctx);
    }
    /// <summary>
    /// Routes Db2ConcatExpr nodes. For instance, AfterChildren on a concat node calls
    /// owner.AfterChildrenConcatExpr with the same node and context the base passed in.
    /// </summary>
    private class ConcatExprDelegate : AstDelegate<Db2ConcatExpr, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public ConcatExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2ConcatExpr node, TContext ctx) => owner.VisitConcatExpr(node, ctx);
        protected override void BeforeChildren(Db2ConcatExpr node, TContext ctx) => owner.BeforeChildrenConcatExpr(node, ctx);
        protected override void AfterChildren(Db2ConcatExpr node, TContext ctx) => owner.AfterChildrenConcatExpr(node, ctx);
        protected override void EnterNode(Db2ConcatExpr node, TContext ctx) => owner.EnterNodeConcatExpr(node, ctx);
        protected override void ExitNode(Db2ConcatExpr node, TContext ctx) => owner.ExitNodeConcatExpr(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2CurrentServerExpr. The delegate neither caches nor reads values from the
    /// node, so the owner sees the live node object on every hook.
    /// </summary>
    private class CurrentServerExprDelegate : AstDelegate<Db2CurrentServerExpr, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public CurrentServerExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2CurrentServerExpr node, TContext ctx) => owner.VisitCurrentServerExpr(node, ctx);
        protected override void BeforeChildren(Db2CurrentServerExpr node, TContext ctx) => owner.BeforeChildrenCurrentServerExpr(node, ctx);
        protected override void AfterChildren(Db2CurrentServerExpr node, TContext ctx) => owner.AfterChildrenCurrentServerExpr(node, ctx);
        protected override void EnterNode(Db2CurrentServerExpr node, TContext ctx) => owner.EnterNodeCurrentServerExpr(node, ctx);
        protected override void ExitNode(Db2CurrentServerExpr node, TContext ctx) => owner.ExitNodeCurrentServerExpr(node, ctx);
    }
    /// <summary>
    /// Forwards Db2CursorPredicate callbacks. No hook returns a value or a flag, so the delegate
    /// cannot stop traversal itself; any such control belongs to the owner or the base class.
    /// </summary>
    private class CursorPredicateDelegate : AstDelegate<Db2CursorPredicate, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public CursorPredicateDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2CursorPredicate node, TContext ctx) => owner.VisitCursorPredicate(node, ctx);
        protected override void BeforeChildren(Db2CursorPredicate node, TContext ctx) => owner.BeforeChildrenCursorPredicate(node, ctx);
        protected override void AfterChildren(Db2CursorPredicate node, TContext ctx) => owner.AfterChildrenCursorPredicate(node, ctx);
        protected override void EnterNode(Db2CursorPredicate node, TContext ctx) => owner.EnterNodeCursorPredicate(node, ctx);
        protected override void ExitNode(Db2CursorPredicate node, TContext ctx) => owner.ExitNodeCursorPredicate(node, ctx);
    }
    /// <summary>
    /// Routes Db2FormatJsonBson nodes to the owner methods ending in FormatJsonBson, passing the
    /// context through untouched.
    /// </summary>
    private class FormatJsonBsonDelegate : AstDelegate<Db2FormatJsonBson, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public FormatJsonBsonDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2FormatJsonBson node, TContext ctx) => owner.VisitFormatJsonBson(node, ctx);
        protected override void BeforeChildren(Db2FormatJsonBson node, TContext ctx) => owner.BeforeChildrenFormatJsonBson(node, ctx);
        protected override void AfterChildren(Db2FormatJsonBson node, TContext ctx) => owner.AfterChildrenFormatJsonBson(node, ctx);
        protected override void EnterNode(Db2FormatJsonBson node, TContext ctx) => owner.EnterNodeFormatJsonBson(node, ctx);
        protected override void ExitNode(Db2FormatJsonBson node, TContext ctx) => owner.ExitNodeFormatJsonBson(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2FunctionCastExpr nodes. The constructor signature matches its siblings, so
    /// code that builds delegates can treat every node type the same way: pass the provider and a
    /// VisitorRequest.
    /// </summary>
    private class FunctionCastExprDelegate : AstDelegate<Db2FunctionCastExpr, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public FunctionCastExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2FunctionCastExpr node, TContext ctx) => owner.VisitFunctionCastExpr(node, ctx);
        protected override void BeforeChildren(Db2FunctionCastExpr node, TContext ctx) => owner.BeforeChildrenFunctionCastExpr(node, ctx);
        protected override void AfterChildren(Db2FunctionCastExpr node, TContext ctx) => owner.AfterChildrenFunctionCastExpr(node, ctx);
        protected override void EnterNode(Db2FunctionCastExpr node, TContext ctx) => owner.EnterNodeFunctionCastExpr(node, ctx);
        protected override void ExitNode(Db2FunctionCastExpr node, TContext ctx) => owner.ExitNodeFunctionCastExpr(node, ctx);
    }
    /// <summary>
    /// Forwards Db2HostParameterName callbacks. The node is passed by reference, so any changes the
    /// owner makes to it are visible to later hooks on the same node.
    /// </summary>
    private class HostParameterNameDelegate : AstDelegate<Db2HostParameterName, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public HostParameterNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2HostParameterName node, TContext ctx) => owner.VisitHostParameterName(node, ctx);
        protected override void BeforeChildren(Db2HostParameterName node, TContext ctx) => owner.BeforeChildrenHostParameterName(node, ctx);
        protected override void AfterChildren(Db2HostParameterName node, TContext ctx) => owner.AfterChildrenHostParameterName(node, ctx);
        protected override void EnterNode(Db2HostParameterName node, TContext ctx) => owner.EnterNodeHostParameterName(node, ctx);
        protected override void ExitNode(Db2HostParameterName node, TContext ctx) => owner.ExitNodeHostParameterName(node, ctx);
    }
    /// <summary>
    /// Routes Db2IndicatorParameter nodes. As with every delegate here, the owner is the provider
    /// instance given at construction, not a lookup made per call.
    /// </summary>
    private class IndicatorParameterDelegate : AstDelegate<Db2IndicatorParameter, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public IndicatorParameterDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2IndicatorParameter node, TContext ctx) => owner.VisitIndicatorParameter(node, ctx);
        protected override void BeforeChildren(Db2IndicatorParameter node, TContext ctx) => owner.BeforeChildrenIndicatorParameter(node, ctx);
        protected override void AfterChildren(Db2IndicatorParameter node, TContext ctx) => owner.AfterChildrenIndicatorParameter(node, ctx);
        protected override void EnterNode(Db2IndicatorParameter node, TContext ctx) => owner.EnterNodeIndicatorParameter(node, ctx);
        protected override void ExitNode(Db2IndicatorParameter node, TContext ctx) => owner.ExitNodeIndicatorParameter(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2IsValidatedPredicate nodes, forwarding all five hooks to the owner methods
    /// ending in IsValidatedPredicate.
    /// </summary>
    private class IsValidatedPredicateDelegate : AstDelegate<Db2IsValidatedPredicate, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public IsValidatedPredicateDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2IsValidatedPredicate node, TContext ctx) => owner.VisitIsValidatedPredicate(node, ctx);
        protected override void BeforeChildren(Db2IsValidatedPredicate node, TContext ctx) => owner.BeforeChildrenIsValidatedPredicate(node, ctx);
        protected override void AfterChildren(Db2IsValidatedPredicate node, TContext ctx) => owner.AfterChildrenIsValidatedPredicate(node, ctx);
        protected override void EnterNode(Db2IsValidatedPredicate node, TContext ctx) => owner.EnterNodeIsValidatedPredicate(node, ctx);
        protected override void ExitNode(Db2IsValidatedPredicate node, TContext ctx) => owner.ExitNodeIsValidatedPredicate(node, ctx);
    }
    /// <summary>
    /// Forwards Db2JsonExistsFunction callbacks. Because the class is private, only code inside the
    /// provider can create it, and it can only be created with an owner and a request.
    /// </summary>
    private class JsonExistsFunctionDelegate : AstDelegate<Db2JsonExistsFunction, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public JsonExistsFunctionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2JsonExistsFunction node, TContext ctx) => owner.VisitJsonExistsFunction(node, ctx);
        protected override void BeforeChildren(Db2JsonExistsFunction node, TContext ctx) => owner.BeforeChildrenJsonExistsFunction(node, ctx);
        protected override void AfterChildren(Db2JsonExistsFunction node, TContext ctx) => owner.AfterChildrenJsonExistsFunction(node, ctx);
        protected override void EnterNode(Db2JsonExistsFunction node, TContext ctx) => owner.EnterNodeJsonExistsFunction(node, ctx);
        protected override void ExitNode(Db2JsonExistsFunction node, TContext ctx) => owner.ExitNodeJsonExistsFunction(node, ctx);
    }
    /// <summary>
    /// Routes Db2OfDynamicType nodes. The forwards are fixed at compile time, so which owner method
    /// runs depends only on the hook, not on the node's data.
    /// </summary>
    private class OfDynamicTypeDelegate : AstDelegate<Db2OfDynamicType, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public OfDynamicTypeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2OfDynamicType node, TContext ctx) => owner.VisitOfDynamicType(node, ctx);
        protected override void BeforeChildren(Db2OfDynamicType node, TContext ctx) => owner.BeforeChildrenOfDynamicType(node, ctx);
        protected override void AfterChildren(Db2OfDynamicType node, TContext ctx) => owner.AfterChildrenOfDynamicType(node, ctx);
        protected override void EnterNode(Db2OfDynamicType node, TContext ctx) => owner.EnterNodeOfDynamicType(node, ctx);
        protected override void ExitNode(Db2OfDynamicType node, TContext ctx) => owner.ExitNodeOfDynamicType(node, ctx);
    }
    /// <summary>
    /// Adapter for Db2OnErrorClause nodes, forwarding each hook to the owner method ending in
    /// OnErrorClause.
    /// </summary>
    private class OnErrorClauseDelegate : AstDelegate<Db2OnErrorClause, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public OnErrorClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2OnErrorClause node, TContext ctx) => owner.VisitOnErrorClause(node, ctx);
        protected override void BeforeChildren(Db2OnErrorClause node, TContext ctx) => owner.BeforeChildrenOnErrorClause(node, ctx);
        protected override void AfterChildren(Db2OnErrorClause node, TContext ctx) => owner.AfterChildrenOnErrorClause(node, ctx);
        protected override void EnterNode(Db2OnErrorClause node, TContext ctx) => owner.EnterNodeOnErrorClause(node, ctx);
        protected override void ExitNode(Db2OnErrorClause node, TContext ctx) => owner.ExitNodeOnErrorClause(node, ctx);
    }
    /// <summary>
    /// Forwards Db2PreviousValueExpr callbacks. The owner's handling applies to every
    /// previous-value expression node passed to this delegate.
    /// </summary>
    private class PreviousValueExprDelegate : AstDelegate<Db2PreviousValueExpr, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public PreviousValueExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(Db2PreviousValueExpr node, TContext ctx) => owner.VisitPreviousValueExpr(node, ctx);
        protected override void BeforeChildren(Db2PreviousValueExpr node, TContext ctx) => owner.BeforeChildrenPreviousValueExpr(node, ctx);
        protected override void AfterChildren(Db2PreviousValueExpr node, TContext ctx) => owner.AfterChildrenPreviousValueExpr(node, ctx);
        protected override void EnterNode(Db2PreviousValueExpr node, TContext ctx) => owner.EnterNodePreviousValueExpr(node, ctx);
        protected override void ExitNode(Db2PreviousValueExpr node, TContext ctx) => owner.ExitNodePreviousValueExpr(node, ctx);
    }
    private partial class RowChangeExpressionDelegate : AstDelegate<Db2RowChangeExpression, TContext>
    {
        /// <summary>
        /// Readonly, so only a constructor of this partial class can assign it; until a constructor
        /// does so, it stays null.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;
    }
}
#endregion
