/*
 * Routes the visitor callbacks for a run of OraSql node types to the handlers of the broader node
 * categories those types are treated as, so each node behaves like its category unless a subclass
 * overrides that node's own method. Every method carries a DelegateRequest attribute holding a
 * per-node-type number and a VisitorRequest phase. Its body makes a single call that passes the
 * same node and context on unchanged. Most nodes go to the Compound handlers. The table-reference
 * and shards nodes go to TableFactor, the three optional clauses to NameObjectOptionalField, the
 * set-transaction statement to TransactionControlLanguage, and the pivot operation to inherited
 * methods of the same name. The methods keep no state of their own; anything that must carry
 * between phases travels in the TContext object.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// An abstract base providing delegate request scaffolding for OraSql nodes.
    /// </summary>
    /// <typeparam name="TContext">The type of visitor context</typeparam>
#pragma warning disable CA1506, CA1052, DeliverablesPharaon0036
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext> 
#pragma warning restore CA1506, CA1052, DeliverablesPharaon0036
        where TContext : class
    {
        #region Methods
        /// <summary>
        /// All OraOnlyTableReference handlers share node number 1107 and differ only in their
        /// VisitorRequest phase, so keep the number the same when editing any of them.
        /// </summary>
        [DelegateRequest(1, 1107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnlyTableReference(OraOnlyTableReference node, TContext ctx)
        {
            // Reuses the table-factor before-children step, so a table reference is prepared
            // exactly like any other table factor. Overriding this method changes only
            // OraOnlyTableReference, while changing the table-factor handler itself affects every
            // node that forwards to it, including OraShardsClause below.
            BeforeChildrenTableFactor(node, ctx);
        }

        /// <summary>
        /// Mirrors the before-children handler above; override both together if a subclass needs
        /// the table-factor before and after steps to stay paired for this node.
        /// </summary>
        [DelegateRequest(1, 1107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnlyTableReference(OraOnlyTableReference node, TContext ctx)
        {
            AfterChildrenTableFactor(node, ctx);
        }

        /// <summary>
        /// Enter and exit for this node also go to the table-factor handlers, so every phase
        /// declared for 1107 shares one category.
        /// </summary>
        [DelegateRequest(1, 1107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnlyTableReference(OraOnlyTableReference node, TContext ctx)
        {
            // Passes the node through unchanged; the call compiles only because
            // OraOnlyTableReference is accepted wherever the table-factor handlers take their
            // node.
            EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(1, 1107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnlyTableReference(OraOnlyTableReference node, TContext ctx)
        {
            // Exit forwarding keeps the enter/exit pair symmetrical with the table-factor
            // category. Replacing only one side would give this node different behavior on entry
            // than on exit.
            ExitNodeTableFactor(node, ctx);
        }
        /// <summary>
        /// OraPartitionExtensionClause, number 1108, adds no logic of its own: its Visit, enter,
        /// exit and both children phases each call the matching Compound handler with the same node
        /// and context.
        /// </summary>
        [DelegateRequest(1, 1108, VisitorRequest.Visit)]
        protected virtual void VisitPartitionExtensionClause(OraPartitionExtensionClause node, TContext ctx)
        {
            // Visit reaches VisitCompound directly. A subclass overriding this method can still
            // fall back to the generic composite handling by calling
            // base.VisitPartitionExtensionClause.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionExtensionClause(OraPartitionExtensionClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionExtensionClause(OraPartitionExtensionClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionExtensionClause(OraPartitionExtensionClause node, TContext ctx)
        {
            // For example, a subclass that overrides only this enter handler changes
            // OraPartitionExtensionClause on entry, while its other four phases keep the compound
            // behavior.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionExtensionClause(OraPartitionExtensionClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraPivotOperation, number 1109, is the one node here that forwards to inherited methods
        /// of its own name instead of to a category handler such as Compound or TableFactor.
        /// </summary>
        [DelegateRequest(1, 1109, VisitorRequest.Visit)]
        protected virtual void VisitPivotOperation(OraPivotOperation node, TContext ctx)
        {
            // The base qualifier is required. An unqualified VisitPivotOperation(node, ctx) would
            // pick this overload, since C# prefers an applicable method declared in the derived
            // class, and it would call itself until the stack overflows.
            base.VisitPivotOperation(node, ctx);
        }

        [DelegateRequest(1, 1109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotOperation(OraPivotOperation node, TContext ctx)
        {
            // The base qualifier matters in every pivot handler, not only Visit: without it each
            // of these calls would resolve back to the method that contains it.
            base.BeforeChildrenPivotOperation(node, ctx);
        }

        [DelegateRequest(1, 1109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotOperation(OraPivotOperation node, TContext ctx)
        {
            base.AfterChildrenPivotOperation(node, ctx);
        }

        [DelegateRequest(1, 1109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotOperation(OraPivotOperation node, TContext ctx)
        {
            // Enter for the pivot node also goes to the inherited method, so whatever the base
            // provider does for pivot operations on entry runs unchanged here.
            base.EnterNodePivotOperation(node, ctx);
        }
        [DelegateRequest(1, 1109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotOperation(OraPivotOperation node, TContext ctx)
        {
            base.ExitNodePivotOperation(node, ctx);
        }
        /// <summary>
        /// Numbers 1110 to 1117 are the row-pattern node types. Every handler for them forwards to
        /// the Compound phase of the same name, so they share one behavior until a subclass
        /// overrides them individually.
        /// </summary>
        [DelegateRequest(1, 1110, VisitorRequest.Visit)]
        protected virtual void VisitRowPattern(OraRowPattern node, TContext ctx)
        {
            // A plain hand-off; the node's own members are not read at this level, so any
            // row-pattern-specific handling has to be added by overriding this method.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPattern(OraRowPattern node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPattern(OraRowPattern node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPattern(OraRowPattern node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPattern(OraRowPattern node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternClause, number 1111, follows the same five-phase hand-off to the Compound
        /// handlers as its row-pattern neighbours.
        /// </summary>
        [DelegateRequest(1, 1111, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternClause(OraRowPatternClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternClause(OraRowPatternClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternClause(OraRowPatternClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternClause(OraRowPatternClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternClause(OraRowPatternClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternDefine (1112) and OraRowPatternDefinition (1113) are separate node types
        /// with separate numbers. Each can be overridden without affecting the other, even though
        /// both currently reach the same Compound handlers.
        /// </summary>
        [DelegateRequest(1, 1112, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternDefine(OraRowPatternDefine node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternDefine(OraRowPatternDefine node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternDefine(OraRowPatternDefine node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternDefine(OraRowPatternDefine node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternDefine(OraRowPatternDefine node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1113, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternDefinition(OraRowPatternDefinition node, TContext ctx)
        {
            // Kept distinct from VisitRowPatternDefine above so handling can differ per node type;
            // both currently end in VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternDefinition(OraRowPatternDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternDefinition(OraRowPatternDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternDefinition(OraRowPatternDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternDefinition(OraRowPatternDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternMeasures, number 1114, gets no special treatment: each phase passes the
        /// node straight to Compound.
        /// </summary>
        [DelegateRequest(1, 1114, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternMeasures(OraRowPatternMeasures node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternMeasures(OraRowPatternMeasures node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternMeasures(OraRowPatternMeasures node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternMeasures(OraRowPatternMeasures node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternMeasures(OraRowPatternMeasures node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternPattern, number 1115, forwards all its phases to Compound like the other
        /// row-pattern nodes.
        /// </summary>
        [DelegateRequest(1, 1115, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternPattern(OraRowPatternPattern node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternPattern(OraRowPatternPattern node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternPattern(OraRowPatternPattern node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternPattern(OraRowPatternPattern node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternPattern(OraRowPatternPattern node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternRowsPerMatch, number 1116, is likewise a pure Compound hand-off for every
        /// phase it declares.
        /// </summary>
        [DelegateRequest(1, 1116, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternRowsPerMatch(OraRowPatternRowsPerMatch node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternRowsPerMatch(OraRowPatternRowsPerMatch node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternRowsPerMatch(OraRowPatternRowsPerMatch node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternRowsPerMatch(OraRowPatternRowsPerMatch node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternRowsPerMatch(OraRowPatternRowsPerMatch node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraRowPatternTerm, number 1117, closes the row-pattern run; its five phases all reach
        /// the Compound handlers.
        /// </summary>
        [DelegateRequest(1, 1117, VisitorRequest.Visit)]
        protected virtual void VisitRowPatternTerm(OraRowPatternTerm node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowPatternTerm(OraRowPatternTerm node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowPatternTerm(OraRowPatternTerm node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowPatternTerm(OraRowPatternTerm node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1117, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowPatternTerm(OraRowPatternTerm node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraShardsClause, number 1118, leaves the Compound pattern and joins the table-factor
        /// category, the same target as OraOnlyTableReference, so edits to the table-factor
        /// handlers affect both.
        /// </summary>
        [DelegateRequest(1, 1118, VisitorRequest.Visit)]
        protected virtual void VisitShardsClause(OraShardsClause node, TContext ctx)
        {
            // Shards clauses are visited as table factors, so any change made to VisitTableFactor
            // reaches them through this call.
            VisitTableFactor(node, ctx);
        }

        [DelegateRequest(1, 1118, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShardsClause(OraShardsClause node, TContext ctx)
        {
            BeforeChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(1, 1118, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShardsClause(OraShardsClause node, TContext ctx)
        {
            AfterChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(1, 1118, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShardsClause(OraShardsClause node, TContext ctx)
        {
            EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(1, 1118, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShardsClause(OraShardsClause node, TContext ctx)
        {
            ExitNodeTableFactor(node, ctx);
        }
        /// <summary>
        /// OraUnPivotInAsLiteral, number 1119, returns to the Compound hand-off used by most nodes
        /// here.
        /// </summary>
        [DelegateRequest(1, 1119, VisitorRequest.Visit)]
        protected virtual void VisitUnPivotInAsLiteral(OraUnPivotInAsLiteral node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1119, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnPivotInAsLiteral(OraUnPivotInAsLiteral node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1119, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnPivotInAsLiteral(OraUnPivotInAsLiteral node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1119, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnPivotInAsLiteral(OraUnPivotInAsLiteral node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1119, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnPivotInAsLiteral(OraUnPivotInAsLiteral node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraUnPivotInClauseItem, number 1120, is handled as a plain compound in every phase. It
        /// shares no handler with the pivot node at 1109, which goes to the inherited pivot methods
        /// instead.
        /// </summary>
        [DelegateRequest(1, 1120, VisitorRequest.Visit)]
        protected virtual void VisitUnPivotInClauseItem(OraUnPivotInClauseItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1120, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnPivotInClauseItem(OraUnPivotInClauseItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1120, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnPivotInClauseItem(OraUnPivotInClauseItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1120, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnPivotInClauseItem(OraUnPivotInClauseItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 1120, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnPivotInClauseItem(OraUnPivotInClauseItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Numbers 1121 to 1123 are optional-clause nodes, and all their handlers forward to the
        /// NameObjectOptionalField phase handlers rather than to Compound.
        /// </summary>
        [DelegateRequest(1, 1121, VisitorRequest.Visit)]
        protected virtual void VisitOptionalHierarchiesClause(OraOptionalHierarchiesClause node, TContext ctx)
        {
            // The clause is treated as an optional named field. Overriding
            // VisitOptionalHierarchiesClause changes only this node, not the other two optional
            // clauses that share the same target.
            VisitNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1121, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionalHierarchiesClause(OraOptionalHierarchiesClause node, TContext ctx)
        {
            BeforeChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1121, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionalHierarchiesClause(OraOptionalHierarchiesClause node, TContext ctx)
        {
            AfterChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1121, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionalHierarchiesClause(OraOptionalHierarchiesClause node, TContext ctx)
        {
            EnterNodeNameObjectOptionalField(node, ctx);
        }
        [DelegateRequest(1, 1121, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionalHierarchiesClause(OraOptionalHierarchiesClause node, TContext ctx)
        {
            ExitNodeNameObjectOptionalField(node, ctx);
        }
        /// <summary>
        /// OraOptionalModifiedExternal, number 1122, uses the same NameObjectOptionalField routing
        /// for each of its phases.
        /// </summary>
        [DelegateRequest(1, 1122, VisitorRequest.Visit)]
        protected virtual void VisitOptionalModifiedExternal(OraOptionalModifiedExternal node, TContext ctx)
        {
            VisitNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1122, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionalModifiedExternal(OraOptionalModifiedExternal node, TContext ctx)
        {
            BeforeChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1122, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionalModifiedExternal(OraOptionalModifiedExternal node, TContext ctx)
        {
            AfterChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1122, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionalModifiedExternal(OraOptionalModifiedExternal node, TContext ctx)
        {
            EnterNodeNameObjectOptionalField(node, ctx);
        }
        [DelegateRequest(1, 1122, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionalModifiedExternal(OraOptionalModifiedExternal node, TContext ctx)
        {
            ExitNodeNameObjectOptionalField(node, ctx);
        }
        /// <summary>
        /// OraOptionalPartitionExtensionClause (1123) is a separate node from
        /// OraPartitionExtensionClause (1108). The optional form goes to NameObjectOptionalField,
        /// while the plain clause goes to Compound, so changing one does not change the other.
        /// </summary>
        [DelegateRequest(1, 1123, VisitorRequest.Visit)]
        protected virtual void VisitOptionalPartitionExtensionClause(OraOptionalPartitionExtensionClause node, TContext ctx)
        {
            VisitNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1123, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionalPartitionExtensionClause(OraOptionalPartitionExtensionClause node, TContext ctx)
        {
            BeforeChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1123, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionalPartitionExtensionClause(OraOptionalPartitionExtensionClause node, TContext ctx)
        {
            AfterChildrenNameObjectOptionalField(node, ctx);
        }

        [DelegateRequest(1, 1123, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionalPartitionExtensionClause(OraOptionalPartitionExtensionClause node, TContext ctx)
        {
            EnterNodeNameObjectOptionalField(node, ctx);
        }
        [DelegateRequest(1, 1123, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionalPartitionExtensionClause(OraOptionalPartitionExtensionClause node, TContext ctx)
        {
            ExitNodeNameObjectOptionalField(node, ctx);
        }
        /// <summary>
        /// OraSetTransactionStatement, number 1124, is routed to the TransactionControlLanguage
        /// handlers and is the only node here sent to that category.
        /// </summary>
        [DelegateRequest(1, 1124, VisitorRequest.Visit)]
        protected virtual void VisitSetTransactionStatement(OraSetTransactionStatement node, TContext ctx)
        {
            // Visit passes the statement on unchanged, so it is processed like any other
            // transaction control node unless this method is overridden.
            VisitTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(1, 1124, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetTransactionStatement(OraSetTransactionStatement node, TContext ctx)
        {
            // The before-children step uses the TransactionControlLanguage counterpart, keeping it
            // in line with the Visit routing above.
            BeforeChildrenTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(1, 1124, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetTransactionStatement(OraSetTransactionStatement node, TContext ctx)
        {
            // After-children closes the same pairing; a subclass overriding the before step should
            // consider this one too so the two stay matched.
            AfterChildrenTransactionControlLanguage(node, ctx);
        }
        #endregion Methods
    }

}
