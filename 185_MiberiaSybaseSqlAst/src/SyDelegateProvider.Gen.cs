using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;



namespace Miberia.Sybase.Sql.Ast
{
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(2, 70)]
	public abstract partial class SyDelegateProvider<TContext> : TSqlDelegateProvider<TContext>
	{
/// <summary>
/// Visits SyCurrentRemoteUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 4, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
{
	// base. calls the TSqlDelegateProvider implementation of AfterChildrenExpr directly. A
	// subclass that overrides AfterChildrenExpr will not see SyCurrentRemoteUser nodes through
	// this path. Override this method to handle them.
	base.AfterChildrenExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentRemoteUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 4, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
{
	// This forwards straight to the base EnterNodeExpr, skipping any override of EnterNodeExpr
	// further down the hierarchy. Other expression nodes reach that override, but this one does
	// not.
	base.EnterNodeExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentRemoteUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 4, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
{
	// This is a non-virtual call to the base ExitNodeExpr. It keeps the generic Expr exit
	// behaviour for this node, even when a subclass has replaced ExitNodeExpr.
	base.ExitNodeExpr(node, ctx);
}

/// <summary>
/// Visits SyCurrentTimestamp node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 5, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitCurrentTimestamp(SyCurrentTimestamp node, TContext ctx)
{
	// SyCurrentTimestamp is handled as a plain expression. base.VisitExpr binds to the parent
	// class implementation, so an override of VisitExpr in a subclass is bypassed for this node.
	base.VisitExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentTimestamp node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 5, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentTimestamp(SyCurrentTimestamp node, TContext ctx)
{
	// This uses the same base-only binding as the other SyCurrentTimestamp hooks. To change
	// behaviour for this node, override this method; overriding BeforeChildrenExpr has no effect
	// here.
	base.BeforeChildrenExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentTimestamp node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 5, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentTimestamp(SyCurrentTimestamp node, TContext ctx)
{
	// This is a non-virtual call to the base AfterChildrenExpr, so an override of
	// AfterChildrenExpr is not invoked for SyCurrentTimestamp.
	base.AfterChildrenExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentTimestamp node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 5, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentTimestamp(SyCurrentTimestamp node, TContext ctx)
{
	// This forwards to the base EnterNodeExpr implementation rather than the most-derived one.
	base.EnterNodeExpr(node, ctx);
}


/// <summary>
/// Visits SyCurrentTimestamp node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 5, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentTimestamp(SyCurrentTimestamp node, TContext ctx)
{
	// This forwards to the base ExitNodeExpr implementation rather than the most-derived one.
	base.ExitNodeExpr(node, ctx);
}

/// <summary>
/// Visits SyHashPartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 6, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitHashPartitioningScheme(SyHashPartitioningScheme node, TContext ctx)
{
	// This call is unqualified, unlike the Expr hooks above. It dispatches virtually, so a
	// subclass override of VisitCompound does receive SyHashPartitioningScheme nodes unless this
	// method is overridden too.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyHashPartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 6, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenHashPartitioningScheme(SyHashPartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound. The most-derived override runs for this
	// node.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyHashPartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 6, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenHashPartitioningScheme(SyHashPartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound. A subclass that overrides the Compound
	// hook sees this node as well.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyHashPartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 6, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeHashPartitioningScheme(SyHashPartitioningScheme node, TContext ctx)
{
	// This is a virtual call, so overrides of EnterNodeCompound apply to SyHashPartitioningScheme.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyHashPartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 6, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeHashPartitioningScheme(SyHashPartitioningScheme node, TContext ctx)
{
	// This is a virtual call, so overrides of ExitNodeCompound apply to SyHashPartitioningScheme.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyInDbSpace node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 7, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitInDbSpace(SyInDbSpace node, TContext ctx)
{
	// SyInDbSpace falls back to the Compound handling through virtual dispatch. An override of
	// VisitCompound in a subclass also covers this node.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyInDbSpace node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 7, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenInDbSpace(SyInDbSpace node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound, the most-derived version.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyInDbSpace node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 7, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenInDbSpace(SyInDbSpace node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound, the most-derived version.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyInDbSpace node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 7, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeInDbSpace(SyInDbSpace node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound, the most-derived version.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyInDbSpace node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 7, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeInDbSpace(SyInDbSpace node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound, the most-derived version.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyIqUniqueConstraint node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 8, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitIqUniqueConstraint(SyIqUniqueConstraint node, TContext ctx)
{
	// SyIqUniqueConstraint is treated as a table constraint. base. binds to the parent
	// implementation, so a subclass override of VisitTableConstraint is skipped for this node.
	base.VisitTableConstraint(node, ctx);
}


/// <summary>
/// Visits SyIqUniqueConstraint node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 8, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenIqUniqueConstraint(SyIqUniqueConstraint node, TContext ctx)
{
	// This is a non-virtual call to the base BeforeChildrenTableConstraint. To customise this
	// node, override this hook rather than the TableConstraint one.
	base.BeforeChildrenTableConstraint(node, ctx);
}


/// <summary>
/// Visits SyIqUniqueConstraint node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 8, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenIqUniqueConstraint(SyIqUniqueConstraint node, TContext ctx)
{
	// This is a non-virtual call to the base AfterChildrenTableConstraint.
	base.AfterChildrenTableConstraint(node, ctx);
}


/// <summary>
/// Visits SyIqUniqueConstraint node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 8, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeIqUniqueConstraint(SyIqUniqueConstraint node, TContext ctx)
{
	// This is a non-virtual call to the base EnterNodeTableConstraint.
	base.EnterNodeTableConstraint(node, ctx);
}


/// <summary>
/// Visits SyIqUniqueConstraint node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 8, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeIqUniqueConstraint(SyIqUniqueConstraint node, TContext ctx)
{
	// This is a non-virtual call to the base ExitNodeTableConstraint.
	base.ExitNodeTableConstraint(node, ctx);
}

/// <summary>
/// Visits SyLastUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 9, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLastUser(SyLastUser node, TContext ctx)
{
	// SyLastUser is handled as an expression through base.VisitExpr. Overrides of VisitExpr in
	// derived classes are not reached from here.
	base.VisitExpr(node, ctx);
}


/// <summary>
/// Visits SyLastUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 9, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLastUser(SyLastUser node, TContext ctx)
{
	// This forwards to the base BeforeChildrenExpr without virtual dispatch.
	base.BeforeChildrenExpr(node, ctx);
}


/// <summary>
/// Visits SyLastUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 9, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLastUser(SyLastUser node, TContext ctx)
{
	// This forwards to the base AfterChildrenExpr without virtual dispatch.
	base.AfterChildrenExpr(node, ctx);
}


/// <summary>
/// Visits SyLastUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 9, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLastUser(SyLastUser node, TContext ctx)
{
	// This forwards to the base EnterNodeExpr without virtual dispatch.
	base.EnterNodeExpr(node, ctx);
}


/// <summary>
/// Visits SyLastUser node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 9, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLastUser(SyLastUser node, TContext ctx)
{
	// This forwards to the base ExitNodeExpr without virtual dispatch.
	base.ExitNodeExpr(node, ctx);
}

/// <summary>
/// Visits SyLock node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 10, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLock(SyLock node, TContext ctx)
{
	// SyLock defaults to Compound handling through a virtual call. A subclass override of
	// VisitCompound also applies to lock nodes.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyLock node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 10, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLock(SyLock node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyLock node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 10, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLock(SyLock node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyLock node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 10, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLock(SyLock node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyLock node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 10, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLock(SyLock node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyPartitionBy node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 11, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitPartitionBy(SyPartitionBy node, TContext ctx)
{
	// SyPartitionBy defaults to Compound handling. The call is unqualified, so the most-derived
	// VisitCompound runs.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionBy node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 11, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPartitionBy(SyPartitionBy node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionBy node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 11, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPartitionBy(SyPartitionBy node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionBy node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 11, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodePartitionBy(SyPartitionBy node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionBy node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 11, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodePartitionBy(SyPartitionBy node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyPartitionSubpartitionOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 12, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitPartitionSubpartitionOption(SyPartitionSubpartitionOption node, TContext ctx)
{
	// SyPartitionSubpartitionOption defaults to Compound handling through virtual dispatch.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionSubpartitionOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 12, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPartitionSubpartitionOption(SyPartitionSubpartitionOption node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionSubpartitionOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 12, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPartitionSubpartitionOption(SyPartitionSubpartitionOption node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionSubpartitionOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 12, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodePartitionSubpartitionOption(SyPartitionSubpartitionOption node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionSubpartitionOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 12, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodePartitionSubpartitionOption(SyPartitionSubpartitionOption node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyPartitionElement node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 13, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitPartitionElement(SyPartitionElement node, TContext ctx)
{
	// SyPartitionElement defaults to Compound handling through virtual dispatch, so an override of
	// VisitCompound applies here too.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionElement node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 13, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPartitionElement(SyPartitionElement node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionElement node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 13, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPartitionElement(SyPartitionElement node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionElement node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 13, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodePartitionElement(SyPartitionElement node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyPartitionElement node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 13, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodePartitionElement(SyPartitionElement node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyRangePartitionDeclaration node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 14, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitRangePartitionDeclaration(SyRangePartitionDeclaration node, TContext ctx)
{
	// SyRangePartitionDeclaration defaults to Compound handling through virtual dispatch.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitionDeclaration node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 14, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRangePartitionDeclaration(SyRangePartitionDeclaration node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitionDeclaration node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 14, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRangePartitionDeclaration(SyRangePartitionDeclaration node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitionDeclaration node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 14, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeRangePartitionDeclaration(SyRangePartitionDeclaration node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitionDeclaration node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 14, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeRangePartitionDeclaration(SyRangePartitionDeclaration node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyRangePartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 15, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitRangePartitioningScheme(SyRangePartitioningScheme node, TContext ctx)
{
	// SyRangePartitioningScheme defaults to Compound handling through virtual dispatch.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 15, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRangePartitioningScheme(SyRangePartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 15, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRangePartitioningScheme(SyRangePartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 15, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeRangePartitioningScheme(SyRangePartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyRangePartitioningScheme node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 15, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeRangePartitioningScheme(SyRangePartitioningScheme node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyRLV node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 16, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitRLV(SyRLV node, TContext ctx)
{
	// SyRLV defaults to Compound handling through virtual dispatch.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyRLV node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 16, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRLV(SyRLV node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRLV node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 16, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRLV(SyRLV node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyRLV node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 16, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeRLV(SyRLV node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyRLV node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 16, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeRLV(SyRLV node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyWithTableOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 17, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitWithTableOption(SyWithTableOption node, TContext ctx)
{
	// SyWithTableOption defaults to Compound handling through virtual dispatch.
	VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyWithTableOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 17, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenWithTableOption(SyWithTableOption node, TContext ctx)
{
	// This dispatches virtually to BeforeChildrenCompound.
	BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyWithTableOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 17, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenWithTableOption(SyWithTableOption node, TContext ctx)
{
	// This dispatches virtually to AfterChildrenCompound.
	AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyWithTableOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 17, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeWithTableOption(SyWithTableOption node, TContext ctx)
{
	// This dispatches virtually to EnterNodeCompound.
	EnterNodeCompound(node, ctx);
}


/// <summary>
/// Visits SyWithTableOption node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 17, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeWithTableOption(SyWithTableOption node, TContext ctx)
{
	// This dispatches virtually to ExitNodeCompound.
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Visits SyCreateVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 18, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitCreateVariable(SyCreateVariable node, TContext ctx)
{
	// SyCreateVariable is treated as a statement. base.VisitStat calls the parent implementation
	// directly, so a subclass override of VisitStat is not applied to this node.
	base.VisitStat(node, ctx);
}


/// <summary>
/// Visits SyCreateVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 18, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCreateVariable(SyCreateVariable node, TContext ctx)
{
	// This is a non-virtual call to the base BeforeChildrenStat. To customise this node, override
	// this hook rather than the Stat one.
	base.BeforeChildrenStat(node, ctx);
}


/// <summary>
/// Visits SyCreateVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 18, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCreateVariable(SyCreateVariable node, TContext ctx)
{
	// This is a non-virtual call to the base AfterChildrenStat.
	base.AfterChildrenStat(node, ctx);
}


/// <summary>
/// Visits SyCreateVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 18, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeCreateVariable(SyCreateVariable node, TContext ctx)
{
	// This is a non-virtual call to the base EnterNodeStat.
	base.EnterNodeStat(node, ctx);
}


/// <summary>
/// Visits SyCreateVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 18, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeCreateVariable(SyCreateVariable node, TContext ctx)
{
	// This is a non-virtual call to the base ExitNodeStat.
	base.ExitNodeStat(node, ctx);
}

/// <summary>
/// Visits SyDropVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 19, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDropVariable(SyDropVariable node, TContext ctx)
{
	// SyDropVariable is handled as a drop statement. base. binds to the parent VisitDropStatement,
	// which bypasses any override of it in derived classes.
	base.VisitDropStatement(node, ctx);
}


/// <summary>
/// Visits SyDropVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 19, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDropVariable(SyDropVariable node, TContext ctx)
{
	// This is a non-virtual call to the base BeforeChildrenDropStatement.
	base.BeforeChildrenDropStatement(node, ctx);
}


/// <summary>
/// Visits SyDropVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 19, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDropVariable(SyDropVariable node, TContext ctx)
{
	// This is a non-virtual call to the base AfterChildrenDropStatement.
	base.AfterChildrenDropStatement(node, ctx);
}


/// <summary>
/// Visits SyDropVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 19, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDropVariable(SyDropVariable node, TContext ctx)
{
	// This is a non-virtual call to the base EnterNodeDropStatement.
	base.EnterNodeDropStatement(node, ctx);
}


/// <summary>
/// Visits SyDropVariable node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 19, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDropVariable(SyDropVariable node, TContext ctx)
{
	// This is a non-virtual call to the base ExitNodeDropStatement.
	base.ExitNodeDropStatement(node, ctx);
}

/// <summary>
/// Visits SyByteOrderMark node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 20, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitByteOrderMark(SyByteOrderMark node, TContext ctx)
{
	// This call is qualified with base., unlike the other Compound-mapped nodes in this class. A
	// subclass override of VisitCompound therefore does not see SyByteOrderMark nodes; only an
	// override of this method does.
	base.VisitCompound(node, ctx);
}


/// <summary>
/// Visits SyByteOrderMark node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 20, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenByteOrderMark(SyByteOrderMark node, TContext ctx)
{
	// This is a base-only call to BeforeChildrenCompound. Overrides of the Compound hook are
	// bypassed for this node.
	base.BeforeChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyByteOrderMark node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 20, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenByteOrderMark(SyByteOrderMark node, TContext ctx)
{
	// This is a base-only call to AfterChildrenCompound. Overrides of the Compound hook are
	// bypassed for this node.
	base.AfterChildrenCompound(node, ctx);
}


/// <summary>
/// Visits SyByteOrderMark node body (i.e. node children)
/// </summary>
[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(2, 20, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeByteOrderMark(SyByteOrderMark node, TContext ctx)
{
	// This is a base-only call to EnterNodeCompound. Overrides of the Compound hook are bypassed
	// for this node.
	base.EnterNodeCompound(node, ctx);
}

	}
}
