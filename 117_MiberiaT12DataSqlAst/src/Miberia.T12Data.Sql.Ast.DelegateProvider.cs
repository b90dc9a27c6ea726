/*
 * Declares five overridable handlers for each of a series of syntax-tree node types, one per
 * request kind: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each handler carries
 * a DelegateRequest attribute holding a numeric pair and its request kind. None of the handlers
 * shown does any work itself; each passes the node and context straight on to the same-kind
 * handler of a more general node family, such as Compound, Option, ProfileValue, Stat,
 * SetRoleOption or TimeZoneValues. The context is never inspected or replaced here, so any state
 * shared across a walk lives inside TContext and belongs to whichever handlers are overridden. To
 * change behaviour, a subclass overrides one node type's handler or a whole family's handler, and
 * whether a forward uses this or base decides which overrides are reached.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The attribute ties this method to the Visit request under the pair (1, 803). All five
        /// handlers for TdModifyUserFirstOptions repeat that pair and differ only in the request
        /// kind. Each later group follows the same pattern with its own second number, so edits to
        /// one handler's attribute should keep its group consistent.
        /// </summary>
        [DelegateRequest(1, 803, VisitorRequest.Visit)]
        protected virtual void VisitModifyUserFirstOptions(TdModifyUserFirstOptions node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// Calling through this uses normal member lookup, so any override of
        /// BeforeChildrenCompound in a derived class also runs for TdModifyUserFirstOptions. To
        /// change only this node type, override this method instead.
        /// </summary>
        [DelegateRequest(1, 803, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifyUserFirstOptions(TdModifyUserFirstOptions node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// By default, AfterChildren handling for this node type is exactly that of a generic
        /// compound node. It receives the same node instance and the same ctx, unchanged.
        /// </summary>
        [DelegateRequest(1, 803, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifyUserFirstOptions(TdModifyUserFirstOptions node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// These forwards compile only because a TdModifyUserFirstOptions can be passed where the
        /// Compound handlers expect their node parameter. If that node type's base type changes,
        /// all five forwards in this group stop compiling.
        /// </summary>
        [DelegateRequest(1, 803, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifyUserFirstOptions(TdModifyUserFirstOptions node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// ExitNode pairs with the EnterNode handler above. An override that records something in
        /// ctx on entry can use this handler to clear it again for the same node type.
        /// </summary>
        [DelegateRequest(1, 803, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifyUserFirstOptions(TdModifyUserFirstOptions node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// TdModifyUserLastOptions uses the pair (1, 804) and the same this-based Compound
        /// forwarding as the FirstOptions group. Overriding the Compound handlers in a derived
        /// class therefore affects both groups alike.
        /// </summary>
        [DelegateRequest(1, 804, VisitorRequest.Visit)]
        protected virtual void VisitModifyUserLastOptions(TdModifyUserLastOptions node, TContext ctx) { this.VisitCompound(node, ctx); }

        [DelegateRequest(1, 804, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifyUserLastOptions(TdModifyUserLastOptions node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 804, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifyUserLastOptions(TdModifyUserLastOptions node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 804, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifyUserLastOptions(TdModifyUserLastOptions node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 804, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifyUserLastOptions(TdModifyUserLastOptions node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// TdNotDefault is the first of several node types whose defaults come from the Option
        /// family. TdPassword, TdProfile, TdStartup, TdTimeZone and TdTransform below do the same.
        /// Because all of them call through this, one override of an Option handler changes every
        /// one of these node types at once. The exception is any node type whose own handler is
        /// also overridden, since that override wins.
        /// </summary>
        [DelegateRequest(1, 805, VisitorRequest.Visit)]
        protected virtual void VisitNotDefault(TdNotDefault node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 805, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotDefault(TdNotDefault node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 805, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotDefault(TdNotDefault node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 805, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotDefault(TdNotDefault node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 805, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotDefault(TdNotDefault node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdPassword, under the pair (1, 806), forwards its five handlers to the Option family,
        /// just as TdNotDefault does.
        /// </summary>
        [DelegateRequest(1, 806, VisitorRequest.Visit)]
        protected virtual void VisitPassword(TdPassword node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 806, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPassword(TdPassword node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 806, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPassword(TdPassword node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 806, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePassword(TdPassword node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 806, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePassword(TdPassword node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdProfile belongs to the Option family. The two profile node types that follow,
        /// TdProfileIdent and TdProfileNull, forward to the ProfileValue family instead, so
        /// overriding an Option handler does not reach them.
        /// </summary>
        [DelegateRequest(1, 807, VisitorRequest.Visit)]
        protected virtual void VisitProfile(TdProfile node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 807, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProfile(TdProfile node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 807, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProfile(TdProfile node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 807, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProfile(TdProfile node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 807, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProfile(TdProfile node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdProfileIdent shares its defaults with TdProfileNull below. Both call the ProfileValue
        /// handlers through this, so one ProfileValue override covers both node types.
        /// </summary>
        [DelegateRequest(1, 808, VisitorRequest.Visit)]
        protected virtual void VisitProfileIdent(TdProfileIdent node, TContext ctx) { this.VisitProfileValue(node, ctx); }

        [DelegateRequest(1, 808, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProfileIdent(TdProfileIdent node, TContext ctx) { this.BeforeChildrenProfileValue(node, ctx); }

        [DelegateRequest(1, 808, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProfileIdent(TdProfileIdent node, TContext ctx) { this.AfterChildrenProfileValue(node, ctx); }

        [DelegateRequest(1, 808, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProfileIdent(TdProfileIdent node, TContext ctx) { this.EnterNodeProfileValue(node, ctx); }

        [DelegateRequest(1, 808, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProfileIdent(TdProfileIdent node, TContext ctx) { this.ExitNodeProfileValue(node, ctx); }

        /// <summary>
        /// TdProfileNull, under the pair (1, 809), mirrors TdProfileIdent exactly. Only the node
        /// type and the second attribute number differ.
        /// </summary>
        [DelegateRequest(1, 809, VisitorRequest.Visit)]
        protected virtual void VisitProfileNull(TdProfileNull node, TContext ctx) { this.VisitProfileValue(node, ctx); }

        [DelegateRequest(1, 809, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProfileNull(TdProfileNull node, TContext ctx) { this.BeforeChildrenProfileValue(node, ctx); }

        [DelegateRequest(1, 809, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProfileNull(TdProfileNull node, TContext ctx) { this.AfterChildrenProfileValue(node, ctx); }

        [DelegateRequest(1, 809, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProfileNull(TdProfileNull node, TContext ctx) { this.EnterNodeProfileValue(node, ctx); }

        [DelegateRequest(1, 809, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProfileNull(TdProfileNull node, TContext ctx) { this.ExitNodeProfileValue(node, ctx); }

        /// <summary>
        /// TdQueryBand is the only node type shown that forwards to the QueryBandBase handlers. All
        /// five of its requests go there through this.
        /// </summary>
        [DelegateRequest(1, 810, VisitorRequest.Visit)]
        protected virtual void VisitQueryBand(TdQueryBand node, TContext ctx) { this.VisitQueryBandBase(node, ctx); }

        [DelegateRequest(1, 810, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryBand(TdQueryBand node, TContext ctx) { this.BeforeChildrenQueryBandBase(node, ctx); }

        [DelegateRequest(1, 810, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryBand(TdQueryBand node, TContext ctx) { this.AfterChildrenQueryBandBase(node, ctx); }

        [DelegateRequest(1, 810, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryBand(TdQueryBand node, TContext ctx) { this.EnterNodeQueryBandBase(node, ctx); }

        [DelegateRequest(1, 810, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryBand(TdQueryBand node, TContext ctx) { this.ExitNodeQueryBandBase(node, ctx); }

        /// <summary>
        /// TdRoleIdentValue takes its defaults from the DefaultRoleValue family, not from the
        /// SetRoleOption family used by the set-role node types further down.
        /// </summary>
        [DelegateRequest(1, 811, VisitorRequest.Visit)]
        protected virtual void VisitRoleIdentValue(TdRoleIdentValue node, TContext ctx) { this.VisitDefaultRoleValue(node, ctx); }

        [DelegateRequest(1, 811, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoleIdentValue(TdRoleIdentValue node, TContext ctx) { this.BeforeChildrenDefaultRoleValue(node, ctx); }

        [DelegateRequest(1, 811, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoleIdentValue(TdRoleIdentValue node, TContext ctx) { this.AfterChildrenDefaultRoleValue(node, ctx); }

        [DelegateRequest(1, 811, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoleIdentValue(TdRoleIdentValue node, TContext ctx) { this.EnterNodeDefaultRoleValue(node, ctx); }

        [DelegateRequest(1, 811, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoleIdentValue(TdRoleIdentValue node, TContext ctx) { this.ExitNodeDefaultRoleValue(node, ctx); }

        /// <summary>
        /// This forward uses base rather than this. It always calls the VisitStat implementation
        /// inherited from the base provider class, skipping any override of VisitStat in this class
        /// or a derived one. To change how TdSetRole is visited, override VisitSetRole itself.
        /// </summary>
        [DelegateRequest(1, 812, VisitorRequest.Visit)]
        protected virtual void VisitSetRole(TdSetRole node, TContext ctx) { base.VisitStat(node, ctx); }

        /// <summary>
        /// The other four TdSetRole handlers also use base, so overriding a Stat handler in a
        /// subclass does not affect this node type for any of the five request kinds.
        /// </summary>
        [DelegateRequest(1, 812, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRole(TdSetRole node, TContext ctx) { base.BeforeChildrenStat(node, ctx); }

        [DelegateRequest(1, 812, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRole(TdSetRole node, TContext ctx) { base.AfterChildrenStat(node, ctx); }

        [DelegateRequest(1, 812, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRole(TdSetRole node, TContext ctx) { base.EnterNodeStat(node, ctx); }

        [DelegateRequest(1, 812, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRole(TdSetRole node, TContext ctx) { base.ExitNodeStat(node, ctx); }

        /// <summary>
        /// TdSetRoleKeyword and TdSetRoleName both forward to the SetRoleOption family through
        /// this. Unlike the base-bound TdSetRole handlers above, they do pick up overrides of the
        /// general handler.
        /// </summary>
        [DelegateRequest(1, 813, VisitorRequest.Visit)]
        protected virtual void VisitSetRoleKeyword(TdSetRoleKeyword node, TContext ctx) { this.VisitSetRoleOption(node, ctx); }

        [DelegateRequest(1, 813, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRoleKeyword(TdSetRoleKeyword node, TContext ctx) { this.BeforeChildrenSetRoleOption(node, ctx); }

        [DelegateRequest(1, 813, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRoleKeyword(TdSetRoleKeyword node, TContext ctx) { this.AfterChildrenSetRoleOption(node, ctx); }

        [DelegateRequest(1, 813, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRoleKeyword(TdSetRoleKeyword node, TContext ctx) { this.EnterNodeSetRoleOption(node, ctx); }

        [DelegateRequest(1, 813, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRoleKeyword(TdSetRoleKeyword node, TContext ctx) { this.ExitNodeSetRoleOption(node, ctx); }

        /// <summary>
        /// TdSetRoleName, under the pair (1, 814), uses the same SetRoleOption targets as
        /// TdSetRoleKeyword. A shared override of those targets therefore affects both node types.
        /// </summary>
        [DelegateRequest(1, 814, VisitorRequest.Visit)]
        protected virtual void VisitSetRoleName(TdSetRoleName node, TContext ctx) { this.VisitSetRoleOption(node, ctx); }

        [DelegateRequest(1, 814, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRoleName(TdSetRoleName node, TContext ctx) { this.BeforeChildrenSetRoleOption(node, ctx); }

        [DelegateRequest(1, 814, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRoleName(TdSetRoleName node, TContext ctx) { this.AfterChildrenSetRoleOption(node, ctx); }

        [DelegateRequest(1, 814, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRoleName(TdSetRoleName node, TContext ctx) { this.EnterNodeSetRoleOption(node, ctx); }

        [DelegateRequest(1, 814, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRoleName(TdSetRoleName node, TContext ctx) { this.ExitNodeSetRoleOption(node, ctx); }

        /// <summary>
        /// TdStartup takes its defaults from the Option family, alongside the other Option-based
        /// node types listed above.
        /// </summary>
        [DelegateRequest(1, 815, VisitorRequest.Visit)]
        protected virtual void VisitStartup(TdStartup node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 815, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartup(TdStartup node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 815, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartup(TdStartup node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 815, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartup(TdStartup node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 815, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartup(TdStartup node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdTimeZone is an Option node. Its value node types, TdTimeZoneString and
        /// TdTimeZoneValuesEnums, forward to the separate TimeZoneValues family instead. Overriding
        /// the Option handlers therefore leaves the handling of time-zone values unchanged.
        /// </summary>
        [DelegateRequest(1, 816, VisitorRequest.Visit)]
        protected virtual void VisitTimeZone(TdTimeZone node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 816, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZone(TdTimeZone node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 816, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZone(TdTimeZone node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 816, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZone(TdTimeZone node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 816, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZone(TdTimeZone node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdTimeZoneString calls the TimeZoneValues handlers through this, so an override of those
        /// handlers reaches it, and TdTimeZoneValuesEnums, together.
        /// </summary>
        [DelegateRequest(1, 817, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneString(TdTimeZoneString node, TContext ctx) { this.VisitTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 817, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneString(TdTimeZoneString node, TContext ctx) { this.BeforeChildrenTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 817, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneString(TdTimeZoneString node, TContext ctx) { this.AfterChildrenTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 817, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneString(TdTimeZoneString node, TContext ctx) { this.EnterNodeTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 817, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneString(TdTimeZoneString node, TContext ctx) { this.ExitNodeTimeZoneValues(node, ctx); }

        /// <summary>
        /// TdTimeZoneValuesEnums, under the pair (1, 818), has the same five forwards as
        /// TdTimeZoneString.
        /// </summary>
        [DelegateRequest(1, 818, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneValuesEnums(TdTimeZoneValuesEnums node, TContext ctx) { this.VisitTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 818, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneValuesEnums(TdTimeZoneValuesEnums node, TContext ctx) { this.BeforeChildrenTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 818, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneValuesEnums(TdTimeZoneValuesEnums node, TContext ctx) { this.AfterChildrenTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 818, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneValuesEnums(TdTimeZoneValuesEnums node, TContext ctx) { this.EnterNodeTimeZoneValues(node, ctx); }

        [DelegateRequest(1, 818, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneValuesEnums(TdTimeZoneValuesEnums node, TContext ctx) { this.ExitNodeTimeZoneValues(node, ctx); }

        /// <summary>
        /// TdTransform is the last node type here that defaults to the Option family, under the
        /// pair (1, 819).
        /// </summary>
        [DelegateRequest(1, 819, VisitorRequest.Visit)]
        protected virtual void VisitTransform(TdTransform node, TContext ctx) { this.VisitOption(node, ctx); }

        [DelegateRequest(1, 819, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransform(TdTransform node, TContext ctx) { this.BeforeChildrenOption(node, ctx); }

        [DelegateRequest(1, 819, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransform(TdTransform node, TContext ctx) { this.AfterChildrenOption(node, ctx); }

        [DelegateRequest(1, 819, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransform(TdTransform node, TContext ctx) { this.EnterNodeOption(node, ctx); }

        [DelegateRequest(1, 819, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransform(TdTransform node, TContext ctx) { this.ExitNodeOption(node, ctx); }

        /// <summary>
        /// TdAbstractRangeExpression forwards to the Compound handlers through base, not this.
        /// Overrides of the Compound handlers in this class or a derived class reach the ModifyUser
        /// groups but not this node type.
        /// </summary>
        [DelegateRequest(1, 871, VisitorRequest.Visit)]
        protected virtual void VisitAbstractRangeExpression(TdAbstractRangeExpression node, TContext ctx) { base.VisitCompound(node, ctx); }

        /// <summary>
        /// The base-bound call is repeated for all five request kinds in this group. Changing any
        /// of them for this node type requires overriding its own handler.
        /// </summary>
        [DelegateRequest(1, 871, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbstractRangeExpression(TdAbstractRangeExpression node, TContext ctx) { base.BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 871, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbstractRangeExpression(TdAbstractRangeExpression node, TContext ctx) { base.AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 871, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbstractRangeExpression(TdAbstractRangeExpression node, TContext ctx) { base.EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 871, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbstractRangeExpression(TdAbstractRangeExpression node, TContext ctx) { base.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Only the Visit request is attached for TdAlterPartitioning in this block. Like
        /// TdAbstractRangeExpression, it goes to the inherited VisitCompound through base, so an
        /// override of VisitCompound is not reached from here.
        /// </summary>
        [DelegateRequest(1, 872, VisitorRequest.Visit)]
        protected virtual void VisitAlterPartitioning(TdAlterPartitioning node, TContext ctx) { base.VisitCompound(node, ctx); }

		}
}
