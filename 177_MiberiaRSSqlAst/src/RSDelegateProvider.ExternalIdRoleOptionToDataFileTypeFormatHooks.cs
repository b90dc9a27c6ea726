/*
 * Supplies the visitor hooks for a batch of RS syntax-tree node types, each marked with a
 * DelegateRequest attribute that pairs the constant 2 with a per-type number and a VisitorRequest
 * kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). No hook has behavior of its
 * own: each passes the node and context to a broader category hook. The categories are Compound,
 * Expr, Stat, DataDefinitionLanguage and TableFactor, and two node types instead go to the
 * same-named inherited member of PgDelegateProvider. A subclass can change one node type by
 * overriding its hook, or a whole category by overriding the category hook. These methods keep no
 * state and hand the TContext object on unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {

        /// <summary>
        /// Every hook for one node type here has the same second attribute number, and each later
        /// type takes the next one. In this batch 102 is the unpivot clause, 103 the external-id
        /// option, and so on up to 117 for the data-file type format.
        /// </summary>
        [DelegateRequest(2, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnpivotObjectClause(RSUnpivotObjectClause node, TContext ctx)
        {
            // Treats an unpivot object clause as a table factor on entry. A subclass override of
            // EnterNodeTableFactor therefore also reaches unpivot clauses, unless this hook is
            // overridden as well.
            EnterNodeTableFactor(node, ctx);
            return;
        }

        [DelegateRequest(2, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnpivotObjectClause(RSUnpivotObjectClause node, TContext ctx)
        {
            // Mirrors the entry hook through ExitNodeTableFactor. If a subclass overrides only one
            // of this pair, an unpivot clause is entered by one piece of logic and exited by
            // another.
            ExitNodeTableFactor(node, ctx);
            return;
        }

        /// <summary>
        /// For the external-id role option (number 103), all five hooks pass the node to the
        /// matching Compound hook. The option is therefore walked exactly like any generic compound
        /// node.
        /// </summary>
        [DelegateRequest(2, 103, VisitorRequest.Visit)]
        protected virtual void VisitExternalIdRoleOption(RSExternalIdRoleOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalIdRoleOption(RSExternalIdRoleOption node, TContext ctx)
        {
            // Before- and after-children both go to the Compound pair. Whatever
            // BeforeChildrenCompound prepares for the children is undone by AfterChildrenCompound
            // for this node too; overriding just one side breaks that pairing.
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalIdRoleOption(RSExternalIdRoleOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalIdRoleOption(RSExternalIdRoleOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalIdRoleOption(RSExternalIdRoleOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The session-timeout role option (number 104) uses the same compound routing as the
        /// external-id option. It has no timeout-specific handling at this level.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.Visit)]
        protected virtual void VisitSessionTimeoutRoleOption(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionTimeoutRoleOption(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionTimeoutRoleOption(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionTimeoutRoleOption(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            // Entry and exit go to EnterNodeCompound and ExitNodeCompound. A subclass that needs
            // to react to a session-timeout option in particular must override these hooks rather
            // than the Compound ones, which would affect every compound node.
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionTimeoutRoleOption(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The syslog role option (number 105) is also handled purely as a compound node through
        /// all five hooks.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.Visit)]
        protected virtual void VisitSyslogRoleOption(RSSyslogRoleOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSyslogRoleOption(RSSyslogRoleOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSyslogRoleOption(RSSyslogRoleOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSyslogRoleOption(RSSyslogRoleOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSyslogRoleOption(RSSyslogRoleOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// For the with-role option (number 106), every hook calls the same-named inherited member
        /// through base instead of a category hook. This node keeps whatever handling
        /// PgDelegateProvider gives it.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.Visit)]
        protected virtual void VisitWithRoleOption(RSWithRoleOption node, TContext ctx)
        {
            // The base qualifier is required. Without it, C# overload resolution prefers this
            // method, declared in the derived class and applicable to an RSWithRoleOption
            // argument, so the call would invoke itself and recurse until the stack overflows.
            base.VisitWithRoleOption(node, ctx);
            return;
        }

        [DelegateRequest(2, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithRoleOption(RSWithRoleOption node, TContext ctx)
        {
            // The same base qualifier is needed here, and in the after-children, enter and exit
            // hooks below, for the same self-recursion reason.
            base.BeforeChildrenWithRoleOption(node, ctx);
            return;
        }

        [DelegateRequest(2, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithRoleOption(RSWithRoleOption node, TContext ctx)
        {
            base.AfterChildrenWithRoleOption(node, ctx);
            return;
        }

        [DelegateRequest(2, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithRoleOption(RSWithRoleOption node, TContext ctx)
        {
            base.EnterNodeWithRoleOption(node, ctx);
            return;
        }

        [DelegateRequest(2, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithRoleOption(RSWithRoleOption node, TContext ctx)
        {
            base.ExitNodeWithRoleOption(node, ctx);
            return;
        }

        /// <summary>
        /// The ALL keyword expression (number 107) is routed to the Expr hooks rather than
        /// Compound. Expression-level handling in a subclass therefore covers it automatically.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.Visit)]
        protected virtual void VisitAllKeywordExpr(RSAllKeywordExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllKeywordExpr(RSAllKeywordExpr node, TContext ctx)
        {
            // Passes to BeforeChildrenExpr, so any expression-specific setup before the children
            // are walked applies to this node as well.
            BeforeChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllKeywordExpr(RSAllKeywordExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllKeywordExpr(RSAllKeywordExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllKeywordExpr(RSAllKeywordExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
            return;
        }

        /// <summary>
        /// The analyze statement (number 108), like the with-role option, defers to
        /// PgDelegateProvider's same-named members through base. It is not routed to the Stat hooks
        /// here.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeStatement(RSAnalyzeStatement node, TContext ctx)
        {
            // Calling without base would resolve to this very method and recurse without end. The
            // base qualifier picks the inherited member on PgDelegateProvider.
            base.VisitAnalyzeStatement(node, ctx);
            return;
        }

        [DelegateRequest(2, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeStatement(RSAnalyzeStatement node, TContext ctx)
        {
            base.BeforeChildrenAnalyzeStatement(node, ctx);
            return;
        }

        [DelegateRequest(2, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeStatement(RSAnalyzeStatement node, TContext ctx)
        {
            base.AfterChildrenAnalyzeStatement(node, ctx);
            return;
        }

        [DelegateRequest(2, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeStatement(RSAnalyzeStatement node, TContext ctx)
        {
            // The entry and exit hooks also use base, so all five hooks of this node stay
            // consistent with the PostgreSQL provider's handling.
            base.EnterNodeAnalyzeStatement(node, ctx);
            return;
        }

        [DelegateRequest(2, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeStatement(RSAnalyzeStatement node, TContext ctx)
        {
            base.ExitNodeAnalyzeStatement(node, ctx);
            return;
        }

        /// <summary>
        /// The approximate count function (number 109) is treated as an expression in all hooks. It
        /// reaches the same Expr logic as other expression nodes rather than a function-specific
        /// path.
        /// </summary>
        [DelegateRequest(2, 109, VisitorRequest.Visit)]
        protected virtual void VisitApproximateCountFunction(RSApproximateCountFunction node, TContext ctx)
        {
            VisitExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenApproximateCountFunction(RSApproximateCountFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenApproximateCountFunction(RSApproximateCountFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeApproximateCountFunction(RSApproximateCountFunction node, TContext ctx)
        {
            // Enter and exit go through EnterNodeExpr and ExitNodeExpr. Overriding one of those
            // changes the behavior for every node routed there in this file: the ALL keyword
            // expression and both approximate functions.
            EnterNodeExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeApproximateCountFunction(RSApproximateCountFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
            return;
        }

        /// <summary>
        /// The approximate percentile-disc function (number 110) follows the same expression
        /// routing as the approximate count function.
        /// </summary>
        [DelegateRequest(2, 110, VisitorRequest.Visit)]
        protected virtual void VisitApproximatePercentileDiscFunction(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            VisitExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenApproximatePercentileDiscFunction(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenApproximatePercentileDiscFunction(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            // After-children goes to AfterChildrenExpr, pairing with the before-children call
            // above so the Expr setup and teardown stay matched for this node.
            AfterChildrenExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeApproximatePercentileDiscFunction(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
            return;
        }

        [DelegateRequest(2, 110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeApproximatePercentileDiscFunction(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
            return;
        }

        /// <summary>
        /// The at-attribute alias (number 111) is handled as a compound node in all five hooks.
        /// </summary>
        [DelegateRequest(2, 111, VisitorRequest.Visit)]
        protected virtual void VisitAtAttributeAlias(RSAtAttributeAlias node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtAttributeAlias(RSAtAttributeAlias node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtAttributeAlias(RSAtAttributeAlias node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtAttributeAlias(RSAtAttributeAlias node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtAttributeAlias(RSAtAttributeAlias node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The back-up option (number 112) is handled as a compound node in all five hooks.
        /// </summary>
        [DelegateRequest(2, 112, VisitorRequest.Visit)]
        protected virtual void VisitBackUpOption(RSBackUpOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBackUpOption(RSBackUpOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBackUpOption(RSBackUpOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBackUpOption(RSBackUpOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBackUpOption(RSBackUpOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The cancel command (number 113) is routed to the Stat hooks, so it is walked like any
        /// statement. A subclass hook on statements will see it.
        /// </summary>
        [DelegateRequest(2, 113, VisitorRequest.Visit)]
        protected virtual void VisitCancelCommand(RSCancelCommand node, TContext ctx)
        {
            VisitStat(node, ctx);
            return;
        }

        [DelegateRequest(2, 113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCancelCommand(RSCancelCommand node, TContext ctx)
        {
            // Before- and after-children both use the Stat pair, keeping statement-level setup and
            // teardown balanced around this command's children.
            BeforeChildrenStat(node, ctx);
            return;
        }

        [DelegateRequest(2, 113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCancelCommand(RSCancelCommand node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
            return;
        }

        [DelegateRequest(2, 113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCancelCommand(RSCancelCommand node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
            return;
        }

        [DelegateRequest(2, 113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCancelCommand(RSCancelCommand node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
            return;
        }

        /// <summary>
        /// The continue-or-exit handler (number 114) is treated as a compound node, not as a
        /// statement, even though it sits in procedural code.
        /// </summary>
        [DelegateRequest(2, 114, VisitorRequest.Visit)]
        protected virtual void VisitContinueOrExitHandler(RSContinueOrExitHandler node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinueOrExitHandler(RSContinueOrExitHandler node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinueOrExitHandler(RSContinueOrExitHandler node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinueOrExitHandler(RSContinueOrExitHandler node, TContext ctx)
        {
            // Entry and exit go through the Compound pair. Subclass logic that only looks at
            // statements through the Stat hooks will not see this handler.
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinueOrExitHandler(RSContinueOrExitHandler node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The create-identity-provider node (number 115) goes to the DataDefinitionLanguage hooks.
        /// Any handling a subclass adds for data-definition nodes covers it too.
        /// </summary>
        [DelegateRequest(2, 115, VisitorRequest.Visit)]
        protected virtual void VisitCreateIdentityProvider(RSCreateIdentityProvider node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
            return;
        }

        [DelegateRequest(2, 115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIdentityProvider(RSCreateIdentityProvider node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
            return;
        }

        [DelegateRequest(2, 115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIdentityProvider(RSCreateIdentityProvider node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
            return;
        }

        [DelegateRequest(2, 115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIdentityProvider(RSCreateIdentityProvider node, TContext ctx)
        {
            // Enter and exit use EnterNodeDataDefinitionLanguage and
            // ExitNodeDataDefinitionLanguage. Overriding both keeps entry and exit consistent for
            // this node.
            EnterNodeDataDefinitionLanguage(node, ctx);
            return;
        }

        [DelegateRequest(2, 115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIdentityProvider(RSCreateIdentityProvider node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
            return;
        }

        /// <summary>
        /// The data-file input format (number 116) is handled as a compound node in all five hooks.
        /// </summary>
        [DelegateRequest(2, 116, VisitorRequest.Visit)]
        protected virtual void VisitDataFileInputFormat(RSDataFileInputFormat node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataFileInputFormat(RSDataFileInputFormat node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataFileInputFormat(RSDataFileInputFormat node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataFileInputFormat(RSDataFileInputFormat node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataFileInputFormat(RSDataFileInputFormat node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
            return;
        }

        /// <summary>
        /// The data-file type format (number 117) forwards its visit and before-children hooks to
        /// the Compound counterparts, like the other format and option nodes in this file.
        /// </summary>
        [DelegateRequest(2, 117, VisitorRequest.Visit)]
        protected virtual void VisitDataFileTypeFormat(RSDataFileTypeFormat node, TContext ctx)
        {
            VisitCompound(node, ctx);
            return;
        }

        [DelegateRequest(2, 117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataFileTypeFormat(RSDataFileTypeFormat node, TContext ctx)
        {
            // Before-children goes to BeforeChildrenCompound, so compound setup applies before
            // this node's children are walked.
            BeforeChildrenCompound(node, ctx);
            return;
        }
    }
}
