/*
 * Declares overridable visitor callbacks for the Sf-prefixed syntax tree nodes, where each
 * callback by default hands its node to the handler of a more general node category. Each node
 * type has one handler per VisitorRequest kind: Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode. Each handler is tagged with a DelegateRequest attribute whose first value, 1,
 * matches DelegateProviderRoot and whose second value is an index shared by all handlers of that
 * node type. The calls form chains: specific keywords forward to the SfKeyword handlers, which
 * forward to the Atom handlers, while ALTER nodes forward to the AlterStatement,
 * DataDefinitionLanguage or Compound handlers. A subclass overrides only the handlers it needs,
 * and the same TContext object is passed unchanged down every chain as shared traversal state.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

[ExcludeFromCodeCoverage]
[DelegateProviderRoot(1, 335)]
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
{
    /// <summary>
    /// Hands the shared SfLanguageServices.Instance to the base constructor, so a derived visitor
    /// that needs no other language services can use this parameterless form. The constructor is
    /// protected, and since the class is abstract, only subclasses can call it.
    /// </summary>
    protected SfDelegateProvider() : base(SfLanguageServices.Instance)
    {
    }
    
    /// <summary>
    /// Lets a derived provider give the base constructor a LanguageServices object of its own in
    /// place of the shared SfLanguageServices.Instance. The argument goes to the base unchanged and
    /// is not checked here.
    /// </summary>
    protected SfDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language)
    {
    }

    /// <summary>
    /// Every SfAlterColumn handler forwards to the matching Compound handler with the same node and
    /// context, so without an override an ALTER COLUMN node is handled like any other compound
    /// node. Overriding VisitAlterColumn changes only this node type. Overriding VisitCompound
    /// changes this node type and every other one that forwards there, including
    /// SfAlterSetObjectProperties, SfRefreshAlterAction and SfResumeAlterAction.
    /// </summary>
    [DelegateRequest (1, 0, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterColumn(SfAlterColumn node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// All five SfAlterColumn handlers repeat the pair (1, 0) in the attribute, and only the
    /// VisitorRequest value tells them apart. Copying a block for a new node type therefore means
    /// changing the index in all five attributes together.
    /// </summary>
    [DelegateRequest (1, 0, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterColumn(SfAlterColumn node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// An override that replaces this handler without calling the base method stops the
    /// AfterChildren call from reaching AfterChildrenCompound for SfAlterColumn nodes.
    /// </summary>
    [DelegateRequest (1, 0, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterColumn(SfAlterColumn node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// The same rule holds for EnterNode: to keep the general behaviour, call
    /// base.EnterNodeAlterColumn or EnterNodeCompound from the override.
    /// </summary>
    [DelegateRequest (1, 0, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterColumn(SfAlterColumn node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode is forwarded like the other four request kinds. All five handlers of a node type go
    /// to the same category, so enter and exit handling for a node stay in one group.
    /// </summary>
    [DelegateRequest (1, 0, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterColumn(SfAlterColumn node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SfAlterDatabase, SfAlterDynamicTable, SfAlterSchema, SfAlterTable and SfAlterTask all send
    /// their five handlers to the AlterStatement group. One override such as
    /// EnterNodeAlterStatement therefore reaches all five node types, except for any of them whose
    /// own EnterNode handler is overridden without calling the base method.
    /// </summary>
    [DelegateRequest (1, 1, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterDatabase(SfAlterDatabase node, TContext ctx)
        => VisitAlterStatement(node, ctx);

    [DelegateRequest (1, 1, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterDatabase(SfAlterDatabase node, TContext ctx)
        => BeforeChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 1, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterDatabase(SfAlterDatabase node, TContext ctx)
        => AfterChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 1, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterDatabase(SfAlterDatabase node, TContext ctx)
        => EnterNodeAlterStatement(node, ctx);

    [DelegateRequest (1, 1, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterDatabase(SfAlterDatabase node, TContext ctx)
        => ExitNodeAlterStatement(node, ctx);

    /// <summary>
    /// The SfAlterDynamicTable handlers take the AlterStatement route, like SfAlterDatabase. They
    /// do not share the DataDefinitionLanguage route used by SfAlterDynamicTableRefresh just below.
    /// </summary>
    [DelegateRequest (1, 2, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterDynamicTable(SfAlterDynamicTable node, TContext ctx)
        => VisitAlterStatement(node, ctx);

    [DelegateRequest (1, 2, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterDynamicTable(SfAlterDynamicTable node, TContext ctx)
        => BeforeChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 2, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterDynamicTable(SfAlterDynamicTable node, TContext ctx)
        => AfterChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 2, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterDynamicTable(SfAlterDynamicTable node, TContext ctx)
        => EnterNodeAlterStatement(node, ctx);

    [DelegateRequest (1, 2, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterDynamicTable(SfAlterDynamicTable node, TContext ctx)
        => ExitNodeAlterStatement(node, ctx);

    /// <summary>
    /// SfAlterDynamicTableRefresh skips the AlterStatement group and forwards straight to the
    /// DataDefinitionLanguage handlers. Overrides of the AlterStatement handlers are not reached
    /// from here, while overrides of the DataDefinitionLanguage handlers are.
    /// </summary>
    [DelegateRequest (1, 3, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterDynamicTableRefresh(SfAlterDynamicTableRefresh node, TContext ctx)
        => VisitDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// BeforeChildren for the refresh node also goes to the DataDefinitionLanguage group, so all
    /// five of its request kinds agree on one category.
    /// </summary>
    [DelegateRequest (1, 3, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterDynamicTableRefresh(SfAlterDynamicTableRefresh node, TContext ctx)
        => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest (1, 3, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterDynamicTableRefresh(SfAlterDynamicTableRefresh node, TContext ctx)
        => AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest (1, 3, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterDynamicTableRefresh(SfAlterDynamicTableRefresh node, TContext ctx)
        => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest (1, 3, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterDynamicTableRefresh(SfAlterDynamicTableRefresh node, TContext ctx)
        => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// SfAlterSchema uses index 4 and the AlterStatement route. To treat schema changes specially
    /// without affecting other ALTER statements, override these handlers rather than the
    /// AlterStatement ones.
    /// </summary>
    [DelegateRequest (1, 4, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterSchema(SfAlterSchema node, TContext ctx)
        => VisitAlterStatement(node, ctx);

    [DelegateRequest (1, 4, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterSchema(SfAlterSchema node, TContext ctx)
        => BeforeChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 4, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterSchema(SfAlterSchema node, TContext ctx)
        => AfterChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 4, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterSchema(SfAlterSchema node, TContext ctx)
        => EnterNodeAlterStatement(node, ctx);

    [DelegateRequest (1, 4, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterSchema(SfAlterSchema node, TContext ctx)
        => ExitNodeAlterStatement(node, ctx);

    /// <summary>
    /// SfAlterSetObjectProperties is sent to the Compound group, not to AlterStatement. It is
    /// handled like SfAlterColumn and the alter actions rather than like the whole ALTER statements
    /// above.
    /// </summary>
    [DelegateRequest (1, 5, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterSetObjectProperties(SfAlterSetObjectProperties node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest (1, 5, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterSetObjectProperties(SfAlterSetObjectProperties node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest (1, 5, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterSetObjectProperties(SfAlterSetObjectProperties node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest (1, 5, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterSetObjectProperties(SfAlterSetObjectProperties node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest (1, 5, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterSetObjectProperties(SfAlterSetObjectProperties node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SfAlterTable uses index 6 and forwards every request kind to the AlterStatement group with
    /// the node and context unchanged.
    /// </summary>
    [DelegateRequest (1, 6, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterTable(SfAlterTable node, TContext ctx)
        => VisitAlterStatement(node, ctx);

    [DelegateRequest (1, 6, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterTable(SfAlterTable node, TContext ctx)
        => BeforeChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 6, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterTable(SfAlterTable node, TContext ctx)
        => AfterChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 6, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterTable(SfAlterTable node, TContext ctx)
        => EnterNodeAlterStatement(node, ctx);

    [DelegateRequest (1, 6, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterTable(SfAlterTable node, TContext ctx)
        => ExitNodeAlterStatement(node, ctx);

    /// <summary>
    /// SfAlterTask uses index 7 and follows the same AlterStatement route as the other whole ALTER
    /// statements in this group.
    /// </summary>
    [DelegateRequest (1, 7, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAlterTask(SfAlterTask node, TContext ctx)
        => VisitAlterStatement(node, ctx);

    [DelegateRequest (1, 7, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAlterTask(SfAlterTask node, TContext ctx)
        => BeforeChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 7, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAlterTask(SfAlterTask node, TContext ctx)
        => AfterChildrenAlterStatement(node, ctx);

    [DelegateRequest (1, 7, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAlterTask(SfAlterTask node, TContext ctx)
        => EnterNodeAlterStatement(node, ctx);

    [DelegateRequest (1, 7, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAlterTask(SfAlterTask node, TContext ctx)
        => ExitNodeAlterStatement(node, ctx);

    /// <summary>
    /// SfRefreshAlterAction forwards to the Compound handlers. Overriding VisitCompound therefore
    /// also changes how refresh actions are visited, unless VisitRefreshAlterAction is overridden
    /// on its own.
    /// </summary>
    [DelegateRequest (1, 8, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitRefreshAlterAction(SfRefreshAlterAction node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest (1, 8, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenRefreshAlterAction(SfRefreshAlterAction node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest (1, 8, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenRefreshAlterAction(SfRefreshAlterAction node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest (1, 8, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeRefreshAlterAction(SfRefreshAlterAction node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest (1, 8, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeRefreshAlterAction(SfRefreshAlterAction node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SfResumeAlterAction, with index 9, is also a Compound forwarder. It shares the default path
    /// of SfRefreshAlterAction and SfAlterColumn.
    /// </summary>
    [DelegateRequest (1, 9, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitResumeAlterAction(SfResumeAlterAction node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest (1, 9, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenResumeAlterAction(SfResumeAlterAction node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest (1, 9, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenResumeAlterAction(SfResumeAlterAction node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest (1, 9, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeResumeAlterAction(SfResumeAlterAction node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest (1, 9, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeResumeAlterAction(SfResumeAlterAction node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Keyword nodes here forward to the SfKeyword handlers instead of going straight to Atom,
    /// which gives two levels. Overriding a VisitKeyword changes every keyword that forwards to it.
    /// Overriding VisitAtom also changes SfDollarQuotedString and plain SfKeyword nodes. C# binds
    /// these calls at compile time from the overloads visible in this class, so a subclass that
    /// adds a new VisitKeyword overload with another parameter type does not redirect them; only
    /// overriding the virtual methods does.
    /// </summary>
    [DelegateRequest (1, 317, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitAtBeforeKeyword(SfAtBeforeKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 317, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenAtBeforeKeyword(SfAtBeforeKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 317, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenAtBeforeKeyword(SfAtBeforeKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest (1, 317, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeAtBeforeKeyword(SfAtBeforeKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest (1, 317, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeAtBeforeKeyword(SfAtBeforeKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SfCascadeRestrictKeyword, with index 318, forwards each request kind to the keyword handler
    /// of the same kind. By default it then reaches the Atom handler.
    /// </summary>
    [DelegateRequest (1, 318, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitCascadeRestrictKeyword(SfCascadeRestrictKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 318, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenCascadeRestrictKeyword(SfCascadeRestrictKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 318, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenCascadeRestrictKeyword(SfCascadeRestrictKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest (1, 318, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeCascadeRestrictKeyword(SfCascadeRestrictKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest (1, 318, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeCascadeRestrictKeyword(SfCascadeRestrictKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SfDdlConfigurationKeyword follows the same two-level keyword-to-atom chain as the other
    /// keyword nodes, with index 319.
    /// </summary>
    [DelegateRequest (1, 319, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitDdlConfigurationKeyword(SfDdlConfigurationKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 319, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenDdlConfigurationKeyword(SfDdlConfigurationKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 319, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenDdlConfigurationKeyword(SfDdlConfigurationKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest (1, 319, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeDdlConfigurationKeyword(SfDdlConfigurationKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest (1, 319, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeDdlConfigurationKeyword(SfDdlConfigurationKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SfDollarQuotedString skips the keyword level and forwards directly to the Atom handlers.
    /// Overriding a keyword handler never affects it, but overriding an Atom handler does.
    /// </summary>
    [DelegateRequest (1, 320, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitDollarQuotedString(SfDollarQuotedString node, TContext ctx)
        => VisitAtom(node, ctx);

    [DelegateRequest (1, 320, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenDollarQuotedString(SfDollarQuotedString node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    [DelegateRequest (1, 320, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenDollarQuotedString(SfDollarQuotedString node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    [DelegateRequest (1, 320, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeDollarQuotedString(SfDollarQuotedString node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    [DelegateRequest (1, 320, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeDollarQuotedString(SfDollarQuotedString node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// SfFileTypeKeyword uses index 321 and forwards through the keyword handlers, so by default it
    /// reaches the Atom handler after two calls.
    /// </summary>
    [DelegateRequest (1, 321, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitFileTypeKeyword(SfFileTypeKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 321, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenFileTypeKeyword(SfFileTypeKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 321, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenFileTypeKeyword(SfFileTypeKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest (1, 321, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeFileTypeKeyword(SfFileTypeKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest (1, 321, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeFileTypeKeyword(SfFileTypeKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// SfFirstAllKeyword, with index 322, forwards through the keyword handlers like the other
    /// specific keyword nodes.
    /// </summary>
    [DelegateRequest (1, 322, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitFirstAllKeyword(SfFirstAllKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 322, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenFirstAllKeyword(SfFirstAllKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 322, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenFirstAllKeyword(SfFirstAllKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest (1, 322, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeFirstAllKeyword(SfFirstAllKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest (1, 322, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeFirstAllKeyword(SfFirstAllKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    /// <summary>
    /// The SfKeyword handlers are both a target and a forwarder: the specific keyword handlers call
    /// them, and they call the Atom handlers in turn. An override that does not call the base
    /// method cuts off Atom handling for every keyword node that reaches it, unless that node's own
    /// handler is overridden as well.
    /// </summary>
    [DelegateRequest (1, 323, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitKeyword(SfKeyword node, TContext ctx)
        => VisitAtom(node, ctx);

    /// <summary>
    /// BeforeChildren for keywords goes on to BeforeChildrenAtom. A keyword override placed here
    /// runs for each specific keyword whose BeforeChildren handler still forwards by default.
    /// </summary>
    [DelegateRequest (1, 323, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenKeyword(SfKeyword node, TContext ctx)
        => BeforeChildrenAtom(node, ctx);

    /// <summary>
    /// AfterChildrenKeyword is the shared middle step for the AfterChildren handlers of the keyword
    /// nodes and passes on to AfterChildrenAtom.
    /// </summary>
    [DelegateRequest (1, 323, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenKeyword(SfKeyword node, TContext ctx)
        => AfterChildrenAtom(node, ctx);

    /// <summary>
    /// Overriding EnterNodeKeyword changes EnterNode for all keyword nodes whose EnterNode handler
    /// is left at its default, because each of them forwards here before the call reaches
    /// EnterNodeAtom.
    /// </summary>
    [DelegateRequest (1, 323, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeKeyword(SfKeyword node, TContext ctx)
        => EnterNodeAtom(node, ctx);

    /// <summary>
    /// ExitNodeKeyword hands the node to ExitNodeAtom with the same context. It is the default end
    /// of the keyword chain before the atom level.
    /// </summary>
    [DelegateRequest (1, 323, Zenletia.Common.Visitor.VisitorRequest.ExitNode )]
    protected virtual void ExitNodeKeyword(SfKeyword node, TContext ctx)
        => ExitNodeAtom(node, ctx);

    /// <summary>
    /// SfLanguagueNameKeyword, with index 324, forwards through the keyword handlers like the other
    /// keyword nodes. The name is used here as it is spelled in the node type.
    /// </summary>
    [DelegateRequest (1, 324, Zenletia.Common.Visitor.VisitorRequest.Visit )]
    protected virtual void VisitLanguagueNameKeyword(SfLanguagueNameKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest (1, 324, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren )]
    protected virtual void BeforeChildrenLanguagueNameKeyword(SfLanguagueNameKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest (1, 324, Zenletia.Common.Visitor.VisitorRequest.AfterChildren )]
    protected virtual void AfterChildrenLanguagueNameKeyword(SfLanguagueNameKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// EnterNode for this keyword forwards to EnterNodeKeyword, so without overrides it reaches
    /// EnterNodeAtom after two calls and carries the same context object the whole way.
    /// </summary>
    [DelegateRequest (1, 324, Zenletia.Common.Visitor.VisitorRequest.EnterNode )]
    protected virtual void EnterNodeLanguagueNameKeyword(SfLanguagueNameKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

}
