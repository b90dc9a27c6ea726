namespace Miberia.SnowFlake.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// Method exported from <c>VisitOwner</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Owner.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 247, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOwner(SfOwner node, TContext ctx)
	{
		EnterNodeCallerOrOwner(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitOwner</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Owner.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 247, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOwner(SfOwner node, TContext ctx)
	{
		ExitNodeCallerOrOwner(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCloneStatement</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CloneStatement.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 248, VisitorRequest.Visit)]
	protected virtual void VisitCloneStatement(SfCloneStatement node, TContext ctx)
	{
		base.VisitCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCloneStatement</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CloneStatement.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 248, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCloneStatement(SfCloneStatement node, TContext ctx)
	{
		base.BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCloneStatement</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CloneStatement.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 248, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCloneStatement(SfCloneStatement node, TContext ctx)
	{
		base.AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCloneStatement</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CloneStatement.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 248, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCloneStatement(SfCloneStatement node, TContext ctx)
	{
		base.EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCloneStatement</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CloneStatement.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 248, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCloneStatement(SfCloneStatement node, TContext ctx)
	{
		base.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitColonAssign</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ColonAssign.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 249, VisitorRequest.Visit)]
	protected virtual void VisitColonAssign(SfColonAssign node, TContext ctx)
	{
		VisitVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitColonAssign</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ColonAssign.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 249, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColonAssign(SfColonAssign node, TContext ctx)
	{
		BeforeChildrenVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitColonAssign</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ColonAssign.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 249, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColonAssign(SfColonAssign node, TContext ctx)
	{
		AfterChildrenVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitColonAssign</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ColonAssign.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 249, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColonAssign(SfColonAssign node, TContext ctx)
	{
		EnterNodeVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitColonAssign</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ColonAssign.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 249, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColonAssign(SfColonAssign node, TContext ctx)
	{
		ExitNodeVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOn</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOn.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 250, VisitorRequest.Visit)]
	protected virtual void VisitCommentOn(SfCommentOn node, TContext ctx)
	{
		base.VisitCommentOn(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOn</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOn.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 250, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommentOn(SfCommentOn node, TContext ctx)
	{
		base.BeforeChildrenCommentOn(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOn</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOn.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 250, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommentOn(SfCommentOn node, TContext ctx)
	{
		base.AfterChildrenCommentOn(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOn</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOn.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 250, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommentOn(SfCommentOn node, TContext ctx)
	{
		base.EnterNodeCommentOn(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOn</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOn.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 250, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommentOn(SfCommentOn node, TContext ctx)
	{
		base.ExitNodeCommentOn(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOnDynamicTable</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOnDynamicTable.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 251, VisitorRequest.Visit)]
	protected virtual void VisitCommentOnDynamicTable(SfCommentOnDynamicTable node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOnDynamicTable</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOnDynamicTable.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 251, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommentOnDynamicTable(SfCommentOnDynamicTable node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOnDynamicTable</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOnDynamicTable.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 251, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommentOnDynamicTable(SfCommentOnDynamicTable node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOnDynamicTable</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOnDynamicTable.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 251, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommentOnDynamicTable(SfCommentOnDynamicTable node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommentOnDynamicTable</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CommentOnDynamicTable.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 251, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommentOnDynamicTable(SfCommentOnDynamicTable node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommit</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Commit.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 252, VisitorRequest.Visit)]
	protected virtual void VisitCommit(SfCommit node, TContext ctx)
	{
		VisitBaseTransaction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommit</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Commit.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 252, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommit(SfCommit node, TContext ctx)
	{
		BeforeChildrenBaseTransaction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommit</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Commit.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 252, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommit(SfCommit node, TContext ctx)
	{
		AfterChildrenBaseTransaction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommit</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Commit.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 252, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommit(SfCommit node, TContext ctx)
	{
		EnterNodeBaseTransaction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCommit</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of Commit.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 252, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommit(SfCommit node, TContext ctx)
	{
		ExitNodeBaseTransaction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCompoundStat</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CompoundStat.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 253, VisitorRequest.Visit)]
	protected virtual void VisitCompoundStat(SfCompoundStat node, TContext ctx)
	{
		base.VisitCompoundStat(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCompoundStat</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CompoundStat.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 253, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompoundStat(SfCompoundStat node, TContext ctx)
	{
		base.BeforeChildrenCompoundStat(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCompoundStat</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CompoundStat.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 253, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompoundStat(SfCompoundStat node, TContext ctx)
	{
		base.AfterChildrenCompoundStat(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCompoundStat</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CompoundStat.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 253, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompoundStat(SfCompoundStat node, TContext ctx)
	{
		base.EnterNodeCompoundStat(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCompoundStat</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CompoundStat.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 253, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompoundStat(SfCompoundStat node, TContext ctx)
	{
		base.ExitNodeCompoundStat(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitComputedColumnDefinition</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ComputedColumnDefinition.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 254, VisitorRequest.Visit)]
	protected virtual void VisitComputedColumnDefinition(SfComputedColumnDefinition node, TContext ctx)
	{
		VisitTableElement(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitComputedColumnDefinition</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ComputedColumnDefinition.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 254, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenComputedColumnDefinition(SfComputedColumnDefinition node, TContext ctx)
	{
		BeforeChildrenTableElement(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitComputedColumnDefinition</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ComputedColumnDefinition.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 254, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenComputedColumnDefinition(SfComputedColumnDefinition node, TContext ctx)
	{
		AfterChildrenTableElement(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitComputedColumnDefinition</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ComputedColumnDefinition.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 254, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeComputedColumnDefinition(SfComputedColumnDefinition node, TContext ctx)
	{
		EnterNodeTableElement(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitComputedColumnDefinition</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of ComputedColumnDefinition.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 254, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeComputedColumnDefinition(SfComputedColumnDefinition node, TContext ctx)
	{
		ExitNodeTableElement(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCreateIcebergTableStart</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CreateIcebergTableStart.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 255, VisitorRequest.Visit)]
	protected virtual void VisitCreateIcebergTableStart(SfCreateIcebergTableStart node, TContext ctx)
	{
		VisitCreateTableStart(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCreateIcebergTableStart</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CreateIcebergTableStart.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 255, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateIcebergTableStart(SfCreateIcebergTableStart node, TContext ctx)
	{
		BeforeChildrenCreateTableStart(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCreateIcebergTableStart</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CreateIcebergTableStart.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 255, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateIcebergTableStart(SfCreateIcebergTableStart node, TContext ctx)
	{
		AfterChildrenCreateTableStart(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCreateIcebergTableStart</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CreateIcebergTableStart.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 255, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateIcebergTableStart(SfCreateIcebergTableStart node, TContext ctx)
	{
		EnterNodeCreateTableStart(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCreateIcebergTableStart</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CreateIcebergTableStart.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 255, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateIcebergTableStart(SfCreateIcebergTableStart node, TContext ctx)
	{
		ExitNodeCreateTableStart(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCursorDeclaration</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CursorDeclaration.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 256, VisitorRequest.Visit)]
	protected virtual void VisitCursorDeclaration(SfCursorDeclaration node, TContext ctx)
	{
		base.VisitCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCursorDeclaration</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CursorDeclaration.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 256, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorDeclaration(SfCursorDeclaration node, TContext ctx)
	{
		base.BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCursorDeclaration</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CursorDeclaration.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 256, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorDeclaration(SfCursorDeclaration node, TContext ctx)
	{
		base.AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCursorDeclaration</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CursorDeclaration.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 256, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorDeclaration(SfCursorDeclaration node, TContext ctx)
	{
		base.EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitCursorDeclaration</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of CursorDeclaration.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 256, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorDeclaration(SfCursorDeclaration node, TContext ctx)
	{
		base.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultDDLCollation</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultDDLCollation.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 257, VisitorRequest.Visit)]
	protected virtual void VisitDefaultDDLCollation(SfDefaultDDLCollation node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultDDLCollation</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultDDLCollation.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 257, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultDDLCollation(SfDefaultDDLCollation node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultDDLCollation</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultDDLCollation.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 257, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultDDLCollation(SfDefaultDDLCollation node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultDDLCollation</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultDDLCollation.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 257, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefaultDDLCollation(SfDefaultDDLCollation node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultDDLCollation</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultDDLCollation.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 257, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefaultDDLCollation(SfDefaultDDLCollation node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultMode</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultMode.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 258, VisitorRequest.Visit)]
	protected virtual void VisitDefaultMode(SfDefaultMode node, TContext ctx)
	{
		VisitVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultMode</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultMode.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 258, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultMode(SfDefaultMode node, TContext ctx)
	{
		BeforeChildrenVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultMode</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultMode.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 258, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultMode(SfDefaultMode node, TContext ctx)
	{
		AfterChildrenVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultMode</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultMode.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 258, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefaultMode(SfDefaultMode node, TContext ctx)
	{
		EnterNodeVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultMode</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultMode.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 258, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefaultMode(SfDefaultMode node, TContext ctx)
	{
		ExitNodeVariableDeclarationMode(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultSequenceColumnOption</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultSequenceColumnOption.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 259, VisitorRequest.Visit)]
	protected virtual void VisitDefaultSequenceColumnOption(SfDefaultSequenceColumnOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultSequenceColumnOption</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultSequenceColumnOption.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 259, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefaultSequenceColumnOption(SfDefaultSequenceColumnOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultSequenceColumnOption</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultSequenceColumnOption.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 259, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefaultSequenceColumnOption(SfDefaultSequenceColumnOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultSequenceColumnOption</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultSequenceColumnOption.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 259, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefaultSequenceColumnOption(SfDefaultSequenceColumnOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDefaultSequenceColumnOption</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DefaultSequenceColumnOption.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 259, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefaultSequenceColumnOption(SfDefaultSequenceColumnOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDollarCharacterExpression</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DollarCharacterExpression.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 260, VisitorRequest.Visit)]
	protected virtual void VisitDollarCharacterExpression(SfDollarCharacterExpression node, TContext ctx)
	{
		VisitExpr(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDollarCharacterExpression</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DollarCharacterExpression.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 260, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDollarCharacterExpression(SfDollarCharacterExpression node, TContext ctx)
	{
		BeforeChildrenExpr(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDollarCharacterExpression</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DollarCharacterExpression.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 260, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDollarCharacterExpression(SfDollarCharacterExpression node, TContext ctx)
	{
		AfterChildrenExpr(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDollarCharacterExpression</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DollarCharacterExpression.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 260, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDollarCharacterExpression(SfDollarCharacterExpression node, TContext ctx)
	{
		EnterNodeExpr(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDollarCharacterExpression</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DollarCharacterExpression.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 260, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDollarCharacterExpression(SfDollarCharacterExpression node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDoubleDollarSignBody</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DoubleDollarSignBody.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 261, VisitorRequest.Visit)]
	protected virtual void VisitDoubleDollarSignBody(SfDoubleDollarSignBody node, TContext ctx)
	{
		base.VisitRoutineBody(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDoubleDollarSignBody</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DoubleDollarSignBody.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 261, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDoubleDollarSignBody(SfDoubleDollarSignBody node, TContext ctx)
	{
		base.BeforeChildrenRoutineBody(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDoubleDollarSignBody</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DoubleDollarSignBody.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 261, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDoubleDollarSignBody(SfDoubleDollarSignBody node, TContext ctx)
	{
		base.AfterChildrenRoutineBody(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDoubleDollarSignBody</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DoubleDollarSignBody.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 261, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDoubleDollarSignBody(SfDoubleDollarSignBody node, TContext ctx)
	{
		base.EnterNodeRoutineBody(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDoubleDollarSignBody</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DoubleDollarSignBody.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 261, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDoubleDollarSignBody(SfDoubleDollarSignBody node, TContext ctx)
	{
		base.ExitNodeRoutineBody(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDropFunction</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Visit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DropFunction.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 262, VisitorRequest.Visit)]
	protected virtual void VisitDropFunction(SfDropFunction node, TContext ctx)
	{
		base.VisitDropFunction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDropFunction</c> and <c>SfVisitor</c> Visit method
	/// if the request contains BeforeChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DropFunction.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 262, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropFunction(SfDropFunction node, TContext ctx)
	{
		base.BeforeChildrenDropFunction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDropFunction</c> and <c>SfVisitor</c> Visit method
	/// if the request contains AfterChildren.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DropFunction.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 262, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropFunction(SfDropFunction node, TContext ctx)
	{
		base.AfterChildrenDropFunction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDropFunction</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Enter.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DropFunction.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 262, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropFunction(SfDropFunction node, TContext ctx)
	{
		base.EnterNodeDropFunction(node, ctx);
	}
	/// <summary>
	/// Method exported from <c>VisitDropFunction</c> and <c>SfVisitor</c> Visit method
	/// if the request contains Exit.
	/// </summary>
	/// <param name="node">A node that correspond to the sintax of DropFunction.</param>
	/// <param name="ctx">User defined context of the visitor.</param>
[DelegateRequest(1, 262, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropFunction(SfDropFunction node, TContext ctx)
	{
		base.ExitNodeDropFunction(node, ctx);
	}
}
