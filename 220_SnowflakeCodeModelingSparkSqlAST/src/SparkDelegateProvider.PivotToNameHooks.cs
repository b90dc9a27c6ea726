using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Class with methods invoked when visiting or transforming SparkNode 
    /// objects.  This class consists of default implementations of methods,
    /// where "recognized" node types have method implementations that call
    /// the "parent" node's method, thereby visiting the whole composite
    /// structure.  The virtual methods can be overridden by derived providers.
    /// </summary>
    public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        #region Generated Provider Methods

        /// <summary>
        /// Visit method for non-terminal SparkPivot.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivot(SparkPivot node, TContext ctx)
        {
            // A pivot enters as a select body clause. An override that does not call the base
            // method stops the general select-body-clause enter logic from running for pivots.
            EnterNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivot.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivot(SparkPivot node, TContext ctx)
        {
            // This exit pairs with the enter above. If one of the two is overridden, keep the
            // other consistent, so that state pushed on enter is popped on exit.
            ExitNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(50, VisitorRequest.Visit)]
        protected virtual void VisitPivotColumnName(SparkPivotColumnName node, TContext ctx)
        {
            // A pivot column name is treated as a pivot column list by default. The node is passed
            // up without a cast, so it must be assignable to the list type.
            VisitPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotColumnName(SparkPivotColumnName node, TContext ctx)
        {
            // The before-children phase is forwarded to the pivot column list hook. Overrides of
            // that list hook also apply here unless this method is overridden.
            BeforeChildrenPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotColumnName(SparkPivotColumnName node, TContext ctx)
        {
            // The after-children phase is forwarded to the pivot column list hook.
            AfterChildrenPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotColumnName(SparkPivotColumnName node, TContext ctx)
        {
            // The enter phase is forwarded to the pivot column list hook. Pair any override with
            // the matching exit hook below.
            EnterNodePivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotColumnName(SparkPivotColumnName node, TContext ctx)
        {
            // The exit phase is forwarded to the pivot column list hook, matching the enter above.
            ExitNodePivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnNameList.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(51, VisitorRequest.Visit)]
        protected virtual void VisitPivotColumnNameList(SparkPivotColumnNameList node, TContext ctx)
        {
            // The name-list form shares the pivot column list hook with the single-name form. A
            // change to that hook affects both node types.
            VisitPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnNameList.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotColumnNameList(SparkPivotColumnNameList node, TContext ctx)
        {
            // The before-children phase is forwarded to the pivot column list hook, as for the
            // single-name form.
            BeforeChildrenPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnNameList.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotColumnNameList(SparkPivotColumnNameList node, TContext ctx)
        {
            // The after-children phase is forwarded to the pivot column list hook.
            AfterChildrenPivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnNameList.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotColumnNameList(SparkPivotColumnNameList node, TContext ctx)
        {
            // The enter phase is forwarded to the pivot column list hook.
            EnterNodePivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotColumnNameList.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotColumnNameList(SparkPivotColumnNameList node, TContext ctx)
        {
            // The exit phase is forwarded to the pivot column list hook, matching the enter above.
            ExitNodePivotColumnList(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotInClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(52, VisitorRequest.Visit)]
        protected virtual void VisitPivotInClause(SparkPivotInClause node, TContext ctx)
        {
            // The IN part of a pivot has no more specific parent hook. It falls back to the
            // generic compound hook, which handles it like any composite node.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotInClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPivotInClause(SparkPivotInClause node, TContext ctx)
        {
            // The before-children phase falls back to the generic compound hook.
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotInClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPivotInClause(SparkPivotInClause node, TContext ctx)
        {
            // The after-children phase falls back to the generic compound hook.
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotInClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePivotInClause(SparkPivotInClause node, TContext ctx)
        {
            // The enter phase falls back to the generic compound hook.
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkPivotInClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePivotInClause(SparkPivotInClause node, TContext ctx)
        {
            // The exit phase falls back to the generic compound hook.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkSelectExceptClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(53, VisitorRequest.Visit)]
        protected virtual void VisitSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
        {
            // The select EXCEPT clause is handled as a select body clause. Overrides of that
            // general hook reach this node unless this method is overridden.
            VisitSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkSelectExceptClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
        {
            // The before-children phase is forwarded to the select body clause hook.
            BeforeChildrenSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkSelectExceptClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
        {
            // The after-children phase is forwarded to the select body clause hook.
            AfterChildrenSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkSelectExceptClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
        {
            // The enter phase is forwarded to the select body clause hook. Keep it paired with the
            // exit hook below.
            EnterNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkSelectExceptClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectExceptClause(SparkSelectExceptClause node, TContext ctx)
        {
            // The exit phase is forwarded to the select body clause hook, matching the enter
            // above.
            ExitNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkFromInSchema.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(54, VisitorRequest.Visit)]
        protected virtual void VisitFromInSchema(SparkFromInSchema node, TContext ctx)
        {
            // The cast chooses the SqlStat overload of the visit hook. The node goes to the
            // generic statement handling rather than to any more specific overload.
            VisitStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkFromInSchema.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromInSchema(SparkFromInSchema node, TContext ctx)
        {
            // The cast chooses the SqlStat overload, so the before-children phase continues at the
            // generic statement level.
            BeforeChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkFromInSchema.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromInSchema(SparkFromInSchema node, TContext ctx)
        {
            // The cast chooses the SqlStat overload for the after-children phase.
            AfterChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkFromInSchema.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromInSchema(SparkFromInSchema node, TContext ctx)
        {
            // The cast chooses the SqlStat overload for the enter phase.
            EnterNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkFromInSchema.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromInSchema(SparkFromInSchema node, TContext ctx)
        {
            // The cast chooses the SqlStat overload for the exit phase.
            ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLikeSqlNameOrRegex.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.Visit)]
        protected virtual void VisitLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
        {
            // The cast routes this node to the SqlStat visit hook. An override here that skips the
            // base call also skips the statement-level handling.
            VisitStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLikeSqlNameOrRegex.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
        {
            // The cast routes the before-children phase to the SqlStat hook.
            BeforeChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLikeSqlNameOrRegex.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
        {
            // The cast routes the after-children phase to the SqlStat hook.
            AfterChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLikeSqlNameOrRegex.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
        {
            // The cast routes the enter phase to the SqlStat hook.
            EnterNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLikeSqlNameOrRegex.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeSqlNameOrRegex(SparkLikeSqlNameOrRegex node, TContext ctx)
        {
            // The cast routes the exit phase to the SqlStat hook.
            ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowFunctions.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.Visit)]
        protected virtual void VisitShowFunctions(SparkShowFunctions node, TContext ctx)
        {
            // The cast sends the node to the SqlStat visit hook, so SHOW FUNCTIONS statements are
            // handled like any other statement by default.
            VisitStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowFunctions.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowFunctions(SparkShowFunctions node, TContext ctx)
        {
            // The cast sends the before-children phase to the SqlStat hook.
            BeforeChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowFunctions.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowFunctions(SparkShowFunctions node, TContext ctx)
        {
            // The cast sends the after-children phase to the SqlStat hook.
            AfterChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowFunctions.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowFunctions(SparkShowFunctions node, TContext ctx)
        {
            // The cast sends the enter phase to the SqlStat hook.
            EnterNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowFunctions.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowFunctions(SparkShowFunctions node, TContext ctx)
        {
            // The cast sends the exit phase to the SqlStat hook.
            ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowTablesViews.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.Visit)]
        protected virtual void VisitShowTablesViews(SparkShowTablesViews node, TContext ctx)
        {
            // The cast sends the node to the SqlStat visit hook, so these statements get the
            // default statement handling.
            VisitStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowTablesViews.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowTablesViews(SparkShowTablesViews node, TContext ctx)
        {
            // The cast sends the before-children phase to the SqlStat hook.
            BeforeChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowTablesViews.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowTablesViews(SparkShowTablesViews node, TContext ctx)
        {
            // The cast sends the after-children phase to the SqlStat hook.
            AfterChildrenStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowTablesViews.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowTablesViews(SparkShowTablesViews node, TContext ctx)
        {
            // The cast sends the enter phase to the SqlStat hook.
            EnterNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkShowTablesViews.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowTablesViews(SparkShowTablesViews node, TContext ctx)
        {
            // The cast sends the exit phase to the SqlStat hook.
            ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkConcatStat.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.Visit)]
        protected virtual void VisitConcatStat(SparkConcatStat node, TContext ctx)
        {
            // The concatenation node is handled by the generic compound hook. Overriding this
            // method without calling the base skips the compound handling for it.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkConcatStat.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConcatStat(SparkConcatStat node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkConcatStat.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConcatStat(SparkConcatStat node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkConcatStat.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConcatStat(SparkConcatStat node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkConcatStat.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConcatStat(SparkConcatStat node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDatabaseProperties.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.Visit)]
        protected virtual void VisitDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
        {
            // Database properties are handled by the generic compound hook by default.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDatabaseProperties.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDatabaseProperties.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDatabaseProperties.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDatabaseProperties.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatabaseProperties(SparkDatabaseProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDeleteStatement.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.Visit)]
        protected virtual void VisitDeleteStatement(SparkDeleteStatement node, TContext ctx)
        {
            // The cast is required. Without it, overload resolution picks this same
            // SparkDeleteStatement method as the most specific match, so the call would recurse
            // into itself with no end. The cast binds it to the SqlDeleteStatement overload, the
            // hook for the more general node.
            VisitDeleteStatement((SqlDeleteStatement)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDeleteStatement.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteStatement(SparkDeleteStatement node, TContext ctx)
        {
            // The cast sends the call to the SqlDeleteStatement overload. A plain call would bind
            // back to this method and recurse without end.
            BeforeChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDeleteStatement.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteStatement(SparkDeleteStatement node, TContext ctx)
        {
            // The cast is needed here as well. With the more specific Spark overload in scope, a
            // call without it would re-enter this method forever.
            AfterChildrenDeleteStatement((SqlDeleteStatement)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDeleteStatement.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteStatement(SparkDeleteStatement node, TContext ctx)
        {
            // The cast selects the general Enter hook for delete statements. If the cast is
            // removed, this method calls itself until the stack overflows.
            EnterNodeDeleteStatement((SqlDeleteStatement)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkDeleteStatement.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteStatement(SparkDeleteStatement node, TContext ctx)
        {
            // The cast keeps the exit chain moving up to SqlDeleteStatement instead of back into
            // this Spark overload.
            ExitNodeDeleteStatement((SqlDeleteStatement)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLateralView.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.Visit)]
        protected virtual void VisitLateralView(SparkLateralView node, TContext ctx)
        {
            // The explicit cast fixes which overload receives the node: the SqlSelectBodyClause
            // hook. Keep the cast if Spark-specific overloads with the same name are added, or the
            // call may bind to one of them.
            VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLateralView.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLateralView(SparkLateralView node, TContext ctx)
        {
            // The cast pins the SqlSelectBodyClause overload, so later Spark overloads with this
            // name cannot capture the call.
            BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLateralView.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLateralView(SparkLateralView node, TContext ctx)
        {
            // The cast pins the SqlSelectBodyClause overload for the after-children phase.
            AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLateralView.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLateralView(SparkLateralView node, TContext ctx)
        {
            // The cast pins the SqlSelectBodyClause overload for the enter phase.
            EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLateralView.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLateralView(SparkLateralView node, TContext ctx)
        {
            // The cast pins the SqlSelectBodyClause overload for the exit phase.
            ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSet.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableSet(SparkLocalVariableSet node, TContext ctx)
        {
            // Both local-variable SET forms end up in the SetItem hook. Logic that is common to
            // SET items belongs there rather than in each Spark hook.
            VisitSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSet.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableSet(SparkLocalVariableSet node, TContext ctx)
        {
            // The before-children phase is forwarded to the SetItem hook.
            BeforeChildrenSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSet.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableSet(SparkLocalVariableSet node, TContext ctx)
        {
            // The after-children phase is forwarded to the SetItem hook.
            AfterChildrenSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSet.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableSet(SparkLocalVariableSet node, TContext ctx)
        {
            // The enter phase is forwarded to the SetItem hook. Pair any override with the
            // matching exit hook.
            EnterNodeSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSet.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableSet(SparkLocalVariableSet node, TContext ctx)
        {
            // The exit phase is forwarded to the SetItem hook.
            ExitNodeSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSetParen.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableSetParen(SparkLocalVariableSetParen node, TContext ctx)
        {
            // The parenthesised form shares the SetItem hook with the plain form above. A change
            // to that hook affects both.
            VisitSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSetParen.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableSetParen(SparkLocalVariableSetParen node, TContext ctx)
        {
            // The before-children phase is forwarded to the SetItem hook.
            BeforeChildrenSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSetParen.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableSetParen(SparkLocalVariableSetParen node, TContext ctx)
        {
            // The after-children phase is forwarded to the SetItem hook.
            AfterChildrenSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSetParen.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableSetParen(SparkLocalVariableSetParen node, TContext ctx)
        {
            // The enter phase is forwarded to the SetItem hook.
            EnterNodeSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkLocalVariableSetParen.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableSetParen(SparkLocalVariableSetParen node, TContext ctx)
        {
            // The exit phase is forwarded to the SetItem hook.
            ExitNodeSetItem(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkMaskClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.Visit)]
        protected virtual void VisitMaskClause(SparkMaskClause node, TContext ctx)
        {
            // The mask clause is handled by the generic compound hook by default.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkMaskClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaskClause(SparkMaskClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkMaskClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaskClause(SparkMaskClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkMaskClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaskClause(SparkMaskClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkMaskClause.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaskClause(SparkMaskClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(65, VisitorRequest.Visit)]
        protected virtual void VisitName(SparkName node, TContext ctx)
        {
            // The cast is required because this Spark overload and the SqlName overload share a
            // name. A plain call resolves to this method and recurses without end.
            VisitName((SqlName)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(SparkName node, TContext ctx)
        {
            // The cast binds the call to the SqlName overload. Dropping it makes the method call
            // itself forever.
            BeforeChildrenName((SqlName)node, ctx);
        }
        /// <summary>
        /// Visit method for non-terminal SparkName.  This
        /// method will, by default, visit the node's children.
        /// It can be overridden in a derived SparkDelegateProvider to
        /// implement specific behavior.
        /// </summary>
        [DelegateRequest(65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(SparkName node, TContext ctx)
        {
            // The cast passes the node on to the general SqlName hook. Without it, the call
            // resolves back to this method and never returns.
            AfterChildrenName((SqlName)node, ctx);
        }

        #endregion Generated Provider Methods
    }
}
