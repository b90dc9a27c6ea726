/*
 * Supplies the visitor hooks for a group of T12Data syntax-tree node types. Each hook is a
 * protected virtual method tagged with a DelegateRequest attribute that carries the number 1, a
 * per-node-type number and the VisitorRequest kind it answers. None of these methods acts on its
 * own: each passes the node and context unchanged to the handler for a broader category of the
 * same request kind. Most go to the Compound handlers, the two statistics-base nodes go to the
 * Stat handlers, and the time-option qualifier goes to the SelectBodyClause handlers. A derived
 * provider can override one hook to treat a single node type specially, or override a category
 * handler to change every node that falls back to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The attribute's second number, 953, is shared with the ExitNode hook just below and ties
    /// both to TdPartitioningLevel. Each node type in this file gets its own number, rising by one
    /// in the order the methods appear, from 953 here to 968 at the end.
    /// </summary>
    [DelegateRequest(1, 953, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitioningLevel(TdPartitioningLevel node, TContext ctx) { EnterNodeCompound(node, ctx); }
    /// <summary>
    /// Forwarding the exit to ExitNodeCompound keeps it paired with the EnterNodeCompound call
    /// above, so a compound-level handler sees both the entry and the exit of the same node with
    /// the same context.
    /// </summary>
    [DelegateRequest(1, 953, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitioningLevel(TdPartitioningLevel node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Each request kind maps to the category method of the same kind, so Visit goes to
    /// VisitCompound and BeforeChildren goes to BeforeChildrenCompound. Crossing them would run the
    /// category logic at the wrong point for this node.
    /// </summary>
    [DelegateRequest(1, 954, VisitorRequest.Visit)]
    protected virtual void VisitRdiffLdiffKeyword(TdRdiffLdiffKeyword node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 954, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRdiffLdiffKeyword(TdRdiffLdiffKeyword node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// AfterChildren is the counterpart of the BeforeChildren hook above, and both reach the
    /// Compound pair, so any bracketing done at the category level covers this node's children as
    /// well.
    /// </summary>
    [DelegateRequest(1, 954, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRdiffLdiffKeyword(TdRdiffLdiffKeyword node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 954, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRdiffLdiffKeyword(TdRdiffLdiffKeyword node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 954, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRdiffLdiffKeyword(TdRdiffLdiffKeyword node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdRegularColumnDefinitionElement uses number 955 on all five of its hooks, and all five fall
    /// back to the Compound category with the node and context passed through untouched.
    /// </summary>
    [DelegateRequest(1, 955, VisitorRequest.Visit)]
    protected virtual void VisitRegularColumnDefinitionElement(TdRegularColumnDefinitionElement node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 955, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRegularColumnDefinitionElement(TdRegularColumnDefinitionElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 955, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRegularColumnDefinitionElement(TdRegularColumnDefinitionElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 955, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRegularColumnDefinitionElement(TdRegularColumnDefinitionElement node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 955, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRegularColumnDefinitionElement(TdRegularColumnDefinitionElement node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdRenameAsTo follows the same five-way Compound forwarding. Overriding one of these methods
    /// changes only this node's behaviour for that request kind, and the other four keep the
    /// category default.
    /// </summary>
    [DelegateRequest(1, 956, VisitorRequest.Visit)]
    protected virtual void VisitRenameAsTo(TdRenameAsTo node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 956, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRenameAsTo(TdRenameAsTo node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 956, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRenameAsTo(TdRenameAsTo node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 956, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRenameAsTo(TdRenameAsTo node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 956, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRenameAsTo(TdRenameAsTo node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Unlike most hooks in this file, TdHelpStatisticsBase falls back to the Stat category. Any
    /// subclass that customizes VisitStat and its siblings therefore also reaches these nodes,
    /// unless this specific method is overridden.
    /// </summary>
    [DelegateRequest(1, 957, VisitorRequest.Visit)]
    protected virtual void VisitHelpStatisticsBase(TdHelpStatisticsBase node, TContext ctx) { VisitStat(node, ctx); }
    [DelegateRequest(1, 957, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHelpStatisticsBase(TdHelpStatisticsBase node, TContext ctx) { BeforeChildrenStat(node, ctx); }
    [DelegateRequest(1, 957, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHelpStatisticsBase(TdHelpStatisticsBase node, TContext ctx) { AfterChildrenStat(node, ctx); }
    [DelegateRequest(1, 957, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHelpStatisticsBase(TdHelpStatisticsBase node, TContext ctx) { EnterNodeStat(node, ctx); }
    [DelegateRequest(1, 957, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHelpStatisticsBase(TdHelpStatisticsBase node, TContext ctx) { ExitNodeStat(node, ctx); }
    /// <summary>
    /// TdShowStatisticsBase, number 958, takes the same Stat path as 957. Both statistics-base node
    /// types therefore share whatever the Stat handlers do, kind for kind.
    /// </summary>
    [DelegateRequest(1, 958, VisitorRequest.Visit)]
    protected virtual void VisitShowStatisticsBase(TdShowStatisticsBase node, TContext ctx) { VisitStat(node, ctx); }
    [DelegateRequest(1, 958, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShowStatisticsBase(TdShowStatisticsBase node, TContext ctx) { BeforeChildrenStat(node, ctx); }
    [DelegateRequest(1, 958, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShowStatisticsBase(TdShowStatisticsBase node, TContext ctx) { AfterChildrenStat(node, ctx); }
    [DelegateRequest(1, 958, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShowStatisticsBase(TdShowStatisticsBase node, TContext ctx) { EnterNodeStat(node, ctx); }
    [DelegateRequest(1, 958, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShowStatisticsBase(TdShowStatisticsBase node, TContext ctx) { ExitNodeStat(node, ctx); }
    /// <summary>
    /// Despite its name, TdStatisticsStat is sent to the Compound handlers, not the Stat ones. A
    /// change made in VisitStat or its siblings therefore does not reach this node through these
    /// defaults.
    /// </summary>
    [DelegateRequest(1, 959, VisitorRequest.Visit)]
    protected virtual void VisitStatisticsStat(TdStatisticsStat node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 959, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatisticsStat(TdStatisticsStat node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 959, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatisticsStat(TdStatisticsStat node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 959, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatisticsStat(TdStatisticsStat node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 959, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatisticsStat(TdStatisticsStat node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdTimeOptionQualifier is the only node type in this file routed to the SelectBodyClause
    /// handlers. It follows whatever those handlers do for select-body clauses, for every one of
    /// its five request kinds.
    /// </summary>
    [DelegateRequest(1, 960, VisitorRequest.Visit)]
    protected virtual void VisitTimeOptionQualifier(TdTimeOptionQualifier node, TContext ctx) { VisitSelectBodyClause(node, ctx); }
    [DelegateRequest(1, 960, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeOptionQualifier(TdTimeOptionQualifier node, TContext ctx) { BeforeChildrenSelectBodyClause(node, ctx); }
    [DelegateRequest(1, 960, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeOptionQualifier(TdTimeOptionQualifier node, TContext ctx) { AfterChildrenSelectBodyClause(node, ctx); }
    [DelegateRequest(1, 960, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeOptionQualifier(TdTimeOptionQualifier node, TContext ctx) { EnterNodeSelectBodyClause(node, ctx); }
    [DelegateRequest(1, 960, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeOptionQualifier(TdTimeOptionQualifier node, TContext ctx) { ExitNodeSelectBodyClause(node, ctx); }
    /// <summary>
    /// TdTopSetValue returns to the Compound category. Its hooks, like the other Compound ones, add
    /// nothing beyond the forwarding call.
    /// </summary>
    [DelegateRequest(1, 961, VisitorRequest.Visit)]
    protected virtual void VisitTopSetValue(TdTopSetValue node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 961, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTopSetValue(TdTopSetValue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 961, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTopSetValue(TdTopSetValue node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 961, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTopSetValue(TdTopSetValue node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 961, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTopSetValue(TdTopSetValue node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdValidOrTransactionTime, number 962, forwards each request kind to the matching Compound
    /// handler. Context state therefore flows through the category handlers exactly as for any
    /// other compound node.
    /// </summary>
    [DelegateRequest(1, 962, VisitorRequest.Visit)]
    protected virtual void VisitValidOrTransactionTime(TdValidOrTransactionTime node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 962, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenValidOrTransactionTime(TdValidOrTransactionTime node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 962, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenValidOrTransactionTime(TdValidOrTransactionTime node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 962, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeValidOrTransactionTime(TdValidOrTransactionTime node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 962, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeValidOrTransactionTime(TdValidOrTransactionTime node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdValuesHash uses number 963 across its five hooks. Since all five defer to Compound,
    /// overriding only one kind here leaves the others on the category behaviour.
    /// </summary>
    [DelegateRequest(1, 963, VisitorRequest.Visit)]
    protected virtual void VisitValuesHash(TdValuesHash node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 963, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenValuesHash(TdValuesHash node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 963, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenValuesHash(TdValuesHash node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 963, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeValuesHash(TdValuesHash node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 963, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeValuesHash(TdValuesHash node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdWithInsertDelete, number 964, keeps the Compound forwarding. A maintainer adding
    /// node-specific logic should override the hook for the request kind where that logic must run,
    /// not the category handler, which other node types share.
    /// </summary>
    [DelegateRequest(1, 964, VisitorRequest.Visit)]
    protected virtual void VisitWithInsertDelete(TdWithInsertDelete node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 964, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithInsertDelete(TdWithInsertDelete node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 964, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithInsertDelete(TdWithInsertDelete node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 964, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithInsertDelete(TdWithInsertDelete node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 964, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithInsertDelete(TdWithInsertDelete node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdXmlColumnsElement follows the same pattern under number 965. Its Enter and Exit hooks,
    /// like the others here, stay paired with the Compound Enter and Exit handlers.
    /// </summary>
    [DelegateRequest(1, 965, VisitorRequest.Visit)]
    protected virtual void VisitXmlColumnsElement(TdXmlColumnsElement node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 965, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlColumnsElement(TdXmlColumnsElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 965, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlColumnsElement(TdXmlColumnsElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 965, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlColumnsElement(TdXmlColumnsElement node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 965, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlColumnsElement(TdXmlColumnsElement node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdTemporalOption uses number 966 and forwards to Compound. It is treated separately from
    /// TdTimeOptionQualifier, which goes to the SelectBodyClause handlers instead.
    /// </summary>
    [DelegateRequest(1, 966, VisitorRequest.Visit)]
    protected virtual void VisitTemporalOption(TdTemporalOption node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 966, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporalOption(TdTemporalOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 966, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporalOption(TdTemporalOption node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 966, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTemporalOption(TdTemporalOption node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 966, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTemporalOption(TdTemporalOption node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdDefaultRoleValue, number 967, forwards each of its request kinds to the Compound handler
    /// of the same kind, with the context object passed straight through.
    /// </summary>
    [DelegateRequest(1, 967, VisitorRequest.Visit)]
    protected virtual void VisitDefaultRoleValue(TdDefaultRoleValue node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 967, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultRoleValue(TdDefaultRoleValue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 967, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultRoleValue(TdDefaultRoleValue node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 967, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultRoleValue(TdDefaultRoleValue node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 967, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultRoleValue(TdDefaultRoleValue node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdExportWidthValue uses number 968, the highest in this file. Its Visit hook falls back to
    /// VisitCompound like most of the nodes above.
    /// </summary>
    [DelegateRequest(1, 968, VisitorRequest.Visit)]
    protected virtual void VisitExportWidthValue(TdExportWidthValue node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// The BeforeChildren request for this node is forwarded to BeforeChildrenCompound.
    /// Compound-level logic tied to that request kind therefore applies to export-width values too,
    /// unless a subclass overrides this method.
    /// </summary>
    [DelegateRequest(1, 968, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExportWidthValue(TdExportWidthValue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
}
