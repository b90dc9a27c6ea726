/*
 * Routes visitor callbacks for the Hv syntax-tree node types to the shared handlers of the broader
 * SQL node kinds they stand for. Each Hv node is then treated like a keyword, compound, subquery
 * clause, constraint, cluster clause or stored option unless a subclass overrides its hook. Each
 * node type gets one protected virtual method per visitor phase (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode), and each method carries a DelegateRequest attribute pairing
 * a number with that phase. The bodies only pass the node and the caller's context on unchanged.
 * No state is kept here; anything carried between phases travels in the TContext value. The class
 * is abstract, so these hooks run through a concrete subclass, which may override any single one
 * of them.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    [DelegateProviderRoot(1, 115)]
    public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// This exit-phase hook, tagged 109, hands the record reader-or-writer keyword to the
        /// generic keyword exit handler. That node therefore leaves the tree the same way any other
        /// keyword does.
        /// </summary>
        [DelegateRequest(109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecordReaderOrWriterKeyword(HvRecordReaderOrWriterKeyword node, TContext ctx)
        {
            // The call has no base. qualifier, so it uses ordinary virtual dispatch. If a subclass
            // overrides ExitNodeKeyword, that override runs here too.
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 110 is shared by all five row-type keyword hooks, one per VisitorRequest phase.
        /// Keep the number and the phase on each attribute consistent with its method when adding
        /// or renaming hooks.
        /// </summary>
        [DelegateRequest(110, VisitorRequest.Visit)]
        protected virtual void VisitRowTypeTypeKeyword(HvRowTypeTypeKeyword node, TContext ctx)
        {
            // Forwarding to the keyword handler means that overriding VisitRowTypeTypeKeyword
            // affects only this node type. Overriding VisitKeyword, if it is virtual, instead
            // reaches every keyword type in this file numbered 109 to 113.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowTypeTypeKeyword(HvRowTypeTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowTypeTypeKeyword(HvRowTypeTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Each node type gets both an EnterNode/ExitNode pair and a BeforeChildren/AfterChildren
        /// pair. An override must go on the phase the caller actually requests, because each hook
        /// forwards only to the handler of its own phase.
        /// </summary>
        [DelegateRequest(110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowTypeTypeKeyword(HvRowTypeTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowTypeTypeKeyword(HvRowTypeTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 111 groups the semi/anti keyword hooks. Like 110, each one forwards to the
        /// keyword handler for the same phase, with no extra work.
        /// </summary>
        [DelegateRequest(111, VisitorRequest.Visit)]
        protected virtual void VisitSemiAntiKeyword(HvSemiAntiKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSemiAntiKeyword(HvSemiAntiKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSemiAntiKeyword(HvSemiAntiKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSemiAntiKeyword(HvSemiAntiKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSemiAntiKeyword(HvSemiAntiKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 112 groups the set/unset keyword hooks. They use the same keyword forwarding as
        /// 110 and 111, so these nodes reach the keyword handlers unchanged.
        /// </summary>
        [DelegateRequest(112, VisitorRequest.Visit)]
        protected virtual void VisitSetUnsetKeyword(HvSetUnsetKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUnsetKeyword(HvSetUnsetKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUnsetKeyword(HvSetUnsetKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUnsetKeyword(HvSetUnsetKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUnsetKeyword(HvSetUnsetKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Number 113 groups the stored-as keyword hooks. It is the last number in this file whose
        /// hooks forward to the generic keyword handlers.
        /// </summary>
        [DelegateRequest(113, VisitorRequest.Visit)]
        protected virtual void VisitStoredAsKeyword(HvStoredAsKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoredAsKeyword(HvStoredAsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoredAsKeyword(HvStoredAsKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoredAsKeyword(HvStoredAsKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoredAsKeyword(HvStoredAsKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Unlike numbers 109 to 113, the type-alias keyword hooks under 114 forward to the
        /// TypeAliasKeywordBase handlers, not to the generic keyword ones. An override of
        /// VisitKeyword therefore does not reach this node through these hooks.
        /// </summary>
        [DelegateRequest(114, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(HvTypeAliasKeyword node, TContext ctx)
        {
            // The node is passed as is to the Base-suffixed handler. Any keyword-level handling
            // happens only if that handler itself leads there.
            VisitTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(HvTypeAliasKeyword node, TContext ctx)
        {
            BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(HvTypeAliasKeyword node, TContext ctx)
        {
            AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(HvTypeAliasKeyword node, TContext ctx)
        {
            EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(HvTypeAliasKeyword node, TContext ctx)
        {
            ExitNodeTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>
        /// Number 6 maps an AS SELECT table content node onto the AS subquery clause handlers for
        /// all five phases. Code written against subquery clauses therefore sees this node as well.
        /// </summary>
        [DelegateRequest(6, VisitorRequest.Visit)]
        protected virtual void VisitAsSelectTableContent(HvAsSelectTableContent node, TContext ctx)
        {
            // Again there is no base. qualifier, so an override of VisitAsSubqueryClause in a
            // subclass takes effect for this node type too.
            VisitAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSelectTableContent(HvAsSelectTableContent node, TContext ctx)
        {
            BeforeChildrenAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSelectTableContent(HvAsSelectTableContent node, TContext ctx)
        {
            AfterChildrenAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSelectTableContent(HvAsSelectTableContent node, TContext ctx)
        {
            EnterNodeAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSelectTableContent(HvAsSelectTableContent node, TContext ctx)
        {
            ExitNodeAsSubqueryClause(node, ctx);
        }

        /// <summary>
        /// The disable option (7) and the enable option (8) share the EnableOrDisable handlers.
        /// Nothing passed along records which hook made the call; only the node's own runtime type
        /// tells the two apart.
        /// </summary>
        [DelegateRequest(7, VisitorRequest.Visit)]
        protected virtual void VisitDisableOption(HvDisableOption node, TContext ctx)
        {
            VisitEnableOrDisable(node, ctx);
        }

        [DelegateRequest(7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDisableOption(HvDisableOption node, TContext ctx)
        {
            BeforeChildrenEnableOrDisable(node, ctx);
        }

        [DelegateRequest(7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDisableOption(HvDisableOption node, TContext ctx)
        {
            AfterChildrenEnableOrDisable(node, ctx);
        }

        [DelegateRequest(7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDisableOption(HvDisableOption node, TContext ctx)
        {
            EnterNodeEnableOrDisable(node, ctx);
        }

        [DelegateRequest(7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDisableOption(HvDisableOption node, TContext ctx)
        {
            ExitNodeEnableOrDisable(node, ctx);
        }

        /// <summary>
        /// Number 8 mirrors number 7 phase for phase. A change to one of them that should apply to
        /// both belongs in the shared EnableOrDisable handler, not here.
        /// </summary>
        [DelegateRequest(8, VisitorRequest.Visit)]
        protected virtual void VisitEnableOption(HvEnableOption node, TContext ctx)
        {
            VisitEnableOrDisable(node, ctx);
        }

        [DelegateRequest(8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnableOption(HvEnableOption node, TContext ctx)
        {
            BeforeChildrenEnableOrDisable(node, ctx);
        }

        [DelegateRequest(8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnableOption(HvEnableOption node, TContext ctx)
        {
            AfterChildrenEnableOrDisable(node, ctx);
        }

        [DelegateRequest(8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnableOption(HvEnableOption node, TContext ctx)
        {
            EnterNodeEnableOrDisable(node, ctx);
        }

        [DelegateRequest(8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnableOption(HvEnableOption node, TContext ctx)
        {
            ExitNodeEnableOrDisable(node, ctx);
        }

        /// <summary>
        /// Number 9 treats the SerDe properties node as a generic compound node for all five
        /// phases.
        /// </summary>
        [DelegateRequest(9, VisitorRequest.Visit)]
        protected virtual void VisitWithSerdeProperties(HvWithSerdeProperties node, TContext ctx)
        {
            // This call goes through virtual dispatch, so a subclass override of VisitCompound
            // reaches WithSerdeProperties nodes. That differs from the Location hooks further
            // down.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithSerdeProperties(HvWithSerdeProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithSerdeProperties(HvWithSerdeProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithSerdeProperties(HvWithSerdeProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithSerdeProperties(HvWithSerdeProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 10 hands the check-constraint node to the base class's method of the same name.
        /// The base. qualifier is required here.
        /// </summary>
        [DelegateRequest(10, VisitorRequest.Visit)]
        protected virtual void VisitCheckConstraintDefinition(HvCheckConstraintDefinition node, TContext ctx)
        {
            // Without base., C# overload resolution would pick this method again, since
            // HvCheckConstraintDefinition matches its own parameter exactly. The call would then
            // recurse until the stack overflows. With base., the call binds non-virtually to the
            // SqlDelegateProvider version.
            base.VisitCheckConstraintDefinition(node, ctx);
        }

        [DelegateRequest(10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckConstraintDefinition(HvCheckConstraintDefinition node, TContext ctx)
        {
            base.BeforeChildrenCheckConstraintDefinition(node, ctx);
        }

        [DelegateRequest(10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckConstraintDefinition(HvCheckConstraintDefinition node, TContext ctx)
        {
            base.AfterChildrenCheckConstraintDefinition(node, ctx);
        }

        [DelegateRequest(10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckConstraintDefinition(HvCheckConstraintDefinition node, TContext ctx)
        {
            base.EnterNodeCheckConstraintDefinition(node, ctx);
        }

        [DelegateRequest(10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckConstraintDefinition(HvCheckConstraintDefinition node, TContext ctx)
        {
            base.ExitNodeCheckConstraintDefinition(node, ctx);
        }

        /// <summary>
        /// Number 11 follows the same base. pattern for referential constraints. Dropping the
        /// qualifier on any of these five calls would make the hook call itself.
        /// </summary>
        [DelegateRequest(11, VisitorRequest.Visit)]
        protected virtual void VisitReferentialConstraintDefinition(HvReferentialConstraintDefinition node, TContext ctx)
        {
            base.VisitReferentialConstraintDefinition(node, ctx);
        }

        [DelegateRequest(11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferentialConstraintDefinition(HvReferentialConstraintDefinition node, TContext ctx)
        {
            base.BeforeChildrenReferentialConstraintDefinition(node, ctx);
        }

        [DelegateRequest(11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferentialConstraintDefinition(HvReferentialConstraintDefinition node, TContext ctx)
        {
            base.AfterChildrenReferentialConstraintDefinition(node, ctx);
        }

        [DelegateRequest(11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferentialConstraintDefinition(HvReferentialConstraintDefinition node, TContext ctx)
        {
            base.EnterNodeReferentialConstraintDefinition(node, ctx);
        }

        [DelegateRequest(11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferentialConstraintDefinition(HvReferentialConstraintDefinition node, TContext ctx)
        {
            base.ExitNodeReferentialConstraintDefinition(node, ctx);
        }

        /// <summary>
        /// Number 12 uses the same base.-qualified forwarding for unique constraints, so these
        /// nodes reach the inherited constraint handling directly.
        /// </summary>
        [DelegateRequest(12, VisitorRequest.Visit)]
        protected virtual void VisitUniqueConstraintDefinition(HvUniqueConstraintDefinition node, TContext ctx)
        {
            // Because the call is bound non-virtually, a subclass override of the base
            // VisitUniqueConstraintDefinition overload is skipped here. A subclass that wants
            // different behaviour for Hv unique constraints must override this method instead.
            base.VisitUniqueConstraintDefinition(node, ctx);
        }

        [DelegateRequest(12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUniqueConstraintDefinition(HvUniqueConstraintDefinition node, TContext ctx)
        {
            base.BeforeChildrenUniqueConstraintDefinition(node, ctx);
        }

        [DelegateRequest(12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUniqueConstraintDefinition(HvUniqueConstraintDefinition node, TContext ctx)
        {
            base.AfterChildrenUniqueConstraintDefinition(node, ctx);
        }

        [DelegateRequest(12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUniqueConstraintDefinition(HvUniqueConstraintDefinition node, TContext ctx)
        {
            base.EnterNodeUniqueConstraintDefinition(node, ctx);
        }

        [DelegateRequest(12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUniqueConstraintDefinition(HvUniqueConstraintDefinition node, TContext ctx)
        {
            base.ExitNodeUniqueConstraintDefinition(node, ctx);
        }

        /// <summary>
        /// Number 13 sends the clustered node to the ClusterStart handlers, and number 14 sends the
        /// clustered-by node to the ClusterBy handlers. The two are related, but each hook reaches
        /// a different handler family.
        /// </summary>
        [DelegateRequest(13, VisitorRequest.Visit)]
        protected virtual void VisitClustered(HvClustered node, TContext ctx)
        {
            VisitClusterStart(node, ctx);
        }

        [DelegateRequest(13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClustered(HvClustered node, TContext ctx)
        {
            BeforeChildrenClusterStart(node, ctx);
        }

        [DelegateRequest(13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClustered(HvClustered node, TContext ctx)
        {
            AfterChildrenClusterStart(node, ctx);
        }

        [DelegateRequest(13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClustered(HvClustered node, TContext ctx)
        {
            EnterNodeClusterStart(node, ctx);
        }

        [DelegateRequest(13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClustered(HvClustered node, TContext ctx)
        {
            ExitNodeClusterStart(node, ctx);
        }

        /// <summary>
        /// The ClusteredBy hooks use ordinary dispatch to the ClusterBy handlers, so overriding
        /// those handlers changes how this node is processed in every phase.
        /// </summary>
        [DelegateRequest(14, VisitorRequest.Visit)]
        protected virtual void VisitClusteredBy(HvClusteredBy node, TContext ctx)
        {
            VisitClusterBy(node, ctx);
        }

        [DelegateRequest(14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClusteredBy(HvClusteredBy node, TContext ctx)
        {
            BeforeChildrenClusterBy(node, ctx);
        }

        [DelegateRequest(14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClusteredBy(HvClusteredBy node, TContext ctx)
        {
            AfterChildrenClusterBy(node, ctx);
        }

        [DelegateRequest(14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClusteredBy(HvClusteredBy node, TContext ctx)
        {
            EnterNodeClusterBy(node, ctx);
        }

        [DelegateRequest(14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClusteredBy(HvClusteredBy node, TContext ctx)
        {
            ExitNodeClusterBy(node, ctx);
        }

        /// <summary>
        /// Number 15 treats the input format node as a stored option. All five phases go to the
        /// StoredOption handlers without changes.
        /// </summary>
        [DelegateRequest(15, VisitorRequest.Visit)]
        protected virtual void VisitInputFormat(HvInputFormat node, TContext ctx)
        {
            VisitStoredOption(node, ctx);
        }

        [DelegateRequest(15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInputFormat(HvInputFormat node, TContext ctx)
        {
            BeforeChildrenStoredOption(node, ctx);
        }

        [DelegateRequest(15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInputFormat(HvInputFormat node, TContext ctx)
        {
            AfterChildrenStoredOption(node, ctx);
        }

        [DelegateRequest(15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInputFormat(HvInputFormat node, TContext ctx)
        {
            EnterNodeStoredOption(node, ctx);
        }

        [DelegateRequest(15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInputFormat(HvInputFormat node, TContext ctx)
        {
            ExitNodeStoredOption(node, ctx);
        }

        /// <summary>
        /// Number 16 sends the location node to the compound handlers, as the WithSerdeProperties
        /// hooks do, but here through base.
        /// </summary>
        [DelegateRequest(16, VisitorRequest.Visit)]
        protected virtual void VisitLocation(HvLocation node, TContext ctx)
        {
            // A base. call binds non-virtually to the SqlDelegateProvider implementation. If
            // VisitCompound is overridden in this class or a subclass, that override runs for
            // WithSerdeProperties nodes but is bypassed for Location nodes.
            base.VisitCompound(node, ctx);
        }

        [DelegateRequest(16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocation(HvLocation node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocation(HvLocation node, TContext ctx)
        {
            // Like the other two location hooks, this one uses base., so the inherited
            // AfterChildrenCompound runs even when a derived class supplies its own version.
            base.AfterChildrenCompound(node, ctx);
        }
    }
}
