/*
 * Routes visitor callbacks for a set of Oracle SQL syntax-tree node types to the handlers of more
 * general node types, so a subclass sees these nodes through the general handlers unless it
 * overrides the specific ones. Each method carries a DelegateRequest attribute. The second number
 * in that attribute is shared by all handlers of one node type, and the VisitorRequest value names
 * the callback phase. Every body does nothing but pass the node and the unchanged context to one
 * general handler, sometimes after an explicit upcast. Because all handlers are protected virtual,
 * overriding a general handler changes behaviour for each node type that forwards to it here,
 * while overriding a specific one takes that node type off the general path.
 */
using System;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;
using OsEnvironment = System.Environment;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
    /// <summary>
    /// CreateDatabaseLink nodes are handled as data-definition statements. The explicit cast passes
    /// the node as SqlDataDefinitionLanguage, so the call binds to a DataDefinitionLanguage
    /// overload accepting that type.
    /// </summary>
    [DelegateRequest(1,805,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateDatabaseLink( OraCreateDatabaseLink node, TContext ctx)
    { BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage) node,ctx); }
    /// <summary>
    /// The AfterChildren phase uses the same upcast and target family as BeforeChildren, so both
    /// sides of the child walk see the node as a data-definition statement.
    /// </summary>
    [DelegateRequest(1,805,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateDatabaseLink( OraCreateDatabaseLink node, TContext ctx)
    { AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage) node,ctx); }
    /// <summary>
    /// EnterNode follows the same forwarding rule as the other phases. A subclass that wants
    /// CreateDatabaseLink-specific behaviour for one phase overrides only that phase's method, and
    /// the other phases keep going to the data-definition handlers.
    /// </summary>
    [DelegateRequest(1,805,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateDatabaseLink( OraCreateDatabaseLink node, TContext ctx)
    { EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage) node,ctx); }
    /// <summary>
    /// ExitNode completes the CreateDatabaseLink set. The context object is handed on untouched, so
    /// any state kept for the node lives in what the target handler does with ctx.
    /// </summary>
    [DelegateRequest(1,805,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateDatabaseLink( OraCreateDatabaseLink node, TContext ctx)
    { ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage) node,ctx); }

    /// <summary>
    /// The target here has the same name as this method, and the cast to SqlCreateSynonym is what
    /// makes overload resolution choose the base-type overload. Without it, the OraCreateSynonym
    /// argument would match this overload best, and the method would call itself until the stack
    /// overflows.
    /// </summary>
    [DelegateRequest(1, 806, VisitorRequest.Visit)]
    protected virtual void VisitCreateSynonym( OraCreateSynonym node, TContext ctx)
    { VisitCreateSynonym((SqlCreateSynonym) node,ctx); }
    /// <summary>
    /// The same cast rule holds for every CreateSynonym phase: removing the cast from any of them
    /// turns the forward into self-recursion.
    /// </summary>
    [DelegateRequest(1,806,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSynonym( OraCreateSynonym node, TContext ctx)
    { BeforeChildrenCreateSynonym((SqlCreateSynonym) node,ctx); }
    /// <summary>
    /// AfterChildren mirrors BeforeChildren, with the same same-name overload and the same cast, so
    /// the generic SQL synonym handling runs after the children as well.
    /// </summary>
    [DelegateRequest(1,806,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSynonym( OraCreateSynonym node, TContext ctx)
    { AfterChildrenCreateSynonym((SqlCreateSynonym) node,ctx); }
    /// <summary>
    /// EnterNode forwards to the SqlCreateSynonym overload, so code written for the generic synonym
    /// node also runs for the Oracle one.
    /// </summary>
    [DelegateRequest(1,806,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSynonym( OraCreateSynonym node, TContext ctx)
    { EnterNodeCreateSynonym((SqlCreateSynonym) node,ctx); }
    [DelegateRequest(1,806,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSynonym( OraCreateSynonym node, TContext ctx)
    { ExitNodeCreateSynonym((SqlCreateSynonym) node,ctx); }

    /// <summary>
    /// CurrentEdition forwards without a cast to the EvaluationEditionOption handlers of this
    /// class, so the node reaches them as OraEvaluationEditionOption by implicit conversion. In the
    /// base form, the chain runs from VisitCurrentEdition to VisitEvaluationEditionOption to
    /// VisitCompound. An override of an EvaluationEditionOption handler therefore also runs for
    /// CurrentEdition nodes.
    /// </summary>
    [DelegateRequest(1, 807, VisitorRequest.Visit)]
    protected virtual void VisitCurrentEdition( OraCurrentEdition node, TContext ctx)
    { VisitEvaluationEditionOption(node,ctx); }
    /// <summary>
    /// Because the call is virtual, BeforeChildren for a CurrentEdition node goes to whichever
    /// BeforeChildrenEvaluationEditionOption the concrete subclass provides.
    /// </summary>
    [DelegateRequest(1,807,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCurrentEdition( OraCurrentEdition node, TContext ctx)
    { BeforeChildrenEvaluationEditionOption(node,ctx); }
    [DelegateRequest(1,807,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCurrentEdition( OraCurrentEdition node, TContext ctx)
    { AfterChildrenEvaluationEditionOption(node,ctx); }
    [DelegateRequest(1,807,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCurrentEdition( OraCurrentEdition node, TContext ctx)
    { EnterNodeEvaluationEditionOption(node,ctx); }
    [DelegateRequest(1,807,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCurrentEdition( OraCurrentEdition node, TContext ctx)
    { ExitNodeEvaluationEditionOption(node,ctx); }

    /// <summary>
    /// DataBaseLinkRef nodes are treated as expressions, so the expression handlers receive them in
    /// every phase, and a subclass handling expressions in general will see database link
    /// references too.
    /// </summary>
    [DelegateRequest(1, 808, VisitorRequest.Visit)]
    protected virtual void VisitDataBaseLinkRef( OraDataBaseLinkRef node, TContext ctx)
    { VisitExpr(node,ctx); }
    [DelegateRequest(1,808,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBaseLinkRef( OraDataBaseLinkRef node, TContext ctx)
    { BeforeChildrenExpr(node,ctx); }
    [DelegateRequest(1,808,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBaseLinkRef( OraDataBaseLinkRef node, TContext ctx)
    { AfterChildrenExpr(node,ctx); }
    [DelegateRequest(1,808,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBaseLinkRef( OraDataBaseLinkRef node, TContext ctx)
    { EnterNodeExpr(node,ctx); }
    [DelegateRequest(1,808,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBaseLinkRef( OraDataBaseLinkRef node, TContext ctx)
    { ExitNodeExpr(node,ctx); }

    /// <summary>
    /// DbLinkAuthenticationClause goes straight to the Compound handlers. This is the most general
    /// target in this file, so nothing specific to the clause is done unless a subclass overrides
    /// these methods.
    /// </summary>
    [DelegateRequest(1, 809, VisitorRequest.Visit)]
    protected virtual void VisitDbLinkAuthenticationClause( OraDbLinkAuthenticationClause node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,809,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDbLinkAuthenticationClause( OraDbLinkAuthenticationClause node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,809,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDbLinkAuthenticationClause( OraDbLinkAuthenticationClause node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,809,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDbLinkAuthenticationClause( OraDbLinkAuthenticationClause node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,809,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDbLinkAuthenticationClause( OraDbLinkAuthenticationClause node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// DbLinkProperty uses the same Compound forwarding as the authentication clause. The two node
    /// types stay indistinguishable to a subclass that overrides only the Compound handlers.
    /// </summary>
    [DelegateRequest(1, 810, VisitorRequest.Visit)]
    protected virtual void VisitDbLinkProperty( OraDbLinkProperty node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,810,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDbLinkProperty( OraDbLinkProperty node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,810,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDbLinkProperty( OraDbLinkProperty node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,810,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDbLinkProperty( OraDbLinkProperty node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,810,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDbLinkProperty( OraDbLinkProperty node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// DefaultCollationClause is routed to Compound in all five phases, with no upcast, because the
    /// node is passed directly as the Compound parameter.
    /// </summary>
    [DelegateRequest(1, 811, VisitorRequest.Visit)]
    protected virtual void VisitDefaultCollationClause( OraDefaultCollationClause node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,811,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultCollationClause( OraDefaultCollationClause node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,811,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultCollationClause( OraDefaultCollationClause node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,811,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultCollationClause( OraDefaultCollationClause node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,811,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultCollationClause( OraDefaultCollationClause node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// DeleteStatement uses the same-name pattern as CreateSynonym. The cast to SqlDeleteStatement
    /// selects the generic delete overload, and dropping it would make this method call itself.
    /// </summary>
    [DelegateRequest(1, 812, VisitorRequest.Visit)]
    protected virtual void VisitDeleteStatement( OraDeleteStatement node, TContext ctx)
    { VisitDeleteStatement((SqlDeleteStatement) node,ctx); }
    [DelegateRequest(1,812,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteStatement( OraDeleteStatement node, TContext ctx)
    { BeforeChildrenDeleteStatement((SqlDeleteStatement) node,ctx); }
    /// <summary>
    /// AfterChildren for the delete statement keeps the cast for the same reason. Each of the five
    /// DeleteStatement methods depends on it.
    /// </summary>
    [DelegateRequest(1,812,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteStatement( OraDeleteStatement node, TContext ctx)
    { AfterChildrenDeleteStatement((SqlDeleteStatement) node,ctx); }
    [DelegateRequest(1,812,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteStatement( OraDeleteStatement node, TContext ctx)
    { EnterNodeDeleteStatement((SqlDeleteStatement) node,ctx); }
    [DelegateRequest(1,812,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteStatement( OraDeleteStatement node, TContext ctx)
    { ExitNodeDeleteStatement((SqlDeleteStatement) node,ctx); }
    /// <summary>
    /// DomainIndexClause forwards to Compound, like the other clause nodes in this file.
    /// </summary>
    [DelegateRequest(1, 813, VisitorRequest.Visit)]
    protected virtual void VisitDomainIndexClause( OraDomainIndexClause node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,813,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDomainIndexClause( OraDomainIndexClause node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,813,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDomainIndexClause( OraDomainIndexClause node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,813,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDomainIndexClause( OraDomainIndexClause node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,813,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDomainIndexClause( OraDomainIndexClause node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// DropAll has no handling of its own here. All its phases end in the Compound handlers.
    /// </summary>
    [DelegateRequest(1, 814, VisitorRequest.Visit)]
    protected virtual void VisitDropAll( OraDropAll node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,814,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropAll( OraDropAll node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,814,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropAll( OraDropAll node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,814,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropAll( OraDropAll node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,814,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropAll( OraDropAll node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// EvaluationEditionClause goes directly to Compound, whereas CurrentEdition above goes through
    /// EvaluationEditionOption first. An override of the option handlers affects CurrentEdition but
    /// not this clause.
    /// </summary>
    [DelegateRequest(1, 815, VisitorRequest.Visit)]
    protected virtual void VisitEvaluationEditionClause( OraEvaluationEditionClause node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,815,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEvaluationEditionClause( OraEvaluationEditionClause node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,815,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEvaluationEditionClause( OraEvaluationEditionClause node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,815,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEvaluationEditionClause( OraEvaluationEditionClause node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,815,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEvaluationEditionClause( OraEvaluationEditionClause node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// The EvaluationEditionOption handlers are both a target, from the CurrentEdition methods, and
    /// a forwarder to Compound. A change to one of them reaches both node types in that phase.
    /// </summary>
    [DelegateRequest(1, 816, VisitorRequest.Visit)]
    protected virtual void VisitEvaluationEditionOption( OraEvaluationEditionOption node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,816,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEvaluationEditionOption( OraEvaluationEditionOption node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,816,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEvaluationEditionOption( OraEvaluationEditionOption node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,816,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEvaluationEditionOption( OraEvaluationEditionOption node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    /// <summary>
    /// ExitNode closes the option chain. With the base methods, an ExitNode callback on a
    /// CurrentEdition node runs ExitNodeCurrentEdition, then ExitNodeEvaluationEditionOption, then
    /// ExitNodeCompound.
    /// </summary>
    [DelegateRequest(1,816,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEvaluationEditionOption( OraEvaluationEditionOption node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// BoundaryCurrentMember forwards without a cast to the PrecedingBoundaryEnd handlers, so the
    /// node converts implicitly to their parameter type.
    /// </summary>
    [DelegateRequest(1, 817, VisitorRequest.Visit)]
    protected virtual void VisitBoundaryCurrentMember( OraBoundaryCurrentMember node, TContext ctx)
    { VisitPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,817,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBoundaryCurrentMember( OraBoundaryCurrentMember node, TContext ctx)
    { BeforeChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,817,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBoundaryCurrentMember( OraBoundaryCurrentMember node, TContext ctx)
    { AfterChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,817,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBoundaryCurrentMember( OraBoundaryCurrentMember node, TContext ctx)
    { EnterNodePrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,817,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBoundaryCurrentMember( OraBoundaryCurrentMember node, TContext ctx)
    { ExitNodePrecedingBoundaryEnd(node,ctx); }

    /// <summary>
    /// BoundaryExprFollowing goes to the same PrecedingBoundaryEnd handlers as
    /// BoundaryExprPreceding. Any difference between the two must come from overriding these
    /// specific methods.
    /// </summary>
    [DelegateRequest(1, 818, VisitorRequest.Visit)]
    protected virtual void VisitBoundaryExprFollowing( OraBoundaryExprFollowing node, TContext ctx)
    { VisitPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,818,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBoundaryExprFollowing( OraBoundaryExprFollowing node, TContext ctx)
    { BeforeChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,818,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBoundaryExprFollowing( OraBoundaryExprFollowing node, TContext ctx)
    { AfterChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,818,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBoundaryExprFollowing( OraBoundaryExprFollowing node, TContext ctx)
    { EnterNodePrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,818,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBoundaryExprFollowing( OraBoundaryExprFollowing node, TContext ctx)
    { ExitNodePrecedingBoundaryEnd(node,ctx); }

    /// <summary>
    /// BoundaryExprPreceding shares its target with the other three boundary kinds that use
    /// PrecedingBoundaryEnd, so an override there affects all four.
    /// </summary>
    [DelegateRequest(1, 819, VisitorRequest.Visit)]
    protected virtual void VisitBoundaryExprPreceding( OraBoundaryExprPreceding node, TContext ctx)
    { VisitPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,819,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBoundaryExprPreceding( OraBoundaryExprPreceding node, TContext ctx)
    { BeforeChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,819,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBoundaryExprPreceding( OraBoundaryExprPreceding node, TContext ctx)
    { AfterChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,819,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBoundaryExprPreceding( OraBoundaryExprPreceding node, TContext ctx)
    { EnterNodePrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,819,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBoundaryExprPreceding( OraBoundaryExprPreceding node, TContext ctx)
    { ExitNodePrecedingBoundaryEnd(node,ctx); }

    /// <summary>
    /// BoundaryPrecedingFollowing is routed to Compound, not to PrecedingBoundaryEnd. Overrides of
    /// the PrecedingBoundaryEnd handlers therefore never see this node type.
    /// </summary>
    [DelegateRequest(1, 820, VisitorRequest.Visit)]
    protected virtual void VisitBoundaryPrecedingFollowing( OraBoundaryPrecedingFollowing node, TContext ctx)
    { VisitCompound(node,ctx); }
    [DelegateRequest(1,820,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBoundaryPrecedingFollowing( OraBoundaryPrecedingFollowing node, TContext ctx)
    { BeforeChildrenCompound(node,ctx); }
    [DelegateRequest(1,820,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBoundaryPrecedingFollowing( OraBoundaryPrecedingFollowing node, TContext ctx)
    { AfterChildrenCompound(node,ctx); }
    [DelegateRequest(1,820,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBoundaryPrecedingFollowing( OraBoundaryPrecedingFollowing node, TContext ctx)
    { EnterNodeCompound(node,ctx); }
    [DelegateRequest(1,820,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBoundaryPrecedingFollowing( OraBoundaryPrecedingFollowing node, TContext ctx)
    { ExitNodeCompound(node,ctx); }

    /// <summary>
    /// BoundaryUnboundedFollowing is the fourth type that forwards to PrecedingBoundaryEnd,
    /// alongside CurrentMember, ExprFollowing and ExprPreceding.
    /// </summary>
    [DelegateRequest(1, 821, VisitorRequest.Visit)]
    protected virtual void VisitBoundaryUnboundedFollowing( OraBoundaryUnboundedFollowing node, TContext ctx)
    { VisitPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,821,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBoundaryUnboundedFollowing( OraBoundaryUnboundedFollowing node, TContext ctx)
    { BeforeChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,821,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBoundaryUnboundedFollowing( OraBoundaryUnboundedFollowing node, TContext ctx)
    { AfterChildrenPrecedingBoundaryEnd(node,ctx); }
    [DelegateRequest(1,821,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBoundaryUnboundedFollowing( OraBoundaryUnboundedFollowing node, TContext ctx)
    { EnterNodePrecedingBoundaryEnd(node,ctx); }
    /// <summary>
    /// ExitNode for the unbounded-following boundary ends the class's handler list here. Like every
    /// method above, it returns nothing, so any result is left in ctx or the node by the target
    /// handler.
    /// </summary>
    [DelegateRequest(1,821,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBoundaryUnboundedFollowing( OraBoundaryUnboundedFollowing node, TContext ctx)
    { ExitNodePrecedingBoundaryEnd(node,ctx); }
  }
}
