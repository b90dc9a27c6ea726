/*
 * Routes tree-walk callbacks for a range of Oracle-dialect keyword and clause nodes to hook
 * methods on the enclosing OraDelegateProvider. Each nested class fixes one node type through its
 * AstDelegate generic argument, hands the VisitorRequest to the base constructor and keeps the
 * provider in an owner field. Its overrides of Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode each make one call to the provider method whose name joins the hook name to the node
 * name. The node and context are passed through unchanged. AstDelegate, not this code, decides
 * when each hook fires. Apart from the owner reference and whatever the base keeps from the
 * request, the delegates hold no state, so any shared state lives in ctx or in the provider.
 */
#nullable enable
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class SortOrNoSortKeywordDelegate : AstDelegate<OraSortOrNoSortKeyword, TContext>
    {
        /// <summary>
        /// The enter hook passes the node and context on as they arrive. The body has no condition,
        /// so each node the base routes here reaches EnterNodeSortOrNoSortKeyword.
        /// </summary>
        protected override void EnterNode(OraSortOrNoSortKeyword node, TContext ctx)
        {
            owner.EnterNodeSortOrNoSortKeyword(node, ctx);
        }

        /// <summary>
        /// The exit side is relayed the same way. A provider that pairs work between its enter and
        /// exit hooks therefore receives the node and context exactly as the base supplied them in
        /// each call.
        /// </summary>
        protected override void ExitNode(OraSortOrNoSortKeyword node, TContext ctx)
        {
            owner.ExitNodeSortOrNoSortKeyword(node, ctx);
        }
    }

    /// <summary>
    /// The generic argument binds OraSpatialTypesKeyword, so the base hands each override an
    /// already typed node and no cast is needed before forwarding. The delegates that follow use
    /// the same shape.
    /// </summary>
    private class SpatialTypesKeywordDelegate : AstDelegate<OraSpatialTypesKeyword, TContext>
    {
        /// <summary>
        /// This is the provider that receives every relayed call. Because the field is readonly, it
        /// is fixed at construction, and a delegate never switches to another provider afterwards.
        /// </summary>
        readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Nothing is checked here: the request goes to the base as it is, and owner is stored
        /// directly. Nullable analysis only warns about a null owner, which would then throw
        /// NullReferenceException at the first forwarded hook.
        /// </summary>
        public SpatialTypesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Both Visit and its target return void. Whatever the provider works out for this node has
        /// to be kept in ctx or in the provider's own state.
        /// </summary>
        protected override void Visit(OraSpatialTypesKeyword node, TContext ctx)
        {
            owner.VisitSpatialTypesKeyword(node, ctx);
        }

        /// <summary>
        /// AstDelegate settles which of the five hooks run for a node, and in what order. These
        /// overrides add nothing that could change that sequence.
        /// </summary>
        protected override void BeforeChildren(OraSpatialTypesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSpatialTypesKeyword(node, ctx);
        }

        /// <summary>
        /// There is no try or catch around the call, so an exception thrown by
        /// AfterChildrenSpatialTypesKeyword propagates straight back into the base traversal.
        /// </summary>
        protected override void AfterChildren(OraSpatialTypesKeyword node, TContext ctx)
        {
            owner.AfterChildrenSpatialTypesKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are relayed separately from Visit. A provider can act on the same
        /// keyword in several hooks without this class choosing among them.
        /// </summary>
        protected override void EnterNode(OraSpatialTypesKeyword node, TContext ctx)
        {
            owner.EnterNodeSpatialTypesKeyword(node, ctx);
        }

        protected override void ExitNode(OraSpatialTypesKeyword node, TContext ctx)
        {
            owner.ExitNodeSpatialTypesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This is a relay for OraSqlPercentKeyword nodes. To change how they are handled, edit the
    /// provider's SqlPercentKeyword methods, since this class only passes calls along.
    /// </summary>
    private class SqlPercentKeywordDelegate : AstDelegate<OraSqlPercentKeyword, TContext>
    {
        /// <summary>
        /// This reference is kept only to reach those methods; the delegate declares no other field
        /// of its own.
        /// </summary>
        readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Like the other delegate constructors here, it only divides its two arguments between the
        /// base and the owner field.
        /// </summary>
        public SqlPercentKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For example, an OraSqlPercentKeyword node reaching this override produces exactly one
        /// call, owner.VisitSqlPercentKeyword(node, ctx), with both references unchanged.
        /// </summary>
        protected override void Visit(OraSqlPercentKeyword node, TContext ctx)
        {
            owner.VisitSqlPercentKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraSqlPercentKeyword node, TContext ctx)
        {
            owner.BeforeChildrenSqlPercentKeyword(node, ctx);
        }

        protected override void AfterChildren(OraSqlPercentKeyword node, TContext ctx)
        {
            owner.AfterChildrenSqlPercentKeyword(node, ctx);
        }

        protected override void EnterNode(OraSqlPercentKeyword node, TContext ctx)
        {
            owner.EnterNodeSqlPercentKeyword(node, ctx);
        }

        protected override void ExitNode(OraSqlPercentKeyword node, TContext ctx)
        {
            owner.ExitNodeSqlPercentKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Each override names its target method literally. Renaming a provider hook such as
    /// VisitStrictLaxKeyword means updating the matching call here, or the build fails.
    /// </summary>
    private class StrictLaxKeywordDelegate : AstDelegate<OraStrictLaxKeyword, TContext>
    {
        /// <summary>
        /// Each delegate instance forwards only to the provider stored in this field, so delegates
        /// built by different providers do not mix their callbacks.
        /// </summary>
        readonly OraDelegateProvider<TContext> owner;

        public StrictLaxKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The typed node goes straight into a provider method that takes OraStrictLaxKeyword. A
        /// change to that parameter type has to be mirrored in this override's generic binding.
        /// </summary>
        protected override void Visit(OraStrictLaxKeyword node, TContext ctx)
        {
            owner.VisitStrictLaxKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraStrictLaxKeyword node, TContext ctx)
        {
            owner.BeforeChildrenStrictLaxKeyword(node, ctx);
        }

        protected override void AfterChildren(OraStrictLaxKeyword node, TContext ctx)
        {
            owner.AfterChildrenStrictLaxKeyword(node, ctx);
        }

        protected override void EnterNode(OraStrictLaxKeyword node, TContext ctx)
        {
            owner.EnterNodeStrictLaxKeyword(node, ctx);
        }

        protected override void ExitNode(OraStrictLaxKeyword node, TContext ctx)
        {
            owner.ExitNodeStrictLaxKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Supporting another node type follows the same pattern as this class: derive from AstDelegate
    /// with that node type, keep an owner field, and write one relay per hook.
    /// </summary>
    private class TableScopeKeywordDelegate : AstDelegate<OraTableScopeKeyword, TContext>
    {
        /// <summary>
        /// This reference is the only link back to the provider's TableScopeKeyword hooks.
        /// </summary>
        readonly OraDelegateProvider<TContext> owner;

        public TableScopeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The call passes the node as received. If the provider replaces or edits nodes, it does
        /// so through its own methods and not through this relay.
        /// </summary>
        protected override void Visit(OraTableScopeKeyword node, TContext ctx)
        {
            owner.VisitTableScopeKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraTableScopeKeyword node, TContext ctx)
        {
            owner.BeforeChildrenTableScopeKeyword(node, ctx);
        }

        protected override void AfterChildren(OraTableScopeKeyword node, TContext ctx)
        {
            owner.AfterChildrenTableScopeKeyword(node, ctx);
        }

        protected override void EnterNode(OraTableScopeKeyword node, TContext ctx)
        {
            // Enter and exit are forwarded just like Visit, so any balance between work done on
            // entry and on exit is the provider's responsibility.
            owner.EnterNodeTableScopeKeyword(node, ctx);
        }

        protected override void ExitNode(OraTableScopeKeyword node, TContext ctx)
        {
            owner.ExitNodeTableScopeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate gives OraTdoStructKeyword the same five-hook relay; the TdoStruct part of the
    /// name matches both the node type and the provider methods.
    /// </summary>
    private class TdoStructKeywordDelegate : AstDelegate<OraTdoStructKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public TdoStructKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// ctx is passed as the TContext value received. When TContext is a reference type, the
        /// provider sees the same object the traversal holds, so changes it makes stay visible to
        /// later hooks.
        /// </summary>
        protected override void Visit(OraTdoStructKeyword node, TContext ctx)
        {
            owner.VisitTdoStructKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraTdoStructKeyword node, TContext ctx)
        {
            owner.BeforeChildrenTdoStructKeyword(node, ctx);
        }

        protected override void AfterChildren(OraTdoStructKeyword node, TContext ctx)
        {
            owner.AfterChildrenTdoStructKeyword(node, ctx);
        }

        protected override void EnterNode(OraTdoStructKeyword node, TContext ctx)
        {
            // A struct TContext would be copied into each call, and changes the provider makes to
            // that copy would not flow back through this void relay.
            owner.EnterNodeTdoStructKeyword(node, ctx);
        }

        protected override void ExitNode(OraTdoStructKeyword node, TContext ctx)
        {
            owner.ExitNodeTdoStructKeyword(node, ctx);
        }
    }

    /// <summary>
    /// The base clause is wrapped only for width; this delegate behaves like the single-line ones,
    /// relaying OraTimezoneAbbrRegionKeyword hooks.
    /// </summary>
    private class TimezoneAbbrRegionKeywordDelegate
        : AstDelegate<OraTimezoneAbbrRegionKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// The parameters are split across lines, but the constructor does the same two things as
        /// the others: pass the request up and store the provider.
        /// </summary>
        public TimezoneAbbrRegionKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit on an OraTimezoneAbbrRegionKeyword node ends in one call to
        /// VisitTimezoneAbbrRegionKeyword and returns once that call returns.
        /// </summary>
        protected override void Visit(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            owner.VisitTimezoneAbbrRegionKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            owner.BeforeChildrenTimezoneAbbrRegionKeyword(node, ctx);
        }

        protected override void AfterChildren(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            owner.AfterChildrenTimezoneAbbrRegionKeyword(node, ctx);
        }

        protected override void EnterNode(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            owner.EnterNodeTimezoneAbbrRegionKeyword(node, ctx);
        }

        protected override void ExitNode(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            owner.ExitNodeTimezoneAbbrRegionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraToTimestampKeyword hooks. Since its methods are protected overrides,
    /// only the base type can reach them, and outside code reaches the provider hooks through the
    /// traversal.
    /// </summary>
    private class ToTimestampKeywordDelegate : AstDelegate<OraToTimestampKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ToTimestampKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// No work is done before or after the forwarded call, so timing or logging around this
        /// node belongs in the provider method.
        /// </summary>
        protected override void Visit(OraToTimestampKeyword node, TContext ctx)
        {
            owner.VisitToTimestampKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraToTimestampKeyword node, TContext ctx)
        {
            owner.BeforeChildrenToTimestampKeyword(node, ctx);
        }

        protected override void AfterChildren(OraToTimestampKeyword node, TContext ctx)
        {
            owner.AfterChildrenToTimestampKeyword(node, ctx);
        }

        protected override void EnterNode(OraToTimestampKeyword node, TContext ctx)
        {
            owner.EnterNodeToTimestampKeyword(node, ctx);
        }

        protected override void ExitNode(OraToTimestampKeyword node, TContext ctx)
        {
            owner.ExitNodeToTimestampKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraTrimSpecKeyword hooks under the same naming scheme. For example,
    /// BeforeChildren maps to BeforeChildrenTrimSpecKeyword and ExitNode maps to
    /// ExitNodeTrimSpecKeyword.
    /// </summary>
    private class TrimSpecKeywordDelegate : AstDelegate<OraTrimSpecKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public TrimSpecKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For an OraTrimSpecKeyword node, this hook leads to one call,
        /// owner.VisitTrimSpecKeyword(node, ctx), and nothing else.
        /// </summary>
        protected override void Visit(OraTrimSpecKeyword node, TContext ctx)
        {
            owner.VisitTrimSpecKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraTrimSpecKeyword node, TContext ctx)
        {
            owner.BeforeChildrenTrimSpecKeyword(node, ctx);
        }

        protected override void AfterChildren(OraTrimSpecKeyword node, TContext ctx)
        {
            owner.AfterChildrenTrimSpecKeyword(node, ctx);
        }

        protected override void EnterNode(OraTrimSpecKeyword node, TContext ctx)
        {
            owner.EnterNodeTrimSpecKeyword(node, ctx);
        }

        protected override void ExitNode(OraTrimSpecKeyword node, TContext ctx)
        {
            owner.ExitNodeTrimSpecKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate for OraTypeAliasKeyword has the same structure, so a fix to the relay pattern
    /// has to be applied to each class separately.
    /// </summary>
    private class TypeAliasKeywordDelegate : AstDelegate<OraTypeAliasKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public TypeAliasKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards unconditionally. A provider that wants to skip type-alias nodes must do so
        /// inside VisitTypeAliasKeyword.
        /// </summary>
        protected override void Visit(OraTypeAliasKeyword node, TContext ctx)
        {
            owner.VisitTypeAliasKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraTypeAliasKeyword node, TContext ctx)
        {
            owner.BeforeChildrenTypeAliasKeyword(node, ctx);
        }

        protected override void AfterChildren(OraTypeAliasKeyword node, TContext ctx)
        {
            owner.AfterChildrenTypeAliasKeyword(node, ctx);
        }

        protected override void EnterNode(OraTypeAliasKeyword node, TContext ctx)
        {
            owner.EnterNodeTypeAliasKeyword(node, ctx);
        }

        protected override void ExitNode(OraTypeAliasKeyword node, TContext ctx)
        {
            owner.ExitNodeTypeAliasKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraUniqueBitmapMultivalueKeyword hooks; the long type name is why its base
    /// clause and constructor are wrapped.
    /// </summary>
    private class UniqueBitmapMultivalueKeywordDelegate
        : AstDelegate<OraUniqueBitmapMultivalueKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public UniqueBitmapMultivalueKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            owner.VisitUniqueBitmapMultivalueKeyword(node, ctx);
        }

        /// <summary>
        /// The signature is wrapped for length only. It overrides the same BeforeChildren hook as
        /// the other delegates and forwards in one call.
        /// </summary>
        protected override void BeforeChildren(
            OraUniqueBitmapMultivalueKeyword node,
            TContext ctx)
        {
            owner.BeforeChildrenUniqueBitmapMultivalueKeyword(node, ctx);
        }

        protected override void AfterChildren(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            owner.AfterChildrenUniqueBitmapMultivalueKeyword(node, ctx);
        }

        protected override void EnterNode(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            owner.EnterNodeUniqueBitmapMultivalueKeyword(node, ctx);
        }

        protected override void ExitNode(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            owner.ExitNodeUniqueBitmapMultivalueKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraUnitKindKeyword hooks and holds no state other than owner, so one
    /// instance can serve every such node the base dispatches to it.
    /// </summary>
    private class UnitKindKeywordDelegate : AstDelegate<OraUnitKindKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public UnitKindKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each call depends only on its arguments and the stored owner, so repeated visits of the
        /// same node reach the provider the same way.
        /// </summary>
        protected override void Visit(OraUnitKindKeyword node, TContext ctx)
        {
            owner.VisitUnitKindKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraUnitKindKeyword node, TContext ctx)
        {
            owner.BeforeChildrenUnitKindKeyword(node, ctx);
        }

        protected override void AfterChildren(OraUnitKindKeyword node, TContext ctx)
        {
            owner.AfterChildrenUnitKindKeyword(node, ctx);
        }

        protected override void EnterNode(OraUnitKindKeyword node, TContext ctx)
        {
            owner.EnterNodeUnitKindKeyword(node, ctx);
        }

        protected override void ExitNode(OraUnitKindKeyword node, TContext ctx)
        {
            owner.ExitNodeUnitKindKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class binds OraUpdatedAllKeyword. The generic argument must match the node type,
    /// otherwise the overrides would not fit the base signatures and the class would not compile.
    /// </summary>
    private class UpdatedAllKeywordDelegate : AstDelegate<OraUpdatedAllKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public UpdatedAllKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This is a direct relay to VisitUpdatedAllKeyword with the node and context untouched.
        /// </summary>
        protected override void Visit(OraUpdatedAllKeyword node, TContext ctx)
        {
            owner.VisitUpdatedAllKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraUpdatedAllKeyword node, TContext ctx)
        {
            owner.BeforeChildrenUpdatedAllKeyword(node, ctx);
        }

        protected override void AfterChildren(OraUpdatedAllKeyword node, TContext ctx)
        {
            owner.AfterChildrenUpdatedAllKeyword(node, ctx);
        }

        protected override void EnterNode(OraUpdatedAllKeyword node, TContext ctx)
        {
            owner.EnterNodeUpdatedAllKeyword(node, ctx);
        }

        protected override void ExitNode(OraUpdatedAllKeyword node, TContext ctx)
        {
            owner.ExitNodeUpdatedAllKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraUsableUnusableKeyword hooks in the same way; none of its overrides
    /// inspects the node before passing it on.
    /// </summary>
    private class UsableUnusableKeywordDelegate : AstDelegate<OraUsableUnusableKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public UsableUnusableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Since the node is not read here, which alternative the keyword holds is for the provider
        /// method to examine.
        /// </summary>
        protected override void Visit(OraUsableUnusableKeyword node, TContext ctx)
        {
            owner.VisitUsableUnusableKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraUsableUnusableKeyword node, TContext ctx)
        {
            owner.BeforeChildrenUsableUnusableKeyword(node, ctx);
        }

        protected override void AfterChildren(OraUsableUnusableKeyword node, TContext ctx)
        {
            owner.AfterChildrenUsableUnusableKeyword(node, ctx);
        }

        protected override void EnterNode(OraUsableUnusableKeyword node, TContext ctx)
        {
            owner.EnterNodeUsableUnusableKeyword(node, ctx);
        }

        protected override void ExitNode(OraUsableUnusableKeyword node, TContext ctx)
        {
            owner.ExitNodeUsableUnusableKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraValidateNoValidateKeyword hooks. Its wrapped declaration and
    /// constructor follow the layout used for the longer type names.
    /// </summary>
    private class ValidateNoValidateKeywordDelegate
        : AstDelegate<OraValidateNoValidateKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ValidateNoValidateKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OraValidateNoValidateKeyword node, TContext ctx)
        {
            owner.VisitValidateNoValidateKeyword(node, ctx);
        }

        /// <summary>
        /// BeforeChildren is forwarded as it stands. Whether any children exist to visit is decided
        /// by the base traversal.
        /// </summary>
        protected override void BeforeChildren(OraValidateNoValidateKeyword node, TContext ctx)
        {
            owner.BeforeChildrenValidateNoValidateKeyword(node, ctx);
        }

        protected override void AfterChildren(OraValidateNoValidateKeyword node, TContext ctx)
        {
            owner.AfterChildrenValidateNoValidateKeyword(node, ctx);
        }

        protected override void EnterNode(OraValidateNoValidateKeyword node, TContext ctx)
        {
            owner.EnterNodeValidateNoValidateKeyword(node, ctx);
        }

        protected override void ExitNode(OraValidateNoValidateKeyword node, TContext ctx)
        {
            owner.ExitNodeValidateNoValidateKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate binds OraValueOrIsKeyword, again with the five single-call relays to the
    /// provider's ValueOrIsKeyword methods.
    /// </summary>
    private class ValueOrIsKeywordDelegate : AstDelegate<OraValueOrIsKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ValueOrIsKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// One call and no return value, so the only effects of this hook are those of
        /// VisitValueOrIsKeyword.
        /// </summary>
        protected override void Visit(OraValueOrIsKeyword node, TContext ctx)
        {
            owner.VisitValueOrIsKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraValueOrIsKeyword node, TContext ctx)
        {
            owner.BeforeChildrenValueOrIsKeyword(node, ctx);
        }

        protected override void AfterChildren(OraValueOrIsKeyword node, TContext ctx)
        {
            owner.AfterChildrenValueOrIsKeyword(node, ctx);
        }

        protected override void EnterNode(OraValueOrIsKeyword node, TContext ctx)
        {
            owner.EnterNodeValueOrIsKeyword(node, ctx);
        }

        protected override void ExitNode(OraValueOrIsKeyword node, TContext ctx)
        {
            owner.ExitNodeValueOrIsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraValuesIndicesPairsKeyword hooks; only the node type and target method
    /// names differ from its neighbours.
    /// </summary>
    private class ValuesIndicesPairsKeywordDelegate
        : AstDelegate<OraValuesIndicesPairsKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ValuesIndicesPairsKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            owner.VisitValuesIndicesPairsKeyword(node, ctx);
        }

        /// <summary>
        /// The context is passed in the same position as everywhere else, node first and ctx
        /// second, matching the provider's parameter order.
        /// </summary>
        protected override void BeforeChildren(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            owner.BeforeChildrenValuesIndicesPairsKeyword(node, ctx);
        }

        protected override void AfterChildren(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            owner.AfterChildrenValuesIndicesPairsKeyword(node, ctx);
        }

        protected override void EnterNode(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            owner.EnterNodeValuesIndicesPairsKeyword(node, ctx);
        }

        protected override void ExitNode(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            owner.ExitNodeValuesIndicesPairsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraVariableFixedKeyword hooks. The constructor needs both arguments
    /// because the base takes the request and the relays need the provider.
    /// </summary>
    private class VariableFixedKeywordDelegate : AstDelegate<OraVariableFixedKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public VariableFixedKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitVariableFixedKeyword; any exception from the provider surfaces
        /// through this override unchanged.
        /// </summary>
        protected override void Visit(OraVariableFixedKeyword node, TContext ctx)
        {
            owner.VisitVariableFixedKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraVariableFixedKeyword node, TContext ctx)
        {
            owner.BeforeChildrenVariableFixedKeyword(node, ctx);
        }

        protected override void AfterChildren(OraVariableFixedKeyword node, TContext ctx)
        {
            owner.AfterChildrenVariableFixedKeyword(node, ctx);
        }

        protected override void EnterNode(OraVariableFixedKeyword node, TContext ctx)
        {
            owner.EnterNodeVariableFixedKeyword(node, ctx);
        }

        protected override void ExitNode(OraVariableFixedKeyword node, TContext ctx)
        {
            owner.ExitNodeVariableFixedKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class binds OraVisibleOrInvisibleKeyword and relays each of its five hooks to the
    /// provider method of the matching name.
    /// </summary>
    private class VisibleOrInvisibleKeywordDelegate
        : AstDelegate<OraVisibleOrInvisibleKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public VisibleOrInvisibleKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Because the node is forwarded as is, the provider method reads whichever form the
        /// keyword holds from the node itself.
        /// </summary>
        protected override void Visit(OraVisibleOrInvisibleKeyword node, TContext ctx)
        {
            owner.VisitVisibleOrInvisibleKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraVisibleOrInvisibleKeyword node, TContext ctx)
        {
            owner.BeforeChildrenVisibleOrInvisibleKeyword(node, ctx);
        }

        protected override void AfterChildren(OraVisibleOrInvisibleKeyword node, TContext ctx)
        {
            owner.AfterChildrenVisibleOrInvisibleKeyword(node, ctx);
        }

        protected override void EnterNode(OraVisibleOrInvisibleKeyword node, TContext ctx)
        {
            owner.EnterNodeVisibleOrInvisibleKeyword(node, ctx);
        }

        protected override void ExitNode(OraVisibleOrInvisibleKeyword node, TContext ctx)
        {
            owner.ExitNodeVisibleOrInvisibleKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraXmlElementNameFormKeyword hooks; the XML-related keyword delegates
    /// here all follow the same relay shape.
    /// </summary>
    private class XmlElementNameFormKeywordDelegate
        : AstDelegate<OraXmlElementNameFormKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public XmlElementNameFormKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This is a single relay to VisitXmlElementNameFormKeyword with the typed node and
        /// context.
        /// </summary>
        protected override void Visit(OraXmlElementNameFormKeyword node, TContext ctx)
        {
            owner.VisitXmlElementNameFormKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraXmlElementNameFormKeyword node, TContext ctx)
        {
            owner.BeforeChildrenXmlElementNameFormKeyword(node, ctx);
        }

        protected override void AfterChildren(OraXmlElementNameFormKeyword node, TContext ctx)
        {
            owner.AfterChildrenXmlElementNameFormKeyword(node, ctx);
        }

        protected override void EnterNode(OraXmlElementNameFormKeyword node, TContext ctx)
        {
            owner.EnterNodeXmlElementNameFormKeyword(node, ctx);
        }

        protected override void ExitNode(OraXmlElementNameFormKeyword node, TContext ctx)
        {
            owner.ExitNodeXmlElementNameFormKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraXmlSerializeDocumentContentKeyword hooks. Its longest signatures are
    /// wrapped, but each method still forwards in one call.
    /// </summary>
    private class XmlSerializeDocumentContentKeywordDelegate
        : AstDelegate<OraXmlSerializeDocumentContentKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public XmlSerializeDocumentContentKeywordDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OraXmlSerializeDocumentContentKeyword node, TContext ctx)
        {
            owner.VisitXmlSerializeDocumentContentKeyword(node, ctx);
        }

        /// <summary>
        /// The wrapped parameters name the same node and context the other overrides use, passed to
        /// BeforeChildrenXmlSerializeDocumentContentKeyword in order.
        /// </summary>
        protected override void BeforeChildren(
            OraXmlSerializeDocumentContentKeyword node,
            TContext ctx)
        {
            owner.BeforeChildrenXmlSerializeDocumentContentKeyword(node, ctx);
        }

        /// <summary>
        /// The after-children relay is wrapped the same way and also adds no logic around the call.
        /// </summary>
        protected override void AfterChildren(
            OraXmlSerializeDocumentContentKeyword node,
            TContext ctx)
        {
            owner.AfterChildrenXmlSerializeDocumentContentKeyword(node, ctx);
        }

        protected override void EnterNode(OraXmlSerializeDocumentContentKeyword node, TContext ctx)
        {
            owner.EnterNodeXmlSerializeDocumentContentKeyword(node, ctx);
        }

        protected override void ExitNode(OraXmlSerializeDocumentContentKeyword node, TContext ctx)
        {
            owner.ExitNodeXmlSerializeDocumentContentKeyword(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraXmlTypesKeyword hooks; renaming either the node type or the provider
    /// methods requires editing this class to match.
    /// </summary>
    private class XmlTypesKeywordDelegate : AstDelegate<OraXmlTypesKeyword, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public XmlTypesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This is a direct relay to VisitXmlTypesKeyword.
        /// </summary>
        protected override void Visit(OraXmlTypesKeyword node, TContext ctx)
        {
            owner.VisitXmlTypesKeyword(node, ctx);
        }

        protected override void BeforeChildren(OraXmlTypesKeyword node, TContext ctx)
        {
            owner.BeforeChildrenXmlTypesKeyword(node, ctx);
        }

        protected override void AfterChildren(OraXmlTypesKeyword node, TContext ctx)
        {
            owner.AfterChildrenXmlTypesKeyword(node, ctx);
        }

        protected override void EnterNode(OraXmlTypesKeyword node, TContext ctx)
        {
            owner.EnterNodeXmlTypesKeyword(node, ctx);
        }

        protected override void ExitNode(OraXmlTypesKeyword node, TContext ctx)
        {
            owner.ExitNodeXmlTypesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// The relay pattern also serves clause nodes. OraCommentOnAuditClause is bound here just as
    /// the keyword nodes are above.
    /// </summary>
    private class CommentOnAuditClauseDelegate : AstDelegate<OraCommentOnAuditClause, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public CommentOnAuditClauseDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For a clause node, only the clause itself is passed. Reaching its parts is left to the
        /// provider method or to the base's child traversal.
        /// </summary>
        protected override void Visit(OraCommentOnAuditClause node, TContext ctx)
        {
            owner.VisitCommentOnAuditClause(node, ctx);
        }

        protected override void BeforeChildren(OraCommentOnAuditClause node, TContext ctx)
        {
            owner.BeforeChildrenCommentOnAuditClause(node, ctx);
        }

        protected override void AfterChildren(OraCommentOnAuditClause node, TContext ctx)
        {
            owner.AfterChildrenCommentOnAuditClause(node, ctx);
        }

        protected override void EnterNode(OraCommentOnAuditClause node, TContext ctx)
        {
            owner.EnterNodeCommentOnAuditClause(node, ctx);
        }

        protected override void ExitNode(OraCommentOnAuditClause node, TContext ctx)
        {
            owner.ExitNodeCommentOnAuditClause(node, ctx);
        }
    }

    /// <summary>
    /// This class relays OraConstraintReferences hooks with the same five single-call overrides.
    /// </summary>
    private class ConstraintReferencesDelegate : AstDelegate<OraConstraintReferences, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ConstraintReferencesDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(OraConstraintReferences node, TContext ctx)
        {
            owner.VisitConstraintReferences(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren and AfterChildren relays bracket the base's handling of this node's
        /// children, if the base has any to process.
        /// </summary>
        protected override void BeforeChildren(OraConstraintReferences node, TContext ctx)
        {
            owner.BeforeChildrenConstraintReferences(node, ctx);
        }

        protected override void AfterChildren(OraConstraintReferences node, TContext ctx)
        {
            owner.AfterChildrenConstraintReferences(node, ctx);
        }

        protected override void EnterNode(OraConstraintReferences node, TContext ctx)
        {
            owner.EnterNodeConstraintReferences(node, ctx);
        }

        protected override void ExitNode(OraConstraintReferences node, TContext ctx)
        {
            owner.ExitNodeConstraintReferences(node, ctx);
        }
    }

    /// <summary>
    /// This is a short-named delegate for OraScopeIs nodes. Its constructor fits on one line, but
    /// it behaves the same as the wrapped ones.
    /// </summary>
    private class ScopeIsDelegate : AstDelegate<OraScopeIs, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public ScopeIsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitScopeIs with no check on node or ctx, so a null reaching here is
        /// passed on to the provider as is.
        /// </summary>
        protected override void Visit(OraScopeIs node, TContext ctx)
        {
            owner.VisitScopeIs(node, ctx);
        }

        protected override void BeforeChildren(OraScopeIs node, TContext ctx)
        {
            owner.BeforeChildrenScopeIs(node, ctx);
        }

        protected override void AfterChildren(OraScopeIs node, TContext ctx)
        {
            owner.AfterChildrenScopeIs(node, ctx);
        }

        protected override void EnterNode(OraScopeIs node, TContext ctx)
        {
            owner.EnterNodeScopeIs(node, ctx);
        }

        protected override void ExitNode(OraScopeIs node, TContext ctx)
        {
            owner.ExitNodeScopeIs(node, ctx);
        }
    }

    /// <summary>
    /// This delegate relays OraWithRowID hooks. The RowID casing is kept exactly in both the node
    /// type and the provider method names it calls.
    /// </summary>
    private class WithRowIDDelegate : AstDelegate<OraWithRowID, TContext>
    {
        readonly OraDelegateProvider<TContext> owner;

        public WithRowIDDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This is a single relay to VisitWithRowID; the delegate keeps no state between calls.
        /// </summary>
        protected override void Visit(OraWithRowID node, TContext ctx)
        {
            owner.VisitWithRowID(node, ctx);
        }

        protected override void BeforeChildren(OraWithRowID node, TContext ctx)
        {
            owner.BeforeChildrenWithRowID(node, ctx);
        }

        protected override void AfterChildren(OraWithRowID node, TContext ctx)
        {
            owner.AfterChildrenWithRowID(node, ctx);
        }

        protected override void EnterNode(OraWithRowID node, TContext ctx)
        {
            owner.EnterNodeWithRowID(node, ctx);
        }

        protected override void ExitNode(OraWithRowID node, TContext ctx)
        {
            owner.ExitNodeWithRowID(node, ctx);
        }
    }

    private partial class ColumnInlineConstraintDelegate : AstDelegate<OraColumnInlineConstraint, TContext>
    {
        /// <summary>
        /// This is the provider that the column inline constraint hooks are relayed to, set once in
        /// the constructor below.
        /// </summary>
        readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor is wrapped for width and splits its arguments between the base and
        /// owner, like the other delegates.
        /// </summary>
        public ColumnInlineConstraintDelegate(
            OraDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit on an OraColumnInlineConstraint leads to one call,
        /// owner.VisitColumnInlineConstraint(node, ctx).
        /// </summary>
        protected override void Visit(OraColumnInlineConstraint node, TContext ctx)
        {
            owner.VisitColumnInlineConstraint(node, ctx);
        }

        protected override void BeforeChildren(OraColumnInlineConstraint node, TContext ctx)
        {
            owner.BeforeChildrenColumnInlineConstraint(node, ctx);
        }

        protected override void AfterChildren(OraColumnInlineConstraint node, TContext ctx)
        {
            owner.AfterChildrenColumnInlineConstraint(node, ctx);
        }

        /// <summary>
        /// The enter hook relays to EnterNodeColumnInlineConstraint with the node and context
        /// unchanged, the same way as the three hooks above.
        /// </summary>
        protected override void EnterNode(OraColumnInlineConstraint node, TContext ctx)
        {
            owner.EnterNodeColumnInlineConstraint(node, ctx);
        }
    }
}
