/*
 * Connects the generic AstDelegate base to the provider's per-node hook methods for a run of AST
 * node types. Each nested delegate is fixed by its generic argument to one node type. For each of
 * the five hooks it overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), it
 * passes the node and context unchanged to the owner method named after that hook and node type.
 * The delegates add no state beyond the owner reference and the VisitorRequest handed to the base,
 * so any behaviour or shared state lives in the owning provider and in the TContext value passed
 * along each call.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class KeywordDelegate : AstDelegate<OraKeyword, TContext>
        {
            /// <summary>
            /// Unlike the delegates below, this one uses an explicit constructor. The request is
            /// handed to the AstDelegate base constructor, and the provider is kept in the owner
            /// field so the five overrides can reach it after construction.
            /// </summary>
            public KeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Every override in this class reads this field, so it has to hold the provider
                // before the base class invokes any hook on this delegate.
                this.owner = owner;
            }

            /// <summary>
            /// Worked example: when the base dispatches Visit for an OraKeyword node k with context
            /// c, the call becomes owner.VisitKeyword(k, c). The delegate neither inspects nor
            /// replaces k or c, so whatever the owner's method does is the whole effect of the
            /// visit.
            /// </summary>
            protected override void Visit(OraKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren go to separate owner methods, so a provider can do
            /// work on either side of a node's children without this class knowing what the
            /// children are.
            /// </summary>
            protected override void BeforeChildren(OraKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);
            protected override void AfterChildren(OraKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);
            protected override void EnterNode(OraKeyword node, TContext ctx) => owner.EnterNodeKeyword(node, ctx);
            /// <summary>
            /// The order in which these five hooks fire, and whether all of them fire, is decided
            /// by the AstDelegate base and not here; a provider that relies on that order has to
            /// rely on the base class contract.
            /// </summary>
            protected override void ExitNode(OraKeyword node, TContext ctx) => owner.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Uses a primary constructor. The owner parameter stays captured for the life of the
        /// instance because the member bodies use it, while request goes straight to the
        /// AstDelegate base constructor. Each of the following delegates is built the same way.
        /// </summary>
        private class LeadLagFunctionNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLeadLagFunctionName, TContext>(request)
        {
            /// <summary>
            /// Owner method names follow a fixed scheme: hook name followed by the node type name
            /// without its Ora prefix, here VisitLeadLagFunctionName. Renaming a node type or hook
            /// means renaming the matching provider method in step, or this line stops compiling.
            /// </summary>
            protected override void Visit(OraLeadLagFunctionName node, TContext ctx) => owner.VisitLeadLagFunctionName(node, ctx);
            protected override void BeforeChildren(OraLeadLagFunctionName node, TContext ctx) => owner.BeforeChildrenLeadLagFunctionName(node, ctx);
            protected override void AfterChildren(OraLeadLagFunctionName node, TContext ctx) => owner.AfterChildrenLeadLagFunctionName(node, ctx);
            protected override void EnterNode(OraLeadLagFunctionName node, TContext ctx) => owner.EnterNodeLeadLagFunctionName(node, ctx);
            protected override void ExitNode(OraLeadLagFunctionName node, TContext ctx) => owner.ExitNodeLeadLagFunctionName(node, ctx);
        }

        /// <summary>
        /// The generic argument OraLengthSemanticKeyword fixes the static type of node in every
        /// override, so the owner is called without any cast or type test in this class.
        /// </summary>
        private class LengthSemanticKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLengthSemanticKeyword, TContext>(request)
        {
            /// <summary>
            /// The call is passed on as it is: no null check on node happens here, so a null node
            /// reaches the owner's VisitLengthSemanticKeyword unchanged.
            /// </summary>
            protected override void Visit(OraLengthSemanticKeyword node, TContext ctx) => owner.VisitLengthSemanticKeyword(node, ctx);
            protected override void BeforeChildren(OraLengthSemanticKeyword node, TContext ctx) => owner.BeforeChildrenLengthSemanticKeyword(node, ctx);
            protected override void AfterChildren(OraLengthSemanticKeyword node, TContext ctx) => owner.AfterChildrenLengthSemanticKeyword(node, ctx);
            protected override void EnterNode(OraLengthSemanticKeyword node, TContext ctx) => owner.EnterNodeLengthSemanticKeyword(node, ctx);
            protected override void ExitNode(OraLengthSemanticKeyword node, TContext ctx) => owner.ExitNodeLengthSemanticKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLevelDepthKeyword nodes to the owner's LevelDepthKeyword hooks. ctx is an
        /// ordinary TContext parameter passed by value, so if TContext is a struct, changes a hook
        /// makes to it are not seen by the caller.
        /// </summary>
        private class LevelDepthKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLevelDepthKeyword, TContext>(request)
        {
            /// <summary>
            /// Example: Visit(n, c) on this delegate becomes owner.VisitLevelDepthKeyword(n, c),
            /// with both arguments passed on unchanged.
            /// </summary>
            protected override void Visit(OraLevelDepthKeyword node, TContext ctx) => owner.VisitLevelDepthKeyword(node, ctx);
            protected override void BeforeChildren(OraLevelDepthKeyword node, TContext ctx) => owner.BeforeChildrenLevelDepthKeyword(node, ctx);
            protected override void AfterChildren(OraLevelDepthKeyword node, TContext ctx) => owner.AfterChildrenLevelDepthKeyword(node, ctx);
            protected override void EnterNode(OraLevelDepthKeyword node, TContext ctx) => owner.EnterNodeLevelDepthKeyword(node, ctx);
            protected override void ExitNode(OraLevelDepthKeyword node, TContext ctx) => owner.ExitNodeLevelDepthKeyword(node, ctx);
        }

        /// <summary>
        /// Same shape as the delegate above, for OraLevelParentKeyword. The depth and parent
        /// keyword types get separate delegates and separate owner methods, so a provider can treat
        /// them differently.
        /// </summary>
        private class LevelParentKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLevelParentKeyword, TContext>(request)
        {
            protected override void Visit(OraLevelParentKeyword node, TContext ctx) => owner.VisitLevelParentKeyword(node, ctx);
            protected override void BeforeChildren(OraLevelParentKeyword node, TContext ctx) => owner.BeforeChildrenLevelParentKeyword(node, ctx);
            protected override void AfterChildren(OraLevelParentKeyword node, TContext ctx) => owner.AfterChildrenLevelParentKeyword(node, ctx);
            protected override void EnterNode(OraLevelParentKeyword node, TContext ctx) => owner.EnterNodeLevelParentKeyword(node, ctx);
            protected override void ExitNode(OraLevelParentKeyword node, TContext ctx) => owner.ExitNodeLevelParentKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLittleBigKeyword nodes to the owner's LittleBigKeyword hooks, with no
        /// filtering or extra logic between base and owner.
        /// </summary>
        private class LittleBigKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLittleBigKeyword, TContext>(request)
        {
            protected override void Visit(OraLittleBigKeyword node, TContext ctx) => owner.VisitLittleBigKeyword(node, ctx);
            protected override void BeforeChildren(OraLittleBigKeyword node, TContext ctx) => owner.BeforeChildrenLittleBigKeyword(node, ctx);
            protected override void AfterChildren(OraLittleBigKeyword node, TContext ctx) => owner.AfterChildrenLittleBigKeyword(node, ctx);
            protected override void EnterNode(OraLittleBigKeyword node, TContext ctx) => owner.EnterNodeLittleBigKeyword(node, ctx);
            protected override void ExitNode(OraLittleBigKeyword node, TContext ctx) => owner.ExitNodeLittleBigKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLobsTablesKeyword nodes. As with the other delegates, it returns nothing of
        /// its own: the overrides are void and only call the owner.
        /// </summary>
        private class LobsTablesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLobsTablesKeyword, TContext>(request)
        {
            protected override void Visit(OraLobsTablesKeyword node, TContext ctx) => owner.VisitLobsTablesKeyword(node, ctx);
            protected override void BeforeChildren(OraLobsTablesKeyword node, TContext ctx) => owner.BeforeChildrenLobsTablesKeyword(node, ctx);
            protected override void AfterChildren(OraLobsTablesKeyword node, TContext ctx) => owner.AfterChildrenLobsTablesKeyword(node, ctx);
            protected override void EnterNode(OraLobsTablesKeyword node, TContext ctx) => owner.EnterNodeLobsTablesKeyword(node, ctx);
            protected override void ExitNode(OraLobsTablesKeyword node, TContext ctx) => owner.ExitNodeLobsTablesKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLocatorOrValueKeyword nodes to the owner's LocatorOrValueKeyword hooks.
        /// </summary>
        private class LocatorOrValueKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLocatorOrValueKeyword, TContext>(request)
        {
            protected override void Visit(OraLocatorOrValueKeyword node, TContext ctx) => owner.VisitLocatorOrValueKeyword(node, ctx);
            protected override void BeforeChildren(OraLocatorOrValueKeyword node, TContext ctx) => owner.BeforeChildrenLocatorOrValueKeyword(node, ctx);
            protected override void AfterChildren(OraLocatorOrValueKeyword node, TContext ctx) => owner.AfterChildrenLocatorOrValueKeyword(node, ctx);
            protected override void EnterNode(OraLocatorOrValueKeyword node, TContext ctx) => owner.EnterNodeLocatorOrValueKeyword(node, ctx);
            protected override void ExitNode(OraLocatorOrValueKeyword node, TContext ctx) => owner.ExitNodeLocatorOrValueKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLockModeKeyword nodes. A provider that changes what happens on one of these
        /// nodes edits the owner's LockModeKeyword methods, not this class.
        /// </summary>
        private class LockModeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLockModeKeyword, TContext>(request)
        {
            /// <summary>
            /// Example: when the base invokes Visit on this delegate with node n and context c, the
            /// only call made is owner.VisitLockModeKeyword(n, c).
            /// </summary>
            protected override void Visit(OraLockModeKeyword node, TContext ctx) => owner.VisitLockModeKeyword(node, ctx);
            protected override void BeforeChildren(OraLockModeKeyword node, TContext ctx) => owner.BeforeChildrenLockModeKeyword(node, ctx);
            protected override void AfterChildren(OraLockModeKeyword node, TContext ctx) => owner.AfterChildrenLockModeKeyword(node, ctx);
            protected override void EnterNode(OraLockModeKeyword node, TContext ctx) => owner.EnterNodeLockModeKeyword(node, ctx);
            protected override void ExitNode(OraLockModeKeyword node, TContext ctx) => owner.ExitNodeLockModeKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLogfileNologfileKeyword nodes. It is kept apart from the NoBadDiscardLogfile
        /// delegate further down: each node type has its own delegate and owner methods.
        /// </summary>
        private class LogfileNologfileKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLogfileNologfileKeyword, TContext>(request)
        {
            protected override void Visit(OraLogfileNologfileKeyword node, TContext ctx) => owner.VisitLogfileNologfileKeyword(node, ctx);
            protected override void BeforeChildren(OraLogfileNologfileKeyword node, TContext ctx) => owner.BeforeChildrenLogfileNologfileKeyword(node, ctx);
            protected override void AfterChildren(OraLogfileNologfileKeyword node, TContext ctx) => owner.AfterChildrenLogfileNologfileKeyword(node, ctx);
            protected override void EnterNode(OraLogfileNologfileKeyword node, TContext ctx) => owner.EnterNodeLogfileNologfileKeyword(node, ctx);
            protected override void ExitNode(OraLogfileNologfileKeyword node, TContext ctx) => owner.ExitNodeLogfileNologfileKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraLoggingClauseKeyword nodes to the owner's LoggingClauseKeyword hooks.
        /// </summary>
        private class LoggingClauseKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraLoggingClauseKeyword, TContext>(request)
        {
            protected override void Visit(OraLoggingClauseKeyword node, TContext ctx) => owner.VisitLoggingClauseKeyword(node, ctx);
            protected override void BeforeChildren(OraLoggingClauseKeyword node, TContext ctx) => owner.BeforeChildrenLoggingClauseKeyword(node, ctx);
            protected override void AfterChildren(OraLoggingClauseKeyword node, TContext ctx) => owner.AfterChildrenLoggingClauseKeyword(node, ctx);
            protected override void EnterNode(OraLoggingClauseKeyword node, TContext ctx) => owner.EnterNodeLoggingClauseKeyword(node, ctx);
            protected override void ExitNode(OraLoggingClauseKeyword node, TContext ctx) => owner.ExitNodeLoggingClauseKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMapOrOrderKeyword nodes. The five overrides match the hooks of the other
        /// delegates one for one, so a new hook on the base would need an override in each of these
        /// classes.
        /// </summary>
        private class MapOrOrderKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMapOrOrderKeyword, TContext>(request)
        {
            protected override void Visit(OraMapOrOrderKeyword node, TContext ctx) => owner.VisitMapOrOrderKeyword(node, ctx);
            protected override void BeforeChildren(OraMapOrOrderKeyword node, TContext ctx) => owner.BeforeChildrenMapOrOrderKeyword(node, ctx);
            protected override void AfterChildren(OraMapOrOrderKeyword node, TContext ctx) => owner.AfterChildrenMapOrOrderKeyword(node, ctx);
            protected override void EnterNode(OraMapOrOrderKeyword node, TContext ctx) => owner.EnterNodeMapOrOrderKeyword(node, ctx);
            protected override void ExitNode(OraMapOrOrderKeyword node, TContext ctx) => owner.ExitNodeMapOrOrderKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMasterLocalKeyword nodes to the owner's MasterLocalKeyword hooks.
        /// </summary>
        private class MasterLocalKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMasterLocalKeyword, TContext>(request)
        {
            protected override void Visit(OraMasterLocalKeyword node, TContext ctx) => owner.VisitMasterLocalKeyword(node, ctx);
            protected override void BeforeChildren(OraMasterLocalKeyword node, TContext ctx) => owner.BeforeChildrenMasterLocalKeyword(node, ctx);
            protected override void AfterChildren(OraMasterLocalKeyword node, TContext ctx) => owner.AfterChildrenMasterLocalKeyword(node, ctx);
            protected override void EnterNode(OraMasterLocalKeyword node, TContext ctx) => owner.EnterNodeMasterLocalKeyword(node, ctx);
            protected override void ExitNode(OraMasterLocalKeyword node, TContext ctx) => owner.ExitNodeMasterLocalKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMemberOrStaticKeyword nodes to the owner's MemberOrStaticKeyword hooks.
        /// </summary>
        private class MemberOrStaticKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMemberOrStaticKeyword, TContext>(request)
        {
            protected override void Visit(OraMemberOrStaticKeyword node, TContext ctx) => owner.VisitMemberOrStaticKeyword(node, ctx);
            protected override void BeforeChildren(OraMemberOrStaticKeyword node, TContext ctx) => owner.BeforeChildrenMemberOrStaticKeyword(node, ctx);
            protected override void AfterChildren(OraMemberOrStaticKeyword node, TContext ctx) => owner.AfterChildrenMemberOrStaticKeyword(node, ctx);
            protected override void EnterNode(OraMemberOrStaticKeyword node, TContext ctx) => owner.EnterNodeMemberOrStaticKeyword(node, ctx);
            protected override void ExitNode(OraMemberOrStaticKeyword node, TContext ctx) => owner.ExitNodeMemberOrStaticKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMetadataNoneKeyword nodes to the owner's MetadataNoneKeyword hooks.
        /// </summary>
        private class MetadataNoneKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMetadataNoneKeyword, TContext>(request)
        {
            protected override void Visit(OraMetadataNoneKeyword node, TContext ctx) => owner.VisitMetadataNoneKeyword(node, ctx);
            protected override void BeforeChildren(OraMetadataNoneKeyword node, TContext ctx) => owner.BeforeChildrenMetadataNoneKeyword(node, ctx);
            protected override void AfterChildren(OraMetadataNoneKeyword node, TContext ctx) => owner.AfterChildrenMetadataNoneKeyword(node, ctx);
            protected override void EnterNode(OraMetadataNoneKeyword node, TContext ctx) => owner.EnterNodeMetadataNoneKeyword(node, ctx);
            protected override void ExitNode(OraMetadataNoneKeyword node, TContext ctx) => owner.ExitNodeMetadataNoneKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMonitoringNoMonitoringKeyword nodes. Both words belong to the single node
        /// type's name, so one delegate and one set of owner methods serve it.
        /// </summary>
        private class MonitoringNoMonitoringKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMonitoringNoMonitoringKeyword, TContext>(request)
        {
            protected override void Visit(OraMonitoringNoMonitoringKeyword node, TContext ctx) => owner.VisitMonitoringNoMonitoringKeyword(node, ctx);
            protected override void BeforeChildren(OraMonitoringNoMonitoringKeyword node, TContext ctx) => owner.BeforeChildrenMonitoringNoMonitoringKeyword(node, ctx);
            protected override void AfterChildren(OraMonitoringNoMonitoringKeyword node, TContext ctx) => owner.AfterChildrenMonitoringNoMonitoringKeyword(node, ctx);
            protected override void EnterNode(OraMonitoringNoMonitoringKeyword node, TContext ctx) => owner.EnterNodeMonitoringNoMonitoringKeyword(node, ctx);
            protected override void ExitNode(OraMonitoringNoMonitoringKeyword node, TContext ctx) => owner.ExitNodeMonitoringNoMonitoringKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraMutableImmutableKeyword nodes to the owner's MutableImmutableKeyword hooks.
        /// </summary>
        private class MutableImmutableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraMutableImmutableKeyword, TContext>(request)
        {
            protected override void Visit(OraMutableImmutableKeyword node, TContext ctx) => owner.VisitMutableImmutableKeyword(node, ctx);
            protected override void BeforeChildren(OraMutableImmutableKeyword node, TContext ctx) => owner.BeforeChildrenMutableImmutableKeyword(node, ctx);
            protected override void AfterChildren(OraMutableImmutableKeyword node, TContext ctx) => owner.AfterChildrenMutableImmutableKeyword(node, ctx);
            protected override void EnterNode(OraMutableImmutableKeyword node, TContext ctx) => owner.EnterNodeMutableImmutableKeyword(node, ctx);
            protected override void ExitNode(OraMutableImmutableKeyword node, TContext ctx) => owner.ExitNodeMutableImmutableKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraNoBadDiscardLogfileKeyword nodes. The owner method names keep the full suffix,
        /// for example ExitNodeNoBadDiscardLogfileKeyword.
        /// </summary>
        private class NoBadDiscardLogfileKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraNoBadDiscardLogfileKeyword, TContext>(request)
        {
            protected override void Visit(OraNoBadDiscardLogfileKeyword node, TContext ctx) => owner.VisitNoBadDiscardLogfileKeyword(node, ctx);
            protected override void BeforeChildren(OraNoBadDiscardLogfileKeyword node, TContext ctx) => owner.BeforeChildrenNoBadDiscardLogfileKeyword(node, ctx);
            protected override void AfterChildren(OraNoBadDiscardLogfileKeyword node, TContext ctx) => owner.AfterChildrenNoBadDiscardLogfileKeyword(node, ctx);
            protected override void EnterNode(OraNoBadDiscardLogfileKeyword node, TContext ctx) => owner.EnterNodeNoBadDiscardLogfileKeyword(node, ctx);
            protected override void ExitNode(OraNoBadDiscardLogfileKeyword node, TContext ctx) => owner.ExitNodeNoBadDiscardLogfileKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraNonEditionableKeyword nodes to the owner's NonEditionableKeyword hooks.
        /// </summary>
        private class NonEditionableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraNonEditionableKeyword, TContext>(request)
        {
            protected override void Visit(OraNonEditionableKeyword node, TContext ctx) => owner.VisitNonEditionableKeyword(node, ctx);
            protected override void BeforeChildren(OraNonEditionableKeyword node, TContext ctx) => owner.BeforeChildrenNonEditionableKeyword(node, ctx);
            protected override void AfterChildren(OraNonEditionableKeyword node, TContext ctx) => owner.AfterChildrenNonEditionableKeyword(node, ctx);
            protected override void EnterNode(OraNonEditionableKeyword node, TContext ctx) => owner.EnterNodeNonEditionableKeyword(node, ctx);
            protected override void ExitNode(OraNonEditionableKeyword node, TContext ctx) => owner.ExitNodeNonEditionableKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraNullifNoNullifDefaultifKeyword nodes; the owner method names carry that whole
        /// suffix after the hook name.
        /// </summary>
        private class NullifNoNullifDefaultifKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraNullifNoNullifDefaultifKeyword, TContext>(request)
        {
            protected override void Visit(OraNullifNoNullifDefaultifKeyword node, TContext ctx) => owner.VisitNullifNoNullifDefaultifKeyword(node, ctx);
            protected override void BeforeChildren(OraNullifNoNullifDefaultifKeyword node, TContext ctx) => owner.BeforeChildrenNullifNoNullifDefaultifKeyword(node, ctx);
            protected override void AfterChildren(OraNullifNoNullifDefaultifKeyword node, TContext ctx) => owner.AfterChildrenNullifNoNullifDefaultifKeyword(node, ctx);
            protected override void EnterNode(OraNullifNoNullifDefaultifKeyword node, TContext ctx) => owner.EnterNodeNullifNoNullifDefaultifKeyword(node, ctx);
            protected override void ExitNode(OraNullifNoNullifDefaultifKeyword node, TContext ctx) => owner.ExitNodeNullifNoNullifDefaultifKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraObjectNameKeyword nodes to the owner's ObjectNameKeyword hooks.
        /// </summary>
        private class ObjectNameKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraObjectNameKeyword, TContext>(request)
        {
            protected override void Visit(OraObjectNameKeyword node, TContext ctx) => owner.VisitObjectNameKeyword(node, ctx);
            protected override void BeforeChildren(OraObjectNameKeyword node, TContext ctx) => owner.BeforeChildrenObjectNameKeyword(node, ctx);
            protected override void AfterChildren(OraObjectNameKeyword node, TContext ctx) => owner.AfterChildrenObjectNameKeyword(node, ctx);
            protected override void EnterNode(OraObjectNameKeyword node, TContext ctx) => owner.EnterNodeObjectNameKeyword(node, ctx);
            protected override void ExitNode(OraObjectNameKeyword node, TContext ctx) => owner.ExitNodeObjectNameKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraOnlyOrWriteKeyword nodes to the owner's OnlyOrWriteKeyword hooks.
        /// </summary>
        private class OnlyOrWriteKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraOnlyOrWriteKeyword, TContext>(request)
        {
            protected override void Visit(OraOnlyOrWriteKeyword node, TContext ctx) => owner.VisitOnlyOrWriteKeyword(node, ctx);
            protected override void BeforeChildren(OraOnlyOrWriteKeyword node, TContext ctx) => owner.BeforeChildrenOnlyOrWriteKeyword(node, ctx);
            protected override void AfterChildren(OraOnlyOrWriteKeyword node, TContext ctx) => owner.AfterChildrenOnlyOrWriteKeyword(node, ctx);
            protected override void EnterNode(OraOnlyOrWriteKeyword node, TContext ctx) => owner.EnterNodeOnlyOrWriteKeyword(node, ctx);
            protected override void ExitNode(OraOnlyOrWriteKeyword node, TContext ctx) => owner.ExitNodeOnlyOrWriteKeyword(node, ctx);
        }

        /// <summary>
        /// Bound to OraOperator rather than a keyword type. The forwarding is the same, to owner
        /// methods ending in Operator, such as VisitOperator.
        /// </summary>
        private class OperatorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraOperator, TContext>(request)
        {
            /// <summary>
            /// Example: Visit(op, c) becomes owner.VisitOperator(op, c). The five operator hooks on
            /// the owner are all reached only through calls like these five in this class.
            /// </summary>
            protected override void Visit(OraOperator node, TContext ctx) => owner.VisitOperator(node, ctx);
            protected override void BeforeChildren(OraOperator node, TContext ctx) => owner.BeforeChildrenOperator(node, ctx);
            protected override void AfterChildren(OraOperator node, TContext ctx) => owner.AfterChildrenOperator(node, ctx);
            protected override void EnterNode(OraOperator node, TContext ctx) => owner.EnterNodeOperator(node, ctx);
            protected override void ExitNode(OraOperator node, TContext ctx) => owner.ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// Routes OraOrderClusterKeyword nodes to the owner's OrderClusterKeyword hooks.
        /// </summary>
        private class OrderClusterKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraOrderClusterKeyword, TContext>(request)
        {
            protected override void Visit(OraOrderClusterKeyword node, TContext ctx) => owner.VisitOrderClusterKeyword(node, ctx);
            protected override void BeforeChildren(OraOrderClusterKeyword node, TContext ctx) => owner.BeforeChildrenOrderClusterKeyword(node, ctx);
            protected override void AfterChildren(OraOrderClusterKeyword node, TContext ctx) => owner.AfterChildrenOrderClusterKeyword(node, ctx);
            protected override void EnterNode(OraOrderClusterKeyword node, TContext ctx) => owner.EnterNodeOrderClusterKeyword(node, ctx);
            protected override void ExitNode(OraOrderClusterKeyword node, TContext ctx) => owner.ExitNodeOrderClusterKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraOverridingOrFinalOrInstantiableKeyword nodes. The long suffix is repeated
        /// exactly in each of the five owner method names, so they must stay spelled alike.
        /// </summary>
        private class OverridingOrFinalOrInstantiableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraOverridingOrFinalOrInstantiableKeyword, TContext>(request)
        {
            protected override void Visit(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx) => owner.VisitOverridingOrFinalOrInstantiableKeyword(node, ctx);
            protected override void BeforeChildren(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx) => owner.BeforeChildrenOverridingOrFinalOrInstantiableKeyword(node, ctx);
            protected override void AfterChildren(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx) => owner.AfterChildrenOverridingOrFinalOrInstantiableKeyword(node, ctx);
            protected override void EnterNode(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx) => owner.EnterNodeOverridingOrFinalOrInstantiableKeyword(node, ctx);
            protected override void ExitNode(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx) => owner.ExitNodeOverridingOrFinalOrInstantiableKeyword(node, ctx);
        }

        /// <summary>
        /// Routes OraPartitionSubpartitionKeyword nodes to the owner's PartitionSubpartitionKeyword
        /// hooks.
        /// </summary>
        private class PartitionSubpartitionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<OraPartitionSubpartitionKeyword, TContext>(request)
        {
            /// <summary>
            /// Example: Visit(p, c) here becomes owner.VisitPartitionSubpartitionKeyword(p, c),
            /// with nothing done before or after the call.
            /// </summary>
            protected override void Visit(OraPartitionSubpartitionKeyword node, TContext ctx) => owner.VisitPartitionSubpartitionKeyword(node, ctx);
            protected override void BeforeChildren(OraPartitionSubpartitionKeyword node, TContext ctx) => owner.BeforeChildrenPartitionSubpartitionKeyword(node, ctx);
            protected override void AfterChildren(OraPartitionSubpartitionKeyword node, TContext ctx) => owner.AfterChildrenPartitionSubpartitionKeyword(node, ctx);
            protected override void EnterNode(OraPartitionSubpartitionKeyword node, TContext ctx) => owner.EnterNodePartitionSubpartitionKeyword(node, ctx);
            protected override void ExitNode(OraPartitionSubpartitionKeyword node, TContext ctx) => owner.ExitNodePartitionSubpartitionKeyword(node, ctx);
        }

        private partial class PartialOrFullKeywordDelegate : AstDelegate<OraPartialOrFullKeyword, TContext>
        {
            /// <summary>
            /// Holds the provider for OraPartialOrFullKeyword nodes. Being readonly, it can be
            /// assigned only in a constructor or field initializer of this class, so the provider
            /// this delegate refers to cannot change once the delegate exists.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
        }
    }
}
