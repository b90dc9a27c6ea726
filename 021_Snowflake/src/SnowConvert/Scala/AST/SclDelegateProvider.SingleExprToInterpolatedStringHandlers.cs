/*
 * Routes visitor callbacks for a range of Scala syntax-tree node types to handlers for broader
 * node categories, so a subclass can react to one exact node type or to a whole category at once.
 * Each method carries a DelegateRequest attribute that pairs a node-type number with a traversal
 * phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and its body does one
 * thing: it calls the same phase of its category's handler with the same node and context. Single
 * expressions go to SingleExpr, tail expressions to TailExpr, interpolation parts to
 * InterpolationItem, path forms to Path1 or StableId, and qualifier and identifier lists to
 * Compound. Nothing is stored here, so any state a handler needs across phases has to travel in
 * the TContext argument.
 */
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The ExitNode phase for the underscore single expression (number 173) goes straight to
        /// ExitNodeSingleExpr. An override that does not call base here skips the general
        /// single-expression exit handling for this node type only, and leaves the other
        /// SingleExpr-based nodes untouched.
        /// </summary>
        [DelegateRequest(173, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleExprUnderscore(SclSingleExprUnderscore node, TContext ctx){ExitNodeSingleExpr(node, ctx);}
        /// <summary>
        /// The five methods tagged 174 form one group, and every phase of an SclSingleSqlExpr
        /// reaches the matching SingleExpr handler. Overriding VisitSingleExpr therefore changes
        /// how these nodes are visited too. Overriding VisitSingleSqlExpr without calling base
        /// changes only this node type and stops the general handler from running for it.
        /// </summary>
        [DelegateRequest(174, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleSqlExpr(SclSingleSqlExpr node, TContext ctx){VisitSingleExpr(node, ctx);}
        /// <summary>
        /// Each hook forwards to the same phase of the category handler and never to a different
        /// phase. A category handler that opens work in BeforeChildrenSingleExpr and closes it in
        /// AfterChildrenSingleExpr therefore receives both calls for this node, as long as an
        /// override keeps the pair intact.
        /// </summary>
        [DelegateRequest(174, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleSqlExpr(SclSingleSqlExpr node, TContext ctx){BeforeChildrenSingleExpr(node, ctx);}
        /// <summary>
        /// The node is passed on as its own declared type. The call compiles only because an
        /// SclSingleSqlExpr converts to the parameter type of the SingleExpr handler, so changing
        /// that type relationship breaks this forwarding line and its siblings at compile time.
        /// </summary>
        [DelegateRequest(174, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleSqlExpr(SclSingleSqlExpr node, TContext ctx){AfterChildrenSingleExpr(node, ctx);}
        /// <summary>
        /// The ctx object is handed on as received, without being copied or replaced here. Whatever
        /// the caller put into it is exactly what the category handler sees on entry.
        /// </summary>
        [DelegateRequest(174, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleSqlExpr(SclSingleSqlExpr node, TContext ctx){EnterNodeSingleExpr(node, ctx);}
        /// <summary>
        /// This closes the 174 group. Across these five methods only the node type differs from the
        /// general SingleExpr hooks, so the routing for an SclSingleSqlExpr matches that of any
        /// other node sent to SingleExpr.
        /// </summary>
        [DelegateRequest(174, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleSqlExpr(SclSingleSqlExpr node, TContext ctx){ExitNodeSingleExpr(node, ctx);}
        /// <summary>
        /// Group 175 connects SclSingleExprNew directly to SingleExpr. It is also the middle step
        /// for the two new-expression variants in groups 176 and 177. A change to these five
        /// methods therefore also reaches SclSingleExprNewClassTemplate and
        /// SclSingleExprNewTemplateBody, unless those types override their own hooks.
        /// </summary>
        [DelegateRequest(175, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleExprNew(SclSingleExprNew node, TContext ctx){VisitSingleExpr(node, ctx);}
        [DelegateRequest(175, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleExprNew(SclSingleExprNew node, TContext ctx){BeforeChildrenSingleExpr(node, ctx);}
        [DelegateRequest(175, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleExprNew(SclSingleExprNew node, TContext ctx){AfterChildrenSingleExpr(node, ctx);}
        [DelegateRequest(175, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleExprNew(SclSingleExprNew node, TContext ctx){EnterNodeSingleExpr(node, ctx);}
        [DelegateRequest(175, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleExprNew(SclSingleExprNew node, TContext ctx){ExitNodeSingleExpr(node, ctx);}
        /// <summary>
        /// Group 176 forwards to the SingleExprNew hooks rather than to SingleExpr, which gives a
        /// two-step chain. For example, visiting an SclSingleExprNewClassTemplate calls
        /// VisitSingleExprNewClassTemplate, then VisitSingleExprNew, then VisitSingleExpr. If the
        /// middle method is overridden without a base call, the chain stops there for every type
        /// routed through it.
        /// </summary>
        [DelegateRequest(176, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleExprNewClassTemplate(SclSingleExprNewClassTemplate node, TContext ctx){VisitSingleExprNew(node, ctx);}
        /// <summary>
        /// The BeforeChildren call passes through both levels in the same order as Visit: first the
        /// new-expression hook, then the single-expression hook. The general handler therefore runs
        /// last, inside the more specific one.
        /// </summary>
        [DelegateRequest(176, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleExprNewClassTemplate(SclSingleExprNewClassTemplate node, TContext ctx){BeforeChildrenSingleExprNew(node, ctx);}
        [DelegateRequest(176, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleExprNewClassTemplate(SclSingleExprNewClassTemplate node, TContext ctx){AfterChildrenSingleExprNew(node, ctx);}
        [DelegateRequest(176, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleExprNewClassTemplate(SclSingleExprNewClassTemplate node, TContext ctx){EnterNodeSingleExprNew(node, ctx);}
        [DelegateRequest(176, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleExprNewClassTemplate(SclSingleExprNewClassTemplate node, TContext ctx){ExitNodeSingleExprNew(node, ctx);}
        /// <summary>
        /// Group 177 routes SclSingleExprNewTemplateBody exactly as group 176 routes the
        /// class-template form, through SingleExprNew and then SingleExpr. Handling common to both
        /// variants belongs in the SingleExprNew hooks. Handling that should reach only one variant
        /// belongs in that variant's own override.
        /// </summary>
        [DelegateRequest(177, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleExprNewTemplateBody(SclSingleExprNewTemplateBody node, TContext ctx){VisitSingleExprNew(node, ctx);}
        [DelegateRequest(177, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleExprNewTemplateBody(SclSingleExprNewTemplateBody node, TContext ctx){BeforeChildrenSingleExprNew(node, ctx);}
        [DelegateRequest(177, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleExprNewTemplateBody(SclSingleExprNewTemplateBody node, TContext ctx){AfterChildrenSingleExprNew(node, ctx);}
        [DelegateRequest(177, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleExprNewTemplateBody(SclSingleExprNewTemplateBody node, TContext ctx){EnterNodeSingleExprNew(node, ctx);}
        [DelegateRequest(177, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleExprNewTemplateBody(SclSingleExprNewTemplateBody node, TContext ctx){ExitNodeSingleExprNew(node, ctx);}
        /// <summary>
        /// Groups 178 to 182 all send their nodes to the TailExpr hooks, one group for each tail
        /// form: function call, argument expressions, dot identifier, type arguments and
        /// underscore. The TailExpr category is separate from SingleExpr in this file, so
        /// overriding a SingleExpr hook has no effect on these five types here.
        /// </summary>
        [DelegateRequest(178, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTailCallFunction(SclTailCallFunction node, TContext ctx){VisitTailExpr(node, ctx);}
        [DelegateRequest(178, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailCallFunction(SclTailCallFunction node, TContext ctx){BeforeChildrenTailExpr(node, ctx);}
        [DelegateRequest(178, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailCallFunction(SclTailCallFunction node, TContext ctx){AfterChildrenTailExpr(node, ctx);}
        [DelegateRequest(178, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailCallFunction(SclTailCallFunction node, TContext ctx){EnterNodeTailExpr(node, ctx);}
        [DelegateRequest(178, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailCallFunction(SclTailCallFunction node, TContext ctx){ExitNodeTailExpr(node, ctx);}
        /// <summary>
        /// Argument-expression tails use the same TailExpr hooks as function-call tails. A TailExpr
        /// handler that needs to tell them apart must check the runtime type of the node it
        /// receives.
        /// </summary>
        [DelegateRequest(179, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTailExprArgumentExprs(SclTailExprArgumentExprs node, TContext ctx){VisitTailExpr(node, ctx);}
        [DelegateRequest(179, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailExprArgumentExprs(SclTailExprArgumentExprs node, TContext ctx){BeforeChildrenTailExpr(node, ctx);}
        [DelegateRequest(179, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailExprArgumentExprs(SclTailExprArgumentExprs node, TContext ctx){AfterChildrenTailExpr(node, ctx);}
        [DelegateRequest(179, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailExprArgumentExprs(SclTailExprArgumentExprs node, TContext ctx){EnterNodeTailExpr(node, ctx);}
        [DelegateRequest(179, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailExprArgumentExprs(SclTailExprArgumentExprs node, TContext ctx){ExitNodeTailExpr(node, ctx);}
        /// <summary>
        /// Dot-identifier tails in group 180 share the TailExpr routing. Their EnterNode and
        /// ExitNode hooks call EnterNodeTailExpr and ExitNodeTailExpr with no extra work before or
        /// after the call.
        /// </summary>
        [DelegateRequest(180, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTailExprDotId(SclTailExprDotId node, TContext ctx){VisitTailExpr(node, ctx);}
        [DelegateRequest(180, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailExprDotId(SclTailExprDotId node, TContext ctx){BeforeChildrenTailExpr(node, ctx);}
        [DelegateRequest(180, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailExprDotId(SclTailExprDotId node, TContext ctx){AfterChildrenTailExpr(node, ctx);}
        [DelegateRequest(180, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailExprDotId(SclTailExprDotId node, TContext ctx){EnterNodeTailExpr(node, ctx);}
        [DelegateRequest(180, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailExprDotId(SclTailExprDotId node, TContext ctx){ExitNodeTailExpr(node, ctx);}
        /// <summary>
        /// Type-argument tails in group 181 are forwarded the same way. To keep the general tail
        /// handling for this type, an override should call base or call the TailExpr hook itself.
        /// </summary>
        [DelegateRequest(181, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTailExprTypeArgs(SclTailExprTypeArgs node, TContext ctx){VisitTailExpr(node, ctx);}
        [DelegateRequest(181, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailExprTypeArgs(SclTailExprTypeArgs node, TContext ctx){BeforeChildrenTailExpr(node, ctx);}
        [DelegateRequest(181, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailExprTypeArgs(SclTailExprTypeArgs node, TContext ctx){AfterChildrenTailExpr(node, ctx);}
        [DelegateRequest(181, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailExprTypeArgs(SclTailExprTypeArgs node, TContext ctx){EnterNodeTailExpr(node, ctx);}
        [DelegateRequest(181, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailExprTypeArgs(SclTailExprTypeArgs node, TContext ctx){ExitNodeTailExpr(node, ctx);}
        /// <summary>
        /// Group 182 handles the underscore tail form. Like the underscore single expression, it
        /// goes to its own category's hooks, TailExpr in this case.
        /// </summary>
        [DelegateRequest(182, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTailExprUnderscore(SclTailExprUnderscore node, TContext ctx){VisitTailExpr(node, ctx);}
        [DelegateRequest(182, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailExprUnderscore(SclTailExprUnderscore node, TContext ctx){BeforeChildrenTailExpr(node, ctx);}
        [DelegateRequest(182, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailExprUnderscore(SclTailExprUnderscore node, TContext ctx){AfterChildrenTailExpr(node, ctx);}
        [DelegateRequest(182, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailExprUnderscore(SclTailExprUnderscore node, TContext ctx){EnterNodeTailExpr(node, ctx);}
        [DelegateRequest(182, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailExprUnderscore(SclTailExprUnderscore node, TContext ctx){ExitNodeTailExpr(node, ctx);}
        /// <summary>
        /// Groups 183 to 185 (block, identifier and string parts of an interpolation) share the
        /// InterpolationItem hooks. A single override of a phase such as VisitInterpolationItem
        /// therefore covers all three part types, unless one of them overrides its own hook.
        /// </summary>
        [DelegateRequest(183, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInterpolatedBlock(SclInterpolatedBlock node, TContext ctx){VisitInterpolationItem(node, ctx);}
        [DelegateRequest(183, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolatedBlock(SclInterpolatedBlock node, TContext ctx){BeforeChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(183, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolatedBlock(SclInterpolatedBlock node, TContext ctx){AfterChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(183, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolatedBlock(SclInterpolatedBlock node, TContext ctx){EnterNodeInterpolationItem(node, ctx);}
        [DelegateRequest(183, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolatedBlock(SclInterpolatedBlock node, TContext ctx){ExitNodeInterpolationItem(node, ctx);}
        /// <summary>
        /// An interpolated identifier reaches VisitInterpolationItem through this method and never
        /// goes straight to SingleExpr in this file. Any handling for it has to sit in the
        /// InterpolationItem hooks or in these overrides.
        /// </summary>
        [DelegateRequest(184, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInterpolatedId(SclInterpolatedId node, TContext ctx){VisitInterpolationItem(node, ctx);}
        [DelegateRequest(184, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolatedId(SclInterpolatedId node, TContext ctx){BeforeChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(184, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolatedId(SclInterpolatedId node, TContext ctx){AfterChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(184, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolatedId(SclInterpolatedId node, TContext ctx){EnterNodeInterpolationItem(node, ctx);}
        [DelegateRequest(184, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolatedId(SclInterpolatedId node, TContext ctx){ExitNodeInterpolationItem(node, ctx);}
        /// <summary>
        /// Interpolated string parts in group 185 follow the same path as blocks and identifiers.
        /// Every phase lands on the InterpolationItem hook of the same name.
        /// </summary>
        [DelegateRequest(185, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInterpolatedString(SclInterpolatedString node, TContext ctx){VisitInterpolationItem(node, ctx);}
        [DelegateRequest(185, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolatedString(SclInterpolatedString node, TContext ctx){BeforeChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(185, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolatedString(SclInterpolatedString node, TContext ctx){AfterChildrenInterpolationItem(node, ctx);}
        [DelegateRequest(185, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolatedString(SclInterpolatedString node, TContext ctx){EnterNodeInterpolationItem(node, ctx);}
        [DelegateRequest(185, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolatedString(SclInterpolatedString node, TContext ctx){ExitNodeInterpolationItem(node, ctx);}
        /// <summary>
        /// Group 186 sends SclInterpolation to SingleExpr, not to InterpolationItem. The whole
        /// interpolation is treated as a single expression, while its parts from groups 183 to 185
        /// go to the interpolation-item hooks. Changing VisitInterpolationItem does not change the
        /// call made from VisitInterpolation.
        /// </summary>
        [DelegateRequest(186, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInterpolation(SclInterpolation node, TContext ctx){VisitSingleExpr(node, ctx);}
        [DelegateRequest(186, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolation(SclInterpolation node, TContext ctx){BeforeChildrenSingleExpr(node, ctx);}
        [DelegateRequest(186, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolation(SclInterpolation node, TContext ctx){AfterChildrenSingleExpr(node, ctx);}
        [DelegateRequest(186, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolation(SclInterpolation node, TContext ctx){EnterNodeSingleExpr(node, ctx);}
        [DelegateRequest(186, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolation(SclInterpolation node, TContext ctx){ExitNodeSingleExpr(node, ctx);}
        /// <summary>
        /// Groups 187 to 189 (identifier, super identifier and this) forward every phase to the
        /// Path1 hooks. All three forms therefore get the same handling unless a subclass overrides
        /// one of them.
        /// </summary>
        [DelegateRequest(187, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPath1Id(SclPath1Id node, TContext ctx){VisitPath1(node, ctx);}
        [DelegateRequest(187, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPath1Id(SclPath1Id node, TContext ctx){BeforeChildrenPath1(node, ctx);}
        [DelegateRequest(187, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPath1Id(SclPath1Id node, TContext ctx){AfterChildrenPath1(node, ctx);}
        [DelegateRequest(187, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePath1Id(SclPath1Id node, TContext ctx){EnterNodePath1(node, ctx);}
        [DelegateRequest(187, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePath1Id(SclPath1Id node, TContext ctx){ExitNodePath1(node, ctx);}
        /// <summary>
        /// The super-identifier form in group 188 reaches the same Path1 hooks as the plain
        /// identifier. A Path1 handler that must treat it differently has to check the node's
        /// runtime type.
        /// </summary>
        [DelegateRequest(188, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPath1SuperId(SclPath1SuperId node, TContext ctx){VisitPath1(node, ctx);}
        [DelegateRequest(188, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPath1SuperId(SclPath1SuperId node, TContext ctx){BeforeChildrenPath1(node, ctx);}
        [DelegateRequest(188, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPath1SuperId(SclPath1SuperId node, TContext ctx){AfterChildrenPath1(node, ctx);}
        [DelegateRequest(188, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePath1SuperId(SclPath1SuperId node, TContext ctx){EnterNodePath1(node, ctx);}
        [DelegateRequest(188, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePath1SuperId(SclPath1SuperId node, TContext ctx){ExitNodePath1(node, ctx);}
        /// <summary>
        /// The this form in group 189 completes the Path1 set and forwards each phase unchanged to
        /// the Path1 hook of the same name.
        /// </summary>
        [DelegateRequest(189, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPath1This(SclPath1This node, TContext ctx){VisitPath1(node, ctx);}
        [DelegateRequest(189, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPath1This(SclPath1This node, TContext ctx){BeforeChildrenPath1(node, ctx);}
        [DelegateRequest(189, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPath1This(SclPath1This node, TContext ctx){AfterChildrenPath1(node, ctx);}
        [DelegateRequest(189, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePath1This(SclPath1This node, TContext ctx){EnterNodePath1(node, ctx);}
        [DelegateRequest(189, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePath1This(SclPath1This node, TContext ctx){ExitNodePath1(node, ctx);}
        /// <summary>
        /// Group 190 routes SclPath to the StableId hooks rather than to Path1. A Path1 override
        /// therefore does not affect SclPath nodes through this method, and a StableId override
        /// does.
        /// </summary>
        [DelegateRequest(190, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPath(SclPath node, TContext ctx){VisitStableId(node, ctx);}
        [DelegateRequest(190, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPath(SclPath node, TContext ctx){BeforeChildrenStableId(node, ctx);}
        [DelegateRequest(190, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPath(SclPath node, TContext ctx){AfterChildrenStableId(node, ctx);}
        [DelegateRequest(190, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePath(SclPath node, TContext ctx){EnterNodeStableId(node, ctx);}
        [DelegateRequest(190, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePath(SclPath node, TContext ctx){ExitNodeStableId(node, ctx);}
        /// <summary>
        /// Group 191 sends SclClassQualifier to the Compound hooks. Compound is the most general
        /// category used in this file, and its handlers receive the qualifier node as is.
        /// </summary>
        [DelegateRequest(191, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitClassQualifier(SclClassQualifier node, TContext ctx){VisitCompound(node, ctx);}
        [DelegateRequest(191, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassQualifier(SclClassQualifier node, TContext ctx){BeforeChildrenCompound(node, ctx);}
        [DelegateRequest(191, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassQualifier(SclClassQualifier node, TContext ctx){AfterChildrenCompound(node, ctx);}
        [DelegateRequest(191, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassQualifier(SclClassQualifier node, TContext ctx){EnterNodeCompound(node, ctx);}
        [DelegateRequest(191, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassQualifier(SclClassQualifier node, TContext ctx){ExitNodeCompound(node, ctx);}
        /// <summary>
        /// SclIds shares the Compound hooks with SclClassQualifier. A change to VisitCompound or to
        /// the Compound child hooks applies to both node types.
        /// </summary>
        [DelegateRequest(192, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIds(SclIds node, TContext ctx){VisitCompound(node, ctx);}
        [DelegateRequest(192, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIds(SclIds node, TContext ctx){BeforeChildrenCompound(node, ctx);}
        /// <summary>
        /// AfterChildrenIds forwards to AfterChildrenCompound after the children have been
        /// processed. Work that needs the results of the children belongs here or in the Compound
        /// hook, not in the BeforeChildren phase.
        /// </summary>
        [DelegateRequest(192, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIds(SclIds node, TContext ctx){AfterChildrenCompound(node, ctx);}
    }
}
