/*
 * Routes visitor callbacks for a group of Oracle SQL syntax-tree node types to more general
 * handlers elsewhere in the partial class or its base. Each handler carries a DelegateRequest
 * attribute that pairs a number, shared by every handler of one node type, with one VisitorRequest
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Most node types forward each
 * phase to the Compound handler of the same phase. The edition option goes to StartOption
 * handlers, view options go to ViewOption handlers, and the view specification goes to the base
 * class's same-named handlers. Every method is protected virtual, so a subclass can replace one
 * phase for one node type and leave the rest on the fallback, while TContext carries any traversal
 * state through each call unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{

	[DelegateProviderRoot(1, 1328)] 
	public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>

	{
        /// <summary>
        /// The edition option's after-children phase is handled exactly like a start option's: node
        /// and context go straight to AfterChildrenStartOption. An override of that StartOption
        /// handler therefore also changes edition options, unless this method is overridden as
        /// well. The attribute's number, 489, ties this method to the other edition option phases
        /// below.
        /// </summary>
        [DelegateRequest(489, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEditionOption(OraEditionOption node, TContext ctx)
        {
            AfterChildrenStartOption(node, ctx);
        }
        /// <summary>
        /// Enter-node for an edition option, number 489, again reuses the start option handler, so
        /// entering either node kind runs the same code unless a subclass separates them here.
        /// </summary>
        [DelegateRequest(489, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEditionOption(OraEditionOption node, TContext ctx)
        {
            EnterNodeStartOption(node, ctx);
        }
        /// <summary>
        /// Exit-node for an edition option mirrors the enter-node pairing above: both go to
        /// StartOption handlers, which keeps enter and exit symmetric for this node type.
        /// </summary>
        [DelegateRequest(489, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEditionOption(OraEditionOption node, TContext ctx)
        {
            ExitNodeStartOption(node, ctx);
        }
        /// <summary>
        /// From number 490 on, the object view clause and most later node types fall back to the
        /// Compound family. Overriding VisitCompound in a subclass changes the Visit phase of every
        /// node type in this file that forwards there, not only this one.
        /// </summary>
        [DelegateRequest(490, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitObjectViewClause(OraObjectViewClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Before-children for an object view clause runs BeforeChildrenCompound. Any work a
        /// subclass wants done ahead of this node's children, but not ahead of other compound
        /// nodes, belongs in an override of this method rather than of the Compound one.
        /// </summary>
        [DelegateRequest(490, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectViewClause(OraObjectViewClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children is the counterpart of the before-children phase above and reaches
        /// AfterChildrenCompound with the same node and context.
        /// </summary>
        [DelegateRequest(490, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectViewClause(OraObjectViewClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter and exit for the object view clause also use the Compound pair, so all five phases
        /// of number 490 share one fallback family.
        /// </summary>
        [DelegateRequest(490, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectViewClause(OraObjectViewClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(490, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectViewClause(OraObjectViewClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Constraint options of the object view clause, number 491, follow the same five-phase
        /// Compound forwarding as the clause itself. A handler can treat both uniformly through the
        /// Compound methods, or tell them apart by overriding these typed entry points.
        /// </summary>
        [DelegateRequest(491, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitObjViewClauseConstraintOptions(OraObjViewClauseConstraintOptions node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Before-children for number 491 forwards unchanged; the node is passed as its own type,
        /// so the Compound handler must accept it through its parameter type.
        /// </summary>
        [DelegateRequest(491, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjViewClauseConstraintOptions(OraObjViewClauseConstraintOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(491, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjViewClauseConstraintOptions(OraObjViewClauseConstraintOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(491, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjViewClauseConstraintOptions(OraObjViewClauseConstraintOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(491, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjViewClauseConstraintOptions(OraObjViewClauseConstraintOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The UNDER form of the object view clause, number 492, is routed identically to its
        /// sibling node types: each phase goes to the matching Compound handler with no extra work
        /// before or after.
        /// </summary>
        [DelegateRequest(492, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitObjViewClauseUnder(OraObjViewClauseUnder node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(492, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjViewClauseUnder(OraObjViewClauseUnder node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children for number 492; like every method here it returns nothing, so any result
        /// of the traversal has to be recorded in the context object.
        /// </summary>
        [DelegateRequest(492, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjViewClauseUnder(OraObjViewClauseUnder node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(492, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjViewClauseUnder(OraObjViewClauseUnder node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(492, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjViewClauseUnder(OraObjViewClauseUnder node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The WITH OBJECT form, number 493, again maps all five phases onto Compound handlers.
        /// Splitting the object view clause variants into separate node types lets a subclass react
        /// to one variant without testing node contents.
        /// </summary>
        [DelegateRequest(493, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitObjViewClauseWithObject(OraObjViewClauseWithObject node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(493, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjViewClauseWithObject(OraObjViewClauseWithObject node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(493, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjViewClauseWithObject(OraObjViewClauseWithObject node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node for number 493 just calls EnterNodeCompound. Code that relies on enter and
        /// exit being paired should override both this and the exit method below.
        /// </summary>
        [DelegateRequest(493, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjViewClauseWithObject(OraObjViewClauseWithObject node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(493, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjViewClauseWithObject(OraObjViewClauseWithObject node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Node type number 494 forwards its five phases to the Compound family like the clauses
        /// around it.
        /// </summary>
        [DelegateRequest(494, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStoreAllVarrays(OraStoreAllVarrays node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(494, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoreAllVarrays(OraStoreAllVarrays node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children for number 494 keeps the same forwarding, so nothing here filters or
        /// reorders the node's children.
        /// </summary>
        [DelegateRequest(494, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoreAllVarrays(OraStoreAllVarrays node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(494, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoreAllVarrays(OraStoreAllVarrays node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(494, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoreAllVarrays(OraStoreAllVarrays node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The subquery restriction clause, number 495, is treated as a generic compound node in
        /// each phase. Overriding only the Visit method leaves the before, after, enter and exit
        /// calls on the Compound defaults.
        /// </summary>
        [DelegateRequest(495, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSubQueryRestrictionClause(OraSubQueryRestrictionClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(495, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubQueryRestrictionClause(OraSubQueryRestrictionClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children for the subquery restriction clause passes straight through to
        /// AfterChildrenCompound with the same node and context.
        /// </summary>
        [DelegateRequest(495, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubQueryRestrictionClause(OraSubQueryRestrictionClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(495, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubQueryRestrictionClause(OraSubQueryRestrictionClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(495, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubQueryRestrictionClause(OraSubQueryRestrictionClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The inline constraint on a view alias, number 496, uses the Compound fallback in all
        /// five phases, the same as the out-of-line-or-inline choice node at number 500 further
        /// down.
        /// </summary>
        [DelegateRequest(496, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewAliasInlineConstraint(OraViewAliasInlineConstraint node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(496, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewAliasInlineConstraint(OraViewAliasInlineConstraint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(496, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewAliasInlineConstraint(OraViewAliasInlineConstraint node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node for number 496; the context is passed by whatever semantics TContext has, so
        /// a value-type context would be copied into each call.
        /// </summary>
        [DelegateRequest(496, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewAliasInlineConstraint(OraViewAliasInlineConstraint node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(496, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewAliasInlineConstraint(OraViewAliasInlineConstraint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The view constraint sequence, number 497, keeps the Compound forwarding, so its children
        /// are handled through the same before-children and after-children fallbacks as any other
        /// compound node.
        /// </summary>
        [DelegateRequest(497, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewConstraintSequence(OraViewConstraintSequence node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(497, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewConstraintSequence(OraViewConstraintSequence node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After-children for the constraint sequence forwards unchanged; a subclass that counts or
        /// collects constraints could hook in here once all children have been processed.
        /// </summary>
        [DelegateRequest(497, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewConstraintSequence(OraViewConstraintSequence node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(497, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewConstraintSequence(OraViewConstraintSequence node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(497, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewConstraintSequence(OraViewConstraintSequence node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The editionable marker on a view, number 498, goes to the Compound family. That differs
        /// from OraEditionOption at number 489, which goes to StartOption handlers, so the two
        /// edition-related node types reach different fallbacks.
        /// </summary>
        [DelegateRequest(498, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewEditionable(OraViewEditionable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(498, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewEditionable(OraViewEditionable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(498, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewEditionable(OraViewEditionable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node for number 498 forwards like its other phases; nothing in these methods
        /// checks the node for null before passing it on.
        /// </summary>
        [DelegateRequest(498, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewEditionable(OraViewEditionable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(498, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewEditionable(OraViewEditionable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// View options, number 499, fall back to the ViewOption family instead of Compound.
        /// Behaviour set up for ViewOption handlers therefore also applies to this node type, and
        /// those handlers must accept an OraViewOptions through their node parameter.
        /// </summary>
        [DelegateRequest(499, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewOptions(OraViewOptions node, TContext ctx)
        {
            VisitViewOption(node, ctx);
        }
        [DelegateRequest(499, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewOptions(OraViewOptions node, TContext ctx)
        {
            BeforeChildrenViewOption(node, ctx);
        }
        /// <summary>
        /// After-children for view options keeps the ViewOption mapping, so all five phases of
        /// number 499 reach the same family and stay consistent with one another.
        /// </summary>
        [DelegateRequest(499, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewOptions(OraViewOptions node, TContext ctx)
        {
            AfterChildrenViewOption(node, ctx);
        }
        [DelegateRequest(499, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewOptions(OraViewOptions node, TContext ctx)
        {
            EnterNodeViewOption(node, ctx);
        }
        [DelegateRequest(499, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewOptions(OraViewOptions node, TContext ctx)
        {
            ExitNodeViewOption(node, ctx);
        }
        /// <summary>
        /// The node type for the choice between an out-of-line constraint and an inline alias
        /// constraint, number 500, forwards each phase to the Compound handlers with no extra work.
        /// </summary>
        [DelegateRequest(500, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewOutOfLineOrAliasInline(OraViewOutOfLineOrAliasInline node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(500, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewOutOfLineOrAliasInline(OraViewOutOfLineOrAliasInline node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(500, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewOutOfLineOrAliasInline(OraViewOutOfLineOrAliasInline node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(500, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewOutOfLineOrAliasInline(OraViewOutOfLineOrAliasInline node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(500, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewOutOfLineOrAliasInline(OraViewOutOfLineOrAliasInline node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The view specification, number 501, delegates to the base provider's methods of the same
        /// name rather than to a Compound fallback. Because each call is made through base, it
        /// binds to the base class's method and does not re-enter this virtual method, so no
        /// endless recursion occurs even though the names match.
        /// </summary>
        [DelegateRequest(501, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewSpecification(OraViewSpecification node, TContext ctx)
        {
            // This compiles only because the base provider exposes a VisitViewSpecification that
            // accepts this node and context. The Oracle node type therefore keeps whatever the
            // ANSI provider does for view specifications unless a subclass overrides here.
            base.VisitViewSpecification(node, ctx);
        }
        [DelegateRequest(501, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewSpecification(OraViewSpecification node, TContext ctx)
        {
            base.BeforeChildrenViewSpecification(node, ctx);
        }
        /// <summary>
        /// After-children and the other phases below use the same base forwarding, keeping all five
        /// phases of number 501 on the ANSI provider's behaviour.
        /// </summary>
        [DelegateRequest(501, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewSpecification(OraViewSpecification node, TContext ctx)
        {
            base.AfterChildrenViewSpecification(node, ctx);
        }
        [DelegateRequest(501, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewSpecification(OraViewSpecification node, TContext ctx)
        {
            base.EnterNodeViewSpecification(node, ctx);
        }
        [DelegateRequest(501, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewSpecification(OraViewSpecification node, TContext ctx)
        {
            base.ExitNodeViewSpecification(node, ctx);
        }
        /// <summary>
        /// The choice between an XML object clause and constraints, number 502, is routed as a
        /// plain compound node in each phase.
        /// </summary>
        [DelegateRequest(502, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewXmlObjectOrConstraints(OraViewXmlObjectOrConstraints node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(502, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewXmlObjectOrConstraints(OraViewXmlObjectOrConstraints node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(502, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewXmlObjectOrConstraints(OraViewXmlObjectOrConstraints node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(502, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewXmlObjectOrConstraints(OraViewXmlObjectOrConstraints node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(502, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewXmlObjectOrConstraints(OraViewXmlObjectOrConstraints node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The XMLType view node, number 503, forwards its five phases to the Compound family, the
        /// same as its sibling at number 502.
        /// </summary>
        [DelegateRequest(503, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewXmlType(OraViewXmlType node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(503, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewXmlType(OraViewXmlType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(503, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewXmlType(OraViewXmlType node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node for the XMLType view node goes to EnterNodeCompound; overriding it affects
        /// only this node type, while the Compound method affects every type that forwards there.
        /// </summary>
        [DelegateRequest(503, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewXmlType(OraViewXmlType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(503, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewXmlType(OraViewXmlType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The XML index clause, number 504, uses the Compound fallback in all phases, like the XML
        /// schema nodes that follow.
        /// </summary>
        [DelegateRequest(504, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXMLIndexClause(OraXMLIndexClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(504, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLIndexClause(OraXMLIndexClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(504, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLIndexClause(OraXMLIndexClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(504, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLIndexClause(OraXMLIndexClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(504, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLIndexClause(OraXMLIndexClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The XML schema node, number 505, keeps the Compound forwarding. The later schema spec
        /// nodes use their own numbers, so each can be handled separately by overriding its typed
        /// methods.
        /// </summary>
        [DelegateRequest(505, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlSchema(OraXmlSchema node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(505, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchema(OraXmlSchema node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(505, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchema(OraXmlSchema node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter and exit for the XML schema node stay paired on the Compound family, matching the
        /// Visit and child-phase handlers above.
        /// </summary>
        [DelegateRequest(505, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchema(OraXmlSchema node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(505, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchema(OraXmlSchema node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The XML schema spec, number 506, maps its five phases to Compound handlers; its element
        /// items, number 507, are dispatched through their own methods below.
        /// </summary>
        [DelegateRequest(506, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXMLSchemaSpec(OraXMLSchemaSpec node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(506, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLSchemaSpec(OraXMLSchemaSpec node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(506, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLSchemaSpec(OraXMLSchemaSpec node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter-node for the schema spec forwards unchanged, with the same node and context, and
        /// adds no work of its own.
        /// </summary>
        [DelegateRequest(506, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLSchemaSpec(OraXMLSchemaSpec node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(506, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLSchemaSpec(OraXMLSchemaSpec node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The schema spec element item's Visit phase, number 507, also falls back to
        /// VisitCompound, so a subclass that only overrides VisitCompound still reaches this node
        /// type.
        /// </summary>
        [DelegateRequest(507, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXMLSchemaSpecElementItem(OraXMLSchemaSpecElementItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
    }
}
