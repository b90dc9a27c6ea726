/*
 * Routes visitor callbacks for a run of T12 data script node kinds to broader shared handlers.
 * Each method carries a DelegateRequest attribute that pairs a TdsConstants node-kind constant
 * with a VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Its
 * body passes the node and context straight to the Compound, Stat, Expr, Unit,
 * TptOperatorTypeOption or TptValueExpression handler for the same phase. Every method here is
 * protected virtual and only forwards. A subclass can therefore override one narrow handler to
 * treat a single node kind specially, or override a broader handler to change every node kind
 * routed to it. The context object is handed on unchanged, so any state a broader handler keeps in
 * it is shared by all node kinds that reach that handler.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
{
/// <summary>
/// Pairs the TptSchemaElementList node kind with the BeforeChildren phase and sends the node to the
/// compound handler. Until this is overridden, a schema element list behaves exactly like any other
/// compound node at this point.
/// </summary>
[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaElementList, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSchemaElementList(TdsTptSchemaElementList node, TContext ctx)
	    {
	        // The node is passed as its own type TdsTptSchemaElementList. An override here can
	        // read list-specific members, and can still call base to keep the compound behaviour.
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// The AfterChildren handler for the same node kind, also routed to the compound path.
	        /// Overriding only BeforeChildren leaves this one on the compound handler, so paired
	        /// work on ctx has to be overridden on both sides.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaElementList, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSchemaElementList(TdsTptSchemaElementList node, TContext ctx)
	    {
	        // Forwards with the same ctx instance, so anything the compound handler recorded on
	        // the way in is still visible here.
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode is a separate VisitorRequest value from BeforeChildren, so it gets its own
	        /// tagged method. Changing one phase does not change the other.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaElementList, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSchemaElementList(TdsTptSchemaElementList node, TContext ctx)
	    {
	        // Forwards unchanged to the compound EnterNode handler.
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// The ExitNode handler for schema element lists; it closes the same compound route as
	        /// EnterNode above.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaElementList, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSchemaElementList(TdsTptSchemaElementList node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptSchemaOrOperator goes to the Stat handlers, not the Compound ones used by its
	        /// neighbours. An override of the compound handlers therefore never reaches this node
	        /// kind, while an override of VisitStat does.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaOrOperator, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptSchemaOrOperator(TdsTptSchemaOrOperator node, TContext ctx)
	    {
	        // The static type narrows from TdsTptSchemaOrOperator to whatever VisitStat accepts.
	        // Anything specific to this node is not used on the shared path.
	        VisitStat(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptSchemaOrOperator, kept on the statement route so all five of its
	    /// phases go to the same family of handlers.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaOrOperator, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSchemaOrOperator(TdsTptSchemaOrOperator node, TContext ctx)
	    {
	        // Forwards to BeforeChildrenStat with node and ctx untouched.
	        BeforeChildrenStat(node, ctx);
	    }
	        /// <summary>
	        /// The AfterChildren handler stays on the statement route as well. Splitting the phases
	        /// across different base families would make its before/after work asymmetric.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaOrOperator, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSchemaOrOperator(TdsTptSchemaOrOperator node, TContext ctx)
	    {
	        AfterChildrenStat(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptSchemaOrOperator, routed to EnterNodeStat.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaOrOperator, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSchemaOrOperator(TdsTptSchemaOrOperator node, TContext ctx)
	    {
	        EnterNodeStat(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptSchemaOrOperator; overriding ExitNodeStat changes this node along
	        /// with every other node kind in this file that forwards to the Stat handlers.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaOrOperator, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSchemaOrOperator(TdsTptSchemaOrOperator node, TContext ctx)
	    {
	        ExitNodeStat(node, ctx);
	    }
	        /// <summary>
	        /// TptSchemaSpecification joins the compound route. Its handlers and those of
	        /// TptSchemaElementList end in the same base methods, so both kinds share one default
	        /// behaviour.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaSpecification, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptSchemaSpecification(TdsTptSchemaSpecification node, TContext ctx)
	    {
	        // Forwards to VisitCompound; an override here that skips base leaves the compound
	        // handler unused for this node kind.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptSchemaSpecification, tagged with its own node-kind constant so it
	    /// can be overridden apart from the schema element list.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaSpecification, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSchemaSpecification(TdsTptSchemaSpecification node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptSchemaSpecification, also on the compound path.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaSpecification, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSchemaSpecification(TdsTptSchemaSpecification node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptSchemaSpecification, routed to the compound EnterNode handler.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaSpecification, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSchemaSpecification(TdsTptSchemaSpecification node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptSchemaSpecification; it mirrors the EnterNode handler above on the
	        /// same compound route.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSchemaSpecification, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSchemaSpecification(TdsTptSchemaSpecification node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptSerializeOn is a compound-route node kind. A subclass that needs its parts has to
	        /// override here, because the shared handler receives it only as a compound.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSerializeOn, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptSerializeOn(TdsTptSerializeOn node, TContext ctx)
	    {
	        // Forwards the node and ctx to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptSerializeOn; it uses the compound route like the Visit handler
	    /// above.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSerializeOn, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSerializeOn(TdsTptSerializeOn node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptSerializeOn.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSerializeOn, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSerializeOn(TdsTptSerializeOn node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptSerializeOn.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSerializeOn, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSerializeOn(TdsTptSerializeOn node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptSerializeOn, ending on the compound handler.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSerializeOn, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSerializeOn(TdsTptSerializeOn node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptSetJobVariable and TptSetJobVariableSequence below both route to the compound
	        /// handlers. The shared code cannot tell a single assignment from a sequence unless one
	        /// of these typed methods is overridden.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariable, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptSetJobVariable(TdsTptSetJobVariable node, TContext ctx)
	    {
	        // Forwards to VisitCompound, passing the assignment node as is.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptSetJobVariable.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariable, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSetJobVariable(TdsTptSetJobVariable node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptSetJobVariable. Work that depends on the assignment's children
	        /// having been handled belongs in an override here, not in BeforeChildren.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariable, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSetJobVariable(TdsTptSetJobVariable node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptSetJobVariable.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariable, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSetJobVariable(TdsTptSetJobVariable node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptSetJobVariable.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariable, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSetJobVariable(TdsTptSetJobVariable node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// The sequence node kind has its own constant and methods, so overriding the
	        /// single-variable handlers above does not touch it.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariableSequence, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptSetJobVariableSequence(TdsTptSetJobVariableSequence node, TContext ctx)
	    {
	        // Forwards the whole sequence to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptSetJobVariableSequence. It runs with the sequence node itself, not
	    /// with any single entry of it.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariableSequence, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptSetJobVariableSequence(TdsTptSetJobVariableSequence node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptSetJobVariableSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariableSequence, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptSetJobVariableSequence(TdsTptSetJobVariableSequence node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptSetJobVariableSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariableSequence, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptSetJobVariableSequence(TdsTptSetJobVariableSequence node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptSetJobVariableSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptSetJobVariableSequence, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptSetJobVariableSequence(TdsTptSetJobVariableSequence node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStandalone routes to the TptOperatorTypeOption handlers instead of straight to a
	        /// base family. TptStandardOperatorTypes and TptUpdateStandalone do the same, so
	        /// overriding VisitTptOperatorTypeOption changes all three at once.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandalone, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStandalone(TdsTptStandalone node, TContext ctx)
	    {
	        // The node is passed on to a handler that accepts it as an operator type option, not
	        // as a TdsTptStandalone.
	        VisitTptOperatorTypeOption(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStandalone, routed to the operator-type-option handler.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandalone, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStandalone(TdsTptStandalone node, TContext ctx)
	    {
	        // Forwards with node and ctx unchanged.
	        BeforeChildrenTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStandalone.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandalone, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStandalone(TdsTptStandalone node, TContext ctx)
	    {
	        AfterChildrenTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStandalone, routed to EnterNodeTptOperatorTypeOption.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandalone, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStandalone(TdsTptStandalone node, TContext ctx)
	    {
	        EnterNodeTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStandalone. Any override of this phase should match what its
	        /// EnterNode counterpart did to ctx.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandalone, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStandalone(TdsTptStandalone node, TContext ctx)
	    {
	        ExitNodeTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// TptStandardOperatorSpecification is on the compound route, not on the
	        /// operator-type-option route used by the standalone and operator-type nodes nearby.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorSpecification, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStandardOperatorSpecification(TdsTptStandardOperatorSpecification node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStandardOperatorSpecification.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorSpecification, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStandardOperatorSpecification(TdsTptStandardOperatorSpecification node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStandardOperatorSpecification.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorSpecification, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStandardOperatorSpecification(TdsTptStandardOperatorSpecification node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStandardOperatorSpecification.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorSpecification, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStandardOperatorSpecification(TdsTptStandardOperatorSpecification node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStandardOperatorSpecification.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorSpecification, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStandardOperatorSpecification(TdsTptStandardOperatorSpecification node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStandardOperatorTypes shares the operator-type-option route with TptStandalone.
	        /// To treat it differently from the standalone node, override this typed method and not
	        /// the shared one.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorTypes, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStandardOperatorTypes(TdsTptStandardOperatorTypes node, TContext ctx)
	    {
	        // Forwards to VisitTptOperatorTypeOption with the same ctx.
	        VisitTptOperatorTypeOption(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStandardOperatorTypes.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorTypes, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStandardOperatorTypes(TdsTptStandardOperatorTypes node, TContext ctx)
	    {
	        BeforeChildrenTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStandardOperatorTypes.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorTypes, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStandardOperatorTypes(TdsTptStandardOperatorTypes node, TContext ctx)
	    {
	        AfterChildrenTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStandardOperatorTypes.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorTypes, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStandardOperatorTypes(TdsTptStandardOperatorTypes node, TContext ctx)
	    {
	        EnterNodeTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStandardOperatorTypes.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStandardOperatorTypes, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStandardOperatorTypes(TdsTptStandardOperatorTypes node, TContext ctx)
	    {
	        ExitNodeTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// TptStep is on the statement route with TptSchemaOrOperator. Both reach the same Stat
	        /// handlers, so a change to VisitStat affects both.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStep, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStep(TdsTptStep node, TContext ctx)
	    {
	        // Forwards the step to VisitStat.
	        VisitStat(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStep.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStep, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStep(TdsTptStep node, TContext ctx)
	    {
	        BeforeChildrenStat(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStep.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStep, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStep(TdsTptStep node, TContext ctx)
	    {
	        AfterChildrenStat(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStep.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStep, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStep(TdsTptStep node, TContext ctx)
	    {
	        EnterNodeStat(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStep.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStep, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStep(TdsTptStep node, TContext ctx)
	    {
	        ExitNodeStat(node, ctx);
	    }
	        /// <summary>
	        /// TptStepSequence takes the compound route while each TptStep takes the statement
	        /// route. For example, a sequence holding two steps reaches VisitCompound once for
	        /// itself and VisitStat for each step, if the walker visits those children.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStepSequence, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStepSequence(TdsTptStepSequence node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStepSequence; with the example above it runs for the sequence
	    /// before any step handler.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStepSequence, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStepSequence(TdsTptStepSequence node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStepSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStepSequence, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStepSequence(TdsTptStepSequence node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStepSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStepSequence, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStepSequence(TdsTptStepSequence node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStepSequence.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStepSequence, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStepSequence(TdsTptStepSequence node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStringConcatenation and the string expression kinds that follow share the
	        /// compound route. The one exception is TptStringValueExpression, which routes through
	        /// the value-expression handlers instead.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStringConcatenation(TdsTptStringConcatenation node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStringConcatenation.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStringConcatenation(TdsTptStringConcatenation node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStringConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStringConcatenation(TdsTptStringConcatenation node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStringConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStringConcatenation(TdsTptStringConcatenation node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStringConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStringConcatenation(TdsTptStringConcatenation node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStringExpression routes to the compound handlers, not to the expression family
	        /// used by TptUnionAll. An override of VisitExpr does not reach it.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringExpression, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStringExpression(TdsTptStringExpression node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStringExpression.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringExpression, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStringExpression(TdsTptStringExpression node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStringExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringExpression, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStringExpression(TdsTptStringExpression node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStringExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringExpression, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStringExpression(TdsTptStringExpression node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStringExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringExpression, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStringExpression(TdsTptStringExpression node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStringValueExprConcatenation is a separate node kind from TptStringConcatenation,
	        /// with its own constant, but both land on the same compound handler by default.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStringValueExprConcatenation(TdsTptStringValueExprConcatenation node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStringValueExprConcatenation.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStringValueExprConcatenation(TdsTptStringValueExprConcatenation node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStringValueExprConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStringValueExprConcatenation(TdsTptStringValueExprConcatenation node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStringValueExprConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStringValueExprConcatenation(TdsTptStringValueExprConcatenation node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStringValueExprConcatenation.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprConcatenation, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStringValueExprConcatenation(TdsTptStringValueExprConcatenation node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptStringValueExpression routes to the TptValueExpression handlers, the only node
	        /// kind here on that route. Overriding those handlers changes this node without
	        /// touching the compound string nodes around it.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExpression, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStringValueExpression(TdsTptStringValueExpression node, TContext ctx)
	    {
	        // Forwards to VisitTptValueExpression with node and ctx unchanged.
	        VisitTptValueExpression(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStringValueExpression, kept on the value-expression route.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExpression, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStringValueExpression(TdsTptStringValueExpression node, TContext ctx)
	    {
	        // Forwards to BeforeChildrenTptValueExpression.
	        BeforeChildrenTptValueExpression(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStringValueExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExpression, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStringValueExpression(TdsTptStringValueExpression node, TContext ctx)
	    {
	        AfterChildrenTptValueExpression(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStringValueExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExpression, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStringValueExpression(TdsTptStringValueExpression node, TContext ctx)
	    {
	        EnterNodeTptValueExpression(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStringValueExpression.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExpression, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStringValueExpression(TdsTptStringValueExpression node, TContext ctx)
	    {
	        ExitNodeTptValueExpression(node, ctx);
	    }
	        /// <summary>
	        /// TptStringValueExprWithSign goes back to the compound route. Signed and unsigned
	        /// string value expressions therefore reach different base handlers.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprWithSign, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptStringValueExprWithSign(TdsTptStringValueExprWithSign node, TContext ctx)
	    {
	        // Forwards to VisitCompound.
	        VisitCompound(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptStringValueExprWithSign.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprWithSign, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptStringValueExprWithSign(TdsTptStringValueExprWithSign node, TContext ctx)
	    {
	        BeforeChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptStringValueExprWithSign.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprWithSign, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptStringValueExprWithSign(TdsTptStringValueExprWithSign node, TContext ctx)
	    {
	        AfterChildrenCompound(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptStringValueExprWithSign.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprWithSign, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptStringValueExprWithSign(TdsTptStringValueExprWithSign node, TContext ctx)
	    {
	        EnterNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptStringValueExprWithSign.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptStringValueExprWithSign, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptStringValueExprWithSign(TdsTptStringValueExprWithSign node, TContext ctx)
	    {
	        ExitNodeCompound(node, ctx);
	    }
	        /// <summary>
	        /// TptUnionAll is the only node kind in this file on the Expr route. An override of
	        /// VisitExpr and its phase siblings reaches it, while the compound and statement
	        /// overrides do not.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnionAll, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptUnionAll(TdsTptUnionAll node, TContext ctx)
	    {
	        // Forwards to VisitExpr.
	        VisitExpr(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptUnionAll.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnionAll, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptUnionAll(TdsTptUnionAll node, TContext ctx)
	    {
	        // Forwards to BeforeChildrenExpr with node and ctx unchanged.
	        BeforeChildrenExpr(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptUnionAll.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnionAll, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptUnionAll(TdsTptUnionAll node, TContext ctx)
	    {
	        AfterChildrenExpr(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptUnionAll.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnionAll, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptUnionAll(TdsTptUnionAll node, TContext ctx)
	    {
	        EnterNodeExpr(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptUnionAll.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnionAll, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptUnionAll(TdsTptUnionAll node, TContext ctx)
	    {
	        ExitNodeExpr(node, ctx);
	    }
	        /// <summary>
	        /// TptUnit routes to the Unit handlers, the only node kind here on that route.
	        /// Behaviour shared by unit-level nodes can be put in VisitUnit and its phase siblings.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnit, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptUnit(TdsTptUnit node, TContext ctx)
	    {
	        // Forwards to VisitUnit.
	        VisitUnit(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptUnit. Whatever the Unit handler sets up in ctx here is visible to
	    /// the handlers of the unit's descendants, because the same ctx object is passed down.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnit, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptUnit(TdsTptUnit node, TContext ctx)
	    {
	        // Forwards to BeforeChildrenUnit.
	        BeforeChildrenUnit(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptUnit, the matching point for tearing down what BeforeChildren
	        /// set up in ctx.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnit, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptUnit(TdsTptUnit node, TContext ctx)
	    {
	        AfterChildrenUnit(node, ctx);
	    }
	        /// <summary>
	        /// EnterNode for TptUnit.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnit, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]

	    protected virtual void EnterNodeTptUnit(TdsTptUnit node, TContext ctx)
	    {
	        EnterNodeUnit(node, ctx);
	    }
	        /// <summary>
	        /// ExitNode for TptUnit.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUnit, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]

	    protected virtual void ExitNodeTptUnit(TdsTptUnit node, TContext ctx)
	    {
	        ExitNodeUnit(node, ctx);
	    }
	        /// <summary>
	        /// TptUpdateStandalone is the third node kind on the operator-type-option route, with
	        /// TptStandalone and TptStandardOperatorTypes. A change to VisitTptOperatorTypeOption
	        /// applies to it too unless this method is overridden.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUpdateStandalone, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]

	    protected virtual void VisitTptUpdateStandalone(TdsTptUpdateStandalone node, TContext ctx)
	    {
	        // Forwards to VisitTptOperatorTypeOption.
	        VisitTptOperatorTypeOption(node, ctx);
	    }
	    /// <summary>
	    /// BeforeChildren for TptUpdateStandalone, routed to the operator-type-option handler.
	    /// </summary>
	    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUpdateStandalone, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]

	    protected virtual void BeforeChildrenTptUpdateStandalone(TdsTptUpdateStandalone node, TContext ctx)
	    {
	        // Forwards with node and ctx unchanged.
	        BeforeChildrenTptOperatorTypeOption(node, ctx);
	    }
	        /// <summary>
	        /// AfterChildren for TptUpdateStandalone. It closes the operator-type-option route
	        /// opened by the BeforeChildren handler above.
	        /// </summary>
	        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._TptUpdateStandalone, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]

	    protected virtual void AfterChildrenTptUpdateStandalone(TdsTptUpdateStandalone node, TContext ctx)
	    {
	        // Forwards to AfterChildrenTptOperatorTypeOption, so anything that handler reads from
	        // ctx must already have been placed there during BeforeChildren.
	        AfterChildrenTptOperatorTypeOption(node, ctx);
	    }
	}
