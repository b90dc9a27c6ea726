#nullable disable
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST;

#region MainClass

[DelegateProviderRoot]
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	#region InsteadOfVisitorMethods

	#region ExitNode Override

	/// <summary>
	/// Exit hook for PyStarEtc; by default it only forwards to the compound exit hook, so
	/// overriding ExitNodeCompound also covers this node unless this method is overridden too.
	/// </summary>
	[DelegateRequest(0, 361, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStarEtc(PyStarEtc node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// PyTypeComment forwards each of its five steps to the matching Compound hook; overriding one
	/// step leaves the other four on the default.
	/// </summary>
	[DelegateRequest(0, 362, VisitorRequest.Visit)]
	protected virtual void VisitTypeComment(PyTypeComment node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	/// <summary>
	/// Each BeforeChildren hook keeps to its own step: it forwards only to BeforeChildren of the
	/// more general kind, never to Visit or another step.
	/// </summary>
	[DelegateRequest(0, 362, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypeComment(PyTypeComment node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	/// <summary>
	/// AfterChildren forwards to the Compound AfterChildren hook; the pairing with BeforeChildren
	/// is set by the visitor, not here.
	/// </summary>
	[DelegateRequest(0, 362, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypeComment(PyTypeComment node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	/// <summary>
	/// An override that does not call the base method cuts the chain, so the Compound enter hook
	/// will not run for this node.
	/// </summary>
	[DelegateRequest(0, 362, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypeComment(PyTypeComment node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	/// <summary>
	/// Exit hooks keep the same forwarding as the enter hooks, so enter and exit reach the same
	/// general kind by default.
	/// </summary>
	[DelegateRequest(0, 362, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypeComment(PyTypeComment node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// PyTypeCommentSuffix forwards to Compound directly, not through the PyTypeComment hooks, so
	/// overrides of those do not reach it.
	/// </summary>
	[DelegateRequest(0, 363, VisitorRequest.Visit)]
	protected virtual void VisitTypeCommentSuffix(PyTypeCommentSuffix node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 363, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypeCommentSuffix(PyTypeCommentSuffix node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 363, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypeCommentSuffix(PyTypeCommentSuffix node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 363, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypeCommentSuffix(PyTypeCommentSuffix node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 363, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypeCommentSuffix(PyTypeCommentSuffix node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// PyStat forwards straight to Compound and does not pass through the SmallStat hooks.
	/// </summary>
	[DelegateRequest(0, 364, VisitorRequest.Visit)]
	protected virtual void VisitStat(PyStat node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 364, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStat(PyStat node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 364, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStat(PyStat node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 364, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStat(PyStat node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 364, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStat(PyStat node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// Assignment forwards to the SmallStat hooks, not directly to Compound; overriding a SmallStat
	/// hook changes the default for assignments and imports together.
	/// </summary>
	[DelegateRequest(0, 365, VisitorRequest.Visit)]
	protected virtual void VisitAssignment(PyAssignment node, TContext ctx)
	{
		VisitSmallStat(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 365, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAssignment(PyAssignment node, TContext ctx)
	{
		BeforeChildrenSmallStat(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 365, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAssignment(PyAssignment node, TContext ctx)
	{
		AfterChildrenSmallStat(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 365, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAssignment(PyAssignment node, TContext ctx)
	{
		EnterNodeSmallStat(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 365, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAssignment(PyAssignment node, TContext ctx)
	{
		ExitNodeSmallStat(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// Import sits between ImportFrom and SmallStat in the forwarding chain, so changes here reach
	/// both PyImport and PyImportFrom.
	/// </summary>
	[DelegateRequest(0, 366, VisitorRequest.Visit)]
	protected virtual void VisitImport(PyImport node, TContext ctx)
	{
		VisitSmallStat(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 366, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenImport(PyImport node, TContext ctx)
	{
		BeforeChildrenSmallStat(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 366, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenImport(PyImport node, TContext ctx)
	{
		AfterChildrenSmallStat(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 366, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeImport(PyImport node, TContext ctx)
	{
		EnterNodeSmallStat(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 366, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeImport(PyImport node, TContext ctx)
	{
		ExitNodeSmallStat(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// ImportFrom forwards to the Import hook, not straight to SmallStat, so the chain is
	/// ImportFrom, Import, SmallStat, Compound; an override of VisitImport therefore also runs for
	/// PyImportFrom nodes unless VisitImportFrom is overridden without calling it.
	/// </summary>
	[DelegateRequest(0, 367, VisitorRequest.Visit)]
	protected virtual void VisitImportFrom(PyImportFrom node, TContext ctx)
	{
		VisitImport(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	/// <summary>
	/// Same three-level chain as VisitImportFrom: BeforeChildrenImport sees PyImportFrom nodes
	/// unless this hook is overridden.
	/// </summary>
	[DelegateRequest(0, 367, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenImportFrom(PyImportFrom node, TContext ctx)
	{
		BeforeChildrenImport(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	/// <summary>
	/// Forwards to the Import hook, so AfterChildrenImport also runs for PyImportFrom nodes by
	/// default.
	/// </summary>
	[DelegateRequest(0, 367, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenImportFrom(PyImportFrom node, TContext ctx)
	{
		AfterChildrenImport(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	/// <summary>
	/// Forwards to EnterNodeImport; an override here that skips the base call stops the Import and
	/// SmallStat enter hooks for this node.
	/// </summary>
	[DelegateRequest(0, 367, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeImportFrom(PyImportFrom node, TContext ctx)
	{
		EnterNodeImport(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	/// <summary>
	/// Forwards to ExitNodeImport, keeping the exit chain the same as the other four steps for
	/// PyImportFrom.
	/// </summary>
	[DelegateRequest(0, 367, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeImportFrom(PyImportFrom node, TContext ctx)
	{
		ExitNodeImport(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// PyImportFromTargets forwards straight to Compound, not through the Import chain, so Import
	/// overrides do not see the target list node.
	/// </summary>
	[DelegateRequest(0, 368, VisitorRequest.Visit)]
	protected virtual void VisitImportFromTargets(PyImportFromTargets node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 368, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenImportFromTargets(PyImportFromTargets node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 368, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenImportFromTargets(PyImportFromTargets node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 368, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeImportFromTargets(PyImportFromTargets node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 368, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeImportFromTargets(PyImportFromTargets node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// SmallStat is the shared fallback for Assignment, Import and ImportFrom; each SmallStat hook
	/// then forwards to the matching Compound hook.
	/// </summary>
	[DelegateRequest(0, 369, VisitorRequest.Visit)]
	protected virtual void VisitSmallStat(PySmallStat node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 369, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSmallStat(PySmallStat node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 369, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSmallStat(PySmallStat node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 369, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSmallStat(PySmallStat node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 369, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSmallStat(PySmallStat node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#region Visit Override

	/// <summary>
	/// PyTail has no more specific parent kind here and forwards to the Compound hooks.
	/// </summary>
	[DelegateRequest(0, 370, VisitorRequest.Visit)]
	protected virtual void VisitTail(PyTail node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	#endregion // Visit Override

	#region BeforeChildren Override

	[DelegateRequest(0, 370, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTail(PyTail node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	#endregion // BeforeChildren Override

	#region AfterChildren Override

	[DelegateRequest(0, 370, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTail(PyTail node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	#endregion // AfterChildren Override

	#region EnterNode Override

	[DelegateRequest(0, 370, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTail(PyTail node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	#endregion // EnterNode Override

	#region ExitNode Override

	[DelegateRequest(0, 370, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTail(PyTail node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion // ExitNode Override

	#endregion // InsteadOfVisitorMethods
}

#endregion // MainClass
