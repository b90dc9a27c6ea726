/*
 * Routes visitor requests for a run of syntax-tree node classes to handlers for broader node
 * categories. Each method has a DelegateRequest attribute that pairs a number with one visitor
 * request kind. Every handler of one node class in this file uses the same number. Each body does
 * nothing except pass the same node and context to the matching handler of a more general
 * category: fetch statement, fetch target, compound, statement, bounds clause or call
 * specification. This part of the class keeps no state of its own. Anything the handlers build up
 * lives in ctx, which is passed on exactly as received.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Both handlers tagged 908 treat a bulk-collect fetch as a fetch statement, so entering
        /// and leaving this node reuse the fetch-statement handlers. A change to those handlers
        /// therefore also changes how this node is processed, unless these two methods are
        /// overridden.
        /// </summary>
        [DelegateRequest(908, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchBulkCollect(OraFetchBulkCollect node, TContext ctx) { this.EnterNodeFetchStatementAction(node, ctx); }
        /// <summary>
        /// Uses the same number as the entry handler, with the ExitNode request kind. The pair is
        /// matched by the shared number, not by the method names.
        /// </summary>
        [DelegateRequest(908, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchBulkCollect(OraFetchBulkCollect node, TContext ctx) { this.ExitNodeFetchStatementAction(node, ctx); }

        /// <summary>
        /// Host-cursor fetches are handled as fetch targets for all five request kinds tagged 909.
        /// Each call compiles only because the node converts to the parameter type that the
        /// fetch-target handlers accept.
        /// </summary>
        [DelegateRequest(909, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFetchHostCursor(OraFetchHostCursor node, TContext ctx) { this.VisitFetchTarget(node, ctx); }
        /// <summary>
        /// On the BeforeChildren request, the node is passed on unchanged. Any preparation before
        /// its children are processed comes entirely from BeforeChildrenFetchTarget.
        /// </summary>
        [DelegateRequest(909, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchHostCursor(OraFetchHostCursor node, TContext ctx) { this.BeforeChildrenFetchTarget(node, ctx); }
        /// <summary>
        /// The AfterChildren counterpart of the line above. It runs the fetch-target step with the
        /// same ctx, so anything the earlier steps put into ctx is still there when it runs.
        /// </summary>
        [DelegateRequest(909, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchHostCursor(OraFetchHostCursor node, TContext ctx) { this.AfterChildrenFetchTarget(node, ctx); }
        /// <summary>
        /// Entry for a host cursor reuses the fetch-target entry step. A change to
        /// EnterNodeFetchTarget therefore reaches this node as well.
        /// </summary>
        [DelegateRequest(909, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchHostCursor(OraFetchHostCursor node, TContext ctx) { this.EnterNodeFetchTarget(node, ctx); }
        /// <summary>
        /// Leaving a host cursor mirrors its entry and also goes to the fetch-target category,
        /// which keeps all five 909 handlers on one category.
        /// </summary>
        [DelegateRequest(909, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchHostCursor(OraFetchHostCursor node, TContext ctx) { this.ExitNodeFetchTarget(node, ctx); }

        /// <summary>
        /// Accessor nodes have no category of their own here and fall back to the compound
        /// handlers. The same fallback is used by every clause node tagged 917 to 924.
        /// </summary>
        [DelegateRequest(910, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlAccessor(OraPlAccessor node, TContext ctx) { this.VisitCompound(node, ctx); }
        /// <summary>
        /// Before the children of an accessor are handled, only the generic compound preparation
        /// runs.
        /// </summary>
        [DelegateRequest(910, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlAccessor(OraPlAccessor node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// After the children, the generic compound step runs again with the same node and ctx.
        /// </summary>
        [DelegateRequest(910, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlAccessor(OraPlAccessor node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// Entry into an accessor is compound entry. Overriding this method is the way to give
        /// accessors behaviour of their own without changing every compound node.
        /// </summary>
        [DelegateRequest(910, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlAccessor(OraPlAccessor node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        /// <summary>
        /// Exit goes to ExitNodeCompound, matching the entry step above.
        /// </summary>
        [DelegateRequest(910, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlAccessor(OraPlAccessor node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Assignment statements go to the generic statement handlers for all five request kinds
        /// tagged 911. Whatever those handlers do for every statement therefore also happens for
        /// assignments.
        /// </summary>
        [DelegateRequest(911, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlAssignmentStatement(OraPlAssignmentStatement node, TContext ctx) { this.VisitStat(node, ctx); }
        /// <summary>
        /// Before an assignment's children are handled, the generic statement preparation runs.
        /// </summary>
        [DelegateRequest(911, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlAssignmentStatement(OraPlAssignmentStatement node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }
        /// <summary>
        /// After the children, the generic statement step runs with the same ctx it received before
        /// them.
        /// </summary>
        [DelegateRequest(911, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlAssignmentStatement(OraPlAssignmentStatement node, TContext ctx) { this.AfterChildrenStat(node, ctx); }
        /// <summary>
        /// Entry into an assignment is plain statement entry.
        /// </summary>
        [DelegateRequest(911, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlAssignmentStatement(OraPlAssignmentStatement node, TContext ctx) { this.EnterNodeStat(node, ctx); }
        /// <summary>
        /// Exit from an assignment is plain statement exit, paired with the entry step above.
        /// </summary>
        [DelegateRequest(911, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlAssignmentStatement(OraPlAssignmentStatement node, TContext ctx) { this.ExitNodeStat(node, ctx); }

        /// <summary>
        /// The PlBoundsClauseBetween node goes to the compound handlers. The bounds-clause nodes
        /// tagged 913 to 915 go through the PlBoundsClause handlers instead. Behaviour added to the
        /// PlBoundsClause handlers will therefore not reach this node unless these five methods are
        /// changed as well.
        /// </summary>
        [DelegateRequest(912, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlBoundsClauseBetween(OraPlBoundsClauseBetween node, TContext ctx) { this.VisitCompound(node, ctx); }
        /// <summary>
        /// Before the children are handled, this clause gets compound preparation, not
        /// bounds-clause preparation.
        /// </summary>
        [DelegateRequest(912, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlBoundsClauseBetween(OraPlBoundsClauseBetween node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// After the children, the compound step runs, consistent with the other 912 handlers.
        /// </summary>
        [DelegateRequest(912, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlBoundsClauseBetween(OraPlBoundsClauseBetween node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// Entry goes to EnterNodeCompound, the same target used by accessors and the clause nodes
        /// tagged 917 to 924.
        /// </summary>
        [DelegateRequest(912, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlBoundsClauseBetween(OraPlBoundsClauseBetween node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        /// <summary>
        /// Exit goes to ExitNodeCompound, matching the entry step above.
        /// </summary>
        [DelegateRequest(912, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlBoundsClauseBetween(OraPlBoundsClauseBetween node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The bounds clauses tagged 913, 914 and 915 all share the PlBoundsClause handlers. A
        /// change in any of those handlers applies to all three node kinds alike.
        /// </summary>
        [DelegateRequest(913, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlBoundsClauseIndices(OraPlBoundsClauseIndices node, TContext ctx) { this.VisitPlBoundsClause(node, ctx); }
        /// <summary>
        /// Before the children of an indices clause are handled, the shared bounds-clause
        /// preparation runs.
        /// </summary>
        [DelegateRequest(913, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlBoundsClauseIndices(OraPlBoundsClauseIndices node, TContext ctx) { this.BeforeChildrenPlBoundsClause(node, ctx); }
        /// <summary>
        /// After the children, the shared bounds-clause step runs with the same ctx.
        /// </summary>
        [DelegateRequest(913, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlBoundsClauseIndices(OraPlBoundsClauseIndices node, TContext ctx) { this.AfterChildrenPlBoundsClause(node, ctx); }
        /// <summary>
        /// Entry for an indices clause is bounds-clause entry.
        /// </summary>
        [DelegateRequest(913, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlBoundsClauseIndices(OraPlBoundsClauseIndices node, TContext ctx) { this.EnterNodePlBoundsClause(node, ctx); }
        /// <summary>
        /// Exit for an indices clause is bounds-clause exit, paired with the entry step above.
        /// </summary>
        [DelegateRequest(913, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlBoundsClauseIndices(OraPlBoundsClauseIndices node, TContext ctx) { this.ExitNodePlBoundsClause(node, ctx); }

        /// <summary>
        /// The lower/upper clause forwards to the same bounds-clause handlers as the indices
        /// clause. The two are processed identically unless one set of methods is overridden.
        /// </summary>
        [DelegateRequest(914, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper node, TContext ctx) { this.VisitPlBoundsClause(node, ctx); }
        [DelegateRequest(914, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper node, TContext ctx) { this.BeforeChildrenPlBoundsClause(node, ctx); }
        [DelegateRequest(914, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper node, TContext ctx) { this.AfterChildrenPlBoundsClause(node, ctx); }
        /// <summary>
        /// Entry into a lower/upper clause reaches EnterNodePlBoundsClause unchanged.
        /// </summary>
        [DelegateRequest(914, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper node, TContext ctx) { this.EnterNodePlBoundsClause(node, ctx); }
        [DelegateRequest(914, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper node, TContext ctx) { this.ExitNodePlBoundsClause(node, ctx); }

        /// <summary>
        /// The values clause is the third node routed to the bounds-clause handlers, for all five
        /// request kinds tagged 915.
        /// </summary>
        [DelegateRequest(915, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlBoundsClauseValues(OraPlBoundsClauseValues node, TContext ctx) { this.VisitPlBoundsClause(node, ctx); }
        [DelegateRequest(915, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlBoundsClauseValues(OraPlBoundsClauseValues node, TContext ctx) { this.BeforeChildrenPlBoundsClause(node, ctx); }
        [DelegateRequest(915, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlBoundsClauseValues(OraPlBoundsClauseValues node, TContext ctx) { this.AfterChildrenPlBoundsClause(node, ctx); }
        /// <summary>
        /// Entry into a values clause reaches EnterNodePlBoundsClause unchanged.
        /// </summary>
        [DelegateRequest(915, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlBoundsClauseValues(OraPlBoundsClauseValues node, TContext ctx) { this.EnterNodePlBoundsClause(node, ctx); }
        [DelegateRequest(915, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlBoundsClauseValues(OraPlBoundsClauseValues node, TContext ctx) { this.ExitNodePlBoundsClause(node, ctx); }

        /// <summary>
        /// C declarations, tagged 916, and Java declarations, tagged 925, both go to the
        /// call-specification handlers. The two are processed alike unless a subclass overrides one
        /// set.
        /// </summary>
        [DelegateRequest(916, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclaration(OraPlCDeclaration node, TContext ctx) { this.VisitPlCallSpecification(node, ctx); }
        /// <summary>
        /// Before the children of a C declaration are handled, only the call-specification
        /// preparation runs.
        /// </summary>
        [DelegateRequest(916, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclaration(OraPlCDeclaration node, TContext ctx) { this.BeforeChildrenPlCallSpecification(node, ctx); }
        /// <summary>
        /// After the children, the call-specification step runs with the same node and ctx.
        /// </summary>
        [DelegateRequest(916, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclaration(OraPlCDeclaration node, TContext ctx) { this.AfterChildrenPlCallSpecification(node, ctx); }
        /// <summary>
        /// Entry into a C declaration is call-specification entry.
        /// </summary>
        [DelegateRequest(916, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclaration(OraPlCDeclaration node, TContext ctx) { this.EnterNodePlCallSpecification(node, ctx); }
        /// <summary>
        /// Exit from a C declaration is call-specification exit, paired with the entry step above.
        /// </summary>
        [DelegateRequest(916, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclaration(OraPlCDeclaration node, TContext ctx) { this.ExitNodePlCallSpecification(node, ctx); }

        /// <summary>
        /// The C-declaration clause nodes tagged 917 to 923 all fall back to the compound handlers.
        /// They get no handling different from other compound nodes unless a subclass overrides
        /// these methods.
        /// </summary>
        [DelegateRequest(917, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationAgentInClause(OraPlCDeclarationAgentInClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(917, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationAgentInClause(OraPlCDeclarationAgentInClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(917, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationAgentInClause(OraPlCDeclarationAgentInClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(917, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationAgentInClause(OraPlCDeclarationAgentInClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(917, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationAgentInClause(OraPlCDeclarationAgentInClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The external-parameter node uses compound handling for all five request kinds tagged
        /// 918.
        /// </summary>
        [DelegateRequest(918, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationExternalParameter(OraPlCDeclarationExternalParameter node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(918, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationExternalParameter(OraPlCDeclarationExternalParameter node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(918, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationExternalParameter(OraPlCDeclarationExternalParameter node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(918, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationExternalParameter(OraPlCDeclarationExternalParameter node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(918, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationExternalParameter(OraPlCDeclarationExternalParameter node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The indicator clause uses compound handling for all five request kinds tagged 919.
        /// </summary>
        [DelegateRequest(919, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationIndicatorClause(OraPlCDeclarationIndicatorClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(919, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationIndicatorClause(OraPlCDeclarationIndicatorClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(919, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationIndicatorClause(OraPlCDeclarationIndicatorClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(919, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationIndicatorClause(OraPlCDeclarationIndicatorClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(919, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationIndicatorClause(OraPlCDeclarationIndicatorClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The parameters clause uses compound handling for all five request kinds tagged 920.
        /// </summary>
        [DelegateRequest(920, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationParametersClause(OraPlCDeclarationParametersClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(920, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationParametersClause(OraPlCDeclarationParametersClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(920, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationParametersClause(OraPlCDeclarationParametersClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(920, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationParametersClause(OraPlCDeclarationParametersClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(920, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationParametersClause(OraPlCDeclarationParametersClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The property node uses compound handling for all five request kinds tagged 921.
        /// </summary>
        [DelegateRequest(921, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationProperty(OraPlCDeclarationProperty node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(921, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationProperty(OraPlCDeclarationProperty node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(921, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationProperty(OraPlCDeclarationProperty node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(921, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationProperty(OraPlCDeclarationProperty node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(921, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationProperty(OraPlCDeclarationProperty node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The self clause uses compound handling for all five request kinds tagged 922.
        /// </summary>
        [DelegateRequest(922, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationSelfClause(OraPlCDeclarationSelfClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(922, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationSelfClause(OraPlCDeclarationSelfClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(922, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationSelfClause(OraPlCDeclarationSelfClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(922, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationSelfClause(OraPlCDeclarationSelfClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(922, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationSelfClause(OraPlCDeclarationSelfClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The self-clause argument is also compound. Its handlers and its parent's handlers reach
        /// the same compound methods, once for each node.
        /// </summary>
        [DelegateRequest(923, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCDeclarationSelfClauseArgument(OraPlCDeclarationSelfClauseArgument node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(923, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCDeclarationSelfClauseArgument(OraPlCDeclarationSelfClauseArgument node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(923, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCDeclarationSelfClauseArgument(OraPlCDeclarationSelfClauseArgument node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(923, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCDeclarationSelfClauseArgument(OraPlCDeclarationSelfClauseArgument node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(923, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCDeclarationSelfClauseArgument(OraPlCDeclarationSelfClauseArgument node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The by-reference clause, tagged 924, is forwarded to the compound handlers in the same
        /// way as the C-declaration clauses above.
        /// </summary>
        [DelegateRequest(924, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlExternalParameterPropertyByReferenceClause(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(924, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlExternalParameterPropertyByReferenceClause(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(924, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlExternalParameterPropertyByReferenceClause(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(924, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlExternalParameterPropertyByReferenceClause(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(924, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlExternalParameterPropertyByReferenceClause(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Overriding VisitPlJavaDeclaration changes Java declarations only. C declarations still
        /// reach VisitPlCallSpecification through VisitPlCDeclaration.
        /// </summary>
        [DelegateRequest(925, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlJavaDeclaration(OraPlJavaDeclaration node, TContext ctx) { this.VisitPlCallSpecification(node, ctx); }
        /// <summary>
        /// Before the children of a Java declaration are handled, the same call-specification
        /// preparation runs as for C declarations.
        /// </summary>
        [DelegateRequest(925, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlJavaDeclaration(OraPlJavaDeclaration node, TContext ctx) { this.BeforeChildrenPlCallSpecification(node, ctx); }
        /// <summary>
        /// After the children, the call-specification step runs with the same ctx, matching the
        /// C-declaration handler tagged 916.
        /// </summary>
        [DelegateRequest(925, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlJavaDeclaration(OraPlJavaDeclaration node, TContext ctx) { this.AfterChildrenPlCallSpecification(node, ctx); }
    }
}
