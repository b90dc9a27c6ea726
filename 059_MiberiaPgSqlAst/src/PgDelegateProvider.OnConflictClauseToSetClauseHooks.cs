/*
 * Routes visitor hooks for a run of PostgreSQL AST node types to the more general hooks of the
 * node categories they are handled as. Every method is virtual, carries a DelegateRequest
 * attribute naming one VisitorRequest kind, and has a body that only passes the node and the
 * shared context to one broader hook, such as Compound, UpdateOption, TypeAttribute, Stat,
 * DataDefinitionLanguage, TableFactor or NullPredicateOption. Calls written with this use virtual
 * dispatch, so a subclass that overrides a general hook also changes every node type routed to it.
 * Calls written with base go straight to the SqlDelegateProvider implementation and ignore such
 * overrides. A subclass can change a single node type by overriding that node's own method.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext>
       : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The IS / IS NOT NULL predicate has only enter and exit hooks here. Both call the
        /// NullPredicateOption hooks through this, so a subclass override of those hooks also
        /// covers this node.
        /// </summary>
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullPredicateIsOrNotNull(PgNullPredicateIsOrNotNull node, TContext ctx)
        {
            this.EnterNodeNullPredicateOption(node, ctx);
        }

        /// <summary>
        /// Keep this paired with the enter hook above. If one of them moved to a different
        /// category, a node would be entered by one set of handlers and exited by another.
        /// </summary>
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullPredicateIsOrNotNull(PgNullPredicateIsOrNotNull node, TContext ctx)
        {
            this.ExitNodeNullPredicateOption(node, ctx);
        }

        /// <summary>
        /// The ON CONFLICT clause is handled as a compound node. All five requests go through this
        /// to the Compound hooks, so overriding a Compound hook in a subclass changes this clause
        /// too.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOnConflictClause(PgOnConflictClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        /// <summary>
        /// Stay on the same Compound category as the Visit hook. Pointing only this request at
        /// another category would split one node's handling between two sets of handlers.
        /// </summary>
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnConflictClause(PgOnConflictClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnConflictClause(PgOnConflictClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter and exit mirror the before- and after-children pair. All four, plus Visit, must
        /// name the same category for the node to be handled consistently.
        /// </summary>
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnConflictClause(PgOnConflictClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnConflictClause(PgOnConflictClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The ON CONSTRAINT clause is treated as an update option, the same category as the
        /// RETURNING clause further down. Changing the UpdateOption hooks therefore affects both
        /// node types at once.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOnConstraintClause(PgOnConstraintClause node, TContext ctx)
        {
            this.VisitUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnConstraintClause(PgOnConstraintClause node, TContext ctx)
        {
            this.BeforeChildrenUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnConstraintClause(PgOnConstraintClause node, TContext ctx)
        {
            this.AfterChildrenUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnConstraintClause(PgOnConstraintClause node, TContext ctx)
        {
            this.EnterNodeUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnConstraintClause(PgOnConstraintClause node, TContext ctx)
        {
            this.ExitNodeUpdateOption(node, ctx);
        }

        /// <summary>
        /// Unlike the compound-routed nodes around it, the ONLY table clause calls the Compound
        /// hooks through base. That skips any Compound override in a subclass of this provider, so
        /// this node keeps SqlDelegateProvider's compound behaviour even when a subclass customises
        /// Compound.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOnlyTableClause(PgOnlyTableClause node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        /// <summary>
        /// The same bypass applies to all four remaining hooks of this node. Changing just one of
        /// them to this would send some requests to a subclass override and others to the base
        /// implementation.
        /// </summary>
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnlyTableClause(PgOnlyTableClause node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnlyTableClause(PgOnlyTableClause node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnlyTableClause(PgOnlyTableClause node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnlyTableClause(PgOnlyTableClause node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The output expression goes through this to the Compound hooks, so it follows any
        /// subclass override of Compound, unlike the ONLY table clause above.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOutputExpression(PgOutputExpression node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputExpression(PgOutputExpression node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputExpression(PgOutputExpression node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputExpression(PgOutputExpression node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputExpression(PgOutputExpression node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OWNED BY name is handled as an ordinary compound node through virtual dispatch on
        /// all five requests.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOwnedByName(PgOwnedByName node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOwnedByName(PgOwnedByName node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOwnedByName(PgOwnedByName node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOwnedByName(PgOwnedByName node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOwnedByName(PgOwnedByName node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// These hooks reuse the base class's same-named ParameterDeclarationValue hooks rather
        /// than a broader category. The PostgreSQL node is passed where the base overload expects
        /// its own parameter type.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitParameterDeclarationValue(PgParameterDeclarationValue node, TContext ctx)
        {
            // The base keyword is required here. With this, overload resolution would prefer this
            // PgParameterDeclarationValue overload, because it is declared in the derived class.
            // The method would then call itself until the stack overflowed, and the same holds for
            // each of the five hooks in this group.
            base.VisitParameterDeclarationValue(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterDeclarationValue(PgParameterDeclarationValue node, TContext ctx)
        {
            // As with Visit, base prevents the call from resolving back to this overload.
            base.BeforeChildrenParameterDeclarationValue(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterDeclarationValue(PgParameterDeclarationValue node, TContext ctx)
        {
            base.AfterChildrenParameterDeclarationValue(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterDeclarationValue(PgParameterDeclarationValue node, TContext ctx)
        {
            base.EnterNodeParameterDeclarationValue(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterDeclarationValue(PgParameterDeclarationValue node, TContext ctx)
        {
            base.ExitNodeParameterDeclarationValue(node, ctx);
        }

        /// <summary>
        /// A parameter's default expression is routed to the Compound hooks through this, so
        /// subclass overrides of Compound apply to it.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitParameterDefaultExpr(PgParameterDefaultExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterDefaultExpr(PgParameterDefaultExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterDefaultExpr(PgParameterDefaultExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterDefaultExpr(PgParameterDefaultExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterDefaultExpr(PgParameterDefaultExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The %ROWTYPE / %TYPE attribute is handled as a type attribute. All five requests use
        /// this, so an override of the TypeAttribute hooks in a subclass reaches this node as well.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPercRowTypeOrTypeAttribute(PgPercRowTypeOrTypeAttribute node, TContext ctx)
        {
            this.VisitTypeAttribute(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPercRowTypeOrTypeAttribute(PgPercRowTypeOrTypeAttribute node, TContext ctx)
        {
            this.BeforeChildrenTypeAttribute(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPercRowTypeOrTypeAttribute(PgPercRowTypeOrTypeAttribute node, TContext ctx)
        {
            this.AfterChildrenTypeAttribute(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePercRowTypeOrTypeAttribute(PgPercRowTypeOrTypeAttribute node, TContext ctx)
        {
            this.EnterNodeTypeAttribute(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePercRowTypeOrTypeAttribute(PgPercRowTypeOrTypeAttribute node, TContext ctx)
        {
            this.ExitNodeTypeAttribute(node, ctx);
        }

        /// <summary>
        /// PERFORM is handled as a statement, calling the Stat hooks through base. A subclass
        /// override of the Stat hooks is therefore not applied to PERFORM unless the subclass also
        /// overrides these PerformQuery methods.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPerformQuery(PgPerformQuery node, TContext ctx)
        {
            base.VisitStat(node, ctx);
        }
        /// <summary>
        /// Like the other PerformQuery hooks, this skips virtual dispatch on purpose. Keep all five
        /// consistent if the routing ever changes.
        /// </summary>
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPerformQuery(PgPerformQuery node, TContext ctx)
        {
            base.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPerformQuery(PgPerformQuery node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePerformQuery(PgPerformQuery node, TContext ctx)
        {
            base.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePerformQuery(PgPerformQuery node, TContext ctx)
        {
            base.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// REFRESH MATERIALIZED VIEW is routed through this to the DataDefinitionLanguage hooks, so
        /// it shares whatever handling a subclass gives to data definition statements in general.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitRefreshMaterializedView(PgRefreshMaterializedView node, TContext ctx)
        {
            this.VisitDataDefinitionLanguage(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefreshMaterializedView(PgRefreshMaterializedView node, TContext ctx)
        {
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefreshMaterializedView(PgRefreshMaterializedView node, TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefreshMaterializedView(PgRefreshMaterializedView node, TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefreshMaterializedView(PgRefreshMaterializedView node, TContext ctx)
        {
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// The RETURNING clause shares the UpdateOption category with ON CONSTRAINT above. Both use
        /// virtual dispatch, so one subclass override of an UpdateOption hook changes the two of
        /// them together.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitReturningClause(PgReturningClause node, TContext ctx)
        {
            this.VisitUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturningClause(PgReturningClause node, TContext ctx)
        {
            this.BeforeChildrenUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturningClause(PgReturningClause node, TContext ctx)
        {
            this.AfterChildrenUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturningClause(PgReturningClause node, TContext ctx)
        {
            this.EnterNodeUpdateOption(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturningClause(PgReturningClause node, TContext ctx)
        {
            this.ExitNodeUpdateOption(node, ctx);
        }

        /// <summary>
        /// Same pattern as the parameter declaration value: each hook delegates to the base class's
        /// same-named ReturnsDataType hook for the generic node type.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitReturnsDataType(PgReturnsDataType node, TContext ctx)
        {
            // This must stay a base call. With this, the call would bind to this PgReturnsDataType
            // overload and recurse without end.
            base.VisitReturnsDataType(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnsDataType(PgReturnsDataType node, TContext ctx)
        {
            base.BeforeChildrenReturnsDataType(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnsDataType(PgReturnsDataType node, TContext ctx)
        {
            base.AfterChildrenReturnsDataType(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnsDataType(PgReturnsDataType node, TContext ctx)
        {
            base.EnterNodeReturnsDataType(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnsDataType(PgReturnsDataType node, TContext ctx)
        {
            base.ExitNodeReturnsDataType(node, ctx);
        }

        /// <summary>
        /// The row level security node is handled as a compound through virtual dispatch on all
        /// five requests.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitRowLevelSecurity(PgRowLevelSecurity node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowLevelSecurity(PgRowLevelSecurity node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowLevelSecurity(PgRowLevelSecurity node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowLevelSecurity(PgRowLevelSecurity node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowLevelSecurity(PgRowLevelSecurity node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// ROWS FROM is handled as a table factor. All five requests go through this to the
        /// TableFactor hooks, so it is treated like any other table factor, including under
        /// subclass overrides.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitRowsFromStatement(PgRowsFromStatement node, TContext ctx)
        {
            this.VisitTableFactor(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowsFromStatement(PgRowsFromStatement node, TContext ctx)
        {
            this.BeforeChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowsFromStatement(PgRowsFromStatement node, TContext ctx)
        {
            this.AfterChildrenTableFactor(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowsFromStatement(PgRowsFromStatement node, TContext ctx)
        {
            this.EnterNodeTableFactor(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowsFromStatement(PgRowsFromStatement node, TContext ctx)
        {
            this.ExitNodeTableFactor(node, ctx);
        }

        /// <summary>
        /// The SET clause is handled as a statement through base, like PERFORM. Overrides of the
        /// Stat hooks in a subclass of this provider do not reach it; to change its handling,
        /// override these SetClause methods directly.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitSetClause(PgSetClause node, TContext ctx)
        {
            base.VisitStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetClause(PgSetClause node, TContext ctx)
        {
            base.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetClause(PgSetClause node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetClause(PgSetClause node, TContext ctx)
        {
            // Enter and exit also use base Stat, so the whole lifecycle of a SET clause runs
            // through one implementation regardless of subclass changes to Stat.
            base.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetClause(PgSetClause node, TContext ctx)
        {
            base.ExitNodeStat(node, ctx);
        }
    }
}
