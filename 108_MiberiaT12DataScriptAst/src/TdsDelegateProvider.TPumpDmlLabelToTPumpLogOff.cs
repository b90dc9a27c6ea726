/*
 * Forwards visitor callbacks for a group of script AST nodes to the handlers of the broader node
 * kinds they build on. Each node type gets up to five protected virtual methods, one per
 * VisitorRequest phase. Each carries a DelegateRequest attribute whose first value, 2, matches the
 * first value of the class's DelegateProviderRoot attribute, and whose second value is shared by
 * all methods of one node type. Each body hands the node and context unchanged to the same phase
 * of a broader handler: six DML label variants go to TPumpDmlLabelAction, the label, end-load and
 * field nodes to StatWithPoint, latency to Compound, layout to Layout, and the rest to Stat. No
 * state is kept here, so anything one phase must pass to another has to travel in the TContext
 * object.
 */
using global::System.Diagnostics.CodeAnalysis;
using static global::Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.T12Data.Sql.Ast;
using InnerAST = global::Miberia.T12Data.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
    [DelegateProviderRootAttribute(2, 498)]
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
        /// <summary>
        /// Before-children phase for TdsTPumpDmlLabel. Like every method in this file, it only
        /// delegates, here to the StatWithPoint handler. Label nodes therefore get exactly that
        /// handler's behaviour unless a subclass overrides this method.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 417, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabel(InnerAST.TdsTPumpDmlLabel node, TContext ctx)
        {
            // This call compiles only because TdsTPumpDmlLabel converts to the node type
            // BeforeChildrenStatWithPoint accepts. If the label node stops deriving from that
            // kind, this forward and its three siblings below stop compiling.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// After-children counterpart of the method above. The TdsTPumpDmlLabel methods here share
        /// the attribute pair (2, 417) and differ only in their VisitorRequest value.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 417, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabel(InnerAST.TdsTPumpDmlLabel node, TContext ctx)
        {
            // Uses the same StatWithPoint phase as the attribute names, so the before/after
            // pairing a base handler relies on stays matched for label nodes.
            this.AfterChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for labels. An override that still wants the shared StatWithPoint
        /// behaviour has to call base.EnterNodeTPumpDmlLabel or EnterNodeStatWithPoint itself,
        /// because nothing else forwards it.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 417, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabel(InnerAST.TdsTPumpDmlLabel node, TContext ctx)
        {
            this.EnterNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for labels. It keeps the enter/exit pair symmetric by forwarding to the
        /// same StatWithPoint family as the enter method above.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 417, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabel(InnerAST.TdsTPumpDmlLabel node, TContext ctx)
        {
            this.ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Visit phase for the DoInsert label variant, pair (2, 418). From here on, DoInsert,
        /// Extra, MarkIgnore, Partition, SerializeOn and Use all delegate to TPumpDmlLabelAction
        /// handlers rather than to a statement handler. Overriding VisitTPumpDmlLabelAction
        /// therefore changes the visit phase of all six at once, while overriding this method
        /// changes DoInsert alone.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 418, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelDoInsert(InnerAST.TdsTPumpDmlLabelDoInsert node, TContext ctx)
        {
            // The node is passed as is, so the action handler receives the DoInsert instance and
            // can still test for its concrete type if it needs to.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for DoInsert, again routed to the shared action handler for the
        /// same phase.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 418, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelDoInsert(InnerAST.TdsTPumpDmlLabelDoInsert node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for DoInsert. If the before and after overrides are changed
        /// independently, handling that opens in one phase may never be closed in the other.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 418, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelDoInsert(InnerAST.TdsTPumpDmlLabelDoInsert node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for DoInsert, delegating to EnterNodeTPumpDmlLabelAction.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 418, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelDoInsert(InnerAST.TdsTPumpDmlLabelDoInsert node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for DoInsert, paired with the enter method above through the same action
        /// family.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 418, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelDoInsert(InnerAST.TdsTPumpDmlLabelDoInsert node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpDmlLabelDuplicate, pair (2, 419). Unlike its label neighbours,
        /// it goes straight to the generic Stat handlers, so an override of the TPumpDmlLabelAction
        /// methods is not routed to this node through this file.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 419, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelDuplicate(InnerAST.TdsTPumpDmlLabelDuplicate node, TContext ctx)
        {
            // Passing the node to VisitStat requires only that Duplicate converts to the statement
            // node type, nothing more specific.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Duplicate, delegating to BeforeChildrenStat.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 419, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelDuplicate(InnerAST.TdsTPumpDmlLabelDuplicate node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for Duplicate. It mirrors the before method so that Stat-level
        /// handling stays paired for this node.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 419, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelDuplicate(InnerAST.TdsTPumpDmlLabelDuplicate node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Duplicate, delegating to EnterNodeStat.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 419, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelDuplicate(InnerAST.TdsTPumpDmlLabelDuplicate node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Duplicate, delegating to ExitNodeStat.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 419, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelDuplicate(InnerAST.TdsTPumpDmlLabelDuplicate node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for the Extra label variant, pair (2, 420). It shares the
        /// TPumpDmlLabelAction route with DoInsert, so both react identically unless one of them is
        /// overridden.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 420, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelExtra(InnerAST.TdsTPumpDmlLabelExtra node, TContext ctx)
        {
            // The context is forwarded without being read here; whatever the action handler
            // records in it is visible to later phases.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Extra, through the shared action handler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 420, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelExtra(InnerAST.TdsTPumpDmlLabelExtra node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for Extra, through the shared action handler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 420, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelExtra(InnerAST.TdsTPumpDmlLabelExtra node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Extra.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 420, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelExtra(InnerAST.TdsTPumpDmlLabelExtra node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Extra, kept in the same family as its enter method.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 420, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelExtra(InnerAST.TdsTPumpDmlLabelExtra node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for the MarkIgnore label variant, pair (2, 421). It is one of the six
        /// variants that fall back to the TPumpDmlLabelAction handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 421, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelMarkIgnore(InnerAST.TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
        {
            // Replacing this target with a Stat handler would drop whatever the action handlers
            // add for MarkIgnore nodes.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for MarkIgnore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 421, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelMarkIgnore(InnerAST.TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for MarkIgnore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 421, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelMarkIgnore(InnerAST.TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for MarkIgnore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 421, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelMarkIgnore(InnerAST.TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for MarkIgnore.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 421, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelMarkIgnore(InnerAST.TdsTPumpDmlLabelMarkIgnore node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpDmlLabelMissing, pair (2, 422). Like Duplicate, it bypasses the
        /// action handlers and uses the generic Stat route.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 422, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelMissing(InnerAST.TdsTPumpDmlLabelMissing node, TContext ctx)
        {
            // Delegates to VisitStat with the concrete node, so a Stat-level override sees Missing
            // nodes alongside all other statement kinds routed there.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Missing.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 422, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelMissing(InnerAST.TdsTPumpDmlLabelMissing node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for Missing.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 422, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelMissing(InnerAST.TdsTPumpDmlLabelMissing node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Missing.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 422, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelMissing(InnerAST.TdsTPumpDmlLabelMissing node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Missing.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 422, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelMissing(InnerAST.TdsTPumpDmlLabelMissing node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for the Partition label variant, pair (2, 423), routed to the
        /// TPumpDmlLabelAction handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 423, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelPartition(InnerAST.TdsTPumpDmlLabelPartition node, TContext ctx)
        {
            // Overriding this method alone lets Partition nodes diverge from the other five
            // action-routed variants without touching them.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Partition.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 423, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelPartition(InnerAST.TdsTPumpDmlLabelPartition node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for Partition.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 423, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelPartition(InnerAST.TdsTPumpDmlLabelPartition node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Partition.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 423, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelPartition(InnerAST.TdsTPumpDmlLabelPartition node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Partition.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 423, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelPartition(InnerAST.TdsTPumpDmlLabelPartition node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for the SerializeOn label variant, pair (2, 424), routed to the
        /// TPumpDmlLabelAction handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 424, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelSerializeOn(InnerAST.TdsTPumpDmlLabelSerializeOn node, TContext ctx)
        {
            // Delegates with the same node and context, so the action handler can read
            // SerializeOn-specific members only by checking the runtime type.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for SerializeOn.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 424, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelSerializeOn(InnerAST.TdsTPumpDmlLabelSerializeOn node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for SerializeOn.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 424, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelSerializeOn(InnerAST.TdsTPumpDmlLabelSerializeOn node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for SerializeOn.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 424, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelSerializeOn(InnerAST.TdsTPumpDmlLabelSerializeOn node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for SerializeOn.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 424, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelSerializeOn(InnerAST.TdsTPumpDmlLabelSerializeOn node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for the Use label variant, pair (2, 425). It is the last of the six variants
        /// routed to the TPumpDmlLabelAction handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 425, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpDmlLabelUse(InnerAST.TdsTPumpDmlLabelUse node, TContext ctx)
        {
            // Delegates to VisitTPumpDmlLabelAction, so a change to that handler reaches Use nodes
            // as well.
            this.VisitTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Use.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 425, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpDmlLabelUse(InnerAST.TdsTPumpDmlLabelUse node, TContext ctx)
        {
            this.BeforeChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// After-children phase for Use.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 425, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpDmlLabelUse(InnerAST.TdsTPumpDmlLabelUse node, TContext ctx)
        {
            this.AfterChildrenTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Use.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 425, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpDmlLabelUse(InnerAST.TdsTPumpDmlLabelUse node, TContext ctx)
        {
            this.EnterNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Use.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 425, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpDmlLabelUse(InnerAST.TdsTPumpDmlLabelUse node, TContext ctx)
        {
            this.ExitNodeTPumpDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpEndLoad, pair (2, 426). It shares the StatWithPoint route with
        /// TdsTPumpDmlLabel and TdsTPumpField, so an override of the StatWithPoint handlers affects
        /// all three in this file.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 426, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpEndLoad(InnerAST.TdsTPumpEndLoad node, TContext ctx)
        {
            // Requires TdsTPumpEndLoad to convert to the node type VisitStatWithPoint takes.
            this.VisitStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Before-children phase for EndLoad.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 426, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpEndLoad(InnerAST.TdsTPumpEndLoad node, TContext ctx)
        {
            this.BeforeChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// After-children phase for EndLoad.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 426, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpEndLoad(InnerAST.TdsTPumpEndLoad node, TContext ctx)
        {
            this.AfterChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for EndLoad.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 426, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpEndLoad(InnerAST.TdsTPumpEndLoad node, TContext ctx)
        {
            this.EnterNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for EndLoad.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 426, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpEndLoad(InnerAST.TdsTPumpEndLoad node, TContext ctx)
        {
            this.ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpErrorTable, pair (2, 427), routed to the generic Stat handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 427, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpErrorTable(InnerAST.TdsTPumpErrorTable node, TContext ctx)
        {
            // Delegates to VisitStat unchanged, so error-table nodes get no handling beyond what
            // Stat provides unless this method is overridden.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for ErrorTable.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 427, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpErrorTable(InnerAST.TdsTPumpErrorTable node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for ErrorTable.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 427, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpErrorTable(InnerAST.TdsTPumpErrorTable node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for ErrorTable.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 427, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpErrorTable(InnerAST.TdsTPumpErrorTable node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for ErrorTable.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 427, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpErrorTable(InnerAST.TdsTPumpErrorTable node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpErrorTableErrCount, pair (2, 428). It has its own number,
        /// separate from ErrorTable, so it can be overridden on its own even though both reach
        /// Stat.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 428, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpErrorTableErrCount(InnerAST.TdsTPumpErrorTableErrCount node, TContext ctx)
        {
            // Goes straight to VisitStat rather than through VisitTPumpErrorTable, so an
            // ErrorTable override does not affect this node.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for ErrorTableErrCount.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 428, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpErrorTableErrCount(InnerAST.TdsTPumpErrorTableErrCount node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for ErrorTableErrCount.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 428, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpErrorTableErrCount(InnerAST.TdsTPumpErrorTableErrCount node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for ErrorTableErrCount.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 428, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpErrorTableErrCount(InnerAST.TdsTPumpErrorTableErrCount node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for ErrorTableErrCount.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 428, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpErrorTableErrCount(InnerAST.TdsTPumpErrorTableErrCount node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpField, pair (2, 429), routed to StatWithPoint like EndLoad and
        /// the label node.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 429, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpField(InnerAST.TdsTPumpField node, TContext ctx)
        {
            // Delegates to VisitStatWithPoint rather than to VisitTPumpFieldStatement, so the two
            // field-related nodes take different fallback routes.
            this.VisitStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Field.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 429, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpField(InnerAST.TdsTPumpField node, TContext ctx)
        {
            this.BeforeChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// After-children phase for Field.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 429, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpField(InnerAST.TdsTPumpField node, TContext ctx)
        {
            this.AfterChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Field.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 429, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpField(InnerAST.TdsTPumpField node, TContext ctx)
        {
            this.EnterNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Field.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 429, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpField(InnerAST.TdsTPumpField node, TContext ctx)
        {
            this.ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpFieldStatement, pair (2, 430), routed to the generic Stat
        /// handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 430, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpFieldStatement(InnerAST.TdsTPumpFieldStatement node, TContext ctx)
        {
            // Delegates to VisitStat, not to VisitTPumpField, so an override of the Field methods
            // is not applied here.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for FieldStatement.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 430, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpFieldStatement(InnerAST.TdsTPumpFieldStatement node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for FieldStatement.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 430, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpFieldStatement(InnerAST.TdsTPumpFieldStatement node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for FieldStatement.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 430, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpFieldStatement(InnerAST.TdsTPumpFieldStatement node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for FieldStatement.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 430, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpFieldStatement(InnerAST.TdsTPumpFieldStatement node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpFiller, pair (2, 431), routed to the generic Stat handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 431, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpFiller(InnerAST.TdsTPumpFiller node, TContext ctx)
        {
            // Delegates to VisitStat with the filler node unchanged.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Filler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 431, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpFiller(InnerAST.TdsTPumpFiller node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for Filler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 431, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpFiller(InnerAST.TdsTPumpFiller node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Filler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 431, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpFiller(InnerAST.TdsTPumpFiller node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Filler.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 431, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpFiller(InnerAST.TdsTPumpFiller node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpLatency, pair (2, 432). It is the only node here routed to the
        /// Compound handlers, so it follows compound-node handling rather than statement handling.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 432, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpLatency(InnerAST.TdsTPumpLatency node, TContext ctx)
        {
            // Requires TdsTPumpLatency to convert to the node type VisitCompound accepts; a
            // different base type would need a different target.
            this.VisitCompound(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Latency, through BeforeChildrenCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 432, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpLatency(InnerAST.TdsTPumpLatency node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children phase for Latency, through AfterChildrenCompound.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 432, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpLatency(InnerAST.TdsTPumpLatency node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Latency.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 432, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpLatency(InnerAST.TdsTPumpLatency node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Latency.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 432, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpLatency(InnerAST.TdsTPumpLatency node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpLayout, pair (2, 433). It is the only node here routed to the
        /// Layout handlers, so it shares behaviour with whatever other layout kinds use them.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 433, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpLayout(InnerAST.TdsTPumpLayout node, TContext ctx)
        {
            // Delegates to VisitLayout with the concrete layout node unchanged.
            this.VisitLayout(node, ctx);
        }
        /// <summary>
        /// Before-children phase for Layout.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 433, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpLayout(InnerAST.TdsTPumpLayout node, TContext ctx)
        {
            this.BeforeChildrenLayout(node, ctx);
        }
        /// <summary>
        /// After-children phase for Layout.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 433, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpLayout(InnerAST.TdsTPumpLayout node, TContext ctx)
        {
            this.AfterChildrenLayout(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for Layout.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 433, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpLayout(InnerAST.TdsTPumpLayout node, TContext ctx)
        {
            this.EnterNodeLayout(node, ctx);
        }
        /// <summary>
        /// Exit-node phase for Layout.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 433, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPumpLayout(InnerAST.TdsTPumpLayout node, TContext ctx)
        {
            this.ExitNodeLayout(node, ctx);
        }
        /// <summary>
        /// Visit phase for TdsTPumpLogOff, pair (2, 434), routed to the generic Stat handlers like
        /// the other plain statements in this file.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 434, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTPumpLogOff(InnerAST.TdsTPumpLogOff node, TContext ctx)
        {
            // Delegates to VisitStat, so log-off nodes get exactly the shared statement handling
            // unless overridden.
            this.VisitStat(node, ctx);
        }
        /// <summary>
        /// Before-children phase for LogOff.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 434, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPumpLogOff(InnerAST.TdsTPumpLogOff node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        /// <summary>
        /// After-children phase for LogOff, paired with the before method through the Stat family.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 434, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPumpLogOff(InnerAST.TdsTPumpLogOff node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        /// <summary>
        /// Enter-node phase for LogOff, delegating to EnterNodeStat.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 434, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPumpLogOff(InnerAST.TdsTPumpLogOff node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
    }
}
