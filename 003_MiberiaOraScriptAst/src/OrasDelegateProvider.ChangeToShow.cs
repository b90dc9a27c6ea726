/*
 * Gives a set of script node types their own visitor handlers, one per traversal phase. Each
 * handler passes the node and the context on to the handler for the same phase of a broader
 * category. Commands such as change, clear, column, compute, define, host, prompt, remark, set and
 * show, along with the exit clause, go to the script top-level command handlers. Clause, argument,
 * option and literal nodes go to the compound handlers. Each method is tagged with a
 * DelegateRequest attribute whose third argument names its phase from
 * Zenletia.Common.Visitor.VisitorRequest, and whose second argument is the same for every handler
 * of one node type. Every handler is protected virtual, so a subclass can take over one node type
 * in one phase while all the others keep falling back to the category handlers.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Script.Ast
{
    
    public abstract partial class OrasDelegateProvider<TContext> : Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
    {
        /// <summary>
        /// Every OrasChange handler shown here forwards to the top-level-command group. Unless a
        /// subclass overrides it, a change node is processed exactly like any other script command.
        /// All of them share the second attribute argument 51.
        /// </summary>
        [DelegateRequest(2, 51, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenChange(OrasChange node, TContext ctx)
		{
		    // The phase is kept intact: AfterChildren forwards only to AfterChildren. Whatever the
		    // command handler does once the children are done therefore also runs for change
		    // nodes. Routing it to another phase would run that logic at the wrong point in the
		    // walk.
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 51, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeChange(OrasChange node, TContext ctx)
		{
		    // Overriding this method without calling base stops EnterNodeScriptTopLevelCommand
		    // from running for change nodes. The other phases of the same node still forward,
		    // because each phase is a separate virtual method.
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 51, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeChange(OrasChange node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasClear handlers all use 52 and also route to the top-level-command group, the
        /// same category as change.
        /// </summary>
        [DelegateRequest(2, 52, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitClear(OrasClear node, TContext ctx)
		{
		    // Traced through the code: when the visitor reaches an OrasClear in the Visit phase,
		    // it runs VisitClear, which calls VisitScriptTopLevelCommand with the same node and
		    // the same ctx. A subclass that overrides only the category method therefore still
		    // sees clear nodes.
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 52, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClear(OrasClear node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 52, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClear(OrasClear node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 52, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClear(OrasClear node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 52, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClear(OrasClear node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// OrasClearClause is the first type in this group whose handlers go to the compound
        /// category rather than the command category. An override of the command handlers never
        /// sees clear clause nodes, even though a clear command and its clause may sit close
        /// together in the tree.
        /// </summary>
        [DelegateRequest(2, 53, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitClearClause(OrasClearClause node, TContext ctx)
		{
		    // The ctx object is passed through unchanged, so any state a compound handler builds
		    // up during the walk is shared with the handlers of the clause's neighbours.
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 53, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClearClause(OrasClearClause node, TContext ctx)
		{
		    // BeforeChildren forwards to BeforeChildrenCompound, so the compound hook still runs
		    // before this clause's children are visited.
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 53, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClearClause(OrasClearClause node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 53, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClearClause(OrasClearClause node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 53, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClearClause(OrasClearClause node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasColumn handlers use 54 and route to the command category. A column node
        /// therefore falls under the same overridden command behaviour as set or show.
        /// </summary>
        [DelegateRequest(2, 54, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitColumn(OrasColumn node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 54, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumn(OrasColumn node, TContext ctx)
		{
		    // Only the node's static type differs from the category call. The argument is passed
		    // as is, and the category handler receives the concrete OrasColumn object.
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 54, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumn(OrasColumn node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 54, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumn(OrasColumn node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 54, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumn(OrasColumn node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasCompute handlers use 55. Like every command-category type here, all five phases
        /// of this type map one to one onto the five ScriptTopLevelCommand phases.
        /// </summary>
        [DelegateRequest(2, 55, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCompute(OrasCompute node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 55, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompute(OrasCompute node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 55, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompute(OrasCompute node, TContext ctx)
		{
		    // If a subclass overrides AfterChildrenScriptTopLevelCommand, that override also runs
		    // here for compute nodes, unless this method is itself overridden without a base call.
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 55, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompute(OrasCompute node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 55, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompute(OrasCompute node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasContinueClause handlers use 56 and go to the compound category, so they share
        /// behaviour with the other clause nodes rather than with the commands.
        /// </summary>
        [DelegateRequest(2, 56, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitContinueClause(OrasContinueClause node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 56, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinueClause(OrasContinueClause node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 56, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinueClause(OrasContinueClause node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 56, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinueClause(OrasContinueClause node, TContext ctx)
		{
		    // EnterNode and ExitNode are forwarded separately from BeforeChildren and
		    // AfterChildren. Each one reaches only the matching compound hook, so the four points
		    // around a node remain distinct for subclasses.
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 56, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinueClause(OrasContinueClause node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasDefine handlers use 57 and route to the command category.
        /// </summary>
        [DelegateRequest(2, 57, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDefine(OrasDefine node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 57, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefine(OrasDefine node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 57, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefine(OrasDefine node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 57, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefine(OrasDefine node, TContext ctx)
		{
		    // A subclass that needs something extra for define nodes on entry can override this
		    // method and call base first. Doing so keeps the shared command behaviour and adds to
		    // it.
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 57, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefine(OrasDefine node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasExitClause handlers use 58. Unlike the other clause types in this file, they
        /// forward to the top-level-command handlers, not the compound handlers. An exit clause
        /// node is therefore handled as a command.
        /// </summary>
        [DelegateRequest(2, 58, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExitClause(OrasExitClause node, TContext ctx)
		{
		    // Worked case: a subclass overriding VisitScriptTopLevelCommand is reached for an
		    // OrasExitClause node through this call. For an OrasExitClauseArgument node, the path
		    // goes instead to VisitCompound.
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 58, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitClause(OrasExitClause node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 58, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitClause(OrasExitClause node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 58, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitClause(OrasExitClause node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 58, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitClause(OrasExitClause node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasExitClauseArgument handlers use 59 and go to the compound category. They are
        /// split from their parent exit clause, which uses the command category.
        /// </summary>
        [DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExitClauseArgument(OrasExitClauseArgument node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitClauseArgument(OrasExitClauseArgument node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitClauseArgument(OrasExitClauseArgument node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitClauseArgument(OrasExitClauseArgument node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitClauseArgument(OrasExitClauseArgument node, TContext ctx)
		{
		    // ExitNode is forwarded last for this type. Any tidy-up that a compound ExitNode
		    // override performs also applies to exit clause arguments.
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasFormatClause handlers use 60 and route to the compound category.
        /// </summary>
        [DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFormatClause(OrasFormatClause node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatClause(OrasFormatClause node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatClause(OrasFormatClause node, TContext ctx)
		{
		    // After the format clause's children have been walked, the compound AfterChildren hook
		    // runs for it just as it does for any other compound node.
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatClause(OrasFormatClause node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatClause(OrasFormatClause node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasHost handlers use 61 and route to the command category.
        /// </summary>
        [DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitHost(OrasHost node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHost(OrasHost node, TContext ctx)
		{
		    // Overriding BeforeChildrenHost without base skips the command-level BeforeChildren
		    // hook for host nodes only. Other command types still reach it.
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHost(OrasHost node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHost(OrasHost node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHost(OrasHost node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasLikeClause handlers use 62 and go to the compound category.
        /// </summary>
        [DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLikeClause(OrasLikeClause node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeClause(OrasLikeClause node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeClause(OrasLikeClause node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeClause(OrasLikeClause node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeClause(OrasLikeClause node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasLiteralExpr handlers use 63. Even though this type is an expression, it goes to
        /// the compound handlers like the clauses, not to any separate expression category.
        /// </summary>
        [DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLiteralExpr(OrasLiteralExpr node, TContext ctx)
		{
		    // Any compound-level Visit override therefore also sees literal expressions. A
		    // subclass that must treat literals differently has to override VisitLiteralExpr
		    // itself.
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExpr(OrasLiteralExpr node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExpr(OrasLiteralExpr node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExpr(OrasLiteralExpr node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExpr(OrasLiteralExpr node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasOnOffClause handlers use 64 and route to the compound category.
        /// </summary>
        [DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOnOffClause(OrasOnOffClause node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffClause(OrasOnOffClause node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffClause(OrasOnOffClause node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffClause(OrasOnOffClause node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffClause(OrasOnOffClause node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasPrintSpecFormatOption handlers use 65 and route to the compound category, the
        /// same as format clauses.
        /// </summary>
        [DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrintSpecFormatOption(OrasPrintSpecFormatOption node, TContext ctx)
		{
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrintSpecFormatOption(OrasPrintSpecFormatOption node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrintSpecFormatOption(OrasPrintSpecFormatOption node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrintSpecFormatOption(OrasPrintSpecFormatOption node, TContext ctx)
		{
		    // Entry into a print spec option reaches EnterNodeCompound with the same ctx, so state
		    // set up there is visible to the option's children.
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrintSpecFormatOption(OrasPrintSpecFormatOption node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasPrompt handlers use 66 and route to the command category.
        /// </summary>
        [DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrompt(OrasPrompt node, TContext ctx)
		{
		    // If a subclass overrides VisitPrompt without calling base, VisitScriptTopLevelCommand
		    // is no longer called for prompt nodes in the Visit phase. The other four phases keep
		    // forwarding.
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrompt(OrasPrompt node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrompt(OrasPrompt node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrompt(OrasPrompt node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrompt(OrasPrompt node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasRemark handlers use 67 and route to the command category. A remark node is
        /// therefore visited through the same command hooks as executable commands.
        /// </summary>
        [DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRemark(OrasRemark node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRemark(OrasRemark node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRemark(OrasRemark node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRemark(OrasRemark node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRemark(OrasRemark node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        /// <summary>
        /// The OrasSet handlers use 68 and route to the command category. Its arguments,
        /// OrasSetArgument, use 69 and go to the compound category instead.
        /// </summary>
        [DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSet(OrasSet node, TContext ctx)
		{
		    // Example path: visiting an OrasSet node calls VisitSet, which calls
		    // VisitScriptTopLevelCommand. Visiting one of its OrasSetArgument children calls
		    // VisitSetArgument, which calls VisitCompound.
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSet(OrasSet node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSet(OrasSet node, TContext ctx)
		{
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSet(OrasSet node, TContext ctx)
		{
		    this.EnterNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSet(OrasSet node, TContext ctx)
		{
		    this.ExitNodeScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetArgument(OrasSetArgument node, TContext ctx)
		{
		    // Because the argument goes to the compound category, an override of the command
		    // handlers does not see set arguments. To act on them, override the compound handlers
		    // or these handlers.
		    this.VisitCompound(node, ctx);
		}
        [DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetArgument(OrasSetArgument node, TContext ctx)
		{
		    this.BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetArgument(OrasSetArgument node, TContext ctx)
		{
		    this.AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetArgument(OrasSetArgument node, TContext ctx)
		{
		    this.EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetArgument(OrasSetArgument node, TContext ctx)
		{
		    this.ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// The OrasShow handlers use 70 and route to the command category, like set.
        /// </summary>
        [DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShow(OrasShow node, TContext ctx)
		{
		    this.VisitScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShow(OrasShow node, TContext ctx)
		{
		    this.BeforeChildrenScriptTopLevelCommand(node, ctx);
		}
        [DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShow(OrasShow node, TContext ctx)
		{
		    // AfterChildren for show nodes reaches the command-level AfterChildren hook, which
		    // keeps its phase pairing with the Visit and BeforeChildren handlers above.
		    this.AfterChildrenScriptTopLevelCommand(node, ctx);
		}
    }
}
