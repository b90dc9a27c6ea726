/*
 * Routes visitor requests for Dtsx syntax tree nodes to overridable handlers, in an abstract
 * generic base that a concrete visitor derives from. Every handler here is tagged with the
 * VisitorRequest that matches its name prefix. By default, each handler passes the same node and
 * context to the same-request handler of a broader category: Atom, Compound,
 * BaseExecutableObjectData or BaseForEachEnumeratorObjectDataElement. A subclass can override one
 * category handler to cover many node types, or override a single node handler to take over just
 * that type. The context object is handed along unchanged, so state stored in it reaches later
 * handlers.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Dtsx.AST;

[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(generateAccept = true, generateDefaultImplementation = false, logMissingMethod = false)]
public abstract partial class DtsxDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
{
	/// <summary>
	/// Passes the shared DtsxLanguageServices.Instance to the base, so a subclass built this way
	/// uses the Dtsx language services without supplying any.
	/// </summary>
	protected DtsxDelegateProvider()
        : base(DtsxLanguageServices.Instance)
	{}

    /// <summary>
    /// Lets a subclass supply its own LanguageServices instead of the Dtsx instance; the argument
    /// goes straight to the SqlDelegateProvider base constructor.
    /// </summary>
    protected DtsxDelegateProvider(global::Zenletia.Common.AST.LanguageServices language)
        : base(language)
    {}

    /// <summary>
    /// Identifier, keyword and literal-value nodes all fall back to the Atom handlers, so
    /// overriding VisitAtom alone changes how all three are visited. For example, if a subclass
    /// overrides VisitIdent without calling base, identifiers stop reaching VisitAtom, while
    /// keywords and literals still reach it.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitIdent(DtsxIdent node, TContext ctx) { VisitAtom(node, ctx); }
    /// <summary>
    /// The forward keeps the request kind: BeforeChildrenIdent goes to BeforeChildrenAtom, not to
    /// VisitAtom. An override placed on a different request kind will therefore not run for this
    /// request on identifiers.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdent(DtsxIdent node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdent(DtsxIdent node, TContext ctx) { AfterChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdent(DtsxIdent node, TContext ctx) { EnterNodeAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdent(DtsxIdent node, TContext ctx) { ExitNodeAtom(node, ctx); }
    /// <summary>
    /// Keywords share the Atom fallback with identifiers. To give keywords their own behaviour,
    /// override these methods rather than the Atom ones, because changing the Atom handlers also
    /// affects identifiers and literals.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitKeyword(DtsxKeyword node, TContext ctx) { VisitAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(DtsxKeyword node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(DtsxKeyword node, TContext ctx) { AfterChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(DtsxKeyword node, TContext ctx) { EnterNodeAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(DtsxKeyword node, TContext ctx) { ExitNodeAtom(node, ctx); }
    /// <summary>
    /// Literal values are the third node type routed to Atom here. Inside VisitAtom, code that must
    /// tell them apart from identifiers or keywords has to test the node's runtime type, because
    /// the forward passes the same node object under its broader static type.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitLiteralValue(DtsxLiteralValue node, TContext ctx) { VisitAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteralValue(DtsxLiteralValue node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteralValue(DtsxLiteralValue node, TContext ctx) { AfterChildrenAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteralValue(DtsxLiteralValue node, TContext ctx) { EnterNodeAtom(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteralValue(DtsxLiteralValue node, TContext ctx) { ExitNodeAtom(node, ctx); }

    /// <summary>
    /// Bulk insert task data is treated as executable object data: all five requests forward to the
    /// BaseExecutableObjectData handlers. The execute package, expression and file system task data
    /// below reach the same handlers.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitBulkInsertTaskObjectData(DtsxBulkInsertTaskObjectData node, TContext ctx)
    { VisitBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBulkInsertTaskObjectData(DtsxBulkInsertTaskObjectData node, TContext ctx)
    { BeforeChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBulkInsertTaskObjectData(DtsxBulkInsertTaskObjectData node, TContext ctx)
    { AfterChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBulkInsertTaskObjectData(DtsxBulkInsertTaskObjectData node, TContext ctx)
    { EnterNodeBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBulkInsertTaskObjectData(DtsxBulkInsertTaskObjectData node, TContext ctx)
    { ExitNodeBaseExecutableObjectData(node, ctx); }
    /// <summary>
    /// Flat file columns fall back to the Compound handlers, the same category used here by names,
    /// parameter assignments and DtsxFeiei nodes. A change to a Compound handler reaches all four
    /// unless one of them overrides its own method.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFlatFileColumn(DtsxFlatFileColumn node, TContext ctx)
    { VisitCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFlatFileColumn(DtsxFlatFileColumn node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFlatFileColumn(DtsxFlatFileColumn node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFlatFileColumn(DtsxFlatFileColumn node, TContext ctx)
    { EnterNodeCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFlatFileColumn(DtsxFlatFileColumn node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// DtsxName goes to Compound like flat file columns. Overriding only EnterNodeName or
    /// ExitNodeName leaves the Visit, BeforeChildren and AfterChildren handlers for names on their
    /// Compound defaults.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitName(DtsxName node, TContext ctx)
    { VisitCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenName(DtsxName node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenName(DtsxName node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeName(DtsxName node, TContext ctx)
    { EnterNodeCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeName(DtsxName node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Execute package task data joins the BaseExecutableObjectData group. The context is forwarded
    /// untouched, so whatever that group handler records in it is recorded the same way for this
    /// node as for the other task data types.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitExecutePackageTaskObjectData(DtsxExecutePackageTaskObjectData node, TContext ctx)
    { VisitBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExecutePackageTaskObjectData(DtsxExecutePackageTaskObjectData node, TContext ctx)
    { BeforeChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExecutePackageTaskObjectData(DtsxExecutePackageTaskObjectData node, TContext ctx)
    { AfterChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExecutePackageTaskObjectData(DtsxExecutePackageTaskObjectData node, TContext ctx)
    { EnterNodeBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExecutePackageTaskObjectData(DtsxExecutePackageTaskObjectData node, TContext ctx)
    { ExitNodeBaseExecutableObjectData(node, ctx); }
    /// <summary>
    /// Parameter assignments use the Compound fallback. To add behaviour while keeping the shared
    /// Compound work, an override should call base, because that call is the only path to the
    /// Compound handler.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitParameterAssignment(DtsxParameterAssignment node, TContext ctx)
    { VisitCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterAssignment(DtsxParameterAssignment node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterAssignment(DtsxParameterAssignment node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterAssignment(DtsxParameterAssignment node, TContext ctx)
    { EnterNodeCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterAssignment(DtsxParameterAssignment node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Expression task data forwards to BaseExecutableObjectData for every request. It is therefore
    /// handled like bulk insert, execute package and file system task data unless one of these
    /// methods is overridden.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitExpressionTaskObjectData(DtsxExpressionTaskObjectData node, TContext ctx)
    { VisitBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpressionTaskObjectData(DtsxExpressionTaskObjectData node, TContext ctx)
    { BeforeChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpressionTaskObjectData(DtsxExpressionTaskObjectData node, TContext ctx)
    { AfterChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpressionTaskObjectData(DtsxExpressionTaskObjectData node, TContext ctx)
    { EnterNodeBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpressionTaskObjectData(DtsxExpressionTaskObjectData node, TContext ctx)
    { ExitNodeBaseExecutableObjectData(node, ctx); }
    /// <summary>
    /// File system task data is the last of the four task data types here that share
    /// BaseExecutableObjectData. Overriding one of these methods changes the handling of file
    /// system task data only, leaving the other three on the shared default.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFileSystemTaskObjectData(DtsxFileSystemTaskObjectData node, TContext ctx)
    { VisitBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileSystemTaskObjectData(DtsxFileSystemTaskObjectData node, TContext ctx)
    { BeforeChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileSystemTaskObjectData(DtsxFileSystemTaskObjectData node, TContext ctx)
    { AfterChildrenBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileSystemTaskObjectData(DtsxFileSystemTaskObjectData node, TContext ctx)
    { EnterNodeBaseExecutableObjectData(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileSystemTaskObjectData(DtsxFileSystemTaskObjectData node, TContext ctx)
    { ExitNodeBaseExecutableObjectData(node, ctx); }
    /// <summary>
    /// DtsxFeeAdo begins the group forwarded to the BaseForEachEnumeratorObjectDataElement
    /// handlers. DtsxFeeFve, DtsxFeeHdfsEnumerator, DtsxFeeNodeList, DtsxFeeSchemaRowset,
    /// DtsxFeeSmo and DtsxFeieiItems reach the same handlers.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeAdo(DtsxFeeAdo node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeAdo(DtsxFeeAdo node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeAdo(DtsxFeeAdo node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeAdo(DtsxFeeAdo node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeAdo(DtsxFeeAdo node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeeFve shares that fallback, so overriding VisitBaseForEachEnumeratorObjectDataElement
    /// changes its Visit handling together with the rest of the group.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeFve(DtsxFeeFve node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeFve(DtsxFeeFve node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeFve(DtsxFeeFve node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeFve(DtsxFeeFve node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeFve(DtsxFeeFve node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeeHdfsEnumerator follows the same five-request pattern. Each method calls the group
    /// handler with the matching prefix; for example, AfterChildrenFeeHdfsEnumerator calls
    /// AfterChildrenBaseForEachEnumeratorObjectDataElement.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeHdfsEnumerator(DtsxFeeHdfsEnumerator node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeHdfsEnumerator(DtsxFeeHdfsEnumerator node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeHdfsEnumerator(DtsxFeeHdfsEnumerator node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeHdfsEnumerator(DtsxFeeHdfsEnumerator node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeHdfsEnumerator(DtsxFeeHdfsEnumerator node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeeNodeList forwards like its neighbours. To single it out within the group, override
    /// these methods rather than testing the node type inside the group handler.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeNodeList(DtsxFeeNodeList node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeNodeList(DtsxFeeNodeList node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeNodeList(DtsxFeeNodeList node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeNodeList(DtsxFeeNodeList node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeNodeList(DtsxFeeNodeList node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeeSchemaRowset is routed to the same group handlers. The node and context are handed on
    /// directly, and nothing runs before or after the forwarded call.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeSchemaRowset(DtsxFeeSchemaRowset node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeSchemaRowset(DtsxFeeSchemaRowset node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeSchemaRowset(DtsxFeeSchemaRowset node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeSchemaRowset(DtsxFeeSchemaRowset node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeSchemaRowset(DtsxFeeSchemaRowset node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeeSmo also lands in the group handlers. Because the forward is the whole method body,
    /// an override that does not call base drops the group behaviour for this node type only.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeeSmo(DtsxFeeSmo node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeeSmo(DtsxFeeSmo node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeeSmo(DtsxFeeSmo node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeeSmo(DtsxFeeSmo node, TContext ctx)
    { EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeeSmo(DtsxFeeSmo node, TContext ctx)
    { ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// DtsxFeiei is routed to Compound rather than to the enumerator group that DtsxFeieiItems
    /// uses. Despite the shared name stem, the two types therefore take different default paths.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeiei(DtsxFeiei node, TContext ctx)
    { VisitCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeiei(DtsxFeiei node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeiei(DtsxFeiei node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFeiei(DtsxFeiei node, TContext ctx)
    { EnterNodeCompound(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFeiei(DtsxFeiei node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// DtsxFeieiItems forwards to the BaseForEachEnumeratorObjectDataElement handlers. The handlers
    /// declared here for it cover the Visit, BeforeChildren and AfterChildren requests.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.Visit)]
    protected virtual void VisitFeieiItems(DtsxFeieiItems node, TContext ctx)
    { VisitBaseForEachEnumeratorObjectDataElement(node, ctx); }
    [DelegateRequestAttribute(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFeieiItems(DtsxFeieiItems node, TContext ctx)
    { BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
    /// <summary>
    /// AfterChildrenFeieiItems passes the node and context it was given to
    /// AfterChildrenBaseForEachEnumeratorObjectDataElement, the same group fallback used by the
    /// other enumerator node types above.
    /// </summary>
    [DelegateRequestAttribute(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFeieiItems(DtsxFeieiItems node, TContext ctx)
    { AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx); }
}
