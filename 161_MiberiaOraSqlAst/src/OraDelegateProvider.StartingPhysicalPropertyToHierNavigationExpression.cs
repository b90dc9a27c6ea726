/*
 * Routes visitor requests for a set of Oracle SQL AST node types to shared category handlers. Each
 * handler carries a DelegateRequest attribute that pairs a per-type number with one visitor phase:
 * Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each handler's body passes the node
 * and context unchanged to the Clause or Compound handler for the same phase. Those category
 * handlers, declared near the end for OraClause and OraCompound, hand the node on to the
 * SqlDelegateProvider implementation through base. Nothing here keeps state, so anything collected
 * during a walk lives in ctx or in subclass overrides, which can hook one phase of one node type
 * or a whole category.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Sql.Ast
{
    // Clase base para abstraer la implementación    
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// ExitNode handler for OraPhysicalPropertyOrganizationBody, sent to the Compound category.
        /// An override of ExitNodeCompound in a subclass therefore also changes what happens when
        /// this node is left, unless this handler is overridden as well.
        /// </summary>
        [DelegateRequest(1, 1364, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalPropertyOrganizationBody(OraPhysicalPropertyOrganizationBody node, TContext ctx)
        {
            // The call goes through this, so overload resolution picks an ExitNodeCompound
            // overload declared in this class when the argument converts to its parameter type.
            // The virtual call then reaches the most-derived override before anything reaches the
            // base class.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1365 serve OraStartingPhysicalProperty. This is one of only two node
        /// types in this file sent to the Clause handlers instead of the Compound ones, so Compound
        /// overrides never see it.
        /// </summary>
        [DelegateRequest(1, 1365, VisitorRequest.Visit)]
        protected virtual void VisitStartingPhysicalProperty(OraStartingPhysicalProperty node, TContext ctx)
        {
            // Visit is forwarded with the same node and ctx, and nothing is checked first. A null
            // node reaches VisitClause as is, and whatever that chain does with it applies here
            // too.
            this.VisitClause(node, ctx);
        }
         
        [DelegateRequest(1, 1365, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartingPhysicalProperty(OraStartingPhysicalProperty node, TContext ctx)
        {
            // BeforeChildren maps one to one onto the Clause phase of the same name. Keeping the
            // phases aligned means a subclass reasoning about Clause phases gets the same timing
            // for this node.
            this.BeforeChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1365, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartingPhysicalProperty(OraStartingPhysicalProperty node, TContext ctx)
        {
            // AfterChildren for this node runs exactly the Clause AfterChildren logic, including
            // any subclass override of AfterChildrenClause.
            this.AfterChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1365, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartingPhysicalProperty(OraStartingPhysicalProperty node, TContext ctx)
        {
            // EnterNode pairs with the ExitNode handler below. Both go to the Clause category, so
            // enter and leave logic for this node stays in the same category.
            this.EnterNodeClause(node, ctx);
        }
         
        [DelegateRequest(1, 1365, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartingPhysicalProperty(OraStartingPhysicalProperty node, TContext ctx)
        {
            this.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1366 serve OraPrefixCompression, and all five phases go to the
        /// Compound handlers. Overriding just one of them, for example EnterNodePrefixCompression,
        /// changes that phase for this node type and leaves the rest on the shared path.
        /// </summary>
        [DelegateRequest(1, 1366, VisitorRequest.Visit)]
        protected virtual void VisitPrefixCompression(OraPrefixCompression node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1366, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrefixCompression(OraPrefixCompression node, TContext ctx)
        {
            // Same pattern as the Visit handler above: the node is passed through untouched to the
            // Compound BeforeChildren handler.
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1366, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrefixCompression(OraPrefixCompression node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1366, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrefixCompression(OraPrefixCompression node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1366, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrefixCompression(OraPrefixCompression node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1367 serve OraTablePartitionDescriptionItem and route every phase to
        /// the Compound category.
        /// </summary>
        [DelegateRequest(1, 1367, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescriptionItem(OraTablePartitionDescriptionItem node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1367, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescriptionItem(OraTablePartitionDescriptionItem node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1367, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescriptionItem(OraTablePartitionDescriptionItem node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1367, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescriptionItem(OraTablePartitionDescriptionItem node, TContext ctx)
        {
            // EnterNode goes to EnterNodeCompound; the matching ExitNode handler below goes to
            // ExitNodeCompound. Enter and exit therefore reach the same category.
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1367, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescriptionItem(OraTablePartitionDescriptionItem node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1368 serve OraTablePartitioningClause. Like
        /// OraStartingPhysicalProperty, it is sent to the Clause handlers, so overrides of
        /// VisitClause and its sibling phases apply to both of these types.
        /// </summary>
        [DelegateRequest(1, 1368, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitioningClause(OraTablePartitioningClause node, TContext ctx)
        {
            // Because this binds to the Clause overload, Compound-level overrides in a subclass
            // are skipped for this node. Moving it to the Compound category would change which
            // subclass code runs during a walk.
            this.VisitClause(node, ctx);
        }
         
        [DelegateRequest(1, 1368, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitioningClause(OraTablePartitioningClause node, TContext ctx)
        {
            this.BeforeChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1368, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitioningClause(OraTablePartitioningClause node, TContext ctx)
        {
            this.AfterChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1368, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitioningClause(OraTablePartitioningClause node, TContext ctx)
        {
            this.EnterNodeClause(node, ctx);
        }
         
        [DelegateRequest(1, 1368, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitioningClause(OraTablePartitioningClause node, TContext ctx)
        {
            this.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1369 serve OraTablePartitionDescriptionOption, with every phase
        /// forwarded to the Compound handlers.
        /// </summary>
        [DelegateRequest(1, 1369, VisitorRequest.Visit)]
        protected virtual void VisitTablePartitionDescriptionOption(OraTablePartitionDescriptionOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1369, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablePartitionDescriptionOption(OraTablePartitionDescriptionOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1369, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablePartitionDescriptionOption(OraTablePartitionDescriptionOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1369, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablePartitionDescriptionOption(OraTablePartitionDescriptionOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1369, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablePartitionDescriptionOption(OraTablePartitionDescriptionOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1370 serve OraHashSubpartsByQuantity. No node data is read here; the
        /// node only selects which category handler gets the call.
        /// </summary>
        [DelegateRequest(1, 1370, VisitorRequest.Visit)]
        protected virtual void VisitHashSubpartsByQuantity(OraHashSubpartsByQuantity node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1370, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHashSubpartsByQuantity(OraHashSubpartsByQuantity node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1370, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHashSubpartsByQuantity(OraHashSubpartsByQuantity node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1370, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHashSubpartsByQuantity(OraHashSubpartsByQuantity node, TContext ctx)
        {
            // EnterNode for this node type runs the shared Compound enter logic, including any
            // subclass override of EnterNodeCompound.
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1370, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHashSubpartsByQuantity(OraHashSubpartsByQuantity node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1371 serve OraSubpartsSequence and send all five phases to the
        /// Compound category.
        /// </summary>
        [DelegateRequest(1, 1371, VisitorRequest.Visit)]
        protected virtual void VisitSubpartsSequence(OraSubpartsSequence node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1371, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubpartsSequence(OraSubpartsSequence node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1371, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubpartsSequence(OraSubpartsSequence node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1371, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubpartsSequence(OraSubpartsSequence node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1371, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubpartsSequence(OraSubpartsSequence node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1372 serve OraCreateTypeElementSpecItem. They follow the same Compound
        /// routing as their neighbours; the notes inside explain why the calls go through this.
        /// </summary>
        [DelegateRequest(1, 1372, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeElementSpecItem(OraCreateTypeElementSpecItem node, TContext ctx)
        {
            // Uses this rather than base, like the other fragments, so a subclass override of
            // VisitCompound(SqlCompound) also applies to this node.
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1372, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeElementSpecItem(OraCreateTypeElementSpecItem node, TContext ctx)
        {
            // Uses this, so overrides of BeforeChildrenCompound in this class or derived classes
            // are reached for this node.
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1372, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeElementSpecItem(OraCreateTypeElementSpecItem node, TContext ctx)
        {
            // Uses this, so overrides of AfterChildrenCompound are reached for this node.
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1372, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeElementSpecItem(OraCreateTypeElementSpecItem node, TContext ctx)
        {
            // Uses this, so overrides of EnterNodeCompound are reached for this node.
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1372, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeElementSpecItem(OraCreateTypeElementSpecItem node, TContext ctx)
        {
            // Uses this, so overrides of ExitNodeCompound are reached for this node.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1373 serve OraOnMismatchValue. Every phase is forwarded to the
        /// Compound handlers with the same node and ctx.
        /// </summary>
        [DelegateRequest(1, 1373, VisitorRequest.Visit)]
        protected virtual void VisitOnMismatchValue(OraOnMismatchValue node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1373, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnMismatchValue(OraOnMismatchValue node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1373, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnMismatchValue(OraOnMismatchValue node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1373, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnMismatchValue(OraOnMismatchValue node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1373, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnMismatchValue(OraOnMismatchValue node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1374 serve OraPartitionedTable and route to the Compound category for
        /// all five phases.
        /// </summary>
        [DelegateRequest(1, 1374, VisitorRequest.Visit)]
        protected virtual void VisitPartitionedTable(OraPartitionedTable node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1374, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionedTable(OraPartitionedTable node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1374, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionedTable(OraPartitionedTable node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1374, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionedTable(OraPartitionedTable node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1374, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionedTable(OraPartitionedTable node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1375 serve OraXMLIndexParameterClause. Despite the word Clause in its
        /// name, every phase is sent to the Compound handlers, not the Clause ones, so Clause-level
        /// overrides never fire for it.
        /// </summary>
        [DelegateRequest(1, 1375, VisitorRequest.Visit)]
        protected virtual void VisitXMLIndexParameterClause(OraXMLIndexParameterClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1375, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLIndexParameterClause(OraXMLIndexParameterClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1375, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLIndexParameterClause(OraXMLIndexParameterClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1375, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLIndexParameterClause(OraXMLIndexParameterClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1375, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLIndexParameterClause(OraXMLIndexParameterClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Category handler for OraClause nodes. It is the target of the type-specific Clause
        /// forwards in this file, and it carries its own DelegateRequest numbered 1376 for each
        /// phase, like the type-specific handlers.
        /// </summary>
        [DelegateRequest(1, 1376, VisitorRequest.Visit)]
        protected virtual void VisitClause(OraClause node, TContext ctx)
        {
            // The base call is required here. Writing this.VisitClause(node, ctx) would again pick
            // the OraClause overload declared in this class, because C# prefers applicable methods
            // from the more derived type. The method would then call itself until the stack
            // overflowed.
            base.VisitClause(node, ctx);
        }
         
        [DelegateRequest(1, 1376, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClause(OraClause node, TContext ctx)
        {
            // Same reasoning as VisitClause: base skips this class's OraClause overload and
            // reaches the SqlDelegateProvider handling of the phase.
            base.BeforeChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1376, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClause(OraClause node, TContext ctx)
        {
            // The base call ends the Ora-specific chain for AfterChildren on clauses; any further
            // handling is the base class's.
            base.AfterChildrenClause(node, ctx);
        }
         
        [DelegateRequest(1, 1376, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClause(OraClause node, TContext ctx)
        {
            // Overriding EnterNodeClause in a subclass affects every Clause-routed node, including
            // OraStartingPhysicalProperty and OraTablePartitioningClause from this file.
            base.EnterNodeClause(node, ctx);
        }
         
        [DelegateRequest(1, 1376, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClause(OraClause node, TContext ctx)
        {
            // base is again needed to avoid rebinding to this ExitNodeClause(OraClause) and
            // recursing.
            base.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// Category handler for OraCompound nodes, numbered 1377 for each phase. Most type-specific
        /// handlers in this file forward here, so an override of this method or one of its phase
        /// siblings changes the behaviour of many node types at once.
        /// </summary>
        [DelegateRequest(1, 1377, VisitorRequest.Visit)]
        protected virtual void VisitCompound(OraCompound node, TContext ctx)
        {
            // base is needed for the same reason as in VisitClause: a this call would pick this
            // VisitCompound(OraCompound) overload again and recurse without end.
            base.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1377, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(OraCompound node, TContext ctx)
        {
            // Passes BeforeChildren for any Compound-routed node to the SqlDelegateProvider
            // version, with node and ctx unchanged.
            base.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1377, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(OraCompound node, TContext ctx)
        {
            // Final Ora-side step for AfterChildren on compounds before control moves to the base
            // class.
            base.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1377, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(OraCompound node, TContext ctx)
        {
            // Reached through EnterNodeCompound by all Compound-routed nodes' EnterNode handlers
            // in this file.
            base.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1377, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(OraCompound node, TContext ctx)
        {
            // Shared exit point for Compound-routed nodes, including
            // OraPhysicalPropertyOrganizationBody at the top of this file.
            base.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1378 serve OraPrecedingBoundaryEnd and forward each phase to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(1, 1378, VisitorRequest.Visit)]
        protected virtual void VisitPrecedingBoundaryEnd(OraPrecedingBoundaryEnd node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1378, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrecedingBoundaryEnd(OraPrecedingBoundaryEnd node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1378, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrecedingBoundaryEnd(OraPrecedingBoundaryEnd node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1378, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrecedingBoundaryEnd(OraPrecedingBoundaryEnd node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1378, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrecedingBoundaryEnd(OraPrecedingBoundaryEnd node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1379 serve OraLeadLagClauseWithinAcross. Although the name contains
        /// Clause, it goes to the Compound category, like OraXMLIndexParameterClause.
        /// </summary>
        [DelegateRequest(1, 1379, VisitorRequest.Visit)]
        protected virtual void VisitLeadLagClauseWithinAcross(OraLeadLagClauseWithinAcross node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1379, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadLagClauseWithinAcross(OraLeadLagClauseWithinAcross node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1379, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadLagClauseWithinAcross(OraLeadLagClauseWithinAcross node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1379, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadLagClauseWithinAcross(OraLeadLagClauseWithinAcross node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1379, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadLagClauseWithinAcross(OraLeadLagClauseWithinAcross node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1380 serve OraPlSqlBulkExceptionsFinal, with all phases passed
        /// unchanged to the Compound handlers.
        /// </summary>
        [DelegateRequest(1, 1380, VisitorRequest.Visit)]
        protected virtual void VisitPlSqlBulkExceptionsFinal(OraPlSqlBulkExceptionsFinal node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1380, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlBulkExceptionsFinal(OraPlSqlBulkExceptionsFinal node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1380, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlBulkExceptionsFinal(OraPlSqlBulkExceptionsFinal node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1380, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlBulkExceptionsFinal(OraPlSqlBulkExceptionsFinal node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1380, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlBulkExceptionsFinal(OraPlSqlBulkExceptionsFinal node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Handlers numbered 1381 serve OraHierNavigationExpression and route the phases shown here
        /// to the Compound category.
        /// </summary>
        [DelegateRequest(1, 1381, VisitorRequest.Visit)]
        protected virtual void VisitHierNavigationExpression(OraHierNavigationExpression node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1381, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHierNavigationExpression(OraHierNavigationExpression node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1381, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHierNavigationExpression(OraHierNavigationExpression node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
         
        [DelegateRequest(1, 1381, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHierNavigationExpression(OraHierNavigationExpression node, TContext ctx)
        {
            // EnterNode for this node runs EnterNodeCompound, so any subclass override of that
            // method applies here too.
            this.EnterNodeCompound(node, ctx);
        }
         
    }
}
