/*
 * Routes visitor callbacks for sixteen node types, tagged 692 to 707, to the handlers of the more
 * general node kinds they belong to. Each method carries a DelegateRequest attribute that pairs a
 * tag with one visitor phase. Its whole body hands the node and context on to the same phase's
 * handler for a broader kind, such as a compound, statement, call, set query, table element or
 * table constraint definition. By default these nodes are therefore processed exactly as their
 * general kind is, and a subclass changes that by overriding a single virtual method. The context
 * is never read or changed here; it only flows through to the general handler.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Every method for TdShowStatisticsQCD carries the same tag, 692, and differs only in the
    /// VisitorRequest phase. The groups below follow this layout, so a new node type needs its own
    /// tag repeated across each phase it handles.
    /// </summary>
    [DelegateRequest(1, 692, VisitorRequest.Visit)]
    protected virtual void VisitShowStatisticsQCD(TdShowStatisticsQCD node, TContext ctx)
    {
        // Reuses the shared show-statistics handler, so QCD nodes get the same default work as the
        // base form. Overriding this method changes QCD handling only and leaves
        // VisitShowStatisticsBase untouched for its other callers.
        this.VisitShowStatisticsBase(node, ctx);
    }

    [DelegateRequest(1, 692, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShowStatisticsQCD(TdShowStatisticsQCD node, TContext ctx)
    {
        // Each phase maps to the matching phase of the base handler, never to a different one.
        // Mixing phases here, for example calling the AfterChildren base from BeforeChildren,
        // would run base logic at the wrong point of the walk.
        this.BeforeChildrenShowStatisticsBase(node, ctx);
    }

    [DelegateRequest(1, 692, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShowStatisticsQCD(TdShowStatisticsQCD node, TContext ctx)
    {
        this.AfterChildrenShowStatisticsBase(node, ctx);
    }

    [DelegateRequest(1, 692, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShowStatisticsQCD(TdShowStatisticsQCD node, TContext ctx)
    {
        this.EnterNodeShowStatisticsBase(node, ctx);
    }

    [DelegateRequest(1, 692, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShowStatisticsQCD(TdShowStatisticsQCD node, TContext ctx)
    {
        // When the visitor calls ExitNode relative to the other phases is decided by the caller,
        // not by this forwarding method.
        this.ExitNodeShowStatisticsBase(node, ctx);
    }

    /// <summary>
    /// TdUsingModified has no logic of its own. All five phases fall through to the compound
    /// handlers, so by default it is treated as a plain compound node.
    /// </summary>
    [DelegateRequest(1, 693, VisitorRequest.Visit)]
    protected virtual void VisitUsingModified(TdUsingModified node, TContext ctx)
    {
        // The node is passed without a cast, so the compiler binds to whichever VisitCompound
        // overload best fits the static type TdUsingModified.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 693, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUsingModified(TdUsingModified node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 693, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUsingModified(TdUsingModified node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 693, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUsingModified(TdUsingModified node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 693, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUsingModified(TdUsingModified node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdStatisticsKeyword (tag 694) and TdStatKeyword (tag 695) both forward to the StatisticsStat
    /// handlers, so both keyword nodes are processed identically by default. To tell them apart,
    /// override the group for one tag and leave the other alone.
    /// </summary>
    [DelegateRequest(1, 694, VisitorRequest.Visit)]
    protected virtual void VisitStatisticsKeyword(TdStatisticsKeyword node, TContext ctx)
    {
        // Overriding VisitStatisticsStat in a subclass affects both keyword groups at once,
        // because each of them funnels here.
        this.VisitStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 694, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatisticsKeyword(TdStatisticsKeyword node, TContext ctx)
    {
        this.BeforeChildrenStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 694, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatisticsKeyword(TdStatisticsKeyword node, TContext ctx)
    {
        this.AfterChildrenStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 694, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatisticsKeyword(TdStatisticsKeyword node, TContext ctx)
    {
        this.EnterNodeStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 694, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatisticsKeyword(TdStatisticsKeyword node, TContext ctx)
    {
        this.ExitNodeStatisticsStat(node, ctx);
    }

    /// <summary>
    /// Same routing as tag 694. It is kept as a separate group so that this node type can be given
    /// distinct handling without touching the other keyword node.
    /// </summary>
    [DelegateRequest(1, 695, VisitorRequest.Visit)]
    protected virtual void VisitStatKeyword(TdStatKeyword node, TContext ctx)
    {
        this.VisitStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 695, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatKeyword(TdStatKeyword node, TContext ctx)
    {
        this.BeforeChildrenStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 695, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatKeyword(TdStatKeyword node, TContext ctx)
    {
        this.AfterChildrenStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 695, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatKeyword(TdStatKeyword node, TContext ctx)
    {
        this.EnterNodeStatisticsStat(node, ctx);
    }

    [DelegateRequest(1, 695, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatKeyword(TdStatKeyword node, TContext ctx)
    {
        this.ExitNodeStatisticsStat(node, ctx);
    }

    /// <summary>
    /// Storage format nodes are handled as generic compounds. Any override of the compound handlers
    /// therefore also applies to them unless these methods are overridden too.
    /// </summary>
    [DelegateRequest(1, 696, VisitorRequest.Visit)]
    protected virtual void VisitStorageFormat(TdStorageFormat node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 696, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStorageFormat(TdStorageFormat node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 696, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStorageFormat(TdStorageFormat node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 696, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStorageFormat(TdStorageFormat node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 696, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStorageFormat(TdStorageFormat node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The explicit cast to SqlCall fixes the static type used for overload resolution, so the
    /// compiler binds to the VisitCall overload that takes SqlCall. Removing it could bind to
    /// another VisitCall overload if one accepts a type closer to TdSysExecSqlCall.
    /// </summary>
    [DelegateRequest(1, 697, VisitorRequest.Visit)]
    protected virtual void VisitSysExecSqlCall(TdSysExecSqlCall node, TContext ctx)
    {
        this.VisitCall((SqlCall)node, ctx);
    }

    [DelegateRequest(1, 697, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSysExecSqlCall(TdSysExecSqlCall node, TContext ctx)
    {
        // The same cast is repeated in every phase of this group. The five calls therefore resolve
        // to the SqlCall overloads consistently.
        this.BeforeChildrenCall((SqlCall)node, ctx);
    }

    [DelegateRequest(1, 697, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSysExecSqlCall(TdSysExecSqlCall node, TContext ctx)
    {
        this.AfterChildrenCall((SqlCall)node, ctx);
    }

    [DelegateRequest(1, 697, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSysExecSqlCall(TdSysExecSqlCall node, TContext ctx)
    {
        this.EnterNodeCall((SqlCall)node, ctx);
    }

    [DelegateRequest(1, 697, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSysExecSqlCall(TdSysExecSqlCall node, TContext ctx)
    {
        this.ExitNodeCall((SqlCall)node, ctx);
    }

    /// <summary>
    /// Unlike the delete, insert, merge and update groups, this group casts to SqlStat before
    /// calling. The cast pins which VisitStat overload the compiler chooses, so keep it when
    /// editing these calls.
    /// </summary>
    [DelegateRequest(1, 698, VisitorRequest.Visit)]
    protected virtual void VisitTemporalAbort(TdTemporalAbort node, TContext ctx)
    {
        this.VisitStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 698, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalAbort(TdTemporalAbort node, TContext ctx)
    {
        this.BeforeChildrenStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 698, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalAbort(TdTemporalAbort node, TContext ctx)
    {
        this.AfterChildrenStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 698, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalAbort(TdTemporalAbort node, TContext ctx)
    {
        // Casting in EnterNode as well as in Visit keeps every phase of this node on the SqlStat
        // overloads.
        this.EnterNodeStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 698, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalAbort(TdTemporalAbort node, TContext ctx)
    {
        this.ExitNodeStat((SqlStat)node, ctx);
    }

    /// <summary>
    /// A temporal column is routed to the table element handlers. Code that processes table
    /// elements in general therefore also sees these columns by default.
    /// </summary>
    [DelegateRequest(1, 699, VisitorRequest.Visit)]
    protected virtual void VisitTemporalColumn(TdTemporalColumn node, TContext ctx)
    {
        this.VisitTableElement(node, ctx);
    }

    [DelegateRequest(1, 699, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalColumn(TdTemporalColumn node, TContext ctx)
    {
        this.BeforeChildrenTableElement(node, ctx);
    }

    [DelegateRequest(1, 699, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalColumn(TdTemporalColumn node, TContext ctx)
    {
        this.AfterChildrenTableElement(node, ctx);
    }

    [DelegateRequest(1, 699, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalColumn(TdTemporalColumn node, TContext ctx)
    {
        this.EnterNodeTableElement(node, ctx);
    }

    [DelegateRequest(1, 699, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalColumn(TdTemporalColumn node, TContext ctx)
    {
        this.ExitNodeTableElement(node, ctx);
    }

    /// <summary>
    /// The four temporal data-change groups (delete at 700, insert at 701, merge at 702, update at
    /// 705) all forward to the statement handlers without a cast. Overload resolution then uses
    /// each node's own static type.
    /// </summary>
    [DelegateRequest(1, 700, VisitorRequest.Visit)]
    protected virtual void VisitTemporalDelete(TdTemporalDelete node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 700, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalDelete(TdTemporalDelete node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 700, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalDelete(TdTemporalDelete node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 700, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalDelete(TdTemporalDelete node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 700, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalDelete(TdTemporalDelete node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Same forwarding as the temporal delete group. Only the tag (701) and the node type differ.
    /// </summary>
    [DelegateRequest(1, 701, VisitorRequest.Visit)]
    protected virtual void VisitTemporalInsert(TdTemporalInsert node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 701, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalInsert(TdTemporalInsert node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 701, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalInsert(TdTemporalInsert node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 701, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalInsert(TdTemporalInsert node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 701, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalInsert(TdTemporalInsert node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The temporal merge group follows the same statement routing. Its tag, 702, identifies it
    /// separately from the other temporal statements.
    /// </summary>
    [DelegateRequest(1, 702, VisitorRequest.Visit)]
    protected virtual void VisitTemporalMerge(TdTemporalMerge node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 702, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalMerge(TdTemporalMerge node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 702, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalMerge(TdTemporalMerge node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 702, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalMerge(TdTemporalMerge node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 702, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalMerge(TdTemporalMerge node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// A temporal select is treated as a set query rather than as a statement. The explicit
    /// SqlSetQuery cast selects the SetQuery overload, and overrides of the SetQuery handlers also
    /// reach these nodes.
    /// </summary>
    [DelegateRequest(1, 703, VisitorRequest.Visit)]
    protected virtual void VisitTemporalSelect(TdTemporalSelect node, TContext ctx)
    {
        this.VisitSetQuery((SqlSetQuery)node, ctx);
    }

    [DelegateRequest(1, 703, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalSelect(TdTemporalSelect node, TContext ctx)
    {
        this.BeforeChildrenSetQuery((SqlSetQuery)node, ctx);
    }

    [DelegateRequest(1, 703, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalSelect(TdTemporalSelect node, TContext ctx)
    {
        this.AfterChildrenSetQuery((SqlSetQuery)node, ctx);
    }

    [DelegateRequest(1, 703, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalSelect(TdTemporalSelect node, TContext ctx)
    {
        // Every phase of this group casts the same way, so the temporal select follows one set of
        // SetQuery overloads throughout.
        this.EnterNodeSetQuery((SqlSetQuery)node, ctx);
    }

    [DelegateRequest(1, 703, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalSelect(TdTemporalSelect node, TContext ctx)
    {
        this.ExitNodeSetQuery((SqlSetQuery)node, ctx);
    }

    /// <summary>
    /// Temporal table constraints are routed to the general table constraint definition handlers,
    /// with no cast. The base handler therefore receives the node as
    /// TdTemporalTableConstraintDefinition and binds by that static type.
    /// </summary>
    [DelegateRequest(1, 704, VisitorRequest.Visit)]
    protected virtual void VisitTemporalTableConstraintDefinition(TdTemporalTableConstraintDefinition node, TContext ctx)
    {
        this.VisitTableConstraintDefinition(node, ctx);
    }

    [DelegateRequest(1, 704, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalTableConstraintDefinition(TdTemporalTableConstraintDefinition node, TContext ctx)
    {
        this.BeforeChildrenTableConstraintDefinition(node, ctx);
    }

    [DelegateRequest(1, 704, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalTableConstraintDefinition(TdTemporalTableConstraintDefinition node, TContext ctx)
    {
        this.AfterChildrenTableConstraintDefinition(node, ctx);
    }

    [DelegateRequest(1, 704, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalTableConstraintDefinition(TdTemporalTableConstraintDefinition node, TContext ctx)
    {
        this.EnterNodeTableConstraintDefinition(node, ctx);
    }

    [DelegateRequest(1, 704, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalTableConstraintDefinition(TdTemporalTableConstraintDefinition node, TContext ctx)
    {
        this.ExitNodeTableConstraintDefinition(node, ctx);
    }

    /// <summary>
    /// Tag 705 follows the same uncast statement routing as the other temporal data-change groups.
    /// </summary>
    [DelegateRequest(1, 705, VisitorRequest.Visit)]
    protected virtual void VisitTemporalUpdate(TdTemporalUpdate node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 705, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalUpdate(TdTemporalUpdate node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 705, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalUpdate(TdTemporalUpdate node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 705, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalUpdate(TdTemporalUpdate node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 705, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalUpdate(TdTemporalUpdate node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The node for tag 706 is treated as a generic compound, the same default as the
    /// using-modified and storage-format nodes.
    /// </summary>
    [DelegateRequest(1, 706, VisitorRequest.Visit)]
    protected virtual void VisitTemporary(TdTemporary node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 706, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporary(TdTemporary node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 706, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporary(TdTemporary node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 706, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporary(TdTemporary node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 706, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporary(TdTemporary node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Only this Visit call casts to SqlCompound; the other phases of tag 707 pass the node uncast.
    /// If a VisitCompound overload more specific than SqlCompound were added, this phase could bind
    /// to a different handler than the others.
    /// </summary>
    [DelegateRequest(1, 707, VisitorRequest.Visit)]
    protected virtual void VisitTimeDateWZControl(TdTimeDateWZControl node, TContext ctx)
    {
        this.VisitCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 707, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeDateWZControl(TdTimeDateWZControl node, TContext ctx)
    {
        // Without a cast, BeforeChildren resolves by the static type TdTimeDateWZControl. That is
        // the same overload the cast selects only while no closer compound overload exists.
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 707, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeDateWZControl(TdTimeDateWZControl node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// The tag 707 group registers Visit, BeforeChildren, AfterChildren and EnterNode, each
    /// forwarding to the matching compound handler.
    /// </summary>
    [DelegateRequest(1, 707, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeDateWZControl(TdTimeDateWZControl node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
}
