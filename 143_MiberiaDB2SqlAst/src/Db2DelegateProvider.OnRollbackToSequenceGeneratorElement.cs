/*
 * Gives each of a set of Db2-prefixed syntax tree node types a default hook per visitor phase, and
 * each hook hands its node and context, unchanged, to the hook of the same phase for a broader
 * node kind. Most types go to the Compound hooks; the rest go to the OrganizeByRowUsing,
 * OrganizeByValue, Distribution, PartitionProperty or DistributionClauseOption hooks. Each hook
 * carries a DelegateRequest attribute with a type number and a VisitorRequest phase. The hooks
 * keep no fields and return nothing, so any effect happens through the hook they call, the node or
 * the context. A derived class can override one hook to change one phase for one node type.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Generic fallback for Db2OnRollback.
    /// </summary>
    [DelegateRequest(1, 117, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnRollback(Db2OnRollback node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2OrganizeBy.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.Visit)]
    protected virtual void VisitOrganizeBy(Db2OrganizeBy node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// The number 118 appears on all five OrganizeBy hooks and only the VisitorRequest value
    /// differs. Within this file, the number is what ties a node type's hooks together, and the
    /// phase value is what tells them apart.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrganizeBy(Db2OrganizeBy node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// Overriding only this hook changes the AfterChildren phase for Db2OrganizeBy nodes. The other
    /// four OrganizeBy hooks keep forwarding to their Compound counterparts.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrganizeBy(Db2OrganizeBy node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 118, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrganizeBy(Db2OrganizeBy node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 118, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrganizeBy(Db2OrganizeBy node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2OrganizeByDimensionsClause.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.Visit)]
    protected virtual void VisitOrganizeByDimensionsClause(Db2OrganizeByDimensionsClause node, TContext ctx) { VisitOrganizeByRowUsing(node, ctx); }
    /// <summary>
    /// Db2OrganizeByDimensionsClause goes to the OrganizeByRowUsing hooks rather than to Compound,
    /// so whatever those hooks do also applies to dimension clauses. The call compiles only because
    /// this node type converts to the parameter type of the RowUsing hooks.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrganizeByDimensionsClause(Db2OrganizeByDimensionsClause node, TContext ctx) { BeforeChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 119, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrganizeByDimensionsClause(Db2OrganizeByDimensionsClause node, TContext ctx) { AfterChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 119, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrganizeByDimensionsClause(Db2OrganizeByDimensionsClause node, TContext ctx) { EnterNodeOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 119, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrganizeByDimensionsClause(Db2OrganizeByDimensionsClause node, TContext ctx) { ExitNodeOrganizeByRowUsing(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2OrganizeByInsertTime.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.Visit)]
    protected virtual void VisitOrganizeByInsertTime(Db2OrganizeByInsertTime node, TContext ctx) { VisitOrganizeByRowUsing(node, ctx); }
    /// <summary>
    /// InsertTime, DimensionsClause and KeySequence all share the OrganizeByRowUsing hooks.
    /// Changing a RowUsing hook therefore reaches all three node kinds at once, except where a
    /// derived class also overrides one of these per-type hooks.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrganizeByInsertTime(Db2OrganizeByInsertTime node, TContext ctx) { BeforeChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 120, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrganizeByInsertTime(Db2OrganizeByInsertTime node, TContext ctx) { AfterChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 120, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrganizeByInsertTime(Db2OrganizeByInsertTime node, TContext ctx) { EnterNodeOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 120, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrganizeByInsertTime(Db2OrganizeByInsertTime node, TContext ctx) { ExitNodeOrganizeByRowUsing(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2OrganizeByKeySequence.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.Visit)]
    protected virtual void VisitOrganizeByKeySequence(Db2OrganizeByKeySequence node, TContext ctx) { VisitOrganizeByRowUsing(node, ctx); }
    /// <summary>
    /// The node is passed on as received and the hook returns void, so no hook in this file can
    /// swap in a different node. Any change has to be made to the node itself or recorded in the
    /// context.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrganizeByKeySequence(Db2OrganizeByKeySequence node, TContext ctx) { BeforeChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 121, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrganizeByKeySequence(Db2OrganizeByKeySequence node, TContext ctx) { AfterChildrenOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 121, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrganizeByKeySequence(Db2OrganizeByKeySequence node, TContext ctx) { EnterNodeOrganizeByRowUsing(node, ctx); }
    [DelegateRequest(1, 121, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrganizeByKeySequence(Db2OrganizeByKeySequence node, TContext ctx) { ExitNodeOrganizeByRowUsing(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2OrganizeByRowColumn.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.Visit)]
    protected virtual void VisitOrganizeByRowColumn(Db2OrganizeByRowColumn node, TContext ctx) { VisitOrganizeByValue(node, ctx); }
    /// <summary>
    /// Db2OrganizeByRowColumn is the only type in this file routed to the OrganizeByValue hooks.
    /// Overriding the OrganizeByRowUsing hooks, which serve the other OrganizeBy variants, does not
    /// reach row-column nodes.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrganizeByRowColumn(Db2OrganizeByRowColumn node, TContext ctx) { BeforeChildrenOrganizeByValue(node, ctx); }
    [DelegateRequest(1, 122, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrganizeByRowColumn(Db2OrganizeByRowColumn node, TContext ctx) { AfterChildrenOrganizeByValue(node, ctx); }
    [DelegateRequest(1, 122, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrganizeByRowColumn(Db2OrganizeByRowColumn node, TContext ctx) { EnterNodeOrganizeByValue(node, ctx); }
    [DelegateRequest(1, 122, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrganizeByRowColumn(Db2OrganizeByRowColumn node, TContext ctx) { ExitNodeOrganizeByValue(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitionBySize.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.Visit)]
    protected virtual void VisitPartitionBySize(Db2PartitionBySize node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// Db2PartitionBySize, like most types in this file, falls back to the Compound hooks. Ten of
    /// the seventeen node types named here end up there, so a change to a Compound hook has the
    /// widest reach of any target used in this file.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionBySize(Db2PartitionBySize node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 123, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionBySize(Db2PartitionBySize node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 123, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionBySize(Db2PartitionBySize node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 123, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionBySize(Db2PartitionBySize node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitionElement.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.Visit)]
    protected virtual void VisitPartitionElement(Db2PartitionElement node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// These hooks do no null check on node or ctx before forwarding. What happens with a null node
    /// is decided entirely by the Compound hook that receives it.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionElement(Db2PartitionElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionElement(Db2PartitionElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionElement(Db2PartitionElement node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionElement(Db2PartitionElement node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitionHashSpace.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.Visit)]
    protected virtual void VisitPartitionHashSpace(Db2PartitionHashSpace node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// ctx is passed by value. If TContext is a struct, the Compound hook works on a copy, and
    /// changes it makes to the copy's own fields are not seen by the caller of this hook.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionHashSpace(Db2PartitionHashSpace node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionHashSpace(Db2PartitionHashSpace node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionHashSpace(Db2PartitionHashSpace node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionHashSpace(Db2PartitionHashSpace node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitioningClause.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.Visit)]
    protected virtual void VisitPartitioningClause(Db2PartitioningClause node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// Db2PartitioningClause falls back to Compound, while Db2PartitioningKey just below goes to
    /// the Distribution hooks. Similar names here do not mean shared default handling.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitioningClause(Db2PartitioningClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitioningClause(Db2PartitioningClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitioningClause(Db2PartitioningClause node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitioningClause(Db2PartitioningClause node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitioningKey.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.Visit)]
    protected virtual void VisitPartitioningKey(Db2PartitioningKey node, TContext ctx) { VisitDistribution(node, ctx); }
    /// <summary>
    /// Db2PartitioningKey is the only type in this file that forwards to the Distribution hooks, so
    /// overriding a Distribution hook affects it through every phase that is not overridden here.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitioningKey(Db2PartitioningKey node, TContext ctx) { BeforeChildrenDistribution(node, ctx); }
    [DelegateRequest(1, 127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitioningKey(Db2PartitioningKey node, TContext ctx) { AfterChildrenDistribution(node, ctx); }
    [DelegateRequest(1, 127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitioningKey(Db2PartitioningKey node, TContext ctx) { EnterNodeDistribution(node, ctx); }
    [DelegateRequest(1, 127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitioningKey(Db2PartitioningKey node, TContext ctx) { ExitNodeDistribution(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitionRangeWidth.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.Visit)]
    protected virtual void VisitPartitionRangeWidth(Db2PartitionRangeWidth node, TContext ctx) { VisitPartitionProperty(node, ctx); }
    /// <summary>
    /// Db2PartitionRangeWidth and Db2PartitionTablespace both use the PartitionProperty hooks. A
    /// change to a PartitionProperty hook reaches both unless one of their own hooks is overridden.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionRangeWidth(Db2PartitionRangeWidth node, TContext ctx) { BeforeChildrenPartitionProperty(node, ctx); }
    [DelegateRequest(1, 128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionRangeWidth(Db2PartitionRangeWidth node, TContext ctx) { AfterChildrenPartitionProperty(node, ctx); }
    [DelegateRequest(1, 128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionRangeWidth(Db2PartitionRangeWidth node, TContext ctx) { EnterNodePartitionProperty(node, ctx); }
    [DelegateRequest(1, 128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionRangeWidth(Db2PartitionRangeWidth node, TContext ctx) { ExitNodePartitionProperty(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2PartitionTablespace.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.Visit)]
    protected virtual void VisitPartitionTablespace(Db2PartitionTablespace node, TContext ctx) { VisitPartitionProperty(node, ctx); }
    /// <summary>
    /// Each Tablespace hook calls the PartitionProperty hook of the same phase, and it never calls
    /// one of a different phase. The same holds for every hook in this file.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionTablespace(Db2PartitionTablespace node, TContext ctx) { BeforeChildrenPartitionProperty(node, ctx); }
    [DelegateRequest(1, 129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionTablespace(Db2PartitionTablespace node, TContext ctx) { AfterChildrenPartitionProperty(node, ctx); }
    [DelegateRequest(1, 129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionTablespace(Db2PartitionTablespace node, TContext ctx) { EnterNodePartitionProperty(node, ctx); }
    [DelegateRequest(1, 129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionTablespace(Db2PartitionTablespace node, TContext ctx) { ExitNodePartitionProperty(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2Pctfree.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.Visit)]
    protected virtual void VisitPctfree(Db2Pctfree node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// No hook here catches exceptions. Anything thrown by the Compound hook reaches whoever
    /// invoked the Pctfree hook, unchanged.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPctfree(Db2Pctfree node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPctfree(Db2Pctfree node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePctfree(Db2Pctfree node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePctfree(Db2Pctfree node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2RangePartitionSpec.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.Visit)]
    protected virtual void VisitRangePartitionSpec(Db2RangePartitionSpec node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// The attribute's phase matches both the method name and the phase of the hook it calls. For
    /// example, this BeforeChildren hook is tagged BeforeChildren and calls BeforeChildrenCompound,
    /// and every hook in this file keeps that three-way match.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRangePartitionSpec(Db2RangePartitionSpec node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRangePartitionSpec(Db2RangePartitionSpec node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRangePartitionSpec(Db2RangePartitionSpec node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRangePartitionSpec(Db2RangePartitionSpec node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2Replicated.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.Visit)]
    protected virtual void VisitReplicated(Db2Replicated node, TContext ctx) { VisitDistributionClauseOption(node, ctx); }
    /// <summary>
    /// Db2Replicated goes to the DistributionClauseOption hooks, not to the Distribution hooks used
    /// by Db2PartitioningKey, so changes to one of those targets do not reach the other type.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplicated(Db2Replicated node, TContext ctx) { BeforeChildrenDistributionClauseOption(node, ctx); }
    [DelegateRequest(1, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplicated(Db2Replicated node, TContext ctx) { AfterChildrenDistributionClauseOption(node, ctx); }
    [DelegateRequest(1, 132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplicated(Db2Replicated node, TContext ctx) { EnterNodeDistributionClauseOption(node, ctx); }
    [DelegateRequest(1, 132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplicated(Db2Replicated node, TContext ctx) { ExitNodeDistributionClauseOption(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2SecurityPolicy.
    /// </summary>
    [DelegateRequest(1, 133, VisitorRequest.Visit)]
    protected virtual void VisitSecurityPolicy(Db2SecurityPolicy node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// Db2SecurityPolicy, number 133, relies fully on the Compound hooks. Giving it its own
    /// behaviour means overriding the hooks here, per phase, rather than changing Compound.
    /// </summary>
    [DelegateRequest(1, 133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSecurityPolicy(Db2SecurityPolicy node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSecurityPolicy(Db2SecurityPolicy node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 133, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSecurityPolicy(Db2SecurityPolicy node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 133, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSecurityPolicy(Db2SecurityPolicy node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Generic fallback for Db2SequenceGeneratorElement.
    /// </summary>
    [DelegateRequest(1, 134, VisitorRequest.Visit)]
    protected virtual void VisitSequenceGeneratorElement(Db2SequenceGeneratorElement node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// Like the Visit hook above it, this BeforeChildren hook for number 134 forwards to its
    /// Compound counterpart with the node and context unchanged.
    /// </summary>
    [DelegateRequest(1, 134, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSequenceGeneratorElement(Db2SequenceGeneratorElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
}
