/*
 * Routes visitor callbacks for a set of Td syntax-tree node types to the handlers of the broader
 * node categories they belong to. Each method carries a DelegateRequest attribute naming the
 * visitor phase it serves (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) and a
 * second numeric argument that all phase methods of one node type share. Every body is a single
 * forwarding call that passes the same node and context on, so by default these node types are
 * handled as their category: statement, compound, table scope, order by, window specification,
 * select body clause, or the shared time and values/hash handlers. Because every method is
 * protected virtual, a subclass can override one phase of one node type, or override a category
 * handler to change every type that forwards to it.
 */
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.T12Data.Sql.Ast
{
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
    /// <summary>
    /// The explicit upcast to SqlStat makes the call bind to the statement-level handler, so
    /// request modifier nodes are treated as statements; the second attribute argument, 723, is
    /// shared by all of this type's phase methods.
    /// </summary>
    [DelegateRequest(1, 723, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenUsingRequestModifier(TdUsingRequestModifier node, TContext ctx) => AfterChildrenStat((SqlStat)node, ctx);
    /// <summary>
    /// An override that still wants the statement behaviour must call the base method, because the
    /// forwarding call exists only in this default body.
    /// </summary>
    [DelegateRequest(1, 723, VisitorRequest.EnterNode)]protected virtual void EnterNodeUsingRequestModifier(TdUsingRequestModifier node, TContext ctx) => EnterNodeStat((SqlStat)node, ctx);
    /// <summary>
    /// EnterNode and ExitNode are separate virtual members, so overriding one leaves the other
    /// forwarding to the statement handler; an override that sets up something in ctx on entry
    /// needs a matching ExitNode override to undo it.
    /// </summary>
    [DelegateRequest(1, 723, VisitorRequest.ExitNode)]protected virtual void ExitNodeUsingRequestModifier(TdUsingRequestModifier node, TContext ctx) => ExitNodeStat((SqlStat)node, ctx);
    /// <summary>
    /// Column nodes of a request modifier fall back to the generic compound handlers rather than
    /// the statement ones used by their parent modifier, so an override of the Stat handlers does
    /// not reach them.
    /// </summary>
    [DelegateRequest(1, 724, VisitorRequest.Visit)]protected virtual void VisitUsingRequestModifierColumn(TdUsingRequestModifierColumn node, TContext ctx) => VisitCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 724, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenUsingRequestModifierColumn(TdUsingRequestModifierColumn node, TContext ctx) => BeforeChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 724, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenUsingRequestModifierColumn(TdUsingRequestModifierColumn node, TContext ctx) => AfterChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 724, VisitorRequest.EnterNode)]protected virtual void EnterNodeUsingRequestModifierColumn(TdUsingRequestModifierColumn node, TContext ctx) => EnterNodeCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 724, VisitorRequest.ExitNode)]protected virtual void ExitNodeUsingRequestModifierColumn(TdUsingRequestModifierColumn node, TContext ctx) => ExitNodeCompound((SqlCompound)node, ctx);
    /// <summary>
    /// Unlike the column handlers above, these pass the node without a cast, so the compiler binds
    /// to the most specific VisitCompound overload that accepts a TdUsingSpec.
    /// </summary>
    [DelegateRequest(1, 725, VisitorRequest.Visit)]protected virtual void VisitUsingSpec(TdUsingSpec node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 725, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenUsingSpec(TdUsingSpec node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 725, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenUsingSpec(TdUsingSpec node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 725, VisitorRequest.EnterNode)]protected virtual void EnterNodeUsingSpec(TdUsingSpec node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 725, VisitorRequest.ExitNode)]protected virtual void ExitNodeUsingSpec(TdUsingSpec node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// Valid time nodes share the ValidOrTransactionTime handlers; overriding one of those changes
    /// valid, transaction and system time nodes together, while overriding VisitValidTime changes
    /// only valid time nodes.
    /// </summary>
    [DelegateRequest(1, 726, VisitorRequest.Visit)]protected virtual void VisitValidTime(TdValidTime node, TContext ctx) => VisitValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 726, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenValidTime(TdValidTime node, TContext ctx) => BeforeChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 726, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenValidTime(TdValidTime node, TContext ctx) => AfterChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 726, VisitorRequest.EnterNode)]protected virtual void EnterNodeValidTime(TdValidTime node, TContext ctx) => EnterNodeValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 726, VisitorRequest.ExitNode)]protected virtual void ExitNodeValidTime(TdValidTime node, TContext ctx) => ExitNodeValidOrTransactionTime(node, ctx);
    /// <summary>
    /// Transaction time nodes reach the same shared handlers as valid time nodes, so a category
    /// override cannot tell them apart unless it inspects the node's runtime type.
    /// </summary>
    [DelegateRequest(1, 727, VisitorRequest.Visit)]protected virtual void VisitTransactionTime(TdTransactionTime node, TContext ctx) => VisitValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 727, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenTransactionTime(TdTransactionTime node, TContext ctx) => BeforeChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 727, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenTransactionTime(TdTransactionTime node, TContext ctx) => AfterChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 727, VisitorRequest.EnterNode)]protected virtual void EnterNodeTransactionTime(TdTransactionTime node, TContext ctx) => EnterNodeValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 727, VisitorRequest.ExitNode)]protected virtual void ExitNodeTransactionTime(TdTransactionTime node, TContext ctx) => ExitNodeValidOrTransactionTime(node, ctx);
    /// <summary>
    /// System time nodes also route to the ValidOrTransactionTime handlers; for example, the
    /// EnterNode phase of a TdSystemTime node runs EnterNodeSystemTime, which calls
    /// EnterNodeValidOrTransactionTime with the same node and ctx.
    /// </summary>
    [DelegateRequest(1, 728, VisitorRequest.Visit)]protected virtual void VisitSystemTime(TdSystemTime node, TContext ctx) => VisitValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 728, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenSystemTime(TdSystemTime node, TContext ctx) => BeforeChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 728, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenSystemTime(TdSystemTime node, TContext ctx) => AfterChildrenValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 728, VisitorRequest.EnterNode)]protected virtual void EnterNodeSystemTime(TdSystemTime node, TContext ctx) => EnterNodeValidOrTransactionTime(node, ctx);
    [DelegateRequest(1, 728, VisitorRequest.ExitNode)]protected virtual void ExitNodeSystemTime(TdSystemTime node, TContext ctx) => ExitNodeValidOrTransactionTime(node, ctx);
    /// <summary>
    /// Values nodes forward to the shared ValuesHash handlers, the same ones used by hash nodes
    /// below.
    /// </summary>
    [DelegateRequest(1, 729, VisitorRequest.Visit)]protected virtual void VisitValues(TdValues node, TContext ctx) => VisitValuesHash(node, ctx);
    [DelegateRequest(1, 729, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenValues(TdValues node, TContext ctx) => BeforeChildrenValuesHash(node, ctx);
    [DelegateRequest(1, 729, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenValues(TdValues node, TContext ctx) => AfterChildrenValuesHash(node, ctx);
    [DelegateRequest(1, 729, VisitorRequest.EnterNode)]protected virtual void EnterNodeValues(TdValues node, TContext ctx) => EnterNodeValuesHash(node, ctx);
    [DelegateRequest(1, 729, VisitorRequest.ExitNode)]protected virtual void ExitNodeValues(TdValues node, TContext ctx) => ExitNodeValuesHash(node, ctx);
    /// <summary>
    /// Hash nodes share the ValuesHash handlers with values nodes, so one override of, say,
    /// AfterChildrenValuesHash affects both types.
    /// </summary>
    [DelegateRequest(1, 730, VisitorRequest.Visit)]protected virtual void VisitHash(TdHash node, TContext ctx) => VisitValuesHash(node, ctx);
    [DelegateRequest(1, 730, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenHash(TdHash node, TContext ctx) => BeforeChildrenValuesHash(node, ctx);
    [DelegateRequest(1, 730, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenHash(TdHash node, TContext ctx) => AfterChildrenValuesHash(node, ctx);
    [DelegateRequest(1, 730, VisitorRequest.EnterNode)]protected virtual void EnterNodeHash(TdHash node, TContext ctx) => EnterNodeValuesHash(node, ctx);
    [DelegateRequest(1, 730, VisitorRequest.ExitNode)]protected virtual void ExitNodeHash(TdHash node, TContext ctx) => ExitNodeValuesHash(node, ctx);
    /// <summary>
    /// A values sequence goes to the compound handlers, not the ValuesHash ones, so overrides of
    /// the ValuesHash handlers do not apply to it.
    /// </summary>
    [DelegateRequest(1, 731, VisitorRequest.Visit)]protected virtual void VisitValuesSequence(TdValuesSequence node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 731, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenValuesSequence(TdValuesSequence node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 731, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenValuesSequence(TdValuesSequence node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 731, VisitorRequest.EnterNode)]protected virtual void EnterNodeValuesSequence(TdValuesSequence node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 731, VisitorRequest.ExitNode)]protected virtual void ExitNodeValuesSequence(TdValuesSequence node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// Version char nodes are handled as plain compounds through an explicit SqlCompound cast.
    /// </summary>
    [DelegateRequest(1, 732, VisitorRequest.Visit)]protected virtual void VisitVersionChar(TdVersionChar node, TContext ctx) => VisitCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 732, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenVersionChar(TdVersionChar node, TContext ctx) => BeforeChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 732, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenVersionChar(TdVersionChar node, TContext ctx) => AfterChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 732, VisitorRequest.EnterNode)]protected virtual void EnterNodeVersionChar(TdVersionChar node, TContext ctx) => EnterNodeCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 732, VisitorRequest.ExitNode)]protected virtual void ExitNodeVersionChar(TdVersionChar node, TContext ctx) => ExitNodeCompound((SqlCompound)node, ctx);
    /// <summary>
    /// Volatile table scopes are cast to SqlTableScope so that every phase runs the general table
    /// scope handler, which also keeps any scope-related work in those handlers in step for
    /// volatile tables.
    /// </summary>
    [DelegateRequest(1, 733, VisitorRequest.Visit)]protected virtual void VisitVolatileTableScope(TdVolatileTableScope node, TContext ctx) => VisitTableScope((SqlTableScope)node, ctx);
    [DelegateRequest(1, 733, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenVolatileTableScope(TdVolatileTableScope node, TContext ctx) => BeforeChildrenTableScope((SqlTableScope)node, ctx);
    [DelegateRequest(1, 733, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenVolatileTableScope(TdVolatileTableScope node, TContext ctx) => AfterChildrenTableScope((SqlTableScope)node, ctx);
    [DelegateRequest(1, 733, VisitorRequest.EnterNode)]protected virtual void EnterNodeVolatileTableScope(TdVolatileTableScope node, TContext ctx) => EnterNodeTableScope((SqlTableScope)node, ctx);
    [DelegateRequest(1, 733, VisitorRequest.ExitNode)]protected virtual void ExitNodeVolatileTableScope(TdVolatileTableScope node, TContext ctx) => ExitNodeTableScope((SqlTableScope)node, ctx);
    /// <summary>
    /// When/else nodes use the compound handlers for all five phases.
    /// </summary>
    [DelegateRequest(1, 734, VisitorRequest.Visit)]protected virtual void VisitWhenElse(TdWhenElse node, TContext ctx) => VisitCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 734, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWhenElse(TdWhenElse node, TContext ctx) => BeforeChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 734, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWhenElse(TdWhenElse node, TContext ctx) => AfterChildrenCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 734, VisitorRequest.EnterNode)]protected virtual void EnterNodeWhenElse(TdWhenElse node, TContext ctx) => EnterNodeCompound((SqlCompound)node, ctx);
    [DelegateRequest(1, 734, VisitorRequest.ExitNode)]protected virtual void ExitNodeWhenElse(TdWhenElse node, TContext ctx) => ExitNodeCompound((SqlCompound)node, ctx);
    /// <summary>
    /// Window order clauses reuse the OrderBy handlers, so any change to ordering handling made in
    /// those handlers applies inside window specifications too.
    /// </summary>
    [DelegateRequest(1, 735, VisitorRequest.Visit)]protected virtual void VisitWindowOrderBy(TdWindowOrderBy node, TContext ctx) => VisitOrderBy((SqlOrderBy)node, ctx);
    [DelegateRequest(1, 735, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWindowOrderBy(TdWindowOrderBy node, TContext ctx) => BeforeChildrenOrderBy((SqlOrderBy)node, ctx);
    [DelegateRequest(1, 735, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWindowOrderBy(TdWindowOrderBy node, TContext ctx) => AfterChildrenOrderBy((SqlOrderBy)node, ctx);
    [DelegateRequest(1, 735, VisitorRequest.EnterNode)]protected virtual void EnterNodeWindowOrderBy(TdWindowOrderBy node, TContext ctx) => EnterNodeOrderBy((SqlOrderBy)node, ctx);
    [DelegateRequest(1, 735, VisitorRequest.ExitNode)]protected virtual void ExitNodeWindowOrderBy(TdWindowOrderBy node, TContext ctx) => ExitNodeOrderBy((SqlOrderBy)node, ctx);
    /// <summary>
    /// The cast to SqlWindowSpecification is required: without it, overload resolution would pick
    /// this same method, because TdWindowSpecification is the more specific parameter type, and the
    /// call would recurse until the stack overflows.
    /// </summary>
    [DelegateRequest(1, 736, VisitorRequest.Visit)]protected virtual void VisitWindowSpecification(TdWindowSpecification node, TContext ctx) => VisitWindowSpecification((SqlWindowSpecification)node, ctx);
    /// <summary>
    /// Same cast rule as above; each phase below must keep its SqlWindowSpecification cast, or it
    /// would call itself.
    /// </summary>
    [DelegateRequest(1, 736, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWindowSpecification(TdWindowSpecification node, TContext ctx) => BeforeChildrenWindowSpecification((SqlWindowSpecification)node, ctx);
    [DelegateRequest(1, 736, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWindowSpecification(TdWindowSpecification node, TContext ctx) => AfterChildrenWindowSpecification((SqlWindowSpecification)node, ctx);
    [DelegateRequest(1, 736, VisitorRequest.EnterNode)]protected virtual void EnterNodeWindowSpecification(TdWindowSpecification node, TContext ctx) => EnterNodeWindowSpecification((SqlWindowSpecification)node, ctx);
    /// <summary>
    /// The exit handler keeps the cast too, so the category-level ExitNodeWindowSpecification runs
    /// instead of this method calling itself.
    /// </summary>
    [DelegateRequest(1, 736, VisitorRequest.ExitNode)]protected virtual void ExitNodeWindowSpecification(TdWindowSpecification node, TContext ctx) => ExitNodeWindowSpecification((SqlWindowSpecification)node, ctx);
    /// <summary>
    /// With clauses forward to the SelectBodyClause handlers, so they share per-phase behaviour
    /// with the other select body clauses.
    /// </summary>
    [DelegateRequest(1, 737, VisitorRequest.Visit)]protected virtual void VisitWithClause(TdWithClause node, TContext ctx) => VisitSelectBodyClause(node, ctx);
    [DelegateRequest(1, 737, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWithClause(TdWithClause node, TContext ctx) => BeforeChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 737, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWithClause(TdWithClause node, TContext ctx) => AfterChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 737, VisitorRequest.EnterNode)]protected virtual void EnterNodeWithClause(TdWithClause node, TContext ctx) => EnterNodeSelectBodyClause(node, ctx);
    [DelegateRequest(1, 737, VisitorRequest.ExitNode)]protected virtual void ExitNodeWithClause(TdWithClause node, TContext ctx) => ExitNodeSelectBodyClause(node, ctx);
    /// <summary>
    /// With deleted rows nodes use the same SelectBodyClause handlers as with clauses; a category
    /// override affects both.
    /// </summary>
    [DelegateRequest(1, 738, VisitorRequest.Visit)]protected virtual void VisitWithDeletedRows(TdWithDeletedRows node, TContext ctx) => VisitSelectBodyClause(node, ctx);
    [DelegateRequest(1, 738, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWithDeletedRows(TdWithDeletedRows node, TContext ctx) => BeforeChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 738, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWithDeletedRows(TdWithDeletedRows node, TContext ctx) => AfterChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 738, VisitorRequest.EnterNode)]protected virtual void EnterNodeWithDeletedRows(TdWithDeletedRows node, TContext ctx) => EnterNodeSelectBodyClause(node, ctx);
    [DelegateRequest(1, 738, VisitorRequest.ExitNode)]protected virtual void ExitNodeWithDeletedRows(TdWithDeletedRows node, TContext ctx) => ExitNodeSelectBodyClause(node, ctx);
    /// <summary>
    /// With error nodes fall back to the uncast compound handlers for the three phases defined
    /// here.
    /// </summary>
    [DelegateRequest(1, 739, VisitorRequest.Visit)]protected virtual void VisitWithError(TdWithError node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 739, VisitorRequest.BeforeChildren)]protected virtual void BeforeChildrenWithError(TdWithError node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 739, VisitorRequest.AfterChildren)]protected virtual void AfterChildrenWithError(TdWithError node, TContext ctx) => AfterChildrenCompound(node, ctx); } }
