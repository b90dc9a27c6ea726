/*
 * Supplies default handlers for a batch of SQL syntax-tree node types, each tagged with a
 * DelegateRequest attribute that names one visitor request: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. None of the handlers does work of its own. Each passes the same node and
 * context to the handler for the same request on a broader node category. Most go to the Compound
 * handlers; column definition options go to the Clause handlers, cursor holdability and
 * returnability go to the CursorOption handlers, and data control privileges go to the
 * DataControlLanguage handler. All the handlers are protected virtual, so a subclass can override
 * one node's handler to act on that type alone. It can also override a broader handler to change
 * every type that forwards into it and is not overridden itself. The context is passed through
 * untouched, so any state a traversal gathers lives in TContext and is shared by whichever
 * handlers run.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
        : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// A generated clause value forwards both its enter and exit hooks to the compound pair; if
        /// a subclass overrides only one of the two, the other still reaches the compound hook,
        /// which can unbalance any per-node bookkeeping kept in the context.
        /// </summary>
        [DelegateRequest(0, 1011, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedClauseValue(SqlGeneratedClauseValue node, TContext ctx)
        {
            // The node is handed on as is, which compiles only because SqlGeneratedClauseValue
            // converts implicitly to the parameter type of the compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1011, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedClauseValue(SqlGeneratedClauseValue node, TContext ctx)
        {
            // Exit mirrors enter, so anything pushed for this node on entry has a matching exit
            // call at the compound level.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// All five handlers for a cluster start carry the same second attribute argument, and the
        /// next node type below uses the next value; each handler keeps the request kind unchanged
        /// when forwarding, so Visit goes to VisitCompound, BeforeChildren goes to
        /// BeforeChildrenCompound and so on.
        /// </summary>
        [DelegateRequest(0, 1012, VisitorRequest.Visit)]
        protected virtual void VisitClusterStart(SqlClusterStart node, TContext ctx)
        {
            // Forwarding rather than duplicating logic means a change to VisitCompound reaches
            // cluster starts, unless a subclass overrides this method.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1012, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClusterStart(SqlClusterStart node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1012, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClusterStart(SqlClusterStart node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The enter and exit hooks for a cluster start stay paired through the compound level,
        /// like the BeforeChildren and AfterChildren hooks above.
        /// </summary>
        [DelegateRequest(0, 1012, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClusterStart(SqlClusterStart node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1012, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClusterStart(SqlClusterStart node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Unlike its neighbours, a column definition option falls back to the Clause handlers
        /// rather than the Compound ones, so an override of a Clause hook applies here, while an
        /// override of a Compound hook reaches these nodes only if the Clause handlers lead there.
        /// </summary>
        [DelegateRequest(0, 1013, VisitorRequest.Visit)]
        protected virtual void VisitColumnDefinitionOption(SqlColumnDefinitionOption node, TContext ctx)
        {
            // SqlColumnDefinitionOption must convert implicitly to the parameter type of
            // VisitClause for this call to compile; retargeting it to VisitCompound would move
            // these nodes into the other category.
            this.VisitClause(node, ctx);
        }

        [DelegateRequest(0, 1013, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnDefinitionOption(SqlColumnDefinitionOption node, TContext ctx)
        {
            this.BeforeChildrenClause(node, ctx);
        }

        [DelegateRequest(0, 1013, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnDefinitionOption(SqlColumnDefinitionOption node, TContext ctx)
        {
            this.AfterChildrenClause(node, ctx);
        }

        /// <summary>
        /// Enter and exit stay on the Clause pair as well, so all five requests for this node type
        /// resolve within one category.
        /// </summary>
        [DelegateRequest(0, 1013, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnDefinitionOption(SqlColumnDefinitionOption node, TContext ctx)
        {
            this.EnterNodeClause(node, ctx);
        }

        [DelegateRequest(0, 1013, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnDefinitionOption(SqlColumnDefinitionOption node, TContext ctx)
        {
            this.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// The create table start base handlers form the first of several table-related groups;
        /// each of them forwards all five requests straight to the compound handlers with no
        /// type-specific step.
        /// </summary>
        [DelegateRequest(0, 1014, VisitorRequest.Visit)]
        protected virtual void VisitCreateTableStartBase(SqlCreateTableStartBase node, TContext ctx)
        {
            // For example, when VisitCreateTableStartBase runs on a subclass that overrides only
            // VisitCompound, the call lands in that override, because VisitCompound is virtual.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1014, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTableStartBase(SqlCreateTableStartBase node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1014, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTableStartBase(SqlCreateTableStartBase node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1014, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTableStartBase(SqlCreateTableStartBase node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1014, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTableStartBase(SqlCreateTableStartBase node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Table contents source nodes get no handling of their own, so to treat them differently
        /// from other compounds a subclass overrides these methods rather than the compound ones.
        /// </summary>
        [DelegateRequest(0, 1015, VisitorRequest.Visit)]
        protected virtual void VisitTableContentsSource(SqlTableContentsSource node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1015, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableContentsSource(SqlTableContentsSource node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1015, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableContentsSource(SqlTableContentsSource node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1015, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableContentsSource(SqlTableContentsSource node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1015, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableContentsSource(SqlTableContentsSource node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Table element handlers follow the same one-to-one forwarding; the node type in each
        /// signature selects which of the like-named overloads receives the node.
        /// </summary>
        [DelegateRequest(0, 1016, VisitorRequest.Visit)]
        protected virtual void VisitTableElement(SqlTableElement node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1016, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableElement(SqlTableElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1016, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableElement(SqlTableElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1016, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableElement(SqlTableElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1016, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableElement(SqlTableElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Table like clause option nodes forward to the Compound handlers, not to the Clause
        /// handlers that column definition options use, so the two option kinds can diverge when a
        /// subclass overrides either category.
        /// </summary>
        [DelegateRequest(0, 1017, VisitorRequest.Visit)]
        protected virtual void VisitTableLikeClauseOption(SqlTableLikeClauseOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1017, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableLikeClauseOption(SqlTableLikeClauseOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1017, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableLikeClauseOption(SqlTableLikeClauseOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1017, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableLikeClauseOption(SqlTableLikeClauseOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1017, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableLikeClauseOption(SqlTableLikeClauseOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Table scope handlers forward unchanged; their second attribute argument is one above the
        /// value for table like clause options, consistent with the sequence through this file.
        /// </summary>
        [DelegateRequest(0, 1018, VisitorRequest.Visit)]
        protected virtual void VisitTableScope(SqlTableScope node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1018, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableScope(SqlTableScope node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1018, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableScope(SqlTableScope node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1018, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableScope(SqlTableScope node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1018, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableScope(SqlTableScope node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The four create-type groups, base body, base option, custom element and definition body,
        /// each forward every request to the Compound handlers, so one Compound override changes
        /// all of them together.
        /// </summary>
        [DelegateRequest(0, 1019, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeBaseBody(SqlCreateTypeBaseBody node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1019, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeBaseBody(SqlCreateTypeBaseBody node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1019, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeBaseBody(SqlCreateTypeBaseBody node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1019, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeBaseBody(SqlCreateTypeBaseBody node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1019, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeBaseBody(SqlCreateTypeBaseBody node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Overriding a create type base option handler intercepts only that node type; the base
        /// body and the other create-type nodes keep reaching the compound handlers.
        /// </summary>
        [DelegateRequest(0, 1020, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeBaseOption(SqlCreateTypeBaseOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1020, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeBaseOption(SqlCreateTypeBaseOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1020, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeBaseOption(SqlCreateTypeBaseOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1020, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeBaseOption(SqlCreateTypeBaseOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1020, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeBaseOption(SqlCreateTypeBaseOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Custom element nodes go through the same compound forwarding with no handling specific
        /// to the type.
        /// </summary>
        [DelegateRequest(0, 1021, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeCustomElement(SqlCreateTypeCustomElement node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1021, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeCustomElement(SqlCreateTypeCustomElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1021, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeCustomElement(SqlCreateTypeCustomElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1021, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeCustomElement(SqlCreateTypeCustomElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1021, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeCustomElement(SqlCreateTypeCustomElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The definition body handlers complete the create-type set; the ExitNode handler forwards
        /// to ExitNodeCompound just as its EnterNode partner forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(0, 1022, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeDefinitionBody(SqlCreateTypeDefinitionBody node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1022, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeDefinitionBody(SqlCreateTypeDefinitionBody node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1022, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeDefinitionBody(SqlCreateTypeDefinitionBody node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1022, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeDefinitionBody(SqlCreateTypeDefinitionBody node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1022, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeDefinitionBody(SqlCreateTypeDefinitionBody node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// View option and view query nodes are handled alike; both forward all five requests
        /// directly to the compound handlers.
        /// </summary>
        [DelegateRequest(0, 1023, VisitorRequest.Visit)]
        protected virtual void VisitViewOption(SqlViewOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1023, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewOption(SqlViewOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1023, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewOption(SqlViewOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1023, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewOption(SqlViewOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1023, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewOption(SqlViewOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A subclass that needs to tell a view's query apart from its options overrides these
        /// handlers, since the compound level receives both types through the same methods.
        /// </summary>
        [DelegateRequest(0, 1024, VisitorRequest.Visit)]
        protected virtual void VisitViewQuery(SqlViewQuery node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1024, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewQuery(SqlViewQuery node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1024, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewQuery(SqlViewQuery node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1024, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewQuery(SqlViewQuery node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1024, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewQuery(SqlViewQuery node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Cursor holdability forwards through two levels: for example, Visit on a holdability node
        /// calls VisitCursorHoldability, which calls VisitCursorOption, which calls VisitCompound,
        /// and an override at any of the three levels takes over from that point.
        /// </summary>
        [DelegateRequest(0, 1025, VisitorRequest.Visit)]
        protected virtual void VisitCursorHoldability(SqlCursorHoldability node, TContext ctx)
        {
            // SqlCursorHoldability must convert implicitly to SqlCursorOption for this call to
            // compile.
            this.VisitCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1025, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorHoldability(SqlCursorHoldability node, TContext ctx)
        {
            this.BeforeChildrenCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1025, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorHoldability(SqlCursorHoldability node, TContext ctx)
        {
            this.AfterChildrenCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1025, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorHoldability(SqlCursorHoldability node, TContext ctx)
        {
            this.EnterNodeCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1025, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorHoldability(SqlCursorHoldability node, TContext ctx)
        {
            this.ExitNodeCursorOption(node, ctx);
        }

        /// <summary>
        /// The cursor option handlers are the shared middle step for holdability and returnability
        /// nodes, so a change here affects those types as well as plain cursor option nodes, unless
        /// a subclass overrides their own handlers.
        /// </summary>
        [DelegateRequest(0, 1026, VisitorRequest.Visit)]
        protected virtual void VisitCursorOption(SqlCursorOption node, TContext ctx)
        {
            // Only after this step does a cursor option reach the generic compound handler.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1026, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorOption(SqlCursorOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1026, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorOption(SqlCursorOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1026, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorOption(SqlCursorOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1026, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorOption(SqlCursorOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Cursor returnability takes the same two-level path as holdability, through the
        /// CursorOption handlers and then the Compound handlers.
        /// </summary>
        [DelegateRequest(0, 1027, VisitorRequest.Visit)]
        protected virtual void VisitCursorReturnability(SqlCursorReturnability node, TContext ctx)
        {
            // SqlCursorReturnability must convert implicitly to SqlCursorOption for this call to
            // compile.
            this.VisitCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1027, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorReturnability(SqlCursorReturnability node, TContext ctx)
        {
            this.BeforeChildrenCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1027, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorReturnability(SqlCursorReturnability node, TContext ctx)
        {
            this.AfterChildrenCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1027, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorReturnability(SqlCursorReturnability node, TContext ctx)
        {
            this.EnterNodeCursorOption(node, ctx);
        }

        [DelegateRequest(0, 1027, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorReturnability(SqlCursorReturnability node, TContext ctx)
        {
            this.ExitNodeCursorOption(node, ctx);
        }

        /// <summary>
        /// Cursor sensitivity skips the CursorOption level and goes straight to the Compound
        /// handlers, so overrides of the cursor option hooks never run for sensitivity nodes.
        /// </summary>
        [DelegateRequest(0, 1028, VisitorRequest.Visit)]
        protected virtual void VisitCursorSensitivity(SqlCursorSensitivity node, TContext ctx)
        {
            // Routing this call through VisitCursorOption instead would put sensitivity nodes
            // under the cursor option overrides too.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1028, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorSensitivity(SqlCursorSensitivity node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1028, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorSensitivity(SqlCursorSensitivity node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1028, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorSensitivity(SqlCursorSensitivity node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1028, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorSensitivity(SqlCursorSensitivity node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The all schema privileges object handlers forward all five requests to the compound
        /// handlers, with no privilege-specific step at this level.
        /// </summary>
        [DelegateRequest(0, 1029, VisitorRequest.Visit)]
        protected virtual void VisitAllSchemaPrivilegesObject(SqlAllSchemaPrivilegesObject node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1029, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllSchemaPrivilegesObject(SqlAllSchemaPrivilegesObject node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1029, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllSchemaPrivilegesObject(SqlAllSchemaPrivilegesObject node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1029, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllSchemaPrivilegesObject(SqlAllSchemaPrivilegesObject node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1029, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllSchemaPrivilegesObject(SqlAllSchemaPrivilegesObject node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Data control privileges forward to the DataControlLanguage handler instead of to the
        /// compound handlers, so for Visit requests on this type, overrides of
        /// VisitDataControlLanguage apply and an override of VisitCompound is reached only if that
        /// handler leads there.
        /// </summary>
        [DelegateRequest(0, 1030, VisitorRequest.Visit)]
        protected virtual void VisitDataControlPrivileges(SqlDataControlPrivileges node, TContext ctx)
        {
            // SqlDataControlPrivileges must convert implicitly to the parameter type of
            // VisitDataControlLanguage for this call to compile.
            this.VisitDataControlLanguage(node, ctx);
        }
    }
}
