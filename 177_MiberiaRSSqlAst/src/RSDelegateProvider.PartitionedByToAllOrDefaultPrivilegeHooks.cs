/*
 * Supplies default handlers for visitor events on a set of RS syntax-tree nodes. Each handler is a
 * protected virtual method that takes the node and a caller-supplied TContext and passes both,
 * unchanged, to the handler of the same event for a more general node kind. Each method's
 * DelegateRequest attribute carries a number and a VisitorRequest value. The number is shared by
 * the hooks of one node type and differs between types, while the VisitorRequest value names the
 * event. Most node types here fall back to the compound handlers. RSAsSelectTableContent,
 * RSTableElementListWithTrailingConstraints and RSViewWith instead fall back to the
 * as-subquery-clause, table-element-list and view-option handlers. None of these methods keeps
 * state, and all data travels in the node and ctx arguments.
 */
#region using
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Zenletia.Common.Visitor;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
#endregion

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        /// <summary>
        /// RSLocation's hooks share the number 49. By default this enter hook gives an RSLocation
        /// node exactly the enter handling of any compound node.
        /// </summary>
        [DelegateRequest(2, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocation(RSLocation node, TContext ctx)
        {
            // An override that leaves out this call drops the compound enter handling for
            // RSLocation nodes only. Other node types that forward to EnterNodeCompound keep it.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Overriding only one of the enter and exit hooks leaves the other on the compound
        /// default. Work that is begun on enter and finished on exit therefore has to be placed by
        /// overriding both.
        /// </summary>
        [DelegateRequest(2, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocation(RSLocation node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// All hooks for RSPartitionedBy use 50 and differ only in their VisitorRequest value. Each
        /// one forwards to the compound handler of the same event, never to one for a different
        /// event.
        /// </summary>
        [DelegateRequest(2, 50, VisitorRequest.Visit)]
        protected virtual void VisitPartitionedBy(RSPartitionedBy node, TContext ctx)
        {
            // A subclass can refine this node type alone and still keep the shared behaviour by
            // calling base.VisitPartitionedBy, which reaches VisitCompound through this line. For
            // example, an override of VisitCompound that counts nodes would count RSPartitionedBy
            // visits, unless VisitPartitionedBy is overridden without calling base.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The pre-children and post-children events are forwarded by separate methods. Overriding
        /// one changes that event alone and leaves the other on BeforeChildrenCompound or
        /// AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionedBy(RSPartitionedBy node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionedBy(RSPartitionedBy node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Same number 50 as the Visit hook above, with the EnterNode event. The number ties the
        /// hook to RSPartitionedBy, and the enum value selects the event.
        /// </summary>
        [DelegateRequest(2, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionedBy(RSPartitionedBy node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionedBy(RSPartitionedBy node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSStoredAs uses 51 and follows the same compound forwarding. Replacing any single hook
        /// here changes only that event for this node type.
        /// </summary>
        [DelegateRequest(2, 51, VisitorRequest.Visit)]
        protected virtual void VisitStoredAs(RSStoredAs node, TContext ctx)
        {
            // Passing the node typed as RSStoredAs into VisitCompound works because it converts to
            // that handler's node parameter. An override can still use the narrower RSStoredAs
            // type before or instead of this call.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoredAs(RSStoredAs node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoredAs(RSStoredAs node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoredAs(RSStoredAs node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoredAs(RSStoredAs node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSTableProperties uses 52 and is handled as a plain compound node for every event
        /// forwarded here.
        /// </summary>
        [DelegateRequest(2, 52, VisitorRequest.Visit)]
        protected virtual void VisitTableProperties(RSTableProperties node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableProperties(RSTableProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableProperties(RSTableProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The enter and exit hooks for 52 forward to EnterNodeCompound and ExitNodeCompound. The
        /// pairing between them comes from those general handlers, not from anything kept in this
        /// class.
        /// </summary>
        [DelegateRequest(2, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableProperties(RSTableProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableProperties(RSTableProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSAsSelectTableContent uses 53 and forwards to the as-subquery-clause handlers instead
        /// of the compound ones. By default it therefore behaves as an as-subquery clause. A
        /// subclass change to VisitAsSubqueryClause also affects this node unless
        /// VisitAsSelectTableContent is overridden too.
        /// </summary>
        [DelegateRequest(2, 53, VisitorRequest.Visit)]
        protected virtual void VisitAsSelectTableContent(RSAsSelectTableContent node, TContext ctx)
        {
            // The node is handed to a handler whose node parameter is more general. That call
            // compiles only because RSAsSelectTableContent converts to that parameter's type.
            VisitAsSubqueryClause(node, ctx);
        }

        /// <summary>
        /// Each of the other events for 53 picks the as-subquery handler of the same event, never a
        /// compound one. The node is thus treated as one kind across all its hooks.
        /// </summary>
        [DelegateRequest(2, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSelectTableContent(RSAsSelectTableContent node, TContext ctx)
        {
            BeforeChildrenAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(2, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSelectTableContent(RSAsSelectTableContent node, TContext ctx)
        {
            AfterChildrenAsSubqueryClause(node, ctx);
        }

        [DelegateRequest(2, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSelectTableContent(RSAsSelectTableContent node, TContext ctx)
        {
            EnterNodeAsSubqueryClause(node, ctx);
        }

        /// <summary>
        /// Overriding only this exit hook while leaving EnterNodeAsSubqueryClause in place splits
        /// the node's handling between two families. Enter and exit overrides are easiest to keep
        /// consistent when changed together.
        /// </summary>
        [DelegateRequest(2, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSelectTableContent(RSAsSelectTableContent node, TContext ctx)
        {
            ExitNodeAsSubqueryClause(node, ctx);
        }

        /// <summary>
        /// RSTableElementListWithTrailingConstraints uses 54 and forwards to the table-element-list
        /// handlers. A list with trailing constraints is therefore handled like a plain table
        /// element list unless these hooks are overridden.
        /// </summary>
        [DelegateRequest(2, 54, VisitorRequest.Visit)]
        protected virtual void VisitTableElementListWithTrailingConstraints(RSTableElementListWithTrailingConstraints node, TContext ctx)
        {
            // RSTrailingTableConstraint has its own hooks under 55, and those fall back to the
            // compound handlers instead. Changing VisitTableElementList therefore does not change
            // how those constraint nodes are visited.
            VisitTableElementList(node, ctx);
        }

        [DelegateRequest(2, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableElementListWithTrailingConstraints(RSTableElementListWithTrailingConstraints node, TContext ctx)
        {
            BeforeChildrenTableElementList(node, ctx);
        }

        [DelegateRequest(2, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableElementListWithTrailingConstraints(RSTableElementListWithTrailingConstraints node, TContext ctx)
        {
            AfterChildrenTableElementList(node, ctx);
        }

        [DelegateRequest(2, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableElementListWithTrailingConstraints(RSTableElementListWithTrailingConstraints node, TContext ctx)
        {
            EnterNodeTableElementList(node, ctx);
        }

        [DelegateRequest(2, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableElementListWithTrailingConstraints(RSTableElementListWithTrailingConstraints node, TContext ctx)
        {
            ExitNodeTableElementList(node, ctx);
        }

        /// <summary>
        /// RSTrailingTableConstraint uses 55 and forwards each event to the compound handler of the
        /// same name.
        /// </summary>
        [DelegateRequest(2, 55, VisitorRequest.Visit)]
        protected virtual void VisitTrailingTableConstraint(RSTrailingTableConstraint node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrailingTableConstraint(RSTrailingTableConstraint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrailingTableConstraint(RSTrailingTableConstraint node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrailingTableConstraint(RSTrailingTableConstraint node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrailingTableConstraint(RSTrailingTableConstraint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSEncodeTableOption uses 56. Its default handling is the compound handling for every
        /// event forwarded here.
        /// </summary>
        [DelegateRequest(2, 56, VisitorRequest.Visit)]
        protected virtual void VisitEncodeTableOption(RSEncodeTableOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncodeTableOption(RSEncodeTableOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncodeTableOption(RSEncodeTableOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncodeTableOption(RSEncodeTableOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncodeTableOption(RSEncodeTableOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSUserPasswordOption uses 57 and forwards to the compound handlers. Any handling
        /// specific to this option has to come from an override, since nothing here inspects the
        /// node.
        /// </summary>
        [DelegateRequest(2, 57, VisitorRequest.Visit)]
        protected virtual void VisitUserPasswordOption(RSUserPasswordOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserPasswordOption(RSUserPasswordOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserPasswordOption(RSUserPasswordOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserPasswordOption(RSUserPasswordOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserPasswordOption(RSUserPasswordOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSViewWith uses 58 and forwards to the view-option handlers. By default it gets the same
        /// treatment as other view options, not the compound treatment.
        /// </summary>
        [DelegateRequest(2, 58, VisitorRequest.Visit)]
        protected virtual void VisitViewWith(RSViewWith node, TContext ctx)
        {
            // Overriding VisitViewOption in a subclass changes this node's Visit handling as well,
            // unless VisitViewWith is overridden without calling base.
            VisitViewOption(node, ctx);
        }

        [DelegateRequest(2, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewWith(RSViewWith node, TContext ctx)
        {
            BeforeChildrenViewOption(node, ctx);
        }

        [DelegateRequest(2, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewWith(RSViewWith node, TContext ctx)
        {
            AfterChildrenViewOption(node, ctx);
        }

        [DelegateRequest(2, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewWith(RSViewWith node, TContext ctx)
        {
            EnterNodeViewOption(node, ctx);
        }

        [DelegateRequest(2, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewWith(RSViewWith node, TContext ctx)
        {
            ExitNodeViewOption(node, ctx);
        }

        /// <summary>
        /// RSAccountPrivilege uses 59 and is treated as a compound node for each forwarded event.
        /// </summary>
        [DelegateRequest(2, 59, VisitorRequest.Visit)]
        protected virtual void VisitAccountPrivilege(RSAccountPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccountPrivilege(RSAccountPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccountPrivilege(RSAccountPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccountPrivilege(RSAccountPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccountPrivilege(RSAccountPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSNamespacePrivilege uses 60 and follows the same compound forwarding as the other
        /// privilege nodes here.
        /// </summary>
        [DelegateRequest(2, 60, VisitorRequest.Visit)]
        protected virtual void VisitNamespacePrivilege(RSNamespacePrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamespacePrivilege(RSNamespacePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamespacePrivilege(RSNamespacePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamespacePrivilege(RSNamespacePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamespacePrivilege(RSNamespacePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSRLSPolicyClause uses 61 and forwards every event shown to the compound handler of the
        /// same event.
        /// </summary>
        [DelegateRequest(2, 61, VisitorRequest.Visit)]
        protected virtual void VisitRLSPolicyClause(RSRLSPolicyClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRLSPolicyClause(RSRLSPolicyClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRLSPolicyClause(RSRLSPolicyClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRLSPolicyClause(RSRLSPolicyClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRLSPolicyClause(RSRLSPolicyClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSViaCatalogOption uses 62 and has compound defaults for all its forwarded events.
        /// </summary>
        [DelegateRequest(2, 62, VisitorRequest.Visit)]
        protected virtual void VisitViaCatalogOption(RSViaCatalogOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViaCatalogOption(RSViaCatalogOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViaCatalogOption(RSViaCatalogOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViaCatalogOption(RSViaCatalogOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViaCatalogOption(RSViaCatalogOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSExternalFunctionForPrivilege uses 63 and forwards to the compound handlers. Its
        /// handling matches RSKeywordForPrivilege and RSForPrivilegeClause unless either is
        /// overridden.
        /// </summary>
        [DelegateRequest(2, 63, VisitorRequest.Visit)]
        protected virtual void VisitExternalFunctionForPrivilege(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalFunctionForPrivilege(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalFunctionForPrivilege(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalFunctionForPrivilege(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalFunctionForPrivilege(RSExternalFunctionForPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSKeywordForPrivilege uses 64 and is handled as a compound node by default.
        /// </summary>
        [DelegateRequest(2, 64, VisitorRequest.Visit)]
        protected virtual void VisitKeywordForPrivilege(RSKeywordForPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeywordForPrivilege(RSKeywordForPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeywordForPrivilege(RSKeywordForPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeywordForPrivilege(RSKeywordForPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeywordForPrivilege(RSKeywordForPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSForPrivilegeClause uses 65 and forwards to the compound handlers. Any of its events
        /// can be specialised independently by overriding that one hook.
        /// </summary>
        [DelegateRequest(2, 65, VisitorRequest.Visit)]
        protected virtual void VisitForPrivilegeClause(RSForPrivilegeClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForPrivilegeClause(RSForPrivilegeClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForPrivilegeClause(RSForPrivilegeClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForPrivilegeClause(RSForPrivilegeClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForPrivilegeClause(RSForPrivilegeClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// RSAllOrDefaultPrivilege uses 66, and this Visit hook forwards to VisitCompound.
        /// </summary>
        [DelegateRequest(2, 66, VisitorRequest.Visit)]
        protected virtual void VisitAllOrDefaultPrivilege(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The pre-children hook for 66 forwards to BeforeChildrenCompound, so by default the node
        /// is treated like the other compound nodes.
        /// </summary>
        [DelegateRequest(2, 66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllOrDefaultPrivilege(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The post-children hook for 66 closes the pair with AfterChildrenCompound. Overriding
        /// just one of the two leaves the other on the compound default.
        /// </summary>
        [DelegateRequest(2, 66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllOrDefaultPrivilege(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

    }
}
