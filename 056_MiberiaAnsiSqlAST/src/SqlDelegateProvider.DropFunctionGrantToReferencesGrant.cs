/*
 * Supplies default handlers for a run of SQL tree node types, from SqlDropFunctionGrant to
 * SqlReferencesGrant, one handler per node type and visitor phase. Each handler is a protected
 * virtual method that passes its node and the caller's context unchanged to the generic compound
 * handler for the same phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Every
 * method carries a DelegateRequestAttribute holding 0, a number shared by all handlers of one node
 * type, and its VisitorRequest phase. These methods keep no state, so ctx is the only thing
 * carried from one phase to the next. A derived provider changes one node type in one phase by
 * overriding just that method, and every other node stays on the compound path.
 */
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// BeforeChildren hook for SqlDropFunctionGrant, tagged (0, 344, BeforeChildren). Its
        /// default body hands the node and context to BeforeChildrenCompound, so this type acts
        /// like any compound node until a subclass overrides the method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 344, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropFunctionGrant(Miberia.AnsiSql.AST.SqlDropFunctionGrant node, TContext ctx)
        {
            // This call compiles only while SqlDropFunctionGrant can be passed where
            // BeforeChildrenCompound takes its node. Moving this node type out of that hierarchy
            // breaks every forwarder written for it here.
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Same node type and same 344 as the method above; only the VisitorRequest value differs.
        /// The phase in the attribute is therefore what separates the before-children and
        /// after-children hooks of one node type.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 344, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropFunctionGrant(Miberia.AnsiSql.AST.SqlDropFunctionGrant node, TContext ctx)
        {
            // The method stores nothing of its own. Data a subclass wants to carry from
            // BeforeChildren to AfterChildren for this node has to live in ctx or in the subclass.
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// An override that still wants the shared entry behaviour has to call
        /// base.EnterNodeDropFunctionGrant(node, ctx). Leaving that call out skips
        /// EnterNodeCompound for this node type alone; every other node type keeps it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 344, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropFunctionGrant(Miberia.AnsiSql.AST.SqlDropFunctionGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// If an override of the EnterNode hook above starts something that must be undone on exit,
        /// override this method too. A lone override leaves this phase on the plain
        /// ExitNodeCompound path.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 344, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropFunctionGrant(Miberia.AnsiSql.AST.SqlDropFunctionGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Handlers for SqlDropGrant carry 345, one above the 344 used for SqlDropFunctionGrant. In
        /// this file each node type has its own value, and every method for that type repeats it,
        /// whatever the phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 345, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropGrant(Miberia.AnsiSql.AST.SqlDropGrant node, TContext ctx)
        {
            // Visit is the phase routed to VisitCompound. Here the node is statically a
            // SqlDropGrant, so an override can read its members without a cast before or instead
            // of calling base.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// Example: an override that adds one to a counter kept in ctx and then calls
        /// base.BeforeChildrenDropGrant(node, ctx) raises the count by one per call for a
        /// SqlDropGrant node. BeforeChildrenCompound still runs after each increment.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 345, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropGrant(Miberia.AnsiSql.AST.SqlDropGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 345, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropGrant(Miberia.AnsiSql.AST.SqlDropGrant node, TContext ctx)
        {
            // AfterChildrenCompound receives the same node and ctx that arrived here, with nothing
            // swapped in between. When TContext is a reference type, whatever the compound handler
            // changes in ctx is visible to the caller.
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 345, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropGrant(Miberia.AnsiSql.AST.SqlDropGrant node, TContext ctx)
        {
            // Entry hook for SqlDropGrant. It returns void, so its only outputs are effects made
            // through ctx, the node or the subclass.
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 345, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropGrant(Miberia.AnsiSql.AST.SqlDropGrant node, TContext ctx)
        {
            // Exit hook for SqlDropGrant. Like the other four SqlDropGrant hooks above, it adds
            // nothing of its own to the compound step it forwards to.
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropProcedureGrant takes 346, and its handlers mirror the SqlDropGrant set one to
        /// one. A change meant for several of these node types must be made in each type's
        /// override, or in the compound handlers they all share.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 346, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropProcedureGrant(Miberia.AnsiSql.AST.SqlDropProcedureGrant node, TContext ctx)
        {
            // Changing what VisitCompound does reaches every Visit forwarder in this file.
            // Overriding this method instead confines the change to SqlDropProcedureGrant.
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 346, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropProcedureGrant(Miberia.AnsiSql.AST.SqlDropProcedureGrant node, TContext ctx)
        {
            // ctx is passed on as its declared TContext type, so this forwarder works the same for
            // any context type the provider is closed over.
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 346, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropProcedureGrant(Miberia.AnsiSql.AST.SqlDropProcedureGrant node, TContext ctx)
        {
            // AfterChildren hook for SqlDropProcedureGrant. The default puts no condition on the
            // node, so every instance reaches AfterChildrenCompound whatever its contents.
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 346, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropProcedureGrant(Miberia.AnsiSql.AST.SqlDropProcedureGrant node, TContext ctx)
        {
            // A null node reaches EnterNodeCompound as it is, because this method checks nothing
            // before forwarding.
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 346, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropProcedureGrant(Miberia.AnsiSql.AST.SqlDropProcedureGrant node, TContext ctx)
        {
            // Exit hook for SqlDropProcedureGrant. Its order relative to the other phases is set
            // by whoever calls the tagged methods, not by anything in this method.
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropProfileGrant uses 347. Each method name here joins a phase word to the node
        /// type's name without its Sql prefix, which makes a misnamed hook easy to spot.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 347, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropProfileGrant(Miberia.AnsiSql.AST.SqlDropProfileGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 347, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropProfileGrant(Miberia.AnsiSql.AST.SqlDropProfileGrant node, TContext ctx)
        {
            // The default makes no choice based on node content: every SqlDropProfileGrant,
            // whatever its children, gets the same BeforeChildrenCompound call.
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 347, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropProfileGrant(Miberia.AnsiSql.AST.SqlDropProfileGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Example: if EnterNodeDropProfileGrant is overridden without calling base, but
        /// ExitNodeDropProfileGrant keeps its default, the compound exit step runs for a node whose
        /// compound entry step never ran.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 347, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropProfileGrant(Miberia.AnsiSql.AST.SqlDropProfileGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit hook for SqlDropProfileGrant. Keep its override consistent with the EnterNode one
        /// above whenever the two must pair up.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 347, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropProfileGrant(Miberia.AnsiSql.AST.SqlDropProfileGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Visit hook for SqlDropRoleGrant, with handlers numbered 348. The node arrives typed as
        /// SqlDropRoleGrant, so overrides can reach its specific members directly.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 348, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropRoleGrant(Miberia.AnsiSql.AST.SqlDropRoleGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 348, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropRoleGrant(Miberia.AnsiSql.AST.SqlDropRoleGrant node, TContext ctx)
        {
            // A subclass that needs both its own work and the shared step decides their order by
            // where it places base.BeforeChildrenDropRoleGrant(node, ctx) in its override.
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 348, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropRoleGrant(Miberia.AnsiSql.AST.SqlDropRoleGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Any exception thrown by EnterNodeCompound passes straight out of this method, since
        /// nothing here catches it. The same holds for every forwarder in this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 348, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropRoleGrant(Miberia.AnsiSql.AST.SqlDropRoleGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 348, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropRoleGrant(Miberia.AnsiSql.AST.SqlDropRoleGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropTableGrant uses 349 for its five handlers. Overriding one phase leaves the other
        /// four on their compound defaults.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 349, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropTableGrant(Miberia.AnsiSql.AST.SqlDropTableGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 349, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTableGrant(Miberia.AnsiSql.AST.SqlDropTableGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// After-children hook for SqlDropTableGrant. Work that needs results gathered from the
        /// children belongs here rather than in the BeforeChildren hook, as long as the caller
        /// honours the phase names.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 349, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTableGrant(Miberia.AnsiSql.AST.SqlDropTableGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 349, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTableGrant(Miberia.AnsiSql.AST.SqlDropTableGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 349, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTableGrant(Miberia.AnsiSql.AST.SqlDropTableGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropTriggerGrant uses 350. Like every Visit hook here, its default is a single call
        /// to VisitCompound with the arguments unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 350, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropTriggerGrant(Miberia.AnsiSql.AST.SqlDropTriggerGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 350, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTriggerGrant(Miberia.AnsiSql.AST.SqlDropTriggerGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 350, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTriggerGrant(Miberia.AnsiSql.AST.SqlDropTriggerGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlDropTriggerGrant. Marking an override sealed would stop further
        /// subclasses from changing this node type's entry behaviour, while every other hook stays
        /// open.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 350, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTriggerGrant(Miberia.AnsiSql.AST.SqlDropTriggerGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 350, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTriggerGrant(Miberia.AnsiSql.AST.SqlDropTriggerGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropUserGrant uses 351. Its forwarders differ from their neighbours only in the node
        /// type and the number in the attribute.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 351, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropUserGrant(Miberia.AnsiSql.AST.SqlDropUserGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 351, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropUserGrant(Miberia.AnsiSql.AST.SqlDropUserGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// After-children hook for SqlDropUserGrant, which forwards to AfterChildrenCompound with
        /// no extra step in between.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 351, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropUserGrant(Miberia.AnsiSql.AST.SqlDropUserGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 351, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropUserGrant(Miberia.AnsiSql.AST.SqlDropUserGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 351, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropUserGrant(Miberia.AnsiSql.AST.SqlDropUserGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlDropViewGrant uses 352. The phase in each attribute matches the phase word that
        /// begins the method's name, and a new hook should keep the two in line.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 352, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropViewGrant(Miberia.AnsiSql.AST.SqlDropViewGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 352, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropViewGrant(Miberia.AnsiSql.AST.SqlDropViewGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 352, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropViewGrant(Miberia.AnsiSql.AST.SqlDropViewGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlDropViewGrant. Since ctx is generic, an override that needs concrete
        /// context members must either constrain TContext in a subclass or cast it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 352, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropViewGrant(Miberia.AnsiSql.AST.SqlDropViewGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 352, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropViewGrant(Miberia.AnsiSql.AST.SqlDropViewGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlExecuteFunctionGrant uses 353, continuing the count by one from the SqlDropViewGrant
        /// handlers above.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 353, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteFunctionGrant(Miberia.AnsiSql.AST.SqlExecuteFunctionGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 353, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteFunctionGrant(Miberia.AnsiSql.AST.SqlExecuteFunctionGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 353, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteFunctionGrant(Miberia.AnsiSql.AST.SqlExecuteFunctionGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlExecuteFunctionGrant. An override can inspect the node before base
        /// runs EnterNodeCompound, or replace that step outright by not calling base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 353, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteFunctionGrant(Miberia.AnsiSql.AST.SqlExecuteFunctionGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 353, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteFunctionGrant(Miberia.AnsiSql.AST.SqlExecuteFunctionGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlExecuteGrant uses 354. Its Visit default is identical in shape to the other node
        /// types' Visit defaults, so only an override distinguishes it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 354, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteGrant(Miberia.AnsiSql.AST.SqlExecuteGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 354, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteGrant(Miberia.AnsiSql.AST.SqlExecuteGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 354, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteGrant(Miberia.AnsiSql.AST.SqlExecuteGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 354, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteGrant(Miberia.AnsiSql.AST.SqlExecuteGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit hook for SqlExecuteGrant, ending this node type's handlers with ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 354, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteGrant(Miberia.AnsiSql.AST.SqlExecuteGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlExecuteProcedureGrant uses 355. A subclass that treats the function, plain and
        /// procedure execute grants alike must override the matching hook for each of the three
        /// node types.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 355, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecuteProcedureGrant(Miberia.AnsiSql.AST.SqlExecuteProcedureGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 355, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteProcedureGrant(Miberia.AnsiSql.AST.SqlExecuteProcedureGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 355, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteProcedureGrant(Miberia.AnsiSql.AST.SqlExecuteProcedureGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlExecuteProcedureGrant. Any value it returned would be discarded, so it
        /// is void like the rest, and effects must go through ctx.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 355, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteProcedureGrant(Miberia.AnsiSql.AST.SqlExecuteProcedureGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 355, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteProcedureGrant(Miberia.AnsiSql.AST.SqlExecuteProcedureGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlGrantedNames uses 356. It is one of the node types here whose name lacks the Grant
        /// suffix, yet it is handled exactly like the others.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 356, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGrantedNames(Miberia.AnsiSql.AST.SqlGrantedNames node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 356, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedNames(Miberia.AnsiSql.AST.SqlGrantedNames node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// After-children hook for SqlGrantedNames. It lets a subclass act once this node's
        /// children have been processed, if the caller keeps to the phase names.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 356, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedNames(Miberia.AnsiSql.AST.SqlGrantedNames node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 356, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedNames(Miberia.AnsiSql.AST.SqlGrantedNames node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 356, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedNames(Miberia.AnsiSql.AST.SqlGrantedNames node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlGrantedPrivilege uses 357. By default it goes through VisitCompound unchanged, like
        /// its neighbours.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 357, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGrantedPrivilege(Miberia.AnsiSql.AST.SqlGrantedPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 357, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedPrivilege(Miberia.AnsiSql.AST.SqlGrantedPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 357, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedPrivilege(Miberia.AnsiSql.AST.SqlGrantedPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlGrantedPrivilege. The shared EnterNodeCompound step runs here unless
        /// an override leaves out the call to base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 357, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedPrivilege(Miberia.AnsiSql.AST.SqlGrantedPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 357, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedPrivilege(Miberia.AnsiSql.AST.SqlGrantedPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlGrantGrant uses 358. The repeated word is simply the type name SqlGrantGrant with its
        /// Sql prefix dropped, following the same naming pattern.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 358, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGrantGrant(Miberia.AnsiSql.AST.SqlGrantGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 358, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantGrant(Miberia.AnsiSql.AST.SqlGrantGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 358, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantGrant(Miberia.AnsiSql.AST.SqlGrantGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 358, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantGrant(Miberia.AnsiSql.AST.SqlGrantGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit hook for SqlGrantGrant, which forwards straight to ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 358, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantGrant(Miberia.AnsiSql.AST.SqlGrantGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlIndexGrant uses 359. Its five hooks follow the fixed order Visit, BeforeChildren,
        /// AfterChildren, EnterNode, ExitNode used in each complete group here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 359, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIndexGrant(Miberia.AnsiSql.AST.SqlIndexGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 359, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexGrant(Miberia.AnsiSql.AST.SqlIndexGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 359, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexGrant(Miberia.AnsiSql.AST.SqlIndexGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 359, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexGrant(Miberia.AnsiSql.AST.SqlIndexGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 359, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexGrant(Miberia.AnsiSql.AST.SqlIndexGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlInsertGrant uses 360. Example: an override of EnterNodeInsertGrant that appends the
        /// node to a list in ctx and then calls base leaves the list with one entry per
        /// SqlInsertGrant entered, with compound entry still done.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 360, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInsertGrant(Miberia.AnsiSql.AST.SqlInsertGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 360, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertGrant(Miberia.AnsiSql.AST.SqlInsertGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 360, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertGrant(Miberia.AnsiSql.AST.SqlInsertGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 360, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertGrant(Miberia.AnsiSql.AST.SqlInsertGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit hook for SqlInsertGrant. It is the natural place to undo anything the EnterNode
        /// override from the example above pushed onto ctx.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 360, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertGrant(Miberia.AnsiSql.AST.SqlInsertGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlTruncateGrant uses 361. Its Visit default forwards to VisitCompound with node and ctx
        /// unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 361, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTruncateGrant(Miberia.AnsiSql.AST.SqlTruncateGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 361, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncateGrant(Miberia.AnsiSql.AST.SqlTruncateGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 361, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncateGrant(Miberia.AnsiSql.AST.SqlTruncateGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Entry hook for SqlTruncateGrant. Overriding it does not change the BeforeChildren or
        /// AfterChildren hooks of the same node type.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 361, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncateGrant(Miberia.AnsiSql.AST.SqlTruncateGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 361, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncateGrant(Miberia.AnsiSql.AST.SqlTruncateGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlProcedureGrant uses 362. It is a separate node type from SqlDropProcedureGrant and
        /// SqlExecuteProcedureGrant, so each needs its own override.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 362, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitProcedureGrant(Miberia.AnsiSql.AST.SqlProcedureGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 362, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureGrant(Miberia.AnsiSql.AST.SqlProcedureGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 362, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureGrant(Miberia.AnsiSql.AST.SqlProcedureGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 362, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureGrant(Miberia.AnsiSql.AST.SqlProcedureGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit hook for SqlProcedureGrant, ending its group with ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 362, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureGrant(Miberia.AnsiSql.AST.SqlProcedureGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// SqlReferencesGrant uses 363, the highest value in this file. Its Visit hook forwards to
        /// VisitCompound like every other Visit default here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 363, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitReferencesGrant(Miberia.AnsiSql.AST.SqlReferencesGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
    }
}
