/*
 * Routes traversal callbacks for ALTER statements, keyword nodes and the assign operator to a
 * shared handler for each node category, so a subclass can react to a whole family of nodes by
 * overriding one method. Every method here carries a DelegateRequest attribute naming a visitor
 * request (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Each one passes its node
 * and context unchanged to the category method for that same request: alter nodes go to the
 * AlterStatement hooks, keyword nodes to the Keyword hooks, and SqlAssignOperator to the Operator
 * hooks. None of these methods keeps state, so anything a handler records must travel through ctx.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The SqlAlterSynonym hooks forward to the AlterStatement hook for the same request, so a
        /// subclass that overrides only AfterChildrenAlterStatement also sees synonym nodes. If a
        /// subclass overrides this method without calling base, that forwarding stops for
        /// SqlAlterSynonym only.
        /// </summary>
        [DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSynonym(SqlAlterSynonym node, TContext ctx)
        {
            // The call goes through this and is virtual, so a subclass override of
            // AfterChildrenAlterStatement runs here even though this method is defined in the base
            // class.
            this.AfterChildrenAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSynonym(SqlAlterSynonym node, TContext ctx)
        {
            this.EnterNodeAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSynonym(SqlAlterSynonym node, TContext ctx)
        {
            this.ExitNodeAlterStatement(node, ctx);
        }

        /// <summary>
        /// All five SqlAlterTableStatement hooks share the second attribute argument 36, while the
        /// synonym hooks use 35 and the view hooks 37. Every group in this file keeps one number
        /// across its hooks, so an edited hook should keep its group's number.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableStatement(SqlAlterTableStatement node, TContext ctx)
        {
            // The node is passed on unchanged with no null check, so VisitAlterStatement decides
            // what happens with a null node.
            this.VisitAlterStatement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren maps only to BeforeChildrenAlterStatement and never to another request's
        /// hook; request names match one to one throughout this forwarding.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableStatement(SqlAlterTableStatement node, TContext ctx)
        {
            this.BeforeChildrenAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableStatement(SqlAlterTableStatement node, TContext ctx)
        {
            this.AfterChildrenAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableStatement(SqlAlterTableStatement node, TContext ctx)
        {
            this.EnterNodeAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableStatement(SqlAlterTableStatement node, TContext ctx)
        {
            this.ExitNodeAlterStatement(node, ctx);
        }

        /// <summary>
        /// Apart from the node type, the view hooks have the same shape as the table hooks. The
        /// shared AlterStatement handlers therefore cannot tell a view alteration from a table
        /// alteration unless they check the node's runtime type themselves.
        /// </summary>
        [DelegateRequest(0, 37, VisitorRequest.Visit)]
        protected virtual void VisitAlterViewStatement(SqlAlterViewStatement node, TContext ctx)
        {
            this.VisitAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterViewStatement(SqlAlterViewStatement node, TContext ctx)
        {
            this.BeforeChildrenAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterViewStatement(SqlAlterViewStatement node, TContext ctx)
        {
            this.AfterChildrenAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterViewStatement(SqlAlterViewStatement node, TContext ctx)
        {
            this.EnterNodeAlterStatement(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterViewStatement(SqlAlterViewStatement node, TContext ctx)
        {
            this.ExitNodeAlterStatement(node, ctx);
        }

        /// <summary>
        /// Keyword groups begin here. Each keyword node type forwards its hooks to VisitKeyword,
        /// BeforeChildrenKeyword, AfterChildrenKeyword, EnterNodeKeyword or ExitNodeKeyword, so one
        /// override of a Keyword hook covers every keyword hook below that a subclass has not
        /// overridden itself.
        /// </summary>
        [DelegateRequest(0, 891, VisitorRequest.Visit)]
        protected virtual void VisitActionKeyword(SqlActionKeyword node, TContext ctx)
        {
            // ctx is passed straight through. If TContext is a reference type, changes the keyword
            // handler makes are visible to the caller; a value-type context is copied at each
            // call, and such changes are lost.
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 891, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionKeyword(SqlActionKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 891, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionKeyword(SqlActionKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 891, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionKeyword(SqlActionKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 891, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionKeyword(SqlActionKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// A subclass that adds behaviour for SqlAlterActionKeyword here should call
        /// base.VisitAlterActionKeyword to keep the shared VisitKeyword handling; without it, that
        /// handling is skipped for this node type only.
        /// </summary>
        [DelegateRequest(0, 892, VisitorRequest.Visit)]
        protected virtual void VisitAlterActionKeyword(SqlAlterActionKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 892, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterActionKeyword(SqlAlterActionKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 892, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterActionKeyword(SqlAlterActionKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 892, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterActionKeyword(SqlAlterActionKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 892, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterActionKeyword(SqlAlterActionKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The first attribute argument is 0 on every hook in this file; only the second argument
        /// and the request differ between methods.
        /// </summary>
        [DelegateRequest(0, 893, VisitorRequest.Visit)]
        protected virtual void VisitAlterModifyKeyword(SqlAlterModifyKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 893, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterModifyKeyword(SqlAlterModifyKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 893, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterModifyKeyword(SqlAlterModifyKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 893, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterModifyKeyword(SqlAlterModifyKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 893, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterModifyKeyword(SqlAlterModifyKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// These hooks return void, so they cannot hand a result back to their caller. Any outcome
        /// must be stored in ctx or in fields of the subclass.
        /// </summary>
        [DelegateRequest(0, 894, VisitorRequest.Visit)]
        protected virtual void VisitAlterRenameElementKeyword(SqlAlterRenameElementKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 894, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterRenameElementKeyword(SqlAlterRenameElementKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 894, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterRenameElementKeyword(SqlAlterRenameElementKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 894, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterRenameElementKeyword(SqlAlterRenameElementKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 894, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterRenameElementKeyword(SqlAlterRenameElementKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlAndKeyword and SqlAndOrKeyword both reach the same VisitKeyword, so a Keyword handler
        /// that must tell them apart has to check the node's type. Overriding VisitAndKeyword is
        /// the narrower way to act on SqlAndKeyword alone.
        /// </summary>
        [DelegateRequest(0, 895, VisitorRequest.Visit)]
        protected virtual void VisitAndKeyword(SqlAndKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 895, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAndKeyword(SqlAndKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 895, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAndKeyword(SqlAndKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 895, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAndKeyword(SqlAndKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 895, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAndKeyword(SqlAndKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 896, VisitorRequest.Visit)]
        protected virtual void VisitAndOrKeyword(SqlAndOrKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 896, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAndOrKeyword(SqlAndOrKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 896, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAndOrKeyword(SqlAndOrKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a pair for each node, and both forward to the matching
        /// Keyword pair. A subclass that overrides only one of them for SqlAndOrKeyword without
        /// calling base leaves EnterNodeKeyword and ExitNodeKeyword unbalanced for this node type.
        /// </summary>
        [DelegateRequest(0, 896, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAndOrKeyword(SqlAndOrKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 896, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAndOrKeyword(SqlAndOrKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The Visit hook for SqlAsIsKeyword does nothing by itself. Removing the forwarding call
        /// would silently drop VisitKeyword for this node type, while its other hooks still reach
        /// the Keyword methods.
        /// </summary>
        [DelegateRequest(0, 897, VisitorRequest.Visit)]
        protected virtual void VisitAsIsKeyword(SqlAsIsKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 897, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsIsKeyword(SqlAsIsKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 897, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsIsKeyword(SqlAsIsKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 897, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsIsKeyword(SqlAsIsKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 897, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsIsKeyword(SqlAsIsKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlAssignOperator is the only group in this file routed to the Operator hooks instead of
        /// Keyword hooks. Keyword handlers never receive it through these methods, but Operator
        /// overrides do.
        /// </summary>
        [DelegateRequest(0, 898, VisitorRequest.Visit)]
        protected virtual void VisitAssignOperator(SqlAssignOperator node, TContext ctx)
        {
            // This call compiles only because VisitOperator's parameter accepts SqlAssignOperator.
            // If that stops being true, these five forwarding calls are where the build fails.
            this.VisitOperator(node, ctx);
        }

        [DelegateRequest(0, 898, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignOperator(SqlAssignOperator node, TContext ctx)
        {
            this.BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(0, 898, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignOperator(SqlAssignOperator node, TContext ctx)
        {
            this.AfterChildrenOperator(node, ctx);
        }

        [DelegateRequest(0, 898, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignOperator(SqlAssignOperator node, TContext ctx)
        {
            this.EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(0, 898, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignOperator(SqlAssignOperator node, TContext ctx)
        {
            this.ExitNodeOperator(node, ctx);
        }

        /// <summary>
        /// SqlBeginStartKeyword follows the standard pattern. A subclass can narrow handling to a
        /// single request of this node, such as BeforeChildren, and leave the other requests on the
        /// Keyword path.
        /// </summary>
        [DelegateRequest(0, 899, VisitorRequest.Visit)]
        protected virtual void VisitBeginStartKeyword(SqlBeginStartKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 899, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBeginStartKeyword(SqlBeginStartKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 899, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBeginStartKeyword(SqlBeginStartKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 899, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBeginStartKeyword(SqlBeginStartKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 899, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBeginStartKeyword(SqlBeginStartKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Because these hooks are protected, only the class and its subclasses can call them
        /// directly.
        /// </summary>
        [DelegateRequest(0, 900, VisitorRequest.Visit)]
        protected virtual void VisitBernoulliSystemKeyword(SqlBernoulliSystemKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 900, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBernoulliSystemKeyword(SqlBernoulliSystemKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 900, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBernoulliSystemKeyword(SqlBernoulliSystemKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 900, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBernoulliSystemKeyword(SqlBernoulliSystemKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 900, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBernoulliSystemKeyword(SqlBernoulliSystemKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The class is abstract, so these forwards run only inside a concrete subclass. That
        /// subclass decides, hook by hook, whether SqlCascadeRestrictKeyword gets the general
        /// Keyword behaviour or its own.
        /// </summary>
        [DelegateRequest(0, 901, VisitorRequest.Visit)]
        protected virtual void VisitCascadeRestrictKeyword(SqlCascadeRestrictKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 901, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCascadeRestrictKeyword(SqlCascadeRestrictKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 901, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCascadeRestrictKeyword(SqlCascadeRestrictKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 901, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCascadeRestrictKeyword(SqlCascadeRestrictKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 901, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCascadeRestrictKeyword(SqlCascadeRestrictKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 902, VisitorRequest.Visit)]
        protected virtual void VisitCharCharacterKeyword(SqlCharCharacterKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 902, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharCharacterKeyword(SqlCharCharacterKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 902, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharCharacterKeyword(SqlCharCharacterKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 902, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharCharacterKeyword(SqlCharCharacterKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>
        /// For this node type, ExitNodeKeyword is reached only through this hook. An override here
        /// that skips base also skips whatever a subclass put into ExitNodeKeyword for
        /// SqlCharCharacterKeyword.
        /// </summary>
        [DelegateRequest(0, 902, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharCharacterKeyword(SqlCharCharacterKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Every keyword group repeats the same forwarding bodies. A change to keyword handling
        /// belongs in the Keyword hooks rather than in each group, so all keyword types pick it up
        /// at once.
        /// </summary>
        [DelegateRequest(0, 903, VisitorRequest.Visit)]
        protected virtual void VisitColumnKeyword(SqlColumnKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 903, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnKeyword(SqlColumnKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 903, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnKeyword(SqlColumnKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 903, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnKeyword(SqlColumnKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 903, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnKeyword(SqlColumnKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 904, VisitorRequest.Visit)]
        protected virtual void VisitComputationalOperationKeyword(SqlComputationalOperationKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 904, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputationalOperationKeyword(SqlComputationalOperationKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// These hooks add no ordering of their own. The dispatcher decides when each request fires
        /// relative to the others; this method only relays the AfterChildren request to
        /// AfterChildrenKeyword.
        /// </summary>
        [DelegateRequest(0, 904, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputationalOperationKeyword(SqlComputationalOperationKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 904, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputationalOperationKeyword(SqlComputationalOperationKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 904, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputationalOperationKeyword(SqlComputationalOperationKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 905, VisitorRequest.Visit)]
        protected virtual void VisitConditionalUnconditionalKeyword(SqlConditionalUnconditionalKeyword node, TContext ctx)
        {
            // The forwarding has no try block, so an exception from VisitKeyword passes straight
            // out of this method to whatever invoked the hook.
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 905, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionalUnconditionalKeyword(SqlConditionalUnconditionalKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 905, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionalUnconditionalKeyword(SqlConditionalUnconditionalKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 905, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionalUnconditionalKeyword(SqlConditionalUnconditionalKeyword node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 905, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConditionalUnconditionalKeyword(SqlConditionalUnconditionalKeyword node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlConditionHandlerKeyword uses the same one-to-one relay as the other keyword groups:
        /// the request in each attribute matches the Keyword method that is called. Handlers
        /// written against the Keyword family therefore behave the same for this node type.
        /// </summary>
        [DelegateRequest(0, 906, VisitorRequest.Visit)]
        protected virtual void VisitConditionHandlerKeyword(SqlConditionHandlerKeyword node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 906, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionHandlerKeyword(SqlConditionHandlerKeyword node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 906, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionHandlerKeyword(SqlConditionHandlerKeyword node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 906, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionHandlerKeyword(SqlConditionHandlerKeyword node, TContext ctx)
        {
            // EnterNodeKeyword receives the node typed here as SqlConditionHandlerKeyword. A
            // subclass can override EnterNodeConditionHandlerKeyword to work with the specific
            // type without casting, or override EnterNodeKeyword to handle this node together with
            // other keywords.
            this.EnterNodeKeyword(node, ctx);
        }
    }
}
