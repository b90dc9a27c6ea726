/*
 * Binds each Oracle-specific AST node type listed here to typed hook methods on the enclosing
 * provider. Each private nested delegate subclasses AstDelegate for a single node type. It
 * receives the owning provider and a VisitorRequest when built, hands the request to its base, and
 * keeps the provider in a read-only field. Each callback it overrides (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode) passes the node and the TContext value straight to the
 * provider method named after that callback and node type. As a result, all per-node behavior and
 * any state shared between callbacks lives in the provider or in the context; these classes hold
 * nothing beyond the owner reference.
 */
namespace Miberia.Ora.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// Oracle-specific delegate provider. Extends SqlDelegateProvider to add
/// delegates for OraXXX nodes.
/// </summary>
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    // -----------------------------------------------------------------------
    // OraWindowNameOrPartition
    // -----------------------------------------------------------------------

    private class WindowNameOrPartitionDelegate : Zenletia.Common.Tools.AstDelegate<OraWindowNameOrPartition, TContext>
    {
        /// <summary>
        /// Reference back to the provider this delegate forwards to. Because it is readonly, it is
        /// fixed for the delegate's lifetime, and every callback below reaches the same provider
        /// instance and whatever hook overrides that instance carries.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is handed to the AstDelegate base constructor, which runs before this body
        /// assigns owner. The forwarding overrides therefore depend on no callback reaching them
        /// while the base constructor is still running, because owner is still null at that point.
        /// </summary>
        public WindowNameOrPartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwarding keeps the static type OraWindowNameOrPartition, so the provider hook receives
        /// the concrete node without a cast. The delegate adds no logic of its own, so behavior for
        /// this node changes by overriding the provider method, not by editing this line.
        /// </summary>
        protected override void Visit(OraWindowNameOrPartition node, TContext ctx) { owner.VisitWindowNameOrPartition(node, ctx); }
        /// <summary>
        /// This override does not decide when the callback fires; that timing comes from the
        /// AstDelegate base, and the override only relays the node and context to the provider hook
        /// with the matching prefix.
        /// </summary>
        protected override void BeforeChildren(OraWindowNameOrPartition node, TContext ctx) { owner.BeforeChildrenWindowNameOrPartition(node, ctx); }
        protected override void AfterChildren(OraWindowNameOrPartition node, TContext ctx) { owner.AfterChildrenWindowNameOrPartition(node, ctx); }
        protected override void EnterNode(OraWindowNameOrPartition node, TContext ctx) { owner.EnterNodeWindowNameOrPartition(node, ctx); }
        protected override void ExitNode(OraWindowNameOrPartition node, TContext ctx) { owner.ExitNodeWindowNameOrPartition(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraArrayInteger
    // -----------------------------------------------------------------------

    private class ArrayIntegerDelegate : Zenletia.Common.Tools.AstDelegate<OraArrayInteger, TContext>
    {
        /// <summary>
        /// A nested class can use private and protected members of its enclosing type. The provider
        /// hooks called through this field therefore need not be public for the forwarding to
        /// compile.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Being nested in the generic provider, this class reuses the provider's TContext. A
        /// delegate created inside OraDelegateProvider&lt;X&gt; accepts only context values of type
        /// X, and no separate type argument has to be kept in step.
        /// </summary>
        public ArrayIntegerDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// If TContext is a value type, each hook receives its own copy of ctx. Changes one
        /// provider hook makes to its parameter are then not seen by the next, so state shared
        /// across callbacks needs a reference type or fields on the provider.
        /// </summary>
        protected override void Visit(OraArrayInteger node, TContext ctx) { owner.VisitArrayInteger(node, ctx); }
        protected override void BeforeChildren(OraArrayInteger node, TContext ctx) { owner.BeforeChildrenArrayInteger(node, ctx); }
        protected override void AfterChildren(OraArrayInteger node, TContext ctx) { owner.AfterChildrenArrayInteger(node, ctx); }
        protected override void EnterNode(OraArrayInteger node, TContext ctx) { owner.EnterNodeArrayInteger(node, ctx); }
        /// <summary>
        /// Hook names are bound at compile time by exact name and argument type. Renaming
        /// ExitNodeArrayInteger on the provider makes this line fail to compile rather than letting
        /// the callback silently go nowhere.
        /// </summary>
        protected override void ExitNode(OraArrayInteger node, TContext ctx) { owner.ExitNodeArrayInteger(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraArrayIntegerSequence
    // -----------------------------------------------------------------------

    private class ArrayIntegerSequenceDelegate : Zenletia.Common.Tools.AstDelegate<OraArrayIntegerSequence, TContext>
    {
        /// <summary>
        /// The only constructor assigns this field from its argument, so it is null only if a null
        /// provider was passed in. Nothing here checks for that, and a null owner would surface as
        /// a NullReferenceException at the first forwarded callback.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;
        public ArrayIntegerSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Example: when the base raises Visit for an OraArrayIntegerSequence node n with context
        /// c, the only effect here is the call owner.VisitArrayIntegerSequence(n, c). No value is
        /// returned or inspected, so any result must be recorded in c or in the provider.
        /// </summary>
        protected override void Visit(OraArrayIntegerSequence node, TContext ctx) { owner.VisitArrayIntegerSequence(node, ctx); }
        protected override void BeforeChildren(OraArrayIntegerSequence node, TContext ctx) { owner.BeforeChildrenArrayIntegerSequence(node, ctx); }
        protected override void AfterChildren(OraArrayIntegerSequence node, TContext ctx) { owner.AfterChildrenArrayIntegerSequence(node, ctx); }
        protected override void EnterNode(OraArrayIntegerSequence node, TContext ctx) { owner.EnterNodeArrayIntegerSequence(node, ctx); }
        /// <summary>
        /// The exit hook receives the same node reference and context value it was given, unchanged
        /// by this delegate. Whatever the earlier hooks stored in ctx is what the provider's
        /// ExitNodeArrayIntegerSequence sees.
        /// </summary>
        protected override void ExitNode(OraArrayIntegerSequence node, TContext ctx) { owner.ExitNodeArrayIntegerSequence(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraArrayStep
    // -----------------------------------------------------------------------

    private class ArrayStepDelegate : Zenletia.Common.Tools.AstDelegate<OraArrayStep, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// As a private nested class, this delegate can be instantiated only from code inside
        /// OraDelegateProvider. Creating handlers for OraArrayStep nodes therefore stays under the
        /// provider's control, together with the choice of which provider becomes owner.
        /// </summary>
        public ArrayStepDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// One call per callback: OraArrayStep nodes reach VisitArrayStep and nothing else here, so
        /// a provider that leaves that hook empty makes this callback a no-op.
        /// </summary>
        protected override void Visit(OraArrayStep node, TContext ctx) { owner.VisitArrayStep(node, ctx); }
        protected override void BeforeChildren(OraArrayStep node, TContext ctx) { owner.BeforeChildrenArrayStep(node, ctx); }
        protected override void AfterChildren(OraArrayStep node, TContext ctx) { owner.AfterChildrenArrayStep(node, ctx); }
        protected override void EnterNode(OraArrayStep node, TContext ctx) { owner.EnterNodeArrayStep(node, ctx); }
        protected override void ExitNode(OraArrayStep node, TContext ctx) { owner.ExitNodeArrayStep(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraArrayStepPointer
    // -----------------------------------------------------------------------

    private class ArrayStepPointerDelegate : Zenletia.Common.Tools.AstDelegate<OraArrayStepPointer, TContext>
    {
        /// <summary>
        /// Same owner pattern as the other delegates. One provider instance can back many delegate
        /// instances, and these delegates share whatever fields that provider keeps.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;
        public ArrayStepPointerDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The node is passed as its declared OraArrayStepPointer type. The provider's
        /// VisitArrayStepPointer overload is therefore chosen by that static type, not by any base
        /// node type it may also match.
        /// </summary>
        protected override void Visit(OraArrayStepPointer node, TContext ctx) { owner.VisitArrayStepPointer(node, ctx); }
        protected override void BeforeChildren(OraArrayStepPointer node, TContext ctx) { owner.BeforeChildrenArrayStepPointer(node, ctx); }
        protected override void AfterChildren(OraArrayStepPointer node, TContext ctx) { owner.AfterChildrenArrayStepPointer(node, ctx); }
        /// <summary>
        /// EnterNode and ExitNode forward to separate hooks, so a provider can act on entry and
        /// exit independently. Pairing work between them, such as pushing and popping in ctx, has
        /// to be kept balanced by the provider's own code.
        /// </summary>
        protected override void EnterNode(OraArrayStepPointer node, TContext ctx) { owner.EnterNodeArrayStepPointer(node, ctx); }
        protected override void ExitNode(OraArrayStepPointer node, TContext ctx) { owner.ExitNodeArrayStepPointer(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraFalseBehavior
    // -----------------------------------------------------------------------

    private class FalseBehaviorDelegate : Zenletia.Common.Tools.AstDelegate<OraFalseBehavior, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Construction only stores references: the request goes to the base and the provider goes
        /// to owner. No hook runs and no node is touched until the base class raises a callback.
        /// </summary>
        public FalseBehaviorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// OraFalseBehavior nodes are relayed to VisitFalseBehavior with their context; the
        /// delegate applies no filtering, so every Visit callback for such a node reaches the
        /// provider.
        /// </summary>
        protected override void Visit(OraFalseBehavior node, TContext ctx) { owner.VisitFalseBehavior(node, ctx); }
        protected override void BeforeChildren(OraFalseBehavior node, TContext ctx) { owner.BeforeChildrenFalseBehavior(node, ctx); }
        protected override void AfterChildren(OraFalseBehavior node, TContext ctx) { owner.AfterChildrenFalseBehavior(node, ctx); }
        protected override void EnterNode(OraFalseBehavior node, TContext ctx) { owner.EnterNodeFalseBehavior(node, ctx); }
        protected override void ExitNode(OraFalseBehavior node, TContext ctx) { owner.ExitNodeFalseBehavior(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonExistsColumn
    // -----------------------------------------------------------------------

    private class JsonExistsColumnDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonExistsColumn, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The constructor has the same two-argument shape as every sibling delegate. Code that
        /// creates delegates for several node types can follow one pattern, passing the provider
        /// first and the VisitorRequest second.
        /// </summary>
        public JsonExistsColumnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The typed node is forwarded unchanged, so the provider's VisitJsonExistsColumn sees the
        /// exact OraJsonExistsColumn instance the traversal is on, and changes it makes to that
        /// object are made to that same instance.
        /// </summary>
        protected override void Visit(OraJsonExistsColumn node, TContext ctx) { owner.VisitJsonExistsColumn(node, ctx); }
        protected override void BeforeChildren(OraJsonExistsColumn node, TContext ctx) { owner.BeforeChildrenJsonExistsColumn(node, ctx); }
        /// <summary>
        /// AfterChildren relays to AfterChildrenJsonExistsColumn with the same ctx argument the
        /// earlier callbacks for this node received from the base, as long as the base passes the
        /// same value each time.
        /// </summary>
        protected override void AfterChildren(OraJsonExistsColumn node, TContext ctx) { owner.AfterChildrenJsonExistsColumn(node, ctx); }
        protected override void EnterNode(OraJsonExistsColumn node, TContext ctx) { owner.EnterNodeJsonExistsColumn(node, ctx); }
        protected override void ExitNode(OraJsonExistsColumn node, TContext ctx) { owner.ExitNodeJsonExistsColumn(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonObjectArray
    // -----------------------------------------------------------------------

    private class JsonObjectArrayDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonObjectArray, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The base class receives the request while the delegate keeps only the provider. Anything
        /// the request configures is handled by AstDelegate, not by this forwarding code.
        /// </summary>
        public JsonObjectArrayDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraJsonObjectArray node, TContext ctx) { owner.VisitJsonObjectArray(node, ctx); }
        protected override void BeforeChildren(OraJsonObjectArray node, TContext ctx) { owner.BeforeChildrenJsonObjectArray(node, ctx); }
        /// <summary>
        /// The delegate does not depend on whether the provider hook is overridden: it always calls
        /// AfterChildrenJsonObjectArray, and whatever implementation the provider instance carries
        /// is the one that runs.
        /// </summary>
        protected override void AfterChildren(OraJsonObjectArray node, TContext ctx) { owner.AfterChildrenJsonObjectArray(node, ctx); }
        protected override void EnterNode(OraJsonObjectArray node, TContext ctx) { owner.EnterNodeJsonObjectArray(node, ctx); }
        protected override void ExitNode(OraJsonObjectArray node, TContext ctx) { owner.ExitNodeJsonObjectArray(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonObjectKeySequence
    // -----------------------------------------------------------------------

    private class JsonObjectKeySequenceDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonObjectKeySequence, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// A separate delegate class per node type lets each override take the concrete node type.
        /// The provider hooks can then be strongly typed, with no runtime type checks in the
        /// forwarding.
        /// </summary>
        public JsonObjectKeySequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraJsonObjectKeySequence node, TContext ctx) { owner.VisitJsonObjectKeySequence(node, ctx); }
        protected override void BeforeChildren(OraJsonObjectKeySequence node, TContext ctx) { owner.BeforeChildrenJsonObjectKeySequence(node, ctx); }
        /// <summary>
        /// Only the provider hook sees the node here. If AfterChildrenJsonObjectKeySequence throws,
        /// the exception passes straight through this override to the base class caller.
        /// </summary>
        protected override void AfterChildren(OraJsonObjectKeySequence node, TContext ctx) { owner.AfterChildrenJsonObjectKeySequence(node, ctx); }
        protected override void EnterNode(OraJsonObjectKeySequence node, TContext ctx) { owner.EnterNodeJsonObjectKeySequence(node, ctx); }
        protected override void ExitNode(OraJsonObjectKeySequence node, TContext ctx) { owner.ExitNodeJsonObjectKeySequence(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonQueryColumn
    // -----------------------------------------------------------------------

    private class JsonQueryColumnDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonQueryColumn, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The provider reference and request are the delegate's only inputs. Two delegates built
        /// with different providers for the same request forward the same callbacks to different
        /// hook implementations.
        /// </summary>
        public JsonQueryColumnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// OraJsonQueryColumn keeps its own hook family, from Visit through ExitNode, separate from
        /// the JSON value and exists column hooks. Overriding VisitJsonQueryColumn does not affect
        /// the sibling column node types.
        /// </summary>
        protected override void Visit(OraJsonQueryColumn node, TContext ctx) { owner.VisitJsonQueryColumn(node, ctx); }
        protected override void BeforeChildren(OraJsonQueryColumn node, TContext ctx) { owner.BeforeChildrenJsonQueryColumn(node, ctx); }
        protected override void AfterChildren(OraJsonQueryColumn node, TContext ctx) { owner.AfterChildrenJsonQueryColumn(node, ctx); }
        protected override void EnterNode(OraJsonQueryColumn node, TContext ctx) { owner.EnterNodeJsonQueryColumn(node, ctx); }
        protected override void ExitNode(OraJsonQueryColumn node, TContext ctx) { owner.ExitNodeJsonQueryColumn(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonTableColumnsValue
    // -----------------------------------------------------------------------

    private class JsonTableColumnsValueDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonTableColumnsValue, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Same construction contract as the other delegates: the base gets the request first, then
        /// owner is set in the body.
        /// </summary>
        public JsonTableColumnsValueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraJsonTableColumnsValue node, TContext ctx) { owner.VisitJsonTableColumnsValue(node, ctx); }
        protected override void BeforeChildren(OraJsonTableColumnsValue node, TContext ctx) { owner.BeforeChildrenJsonTableColumnsValue(node, ctx); }
        /// <summary>
        /// Relays the after-children callback for OraJsonTableColumnsValue. The delegate neither
        /// reads nor writes ctx, so any bookkeeping around child processing belongs in the provider
        /// hooks.
        /// </summary>
        protected override void AfterChildren(OraJsonTableColumnsValue node, TContext ctx) { owner.AfterChildrenJsonTableColumnsValue(node, ctx); }
        protected override void EnterNode(OraJsonTableColumnsValue node, TContext ctx) { owner.EnterNodeJsonTableColumnsValue(node, ctx); }
        protected override void ExitNode(OraJsonTableColumnsValue node, TContext ctx) { owner.ExitNodeJsonTableColumnsValue(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonTableNestedColumns
    // -----------------------------------------------------------------------

    private class JsonTableNestedColumnsDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonTableNestedColumns, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Unlike most delegates here, every callback of this one converts the node before
        /// forwarding. The constructor itself is the same as the others.
        /// </summary>
        public JsonTableNestedColumnsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The explicit cast to SqlJsonTableNestedColumns makes the call bind to the provider hook
        /// that takes that ANSI type, not one taking OraJsonTableNestedColumns. A hook written for
        /// SqlJsonTableNestedColumns therefore also handles this Oracle node.
        /// </summary>
        protected override void Visit(OraJsonTableNestedColumns node, TContext ctx) { owner.VisitJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx); }
        /// <summary>
        /// All five forwards in this class cast in the same way. Changing one cast without the
        /// others would send this node's callbacks to hooks written for different node types.
        /// </summary>
        protected override void BeforeChildren(OraJsonTableNestedColumns node, TContext ctx) { owner.BeforeChildrenJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx); }
        protected override void AfterChildren(OraJsonTableNestedColumns node, TContext ctx) { owner.AfterChildrenJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx); }
        protected override void EnterNode(OraJsonTableNestedColumns node, TContext ctx) { owner.EnterNodeJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx); }
        /// <summary>
        /// The exit hook likewise receives the node typed as SqlJsonTableNestedColumns. Provider
        /// code in that hook sees only members of that type unless it converts the node back.
        /// </summary>
        protected override void ExitNode(OraJsonTableNestedColumns node, TContext ctx) { owner.ExitNodeJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraJsonValueColumn
    // -----------------------------------------------------------------------

    private class JsonValueColumnDelegate : Zenletia.Common.Tools.AstDelegate<OraJsonValueColumn, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Plain forwarding delegate. The provider hooks for OraJsonValueColumn take the Oracle
        /// type directly, with no cast to an ANSI type.
        /// </summary>
        public JsonValueColumnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraJsonValueColumn node, TContext ctx) { owner.VisitJsonValueColumn(node, ctx); }
        protected override void BeforeChildren(OraJsonValueColumn node, TContext ctx) { owner.BeforeChildrenJsonValueColumn(node, ctx); }
        protected override void AfterChildren(OraJsonValueColumn node, TContext ctx) { owner.AfterChildrenJsonValueColumn(node, ctx); }
        /// <summary>
        /// EnterNodeJsonValueColumn receives the same node and context objects as the other four
        /// hooks for this node, so the provider can correlate the callbacks by node identity.
        /// </summary>
        protected override void EnterNode(OraJsonValueColumn node, TContext ctx) { owner.EnterNodeJsonValueColumn(node, ctx); }
        protected override void ExitNode(OraJsonValueColumn node, TContext ctx) { owner.ExitNodeJsonValueColumn(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraNestedClause
    // -----------------------------------------------------------------------

    private class NestedClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraNestedClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The owner captured here is the target of all five NestedClause hooks. Replacing it would
        /// require building a new delegate, since the field cannot be reassigned after
        /// construction.
        /// </summary>
        public NestedClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// OraNestedClause is forwarded as itself, so a provider overriding VisitNestedClause sees
        /// the Oracle node type.
        /// </summary>
        protected override void Visit(OraNestedClause node, TContext ctx) { owner.VisitNestedClause(node, ctx); }
        protected override void BeforeChildren(OraNestedClause node, TContext ctx) { owner.BeforeChildrenNestedClause(node, ctx); }
        protected override void AfterChildren(OraNestedClause node, TContext ctx) { owner.AfterChildrenNestedClause(node, ctx); }
        protected override void EnterNode(OraNestedClause node, TContext ctx) { owner.EnterNodeNestedClause(node, ctx); }
        protected override void ExitNode(OraNestedClause node, TContext ctx) { owner.ExitNodeNestedClause(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraNestedIdentifierPath
    // -----------------------------------------------------------------------

    private class NestedIdentifierPathDelegate : Zenletia.Common.Tools.AstDelegate<OraNestedIdentifierPath, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Construction mirrors the other delegates. The request belongs to the base and the
        /// provider is stored for forwarding.
        /// </summary>
        public NestedIdentifierPathDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Each callback for OraNestedIdentifierPath maps to exactly one provider hook. Adding
        /// behavior at another point of the visit means overriding a different one of the five
        /// NestedIdentifierPath hooks.
        /// </summary>
        protected override void Visit(OraNestedIdentifierPath node, TContext ctx) { owner.VisitNestedIdentifierPath(node, ctx); }
        protected override void BeforeChildren(OraNestedIdentifierPath node, TContext ctx) { owner.BeforeChildrenNestedIdentifierPath(node, ctx); }
        protected override void AfterChildren(OraNestedIdentifierPath node, TContext ctx) { owner.AfterChildrenNestedIdentifierPath(node, ctx); }
        protected override void EnterNode(OraNestedIdentifierPath node, TContext ctx) { owner.EnterNodeNestedIdentifierPath(node, ctx); }
        protected override void ExitNode(OraNestedIdentifierPath node, TContext ctx) { owner.ExitNodeNestedIdentifierPath(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraTrueBehavior
    // -----------------------------------------------------------------------

    private class TrueBehaviorDelegate : Zenletia.Common.Tools.AstDelegate<OraTrueBehavior, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Counterpart in shape to the FalseBehavior delegate. It forwards to a distinct set of
        /// TrueBehavior hooks, so each of the two node types can be handled on its own.
        /// </summary>
        public TrueBehaviorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// OraTrueBehavior nodes reach VisitTrueBehavior with their context. Because the call is
        /// direct, an exception from the hook surfaces at the base caller unchanged.
        /// </summary>
        protected override void Visit(OraTrueBehavior node, TContext ctx) { owner.VisitTrueBehavior(node, ctx); }
        protected override void BeforeChildren(OraTrueBehavior node, TContext ctx) { owner.BeforeChildrenTrueBehavior(node, ctx); }
        protected override void AfterChildren(OraTrueBehavior node, TContext ctx) { owner.AfterChildrenTrueBehavior(node, ctx); }
        protected override void EnterNode(OraTrueBehavior node, TContext ctx) { owner.EnterNodeTrueBehavior(node, ctx); }
        protected override void ExitNode(OraTrueBehavior node, TContext ctx) { owner.ExitNodeTrueBehavior(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraAggregateFunctionAs
    // -----------------------------------------------------------------------

    private class AggregateFunctionAsDelegate : Zenletia.Common.Tools.AstDelegate<OraAggregateFunctionAs, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The request and provider are the only constructor inputs, as with every delegate in this
        /// class.
        /// </summary>
        public AggregateFunctionAsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraAggregateFunctionAs node, TContext ctx) { owner.VisitAggregateFunctionAs(node, ctx); }
        protected override void BeforeChildren(OraAggregateFunctionAs node, TContext ctx) { owner.BeforeChildrenAggregateFunctionAs(node, ctx); }
        /// <summary>
        /// AfterChildrenAggregateFunctionAs runs with the node as its own Oracle type, so provider
        /// code can use OraAggregateFunctionAs members without a cast.
        /// </summary>
        protected override void AfterChildren(OraAggregateFunctionAs node, TContext ctx) { owner.AfterChildrenAggregateFunctionAs(node, ctx); }
        protected override void EnterNode(OraAggregateFunctionAs node, TContext ctx) { owner.EnterNodeAggregateFunctionAs(node, ctx); }
        protected override void ExitNode(OraAggregateFunctionAs node, TContext ctx) { owner.ExitNodeAggregateFunctionAs(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraAnyKeywordAst
    // -----------------------------------------------------------------------

    private class AnyKeywordAstDelegate : Zenletia.Common.Tools.AstDelegate<OraAnyKeywordAst, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Ties OraAnyKeywordAst nodes to their hooks. The sequence node type OraAnyKeywordSequence
        /// has its own delegate and hook set, so each needs its hooks overridden separately.
        /// </summary>
        public AnyKeywordAstDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the single-keyword node. Provider logic written in VisitAnyKeywordAst is not
        /// invoked for OraAnyKeywordSequence nodes, which reach VisitAnyKeywordSequence instead.
        /// </summary>
        protected override void Visit(OraAnyKeywordAst node, TContext ctx) { owner.VisitAnyKeywordAst(node, ctx); }
        protected override void BeforeChildren(OraAnyKeywordAst node, TContext ctx) { owner.BeforeChildrenAnyKeywordAst(node, ctx); }
        protected override void AfterChildren(OraAnyKeywordAst node, TContext ctx) { owner.AfterChildrenAnyKeywordAst(node, ctx); }
        protected override void EnterNode(OraAnyKeywordAst node, TContext ctx) { owner.EnterNodeAnyKeywordAst(node, ctx); }
        protected override void ExitNode(OraAnyKeywordAst node, TContext ctx) { owner.ExitNodeAnyKeywordAst(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraAnyKeywordSequence
    // -----------------------------------------------------------------------

    private class AnyKeywordSequenceDelegate : Zenletia.Common.Tools.AstDelegate<OraAnyKeywordSequence, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Separate from AnyKeywordAstDelegate because each AstDelegate subclass is closed over one
        /// node type.
        /// </summary>
        public AnyKeywordSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraAnyKeywordSequence node, TContext ctx) { owner.VisitAnyKeywordSequence(node, ctx); }
        protected override void BeforeChildren(OraAnyKeywordSequence node, TContext ctx) { owner.BeforeChildrenAnyKeywordSequence(node, ctx); }
        protected override void AfterChildren(OraAnyKeywordSequence node, TContext ctx) { owner.AfterChildrenAnyKeywordSequence(node, ctx); }
        /// <summary>
        /// EnterNodeAnyKeywordSequence is the only target of this callback, so a provider that must
        /// react when a sequence is entered overrides that hook, not the single-keyword one.
        /// </summary>
        protected override void EnterNode(OraAnyKeywordSequence node, TContext ctx) { owner.EnterNodeAnyKeywordSequence(node, ctx); }
        protected override void ExitNode(OraAnyKeywordSequence node, TContext ctx) { owner.ExitNodeAnyKeywordSequence(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraAsOfFlashback
    // -----------------------------------------------------------------------

    private class AsOfFlashbackDelegate : Zenletia.Common.Tools.AstDelegate<OraAsOfFlashback, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Same owner and request handling as the other delegates. The request is held by the base
        /// while owner identifies where the AsOfFlashback hooks run.
        /// </summary>
        public AsOfFlashbackDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The OraAsOfFlashback node and ctx are passed unchanged to VisitAsOfFlashback; the
        /// delegate produces no result.
        /// </summary>
        protected override void Visit(OraAsOfFlashback node, TContext ctx) { owner.VisitAsOfFlashback(node, ctx); }
        protected override void BeforeChildren(OraAsOfFlashback node, TContext ctx) { owner.BeforeChildrenAsOfFlashback(node, ctx); }
        protected override void AfterChildren(OraAsOfFlashback node, TContext ctx) { owner.AfterChildrenAsOfFlashback(node, ctx); }
        protected override void EnterNode(OraAsOfFlashback node, TContext ctx) { owner.EnterNodeAsOfFlashback(node, ctx); }
        protected override void ExitNode(OraAsOfFlashback node, TContext ctx) { owner.ExitNodeAsOfFlashback(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraContainersClause
    // -----------------------------------------------------------------------

    private class ContainersClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraContainersClause, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The delegate for OraContainersClause nodes is built like the others, so provider code
        /// creating it passes the provider first and the VisitorRequest second.
        /// </summary>
        public ContainersClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraContainersClause node, TContext ctx) { owner.VisitContainersClause(node, ctx); }
        protected override void BeforeChildren(OraContainersClause node, TContext ctx) { owner.BeforeChildrenContainersClause(node, ctx); }
        /// <summary>
        /// AfterChildrenContainersClause gets the node as OraContainersClause, with no cast to an
        /// ANSI type.
        /// </summary>
        protected override void AfterChildren(OraContainersClause node, TContext ctx) { owner.AfterChildrenContainersClause(node, ctx); }
        protected override void EnterNode(OraContainersClause node, TContext ctx) { owner.EnterNodeContainersClause(node, ctx); }
        protected override void ExitNode(OraContainersClause node, TContext ctx) { owner.ExitNodeContainersClause(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraCrossJoin
    // -----------------------------------------------------------------------

    private class CrossJoinDelegate : Zenletia.Common.Tools.AstDelegate<OraCrossJoin, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Like the JSON nested columns delegate, this one converts the node before every forward.
        /// Construction is unchanged.
        /// </summary>
        public CrossJoinDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Casting to SqlCrossJoin binds the call to the provider hook that takes the ANSI cross
        /// join type. Hooks written for SqlCrossJoin therefore run for OraCrossJoin nodes too, and
        /// no separate Oracle-typed cross join hook is called from here.
        /// </summary>
        protected override void Visit(OraCrossJoin node, TContext ctx) { owner.VisitCrossJoin((SqlCrossJoin)node, ctx); }
        protected override void BeforeChildren(OraCrossJoin node, TContext ctx) { owner.BeforeChildrenCrossJoin((SqlCrossJoin)node, ctx); }
        protected override void AfterChildren(OraCrossJoin node, TContext ctx) { owner.AfterChildrenCrossJoin((SqlCrossJoin)node, ctx); }
        protected override void EnterNode(OraCrossJoin node, TContext ctx) { owner.EnterNodeCrossJoin((SqlCrossJoin)node, ctx); }
        /// <summary>
        /// The exit forward uses the same SqlCrossJoin cast as the other four, keeping the whole
        /// callback set for this node on the ANSI-typed hooks.
        /// </summary>
        protected override void ExitNode(OraCrossJoin node, TContext ctx) { owner.ExitNodeCrossJoin((SqlCrossJoin)node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraExprAliasSequence
    // -----------------------------------------------------------------------

    private class ExprAliasSequenceDelegate : Zenletia.Common.Tools.AstDelegate<OraExprAliasSequence, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// OraExprAliasSequence gets its own delegate, distinct from OraExprAndAlias, so the
        /// sequence node and its element-like sibling reach different hook families.
        /// </summary>
        public ExprAliasSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraExprAliasSequence node, TContext ctx) { owner.VisitExprAliasSequence(node, ctx); }
        protected override void BeforeChildren(OraExprAliasSequence node, TContext ctx) { owner.BeforeChildrenExprAliasSequence(node, ctx); }
        protected override void AfterChildren(OraExprAliasSequence node, TContext ctx) { owner.AfterChildrenExprAliasSequence(node, ctx); }
        /// <summary>
        /// EnterNodeExprAliasSequence receives the sequence node itself. Per-element work is left
        /// to the hooks of whatever node types the elements are.
        /// </summary>
        protected override void EnterNode(OraExprAliasSequence node, TContext ctx) { owner.EnterNodeExprAliasSequence(node, ctx); }
        protected override void ExitNode(OraExprAliasSequence node, TContext ctx) { owner.ExitNodeExprAliasSequence(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraExprAndAlias
    // -----------------------------------------------------------------------

    private class ExprAndAliasDelegate : Zenletia.Common.Tools.AstDelegate<OraExprAndAlias, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Construction follows the shared pattern, storing the provider that will receive the
        /// ExprAndAlias callbacks.
        /// </summary>
        public ExprAndAliasDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Relays the visit of an OraExprAndAlias node as-is. The provider hook receives the
        /// Oracle-typed node.
        /// </summary>
        protected override void Visit(OraExprAndAlias node, TContext ctx) { owner.VisitExprAndAlias(node, ctx); }
        protected override void BeforeChildren(OraExprAndAlias node, TContext ctx) { owner.BeforeChildrenExprAndAlias(node, ctx); }
        protected override void AfterChildren(OraExprAndAlias node, TContext ctx) { owner.AfterChildrenExprAndAlias(node, ctx); }
        protected override void EnterNode(OraExprAndAlias node, TContext ctx) { owner.EnterNodeExprAndAlias(node, ctx); }
        protected override void ExitNode(OraExprAndAlias node, TContext ctx) { owner.ExitNodeExprAndAlias(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraLateralSubquery
    // -----------------------------------------------------------------------

    private class LateralSubqueryDelegate : Zenletia.Common.Tools.AstDelegate<OraLateralSubquery, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// The provider passed here receives every LateralSubquery callback this delegate relays.
        /// </summary>
        public LateralSubqueryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// OraLateralSubquery is forwarded directly rather than through an ANSI base type, so it is
        /// handled only by the LateralSubquery hooks.
        /// </summary>
        protected override void Visit(OraLateralSubquery node, TContext ctx) { owner.VisitLateralSubquery(node, ctx); }
        protected override void BeforeChildren(OraLateralSubquery node, TContext ctx) { owner.BeforeChildrenLateralSubquery(node, ctx); }
        protected override void AfterChildren(OraLateralSubquery node, TContext ctx) { owner.AfterChildrenLateralSubquery(node, ctx); }
        protected override void EnterNode(OraLateralSubquery node, TContext ctx) { owner.EnterNodeLateralSubquery(node, ctx); }
        protected override void ExitNode(OraLateralSubquery node, TContext ctx) { owner.ExitNodeLateralSubquery(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraModifiedExternalAccessParameters
    // -----------------------------------------------------------------------

    private class ModifiedExternalAccessParametersDelegate : Zenletia.Common.Tools.AstDelegate<OraModifiedExternalAccessParameters, TContext>
    {
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the provider for the ModifiedExternalAccessParameters hooks. The request again
        /// goes only to the base class.
        /// </summary>
        public ModifiedExternalAccessParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraModifiedExternalAccessParameters node, TContext ctx) { owner.VisitModifiedExternalAccessParameters(node, ctx); }
        protected override void BeforeChildren(OraModifiedExternalAccessParameters node, TContext ctx) { owner.BeforeChildrenModifiedExternalAccessParameters(node, ctx); }
        protected override void AfterChildren(OraModifiedExternalAccessParameters node, TContext ctx) { owner.AfterChildrenModifiedExternalAccessParameters(node, ctx); }
        protected override void EnterNode(OraModifiedExternalAccessParameters node, TContext ctx) { owner.EnterNodeModifiedExternalAccessParameters(node, ctx); }
        /// <summary>
        /// The final forward for this node type passes the same node and context objects as the
        /// earlier four.
        /// </summary>
        protected override void ExitNode(OraModifiedExternalAccessParameters node, TContext ctx) { owner.ExitNodeModifiedExternalAccessParameters(node, ctx); }
    }

    // -----------------------------------------------------------------------
    // OraModifiedExternalTable
    // -----------------------------------------------------------------------

    private partial class ModifiedExternalTableDelegate : Zenletia.Common.Tools.AstDelegate<OraModifiedExternalTable, TContext>
    {
        /// <summary>
        /// Declared partial, unlike the other delegates here. The compiler merges all partial
        /// declarations of this class into one type sharing this owner field and constructor.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;
        /// <summary>
        /// Construction is identical to the non-partial delegates, so provider code creates it in
        /// the same way.
        /// </summary>
        public ModifiedExternalTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(OraModifiedExternalTable node, TContext ctx) { owner.VisitModifiedExternalTable(node, ctx); }
        /// <summary>
        /// In this declaration, Visit and BeforeChildren are overridden to reach provider hooks.
        /// Any callback not overridden in the class is handled by what the AstDelegate base defines
        /// for it.
        /// </summary>
        protected override void BeforeChildren(OraModifiedExternalTable node, TContext ctx) { owner.BeforeChildrenModifiedExternalTable(node, ctx); }
    }
}
