#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0005 // Using directive is unnecessary.

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Abstract representation of a Ora source code transformation engine.
    /// </summary>
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {        

        /// <summary>
        /// OraDropBehavior is routed to the CascadeDropBehavior hooks, not to a generic node
        /// handler. Any change to what those cascade hooks do therefore also reaches
        /// OraDropBehavior nodes, unless the matching method here is overridden. All four hooks
        /// with number 685 follow this routing.
        /// </summary>
        [DelegateRequest(1, 685, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropBehavior(OraDropBehavior node, TContext ctx) => BeforeChildrenCascadeDropBehavior(node, ctx);

        /// <summary>
        /// The node reaches the cascade AfterChildren hook unchanged. Code that relies on state set
        /// up in BeforeChildrenCascadeDropBehavior sees the same pairing for OraDropBehavior nodes.
        /// </summary>
        [DelegateRequest(1, 685, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropBehavior(OraDropBehavior node, TContext ctx) => AfterChildrenCascadeDropBehavior(node, ctx);

        [DelegateRequest(1, 685, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropBehavior(OraDropBehavior node, TContext ctx) => EnterNodeCascadeDropBehavior(node, ctx);

        /// <summary>
        /// ExitNode closes the pair opened by the EnterNode hook above. Both go to the cascade
        /// handlers, so a subclass that overrides only one of them splits the pair between two
        /// different implementations.
        /// </summary>
        [DelegateRequest(1, 685, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropBehavior(OraDropBehavior node, TContext ctx) => ExitNodeCascadeDropBehavior(node, ctx);

        /// <summary>
        /// OraDropPackage is handled as a DataDefinitionLanguage node in all five hooks numbered
        /// 686. It gets exactly the statement-level processing the general DataDefinitionLanguage
        /// handlers give, with no package-specific step.
        /// </summary>
        [DelegateRequest(1, 686, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropPackage(OraDropPackage node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 686, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPackage(OraDropPackage node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Forwarding after the children keeps the general DataDefinitionLanguage handler in charge
        /// of any work that must wait until the package node's sub-nodes have been processed.
        /// </summary>
        [DelegateRequest(1, 686, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPackage(OraDropPackage node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 686, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPackage(OraDropPackage node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 686, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPackage(OraDropPackage node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// The base. qualifier is required. Without it, a call with an OraDropSynonym argument
        /// binds to this same method, because C# prefers applicable methods declared in the more
        /// derived class. The method would then call itself until the stack overflows.
        /// </summary>
        [DelegateRequest(1, 687, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropSynonym(OraDropSynonym node, TContext ctx) => base.VisitDropSynonym(node, ctx);

        /// <summary>
        /// The same base-qualified call is needed in this hook and in the three below it. Removing
        /// base. from any of them turns that hook into unbounded self-recursion.
        /// </summary>
        [DelegateRequest(1, 687, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSynonym(OraDropSynonym node, TContext ctx) => base.BeforeChildrenDropSynonym(node, ctx);

        [DelegateRequest(1, 687, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSynonym(OraDropSynonym node, TContext ctx) => base.AfterChildrenDropSynonym(node, ctx);

        [DelegateRequest(1, 687, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSynonym(OraDropSynonym node, TContext ctx) => base.EnterNodeDropSynonym(node, ctx);

        /// <summary>
        /// Unlike the neighbouring node types, OraDropSynonym keeps the base class's own
        /// DropSynonym handling rather than being folded into a generic Compound or
        /// DataDefinitionLanguage handler.
        /// </summary>
        [DelegateRequest(1, 687, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSynonym(OraDropSynonym node, TContext ctx) => base.ExitNodeDropSynonym(node, ctx);

        /// <summary>
        /// The force option of a drop-synonym node is handled as a plain Compound node, separate
        /// from the synonym statement that contains it. Overriding the synonym hooks above does not
        /// affect it.
        /// </summary>
        [DelegateRequest(1, 688, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropSynonymForceOption(OraDropSynonymForceOption node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 688, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSynonymForceOption(OraDropSynonymForceOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 688, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSynonymForceOption(OraDropSynonymForceOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 688, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSynonymForceOption(OraDropSynonymForceOption node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 688, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSynonymForceOption(OraDropSynonymForceOption node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraDropType follows the same routing as OraDropPackage. Its five hooks, numbered 689,
        /// all go to the DataDefinitionLanguage handlers, so both drop statements are processed
        /// identically by default.
        /// </summary>
        [DelegateRequest(1, 689, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropType(OraDropType node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 689, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropType(OraDropType node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 689, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropType(OraDropType node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 689, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropType(OraDropType node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(1, 689, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropType(OraDropType node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// OraErrorLoggingClause is handled as a Compound node. A subclass that needs
        /// clause-specific output overrides these methods; changing the Compound handlers instead
        /// would affect every Compound-routed node in this file.
        /// </summary>
        [DelegateRequest(1, 690, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitErrorLoggingClause(OraErrorLoggingClause node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 690, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorLoggingClause(OraErrorLoggingClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 690, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorLoggingClause(OraErrorLoggingClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 690, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorLoggingClause(OraErrorLoggingClause node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 690, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorLoggingClause(OraErrorLoggingClause node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraExplainPlan is mapped to the Explain handlers rather than to Compound. Processing it
        /// is the same as processing the more general explain node, and all five hooks numbered 691
        /// keep that mapping.
        /// </summary>
        [DelegateRequest(1, 691, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExplainPlan(OraExplainPlan node, TContext ctx) => VisitExplain(node, ctx);

        [DelegateRequest(1, 691, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExplainPlan(OraExplainPlan node, TContext ctx) => BeforeChildrenExplain(node, ctx);

        [DelegateRequest(1, 691, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExplainPlan(OraExplainPlan node, TContext ctx) => AfterChildrenExplain(node, ctx);

        [DelegateRequest(1, 691, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExplainPlan(OraExplainPlan node, TContext ctx) => EnterNodeExplain(node, ctx);

        /// <summary>
        /// The exit hook also defers to Explain, so enter and exit stay on the same general handler
        /// pair.
        /// </summary>
        [DelegateRequest(1, 691, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExplainPlan(OraExplainPlan node, TContext ctx) => ExitNodeExplain(node, ctx);

        /// <summary>
        /// OraInto is handled as a Compound node in every request kind. The number 692 links these
        /// five methods.
        /// </summary>
        [DelegateRequest(1, 692, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInto(OraInto node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 692, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInto(OraInto node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 692, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInto(OraInto node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 692, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInto(OraInto node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 692, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInto(OraInto node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraSetStatementId is handled as a Compound node. Nothing in its own hooks distinguishes
        /// it from other compound clauses.
        /// </summary>
        [DelegateRequest(1, 693, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetStatementId(OraSetStatementId node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 693, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetStatementId(OraSetStatementId node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 693, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetStatementId(OraSetStatementId node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 693, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetStatementId(OraSetStatementId node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 693, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetStatementId(OraSetStatementId node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraAtDbLinkNameExpr goes to the ExprName handlers, not to Compound. It is processed
        /// along the same path as other name expressions, including in the child-ordering hooks
        /// below.
        /// </summary>
        [DelegateRequest(1, 694, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtDbLinkNameExpr(OraAtDbLinkNameExpr node, TContext ctx) => VisitExprName(node, ctx);

        [DelegateRequest(1, 694, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtDbLinkNameExpr(OraAtDbLinkNameExpr node, TContext ctx) => BeforeChildrenExprName(node, ctx);

        [DelegateRequest(1, 694, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtDbLinkNameExpr(OraAtDbLinkNameExpr node, TContext ctx) => AfterChildrenExprName(node, ctx);

        [DelegateRequest(1, 694, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtDbLinkNameExpr(OraAtDbLinkNameExpr node, TContext ctx) => EnterNodeExprName(node, ctx);

        /// <summary>
        /// Exit handling also goes to ExprName, keeping all five hooks numbered 694 consistent with
        /// one another.
        /// </summary>
        [DelegateRequest(1, 694, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtDbLinkNameExpr(OraAtDbLinkNameExpr node, TContext ctx) => ExitNodeExprName(node, ctx);

        /// <summary>
        /// OraFormatJson is handled as a Compound node. It is kept apart from the expression-level
        /// JSON nodes below, which go to the Expr handlers.
        /// </summary>
        [DelegateRequest(1, 695, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatJson(OraFormatJson node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 695, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatJson(OraFormatJson node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 695, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatJson(OraFormatJson node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 695, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatJson(OraFormatJson node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 695, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatJson(OraFormatJson node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraIsJsonExpr is treated as an expression: its five hooks, numbered 696, forward to the
        /// Expr handlers.
        /// </summary>
        [DelegateRequest(1, 696, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIsJsonExpr(OraIsJsonExpr node, TContext ctx) => VisitExpr(node, ctx);

        [DelegateRequest(1, 696, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsJsonExpr(OraIsJsonExpr node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(1, 696, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsJsonExpr(OraIsJsonExpr node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(1, 696, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsJsonExpr(OraIsJsonExpr node, TContext ctx) => EnterNodeExpr(node, ctx);

        /// <summary>
        /// Leaving an OraIsJsonExpr runs the generic Expr exit logic, the same as for any other
        /// expression node routed to Expr.
        /// </summary>
        [DelegateRequest(1, 696, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsJsonExpr(OraIsJsonExpr node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// OraExprColonExprRegularEntry is handled as a Compound node. The entry, the asterisk
        /// form, the content and the entry sequence that follow all share this routing, with
        /// numbers 697 to 700.
        /// </summary>
        [DelegateRequest(1, 697, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExprColonExprRegularEntry(OraExprColonExprRegularEntry node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 697, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprColonExprRegularEntry(OraExprColonExprRegularEntry node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 697, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprColonExprRegularEntry(OraExprColonExprRegularEntry node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 697, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprColonExprRegularEntry(OraExprColonExprRegularEntry node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 697, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprColonExprRegularEntry(OraExprColonExprRegularEntry node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraJsonObjectAsteriskExpr goes to Compound even though its name ends in Expr. It is not
        /// processed by the Expr handlers used for OraIsJsonExpr and OraJsonObjectFunction.
        /// </summary>
        [DelegateRequest(1, 698, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectAsteriskExpr(OraJsonObjectAsteriskExpr node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 698, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectAsteriskExpr(OraJsonObjectAsteriskExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 698, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectAsteriskExpr(OraJsonObjectAsteriskExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 698, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectAsteriskExpr(OraJsonObjectAsteriskExpr node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 698, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectAsteriskExpr(OraJsonObjectAsteriskExpr node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraJsonObjectContent is handled as a Compound node in all five request kinds.
        /// </summary>
        [DelegateRequest(1, 699, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectContent(OraJsonObjectContent node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 699, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectContent(OraJsonObjectContent node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 699, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectContent(OraJsonObjectContent node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 699, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectContent(OraJsonObjectContent node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 699, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectContent(OraJsonObjectContent node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraJsonObjectEntrySequence is handled as a Compound node. Any per-entry handling comes
        /// from the Compound hooks, which run for the sequence node itself, not from code here.
        /// </summary>
        [DelegateRequest(1, 700, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectEntrySequence(OraJsonObjectEntrySequence node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(1, 700, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectEntrySequence(OraJsonObjectEntrySequence node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 700, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectEntrySequence(OraJsonObjectEntrySequence node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 700, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectEntrySequence(OraJsonObjectEntrySequence node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 700, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectEntrySequence(OraJsonObjectEntrySequence node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// OraJsonObjectFunction is an expression-level node, so its hooks numbered 701 forward to
        /// the Expr handlers rather than to Compound.
        /// </summary>
        [DelegateRequest(1, 701, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectFunction(OraJsonObjectFunction node, TContext ctx) => VisitExpr(node, ctx);

        [DelegateRequest(1, 701, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonObjectFunction(OraJsonObjectFunction node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(1, 701, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonObjectFunction(OraJsonObjectFunction node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(1, 701, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonObjectFunction(OraJsonObjectFunction node, TContext ctx) => EnterNodeExpr(node, ctx);

        /// <summary>
        /// Exiting the function node runs the generic Expr exit logic, matching the enter hook
        /// above.
        /// </summary>
        [DelegateRequest(1, 701, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonObjectFunction(OraJsonObjectFunction node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// OraJsonObjectReturnVarcharWithTypename is visited through the JsonValueReturnType
        /// handler. A node from the JSON-object family is therefore processed by the handler of a
        /// return-type kind with a different name. In this file, number 702 carries only this Visit
        /// hook.
        /// </summary>
        [DelegateRequest(1, 702, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJsonObjectReturnVarcharWithTypename(OraJsonObjectReturnVarcharWithTypename node, TContext ctx) => VisitJsonValueReturnType(node, ctx);
    }
}
