#pragma warning disable 161, 162, 219, 414
#region Header

using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Ast
{
    #region TdDelegateProvider360
    public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        #region NotationValueKeywordDelegate
        /// <summary>
        /// Adapter for TdNotationValueKeyword nodes. Because it is nested inside the generic
        /// provider, it shares that provider's TContext. As a nested type it may also call private
        /// and protected provider members, so the forwarding targets can have any accessibility
        /// within the provider. The name of each target follows one rule, shown here with the first
        /// hook: Visit plus NotationValueKeyword (TdNotationValueKeyword minus "Td") gives
        /// VisitNotationValueKeyword.
        /// </summary>
        private class NotationValueKeywordDelegate : AstDelegate<TdNotationValueKeyword, TContext>
        {
            /// <summary>
            /// The delegate's only field. Being readonly, it ties the delegate to one provider for
            /// its whole life, and every hook below dispatches through it, so one provider instance
            /// receives all callbacks for this node type.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed unchanged to the AstDelegate base, and this class never reads
            /// it. C# runs base(request) before the constructor body, so owner is still null while
            /// the base constructor executes and is set only once it returns.
            /// </summary>
            public NotationValueKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                // Must be assigned before any hook can run; every override dereferences owner with
                // no null check, so a null provider passed in here would surface as a
                // NullReferenceException at the first callback.
                this.owner = owner;
            }

            /// <summary>
            /// Keeps node-specific logic in the provider: changing VisitNotationValueKeyword there
            /// changes what happens for this node type without touching the delegate.
            /// </summary>
            protected override void Visit(TdNotationValueKeyword node, TContext ctx)
            {
                owner.VisitNotationValueKeyword(node, ctx);
            }

            /// <summary>
            /// Each override must call the provider method with the matching prefix. Pointing this
            /// one at, say, AfterChildrenNotationValueKeyword would swap the provider's handling
            /// before and after the child walk for this node type.
            /// </summary>
            protected override void BeforeChildren(TdNotationValueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenNotationValueKeyword(node, ctx);
            }

            /// <summary>
            /// Counterpart of BeforeChildren above; the same node and ctx instances are passed, so
            /// anything the provider stored in ctx earlier in the walk is visible here.
            /// </summary>
            protected override void AfterChildren(TdNotationValueKeyword node, TContext ctx)
            {
                owner.AfterChildrenNotationValueKeyword(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode form a second pair of hooks beside BeforeChildren and
            /// AfterChildren, and each is forwarded on its own; the delegate adds no logic that
            /// ties the two pairs together.
            /// </summary>
            protected override void EnterNode(TdNotationValueKeyword node, TContext ctx)
            {
                owner.EnterNodeNotationValueKeyword(node, ctx);
            }

            /// <summary>
            /// Last of the five forwarded hooks; like the others it returns nothing and passes the
            /// provider's outcome back only through side effects on ctx or the provider itself.
            /// </summary>
            protected override void ExitNode(TdNotationValueKeyword node, TContext ctx)
            {
                owner.ExitNodeNotationValueKeyword(node, ctx);
            }
        }
        #endregion
        #region ObjectNameKeywordDelegate
        /// <summary>
        /// Adapter for TdObjectNameKeyword nodes; the five hooks map to VisitObjectNameKeyword,
        /// BeforeChildrenObjectNameKeyword, AfterChildrenObjectNameKeyword,
        /// EnterNodeObjectNameKeyword and ExitNodeObjectNameKeyword on the provider.
        /// </summary>
        private class ObjectNameKeywordDelegate : AstDelegate<TdObjectNameKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Same construction contract as every delegate here: the request goes to the base
            /// untouched, and owner is bound afterwards.
            /// </summary>
            public ObjectNameKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node parameter is already typed as TdObjectNameKeyword by the AstDelegate type
            /// argument, so neither this class nor the provider method needs a cast.
            /// </summary>
            protected override void Visit(TdObjectNameKeyword node, TContext ctx)
            {
                owner.VisitObjectNameKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdObjectNameKeyword node, TContext ctx)
            {
                owner.BeforeChildrenObjectNameKeyword(node, ctx);
            }

            protected override void AfterChildren(TdObjectNameKeyword node, TContext ctx)
            {
                owner.AfterChildrenObjectNameKeyword(node, ctx);
            }

            protected override void EnterNode(TdObjectNameKeyword node, TContext ctx)
            {
                owner.EnterNodeObjectNameKeyword(node, ctx);
            }

            protected override void ExitNode(TdObjectNameKeyword node, TContext ctx)
            {
                owner.ExitNodeObjectNameKeyword(node, ctx);
            }
        }
        #endregion
        #region OperatorDelegate
        /// <summary>
        /// Adapter for TdOperator nodes, where the "Td" rule gives the shortest targets in this
        /// set: VisitOperator, BeforeChildrenOperator, AfterChildrenOperator, EnterNodeOperator and
        /// ExitNodeOperator.
        /// </summary>
        private class OperatorDelegate : AstDelegate<TdOperator, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public OperatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is passed through as received; the delegate does not check it for null or
            /// look at its contents, so any such checks belong in the provider method.
            /// </summary>
            protected override void Visit(TdOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(TdOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(TdOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(TdOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(TdOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }
        #endregion
        #region ParameterStyleKeywordDelegate
        /// <summary>
        /// Adapter for TdParameterStyleKeyword nodes; it forwards all five hooks to the provider
        /// methods ending in ParameterStyleKeyword.
        /// </summary>
        private class ParameterStyleKeywordDelegate : AstDelegate<TdParameterStyleKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Nothing here validates owner or request. A delegate built with a null owner can
            /// still be constructed, and it fails only when a hook runs.
            /// </summary>
            public ParameterStyleKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdParameterStyleKeyword node, TContext ctx)
            {
                owner.VisitParameterStyleKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdParameterStyleKeyword node, TContext ctx)
            {
                owner.BeforeChildrenParameterStyleKeyword(node, ctx);
            }

            protected override void AfterChildren(TdParameterStyleKeyword node, TContext ctx)
            {
                owner.AfterChildrenParameterStyleKeyword(node, ctx);
            }

            protected override void EnterNode(TdParameterStyleKeyword node, TContext ctx)
            {
                owner.EnterNodeParameterStyleKeyword(node, ctx);
            }

            protected override void ExitNode(TdParameterStyleKeyword node, TContext ctx)
            {
                owner.ExitNodeParameterStyleKeyword(node, ctx);
            }
        }
        #endregion
        #region PrivilegeKeywordDelegate
        /// <summary>
        /// Adapter for TdPrivilegeKeyword nodes. Like its siblings, it adds no behaviour of its
        /// own, so what a walk does with these nodes depends entirely on the provider's
        /// PrivilegeKeyword methods.
        /// </summary>
        private class PrivilegeKeywordDelegate : AstDelegate<TdPrivilegeKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public PrivilegeKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded separately from the child hooks, so the provider can act on the
            /// node itself in VisitPrivilegeKeyword and keep that apart from any work done around
            /// its children.
            /// </summary>
            protected override void Visit(TdPrivilegeKeyword node, TContext ctx)
            {
                owner.VisitPrivilegeKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdPrivilegeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPrivilegeKeyword(node, ctx);
            }

            protected override void AfterChildren(TdPrivilegeKeyword node, TContext ctx)
            {
                owner.AfterChildrenPrivilegeKeyword(node, ctx);
            }

            protected override void EnterNode(TdPrivilegeKeyword node, TContext ctx)
            {
                owner.EnterNodePrivilegeKeyword(node, ctx);
            }

            protected override void ExitNode(TdPrivilegeKeyword node, TContext ctx)
            {
                owner.ExitNodePrivilegeKeyword(node, ctx);
            }
        }
        #endregion
        #region SessionDebugTypeKeywordDelegate
        /// <summary>
        /// Adapter for TdSessionDebugTypeKeyword nodes; the hook targets keep the full remaining
        /// name, so Visit maps to VisitSessionDebugTypeKeyword.
        /// </summary>
        private class SessionDebugTypeKeywordDelegate : AstDelegate<TdSessionDebugTypeKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SessionDebugTypeKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSessionDebugTypeKeyword node, TContext ctx)
            {
                owner.VisitSessionDebugTypeKeyword(node, ctx);
            }

            /// <summary>
            /// Keeping the before- and after-children hooks apart lets the provider set up state in
            /// ctx in BeforeChildrenSessionDebugTypeKeyword and read or clear it in
            /// AfterChildrenSessionDebugTypeKeyword.
            /// </summary>
            protected override void BeforeChildren(TdSessionDebugTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSessionDebugTypeKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSessionDebugTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenSessionDebugTypeKeyword(node, ctx);
            }

            protected override void EnterNode(TdSessionDebugTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeSessionDebugTypeKeyword(node, ctx);
            }

            protected override void ExitNode(TdSessionDebugTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeSessionDebugTypeKeyword(node, ctx);
            }
        }
        #endregion
        #region SetOrResetKeywordDelegate
        /// <summary>
        /// Adapter for TdSetOrResetKeyword nodes, forwarding to the provider methods ending in
        /// SetOrResetKeyword.
        /// </summary>
        private class SetOrResetKeywordDelegate : AstDelegate<TdSetOrResetKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SetOrResetKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The ctx value is passed by value as TContext; if TContext is a value type, changes
            /// the provider makes to its own copy are not seen by the caller of this hook.
            /// </summary>
            protected override void Visit(TdSetOrResetKeyword node, TContext ctx)
            {
                owner.VisitSetOrResetKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSetOrResetKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSetOrResetKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSetOrResetKeyword node, TContext ctx)
            {
                owner.AfterChildrenSetOrResetKeyword(node, ctx);
            }

            protected override void EnterNode(TdSetOrResetKeyword node, TContext ctx)
            {
                owner.EnterNodeSetOrResetKeyword(node, ctx);
            }

            protected override void ExitNode(TdSetOrResetKeyword node, TContext ctx)
            {
                owner.ExitNodeSetOrResetKeyword(node, ctx);
            }
        }
        #endregion
        #region SetRoleValuesKeywordDelegate
        /// <summary>
        /// Adapter for TdSetRoleValuesKeyword nodes, forwarding to the provider methods ending in
        /// SetRoleValuesKeyword.
        /// </summary>
        private class SetRoleValuesKeywordDelegate : AstDelegate<TdSetRoleValuesKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SetRoleValuesKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSetRoleValuesKeyword node, TContext ctx)
            {
                owner.VisitSetRoleValuesKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSetRoleValuesKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSetRoleValuesKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSetRoleValuesKeyword node, TContext ctx)
            {
                owner.AfterChildrenSetRoleValuesKeyword(node, ctx);
            }

            /// <summary>
            /// Every node type in this set gets its own EnterNode target, so the provider can react
            /// to entering a TdSetRoleValuesKeyword without having to test the node type inside a
            /// shared handler.
            /// </summary>
            protected override void EnterNode(TdSetRoleValuesKeyword node, TContext ctx)
            {
                owner.EnterNodeSetRoleValuesKeyword(node, ctx);
            }

            protected override void ExitNode(TdSetRoleValuesKeyword node, TContext ctx)
            {
                owner.ExitNodeSetRoleValuesKeyword(node, ctx);
            }
        }
        #endregion
        #region ShowObjectKeywordDelegate
        /// <summary>
        /// Adapter for TdShowObjectKeyword nodes, forwarding to the provider methods ending in
        /// ShowObjectKeyword.
        /// </summary>
        private class ShowObjectKeywordDelegate : AstDelegate<TdShowObjectKeyword, TContext>
        {
            /// <summary>
            /// The field has the same name in every delegate, but each class declares its own copy;
            /// nothing is shared between delegate instances except, possibly, the provider object
            /// they point to.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ShowObjectKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdShowObjectKeyword node, TContext ctx)
            {
                owner.VisitShowObjectKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdShowObjectKeyword node, TContext ctx)
            {
                owner.BeforeChildrenShowObjectKeyword(node, ctx);
            }

            protected override void AfterChildren(TdShowObjectKeyword node, TContext ctx)
            {
                owner.AfterChildrenShowObjectKeyword(node, ctx);
            }

            protected override void EnterNode(TdShowObjectKeyword node, TContext ctx)
            {
                owner.EnterNodeShowObjectKeyword(node, ctx);
            }

            protected override void ExitNode(TdShowObjectKeyword node, TContext ctx)
            {
                owner.ExitNodeShowObjectKeyword(node, ctx);
            }
        }
        #endregion
        #region SingleOrMultipleKeywordDelegate
        /// <summary>
        /// Adapter for TdSingleOrMultipleKeyword nodes, forwarding to the provider methods ending
        /// in SingleOrMultipleKeyword.
        /// </summary>
        private class SingleOrMultipleKeywordDelegate : AstDelegate<TdSingleOrMultipleKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SingleOrMultipleKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSingleOrMultipleKeyword node, TContext ctx)
            {
                owner.VisitSingleOrMultipleKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSingleOrMultipleKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSingleOrMultipleKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSingleOrMultipleKeyword node, TContext ctx)
            {
                owner.AfterChildrenSingleOrMultipleKeyword(node, ctx);
            }

            protected override void EnterNode(TdSingleOrMultipleKeyword node, TContext ctx)
            {
                owner.EnterNodeSingleOrMultipleKeyword(node, ctx);
            }

            /// <summary>
            /// Provider exceptions are not caught here, so an exception from
            /// ExitNodeSingleOrMultipleKeyword propagates straight to whatever code in the base
            /// invoked this hook.
            /// </summary>
            protected override void ExitNode(TdSingleOrMultipleKeyword node, TContext ctx)
            {
                owner.ExitNodeSingleOrMultipleKeyword(node, ctx);
            }
        }
        #endregion
        #region SubstrFunctionSeparatorKeywordDelegate
        /// <summary>
        /// Adapter for TdSubstrFunctionSeparatorKeyword nodes; for example, the AfterChildren hook
        /// goes to AfterChildrenSubstrFunctionSeparatorKeyword.
        /// </summary>
        private class SubstrFunctionSeparatorKeywordDelegate : AstDelegate<TdSubstrFunctionSeparatorKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SubstrFunctionSeparatorKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
            {
                owner.VisitSubstrFunctionSeparatorKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSubstrFunctionSeparatorKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
            {
                owner.AfterChildrenSubstrFunctionSeparatorKeyword(node, ctx);
            }

            protected override void EnterNode(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
            {
                owner.EnterNodeSubstrFunctionSeparatorKeyword(node, ctx);
            }

            protected override void ExitNode(TdSubstrFunctionSeparatorKeyword node, TContext ctx)
            {
                owner.ExitNodeSubstrFunctionSeparatorKeyword(node, ctx);
            }
        }
        #endregion
        #region SubstrSubstringKeywordDelegate
        /// <summary>
        /// Adapter for TdSubstrSubstringKeyword nodes. It is a separate class from the one above
        /// because AstDelegate is typed per node type, and each node type needs its own closed
        /// AstDelegate subclass.
        /// </summary>
        private class SubstrSubstringKeywordDelegate : AstDelegate<TdSubstrSubstringKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public SubstrSubstringKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSubstrSubstringKeyword node, TContext ctx)
            {
                owner.VisitSubstrSubstringKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSubstrSubstringKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSubstrSubstringKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSubstrSubstringKeyword node, TContext ctx)
            {
                owner.AfterChildrenSubstrSubstringKeyword(node, ctx);
            }

            protected override void EnterNode(TdSubstrSubstringKeyword node, TContext ctx)
            {
                owner.EnterNodeSubstrSubstringKeyword(node, ctx);
            }

            protected override void ExitNode(TdSubstrSubstringKeyword node, TContext ctx)
            {
                owner.ExitNodeSubstrSubstringKeyword(node, ctx);
            }
        }
        #endregion
        #region TemporaryVolatileKeywordDelegate
        /// <summary>
        /// Adapter for TdTemporaryVolatileKeyword nodes, forwarding to the provider methods ending
        /// in TemporaryVolatileKeyword.
        /// </summary>
        private class TemporaryVolatileKeywordDelegate : AstDelegate<TdTemporaryVolatileKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner parameter is typed as TdDelegateProvider&lt;TContext&gt;, not as the
            /// SqlDelegateProvider base, so the forwarding calls can reach members declared on this
            /// provider type.
            /// </summary>
            public TemporaryVolatileKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTemporaryVolatileKeyword node, TContext ctx)
            {
                owner.VisitTemporaryVolatileKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdTemporaryVolatileKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTemporaryVolatileKeyword(node, ctx);
            }

            protected override void AfterChildren(TdTemporaryVolatileKeyword node, TContext ctx)
            {
                owner.AfterChildrenTemporaryVolatileKeyword(node, ctx);
            }

            protected override void EnterNode(TdTemporaryVolatileKeyword node, TContext ctx)
            {
                owner.EnterNodeTemporaryVolatileKeyword(node, ctx);
            }

            protected override void ExitNode(TdTemporaryVolatileKeyword node, TContext ctx)
            {
                owner.ExitNodeTemporaryVolatileKeyword(node, ctx);
            }
        }
        #endregion
        #region TimeZoneKeywordEnumDelegate
        /// <summary>
        /// Adapter for TdTimeZoneKeywordEnum nodes. The "Enum" suffix is part of the node type name
        /// and stays in the targets, as in VisitTimeZoneKeywordEnum.
        /// </summary>
        private class TimeZoneKeywordEnumDelegate : AstDelegate<TdTimeZoneKeywordEnum, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public TimeZoneKeywordEnumDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTimeZoneKeywordEnum node, TContext ctx)
            {
                owner.VisitTimeZoneKeywordEnum(node, ctx);
            }

            protected override void BeforeChildren(TdTimeZoneKeywordEnum node, TContext ctx)
            {
                owner.BeforeChildrenTimeZoneKeywordEnum(node, ctx);
            }

            protected override void AfterChildren(TdTimeZoneKeywordEnum node, TContext ctx)
            {
                owner.AfterChildrenTimeZoneKeywordEnum(node, ctx);
            }

            protected override void EnterNode(TdTimeZoneKeywordEnum node, TContext ctx)
            {
                owner.EnterNodeTimeZoneKeywordEnum(node, ctx);
            }

            protected override void ExitNode(TdTimeZoneKeywordEnum node, TContext ctx)
            {
                owner.ExitNodeTimeZoneKeywordEnum(node, ctx);
            }
        }
        #endregion
        #region TransactionTimeValidTimeKeywordDelegate
        /// <summary>
        /// Adapter for TdTransactionTimeValidTimeKeyword nodes, forwarding to the provider methods
        /// ending in TransactionTimeValidTimeKeyword.
        /// </summary>
        private class TransactionTimeValidTimeKeywordDelegate : AstDelegate<TdTransactionTimeValidTimeKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public TransactionTimeValidTimeKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The provider method's return value, if any, is not used; a void hook has nothing to
            /// hand back, so results must flow through ctx or the provider.
            /// </summary>
            protected override void Visit(TdTransactionTimeValidTimeKeyword node, TContext ctx)
            {
                owner.VisitTransactionTimeValidTimeKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdTransactionTimeValidTimeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTransactionTimeValidTimeKeyword(node, ctx);
            }

            protected override void AfterChildren(TdTransactionTimeValidTimeKeyword node, TContext ctx)
            {
                owner.AfterChildrenTransactionTimeValidTimeKeyword(node, ctx);
            }

            protected override void EnterNode(TdTransactionTimeValidTimeKeyword node, TContext ctx)
            {
                owner.EnterNodeTransactionTimeValidTimeKeyword(node, ctx);
            }

            protected override void ExitNode(TdTransactionTimeValidTimeKeyword node, TContext ctx)
            {
                owner.ExitNodeTransactionTimeValidTimeKeyword(node, ctx);
            }
        }
        #endregion
        #region TypeAliasKeywordDelegate
        /// <summary>
        /// Adapter for TdTypeAliasKeyword nodes, forwarding to the provider methods ending in
        /// TypeAliasKeyword.
        /// </summary>
        private class TypeAliasKeywordDelegate : AstDelegate<TdTypeAliasKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public TypeAliasKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTypeAliasKeyword node, TContext ctx)
            {
                owner.VisitTypeAliasKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdTypeAliasKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(TdTypeAliasKeyword node, TContext ctx)
            {
                owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void EnterNode(TdTypeAliasKeyword node, TContext ctx)
            {
                owner.EnterNodeTypeAliasKeyword(node, ctx);
            }

            protected override void ExitNode(TdTypeAliasKeyword node, TContext ctx)
            {
                owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }
        #endregion
        #region UdtGrantKeywordDelegate
        /// <summary>
        /// Adapter for TdUdtGrantKeyword nodes; "Udt" is kept as written in the targets, for
        /// example EnterNodeUdtGrantKeyword.
        /// </summary>
        private class UdtGrantKeywordDelegate : AstDelegate<TdUdtGrantKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public UdtGrantKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdUdtGrantKeyword node, TContext ctx)
            {
                owner.VisitUdtGrantKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdUdtGrantKeyword node, TContext ctx)
            {
                owner.BeforeChildrenUdtGrantKeyword(node, ctx);
            }

            protected override void AfterChildren(TdUdtGrantKeyword node, TContext ctx)
            {
                owner.AfterChildrenUdtGrantKeyword(node, ctx);
            }

            protected override void EnterNode(TdUdtGrantKeyword node, TContext ctx)
            {
                owner.EnterNodeUdtGrantKeyword(node, ctx);
            }

            protected override void ExitNode(TdUdtGrantKeyword node, TContext ctx)
            {
                owner.ExitNodeUdtGrantKeyword(node, ctx);
            }
        }
        #endregion
        #region XmlCommonFunctionsKeywordsDelegate
        /// <summary>
        /// Adapter for TdXmlCommonFunctionsKeywords nodes. The plural "Keywords" in the node type
        /// carries into each target, so Visit calls VisitXmlCommonFunctionsKeywords, not a singular
        /// form.
        /// </summary>
        private class XmlCommonFunctionsKeywordsDelegate : AstDelegate<TdXmlCommonFunctionsKeywords, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public XmlCommonFunctionsKeywordsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdXmlCommonFunctionsKeywords node, TContext ctx)
            {
                owner.VisitXmlCommonFunctionsKeywords(node, ctx);
            }

            protected override void BeforeChildren(TdXmlCommonFunctionsKeywords node, TContext ctx)
            {
                owner.BeforeChildrenXmlCommonFunctionsKeywords(node, ctx);
            }

            protected override void AfterChildren(TdXmlCommonFunctionsKeywords node, TContext ctx)
            {
                owner.AfterChildrenXmlCommonFunctionsKeywords(node, ctx);
            }

            protected override void EnterNode(TdXmlCommonFunctionsKeywords node, TContext ctx)
            {
                owner.EnterNodeXmlCommonFunctionsKeywords(node, ctx);
            }

            protected override void ExitNode(TdXmlCommonFunctionsKeywords node, TContext ctx)
            {
                owner.ExitNodeXmlCommonFunctionsKeywords(node, ctx);
            }
        }
        #endregion
        #region XmlOrXmlTypeKeywordDelegate
        /// <summary>
        /// Adapter for TdXmlOrXmlTypeKeyword nodes, forwarding to the provider methods ending in
        /// XmlOrXmlTypeKeyword.
        /// </summary>
        private class XmlOrXmlTypeKeywordDelegate : AstDelegate<TdXmlOrXmlTypeKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public XmlOrXmlTypeKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdXmlOrXmlTypeKeyword node, TContext ctx)
            {
                owner.VisitXmlOrXmlTypeKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdXmlOrXmlTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenXmlOrXmlTypeKeyword(node, ctx);
            }

            protected override void AfterChildren(TdXmlOrXmlTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenXmlOrXmlTypeKeyword(node, ctx);
            }

            protected override void EnterNode(TdXmlOrXmlTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeXmlOrXmlTypeKeyword(node, ctx);
            }

            protected override void ExitNode(TdXmlOrXmlTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeXmlOrXmlTypeKeyword(node, ctx);
            }
        }
        #endregion
        #region AmbiguousCastOrFunctionDelegate
        /// <summary>
        /// Adapter for TdAmbiguousCastOrFunction nodes. The delegate does not decide anything about
        /// the node; any choice between readings of it would have to be made in the provider's
        /// AmbiguousCastOrFunction methods.
        /// </summary>
        private class AmbiguousCastOrFunctionDelegate : AstDelegate<TdAmbiguousCastOrFunction, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AmbiguousCastOrFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is forwarded as TdAmbiguousCastOrFunction without being narrowed or
            /// rewritten, so the provider sees exactly the node the walk reached.
            /// </summary>
            protected override void Visit(TdAmbiguousCastOrFunction node, TContext ctx)
            {
                owner.VisitAmbiguousCastOrFunction(node, ctx);
            }

            protected override void BeforeChildren(TdAmbiguousCastOrFunction node, TContext ctx)
            {
                owner.BeforeChildrenAmbiguousCastOrFunction(node, ctx);
            }

            protected override void AfterChildren(TdAmbiguousCastOrFunction node, TContext ctx)
            {
                owner.AfterChildrenAmbiguousCastOrFunction(node, ctx);
            }

            protected override void EnterNode(TdAmbiguousCastOrFunction node, TContext ctx)
            {
                owner.EnterNodeAmbiguousCastOrFunction(node, ctx);
            }

            protected override void ExitNode(TdAmbiguousCastOrFunction node, TContext ctx)
            {
                owner.ExitNodeAmbiguousCastOrFunction(node, ctx);
            }
        }
        #endregion
        #region AtTimeZoneDelegate
        /// <summary>
        /// Adapter for TdAtTimeZone nodes, forwarding to VisitAtTimeZone and the four other
        /// AtTimeZone hooks on the provider.
        /// </summary>
        private class AtTimeZoneDelegate : AstDelegate<TdAtTimeZone, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AtTimeZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdAtTimeZone node, TContext ctx)
            {
                owner.VisitAtTimeZone(node, ctx);
            }

            protected override void BeforeChildren(TdAtTimeZone node, TContext ctx)
            {
                owner.BeforeChildrenAtTimeZone(node, ctx);
            }

            protected override void AfterChildren(TdAtTimeZone node, TContext ctx)
            {
                owner.AfterChildrenAtTimeZone(node, ctx);
            }

            protected override void EnterNode(TdAtTimeZone node, TContext ctx)
            {
                owner.EnterNodeAtTimeZone(node, ctx);
            }

            protected override void ExitNode(TdAtTimeZone node, TContext ctx)
            {
                owner.ExitNodeAtTimeZone(node, ctx);
            }
        }
        #endregion
        #region CastDelegate
        /// <summary>
        /// Adapter for TdCast nodes. The worked name rule gives VisitCast, BeforeChildrenCast,
        /// AfterChildrenCast, EnterNodeCast and ExitNodeCast.
        /// </summary>
        private class CastDelegate : AstDelegate<TdCast, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CastDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdCast node, TContext ctx)
            {
                owner.VisitCast(node, ctx);
            }

            protected override void BeforeChildren(TdCast node, TContext ctx)
            {
                owner.BeforeChildrenCast(node, ctx);
            }

            /// <summary>
            /// If a provider keeps a stack in ctx for nested TdCast nodes, pushing in
            /// BeforeChildrenCast and popping here keeps it balanced only if the base calls both
            /// hooks for every node. This class forwards whatever calls it receives.
            /// </summary>
            protected override void AfterChildren(TdCast node, TContext ctx)
            {
                owner.AfterChildrenCast(node, ctx);
            }

            protected override void EnterNode(TdCast node, TContext ctx)
            {
                owner.EnterNodeCast(node, ctx);
            }

            protected override void ExitNode(TdCast node, TContext ctx)
            {
                owner.ExitNodeCast(node, ctx);
            }
        }
        #endregion
        #region CastArgumentDelegate
        /// <summary>
        /// Adapter for TdCastArgument nodes, forwarding to the provider methods ending in
        /// CastArgument.
        /// </summary>
        private class CastArgumentDelegate : AstDelegate<TdCastArgument, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CastArgumentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdCastArgument node, TContext ctx)
            {
                owner.VisitCastArgument(node, ctx);
            }

            protected override void BeforeChildren(TdCastArgument node, TContext ctx)
            {
                owner.BeforeChildrenCastArgument(node, ctx);
            }

            protected override void AfterChildren(TdCastArgument node, TContext ctx)
            {
                owner.AfterChildrenCastArgument(node, ctx);
            }

            protected override void EnterNode(TdCastArgument node, TContext ctx)
            {
                owner.EnterNodeCastArgument(node, ctx);
            }

            protected override void ExitNode(TdCastArgument node, TContext ctx)
            {
                owner.ExitNodeCastArgument(node, ctx);
            }
        }
        #endregion
        #region CastArgumentByDataAttributeDelegate
        /// <summary>
        /// Adapter for TdCastArgumentByDataAttribute nodes. Its targets share the CastArgument
        /// prefix with the class above but are distinct methods, so
        /// VisitCastArgumentByDataAttribute is called here, not VisitCastArgument.
        /// </summary>
        private class CastArgumentByDataAttributeDelegate : AstDelegate<TdCastArgumentByDataAttribute, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CastArgumentByDataAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdCastArgumentByDataAttribute node, TContext ctx)
            {
                owner.VisitCastArgumentByDataAttribute(node, ctx);
            }

            protected override void BeforeChildren(TdCastArgumentByDataAttribute node, TContext ctx)
            {
                owner.BeforeChildrenCastArgumentByDataAttribute(node, ctx);
            }

            protected override void AfterChildren(TdCastArgumentByDataAttribute node, TContext ctx)
            {
                owner.AfterChildrenCastArgumentByDataAttribute(node, ctx);
            }

            protected override void EnterNode(TdCastArgumentByDataAttribute node, TContext ctx)
            {
                owner.EnterNodeCastArgumentByDataAttribute(node, ctx);
            }

            protected override void ExitNode(TdCastArgumentByDataAttribute node, TContext ctx)
            {
                owner.ExitNodeCastArgumentByDataAttribute(node, ctx);
            }
        }
        #endregion
        #region CastArgumentByTypeDelegate
        /// <summary>
        /// Adapter for TdCastArgumentByType nodes, forwarding to the provider methods ending in
        /// CastArgumentByType.
        /// </summary>
        private class CastArgumentByTypeDelegate : AstDelegate<TdCastArgumentByType, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public CastArgumentByTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The provider gets the node already typed as TdCastArgumentByType, so its handler can
            /// use members of that type directly.
            /// </summary>
            protected override void Visit(TdCastArgumentByType node, TContext ctx)
            {
                owner.VisitCastArgumentByType(node, ctx);
            }

            protected override void BeforeChildren(TdCastArgumentByType node, TContext ctx)
            {
                owner.BeforeChildrenCastArgumentByType(node, ctx);
            }

            protected override void AfterChildren(TdCastArgumentByType node, TContext ctx)
            {
                owner.AfterChildrenCastArgumentByType(node, ctx);
            }

            protected override void EnterNode(TdCastArgumentByType node, TContext ctx)
            {
                owner.EnterNodeCastArgumentByType(node, ctx);
            }

            protected override void ExitNode(TdCastArgumentByType node, TContext ctx)
            {
                owner.ExitNodeCastArgumentByType(node, ctx);
            }
        }
        #endregion
        #region DataAttributeCastTargetDelegate
        private partial class DataAttributeCastTargetDelegate : AstDelegate<TdDataAttributeCastTarget, TContext>
        {
            /// <summary>
            /// Declared in a partial class, unlike the sibling delegates. This declaration
            /// overrides Visit, BeforeChildren and AfterChildren, each forwarding to the provider's
            /// DataAttributeCastTarget method.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Follows the same pattern as the other constructors: the request goes to the base,
            /// and owner is bound afterwards for the forwarding overrides.
            /// </summary>
            public DataAttributeCastTargetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards TdDataAttributeCastTarget nodes to VisitDataAttributeCastTarget, keeping
            /// the node and ctx unchanged.
            /// </summary>
            protected override void Visit(TdDataAttributeCastTarget node, TContext ctx)
            {
                owner.VisitDataAttributeCastTarget(node, ctx);
            }

            /// <summary>
            /// Paired with AfterChildren below; the provider's DataAttributeCastTarget methods
            /// receive the same ctx instance, so work started here can be finished there.
            /// </summary>
            protected override void BeforeChildren(TdDataAttributeCastTarget node, TContext ctx)
            {
                owner.BeforeChildrenDataAttributeCastTarget(node, ctx);
            }

            /// <summary>
            /// Last override in this declaration. It forwards to
            /// AfterChildrenDataAttributeCastTarget under the same matching-prefix rule as every
            /// other hook in this set.
            /// </summary>
            protected override void AfterChildren(TdDataAttributeCastTarget node, TContext ctx)
            {
                owner.AfterChildrenDataAttributeCastTarget(node, ctx);
            }
        }
        #endregion
    }
    #endregion
}
#endregion
