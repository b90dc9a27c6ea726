namespace Miberia.Ora.Sql.Ast;

using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// Base delegate for OraGeneratedAsIdentity nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 299, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenGeneratedAsIdentity(OraGeneratedAsIdentity node, TContext ctx)
		=> this.BeforeChildrenGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);

	/// <summary>
	/// Base delegate for OraGeneratedAsIdentity nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 299, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenGeneratedAsIdentity(OraGeneratedAsIdentity node, TContext ctx)
		=> this.AfterChildrenGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);

	/// <summary>
	/// Base delegate for OraGeneratedAsIdentity nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 299, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeGeneratedAsIdentity(OraGeneratedAsIdentity node, TContext ctx)
		=> this.EnterNodeGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);

	/// <summary>
	/// Base delegate for OraGeneratedAsIdentity nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 299, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeGeneratedAsIdentity(OraGeneratedAsIdentity node, TContext ctx)
		=> this.ExitNodeGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 300, VisitorRequest.Visit)]
	protected virtual void VisitIdentityLimitValue(OraIdentityLimitValue node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 300, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentityLimitValue(OraIdentityLimitValue node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 300, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentityLimitValue(OraIdentityLimitValue node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 300, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentityLimitValue(OraIdentityLimitValue node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 300, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentityLimitValue(OraIdentityLimitValue node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentitySequenceOptions nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 301, VisitorRequest.Visit)]
	protected virtual void VisitIdentitySequenceOptions(OraIdentitySequenceOptions node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentitySequenceOptions nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 301, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentitySequenceOptions(OraIdentitySequenceOptions node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentitySequenceOptions nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 301, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentitySequenceOptions(OraIdentitySequenceOptions node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentitySequenceOptions nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 301, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentitySequenceOptions(OraIdentitySequenceOptions node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentitySequenceOptions nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 301, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentitySequenceOptions(OraIdentitySequenceOptions node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityStartWithOption nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 302, VisitorRequest.Visit)]
	protected virtual void VisitIdentityStartWithOption(OraIdentityStartWithOption node, TContext ctx)
		=> this.VisitBasicSequenceGeneratorOption(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityStartWithOption nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 302, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentityStartWithOption(OraIdentityStartWithOption node, TContext ctx)
		=> this.BeforeChildrenBasicSequenceGeneratorOption(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityStartWithOption nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 302, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentityStartWithOption(OraIdentityStartWithOption node, TContext ctx)
		=> this.AfterChildrenBasicSequenceGeneratorOption(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityStartWithOption nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 302, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentityStartWithOption(OraIdentityStartWithOption node, TContext ctx)
		=> this.EnterNodeBasicSequenceGeneratorOption(node, ctx);

	/// <summary>
	/// Base delegate for OraIdentityStartWithOption nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 302, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentityStartWithOption(OraIdentityStartWithOption node, TContext ctx)
		=> this.ExitNodeBasicSequenceGeneratorOption(node, ctx);

	/// <summary>
	/// Base delegate for OraLogicalReplication nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 303, VisitorRequest.Visit)]
	protected virtual void VisitLogicalReplication(OraLogicalReplication node, TContext ctx)
		=> this.VisitClause(node, ctx);

	/// <summary>
	/// Base delegate for OraLogicalReplication nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 303, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLogicalReplication(OraLogicalReplication node, TContext ctx)
		=> this.BeforeChildrenClause(node, ctx);

	/// <summary>
	/// Base delegate for OraLogicalReplication nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 303, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLogicalReplication(OraLogicalReplication node, TContext ctx)
		=> this.AfterChildrenClause(node, ctx);

	/// <summary>
	/// Base delegate for OraLogicalReplication nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 303, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLogicalReplication(OraLogicalReplication node, TContext ctx)
		=> this.EnterNodeClause(node, ctx);

	/// <summary>
	/// Base delegate for OraLogicalReplication nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 303, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLogicalReplication(OraLogicalReplication node, TContext ctx)
		=> this.ExitNodeClause(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableColProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 304, VisitorRequest.Visit)]
	protected virtual void VisitNestedTableColProperties(OraNestedTableColProperties node, TContext ctx)
		=> this.VisitColumnProperty(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableColProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 304, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedTableColProperties(OraNestedTableColProperties node, TContext ctx)
		=> this.BeforeChildrenColumnProperty(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableColProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 304, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedTableColProperties(OraNestedTableColProperties node, TContext ctx)
		=> this.AfterChildrenColumnProperty(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableColProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 304, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedTableColProperties(OraNestedTableColProperties node, TContext ctx)
		=> this.EnterNodeColumnProperty(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableColProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 304, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedTableColProperties(OraNestedTableColProperties node, TContext ctx)
		=> this.ExitNodeColumnProperty(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 305, VisitorRequest.Visit)]
	protected virtual void VisitNestedTableProperties(OraNestedTableProperties node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 305, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedTableProperties(OraNestedTableProperties node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 305, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedTableProperties(OraNestedTableProperties node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 305, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedTableProperties(OraNestedTableProperties node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraNestedTableProperties nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 305, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedTableProperties(OraNestedTableProperties node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectRelational nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 306, VisitorRequest.Visit)]
	protected virtual void VisitObjectRelational(OraObjectRelational node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectRelational nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 306, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenObjectRelational(OraObjectRelational node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectRelational nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 306, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenObjectRelational(OraObjectRelational node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectRelational nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 306, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeObjectRelational(OraObjectRelational node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectRelational nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 306, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeObjectRelational(OraObjectRelational node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 307, VisitorRequest.Visit)]
	protected virtual void VisitObjectTable(OraObjectTable node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 307, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenObjectTable(OraObjectTable node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 307, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenObjectTable(OraObjectTable node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 307, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeObjectTable(OraObjectTable node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraObjectTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 307, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeObjectTable(OraObjectTable node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraOutOfLineConstraintProperty nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 308, VisitorRequest.Visit)]
	protected virtual void VisitOutOfLineConstraintProperty(OraOutOfLineConstraintProperty node, TContext ctx)
		=> this.VisitTableElement(node, ctx);

	/// <summary>
	/// Base delegate for OraOutOfLineConstraintProperty nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 308, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOutOfLineConstraintProperty(OraOutOfLineConstraintProperty node, TContext ctx)
		=> this.BeforeChildrenTableElement(node, ctx);

	/// <summary>
	/// Base delegate for OraOutOfLineConstraintProperty nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 308, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOutOfLineConstraintProperty(OraOutOfLineConstraintProperty node, TContext ctx)
		=> this.AfterChildrenTableElement(node, ctx);

	/// <summary>
	/// Base delegate for OraOutOfLineConstraintProperty nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 308, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOutOfLineConstraintProperty(OraOutOfLineConstraintProperty node, TContext ctx)
		=> this.EnterNodeTableElement(node, ctx);

	/// <summary>
	/// Base delegate for OraOutOfLineConstraintProperty nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 308, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOutOfLineConstraintProperty(OraOutOfLineConstraintProperty node, TContext ctx)
		=> this.ExitNodeTableElement(node, ctx);

	/// <summary>
	/// Base delegate for OraPrivateTableScope nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 309, VisitorRequest.Visit)]
	protected virtual void VisitPrivateTableScope(OraPrivateTableScope node, TContext ctx)
		=> this.VisitTableScope(node, ctx);

	/// <summary>
	/// Base delegate for OraPrivateTableScope nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 309, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPrivateTableScope(OraPrivateTableScope node, TContext ctx)
		=> this.BeforeChildrenTableScope(node, ctx);

	/// <summary>
	/// Base delegate for OraPrivateTableScope nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 309, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPrivateTableScope(OraPrivateTableScope node, TContext ctx)
		=> this.AfterChildrenTableScope(node, ctx);

	/// <summary>
	/// Base delegate for OraPrivateTableScope nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 309, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePrivateTableScope(OraPrivateTableScope node, TContext ctx)
		=> this.EnterNodeTableScope(node, ctx);

	/// <summary>
	/// Base delegate for OraPrivateTableScope nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 309, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePrivateTableScope(OraPrivateTableScope node, TContext ctx)
		=> this.ExitNodeTableScope(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimit nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 310, VisitorRequest.Visit)]
	protected virtual void VisitRejectLimit(OraRejectLimit node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimit nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 310, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRejectLimit(OraRejectLimit node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimit nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 310, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRejectLimit(OraRejectLimit node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimit nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 310, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRejectLimit(OraRejectLimit node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimit nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 310, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRejectLimit(OraRejectLimit node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 311, VisitorRequest.Visit)]
	protected virtual void VisitRejectLimitValue(OraRejectLimitValue node, TContext ctx)
		=> this.VisitRejectLimit(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 311, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRejectLimitValue(OraRejectLimitValue node, TContext ctx)
		=> this.BeforeChildrenRejectLimit(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 311, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRejectLimitValue(OraRejectLimitValue node, TContext ctx)
		=> this.AfterChildrenRejectLimit(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 311, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRejectLimitValue(OraRejectLimitValue node, TContext ctx)
		=> this.EnterNodeRejectLimit(node, ctx);

	/// <summary>
	/// Base delegate for OraRejectLimitValue nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 311, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRejectLimitValue(OraRejectLimitValue node, TContext ctx)
		=> this.ExitNodeRejectLimit(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 312, VisitorRequest.Visit)]
	protected virtual void VisitRelationalTable(OraRelationalTable node, TContext ctx)
		=> this.VisitTableElementList(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 312, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRelationalTable(OraRelationalTable node, TContext ctx)
		=> this.BeforeChildrenTableElementList(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 312, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRelationalTable(OraRelationalTable node, TContext ctx)
		=> this.AfterChildrenTableElementList(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 312, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRelationalTable(OraRelationalTable node, TContext ctx)
		=> this.EnterNodeTableElementList(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTable nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 312, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRelationalTable(OraRelationalTable node, TContext ctx)
		=> this.ExitNodeTableElementList(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTableDefaultCollation nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 313, VisitorRequest.Visit)]
	protected virtual void VisitRelationalTableDefaultCollation(OraRelationalTableDefaultCollation node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTableDefaultCollation nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 313, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRelationalTableDefaultCollation(OraRelationalTableDefaultCollation node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTableDefaultCollation nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 313, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRelationalTableDefaultCollation(OraRelationalTableDefaultCollation node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTableDefaultCollation nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 313, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRelationalTableDefaultCollation(OraRelationalTableDefaultCollation node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraRelationalTableDefaultCollation nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 313, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRelationalTableDefaultCollation(OraRelationalTableDefaultCollation node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraReturnAs nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 314, VisitorRequest.Visit)]
	protected virtual void VisitReturnAs(OraReturnAs node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraReturnAs nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 314, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturnAs(OraReturnAs node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraReturnAs nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 314, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturnAs(OraReturnAs node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraReturnAs nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 314, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturnAs(OraReturnAs node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraReturnAs nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 314, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturnAs(OraReturnAs node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSaltNoSalt nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 315, VisitorRequest.Visit)]
	protected virtual void VisitSaltNoSalt(OraSaltNoSalt node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSaltNoSalt nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 315, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSaltNoSalt(OraSaltNoSalt node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSaltNoSalt nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 315, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSaltNoSalt(OraSaltNoSalt node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSaltNoSalt nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 315, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSaltNoSalt(OraSaltNoSalt node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSaltNoSalt nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 315, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSaltNoSalt(OraSaltNoSalt node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Base delegate for OraSharingExtendedData nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 316, VisitorRequest.Visit)]
	protected virtual void VisitSharingExtendedData(OraSharingExtendedData node, TContext ctx)
		=> this.VisitSharingOption(node, ctx);

	/// <summary>
	/// Base delegate for OraSharingExtendedData nodes.
	/// </summary>
	/// <param name="node">The node to process.</param>
	/// <param name="ctx">The context. </param>
	[DelegateRequestAttribute(1, 316, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSharingExtendedData(OraSharingExtendedData node, TContext ctx)
		=> this.BeforeChildrenSharingOption(node, ctx);
}
