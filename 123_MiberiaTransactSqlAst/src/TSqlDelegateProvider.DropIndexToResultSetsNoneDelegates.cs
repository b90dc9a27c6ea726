/*
 * Connects T-SQL syntax-tree nodes to the visitor machinery, one nested delegate per node type,
 * each derived from AstDelegate for that type. The delegates override the traversal hooks Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode, and pass each call to the enclosing
 * provider's method named for that hook and node, such as ExitNodeDropRoute. The node and the
 * TContext value go through unchanged, so any state built up during a walk lives in the provider
 * or the context. The AstDelegate base decides when the hooks run. DropIndex, DropSynonym,
 * DropTrigger, IndexOnObject and ExecuteBody nodes are first cast to their Sql-prefixed types.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class DropIndexDelegate : AstDelegate<TSqlDropIndex, TContext>
        {
            /// <summary>
            /// Hands the node on as SqlDropIndex, not TSqlDropIndex, so a T-SQL drop-index is
            /// handled by the owner's handler for SqlDropIndex. All five hooks below repeat this
            /// cast, and they must stay in step: if one hook drops the cast, its call no longer
            /// resolves to the SqlDropIndex handler and the hooks split across handler signatures.
            /// </summary>
            protected override void Visit(TSqlDropIndex node, TContext ctx)
            {
                owner.VisitDropIndex((SqlDropIndex)node, ctx);
            }
            /// <summary>
            /// Relayed like Visit with the same cast. When this runs relative to the node's
            /// children is set by the AstDelegate base, not by this override.
            /// </summary>
            protected override void BeforeChildren(TSqlDropIndex node, TContext ctx)
            {
                owner.BeforeChildrenDropIndex((SqlDropIndex)node, ctx);
            }
            protected override void AfterChildren(TSqlDropIndex node, TContext ctx)
            {
                owner.AfterChildrenDropIndex((SqlDropIndex)node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode add nothing here beyond the cast and the call. Their pairing
            /// and their timing against the other hooks come from the base class.
            /// </summary>
            protected override void EnterNode(TSqlDropIndex node, TContext ctx)
            {
                owner.EnterNodeDropIndex((SqlDropIndex)node, ctx);
            }
            /// <summary>
            /// No hook in this group catches exceptions. Anything the owner's handler throws
            /// propagates to the code driving the traversal.
            /// </summary>
            protected override void ExitNode(TSqlDropIndex node, TContext ctx)
            {
                owner.ExitNodeDropIndex((SqlDropIndex)node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlDropProcedureStart. Unlike DropIndex, it forwards the node with its own
        /// T-SQL type, so the owner's DropProcedureStart handlers must accept
        /// TSqlDropProcedureStart.
        /// </summary>
        private class DropProcedureStartDelegate : AstDelegate<TSqlDropProcedureStart, TContext>
        {
            /// <summary>
            /// The provider that every hook calls into. Being readonly, it is set only during
            /// construction, which binds each delegate instance to exactly one provider for its
            /// lifetime.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest is passed straight to the AstDelegate base. C# runs the base
            /// constructor before this body, so owner is still unset while the base constructor
            /// executes.
            /// </summary>
            public DropProcedureStartDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Trace: when the visitor calls Visit(n, c) for a drop-procedure node n and context c,
            /// the result is owner.VisitDropProcedureStart(n, c), with the same two references and
            /// no work done before or after.
            /// </summary>
            protected override void Visit(TSqlDropProcedureStart node, TContext ctx)
            {
                owner.VisitDropProcedureStart(node, ctx);
            }
            protected override void BeforeChildren(TSqlDropProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenDropProcedureStart(node, ctx);
            }
            protected override void AfterChildren(TSqlDropProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenDropProcedureStart(node, ctx);
            }
            protected override void EnterNode(TSqlDropProcedureStart node, TContext ctx)
            {
                owner.EnterNodeDropProcedureStart(node, ctx);
            }
            protected override void ExitNode(TSqlDropProcedureStart node, TContext ctx)
            {
                owner.ExitNodeDropProcedureStart(node, ctx);
            }
        }
        
        /// <summary>
        /// Pass-through delegate for TSqlDropRoute. Each hook calls the owner method formed from
        /// the hook name plus DropRoute, so renaming a provider handler means renaming the matching
        /// call here.
        /// </summary>
        private class DropRouteDelegate : AstDelegate<TSqlDropRoute, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same constructor pattern as the other delegates: the request goes to the base and
            /// the owner is stored for the hooks.
            /// </summary>
            public DropRouteDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlDropRoute node, TContext ctx)
            {
                owner.VisitDropRoute(node, ctx);
            }
            protected override void BeforeChildren(TSqlDropRoute node, TContext ctx)
            {
                owner.BeforeChildrenDropRoute(node, ctx);
            }
            protected override void AfterChildren(TSqlDropRoute node, TContext ctx)
            {
                owner.AfterChildrenDropRoute(node, ctx);
            }
            protected override void EnterNode(TSqlDropRoute node, TContext ctx)
            {
                owner.EnterNodeDropRoute(node, ctx);
            }
            protected override void ExitNode(TSqlDropRoute node, TContext ctx)
            {
                owner.ExitNodeDropRoute(node, ctx);
            }
        }
        
        /// <summary>
        /// Casts to SqlDropSynonym in every hook, as DropIndex does. A synonym drop therefore
        /// reaches the owner through handlers typed for SqlDropSynonym, not TSqlDropSynonym.
        /// </summary>
        private class DropSynonymDelegate : AstDelegate<TSqlDropSynonym, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DropSynonymDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// ctx is passed on exactly as received. This delegate neither reads nor replaces it,
            /// so any context changes come from the owner's handler.
            /// </summary>
            protected override void Visit(TSqlDropSynonym node, TContext ctx)
            {
                owner.VisitDropSynonym((SqlDropSynonym)node, ctx);
            }
            protected override void BeforeChildren(TSqlDropSynonym node, TContext ctx)
            {
                owner.BeforeChildrenDropSynonym((SqlDropSynonym)node, ctx);
            }
            protected override void AfterChildren(TSqlDropSynonym node, TContext ctx)
            {
                owner.AfterChildrenDropSynonym((SqlDropSynonym)node, ctx);
            }
            protected override void EnterNode(TSqlDropSynonym node, TContext ctx)
            {
                owner.EnterNodeDropSynonym((SqlDropSynonym)node, ctx);
            }
            protected override void ExitNode(TSqlDropSynonym node, TContext ctx)
            {
                owner.ExitNodeDropSynonym((SqlDropSynonym)node, ctx);
            }
        }
        
        /// <summary>
        /// Every hook casts the node to SqlDropTrigger before forwarding, so T-SQL trigger drops
        /// are processed by whatever the provider does for SqlDropTrigger.
        /// </summary>
        private class DropTriggerDelegate : AstDelegate<TSqlDropTrigger, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DropTriggerDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlDropTrigger node, TContext ctx)
            {
                owner.VisitDropTrigger((SqlDropTrigger)node, ctx);
            }
            protected override void BeforeChildren(TSqlDropTrigger node, TContext ctx)
            {
                owner.BeforeChildrenDropTrigger((SqlDropTrigger)node, ctx);
            }
            /// <summary>
            /// Uses the same cast as the other trigger hooks. Removing it here alone would send
            /// AfterChildren to a different handler signature than Visit or EnterNode.
            /// </summary>
            protected override void AfterChildren(TSqlDropTrigger node, TContext ctx)
            {
                owner.AfterChildrenDropTrigger((SqlDropTrigger)node, ctx);
            }
            protected override void EnterNode(TSqlDropTrigger node, TContext ctx)
            {
                owner.EnterNodeDropTrigger((SqlDropTrigger)node, ctx);
            }
            protected override void ExitNode(TSqlDropTrigger node, TContext ctx)
            {
                owner.ExitNodeDropTrigger((SqlDropTrigger)node, ctx);
            }
        }
        
        /// <summary>
        /// Keeps the T-SQL type when forwarding, so the DropType handlers receive TSqlDropType
        /// directly. The index, synonym and trigger drop delegates here cast instead.
        /// </summary>
        private class DropTypeDelegate : AstDelegate<TSqlDropType, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DropTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlDropType node, TContext ctx)
            {
                owner.VisitDropType(node, ctx);
            }
            protected override void BeforeChildren(TSqlDropType node, TContext ctx)
            {
                owner.BeforeChildrenDropType(node, ctx);
            }
            protected override void AfterChildren(TSqlDropType node, TContext ctx)
            {
                owner.AfterChildrenDropType(node, ctx);
            }
            protected override void EnterNode(TSqlDropType node, TContext ctx)
            {
                owner.EnterNodeDropType(node, ctx);
            }
            protected override void ExitNode(TSqlDropType node, TContext ctx)
            {
                owner.ExitNodeDropType(node, ctx);
            }
        }
        
        /// <summary>
        /// Casts to SqlIndexOnObject in all five hooks, matching the DropIndex delegate, so the
        /// index target is seen through the SqlIndexOnObject handlers.
        /// </summary>
        private class IndexOnObjectDelegate : AstDelegate<TSqlIndexOnObject, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public IndexOnObjectDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlIndexOnObject node, TContext ctx)
            {
                owner.VisitIndexOnObject((SqlIndexOnObject)node, ctx);
            }
            protected override void BeforeChildren(TSqlIndexOnObject node, TContext ctx)
            {
                owner.BeforeChildrenIndexOnObject((SqlIndexOnObject)node, ctx);
            }
            protected override void AfterChildren(TSqlIndexOnObject node, TContext ctx)
            {
                owner.AfterChildrenIndexOnObject((SqlIndexOnObject)node, ctx);
            }
            protected override void EnterNode(TSqlIndexOnObject node, TContext ctx)
            {
                owner.EnterNodeIndexOnObject((SqlIndexOnObject)node, ctx);
            }
            protected override void ExitNode(TSqlIndexOnObject node, TContext ctx)
            {
                owner.ExitNodeIndexOnObject((SqlIndexOnObject)node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards TSqlContextSpecification nodes, uncast, to the owner's ContextSpecification
        /// handlers. Like the others, it holds no data that changes from node to node.
        /// </summary>
        private class ContextSpecificationDelegate : AstDelegate<TSqlContextSpecification, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ContextSpecificationDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// One call per hook, with no filtering: every node the base routes here reaches
            /// VisitContextSpecification.
            /// </summary>
            protected override void Visit(TSqlContextSpecification node, TContext ctx)
            {
                owner.VisitContextSpecification(node, ctx);
            }
            protected override void BeforeChildren(TSqlContextSpecification node, TContext ctx)
            {
                owner.BeforeChildrenContextSpecification(node, ctx);
            }
            protected override void AfterChildren(TSqlContextSpecification node, TContext ctx)
            {
                owner.AfterChildrenContextSpecification(node, ctx);
            }
            protected override void EnterNode(TSqlContextSpecification node, TContext ctx)
            {
                owner.EnterNodeContextSpecification(node, ctx);
            }
            protected override void ExitNode(TSqlContextSpecification node, TContext ctx)
            {
                owner.ExitNodeContextSpecification(node, ctx);
            }
        }
        
        /// <summary>
        /// Relays TSqlCookieInto nodes. The five overrides differ only in which owner method they
        /// call, and each passes node and ctx unchanged.
        /// </summary>
        private class CookieIntoDelegate : AstDelegate<TSqlCookieInto, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public CookieIntoDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlCookieInto node, TContext ctx)
            {
                owner.VisitCookieInto(node, ctx);
            }
            protected override void BeforeChildren(TSqlCookieInto node, TContext ctx)
            {
                owner.BeforeChildrenCookieInto(node, ctx);
            }
            protected override void AfterChildren(TSqlCookieInto node, TContext ctx)
            {
                owner.AfterChildrenCookieInto(node, ctx);
            }
            protected override void EnterNode(TSqlCookieInto node, TContext ctx)
            {
                owner.EnterNodeCookieInto(node, ctx);
            }
            protected override void ExitNode(TSqlCookieInto node, TContext ctx)
            {
                owner.ExitNodeCookieInto(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlExecuteAsBody. The node keeps its T-SQL type, so the ExecuteAsBody
        /// handlers take TSqlExecuteAsBody.
        /// </summary>
        private class ExecuteAsBodyDelegate : AstDelegate<TSqlExecuteAsBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteAsBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteAsBody node, TContext ctx)
            {
                owner.VisitExecuteAsBody(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteAsBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteAsBody(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteAsBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteAsBody(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteAsBody node, TContext ctx)
            {
                owner.EnterNodeExecuteAsBody(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteAsBody node, TContext ctx)
            {
                owner.ExitNodeExecuteAsBody(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlExecuteAtBody, forwarding each hook uncast to the owner's ExecuteAtBody
        /// methods.
        /// </summary>
        private class ExecuteAtBodyDelegate : AstDelegate<TSqlExecuteAtBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteAtBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteAtBody node, TContext ctx)
            {
                owner.VisitExecuteAtBody(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteAtBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteAtBody(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteAtBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteAtBody(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteAtBody node, TContext ctx)
            {
                owner.EnterNodeExecuteAtBody(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteAtBody node, TContext ctx)
            {
                owner.ExitNodeExecuteAtBody(node, ctx);
            }
        }
        
        /// <summary>
        /// Among the execute delegates here, only this one casts, turning TSqlExecuteBody into
        /// SqlExecuteBody. The As, At, OpenDataSource, SpExecSql and String body delegates pass
        /// their own T-SQL types through.
        /// </summary>
        private class ExecuteBodyDelegate : AstDelegate<TSqlExecuteBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// The cast decides which owner overload is bound, so the SqlExecuteBody handler runs
            /// for this node in every hook.
            /// </summary>
            protected override void Visit(TSqlExecuteBody node, TContext ctx)
            {
                owner.VisitExecuteBody((SqlExecuteBody)node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteBody((SqlExecuteBody)node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteBody((SqlExecuteBody)node, ctx);
            }
            protected override void EnterNode(TSqlExecuteBody node, TContext ctx)
            {
                owner.EnterNodeExecuteBody((SqlExecuteBody)node, ctx);
            }
            protected override void ExitNode(TSqlExecuteBody node, TContext ctx)
            {
                owner.ExitNodeExecuteBody((SqlExecuteBody)node, ctx);
            }
        }
        
        /// <summary>
        /// Relays TSqlExecuteOpenDataSourceBody nodes to the matching owner methods with no cast
        /// and no added logic.
        /// </summary>
        private class ExecuteOpenDataSourceBodyDelegate : AstDelegate<TSqlExecuteOpenDataSourceBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteOpenDataSourceBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteOpenDataSourceBody node, TContext ctx)
            {
                owner.VisitExecuteOpenDataSourceBody(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteOpenDataSourceBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteOpenDataSourceBody(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteOpenDataSourceBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteOpenDataSourceBody(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteOpenDataSourceBody node, TContext ctx)
            {
                owner.EnterNodeExecuteOpenDataSourceBody(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteOpenDataSourceBody node, TContext ctx)
            {
                owner.ExitNodeExecuteOpenDataSourceBody(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlExecuteProcedureArg. It holds nothing that depends on the current node,
        /// so one instance can serve every argument node it is handed.
        /// </summary>
        private class ExecuteProcedureArgDelegate : AstDelegate<TSqlExecuteProcedureArg, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteProcedureArgDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Each argument node produces a single VisitExecuteProcedureArg call per Visit. How
            /// many arguments are visited depends on the tree and the base class, not on this code.
            /// </summary>
            protected override void Visit(TSqlExecuteProcedureArg node, TContext ctx)
            {
                owner.VisitExecuteProcedureArg(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteProcedureArg node, TContext ctx)
            {
                owner.BeforeChildrenExecuteProcedureArg(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteProcedureArg node, TContext ctx)
            {
                owner.AfterChildrenExecuteProcedureArg(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteProcedureArg node, TContext ctx)
            {
                owner.EnterNodeExecuteProcedureArg(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteProcedureArg node, TContext ctx)
            {
                owner.ExitNodeExecuteProcedureArg(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards TSqlExecuteRecompileOption nodes uncast to the ExecuteRecompileOption handlers.
        /// </summary>
        private class ExecuteRecompileOptionDelegate : AstDelegate<TSqlExecuteRecompileOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteRecompileOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteRecompileOption node, TContext ctx)
            {
                owner.VisitExecuteRecompileOption(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteRecompileOption node, TContext ctx)
            {
                owner.BeforeChildrenExecuteRecompileOption(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteRecompileOption node, TContext ctx)
            {
                owner.AfterChildrenExecuteRecompileOption(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteRecompileOption node, TContext ctx)
            {
                owner.EnterNodeExecuteRecompileOption(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteRecompileOption node, TContext ctx)
            {
                owner.ExitNodeExecuteRecompileOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlExecuteResultSetOption. Its hooks call the owner's
        /// ExecuteResultSetOption methods with the original node and context.
        /// </summary>
        private class ExecuteResultSetOptionDelegate : AstDelegate<TSqlExecuteResultSetOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteResultSetOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteResultSetOption node, TContext ctx)
            {
                owner.VisitExecuteResultSetOption(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteResultSetOption node, TContext ctx)
            {
                owner.BeforeChildrenExecuteResultSetOption(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteResultSetOption node, TContext ctx)
            {
                owner.AfterChildrenExecuteResultSetOption(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteResultSetOption node, TContext ctx)
            {
                owner.EnterNodeExecuteResultSetOption(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteResultSetOption node, TContext ctx)
            {
                owner.ExitNodeExecuteResultSetOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Relays TSqlExecuteSpExecSqlBody nodes without casting, so the provider's SpExecSql
        /// handlers work with the T-SQL node type.
        /// </summary>
        private class ExecuteSpExecSqlBodyDelegate : AstDelegate<TSqlExecuteSpExecSqlBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteSpExecSqlBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteSpExecSqlBody node, TContext ctx)
            {
                owner.VisitExecuteSpExecSqlBody(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteSpExecSqlBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteSpExecSqlBody(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteSpExecSqlBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteSpExecSqlBody(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteSpExecSqlBody node, TContext ctx)
            {
                owner.EnterNodeExecuteSpExecSqlBody(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteSpExecSqlBody node, TContext ctx)
            {
                owner.ExitNodeExecuteSpExecSqlBody(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlExecuteStringBody. Each hook is a single forwarding call to the owner.
        /// </summary>
        private class ExecuteStringBodyDelegate : AstDelegate<TSqlExecuteStringBody, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteStringBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlExecuteStringBody node, TContext ctx)
            {
                owner.VisitExecuteStringBody(node, ctx);
            }
            protected override void BeforeChildren(TSqlExecuteStringBody node, TContext ctx)
            {
                owner.BeforeChildrenExecuteStringBody(node, ctx);
            }
            protected override void AfterChildren(TSqlExecuteStringBody node, TContext ctx)
            {
                owner.AfterChildrenExecuteStringBody(node, ctx);
            }
            protected override void EnterNode(TSqlExecuteStringBody node, TContext ctx)
            {
                owner.EnterNodeExecuteStringBody(node, ctx);
            }
            protected override void ExitNode(TSqlExecuteStringBody node, TContext ctx)
            {
                owner.ExitNodeExecuteStringBody(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards TSqlModuleName nodes to the owner's ModuleName handlers with their own type.
        /// </summary>
        private class ModuleNameDelegate : AstDelegate<TSqlModuleName, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ModuleNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlModuleName node, TContext ctx)
            {
                owner.VisitModuleName(node, ctx);
            }
            protected override void BeforeChildren(TSqlModuleName node, TContext ctx)
            {
                owner.BeforeChildrenModuleName(node, ctx);
            }
            protected override void AfterChildren(TSqlModuleName node, TContext ctx)
            {
                owner.AfterChildrenModuleName(node, ctx);
            }
            protected override void EnterNode(TSqlModuleName node, TContext ctx)
            {
                owner.EnterNodeModuleName(node, ctx);
            }
            protected override void ExitNode(TSqlModuleName node, TContext ctx)
            {
                owner.ExitNodeModuleName(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlNoRevert, relaying the five hooks uncast to the NoRevert handlers.
        /// </summary>
        private class NoRevertDelegate : AstDelegate<TSqlNoRevert, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public NoRevertDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlNoRevert node, TContext ctx)
            {
                owner.VisitNoRevert(node, ctx);
            }
            protected override void BeforeChildren(TSqlNoRevert node, TContext ctx)
            {
                owner.BeforeChildrenNoRevert(node, ctx);
            }
            protected override void AfterChildren(TSqlNoRevert node, TContext ctx)
            {
                owner.AfterChildrenNoRevert(node, ctx);
            }
            protected override void EnterNode(TSqlNoRevert node, TContext ctx)
            {
                owner.EnterNodeNoRevert(node, ctx);
            }
            protected override void ExitNode(TSqlNoRevert node, TContext ctx)
            {
                owner.ExitNodeNoRevert(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlResultSetsDefinitionColumn. It and the ForXml, Object and Type
        /// delegates below all forward without casting.
        /// </summary>
        private class ResultSetsDefinitionColumnDelegate : AstDelegate<TSqlResultSetsDefinitionColumn, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ResultSetsDefinitionColumnDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Each column node produces its own call, and nothing here carries information from
            /// one column to the next. Any aggregation must happen in the owner or in ctx.
            /// </summary>
            protected override void Visit(TSqlResultSetsDefinitionColumn node, TContext ctx)
            {
                owner.VisitResultSetsDefinitionColumn(node, ctx);
            }
            protected override void BeforeChildren(TSqlResultSetsDefinitionColumn node, TContext ctx)
            {
                owner.BeforeChildrenResultSetsDefinitionColumn(node, ctx);
            }
            protected override void AfterChildren(TSqlResultSetsDefinitionColumn node, TContext ctx)
            {
                owner.AfterChildrenResultSetsDefinitionColumn(node, ctx);
            }
            protected override void EnterNode(TSqlResultSetsDefinitionColumn node, TContext ctx)
            {
                owner.EnterNodeResultSetsDefinitionColumn(node, ctx);
            }
            protected override void ExitNode(TSqlResultSetsDefinitionColumn node, TContext ctx)
            {
                owner.ExitNodeResultSetsDefinitionColumn(node, ctx);
            }
        }
        
        /// <summary>
        /// Relays TSqlResultSetsDefinitionForXml nodes to the matching owner methods.
        /// </summary>
        private class ResultSetsDefinitionForXmlDelegate : AstDelegate<TSqlResultSetsDefinitionForXml, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ResultSetsDefinitionForXmlDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlResultSetsDefinitionForXml node, TContext ctx)
            {
                owner.VisitResultSetsDefinitionForXml(node, ctx);
            }
            protected override void BeforeChildren(TSqlResultSetsDefinitionForXml node, TContext ctx)
            {
                owner.BeforeChildrenResultSetsDefinitionForXml(node, ctx);
            }
            protected override void AfterChildren(TSqlResultSetsDefinitionForXml node, TContext ctx)
            {
                owner.AfterChildrenResultSetsDefinitionForXml(node, ctx);
            }
            protected override void EnterNode(TSqlResultSetsDefinitionForXml node, TContext ctx)
            {
                owner.EnterNodeResultSetsDefinitionForXml(node, ctx);
            }
            protected override void ExitNode(TSqlResultSetsDefinitionForXml node, TContext ctx)
            {
                owner.ExitNodeResultSetsDefinitionForXml(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlResultSetsDefinitionObject, forwarding each hook with the node and
        /// context as received.
        /// </summary>
        private class ResultSetsDefinitionObjectDelegate : AstDelegate<TSqlResultSetsDefinitionObject, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ResultSetsDefinitionObjectDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlResultSetsDefinitionObject node, TContext ctx)
            {
                owner.VisitResultSetsDefinitionObject(node, ctx);
            }
            protected override void BeforeChildren(TSqlResultSetsDefinitionObject node, TContext ctx)
            {
                owner.BeforeChildrenResultSetsDefinitionObject(node, ctx);
            }
            protected override void AfterChildren(TSqlResultSetsDefinitionObject node, TContext ctx)
            {
                owner.AfterChildrenResultSetsDefinitionObject(node, ctx);
            }
            protected override void EnterNode(TSqlResultSetsDefinitionObject node, TContext ctx)
            {
                owner.EnterNodeResultSetsDefinitionObject(node, ctx);
            }
            protected override void ExitNode(TSqlResultSetsDefinitionObject node, TContext ctx)
            {
                owner.ExitNodeResultSetsDefinitionObject(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for TSqlResultSetsDefinitionType, the last of the result-set definition
        /// delegates that pass their T-SQL node type straight through.
        /// </summary>
        private class ResultSetsDefinitionTypeDelegate : AstDelegate<TSqlResultSetsDefinitionType, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ResultSetsDefinitionTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request){
                this.owner = owner;
            }
            protected override void Visit(TSqlResultSetsDefinitionType node, TContext ctx)
            {
                owner.VisitResultSetsDefinitionType(node, ctx);
            }
            protected override void BeforeChildren(TSqlResultSetsDefinitionType node, TContext ctx)
            {
                owner.BeforeChildrenResultSetsDefinitionType(node, ctx);
            }
            protected override void AfterChildren(TSqlResultSetsDefinitionType node, TContext ctx)
            {
                owner.AfterChildrenResultSetsDefinitionType(node, ctx);
            }
            protected override void EnterNode(TSqlResultSetsDefinitionType node, TContext ctx)
            {
                owner.EnterNodeResultSetsDefinitionType(node, ctx);
            }
            protected override void ExitNode(TSqlResultSetsDefinitionType node, TContext ctx)
            {
                owner.ExitNodeResultSetsDefinitionType(node, ctx);
            }
        }
        
        private partial class ResultSetsNoneDelegate : AstDelegate<TSqlResultSetsNone, TContext>
        {
            /// <summary>
            /// The provider reference for this delegate. As a readonly field, it can be assigned
            /// only in a constructor or initializer.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
        }
    }
}
