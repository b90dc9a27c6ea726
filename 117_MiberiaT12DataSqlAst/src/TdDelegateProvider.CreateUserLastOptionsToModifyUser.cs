/*
 * Routes visitor callbacks for eighteen Td node types, numbered 785 through 802, to the handlers
 * of the broader node kinds they belong to. Each method carries a DelegateRequest attribute that
 * pairs the type's number with one traversal phase (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode). The method then passes the node and the shared TContext, unchanged, to
 * the general handler for that same phase and does nothing else. Every method is virtual, so a
 * subclass can override one phase of one node type and leave the rest alone. Overriding a general
 * handler such as VisitOption instead changes every type here that forwards to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TdCreateUserLastOptions is handled as a compound node. Only four phases are declared for
    /// number 785 in this group, starting with BeforeChildren; no Visit entry appears beside them.
    /// Each of the four hands the node to the Compound handler of the same phase, so
    /// TdCreateUserLastOptions gets exactly what any compound node gets unless one of these is
    /// overridden.
    /// </summary>
    [DelegateRequest(785, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateUserLastOptions(TdCreateUserLastOptions node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(785, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateUserLastOptions(TdCreateUserLastOptions node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// The phase is kept across the forward: EnterNode goes to EnterNodeCompound, never to another
    /// phase's handler. Changing that pairing would make the node trigger the general logic at the
    /// wrong point of the walk.
    /// </summary>
    [DelegateRequest(785, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateUserLastOptions(TdCreateUserLastOptions node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(785, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateUserLastOptions(TdCreateUserLastOptions node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 786 ties all five TdDateform entries together. Each entry forwards to the Option
    /// handler of the matching phase, so TdDateform is treated as a plain option. Code that needs
    /// to treat it differently should override these methods, not VisitOption, which the other
    /// option types here also use.
    /// </summary>
    [DelegateRequest(786, VisitorRequest.Visit)]
    protected virtual void VisitDateform(TdDateform node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(786, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateform(TdDateform node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(786, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateform(TdDateform node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(786, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateform(TdDateform node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(786, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateform(TdDateform node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// TdDba is the second of six types in this group that fall back to the Option handlers. They
    /// share number 787 across all five phases. The node reaches VisitOption as the same object, so
    /// later handlers can still test its concrete type.
    /// </summary>
    [DelegateRequest(787, VisitorRequest.Visit)]
    protected virtual void VisitDba(TdDba node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(787, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDba(TdDba node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(787, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDba(TdDba node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(787, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDba(TdDba node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(787, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDba(TdDba node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// For TdDefaultCharacterSet (788), every phase delegates to the Option family. The ctx
    /// argument is handed straight on, so any state the general handler keeps in the context is
    /// shared with the calls made for sibling nodes.
    /// </summary>
    [DelegateRequest(788, VisitorRequest.Visit)]
    protected virtual void VisitDefaultCharacterSet(TdDefaultCharacterSet node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(788, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultCharacterSet(TdDefaultCharacterSet node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(788, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultCharacterSet(TdDefaultCharacterSet node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(788, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultCharacterSet(TdDefaultCharacterSet node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(788, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultCharacterSet(TdDefaultCharacterSet node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// TdDefaultDatabase (789) follows the same option routing. An override here that still wants
    /// the default handling should call the matching Option method itself, because a replacing
    /// override skips that handling altogether.
    /// </summary>
    [DelegateRequest(789, VisitorRequest.Visit)]
    protected virtual void VisitDefaultDatabase(TdDefaultDatabase node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(789, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultDatabase(TdDefaultDatabase node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(789, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultDatabase(TdDefaultDatabase node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(789, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultDatabase(TdDefaultDatabase node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(789, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultDatabase(TdDefaultDatabase node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// TdDefaultRole (790) is routed to the Option handlers. Its value node,
    /// TdDefaultRoleKeywordValue, is routed to a separate DefaultRoleValue family below, so the
    /// role option and its value can be customised separately.
    /// </summary>
    [DelegateRequest(790, VisitorRequest.Visit)]
    protected virtual void VisitDefaultRole(TdDefaultRole node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(790, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultRole(TdDefaultRole node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(790, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultRole(TdDefaultRole node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(790, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultRole(TdDefaultRole node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(790, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultRole(TdDefaultRole node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// Number 791 maps TdDefaultRoleKeywordValue to the DefaultRoleValue handlers rather than to
    /// Option. Other value nodes of that family pick up any change made to VisitDefaultRoleValue,
    /// but not a change made to these methods.
    /// </summary>
    [DelegateRequest(791, VisitorRequest.Visit)]
    protected virtual void VisitDefaultRoleKeywordValue(TdDefaultRoleKeywordValue node, TContext ctx)
        => VisitDefaultRoleValue(node, ctx);

    [DelegateRequest(791, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultRoleKeywordValue(TdDefaultRoleKeywordValue node, TContext ctx)
        => BeforeChildrenDefaultRoleValue(node, ctx);

    [DelegateRequest(791, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultRoleKeywordValue(TdDefaultRoleKeywordValue node, TContext ctx)
        => AfterChildrenDefaultRoleValue(node, ctx);

    [DelegateRequest(791, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultRoleKeywordValue(TdDefaultRoleKeywordValue node, TContext ctx)
        => EnterNodeDefaultRoleValue(node, ctx);

    [DelegateRequest(791, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultRoleKeywordValue(TdDefaultRoleKeywordValue node, TContext ctx)
        => ExitNodeDefaultRoleValue(node, ctx);

    /// <summary>
    /// TdDropProfile (792) is a statement-level node, so it forwards to the DataDefinitionLanguage
    /// handlers. Five types in this group share that target: DropProfile, DropUser, HelpUser,
    /// ModifyProfile and ModifyUser.
    /// </summary>
    [DelegateRequest(792, VisitorRequest.Visit)]
    protected virtual void VisitDropProfile(TdDropProfile node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(792, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropProfile(TdDropProfile node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(792, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropProfile(TdDropProfile node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(792, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropProfile(TdDropProfile node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(792, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropProfile(TdDropProfile node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// TdDropRole (793) is the one type here that forwards to the RoleBase handlers, not straight
    /// to DataDefinitionLanguage. Logic written for RoleBase therefore applies to it, while
    /// overrides of the DataDefinitionLanguage handlers reach it only if the RoleBase handlers lead
    /// there.
    /// </summary>
    [DelegateRequest(793, VisitorRequest.Visit)]
    protected virtual void VisitDropRole(TdDropRole node, TContext ctx)
        => VisitRoleBase(node, ctx);

    [DelegateRequest(793, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropRole(TdDropRole node, TContext ctx)
        => BeforeChildrenRoleBase(node, ctx);

    [DelegateRequest(793, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropRole(TdDropRole node, TContext ctx)
        => AfterChildrenRoleBase(node, ctx);

    [DelegateRequest(793, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropRole(TdDropRole node, TContext ctx)
        => EnterNodeRoleBase(node, ctx);

    [DelegateRequest(793, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropRole(TdDropRole node, TContext ctx)
        => ExitNodeRoleBase(node, ctx);

    /// <summary>
    /// TdDropUser (794) shares its routing with TdDropProfile: each phase maps one to one onto the
    /// DataDefinitionLanguage handler of that phase.
    /// </summary>
    [DelegateRequest(794, VisitorRequest.Visit)]
    protected virtual void VisitDropUser(TdDropUser node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(794, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropUser(TdDropUser node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(794, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropUser(TdDropUser node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(794, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropUser(TdDropUser node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(794, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropUser(TdDropUser node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// TdExportWidth (795) is an option like TdDateform. Its possible values are separate node
    /// types (796 and 797) that forward to the ExportWidthValue family, so walking an export width
    /// setting can hit both the Option handlers and the ExportWidthValue handlers.
    /// </summary>
    [DelegateRequest(795, VisitorRequest.Visit)]
    protected virtual void VisitExportWidth(TdExportWidth node, TContext ctx)
        => VisitOption(node, ctx);

    [DelegateRequest(795, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExportWidth(TdExportWidth node, TContext ctx)
        => BeforeChildrenOption(node, ctx);

    [DelegateRequest(795, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExportWidth(TdExportWidth node, TContext ctx)
        => AfterChildrenOption(node, ctx);

    [DelegateRequest(795, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExportWidth(TdExportWidth node, TContext ctx)
        => EnterNodeOption(node, ctx);

    [DelegateRequest(795, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExportWidth(TdExportWidth node, TContext ctx)
        => ExitNodeOption(node, ctx);

    /// <summary>
    /// TdExportWidthDefault (796) forwards every phase to the ExportWidthValue handlers. Overriding
    /// one of these methods separates it from TdExportWidthString, which uses the same targets.
    /// </summary>
    [DelegateRequest(796, VisitorRequest.Visit)]
    protected virtual void VisitExportWidthDefault(TdExportWidthDefault node, TContext ctx)
        => VisitExportWidthValue(node, ctx);

    [DelegateRequest(796, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExportWidthDefault(TdExportWidthDefault node, TContext ctx)
        => BeforeChildrenExportWidthValue(node, ctx);

    [DelegateRequest(796, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExportWidthDefault(TdExportWidthDefault node, TContext ctx)
        => AfterChildrenExportWidthValue(node, ctx);

    [DelegateRequest(796, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExportWidthDefault(TdExportWidthDefault node, TContext ctx)
        => EnterNodeExportWidthValue(node, ctx);

    [DelegateRequest(796, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExportWidthDefault(TdExportWidthDefault node, TContext ctx)
        => ExitNodeExportWidthValue(node, ctx);

    /// <summary>
    /// TdExportWidthString (797) is the second ExportWidthValue subtype. Its five handlers mirror
    /// those of TdExportWidthDefault, differing only in the node type and the number 797.
    /// </summary>
    [DelegateRequest(797, VisitorRequest.Visit)]
    protected virtual void VisitExportWidthString(TdExportWidthString node, TContext ctx)
        => VisitExportWidthValue(node, ctx);

    [DelegateRequest(797, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExportWidthString(TdExportWidthString node, TContext ctx)
        => BeforeChildrenExportWidthValue(node, ctx);

    [DelegateRequest(797, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExportWidthString(TdExportWidthString node, TContext ctx)
        => AfterChildrenExportWidthValue(node, ctx);

    [DelegateRequest(797, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExportWidthString(TdExportWidthString node, TContext ctx)
        => EnterNodeExportWidthValue(node, ctx);

    [DelegateRequest(797, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExportWidthString(TdExportWidthString node, TContext ctx)
        => ExitNodeExportWidthValue(node, ctx);

    /// <summary>
    /// TdFromDatabase (798) is treated as a compound node like TdCreateUserLastOptions, but it
    /// declares all five phases, including Visit, which goes to VisitCompound.
    /// </summary>
    [DelegateRequest(798, VisitorRequest.Visit)]
    protected virtual void VisitFromDatabase(TdFromDatabase node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(798, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromDatabase(TdFromDatabase node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(798, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromDatabase(TdFromDatabase node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(798, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromDatabase(TdFromDatabase node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(798, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromDatabase(TdFromDatabase node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// TdHelpUser (799) is routed through the DataDefinitionLanguage handlers even though its name
    /// suggests a query rather than a definition. The routing follows the call target, not the
    /// name.
    /// </summary>
    [DelegateRequest(799, VisitorRequest.Visit)]
    protected virtual void VisitHelpUser(TdHelpUser node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(799, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHelpUser(TdHelpUser node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(799, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHelpUser(TdHelpUser node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(799, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHelpUser(TdHelpUser node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(799, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHelpUser(TdHelpUser node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// TdIgnoreQueryBand (800) is the one type here handled through the QueryBandBase family. Each
    /// phase keeps its pairing, so BeforeChildren forwards to BeforeChildrenQueryBandBase.
    /// </summary>
    [DelegateRequest(800, VisitorRequest.Visit)]
    protected virtual void VisitIgnoreQueryBand(TdIgnoreQueryBand node, TContext ctx)
        => VisitQueryBandBase(node, ctx);

    [DelegateRequest(800, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIgnoreQueryBand(TdIgnoreQueryBand node, TContext ctx)
        => BeforeChildrenQueryBandBase(node, ctx);

    [DelegateRequest(800, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIgnoreQueryBand(TdIgnoreQueryBand node, TContext ctx)
        => AfterChildrenQueryBandBase(node, ctx);

    [DelegateRequest(800, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIgnoreQueryBand(TdIgnoreQueryBand node, TContext ctx)
        => EnterNodeQueryBandBase(node, ctx);

    [DelegateRequest(800, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIgnoreQueryBand(TdIgnoreQueryBand node, TContext ctx)
        => ExitNodeQueryBandBase(node, ctx);

    /// <summary>
    /// TdModifyProfile (801) uses the same DataDefinitionLanguage routing as TdDropProfile. A
    /// subclass that overrides only the generic handler cannot tell the two apart unless it checks
    /// the node's concrete type.
    /// </summary>
    [DelegateRequest(801, VisitorRequest.Visit)]
    protected virtual void VisitModifyProfile(TdModifyProfile node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(801, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModifyProfile(TdModifyProfile node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(801, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModifyProfile(TdModifyProfile node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(801, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModifyProfile(TdModifyProfile node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(801, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModifyProfile(TdModifyProfile node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// TdModifyUser (802) closes the numbered run with the same DataDefinitionLanguage routing. Any
    /// new type added after it would follow this pattern: one attribute number shared by all of
    /// that type's phase methods, each forwarding to the base kind's handler for the same phase.
    /// </summary>
    [DelegateRequest(802, VisitorRequest.Visit)]
    protected virtual void VisitModifyUser(TdModifyUser node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(802, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModifyUser(TdModifyUser node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(802, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModifyUser(TdModifyUser node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(802, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModifyUser(TdModifyUser node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// ExitNode is the last phase declared for each type in this file. Like the other phases, it
    /// forwards rather than doing work itself, so cleanup for these nodes lives in the general
    /// ExitNode handlers.
    /// </summary>
    [DelegateRequest(802, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModifyUser(TdModifyUser node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);
}
