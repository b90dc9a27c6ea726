/*
 * Gives each script AST node kind five virtual hooks, one per visitor request (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode). Each hook carries a DelegateRequest
 * attribute whose number is shared by all hooks of that node kind. Almost every hook just hands
 * its node and context to the same-named hook of a more general kind: script top-level commands,
 * compounds, show options or show-error-option arguments. The Atom and Compound hooks have empty
 * bodies, so any chain that reaches them does nothing until a subclass overrides a link. The
 * context is passed through unchanged at every step, so any state a traversal builds lives in it.
 * The static import lets members and nested types of DelegateProviderBase be named without
 * qualification.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Script.Ast
{
    public abstract partial class OrasDelegateProvider<TContext> : Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
    {
        #region OrasShow
        
        /// <summary>
        /// Both number-70 hooks send an OrasShow node into the shared top-level-command handling.
        /// Overriding EnterNodeShow without calling base skips EnterNodeScriptTopLevelCommand for
        /// show nodes only; other commands keep going through it.
        /// </summary>
        [DelegateRequest(70, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShow(OrasShow node, TContext ctx)
        {
            // The node is handed on as it is, with the same context, so the general handler sees
            // the concrete show node and can still inspect it.
            EnterNodeScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// This is the exit counterpart of EnterNodeShow. Unless it is overridden, leaving an
        /// OrasShow node is handled exactly as for the other top-level commands in this file.
        /// </summary>
        [DelegateRequest(70, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShow(OrasShow node, TContext ctx)
        {
            ExitNodeScriptTopLevelCommand(node, ctx);
        }
        #endregion

        #region OrasSpool
        
        /// <summary>
        /// Spool nodes (number 71) follow the five-hook pattern used by the commands here, and each
        /// hook calls its ScriptTopLevelCommand counterpart. To change spool alone, override the
        /// hook here; to change every command that forwards there, override the counterpart.
        /// </summary>
        [DelegateRequest(71, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSpool(OrasSpool node, TContext ctx)
        {
            // Because the call passes the same node and context, an override that still calls base
            // keeps the top-level-command Visit behaviour and only adds to it.
            VisitScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// This hook forwards directly, so by default a spool node gets exactly the before-children
        /// behaviour defined for top-level commands.
        /// </summary>
        [DelegateRequest(71, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSpool(OrasSpool node, TContext ctx)
        {
            BeforeChildrenScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// This pairs with BeforeChildrenSpool. If one of the two is overridden and the other is
        /// not, the spool node's before and after steps no longer match, so change both together
        /// when they share state in ctx.
        /// </summary>
        [DelegateRequest(71, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSpool(OrasSpool node, TContext ctx)
        {
            AfterChildrenScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// Enter and exit for spool also forward one to one. No check or branch runs here, so a
        /// null node reaches the general handler as it is.
        /// </summary>
        [DelegateRequest(71, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSpool(OrasSpool node, TContext ctx)
        {
            EnterNodeScriptTopLevelCommand(node, ctx);
        }
        
        [DelegateRequest(71, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSpool(OrasSpool node, TContext ctx)
        {
            ExitNodeScriptTopLevelCommand(node, ctx);
        }
        #endregion

        #region OrasStart
        
        /// <summary>
        /// Start nodes forward exactly as spool nodes do. Only their request number differs (72
        /// against 71), and that keeps the two sets of hooks apart under DelegateRequest tagging.
        /// </summary>
        [DelegateRequest(72, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStart(OrasStart node, TContext ctx)
        {
            VisitScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// These forward directly to BeforeChildrenScriptTopLevelCommand. No start-specific work is
        /// done before the children.
        /// </summary>
        [DelegateRequest(72, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStart(OrasStart node, TContext ctx)
        {
            BeforeChildrenScriptTopLevelCommand(node, ctx);
        }
        
        [DelegateRequest(72, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStart(OrasStart node, TContext ctx)
        {
            AfterChildrenScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit hooks for start route to the shared command hooks in the same order
        /// as the Visit and children hooks above.
        /// </summary>
        [DelegateRequest(72, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStart(OrasStart node, TContext ctx)
        {
            EnterNodeScriptTopLevelCommand(node, ctx);
        }
        
        [DelegateRequest(72, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStart(OrasStart node, TContext ctx)
        {
            ExitNodeScriptTopLevelCommand(node, ctx);
        }
        #endregion

        #region OrasTitleOption
        
        /// <summary>
        /// Unlike the commands above, title options (number 73) forward to the Compound hooks, and
        /// those have empty bodies. By default all five TitleOption hooks therefore do nothing; for
        /// example, VisitTitleOption(node, ctx) calls VisitCompound(node, ctx), which returns at
        /// once.
        /// </summary>
        [DelegateRequest(73, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTitleOption(OrasTitleOption node, TContext ctx)
        {
            // This is the first link to the Compound chain in this file. If VisitCompound is
            // overridden, the override also runs for title options through this call.
            VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// This does nothing by default, because BeforeChildrenCompound is empty.
        /// </summary>
        [DelegateRequest(73, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTitleOption(OrasTitleOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(73, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTitleOption(OrasTitleOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter and exit for title options are also plain Compound forwards. To act on them,
        /// override the hook here or the Compound hook.
        /// </summary>
        [DelegateRequest(73, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTitleOption(OrasTitleOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(73, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTitleOption(OrasTitleOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region OrasWheneverError
        
        /// <summary>
        /// WheneverError (number 74) goes back to the top-level-command chain, as show, spool and
        /// start do. Anything added to the ScriptTopLevelCommand hooks reaches these four kinds
        /// through their forwards in this file.
        /// </summary>
        [DelegateRequest(74, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWheneverError(OrasWheneverError node, TContext ctx)
        {
            VisitScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// This forwards before children are handled, with no work of its own.
        /// </summary>
        [DelegateRequest(74, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWheneverError(OrasWheneverError node, TContext ctx)
        {
            BeforeChildrenScriptTopLevelCommand(node, ctx);
        }
        
        [DelegateRequest(74, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWheneverError(OrasWheneverError node, TContext ctx)
        {
            AfterChildrenScriptTopLevelCommand(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit hooks forward unchanged to the top-level-command counterparts.
        /// </summary>
        [DelegateRequest(74, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWheneverError(OrasWheneverError node, TContext ctx)
        {
            EnterNodeScriptTopLevelCommand(node, ctx);
        }
        
        [DelegateRequest(74, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWheneverError(OrasWheneverError node, TContext ctx)
        {
            ExitNodeScriptTopLevelCommand(node, ctx);
        }
        #endregion

        #region OrasAnalyticViewOption
        
        /// <summary>
        /// Numbers 75 to 78, 83 and 84 all pass through the ShowErrorOptionArgument hooks.
        /// Overriding one of those hooks affects analytic view, attribute dimension, Java class,
        /// package body, single-name and type body arguments at once.
        /// </summary>
        [DelegateRequest(75, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAnalyticViewOption(OrasAnalyticViewOption node, TContext ctx)
        {
            // This is a single forward with no added work. An override here that skips base cuts
            // analytic view options off from the shared argument Visit.
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(75, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyticViewOption(OrasAnalyticViewOption node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(75, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyticViewOption(OrasAnalyticViewOption node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// Enter and exit forward to the ShowErrorOptionArgument counterparts, as the three hooks
        /// above do.
        /// </summary>
        [DelegateRequest(75, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyticViewOption(OrasAnalyticViewOption node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(75, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyticViewOption(OrasAnalyticViewOption node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

        #region OrasAttributeDimensionOption
        
        /// <summary>
        /// Attribute dimension options (number 76) behave like analytic view options: each of the
        /// five hooks hands off to the matching ShowErrorOptionArgument hook.
        /// </summary>
        [DelegateRequest(76, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAttributeDimensionOption(OrasAttributeDimensionOption node, TContext ctx)
        {
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(76, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeDimensionOption(OrasAttributeDimensionOption node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(76, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeDimensionOption(OrasAttributeDimensionOption node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// This enter forward, and the exit forward below it, use the same shared argument hooks.
        /// </summary>
        [DelegateRequest(76, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeDimensionOption(OrasAttributeDimensionOption node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(76, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeDimensionOption(OrasAttributeDimensionOption node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

        #region OrasJavaClassOption
        
        /// <summary>
        /// Java class options (number 77) follow the same forwarding to the ShowErrorOptionArgument
        /// hooks.
        /// </summary>
        [DelegateRequest(77, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJavaClassOption(OrasJavaClassOption node, TContext ctx)
        {
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(77, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJavaClassOption(OrasJavaClassOption node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// This runs after children and forwards unchanged. Any child-dependent work belongs in an
        /// override here or in the shared hook.
        /// </summary>
        [DelegateRequest(77, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJavaClassOption(OrasJavaClassOption node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(77, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJavaClassOption(OrasJavaClassOption node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(77, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJavaClassOption(OrasJavaClassOption node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

        #region OrasPackageBodyOption
        
        /// <summary>
        /// Package body options (number 78) also use the ShowErrorOptionArgument chain for all five
        /// requests.
        /// </summary>
        [DelegateRequest(78, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPackageBodyOption(OrasPackageBodyOption node, TContext ctx)
        {
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(78, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPackageBodyOption(OrasPackageBodyOption node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(78, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPackageBodyOption(OrasPackageBodyOption node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// These enter and exit forwards keep package body options in step with the other argument
        /// kinds.
        /// </summary>
        [DelegateRequest(78, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePackageBodyOption(OrasPackageBodyOption node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(78, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePackageBodyOption(OrasPackageBodyOption node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

        #region OrasShowErrorOption
        
        /// <summary>
        /// OrasShowErrorOption (number 79) does not go through the ShowErrorOptionArgument hooks.
        /// It joins the ShowOption chain instead, so changes to the argument hooks do not reach it.
        /// </summary>
        [DelegateRequest(79, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShowErrorOption(OrasShowErrorOption node, TContext ctx)
        {
            // This routes to VisitShowOption, the same target as parameter, recyclebin and single
            // show options. An override there changes Visit for all four of these kinds.
            VisitShowOption(node, ctx);
        }
        
        [DelegateRequest(79, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowErrorOption(OrasShowErrorOption node, TContext ctx)
        {
            BeforeChildrenShowOption(node, ctx);
        }
        
        /// <summary>
        /// After-children handling is shared with the other show options through
        /// AfterChildrenShowOption.
        /// </summary>
        [DelegateRequest(79, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowErrorOption(OrasShowErrorOption node, TContext ctx)
        {
            AfterChildrenShowOption(node, ctx);
        }
        
        [DelegateRequest(79, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowErrorOption(OrasShowErrorOption node, TContext ctx)
        {
            EnterNodeShowOption(node, ctx);
        }
        
        [DelegateRequest(79, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowErrorOption(OrasShowErrorOption node, TContext ctx)
        {
            ExitNodeShowOption(node, ctx);
        }
        #endregion

        #region OrasShowParameterOption
        
        /// <summary>
        /// Show parameter options (number 80) forward each request to its ShowOption counterpart,
        /// in the same way as show error options.
        /// </summary>
        [DelegateRequest(80, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShowParameterOption(OrasShowParameterOption node, TContext ctx)
        {
            VisitShowOption(node, ctx);
        }
        
        [DelegateRequest(80, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowParameterOption(OrasShowParameterOption node, TContext ctx)
        {
            BeforeChildrenShowOption(node, ctx);
        }
        
        [DelegateRequest(80, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowParameterOption(OrasShowParameterOption node, TContext ctx)
        {
            AfterChildrenShowOption(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit forwards mirror the Visit and children forwards.
        /// </summary>
        [DelegateRequest(80, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowParameterOption(OrasShowParameterOption node, TContext ctx)
        {
            EnterNodeShowOption(node, ctx);
        }
        
        [DelegateRequest(80, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowParameterOption(OrasShowParameterOption node, TContext ctx)
        {
            ExitNodeShowOption(node, ctx);
        }
        #endregion

        #region OrasShowRecyclebinOption
        
        /// <summary>
        /// Recyclebin options (number 81) use the same ShowOption forwarding. To give them separate
        /// behaviour, override these hooks rather than the ShowOption ones.
        /// </summary>
        [DelegateRequest(81, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShowRecyclebinOption(OrasShowRecyclebinOption node, TContext ctx)
        {
            VisitShowOption(node, ctx);
        }
        
        [DelegateRequest(81, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowRecyclebinOption(OrasShowRecyclebinOption node, TContext ctx)
        {
            BeforeChildrenShowOption(node, ctx);
        }
        
        /// <summary>
        /// This forwards unchanged after the children; no recyclebin-specific step runs here.
        /// </summary>
        [DelegateRequest(81, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowRecyclebinOption(OrasShowRecyclebinOption node, TContext ctx)
        {
            AfterChildrenShowOption(node, ctx);
        }
        
        [DelegateRequest(81, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowRecyclebinOption(OrasShowRecyclebinOption node, TContext ctx)
        {
            EnterNodeShowOption(node, ctx);
        }
        
        [DelegateRequest(81, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowRecyclebinOption(OrasShowRecyclebinOption node, TContext ctx)
        {
            ExitNodeShowOption(node, ctx);
        }
        #endregion

        #region OrasShowSingleOption
        
        /// <summary>
        /// Single show options (number 82) are the last of the four kinds in this file that forward
        /// to the ShowOption hooks.
        /// </summary>
        [DelegateRequest(82, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShowSingleOption(OrasShowSingleOption node, TContext ctx)
        {
            VisitShowOption(node, ctx);
        }
        
        [DelegateRequest(82, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowSingleOption(OrasShowSingleOption node, TContext ctx)
        {
            BeforeChildrenShowOption(node, ctx);
        }
        
        [DelegateRequest(82, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowSingleOption(OrasShowSingleOption node, TContext ctx)
        {
            AfterChildrenShowOption(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit forwards go to EnterNodeShowOption and ExitNodeShowOption.
        /// </summary>
        [DelegateRequest(82, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowSingleOption(OrasShowSingleOption node, TContext ctx)
        {
            EnterNodeShowOption(node, ctx);
        }
        
        [DelegateRequest(82, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowSingleOption(OrasShowSingleOption node, TContext ctx)
        {
            ExitNodeShowOption(node, ctx);
        }
        #endregion

        #region OrasSingleNameErrorArgument
        
        /// <summary>
        /// Single-name error arguments (number 83) forward to the ShowErrorOptionArgument hooks.
        /// This puts them in the same group as the object-kind options numbered 75 to 78.
        /// </summary>
        [DelegateRequest(83, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleNameErrorArgument(OrasSingleNameErrorArgument node, TContext ctx)
        {
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(83, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleNameErrorArgument(OrasSingleNameErrorArgument node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// This forwards after children; the shared argument hook decides what, if anything,
        /// happens.
        /// </summary>
        [DelegateRequest(83, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleNameErrorArgument(OrasSingleNameErrorArgument node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(83, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleNameErrorArgument(OrasSingleNameErrorArgument node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(83, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleNameErrorArgument(OrasSingleNameErrorArgument node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

        #region OrasTypeBodyOption
        
        /// <summary>
        /// Type body options (number 84) close the ShowErrorOptionArgument group. Each of their
        /// hooks is a direct forward with the same node and context.
        /// </summary>
        [DelegateRequest(84, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTypeBodyOption(OrasTypeBodyOption node, TContext ctx)
        {
            VisitShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(84, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeBodyOption(OrasTypeBodyOption node, TContext ctx)
        {
            BeforeChildrenShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(84, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeBodyOption(OrasTypeBodyOption node, TContext ctx)
        {
            AfterChildrenShowErrorOptionArgument(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit forwards complete the five-request set for type body options.
        /// </summary>
        [DelegateRequest(84, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeBodyOption(OrasTypeBodyOption node, TContext ctx)
        {
            EnterNodeShowErrorOptionArgument(node, ctx);
        }
        
        [DelegateRequest(84, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeBodyOption(OrasTypeBodyOption node, TContext ctx)
        {
            ExitNodeShowErrorOptionArgument(node, ctx);
        }
        #endregion

	#region Base.
        /// <summary>
        /// The Atom hooks (number 109) have empty bodies, and no hook in this file forwards to
        /// them. A subclass gives atom nodes behaviour by overriding them, and calling base from
        /// such an override adds nothing.
        /// </summary>
        [DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtom(OrasAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// This is empty. An override here has no base work to preserve.
        /// </summary>
        [DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(OrasAtom node, TContext ctx)
        {
        }

        [DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(OrasAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// The enter and exit hooks for atoms are empty as well. Overriding one without the other
        /// is harmless to this class, because neither does anything here.
        /// </summary>
        [DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(OrasAtom node, TContext ctx)
        {
        }

        [DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(OrasAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// The Compound hooks (number 110) are where TitleOption, Stat, AcceptOption and
        /// AttributeOption end in this file. Because they are empty, those kinds' hooks do nothing
        /// until one side of the chain is overridden. For example, overriding VisitCompound changes
        /// the Visit step of all four kinds at once.
        /// </summary>
        [DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCompound(OrasCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// This is the empty shared before-children step for the compound kinds above and below.
        /// </summary>
        [DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(OrasCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// This is the empty shared after-children step. AttributeOption reaches it through
        /// AfterChildrenAttributeOption.
        /// </summary>
        [DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(OrasCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// Enter and exit for compounds are empty. TitleOption, Stat and AcceptOption forward to
        /// them here.
        /// </summary>
        [DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(OrasCompound node, TContext ctx)
        {
        }

        [DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(OrasCompound node, TContext ctx)
        {
        }

        #endregion
        #region OrasStat
        
        /// <summary>
        /// Stat nodes (number 111) forward every request to the Compound hooks. By default they
        /// therefore do nothing, as title options do.
        /// </summary>
        [DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStat(OrasStat node, TContext ctx)
        {
            // This forwards to the empty VisitCompound. Behaviour for statements is added by
            // overriding this hook or VisitCompound.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(OrasStat node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(OrasStat node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// The enter and exit forwards also reach the empty Compound hooks.
        /// </summary>
        [DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(OrasStat node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(OrasStat node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region OrasAcceptOption
        
        /// <summary>
        /// Accept options (number 112) use the Compound chain for all five requests, so they are
        /// no-ops unless a hook on either side is overridden.
        /// </summary>
        [DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAcceptOption(OrasAcceptOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAcceptOption(OrasAcceptOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAcceptOption(OrasAcceptOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Enter and exit for accept options forward unchanged to the empty Compound counterparts.
        /// </summary>
        [DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAcceptOption(OrasAcceptOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAcceptOption(OrasAcceptOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region OrasAttributeOption
        
        /// <summary>
        /// Number 113 has Visit, BeforeChildren and AfterChildren hooks in this file, and each
        /// forwards to its Compound counterpart. Attribute options therefore behave like the other
        /// compound kinds for these three requests.
        /// </summary>
        [DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAttributeOption(OrasAttributeOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttributeOption(OrasAttributeOption node, TContext ctx)
        {
            // This forwards to the empty BeforeChildrenCompound. Override it to act before an
            // attribute option's children.
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttributeOption(OrasAttributeOption node, TContext ctx)
        {
            // This is the last forward in the file. It reaches AfterChildrenCompound, which is
            // empty, so it has no effect unless something along the chain is overridden.
            AfterChildrenCompound(node, ctx);
        }
        #endregion

    }
}
