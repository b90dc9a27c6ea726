/*
 * Routes the traversal hooks of script-level syntax-tree node types to the hooks of the broader
 * node categories they belong to, so a visitor built on this provider gets a default for each of
 * them. Each method is a protected virtual hook tagged with a DelegateRequest attribute that pairs
 * two numbers with one VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode). Its body passes the same node and context to the hook for the same phase in a wider
 * category: StatWithPoint, Keyword, MLDmlLabelAction, Compound, MLBeginOption or Stat. No state is
 * kept here, and the TContext value is handed on unchanged.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
    {
        /// <summary>
        /// Date-form nodes reuse the StatWithPoint hooks. Overriding AfterChildrenStatWithPoint in
        /// a subclass therefore changes this node as well, while overriding only this method limits
        /// a change to date-form nodes.
        /// </summary>
        [DelegateRequest(2, 239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDateForm(TdsMLDateForm node, TContext ctx)
        {
            // The phase is kept when forwarding: after-children goes to AfterChildrenStatWithPoint
            // and never to another phase, so the general handler sees this node in the same order
            // as any other StatWithPoint node.
            AfterChildrenStatWithPoint(node, ctx);
        }
        /// <summary>
        /// All hooks for one node type carry the same pair of numbers, here 2 and 239, and differ
        /// only in the VisitorRequest value.
        /// </summary>
        [DelegateRequest(2, 239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDateForm(TdsMLDateForm node, TContext ctx)
        {
            // This call is the only route from this hook to EnterNodeStatWithPoint, so an override
            // that leaves out the base call stops the general enter logic from running for
            // date-form nodes.
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDateForm(TdsMLDateForm node, TContext ctx)
        {
            // A subclass that overrides the enter hook should normally mirror it here, so that any
            // context state pushed on entry is handled on exit.
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Date-form keyword nodes are treated as plain keywords. The three keyword node types here
        /// use 491, 492 and 493, apart from the 239 to 254 run used by the other nodes in this
        /// class.
        /// </summary>
        [DelegateRequest(2, 491, VisitorRequest.Visit)]
        protected virtual void VisitMLDateFormKeyword(TdsMLDateFormKeyword node, TContext ctx)
        {
            // Trace: visiting a TdsMLDateFormKeyword calls this hook, which calls VisitKeyword
            // with the same node and context, so an override of VisitKeyword alone is enough to
            // handle this node.
            VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 491, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDateFormKeyword(TdsMLDateFormKeyword node, TContext ctx)
        {
            // The call compiles only because TdsMLDateFormKeyword is accepted by the parameter of
            // BeforeChildrenKeyword, so the keyword hooks can rely on that shape.
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 491, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDateFormKeyword(TdsMLDateFormKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 491, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDateFormKeyword(TdsMLDateFormKeyword node, TContext ctx)
        {
            // Enter and exit are kept separate from the before-children and after-children phases,
            // and each is forwarded to its own keyword counterpart.
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 491, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDateFormKeyword(TdsMLDateFormKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// Display nodes share the StatWithPoint path with the date-form, label, end, Eoc and field
        /// nodes in this class.
        /// </summary>
        [DelegateRequest(2, 240, VisitorRequest.Visit)]
        protected virtual void VisitMLDisplay(TdsMLDisplay node, TContext ctx)
        {
            // Overriding VisitMLDisplay without calling this base version skips VisitStatWithPoint
            // for display nodes only. Other StatWithPoint nodes keep the default.
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDisplay(TdsMLDisplay node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDisplay(TdsMLDisplay node, TContext ctx)
        {
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDisplay(TdsMLDisplay node, TContext ctx)
        {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDisplay(TdsMLDisplay node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Label nodes themselves go to StatWithPoint. The do-insert and mark-ignore entries below
        /// go to the separate MLDmlLabelAction category.
        /// </summary>
        [DelegateRequest(2, 241, VisitorRequest.Visit)]
        protected virtual void VisitMLDmlLabel(TdsMLDmlLabel node, TContext ctx)
        {
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDmlLabel(TdsMLDmlLabel node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDmlLabel(TdsMLDmlLabel node, TContext ctx)
        {
            // This call runs after the node's children have been handled, so state that depends on
            // the children is available here and not in the before-children hook.
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDmlLabel(TdsMLDmlLabel node, TContext ctx)
        {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDmlLabel(TdsMLDmlLabel node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Do-insert nodes go to the MLDmlLabelAction hooks, as the mark-ignore nodes do. One
        /// override of a label-action hook therefore changes both node types at once.
        /// </summary>
        [DelegateRequest(2, 242, VisitorRequest.Visit)]
        protected virtual void VisitMLDmlLabelDoInsert(TdsMLDmlLabelDoInsert node, TContext ctx)
        {
            // Visit is forwarded to VisitMLDmlLabelAction rather than straight to a wider
            // category, so a subclass can change both label actions without touching other nodes.
            VisitMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDmlLabelDoInsert(TdsMLDmlLabelDoInsert node, TContext ctx)
        {
            BeforeChildrenMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDmlLabelDoInsert(TdsMLDmlLabelDoInsert node, TContext ctx)
        {
            AfterChildrenMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDmlLabelDoInsert(TdsMLDmlLabelDoInsert node, TContext ctx)
        {
            // An override here that leaves out this call stops EnterNodeMLDmlLabelAction from
            // running for do-insert nodes only, and mark-ignore nodes keep the shared behaviour.
            EnterNodeMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDmlLabelDoInsert(TdsMLDmlLabelDoInsert node, TContext ctx)
        {
            ExitNodeMLDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Mark-ignore nodes share the label-action hooks with do-insert. The two node types have
        /// their own numbers (242 and 243), so each can still be overridden alone.
        /// </summary>
        [DelegateRequest(2, 243, VisitorRequest.Visit)]
        protected virtual void VisitMLDmlLabelMarkIgnore(TdsMLDmlLabelMarkIgnore node, TContext ctx)
        {
            VisitMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDmlLabelMarkIgnore(TdsMLDmlLabelMarkIgnore node, TContext ctx)
        {
            BeforeChildrenMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDmlLabelMarkIgnore(TdsMLDmlLabelMarkIgnore node, TContext ctx)
        {
            AfterChildrenMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 243, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDmlLabelMarkIgnore(TdsMLDmlLabelMarkIgnore node, TContext ctx)
        {
            EnterNodeMLDmlLabelAction(node, ctx);
        }
        [DelegateRequest(2, 243, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDmlLabelMarkIgnore(TdsMLDmlLabelMarkIgnore node, TContext ctx)
        {
            // Exit forwards to the label-action exit hook, matching the enter hook above, so
            // paired enter and exit logic in that category stays balanced.
            ExitNodeMLDmlLabelAction(node, ctx);
        }
        /// <summary>
        /// Missing-label nodes go to the Compound hooks, not to the label-action hooks used just
        /// above, so changes to the MLDmlLabelAction hooks never reach this node.
        /// </summary>
        [DelegateRequest(2, 244, VisitorRequest.Visit)]
        protected virtual void VisitMLDmlLabelMissing(TdsMLDmlLabelMissing node, TContext ctx)
        {
            // Trace: visiting a TdsMLDmlLabelMissing reaches VisitCompound directly, with no
            // label-specific step in between.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 244, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLDmlLabelMissing(TdsMLDmlLabelMissing node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 244, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLDmlLabelMissing(TdsMLDmlLabelMissing node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 244, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLDmlLabelMissing(TdsMLDmlLabelMissing node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 244, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLDmlLabelMissing(TdsMLDmlLabelMissing node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Echo-option nodes are treated as compounds, like the missing-label, error-table-names
        /// and exit nodes in this class.
        /// </summary>
        [DelegateRequest(2, 245, VisitorRequest.Visit)]
        protected virtual void VisitMLEchoOptions(TdsMLEchoOptions node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 245, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLEchoOptions(TdsMLEchoOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 245, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLEchoOptions(TdsMLEchoOptions node, TContext ctx)
        {
            // The after-children phase goes to AfterChildrenCompound, the same target every
            // compound node here uses for this phase.
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 245, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLEchoOptions(TdsMLEchoOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 245, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLEchoOptions(TdsMLEchoOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// End nodes take the StatWithPoint path, so the same general hooks handle them as handle
        /// the other StatWithPoint nodes in this class.
        /// </summary>
        [DelegateRequest(2, 246, VisitorRequest.Visit)]
        protected virtual void VisitMLEndMload(TdsMLEndMload node, TContext ctx)
        {
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 246, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLEndMload(TdsMLEndMload node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 246, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLEndMload(TdsMLEndMload node, TContext ctx)
        {
            // Work done after the children in the general StatWithPoint hook also covers this node
            // unless a subclass overrides this method without calling base.
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 246, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLEndMload(TdsMLEndMload node, TContext ctx)
        {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 246, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLEndMload(TdsMLEndMload node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Environment keyword nodes are handled exactly like the other keyword nodes, through the
        /// five Keyword hooks.
        /// </summary>
        [DelegateRequest(2, 492, VisitorRequest.Visit)]
        protected virtual void VisitMLEnvironmentKeyword(TdsMLEnvironmentKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 492, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLEnvironmentKeyword(TdsMLEnvironmentKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 492, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLEnvironmentKeyword(TdsMLEnvironmentKeyword node, TContext ctx)
        {
            // Forwarding keeps the phase, so keyword logic that counts or pairs before-children
            // and after-children calls sees both for this node.
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 492, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLEnvironmentKeyword(TdsMLEnvironmentKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 492, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLEnvironmentKeyword(TdsMLEnvironmentKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// Eoc nodes use the StatWithPoint hooks, like the display and end nodes above.
        /// </summary>
        [DelegateRequest(2, 247, VisitorRequest.Visit)]
        protected virtual void VisitMLEoc(TdsMLEoc node, TContext ctx)
        {
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 247, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLEoc(TdsMLEoc node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 247, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLEoc(TdsMLEoc node, TContext ctx)
        {
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 247, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLEoc(TdsMLEoc node, TContext ctx)
        {
            // Replacing this hook without calling base removes the general enter behaviour for Eoc
            // nodes while their exit hook still runs it, so the two should be overridden together.
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 247, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLEoc(TdsMLEoc node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Error-limit nodes go to the MLBeginOption hooks and share them with the error-tables
        /// node below. Overriding one of those hooks changes both.
        /// </summary>
        [DelegateRequest(2, 248, VisitorRequest.Visit)]
        protected virtual void VisitMLErrLimit(TdsMLErrLimit node, TContext ctx)
        {
            // Trace: visiting a TdsMLErrLimit calls VisitMLBeginOption with the same node and
            // context, and nothing else happens in this layer.
            VisitMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 248, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLErrLimit(TdsMLErrLimit node, TContext ctx)
        {
            BeforeChildrenMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 248, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLErrLimit(TdsMLErrLimit node, TContext ctx)
        {
            AfterChildrenMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 248, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLErrLimit(TdsMLErrLimit node, TContext ctx)
        {
            EnterNodeMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 248, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLErrLimit(TdsMLErrLimit node, TContext ctx)
        {
            ExitNodeMLBeginOption(node, ctx);
        }
        /// <summary>
        /// Error-tables nodes also go to MLBeginOption, but the error-table-names nodes right after
        /// them go to Compound, so a begin-option override reaches this node and not its names.
        /// </summary>
        [DelegateRequest(2, 249, VisitorRequest.Visit)]
        protected virtual void VisitMLErrorTables(TdsMLErrorTables node, TContext ctx)
        {
            VisitMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 249, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLErrorTables(TdsMLErrorTables node, TContext ctx)
        {
            BeforeChildrenMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 249, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLErrorTables(TdsMLErrorTables node, TContext ctx)
        {
            AfterChildrenMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 249, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLErrorTables(TdsMLErrorTables node, TContext ctx)
        {
            EnterNodeMLBeginOption(node, ctx);
        }
        [DelegateRequest(2, 249, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLErrorTables(TdsMLErrorTables node, TContext ctx)
        {
            ExitNodeMLBeginOption(node, ctx);
        }
        /// <summary>
        /// Error-table-names nodes are handled as compounds, separate from the begin-option path
        /// used by their neighbour above.
        /// </summary>
        [DelegateRequest(2, 250, VisitorRequest.Visit)]
        protected virtual void VisitMLErrorTablesNames(TdsMLErrorTablesNames node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 250, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLErrorTablesNames(TdsMLErrorTablesNames node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 250, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLErrorTablesNames(TdsMLErrorTablesNames node, TContext ctx)
        {
            // Compound after-children logic runs here for the names node, the same as for echo
            // options and exit nodes.
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 250, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLErrorTablesNames(TdsMLErrorTablesNames node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 250, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLErrorTablesNames(TdsMLErrorTablesNames node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit nodes are compounds, so any subclass that overrides the Compound hooks changes how
        /// they are traversed.
        /// </summary>
        [DelegateRequest(2, 251, VisitorRequest.Visit)]
        protected virtual void VisitMLExit(TdsMLExit node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 251, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLExit(TdsMLExit node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 251, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLExit(TdsMLExit node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 251, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLExit(TdsMLExit node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 251, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLExit(TdsMLExit node, TContext ctx)
        {
            // This exit call mirrors EnterNodeCompound above, which keeps compound enter and exit
            // calls balanced for this node.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Field nodes take the StatWithPoint path. The field-statement nodes that follow take the
        /// plainer Stat path, so the two are handled by different general hooks.
        /// </summary>
        [DelegateRequest(2, 252, VisitorRequest.Visit)]
        protected virtual void VisitMLField(TdsMLField node, TContext ctx)
        {
            // Overriding VisitStatWithPoint changes this node but leaves field-statement nodes
            // alone, because those forward to VisitStat.
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 252, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLField(TdsMLField node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 252, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLField(TdsMLField node, TContext ctx)
        {
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 252, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLField(TdsMLField node, TContext ctx)
        {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 252, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLField(TdsMLField node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// Field-statement nodes forward to the Stat hooks, not StatWithPoint, as filler nodes also
        /// do.
        /// </summary>
        [DelegateRequest(2, 253, VisitorRequest.Visit)]
        protected virtual void VisitMLFieldStatement(TdsMLFieldStatement node, TContext ctx)
        {
            // Trace: visiting a TdsMLFieldStatement calls VisitStat with the unchanged node and
            // context.
            VisitStat(node, ctx);
        }
        [DelegateRequest(2, 253, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLFieldStatement(TdsMLFieldStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 253, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLFieldStatement(TdsMLFieldStatement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 253, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLFieldStatement(TdsMLFieldStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequest(2, 253, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLFieldStatement(TdsMLFieldStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Filler nodes share the Stat hooks with field-statement nodes. One override of a Stat
        /// hook changes both unless either node's own hook is overridden too.
        /// </summary>
        [DelegateRequest(2, 254, VisitorRequest.Visit)]
        protected virtual void VisitMLFiller(TdsMLFiller node, TContext ctx)
        {
            VisitStat(node, ctx);
        }
        [DelegateRequest(2, 254, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLFiller(TdsMLFiller node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 254, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLFiller(TdsMLFiller node, TContext ctx)
        {
            // After-children is forwarded to AfterChildrenStat, keeping the same phase for the
            // general handler.
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 254, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLFiller(TdsMLFiller node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequest(2, 254, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLFiller(TdsMLFiller node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// The third keyword node type, which uses the same Keyword hooks as the date-form and
        /// environment keywords.
        /// </summary>
        [DelegateRequest(2, 493, VisitorRequest.Visit)]
        protected virtual void VisitMLHighOrMediumKeyword(TdsMLHighOrMediumKeyword node, TContext ctx)
        {
            // Trace: visiting a TdsMLHighOrMediumKeyword calls VisitKeyword with the same node and
            // context, so keyword-wide overrides apply here too.
            VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 493, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLHighOrMediumKeyword(TdsMLHighOrMediumKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 493, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLHighOrMediumKeyword(TdsMLHighOrMediumKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// This enter hook forwards to EnterNodeKeyword like the other keyword hooks in this class,
        /// so enter-time keyword logic applies unchanged to this node.
        /// </summary>
        [DelegateRequest(2, 493, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLHighOrMediumKeyword(TdsMLHighOrMediumKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
    }
}
