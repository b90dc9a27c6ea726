/*
 * Routes traversal callbacks for a set of AST node types to methods on the enclosing provider.
 * Each nested class derives from AstDelegate for one node type. It takes the provider as owner and
 * passes a VisitorRequest to the base constructor. It then overrides the lifecycle hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) with one-line forwards to the owner method
 * named after the hook and the node type. When each hook fires is decided by the AstDelegate base,
 * not here; the nested classes keep no state beyond the captured owner, so all behavior for these
 * nodes lives in the provider's methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region DELEGATE IMPLEMENTATIONS

    private partial class ObjectNameDelegate
        : AstDelegate<OraObjectName, TContext>
    {
        /// <summary>
        /// This delegate overrides only AfterChildren, EnterNode and ExitNode, so Visit and
        /// BeforeChildren for an OraObjectName are not routed to owner by it and fall back to
        /// whatever the AstDelegate base does for them. To give those hooks provider behavior, add
        /// overrides in the same one-line form.
        /// </summary>
        protected override void AfterChildren(OraObjectName node, TContext ctx)
            => owner.AfterChildrenObjectName(node, ctx);

        /// <summary>
        /// The node and ctx are handed on exactly as received. If TContext is a reference type,
        /// changes the owner makes through ctx here are seen by every later hook that gets the same
        /// context object.
        /// </summary>
        protected override void EnterNode(OraObjectName node, TContext ctx)
            => owner.EnterNodeObjectName(node, ctx);

        /// <summary>
        /// Forwards the exit hook; the delegate adds no cleanup of its own, so any state opened in
        /// EnterNodeObjectName must be closed by the owner's ExitNodeObjectName.
        /// </summary>
        protected override void ExitNode(OraObjectName node, TContext ctx)
            => owner.ExitNodeObjectName(node, ctx);
    }
    /// <summary>
    /// The primary constructor's owner parameter is used by the method bodies, so the compiler
    /// keeps it for the delegate's whole lifetime. Request is used only to construct the base and
    /// is not read again in this class.
    /// </summary>
    private class ObjectPrivilegeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraObjectPrivilege, TContext>(request)
    {
        /// <summary>
        /// The node arrives already typed as OraObjectPrivilege, so the owner's
        /// VisitObjectPrivilege takes it directly without a cast or type test.
        /// </summary>
        protected override void Visit(OraObjectPrivilege node, TContext ctx)
            => owner.VisitObjectPrivilege(node, ctx);

        /// <summary>
        /// The delegate itself does not walk child nodes; any descent into children happens outside
        /// these overrides, so BeforeChildren and AfterChildren only notify the owner.
        /// </summary>
        protected override void BeforeChildren(OraObjectPrivilege node, TContext ctx)
            => owner.BeforeChildrenObjectPrivilege(node, ctx);

        /// <summary>
        /// The method returns void, so any result from the owner's AfterChildrenObjectPrivilege has
        /// to travel through ctx or through state held on the owner.
        /// </summary>
        protected override void AfterChildren(OraObjectPrivilege node, TContext ctx)
            => owner.AfterChildrenObjectPrivilege(node, ctx);

        protected override void EnterNode(OraObjectPrivilege node, TContext ctx)
            => owner.EnterNodeObjectPrivilege(node, ctx);

        protected override void ExitNode(OraObjectPrivilege node, TContext ctx)
            => owner.ExitNodeObjectPrivilege(node, ctx);
    }
    /// <summary>
    /// Being a private nested type, this class can call owner members that are protected or private
    /// on the enclosing provider, which is what lets every forward here go through the owner
    /// instance.
    /// </summary>
    private class OnMiningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraOnMiningClause, TContext>(request)
    {
        /// <summary>
        /// Each body is a single expression, so nothing runs before or after the owner call. The
        /// order of work within the hook is whatever the owner method does.
        /// </summary>
        protected override void Visit(OraOnMiningClause node, TContext ctx)
            => owner.VisitOnMiningClause(node, ctx);

        protected override void BeforeChildren(OraOnMiningClause node, TContext ctx)
            => owner.BeforeChildrenOnMiningClause(node, ctx);

        protected override void AfterChildren(OraOnMiningClause node, TContext ctx)
            => owner.AfterChildrenOnMiningClause(node, ctx);

        protected override void EnterNode(OraOnMiningClause node, TContext ctx)
            => owner.EnterNodeOnMiningClause(node, ctx);

        protected override void ExitNode(OraOnMiningClause node, TContext ctx)
            => owner.ExitNodeOnMiningClause(node, ctx);
    }
    /// <summary>
    /// The bodies bind to owner methods by name at compile time. Renaming a method such as
    /// VisitSqlTranslationProfileObject on the provider stops this class compiling until the
    /// matching call is renamed too.
    /// </summary>
    private class SqlTranslationProfileObjectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraSqlTranslationProfileObject, TContext>(request)
    {
        /// <summary>
        /// The node argument is not checked for null here. A null node reaches
        /// VisitSqlTranslationProfileObject as is, and the owner method decides how to handle it.
        /// </summary>
        protected override void Visit(OraSqlTranslationProfileObject node, TContext ctx)
            => owner.VisitSqlTranslationProfileObject(node, ctx);

        protected override void BeforeChildren(OraSqlTranslationProfileObject node, TContext ctx)
            => owner.BeforeChildrenSqlTranslationProfileObject(node, ctx);

        protected override void AfterChildren(OraSqlTranslationProfileObject node, TContext ctx)
            => owner.AfterChildrenSqlTranslationProfileObject(node, ctx);

        protected override void EnterNode(OraSqlTranslationProfileObject node, TContext ctx)
            => owner.EnterNodeSqlTranslationProfileObject(node, ctx);

        protected override void ExitNode(OraSqlTranslationProfileObject node, TContext ctx)
            => owner.ExitNodeSqlTranslationProfileObject(node, ctx);
    }
    /// <summary>
    /// This class follows the same five-hook shape as the others. Only the node type argument to
    /// AstDelegate and the suffix of the owner method names differ.
    /// </summary>
    private class DropBehaviorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraDropBehavior, TContext>(request)
    {
        /// <summary>
        /// Exceptions thrown by VisitDropBehavior are not caught here, so they propagate out of the
        /// delegate to whatever invoked the hook.
        /// </summary>
        protected override void Visit(OraDropBehavior node, TContext ctx)
            => owner.VisitDropBehavior(node, ctx);

        protected override void BeforeChildren(OraDropBehavior node, TContext ctx)
            => owner.BeforeChildrenDropBehavior(node, ctx);

        protected override void AfterChildren(OraDropBehavior node, TContext ctx)
            => owner.AfterChildrenDropBehavior(node, ctx);

        protected override void EnterNode(OraDropBehavior node, TContext ctx)
            => owner.EnterNodeDropBehavior(node, ctx);

        protected override void ExitNode(OraDropBehavior node, TContext ctx)
            => owner.ExitNodeDropBehavior(node, ctx);
    }
    /// <summary>
    /// Each instance is bound to the single owner passed at construction. A second provider needs
    /// its own delegate instances, because the owner captured here cannot be swapped later.
    /// </summary>
    private class DropPackageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraDropPackage, TContext>(request)
    {
        /// <summary>
        /// The node is forwarded unchanged to VisitDropPackage; if it is replaced or mutated there,
        /// the change is not handled here.
        /// </summary>
        protected override void Visit(OraDropPackage node, TContext ctx)
            => owner.VisitDropPackage(node, ctx);

        protected override void BeforeChildren(OraDropPackage node, TContext ctx)
            => owner.BeforeChildrenDropPackage(node, ctx);

        protected override void AfterChildren(OraDropPackage node, TContext ctx)
            => owner.AfterChildrenDropPackage(node, ctx);

        protected override void EnterNode(OraDropPackage node, TContext ctx)
            => owner.EnterNodeDropPackage(node, ctx);

        protected override void ExitNode(OraDropPackage node, TContext ctx)
            => owner.ExitNodeDropPackage(node, ctx);
    }
    /// <summary>
    /// TContext is fixed by the enclosing OraDelegateProvider&lt;TContext&gt;, so this delegate and
    /// its owner always agree on the context type without any conversion.
    /// </summary>
    private class DropSynonymDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraDropSynonym, TContext>(request)
    {
        /// <summary>
        /// Forwards the visit hook for OraDropSynonym nodes; the owner's VisitDropSynonym is the
        /// only place to add behavior for it.
        /// </summary>
        protected override void Visit(OraDropSynonym node, TContext ctx)
            => owner.VisitDropSynonym(node, ctx);

        protected override void BeforeChildren(OraDropSynonym node, TContext ctx)
            => owner.BeforeChildrenDropSynonym(node, ctx);

        protected override void AfterChildren(OraDropSynonym node, TContext ctx)
            => owner.AfterChildrenDropSynonym(node, ctx);

        protected override void EnterNode(OraDropSynonym node, TContext ctx)
            => owner.EnterNodeDropSynonym(node, ctx);

        protected override void ExitNode(OraDropSynonym node, TContext ctx)
            => owner.ExitNodeDropSynonym(node, ctx);
    }
    /// <summary>
    /// The node type is the type argument to AstDelegate. A mismatch between that argument and the
    /// owner method's parameter type would fail to compile rather than misroute at run time.
    /// </summary>
    private class DropSynonymForceOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraDropSynonymForceOption, TContext>(request)
    {
        protected override void Visit(OraDropSynonymForceOption node, TContext ctx)
            => owner.VisitDropSynonymForceOption(node, ctx);

        protected override void BeforeChildren(OraDropSynonymForceOption node, TContext ctx)
            => owner.BeforeChildrenDropSynonymForceOption(node, ctx);

        protected override void AfterChildren(OraDropSynonymForceOption node, TContext ctx)
            => owner.AfterChildrenDropSynonymForceOption(node, ctx);

        protected override void EnterNode(OraDropSynonymForceOption node, TContext ctx)
            => owner.EnterNodeDropSynonymForceOption(node, ctx);

        protected override void ExitNode(OraDropSynonymForceOption node, TContext ctx)
            => owner.ExitNodeDropSynonymForceOption(node, ctx);
    }
    /// <summary>
    /// To support another node type, copy this shape: a private nested class with a primary
    /// constructor taking owner and request, a base call with request, and overrides that forward
    /// to owner methods named hook plus node type.
    /// </summary>
    private class DropTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraDropType, TContext>(request)
    {
        /// <summary>
        /// Forwards to VisitDropType, passing ctx unchanged so the owner keeps the traversal's
        /// context without copying it.
        /// </summary>
        protected override void Visit(OraDropType node, TContext ctx)
            => owner.VisitDropType(node, ctx);

        protected override void BeforeChildren(OraDropType node, TContext ctx)
            => owner.BeforeChildrenDropType(node, ctx);

        protected override void AfterChildren(OraDropType node, TContext ctx)
            => owner.AfterChildrenDropType(node, ctx);

        protected override void EnterNode(OraDropType node, TContext ctx)
            => owner.EnterNodeDropType(node, ctx);

        protected override void ExitNode(OraDropType node, TContext ctx)
            => owner.ExitNodeDropType(node, ctx);
    }
    /// <summary>
    /// The request given to the constructor goes straight to the AstDelegate base, so how this
    /// delegate is configured is fixed there, not in this class.
    /// </summary>
    private class ErrorLoggingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraErrorLoggingClause, TContext>(request)
    {
        /// <summary>
        /// Forwards the Visit hook; with no guard in front, every Visit call the base makes for an
        /// OraErrorLoggingClause reaches the owner.
        /// </summary>
        protected override void Visit(OraErrorLoggingClause node, TContext ctx)
            => owner.VisitErrorLoggingClause(node, ctx);

        protected override void BeforeChildren(OraErrorLoggingClause node, TContext ctx)
            => owner.BeforeChildrenErrorLoggingClause(node, ctx);

        protected override void AfterChildren(OraErrorLoggingClause node, TContext ctx)
            => owner.AfterChildrenErrorLoggingClause(node, ctx);

        protected override void EnterNode(OraErrorLoggingClause node, TContext ctx)
            => owner.EnterNodeErrorLoggingClause(node, ctx);

        protected override void ExitNode(OraErrorLoggingClause node, TContext ctx)
            => owner.ExitNodeErrorLoggingClause(node, ctx);
    }
    /// <summary>
    /// The delegate holds no fields of its own besides the captured owner, so one instance can be
    /// reused across nodes without per-node reset.
    /// </summary>
    private class ExplainPlanDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraExplainPlan, TContext>(request)
    {
        /// <summary>
        /// VisitExplainPlan receives the node typed as OraExplainPlan, which lets the owner read
        /// its members directly.
        /// </summary>
        protected override void Visit(OraExplainPlan node, TContext ctx)
            => owner.VisitExplainPlan(node, ctx);

        protected override void BeforeChildren(OraExplainPlan node, TContext ctx)
            => owner.BeforeChildrenExplainPlan(node, ctx);

        protected override void AfterChildren(OraExplainPlan node, TContext ctx)
            => owner.AfterChildrenExplainPlan(node, ctx);

        protected override void EnterNode(OraExplainPlan node, TContext ctx)
            => owner.EnterNodeExplainPlan(node, ctx);

        protected override void ExitNode(OraExplainPlan node, TContext ctx)
            => owner.ExitNodeExplainPlan(node, ctx);
    }
    /// <summary>
    /// Like its siblings, this class forwards all five hooks. Dropping any override would leave
    /// that hook for OraInto nodes to the base class behavior.
    /// </summary>
    private class IntoDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraInto, TContext>(request)
    {
        /// <summary>
        /// Forwards the visit hook for OraInto; nothing runs here before or after the owner call.
        /// </summary>
        protected override void Visit(OraInto node, TContext ctx)
            => owner.VisitInto(node, ctx);

        protected override void BeforeChildren(OraInto node, TContext ctx)
            => owner.BeforeChildrenInto(node, ctx);

        protected override void AfterChildren(OraInto node, TContext ctx)
            => owner.AfterChildrenInto(node, ctx);

        protected override void EnterNode(OraInto node, TContext ctx)
            => owner.EnterNodeInto(node, ctx);

        protected override void ExitNode(OraInto node, TContext ctx)
            => owner.ExitNodeInto(node, ctx);
    }
    /// <summary>
    /// Forwarding is one-to-one: each hook calls exactly one owner method, so hooks cannot be
    /// merged or reordered here without changing the owner calls.
    /// </summary>
    private class SetStatementIdDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraSetStatementId, TContext>(request)
    {
        protected override void Visit(OraSetStatementId node, TContext ctx)
            => owner.VisitSetStatementId(node, ctx);

        protected override void BeforeChildren(OraSetStatementId node, TContext ctx)
            => owner.BeforeChildrenSetStatementId(node, ctx);

        protected override void AfterChildren(OraSetStatementId node, TContext ctx)
            => owner.AfterChildrenSetStatementId(node, ctx);

        protected override void EnterNode(OraSetStatementId node, TContext ctx)
            => owner.EnterNodeSetStatementId(node, ctx);

        protected override void ExitNode(OraSetStatementId node, TContext ctx)
            => owner.ExitNodeSetStatementId(node, ctx);
    }
    /// <summary>
    /// The delegate stores nothing per node, so hooks called on different nodes at once share only
    /// the owner and whatever ctx they receive.
    /// </summary>
    private class AtDbLinkNameExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraAtDbLinkNameExpr, TContext>(request)
    {
        /// <summary>
        /// Forwards to VisitAtDbLinkNameExpr with the node typed as OraAtDbLinkNameExpr, so the
        /// owner needs no runtime type check.
        /// </summary>
        protected override void Visit(OraAtDbLinkNameExpr node, TContext ctx)
            => owner.VisitAtDbLinkNameExpr(node, ctx);

        protected override void BeforeChildren(OraAtDbLinkNameExpr node, TContext ctx)
            => owner.BeforeChildrenAtDbLinkNameExpr(node, ctx);

        protected override void AfterChildren(OraAtDbLinkNameExpr node, TContext ctx)
            => owner.AfterChildrenAtDbLinkNameExpr(node, ctx);

        protected override void EnterNode(OraAtDbLinkNameExpr node, TContext ctx)
            => owner.EnterNodeAtDbLinkNameExpr(node, ctx);

        protected override void ExitNode(OraAtDbLinkNameExpr node, TContext ctx)
            => owner.ExitNodeAtDbLinkNameExpr(node, ctx);
    }
    /// <summary>
    /// Owner methods are reached through the instance captured at construction. Any per-traversal
    /// state those methods keep lives on that provider, not on this delegate.
    /// </summary>
    private class FormatJsonDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraFormatJson, TContext>(request)
    {
        protected override void Visit(OraFormatJson node, TContext ctx)
            => owner.VisitFormatJson(node, ctx);

        protected override void BeforeChildren(OraFormatJson node, TContext ctx)
            => owner.BeforeChildrenFormatJson(node, ctx);

        protected override void AfterChildren(OraFormatJson node, TContext ctx)
            => owner.AfterChildrenFormatJson(node, ctx);

        protected override void EnterNode(OraFormatJson node, TContext ctx)
            => owner.EnterNodeFormatJson(node, ctx);

        protected override void ExitNode(OraFormatJson node, TContext ctx)
            => owner.ExitNodeFormatJson(node, ctx);
    }
    /// <summary>
    /// The hooks are protected overrides, so they can only be called through the AstDelegate base's
    /// own dispatch, never directly from outside this class.
    /// </summary>
    private class IsJsonExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraIsJsonExpr, TContext>(request)
    {
        /// <summary>
        /// Passes ctx through unchanged; a value-type TContext would arrive at VisitIsJsonExpr as a
        /// copy, so changes the owner makes to it would not flow back.
        /// </summary>
        protected override void Visit(OraIsJsonExpr node, TContext ctx)
            => owner.VisitIsJsonExpr(node, ctx);

        protected override void BeforeChildren(OraIsJsonExpr node, TContext ctx)
            => owner.BeforeChildrenIsJsonExpr(node, ctx);

        protected override void AfterChildren(OraIsJsonExpr node, TContext ctx)
            => owner.AfterChildrenIsJsonExpr(node, ctx);

        protected override void EnterNode(OraIsJsonExpr node, TContext ctx)
            => owner.EnterNodeIsJsonExpr(node, ctx);

        protected override void ExitNode(OraIsJsonExpr node, TContext ctx)
            => owner.ExitNodeIsJsonExpr(node, ctx);
    }
    /// <summary>
    /// This class adds no members beyond the five overrides. Its behavior is defined entirely by
    /// the owner's methods with the ExprColonExprRegularEntry suffix.
    /// </summary>
    private class ExprColonExprRegularEntryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraExprColonExprRegularEntry, TContext>(request)
    {
        protected override void Visit(OraExprColonExprRegularEntry node, TContext ctx)
            => owner.VisitExprColonExprRegularEntry(node, ctx);

        protected override void BeforeChildren(OraExprColonExprRegularEntry node, TContext ctx)
            => owner.BeforeChildrenExprColonExprRegularEntry(node, ctx);

        protected override void AfterChildren(OraExprColonExprRegularEntry node, TContext ctx)
            => owner.AfterChildrenExprColonExprRegularEntry(node, ctx);

        protected override void EnterNode(OraExprColonExprRegularEntry node, TContext ctx)
            => owner.EnterNodeExprColonExprRegularEntry(node, ctx);

        protected override void ExitNode(OraExprColonExprRegularEntry node, TContext ctx)
            => owner.ExitNodeExprColonExprRegularEntry(node, ctx);
    }
    /// <summary>
    /// The node type argument decides which AST nodes reach this delegate's overrides, and the
    /// owner methods it calls all carry the matching suffix.
    /// </summary>
    private class JsonObjectAsteriskExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectAsteriskExpr, TContext>(request)
    {
        protected override void Visit(OraJsonObjectAsteriskExpr node, TContext ctx)
            => owner.VisitJsonObjectAsteriskExpr(node, ctx);

        protected override void BeforeChildren(OraJsonObjectAsteriskExpr node, TContext ctx)
            => owner.BeforeChildrenJsonObjectAsteriskExpr(node, ctx);

        protected override void AfterChildren(OraJsonObjectAsteriskExpr node, TContext ctx)
            => owner.AfterChildrenJsonObjectAsteriskExpr(node, ctx);

        protected override void EnterNode(OraJsonObjectAsteriskExpr node, TContext ctx)
            => owner.EnterNodeJsonObjectAsteriskExpr(node, ctx);

        protected override void ExitNode(OraJsonObjectAsteriskExpr node, TContext ctx)
            => owner.ExitNodeJsonObjectAsteriskExpr(node, ctx);
    }
    /// <summary>
    /// Same forwarding pattern; the owner's JsonObjectContent methods receive the node and ctx
    /// exactly as the base passes them.
    /// </summary>
    private class JsonObjectContentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectContent, TContext>(request)
    {
        protected override void Visit(OraJsonObjectContent node, TContext ctx)
            => owner.VisitJsonObjectContent(node, ctx);

        protected override void BeforeChildren(OraJsonObjectContent node, TContext ctx)
            => owner.BeforeChildrenJsonObjectContent(node, ctx);

        protected override void AfterChildren(OraJsonObjectContent node, TContext ctx)
            => owner.AfterChildrenJsonObjectContent(node, ctx);

        protected override void EnterNode(OraJsonObjectContent node, TContext ctx)
            => owner.EnterNodeJsonObjectContent(node, ctx);

        protected override void ExitNode(OraJsonObjectContent node, TContext ctx)
            => owner.ExitNodeJsonObjectContent(node, ctx);
    }
    /// <summary>
    /// Because each hook maps to a separate owner method, the provider can override only the hooks
    /// it cares about for this node type.
    /// </summary>
    private class JsonObjectEntrySequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectEntrySequence, TContext>(request)
    {
        protected override void Visit(OraJsonObjectEntrySequence node, TContext ctx)
            => owner.VisitJsonObjectEntrySequence(node, ctx);

        protected override void BeforeChildren(OraJsonObjectEntrySequence node, TContext ctx)
            => owner.BeforeChildrenJsonObjectEntrySequence(node, ctx);

        protected override void AfterChildren(OraJsonObjectEntrySequence node, TContext ctx)
            => owner.AfterChildrenJsonObjectEntrySequence(node, ctx);

        protected override void EnterNode(OraJsonObjectEntrySequence node, TContext ctx)
            => owner.EnterNodeJsonObjectEntrySequence(node, ctx);

        protected override void ExitNode(OraJsonObjectEntrySequence node, TContext ctx)
            => owner.ExitNodeJsonObjectEntrySequence(node, ctx);
    }
    /// <summary>
    /// An exception in any owner JsonObjectFunction method escapes the delegate unchanged, so
    /// callers see the original exception type.
    /// </summary>
    private class JsonObjectFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectFunction, TContext>(request)
    {
        protected override void Visit(OraJsonObjectFunction node, TContext ctx)
            => owner.VisitJsonObjectFunction(node, ctx);

        protected override void BeforeChildren(OraJsonObjectFunction node, TContext ctx)
            => owner.BeforeChildrenJsonObjectFunction(node, ctx);

        protected override void AfterChildren(OraJsonObjectFunction node, TContext ctx)
            => owner.AfterChildrenJsonObjectFunction(node, ctx);

        protected override void EnterNode(OraJsonObjectFunction node, TContext ctx)
            => owner.EnterNodeJsonObjectFunction(node, ctx);

        protected override void ExitNode(OraJsonObjectFunction node, TContext ctx)
            => owner.ExitNodeJsonObjectFunction(node, ctx);
    }
    /// <summary>
    /// The long class name simply mirrors the node type argument and the owner method suffix; keep
    /// all three aligned when renaming.
    /// </summary>
    private class JsonObjectReturnVarcharWithTypenameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectReturnVarcharWithTypename, TContext>(request)
    {
        protected override void Visit(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
            => owner.VisitJsonObjectReturnVarcharWithTypename(node, ctx);

        protected override void BeforeChildren(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
            => owner.BeforeChildrenJsonObjectReturnVarcharWithTypename(node, ctx);

        protected override void AfterChildren(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
            => owner.AfterChildrenJsonObjectReturnVarcharWithTypename(node, ctx);

        protected override void EnterNode(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
            => owner.EnterNodeJsonObjectReturnVarcharWithTypename(node, ctx);

        protected override void ExitNode(OraJsonObjectReturnVarcharWithTypename node, TContext ctx)
            => owner.ExitNodeJsonObjectReturnVarcharWithTypename(node, ctx);
    }
    /// <summary>
    /// Constructed like the others, with the request going straight to the base and the owner
    /// captured for the forwarding bodies.
    /// </summary>
    private class JsonObjectWithUniqueKeysClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonObjectWithUniqueKeysClause, TContext>(request)
    {
        protected override void Visit(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
            => owner.VisitJsonObjectWithUniqueKeysClause(node, ctx);

        protected override void BeforeChildren(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
            => owner.BeforeChildrenJsonObjectWithUniqueKeysClause(node, ctx);

        protected override void AfterChildren(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
            => owner.AfterChildrenJsonObjectWithUniqueKeysClause(node, ctx);

        protected override void EnterNode(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
            => owner.EnterNodeJsonObjectWithUniqueKeysClause(node, ctx);

        protected override void ExitNode(OraJsonObjectWithUniqueKeysClause node, TContext ctx)
            => owner.ExitNodeJsonObjectWithUniqueKeysClause(node, ctx);
    }
    /// <summary>
    /// Each override has the same signature as its owner target apart from the method name, so
    /// arguments pass straight through without adapting.
    /// </summary>
    private class JsonOnNullClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraJsonOnNullClause, TContext>(request)
    {
        protected override void Visit(OraJsonOnNullClause node, TContext ctx)
            => owner.VisitJsonOnNullClause(node, ctx);

        protected override void BeforeChildren(OraJsonOnNullClause node, TContext ctx)
            => owner.BeforeChildrenJsonOnNullClause(node, ctx);

        protected override void AfterChildren(OraJsonOnNullClause node, TContext ctx)
            => owner.AfterChildrenJsonOnNullClause(node, ctx);

        protected override void EnterNode(OraJsonOnNullClause node, TContext ctx)
            => owner.EnterNodeJsonOnNullClause(node, ctx);

        protected override void ExitNode(OraJsonOnNullClause node, TContext ctx)
            => owner.ExitNodeJsonOnNullClause(node, ctx);
    }
    /// <summary>
    /// No hook here inspects the node, so the delegate never skips or filters nodes; any filtering
    /// has to happen in the owner's methods.
    /// </summary>
    private class KeyValueRegularEntryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraKeyValueRegularEntry, TContext>(request)
    {
        protected override void Visit(OraKeyValueRegularEntry node, TContext ctx)
            => owner.VisitKeyValueRegularEntry(node, ctx);

        protected override void BeforeChildren(OraKeyValueRegularEntry node, TContext ctx)
            => owner.BeforeChildrenKeyValueRegularEntry(node, ctx);

        protected override void AfterChildren(OraKeyValueRegularEntry node, TContext ctx)
            => owner.AfterChildrenKeyValueRegularEntry(node, ctx);

        protected override void EnterNode(OraKeyValueRegularEntry node, TContext ctx)
            => owner.EnterNodeKeyValueRegularEntry(node, ctx);

        protected override void ExitNode(OraKeyValueRegularEntry node, TContext ctx)
            => owner.ExitNodeKeyValueRegularEntry(node, ctx);
    }
    /// <summary>
    /// Forwards all five hooks for OraRegularEntryWithFormatClause nodes; EnterNode and ExitNode go
    /// to separate owner methods from Visit.
    /// </summary>
    private class RegularEntryWithFormatClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraRegularEntryWithFormatClause, TContext>(request)
    {
        protected override void Visit(OraRegularEntryWithFormatClause node, TContext ctx)
            => owner.VisitRegularEntryWithFormatClause(node, ctx);

        protected override void BeforeChildren(OraRegularEntryWithFormatClause node, TContext ctx)
            => owner.BeforeChildrenRegularEntryWithFormatClause(node, ctx);

        protected override void AfterChildren(OraRegularEntryWithFormatClause node, TContext ctx)
            => owner.AfterChildrenRegularEntryWithFormatClause(node, ctx);

        protected override void EnterNode(OraRegularEntryWithFormatClause node, TContext ctx)
            => owner.EnterNodeRegularEntryWithFormatClause(node, ctx);

        protected override void ExitNode(OraRegularEntryWithFormatClause node, TContext ctx)
            => owner.ExitNodeRegularEntryWithFormatClause(node, ctx);
    }
    /// <summary>
    /// The last full five-hook delegate in this region; the same owner-forwarding shape applies
    /// unchanged.
    /// </summary>
    private class WildCardEntryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraWildCardEntry, TContext>(request)
    {
        protected override void Visit(OraWildCardEntry node, TContext ctx)
            => owner.VisitWildCardEntry(node, ctx);

        protected override void BeforeChildren(OraWildCardEntry node, TContext ctx)
            => owner.BeforeChildrenWildCardEntry(node, ctx);

        protected override void AfterChildren(OraWildCardEntry node, TContext ctx)
            => owner.AfterChildrenWildCardEntry(node, ctx);

        protected override void EnterNode(OraWildCardEntry node, TContext ctx)
            => owner.EnterNodeWildCardEntry(node, ctx);

        protected override void ExitNode(OraWildCardEntry node, TContext ctx)
            => owner.ExitNodeWildCardEntry(node, ctx);
    }
    private partial class ExtraDataDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) 
        : AstDelegate<OraExtraData, TContext>(request)
    {
        /// <summary>
        /// Only the Visit hook is overridden for OraExtraData, so the other four hooks for that
        /// node type are not forwarded to owner by this class and use the base class behavior.
        /// </summary>
        protected override void Visit(OraExtraData node, TContext ctx)
            => owner.VisitExtraData(node, ctx);
    }

    #endregion


}
