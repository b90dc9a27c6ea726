/*
 * Routes visitor callbacks for a set of Td syntax-tree node types back to the enclosing
 * TdDelegateProvider. Each nested class derives from AstDelegate for one node type and overrides
 * its traversal hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) with a single
 * call to the owner method that has the matching name, passing the node and the context through
 * unchanged. The only field the delegates declare here is the owner reference, so all handling and
 * any state carried through a walk live in the owner's methods and in TContext. The base class,
 * built from the VisitorRequest, raises the hooks, and these classes only choose which owner
 * method answers each one. The cast-target-type delegate is the one place that converts its node,
 * to SqlCastTargetType, before forwarding.
 */
#nullable disable
using Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Sql.Ast
{

    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Private Delegates
        /// <summary>
        /// Adapter between the visitor framework and the owner's CaseN handlers. The base class is
        /// closed over TdCaseN, so every override already receives the node typed as TdCaseN and
        /// can forward it without a runtime type check.
        /// </summary>
        private class CaseNDelegate : AstDelegate<TdCaseN, TContext>
        {
            /// <summary>
            /// Provider instance that receives every callback from this delegate. It is assigned
            /// once in the constructor and is readonly afterwards, so the delegate stays bound to
            /// the provider that created it for its whole lifetime.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest is passed to the AstDelegate base untouched, and the delegate
            /// adds only the owner link. Two delegates built from the same request but with
            /// different owners therefore differ only in which provider handles the node.
            /// </summary>
            public CaseNDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing runs before or after the forwarded call, so the effect of this hook on ctx
            /// is exactly whatever VisitCaseN does.
            /// </summary>
            protected override void Visit(TdCaseN node, TContext ctx)
            {
                owner.VisitCaseN(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren map one to one onto BeforeChildrenCaseN and
            /// AfterChildrenCaseN. Work that the owner splits across this pair, such as pushing and
            /// popping something in ctx, stays paired on the owner side.
            /// </summary>
            protected override void BeforeChildren(TdCaseN node, TContext ctx)
            {
                owner.BeforeChildrenCaseN(node, ctx);
            }

            /// <summary>
            /// Mirrors the BeforeChildren hook. Keeping it a plain forward means the owner alone
            /// decides whether the two calls must balance.
            /// </summary>
            protected override void AfterChildren(TdCaseN node, TContext ctx)
            {
                owner.AfterChildrenCaseN(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode each go to their own owner method, so a provider subclass can
            /// react to one phase of a CaseN node without overriding the others.
            /// </summary>
            protected override void EnterNode(TdCaseN node, TContext ctx)
            {
                owner.EnterNodeCaseN(node, ctx);
            }

            /// <summary>
            /// The last CaseN hook, forwarded to ExitNodeCaseN with the same node and context the
            /// other hooks received.
            /// </summary>
            protected override void ExitNode(TdCaseN node, TContext ctx)
            {
                owner.ExitNodeCaseN(node, ctx);
            }
        }

        /// <summary>
        /// Applies the CaseN pattern to TdAtNameExpr: five overrides, each a single call to the
        /// owner method named after the hook plus "AtNameExpr".
        /// </summary>
        private class AtNameExprDelegate : AstDelegate<TdAtNameExpr, TContext>
        {
            /// <summary>
            /// Owner link for AtNameExpr callbacks. Because this is the only instance field,
            /// creating one delegate per visitor request carries no other state.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate is created with its owner, so the owner reference is in place before
            /// any hook can be invoked on it.
            /// </summary>
            public AtNameExprDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node type fixed by the generic argument reaches VisitAtNameExpr as-is, with no
            /// conversion or null check in between.
            /// </summary>
            protected override void Visit(TdAtNameExpr node, TContext ctx)
            {
                owner.VisitAtNameExpr(node, ctx);
            }

            protected override void BeforeChildren(TdAtNameExpr node, TContext ctx)
            {
                owner.BeforeChildrenAtNameExpr(node, ctx);
            }

            protected override void AfterChildren(TdAtNameExpr node, TContext ctx)
            {
                owner.AfterChildrenAtNameExpr(node, ctx);
            }

            /// <summary>
            /// Entry and exit hooks for TdAtNameExpr follow the same forwarding as the other three.
            /// Ordering between them comes from the base class, not from this delegate.
            /// </summary>
            protected override void EnterNode(TdAtNameExpr node, TContext ctx)
            {
                owner.EnterNodeAtNameExpr(node, ctx);
            }

            protected override void ExitNode(TdAtNameExpr node, TContext ctx)
            {
                owner.ExitNodeAtNameExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdAutoCompress nodes. None of its overrides inspects the node, so changing
        /// how these nodes are treated means overriding the owner's AutoCompress methods, not
        /// editing this class.
        /// </summary>
        private class AutoCompressDelegate : AstDelegate<TdAutoCompress, TContext>
        {
            /// <summary>
            /// A private nested class may call members of its containing class even when they are
            /// private or protected, so the owner's handlers can stay hidden from outside the
            /// provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public AutoCompressDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitAutoCompress, and the owner's result, including any exception it
            /// throws, passes straight back to the caller of this hook.
            /// </summary>
            protected override void Visit(TdAutoCompress node, TContext ctx)
            {
                owner.VisitAutoCompress(node, ctx);
            }

            /// <summary>
            /// Forwarded before the children of a TdAutoCompress node are processed, to
            /// BeforeChildrenAutoCompress.
            /// </summary>
            protected override void BeforeChildren(TdAutoCompress node, TContext ctx)
            {
                owner.BeforeChildrenAutoCompress(node, ctx);
            }

            protected override void AfterChildren(TdAutoCompress node, TContext ctx)
            {
                owner.AfterChildrenAutoCompress(node, ctx);
            }

            protected override void EnterNode(TdAutoCompress node, TContext ctx)
            {
                owner.EnterNodeAutoCompress(node, ctx);
            }

            protected override void ExitNode(TdAutoCompress node, TContext ctx)
            {
                owner.ExitNodeAutoCompress(node, ctx);
            }
        }

        private partial class AsDataTypeDelegate : AstDelegate<TdAsDataType, TContext>
        {
            /// <summary>
            /// Forwards the Visit hook for TdAsDataType nodes to the owner's VisitAsDataType with
            /// node and context unchanged. The remaining hooks of this class do the same for their
            /// own owner methods.
            /// </summary>
            protected override void Visit(TdAsDataType node, TContext ctx)
            {
                owner.VisitAsDataType(node, ctx);
            }

            protected override void BeforeChildren(TdAsDataType node, TContext ctx)
            {
                owner.BeforeChildrenAsDataType(node, ctx);
            }

            protected override void AfterChildren(TdAsDataType node, TContext ctx)
            {
                owner.AfterChildrenAsDataType(node, ctx);
            }

            /// <summary>
            /// EnterNode for TdAsDataType goes to EnterNodeAsDataType, and ExitNode below goes to
            /// ExitNodeAsDataType, so the entry and exit phases stay separate on the owner side.
            /// </summary>
            protected override void EnterNode(TdAsDataType node, TContext ctx)
            {
                owner.EnterNodeAsDataType(node, ctx);
            }

            protected override void ExitNode(TdAsDataType node, TContext ctx)
            {
                owner.ExitNodeAsDataType(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdAsDeferredLocator nodes. Each hook hands the node to the owner method
        /// with the same hook prefix and the suffix "AsDeferredLocator".
        /// </summary>
        private class AsDeferredLocatorDelegate : AstDelegate<TdAsDeferredLocator, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the creating provider so the hooks can reach its AsDeferredLocator handlers,
            /// and passes the request on to the base.
            /// </summary>
            public AsDeferredLocatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is already typed as TdAsDeferredLocator by the generic base, so
            /// VisitAsDeferredLocator receives the concrete type directly.
            /// </summary>
            protected override void Visit(TdAsDeferredLocator node, TContext ctx)
            {
                owner.VisitAsDeferredLocator(node, ctx);
            }

            protected override void BeforeChildren(TdAsDeferredLocator node, TContext ctx)
            {
                owner.BeforeChildrenAsDeferredLocator(node, ctx);
            }

            protected override void AfterChildren(TdAsDeferredLocator node, TContext ctx)
            {
                owner.AfterChildrenAsDeferredLocator(node, ctx);
            }

            /// <summary>
            /// Entry into a TdAsDeferredLocator node is reported to EnterNodeAsDeferredLocator, and
            /// the matching exit hook follows the same route.
            /// </summary>
            protected override void EnterNode(TdAsDeferredLocator node, TContext ctx)
            {
                owner.EnterNodeAsDeferredLocator(node, ctx);
            }

            protected override void ExitNode(TdAsDeferredLocator node, TContext ctx)
            {
                owner.ExitNodeAsDeferredLocator(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdAssignmentStat nodes, forwarding all five hooks to the owner's
        /// AssignmentStat handlers.
        /// </summary>
        private class AssignmentStatDelegate : AstDelegate<TdAssignmentStat, TContext>
        {
            /// <summary>
            /// Readonly owner reference. Once constructed, the delegate cannot be pointed at a
            /// different provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public AssignmentStatDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the assignment statement node and the shared context to
            /// VisitAssignmentStat. Any state the owner builds in ctx is visible to the hooks of
            /// other node types that use the same context.
            /// </summary>
            protected override void Visit(TdAssignmentStat node, TContext ctx)
            {
                owner.VisitAssignmentStat(node, ctx);
            }

            protected override void BeforeChildren(TdAssignmentStat node, TContext ctx)
            {
                owner.BeforeChildrenAssignmentStat(node, ctx);
            }

            protected override void AfterChildren(TdAssignmentStat node, TContext ctx)
            {
                owner.AfterChildrenAssignmentStat(node, ctx);
            }

            protected override void EnterNode(TdAssignmentStat node, TContext ctx)
            {
                owner.EnterNodeAssignmentStat(node, ctx);
            }

            protected override void ExitNode(TdAssignmentStat node, TContext ctx)
            {
                owner.ExitNodeAssignmentStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdAssignNumber nodes. Its structure matches the other delegates here,
        /// differing only in node type and in the owner methods it calls.
        /// </summary>
        private class AssignNumberDelegate : AstDelegate<TdAssignNumber, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructor keeps the owner and defers everything else to the AstDelegate base
            /// through the request.
            /// </summary>
            public AssignNumberDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitAssignNumber receives the node untouched, and this override adds no handling of
            /// its own.
            /// </summary>
            protected override void Visit(TdAssignNumber node, TContext ctx)
            {
                owner.VisitAssignNumber(node, ctx);
            }

            protected override void BeforeChildren(TdAssignNumber node, TContext ctx)
            {
                owner.BeforeChildrenAssignNumber(node, ctx);
            }

            protected override void AfterChildren(TdAssignNumber node, TContext ctx)
            {
                owner.AfterChildrenAssignNumber(node, ctx);
            }

            /// <summary>
            /// Reports entry into a TdAssignNumber node to EnterNodeAssignNumber.
            /// </summary>
            protected override void EnterNode(TdAssignNumber node, TContext ctx)
            {
                owner.EnterNodeAssignNumber(node, ctx);
            }

            protected override void ExitNode(TdAssignNumber node, TContext ctx)
            {
                owner.ExitNodeAssignNumber(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for TdCharacterStringLiteral nodes. All five hooks go to owner methods ending
        /// in "CharacterStringLiteral".
        /// </summary>
        private class CharacterStringLiteralDelegate : AstDelegate<TdCharacterStringLiteral, TContext>
        {
            /// <summary>
            /// Provider whose CharacterStringLiteral handlers serve this delegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public CharacterStringLiteralDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A literal node usually has nothing below it, but the delegate still forwards every
            /// hook, so the owner decides which of them matter.
            /// </summary>
            protected override void Visit(TdCharacterStringLiteral node, TContext ctx)
            {
                owner.VisitCharacterStringLiteral(node, ctx);
            }

            protected override void BeforeChildren(TdCharacterStringLiteral node, TContext ctx)
            {
                owner.BeforeChildrenCharacterStringLiteral(node, ctx);
            }

            protected override void AfterChildren(TdCharacterStringLiteral node, TContext ctx)
            {
                owner.AfterChildrenCharacterStringLiteral(node, ctx);
            }

            protected override void EnterNode(TdCharacterStringLiteral node, TContext ctx)
            {
                owner.EnterNodeCharacterStringLiteral(node, ctx);
            }

            protected override void ExitNode(TdCharacterStringLiteral node, TContext ctx)
            {
                owner.ExitNodeCharacterStringLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCircumflexOperator nodes, routing each hook to the owner method with the
        /// same prefix and the suffix "CircumflexOperator".
        /// </summary>
        private class CircumflexOperatorDelegate : AstDelegate<TdCircumflexOperator, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider at construction. The request goes to the base
            /// class unchanged.
            /// </summary>
            public CircumflexOperatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for the operator node goes to VisitCircumflexOperator together with the
            /// current context.
            /// </summary>
            protected override void Visit(TdCircumflexOperator node, TContext ctx)
            {
                owner.VisitCircumflexOperator(node, ctx);
            }

            protected override void BeforeChildren(TdCircumflexOperator node, TContext ctx)
            {
                owner.BeforeChildrenCircumflexOperator(node, ctx);
            }

            protected override void AfterChildren(TdCircumflexOperator node, TContext ctx)
            {
                owner.AfterChildrenCircumflexOperator(node, ctx);
            }

            protected override void EnterNode(TdCircumflexOperator node, TContext ctx)
            {
                owner.EnterNodeCircumflexOperator(node, ctx);
            }

            protected override void ExitNode(TdCircumflexOperator node, TContext ctx)
            {
                owner.ExitNodeCircumflexOperator(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdBeginEndRequest nodes. Hooks map to the owner's BeginEndRequest methods
        /// one for one.
        /// </summary>
        private class BeginEndRequestDelegate : AstDelegate<TdBeginEndRequest, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public BeginEndRequestDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitBeginEndRequest receives the node and context directly.
            /// </summary>
            protected override void Visit(TdBeginEndRequest node, TContext ctx)
            {
                owner.VisitBeginEndRequest(node, ctx);
            }

            protected override void BeforeChildren(TdBeginEndRequest node, TContext ctx)
            {
                owner.BeforeChildrenBeginEndRequest(node, ctx);
            }

            protected override void AfterChildren(TdBeginEndRequest node, TContext ctx)
            {
                owner.AfterChildrenBeginEndRequest(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode for TdBeginEndRequest each reach their own owner method, so
            /// work done on entry can be undone on exit in the provider.
            /// </summary>
            protected override void EnterNode(TdBeginEndRequest node, TContext ctx)
            {
                owner.EnterNodeBeginEndRequest(node, ctx);
            }

            protected override void ExitNode(TdBeginEndRequest node, TContext ctx)
            {
                owner.ExitNodeBeginEndRequest(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdBT nodes. Each hook calls the owner method whose name is the hook name
        /// followed by "BT".
        /// </summary>
        private class BTDelegate : AstDelegate<TdBT, TContext>
        {
            /// <summary>
            /// Owner link used by all five BT hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public BTDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the TdBT node to VisitBT with no conversion.
            /// </summary>
            protected override void Visit(TdBT node, TContext ctx)
            {
                owner.VisitBT(node, ctx);
            }

            protected override void BeforeChildren(TdBT node, TContext ctx)
            {
                owner.BeforeChildrenBT(node, ctx);
            }

            protected override void AfterChildren(TdBT node, TContext ctx)
            {
                owner.AfterChildrenBT(node, ctx);
            }

            protected override void EnterNode(TdBT node, TContext ctx)
            {
                owner.EnterNodeBT(node, ctx);
            }

            protected override void ExitNode(TdBT node, TContext ctx)
            {
                owner.ExitNodeBT(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdByMultipleColumns nodes, forwarding every hook to the owner's
        /// ByMultipleColumns handlers.
        /// </summary>
        private class ByMultipleColumnsDelegate : AstDelegate<TdByMultipleColumns, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner, and the base class keeps the VisitorRequest.
            /// </summary>
            public ByMultipleColumnsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitByMultipleColumns gets the node as typed by the generic base.
            /// </summary>
            protected override void Visit(TdByMultipleColumns node, TContext ctx)
            {
                owner.VisitByMultipleColumns(node, ctx);
            }

            protected override void BeforeChildren(TdByMultipleColumns node, TContext ctx)
            {
                owner.BeforeChildrenByMultipleColumns(node, ctx);
            }

            protected override void AfterChildren(TdByMultipleColumns node, TContext ctx)
            {
                owner.AfterChildrenByMultipleColumns(node, ctx);
            }

            protected override void EnterNode(TdByMultipleColumns node, TContext ctx)
            {
                owner.EnterNodeByMultipleColumns(node, ctx);
            }

            protected override void ExitNode(TdByMultipleColumns node, TContext ctx)
            {
                owner.ExitNodeByMultipleColumns(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCastTargetType nodes. Unlike the other delegates here, it converts the
        /// node to SqlCastTargetType before every forwarded call, so it reaches owner handlers that
        /// take that type.
        /// </summary>
        private class CastTargetTypeDelegate : AstDelegate<TdCastTargetType, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor matches the other delegates: owner stored, request passed to the
            /// base.
            /// </summary>
            public CastTargetTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdCastTargetType node, TContext ctx)
            {
                // The explicit cast to SqlCastTargetType makes the call bind to the owner's
                // CastTargetType handler for that type. Removing the cast would change which
                // overload, if any, the call resolves to.
                owner.VisitCastTargetType((SqlCastTargetType)node, ctx);
            }

            protected override void BeforeChildren(TdCastTargetType node, TContext ctx)
            {
                // The same cast appears in every hook of this class, so all five phases reach
                // handlers typed on SqlCastTargetType rather than a mix of types.
                owner.BeforeChildrenCastTargetType((SqlCastTargetType)node, ctx);
            }

            protected override void AfterChildren(TdCastTargetType node, TContext ctx)
            {
                owner.AfterChildrenCastTargetType((SqlCastTargetType)node, ctx);
            }

            protected override void EnterNode(TdCastTargetType node, TContext ctx)
            {
                owner.EnterNodeCastTargetType((SqlCastTargetType)node, ctx);
            }

            protected override void ExitNode(TdCastTargetType node, TContext ctx)
            {
                // The exit hook also casts before forwarding. Any new hook added to this class
                // needs the same cast to reach the same family of handlers.
                owner.ExitNodeCastTargetType((SqlCastTargetType)node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCM nodes. Each hook forwards to the owner method with the matching prefix
        /// and the suffix "CM".
        /// </summary>
        private class CMDelegate : AstDelegate<TdCM, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CMDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the TdCM node and context to VisitCM.
            /// </summary>
            protected override void Visit(TdCM node, TContext ctx)
            {
                owner.VisitCM(node, ctx);
            }

            protected override void BeforeChildren(TdCM node, TContext ctx)
            {
                owner.BeforeChildrenCM(node, ctx);
            }

            protected override void AfterChildren(TdCM node, TContext ctx)
            {
                owner.AfterChildrenCM(node, ctx);
            }

            protected override void EnterNode(TdCM node, TContext ctx)
            {
                owner.EnterNodeCM(node, ctx);
            }

            protected override void ExitNode(TdCM node, TContext ctx)
            {
                owner.ExitNodeCM(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollect nodes, the first of a group whose node types share the "Collect"
        /// prefix. Each delegate in the group forwards to its own family of owner methods.
        /// </summary>
        private class CollectDelegate : AstDelegate<TdCollect, TContext>
        {
            /// <summary>
            /// Owner whose Collect handlers answer this delegate's hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public CollectDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollect receives the node and the context unchanged.
            /// </summary>
            protected override void Visit(TdCollect node, TContext ctx)
            {
                owner.VisitCollect(node, ctx);
            }

            protected override void BeforeChildren(TdCollect node, TContext ctx)
            {
                owner.BeforeChildrenCollect(node, ctx);
            }

            protected override void AfterChildren(TdCollect node, TContext ctx)
            {
                owner.AfterChildrenCollect(node, ctx);
            }

            protected override void EnterNode(TdCollect node, TContext ctx)
            {
                owner.EnterNodeCollect(node, ctx);
            }

            protected override void ExitNode(TdCollect node, TContext ctx)
            {
                owner.ExitNodeCollect(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumn nodes, forwarding to the owner's CollectColumn methods.
        /// </summary>
        private class CollectColumnDelegate : AstDelegate<TdCollectColumn, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitCollectColumn. The owner's handler for TdCollect and this one are
            /// separate methods, even when the nodes appear together in a tree.
            /// </summary>
            protected override void Visit(TdCollectColumn node, TContext ctx)
            {
                owner.VisitCollectColumn(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumn node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumn(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumn node, TContext ctx)
            {
                owner.AfterChildrenCollectColumn(node, ctx);
            }

            protected override void EnterNode(TdCollectColumn node, TContext ctx)
            {
                owner.EnterNodeCollectColumn(node, ctx);
            }

            protected override void ExitNode(TdCollectColumn node, TContext ctx)
            {
                owner.ExitNodeCollectColumn(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnAsStatistics nodes, with hooks mapped to owner methods
        /// ending in "CollectColumnAsStatistics".
        /// </summary>
        private class CollectColumnAsStatisticsDelegate : AstDelegate<TdCollectColumnAsStatistics, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnAsStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCollectColumnAsStatistics with no handling of its own.
            /// </summary>
            protected override void Visit(TdCollectColumnAsStatistics node, TContext ctx)
            {
                owner.VisitCollectColumnAsStatistics(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnAsStatistics node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnAsStatistics(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnAsStatistics node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnAsStatistics(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnAsStatistics node, TContext ctx)
            {
                owner.EnterNodeCollectColumnAsStatistics(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnAsStatistics node, TContext ctx)
            {
                owner.ExitNodeCollectColumnAsStatistics(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnMultipleData nodes, following the same
        /// one-hook-one-owner-method layout.
        /// </summary>
        private class CollectColumnMultipleDataDelegate : AstDelegate<TdCollectColumnMultipleData, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnMultipleDataDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollectColumnMultipleData receives the node as typed by the base class.
            /// </summary>
            protected override void Visit(TdCollectColumnMultipleData node, TContext ctx)
            {
                owner.VisitCollectColumnMultipleData(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnMultipleData node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnMultipleData(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnMultipleData node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnMultipleData(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnMultipleData node, TContext ctx)
            {
                owner.EnterNodeCollectColumnMultipleData(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnMultipleData node, TContext ctx)
            {
                owner.ExitNodeCollectColumnMultipleData(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnPartition nodes, routing to the owner's
        /// CollectColumnPartition handlers.
        /// </summary>
        private class CollectColumnPartitionDelegate : AstDelegate<TdCollectColumnPartition, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnPartitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the partition node and context to VisitCollectColumnPartition.
            /// </summary>
            protected override void Visit(TdCollectColumnPartition node, TContext ctx)
            {
                owner.VisitCollectColumnPartition(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnPartition node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnPartition(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnPartition node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnPartition(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnPartition node, TContext ctx)
            {
                owner.EnterNodeCollectColumnPartition(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnPartition node, TContext ctx)
            {
                owner.ExitNodeCollectColumnPartition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnSequenceData nodes. Each hook calls the owner method with
        /// the same prefix and this suffix.
        /// </summary>
        private class CollectColumnSequenceDataDelegate : AstDelegate<TdCollectColumnSequenceData, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnSequenceDataDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCollectColumnSequenceData.
            /// </summary>
            protected override void Visit(TdCollectColumnSequenceData node, TContext ctx)
            {
                owner.VisitCollectColumnSequenceData(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnSequenceData node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnSequenceData(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnSequenceData node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnSequenceData(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnSequenceData node, TContext ctx)
            {
                owner.EnterNodeCollectColumnSequenceData(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnSequenceData node, TContext ctx)
            {
                owner.ExitNodeCollectColumnSequenceData(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnSingleData nodes, forwarding to the owner's
        /// CollectColumnSingleData methods.
        /// </summary>
        private class CollectColumnSingleDataDelegate : AstDelegate<TdCollectColumnSingleData, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnSingleDataDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollectColumnSingleData receives the node unchanged.
            /// </summary>
            protected override void Visit(TdCollectColumnSingleData node, TContext ctx)
            {
                owner.VisitCollectColumnSingleData(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnSingleData node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnSingleData(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnSingleData node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnSingleData(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnSingleData node, TContext ctx)
            {
                owner.EnterNodeCollectColumnSingleData(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnSingleData node, TContext ctx)
            {
                owner.ExitNodeCollectColumnSingleData(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectColumnStatistics nodes. Its owner methods differ in name from
        /// those of the AsStatistics delegate, so the two node types can be handled independently.
        /// </summary>
        private class CollectColumnStatisticsDelegate : AstDelegate<TdCollectColumnStatistics, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectColumnStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCollectColumnStatistics with the shared context.
            /// </summary>
            protected override void Visit(TdCollectColumnStatistics node, TContext ctx)
            {
                owner.VisitCollectColumnStatistics(node, ctx);
            }

            protected override void BeforeChildren(TdCollectColumnStatistics node, TContext ctx)
            {
                owner.BeforeChildrenCollectColumnStatistics(node, ctx);
            }

            protected override void AfterChildren(TdCollectColumnStatistics node, TContext ctx)
            {
                owner.AfterChildrenCollectColumnStatistics(node, ctx);
            }

            protected override void EnterNode(TdCollectColumnStatistics node, TContext ctx)
            {
                owner.EnterNodeCollectColumnStatistics(node, ctx);
            }

            protected override void ExitNode(TdCollectColumnStatistics node, TContext ctx)
            {
                owner.ExitNodeCollectColumnStatistics(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectFromOption nodes, mapped onto the owner's CollectFromOption
        /// handlers.
        /// </summary>
        private class CollectFromOptionDelegate : AstDelegate<TdCollectFromOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectFromOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollectFromOption gets the node directly from the typed override.
            /// </summary>
            protected override void Visit(TdCollectFromOption node, TContext ctx)
            {
                owner.VisitCollectFromOption(node, ctx);
            }

            protected override void BeforeChildren(TdCollectFromOption node, TContext ctx)
            {
                owner.BeforeChildrenCollectFromOption(node, ctx);
            }

            protected override void AfterChildren(TdCollectFromOption node, TContext ctx)
            {
                owner.AfterChildrenCollectFromOption(node, ctx);
            }

            protected override void EnterNode(TdCollectFromOption node, TContext ctx)
            {
                owner.EnterNodeCollectFromOption(node, ctx);
            }

            protected override void ExitNode(TdCollectFromOption node, TContext ctx)
            {
                owner.ExitNodeCollectFromOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectIndex nodes, with hooks forwarded to owner methods ending in
        /// "CollectIndex".
        /// </summary>
        private class CollectIndexDelegate : AstDelegate<TdCollectIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the index node to VisitCollectIndex.
            /// </summary>
            protected override void Visit(TdCollectIndex node, TContext ctx)
            {
                owner.VisitCollectIndex(node, ctx);
            }

            protected override void BeforeChildren(TdCollectIndex node, TContext ctx)
            {
                owner.BeforeChildrenCollectIndex(node, ctx);
            }

            protected override void AfterChildren(TdCollectIndex node, TContext ctx)
            {
                owner.AfterChildrenCollectIndex(node, ctx);
            }

            protected override void EnterNode(TdCollectIndex node, TContext ctx)
            {
                owner.EnterNodeCollectIndex(node, ctx);
            }

            protected override void ExitNode(TdCollectIndex node, TContext ctx)
            {
                owner.ExitNodeCollectIndex(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectIndexDefinition nodes. It is kept apart from the CollectIndex
        /// delegate so that each node type reaches its own owner handlers.
        /// </summary>
        private class CollectIndexDefinitionDelegate : AstDelegate<TdCollectIndexDefinition, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectIndexDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCollectIndexDefinition.
            /// </summary>
            protected override void Visit(TdCollectIndexDefinition node, TContext ctx)
            {
                owner.VisitCollectIndexDefinition(node, ctx);
            }

            protected override void BeforeChildren(TdCollectIndexDefinition node, TContext ctx)
            {
                owner.BeforeChildrenCollectIndexDefinition(node, ctx);
            }

            protected override void AfterChildren(TdCollectIndexDefinition node, TContext ctx)
            {
                owner.AfterChildrenCollectIndexDefinition(node, ctx);
            }

            protected override void EnterNode(TdCollectIndexDefinition node, TContext ctx)
            {
                owner.EnterNodeCollectIndexDefinition(node, ctx);
            }

            protected override void ExitNode(TdCollectIndexDefinition node, TContext ctx)
            {
                owner.ExitNodeCollectIndexDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectStatisticsAlternateOptimizerForm nodes, forwarding to the owner
        /// methods named after that node type.
        /// </summary>
        private class CollectStatisticsAlternateOptimizerFormDelegate : AstDelegate<TdCollectStatisticsAlternateOptimizerForm, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectStatisticsAlternateOptimizerFormDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollectStatisticsAlternateOptimizerForm receives the node and context
            /// unchanged.
            /// </summary>
            protected override void Visit(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
            {
                owner.VisitCollectStatisticsAlternateOptimizerForm(node, ctx);
            }

            protected override void BeforeChildren(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
            {
                owner.BeforeChildrenCollectStatisticsAlternateOptimizerForm(node, ctx);
            }

            protected override void AfterChildren(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
            {
                owner.AfterChildrenCollectStatisticsAlternateOptimizerForm(node, ctx);
            }

            protected override void EnterNode(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
            {
                owner.EnterNodeCollectStatisticsAlternateOptimizerForm(node, ctx);
            }

            protected override void ExitNode(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
            {
                owner.ExitNodeCollectStatisticsAlternateOptimizerForm(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdCollectUsing nodes, routing each hook to the owner's CollectUsing
        /// handlers.
        /// </summary>
        private class CollectUsingDelegate : AstDelegate<TdCollectUsing, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CollectUsingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCollectUsing. The owner handles a using clause and its
            /// max-intervals option through different method families.
            /// </summary>
            protected override void Visit(TdCollectUsing node, TContext ctx)
            {
                owner.VisitCollectUsing(node, ctx);
            }

            protected override void BeforeChildren(TdCollectUsing node, TContext ctx)
            {
                owner.BeforeChildrenCollectUsing(node, ctx);
            }

            protected override void AfterChildren(TdCollectUsing node, TContext ctx)
            {
                owner.AfterChildrenCollectUsing(node, ctx);
            }

            protected override void EnterNode(TdCollectUsing node, TContext ctx)
            {
                owner.EnterNodeCollectUsing(node, ctx);
            }

            protected override void ExitNode(TdCollectUsing node, TContext ctx)
            {
                owner.ExitNodeCollectUsing(node, ctx);
            }
        }

        private partial class CollectUsingMaxIntervalsOptionDelegate : AstDelegate<TdCollectUsingMaxIntervalsOption, TContext>
        {
            /// <summary>
            /// Owner reference for the max-intervals option delegate, assigned once like the
            /// others.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and hands the request to the base so the delegate is ready before
            /// any hook runs.
            /// </summary>
            public CollectUsingMaxIntervalsOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitCollectUsingMaxIntervalsOption receives the option node with no conversion.
            /// </summary>
            protected override void Visit(TdCollectUsingMaxIntervalsOption node, TContext ctx)
            {
                owner.VisitCollectUsingMaxIntervalsOption(node, ctx);
            }

            /// <summary>
            /// Brackets the option's children through the BeforeChildren and AfterChildren owner
            /// methods for this node type.
            /// </summary>
            protected override void BeforeChildren(TdCollectUsingMaxIntervalsOption node, TContext ctx)
            {
                owner.BeforeChildrenCollectUsingMaxIntervalsOption(node, ctx);
            }

            protected override void AfterChildren(TdCollectUsingMaxIntervalsOption node, TContext ctx)
            {
                owner.AfterChildrenCollectUsingMaxIntervalsOption(node, ctx);
            }

            /// <summary>
            /// Entry into the option node goes to EnterNodeCollectUsingMaxIntervalsOption, so a
            /// provider subclass changes this phase by overriding that method.
            /// </summary>
            protected override void EnterNode(TdCollectUsingMaxIntervalsOption node, TContext ctx)
            {
                owner.EnterNodeCollectUsingMaxIntervalsOption(node, ctx);
            }
        }
        #endregion
    }
}
