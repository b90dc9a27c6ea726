/*
 * Routes visitor callbacks for eighteen Ora AST node types to shared handlers for broader node
 * categories. Each method carries a DelegateRequest attribute that pairs a per-node-type number
 * with a VisitorRequest phase. Its body only forwards the node and context to the handler for the
 * same phase. Clause-like nodes go to the Compound handlers and expression nodes to the Expr
 * handlers, while two small families share the LeadLagClauseWithinAcross or
 * PlSqlBulkExceptionsFinal handlers. No state is held in these methods, and since every one is
 * virtual, a subclass can reshape one node type's phase without affecting the others that share a
 * handler.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Delegates for Ora specific nodes.
    /// </summary>
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region OraCurrentMember

        #region Visitor Methods

        /// <summary>
        /// All five OraCurrentMember delegates carry the number 822, and the VisitorRequest value
        /// is what tells them apart; the Visit phase goes straight to VisitCompound with the node
        /// and context unchanged.
        /// </summary>
        [DelegateRequest(822, VisitorRequest.Visit)]
        protected virtual void VisitCurrentMember(OraCurrentMember node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Before the children are visited, OraCurrentMember gets the same treatment as any
        /// compound node; overriding this method changes only this node type, and the others still
        /// reach BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(822, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentMember(OraCurrentMember node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// Mirrors the before-children step, so the before and after handlers stay paired on the
        /// Compound family for this node.
        /// </summary>
        [DelegateRequest(822, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentMember(OraCurrentMember node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(822, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentMember(OraCurrentMember node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// EnterNode and ExitNode form the generic pair for 822, and both defer to their Compound
        /// counterparts, keeping entry and exit handling symmetric.
        /// </summary>
        [DelegateRequest(822, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentMember(OraCurrentMember node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraCurrentMember

        #region OraFollowingBoundary

        #region Visitor Methods

        /// <summary>
        /// OraFollowingBoundary uses number 823 and is treated as a compound node like
        /// OraCurrentMember; Visit forwards to VisitCompound.
        /// </summary>
        [DelegateRequest(823, VisitorRequest.Visit)]
        protected virtual void VisitFollowingBoundary(OraFollowingBoundary node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// No boundary-specific work happens here, because the call is handed to
        /// BeforeChildrenCompound as is.
        /// </summary>
        [DelegateRequest(823, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFollowingBoundary(OraFollowingBoundary node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// Post-children handling for 823 matches any other compound node unless a subclass
        /// overrides this method.
        /// </summary>
        [DelegateRequest(823, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFollowingBoundary(OraFollowingBoundary node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(823, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFollowingBoundary(OraFollowingBoundary node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Exit for 823 ends in ExitNodeCompound, matching EnterNodeFollowingBoundary just above.
        /// </summary>
        [DelegateRequest(823, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFollowingBoundary(OraFollowingBoundary node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraFollowingBoundary

        #region OraPrecedingBoundary

        #region Visitor Methods

        /// <summary>
        /// OraPrecedingBoundary mirrors OraFollowingBoundary but under number 824, so the two
        /// boundaries can be customised separately by overriding one set of methods.
        /// </summary>
        [DelegateRequest(824, VisitorRequest.Visit)]
        protected virtual void VisitPrecedingBoundary(OraPrecedingBoundary node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Forwards the before-children phase of 824 to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(824, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrecedingBoundary(OraPrecedingBoundary node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// Forwards the after-children phase of 824 to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(824, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrecedingBoundary(OraPrecedingBoundary node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(824, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrecedingBoundary(OraPrecedingBoundary node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Closes the 824 node through ExitNodeCompound, paired with EnterNodePrecedingBoundary.
        /// </summary>
        [DelegateRequest(824, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrecedingBoundary(OraPrecedingBoundary node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraPrecedingBoundary

        #region OraAncestorAtLevel

        #region Visitor Methods

        /// <summary>
        /// Number 825 belongs to OraAncestorAtLevel, which is routed through the compound handlers
        /// for every phase, starting with VisitCompound here.
        /// </summary>
        [DelegateRequest(825, VisitorRequest.Visit)]
        protected virtual void VisitAncestorAtLevel(OraAncestorAtLevel node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Same forwarding pattern as the boundary nodes: BeforeChildrenCompound receives the node
        /// unchanged.
        /// </summary>
        [DelegateRequest(825, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAncestorAtLevel(OraAncestorAtLevel node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// After-children for 825 goes to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(825, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAncestorAtLevel(OraAncestorAtLevel node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(825, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAncestorAtLevel(OraAncestorAtLevel node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Exit for 825 goes to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(825, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAncestorAtLevel(OraAncestorAtLevel node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraAncestorAtLevel

        #region OraAvHierExpression

        #region Visitor Methods

        /// <summary>
        /// OraAvHierExpression (826) is the first node here routed to the Expr handlers rather than
        /// the Compound ones, so its visit follows expression handling.
        /// </summary>
        [DelegateRequest(826, VisitorRequest.Visit)]
        protected virtual void VisitAvHierExpression(OraAvHierExpression node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 826 uses BeforeChildrenExpr, keeping all phases of this node on the
        /// Expr family.
        /// </summary>
        [DelegateRequest(826, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAvHierExpression(OraAvHierExpression node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// Pairs with the call above through AfterChildrenExpr, so the before and after steps stay
        /// on one family.
        /// </summary>
        [DelegateRequest(826, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAvHierExpression(OraAvHierExpression node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(826, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAvHierExpression(OraAvHierExpression node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 826 is handled by ExitNodeExpr, matching EnterNodeExpr in the generic delegate
        /// above.
        /// </summary>
        [DelegateRequest(826, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAvHierExpression(OraAvHierExpression node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraAvHierExpression

        #region OraAvWindowClause

        #region Visitor Methods

        /// <summary>
        /// OraAvWindowClause (827) goes back to compound handling, while its neighbour
        /// OraAvWindowExpression (828) uses Expr; the clause or expression split decides which
        /// family a node uses.
        /// </summary>
        [DelegateRequest(827, VisitorRequest.Visit)]
        protected virtual void VisitAvWindowClause(OraAvWindowClause node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Before-children for 827 is forwarded to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(827, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAvWindowClause(OraAvWindowClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// After-children for 827 is forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(827, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAvWindowClause(OraAvWindowClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(827, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAvWindowClause(OraAvWindowClause node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Exit for 827 is forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(827, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAvWindowClause(OraAvWindowClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraAvWindowClause

        #region OraAvWindowExpression

        #region Visitor Methods

        /// <summary>
        /// OraAvWindowExpression (828) is treated as an expression, so Visit forwards to VisitExpr
        /// rather than to the compound handler used by the window clause.
        /// </summary>
        [DelegateRequest(828, VisitorRequest.Visit)]
        protected virtual void VisitAvWindowExpression(OraAvWindowExpression node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 828 is forwarded to BeforeChildrenExpr.
        /// </summary>
        [DelegateRequest(828, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAvWindowExpression(OraAvWindowExpression node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// After-children for 828 is forwarded to AfterChildrenExpr.
        /// </summary>
        [DelegateRequest(828, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAvWindowExpression(OraAvWindowExpression node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(828, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAvWindowExpression(OraAvWindowExpression node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 828 is forwarded to ExitNodeExpr.
        /// </summary>
        [DelegateRequest(828, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAvWindowExpression(OraAvWindowExpression node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraAvWindowExpression

        #region OraCursorExpression

        #region Visitor Methods

        /// <summary>
        /// OraCursorExpression (829) joins the Expr family; all five of its phases forward to the
        /// matching Expr handler.
        /// </summary>
        [DelegateRequest(829, VisitorRequest.Visit)]
        protected virtual void VisitCursorExpression(OraCursorExpression node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 829 is forwarded to BeforeChildrenExpr.
        /// </summary>
        [DelegateRequest(829, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorExpression(OraCursorExpression node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// After-children for 829 is forwarded to AfterChildrenExpr.
        /// </summary>
        [DelegateRequest(829, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorExpression(OraCursorExpression node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(829, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorExpression(OraCursorExpression node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 829 is forwarded to ExitNodeExpr.
        /// </summary>
        [DelegateRequest(829, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorExpression(OraCursorExpression node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraCursorExpression

        #region OraIsType

        #region Visitor Methods

        /// <summary>
        /// OraIsType (830) is routed as an expression even though its name lacks the Expression
        /// suffix; its Visit goes to VisitExpr.
        /// </summary>
        [DelegateRequest(830, VisitorRequest.Visit)]
        protected virtual void VisitIsType(OraIsType node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 830 is forwarded to BeforeChildrenExpr.
        /// </summary>
        [DelegateRequest(830, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsType(OraIsType node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// After-children for 830 is forwarded to AfterChildrenExpr.
        /// </summary>
        [DelegateRequest(830, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsType(OraIsType node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(830, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsType(OraIsType node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 830 is forwarded to ExitNodeExpr.
        /// </summary>
        [DelegateRequest(830, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsType(OraIsType node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraIsType

        #region OraLeadLagClause

        #region Visitor Methods

        /// <summary>
        /// OraLeadLagClause (831) uses the plain Compound handlers, unlike its Across and With
        /// variants, which share the LeadLagClauseWithinAcross handlers.
        /// </summary>
        [DelegateRequest(831, VisitorRequest.Visit)]
        protected virtual void VisitLeadLagClause(OraLeadLagClause node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Before-children for 831 is forwarded to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(831, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadLagClause(OraLeadLagClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// After-children for 831 is forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(831, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadLagClause(OraLeadLagClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(831, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadLagClause(OraLeadLagClause node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Exit for 831 is forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(831, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadLagClause(OraLeadLagClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraLeadLagClause

        #region OraLeadLagClauseAcross

        #region Visitor Methods

        /// <summary>
        /// OraLeadLagClauseAcross (832) shares the LeadLagClauseWithinAcross handlers with
        /// OraLeadLagClauseWith (834), so changing those handlers affects both node types in every
        /// phase.
        /// </summary>
        [DelegateRequest(832, VisitorRequest.Visit)]
        protected virtual void VisitLeadLagClauseAcross(OraLeadLagClauseAcross node, TContext ctx) { VisitLeadLagClauseWithinAcross(node, ctx); }

        /// <summary>
        /// Before-children for 832 goes to BeforeChildrenLeadLagClauseWithinAcross.
        /// </summary>
        [DelegateRequest(832, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadLagClauseAcross(OraLeadLagClauseAcross node, TContext ctx) { BeforeChildrenLeadLagClauseWithinAcross(node, ctx); }

        /// <summary>
        /// After-children for 832 goes to AfterChildrenLeadLagClauseWithinAcross.
        /// </summary>
        [DelegateRequest(832, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadLagClauseAcross(OraLeadLagClauseAcross node, TContext ctx) { AfterChildrenLeadLagClauseWithinAcross(node, ctx); }

        // Generic delegates
        [DelegateRequest(832, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadLagClauseAcross(OraLeadLagClauseAcross node, TContext ctx) { EnterNodeLeadLagClauseWithinAcross(node, ctx); }
        
        /// <summary>
        /// Exit for 832 goes to ExitNodeLeadLagClauseWithinAcross, paired with the EnterNode call
        /// above.
        /// </summary>
        [DelegateRequest(832, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadLagClauseAcross(OraLeadLagClauseAcross node, TContext ctx) { ExitNodeLeadLagClauseWithinAcross(node, ctx); }
        #endregion Visitor Methods
        #endregion OraLeadLagClauseAcross

        #region OraAcrossAncestor

        #region Visitor Methods

        /// <summary>
        /// OraAcrossAncestor (833) sits between the two WithinAcross nodes in numbering but uses
        /// the Compound handlers, starting with VisitCompound.
        /// </summary>
        [DelegateRequest(833, VisitorRequest.Visit)]
        protected virtual void VisitAcrossAncestor(OraAcrossAncestor node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Before-children for 833 is forwarded to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(833, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAcrossAncestor(OraAcrossAncestor node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// After-children for 833 is forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(833, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAcrossAncestor(OraAcrossAncestor node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        // Generic delegates
        [DelegateRequest(833, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAcrossAncestor(OraAcrossAncestor node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// Exit for 833 is forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(833, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAcrossAncestor(OraAcrossAncestor node, TContext ctx) { ExitNodeCompound(node, ctx); }
        #endregion Visitor Methods
        #endregion OraAcrossAncestor

        #region OraLeadLagClauseWith

        #region Visitor Methods

        /// <summary>
        /// OraLeadLagClauseWith (834) forwards Visit to the same VisitLeadLagClauseWithinAcross
        /// used by the Across variant; override this method to give the With form its own
        /// behaviour.
        /// </summary>
        [DelegateRequest(834, VisitorRequest.Visit)]
        protected virtual void VisitLeadLagClauseWith(OraLeadLagClauseWith node, TContext ctx) { VisitLeadLagClauseWithinAcross(node, ctx); }

        /// <summary>
        /// Before-children for 834 goes to BeforeChildrenLeadLagClauseWithinAcross.
        /// </summary>
        [DelegateRequest(834, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadLagClauseWith(OraLeadLagClauseWith node, TContext ctx) { BeforeChildrenLeadLagClauseWithinAcross(node, ctx); }

        /// <summary>
        /// After-children for 834 goes to AfterChildrenLeadLagClauseWithinAcross.
        /// </summary>
        [DelegateRequest(834, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadLagClauseWith(OraLeadLagClauseWith node, TContext ctx) { AfterChildrenLeadLagClauseWithinAcross(node, ctx); }

        // Generic delegates
        [DelegateRequest(834, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadLagClauseWith(OraLeadLagClauseWith node, TContext ctx) { EnterNodeLeadLagClauseWithinAcross(node, ctx); }
        
        /// <summary>
        /// Exit for 834 goes to ExitNodeLeadLagClauseWithinAcross.
        /// </summary>
        [DelegateRequest(834, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadLagClauseWith(OraLeadLagClauseWith node, TContext ctx) { ExitNodeLeadLagClauseWithinAcross(node, ctx); }
        #endregion Visitor Methods
        #endregion OraLeadLagClauseWith

        #region OraLeadLagExpression

        #region Visitor Methods

        /// <summary>
        /// OraLeadLagExpression (835) is the expression wrapping the lead/lag clauses above, and it
        /// is routed through the Expr family, starting with VisitExpr.
        /// </summary>
        [DelegateRequest(835, VisitorRequest.Visit)]
        protected virtual void VisitLeadLagExpression(OraLeadLagExpression node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 835 is forwarded to BeforeChildrenExpr.
        /// </summary>
        [DelegateRequest(835, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadLagExpression(OraLeadLagExpression node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// After-children for 835 is forwarded to AfterChildrenExpr.
        /// </summary>
        [DelegateRequest(835, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadLagExpression(OraLeadLagExpression node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(835, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadLagExpression(OraLeadLagExpression node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 835 is forwarded to ExitNodeExpr.
        /// </summary>
        [DelegateRequest(835, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadLagExpression(OraLeadLagExpression node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraLeadLagExpression

        #region OraPlSqlBulkExceptions

        #region Visitor Methods

        /// <summary>
        /// OraPlSqlBulkExceptions (836) is handled as a plain expression through VisitExpr, while
        /// its Count (837) and Index (838) forms go to the PlSqlBulkExceptionsFinal handlers
        /// instead.
        /// </summary>
        [DelegateRequest(836, VisitorRequest.Visit)]
        protected virtual void VisitPlSqlBulkExceptions(OraPlSqlBulkExceptions node, TContext ctx) { VisitExpr(node, ctx); }

        /// <summary>
        /// Before-children for 836 is forwarded to BeforeChildrenExpr.
        /// </summary>
        [DelegateRequest(836, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlBulkExceptions(OraPlSqlBulkExceptions node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// After-children for 836 is forwarded to AfterChildrenExpr.
        /// </summary>
        [DelegateRequest(836, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlBulkExceptions(OraPlSqlBulkExceptions node, TContext ctx) { AfterChildrenExpr(node, ctx); }

        // Generic delegates
        [DelegateRequest(836, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlBulkExceptions(OraPlSqlBulkExceptions node, TContext ctx) { EnterNodeExpr(node, ctx); }
        
        /// <summary>
        /// Exit for 836 is forwarded to ExitNodeExpr.
        /// </summary>
        [DelegateRequest(836, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlBulkExceptions(OraPlSqlBulkExceptions node, TContext ctx) { ExitNodeExpr(node, ctx); }
        #endregion Visitor Methods
        #endregion OraPlSqlBulkExceptions

        #region OraPlSqlBulkExceptionsCount

        #region Visitor Methods

        /// <summary>
        /// OraPlSqlBulkExceptionsCount (837) shares VisitPlSqlBulkExceptionsFinal with the Index
        /// variant, so both take one path in every phase.
        /// </summary>
        [DelegateRequest(837, VisitorRequest.Visit)]
        protected virtual void VisitPlSqlBulkExceptionsCount(OraPlSqlBulkExceptionsCount node, TContext ctx) { VisitPlSqlBulkExceptionsFinal(node, ctx); }

        /// <summary>
        /// Before-children for 837 goes to BeforeChildrenPlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(837, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlBulkExceptionsCount(OraPlSqlBulkExceptionsCount node, TContext ctx) { BeforeChildrenPlSqlBulkExceptionsFinal(node, ctx); }

        /// <summary>
        /// After-children for 837 goes to AfterChildrenPlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(837, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlBulkExceptionsCount(OraPlSqlBulkExceptionsCount node, TContext ctx) { AfterChildrenPlSqlBulkExceptionsFinal(node, ctx); }

        // Generic delegates
        [DelegateRequest(837, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlBulkExceptionsCount(OraPlSqlBulkExceptionsCount node, TContext ctx) { EnterNodePlSqlBulkExceptionsFinal(node, ctx); }
        
        /// <summary>
        /// Exit for 837 goes to ExitNodePlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(837, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlBulkExceptionsCount(OraPlSqlBulkExceptionsCount node, TContext ctx) { ExitNodePlSqlBulkExceptionsFinal(node, ctx); }
        #endregion Visitor Methods
        #endregion OraPlSqlBulkExceptionsCount

        #region OraPlSqlBulkExceptionsIndex

        #region Visitor Methods

        /// <summary>
        /// OraPlSqlBulkExceptionsIndex (838) follows the Count variant exactly; Visit forwards to
        /// VisitPlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(838, VisitorRequest.Visit)]
        protected virtual void VisitPlSqlBulkExceptionsIndex(OraPlSqlBulkExceptionsIndex node, TContext ctx) { VisitPlSqlBulkExceptionsFinal(node, ctx); }

        /// <summary>
        /// Before-children for 838 goes to BeforeChildrenPlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(838, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlBulkExceptionsIndex(OraPlSqlBulkExceptionsIndex node, TContext ctx) { BeforeChildrenPlSqlBulkExceptionsFinal(node, ctx); }

        /// <summary>
        /// After-children for 838 goes to AfterChildrenPlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(838, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlBulkExceptionsIndex(OraPlSqlBulkExceptionsIndex node, TContext ctx) { AfterChildrenPlSqlBulkExceptionsFinal(node, ctx); }

        // Generic delegates
        [DelegateRequest(838, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlBulkExceptionsIndex(OraPlSqlBulkExceptionsIndex node, TContext ctx) { EnterNodePlSqlBulkExceptionsFinal(node, ctx); }
        
        /// <summary>
        /// Exit for 838 goes to ExitNodePlSqlBulkExceptionsFinal.
        /// </summary>
        [DelegateRequest(838, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlBulkExceptionsIndex(OraPlSqlBulkExceptionsIndex node, TContext ctx) { ExitNodePlSqlBulkExceptionsFinal(node, ctx); }
        #endregion Visitor Methods
        #endregion OraPlSqlBulkExceptionsIndex

        #region OraPositionFrom

        #region Visitor Methods

        /// <summary>
        /// OraPositionFrom (839) is treated as a compound node; Visit forwards to VisitCompound.
        /// </summary>
        [DelegateRequest(839, VisitorRequest.Visit)]
        protected virtual void VisitPositionFrom(OraPositionFrom node, TContext ctx) { VisitCompound(node, ctx); }

        /// <summary>
        /// Before-children for 839 is forwarded to BeforeChildrenCompound with the node and context
        /// unchanged.
        /// </summary>
        [DelegateRequest(839, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPositionFrom(OraPositionFrom node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        #endregion Visitor Methods
        #endregion OraPositionFrom
    }
}
