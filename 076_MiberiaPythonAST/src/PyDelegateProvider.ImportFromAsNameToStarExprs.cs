using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Delegate provider for node types defined in PyCompilationUnit.cs.
	/// Add new methods with attribute [DelegateRequest(0, 243, VisitorRequest.EnterNode)] to handle a new request for
	/// a node with the given ID.
	/// </summary>
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		#region PyImportFromAsName (243)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsName"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromAsName.
		/// </summary>
		[DelegateRequest(0, 243, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromAsName(PyImportFromAsName node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsName"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromAsName.
		/// </summary>
		[DelegateRequest(0, 243, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromAsName(PyImportFromAsName node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
		#endregion
		#region PyImportFromAsNames (244)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNames"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromAsNames. 
		/// </summary>
		[DelegateRequest(0, 244, VisitorRequest.Visit)]
		protected virtual void VisitImportFromAsNames(PyImportFromAsNames node, TContext ctx) { this.VisitCompound(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNames"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromAsNames."/>.
		/// </summary>
		[DelegateRequest(0, 244, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromAsNames(PyImportFromAsNames node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNames"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromAsNames are visited. 
		/// </summary>
		[DelegateRequest(0, 244, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromAsNames(PyImportFromAsNames node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNames"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromAsNames.
		/// </summary>
		[DelegateRequest(0, 244, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromAsNames(PyImportFromAsNames node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNames"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromAsNames.
		/// </summary>
		[DelegateRequest(0, 244, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromAsNames(PyImportFromAsNames node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
		#endregion
		#region PyImportFromAsNameSeq (245)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNameSeq"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromAsNameSeq. 
		/// </summary>
		[DelegateRequest(0, 245, VisitorRequest.Visit)]
		protected virtual void VisitImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx) { this.VisitImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNameSeq"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromAsNameSeq."/>.
		/// </summary>
		[DelegateRequest(0, 245, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx) { this.BeforeChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNameSeq"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromAsNameSeq are visited. 
		/// </summary>
		[DelegateRequest(0, 245, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx) { this.AfterChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNameSeq"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromAsNameSeq.
		/// </summary>
		[DelegateRequest(0, 245, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx) { this.EnterNodeImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNameSeq"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromAsNameSeq.
		/// </summary>
		[DelegateRequest(0, 245, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx) { this.ExitNodeImportFromTargets(node, ctx); }
		#endregion
		#region PyImportFromAsNamesPSeq (246)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNamesPSeq"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromAsNamesPSeq. 
		/// </summary>
		[DelegateRequest(0, 246, VisitorRequest.Visit)]
		protected virtual void VisitImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx) { this.VisitImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNamesPSeq"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromAsNamesPSeq."/>.
		/// </summary>
		[DelegateRequest(0, 246, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx) { this.BeforeChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNamesPSeq"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromAsNamesPSeq are visited. 
		/// </summary>
		[DelegateRequest(0, 246, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx) { this.AfterChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNamesPSeq"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromAsNamesPSeq.
		/// </summary>
		[DelegateRequest(0, 246, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx) { this.EnterNodeImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsNamesPSeq"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromAsNamesPSeq.
		/// </summary>
		[DelegateRequest(0, 246, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx) { this.ExitNodeImportFromTargets(node, ctx); }
		#endregion
		#region PyImportFromAsStar (247)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsStar"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromAsStar. 
		/// </summary>
		[DelegateRequest(0, 247, VisitorRequest.Visit)]
		protected virtual void VisitImportFromAsStar(PyImportFromAsStar node, TContext ctx) { this.VisitImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsStar"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromAsStar."/>.
		/// </summary>
		[DelegateRequest(0, 247, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromAsStar(PyImportFromAsStar node, TContext ctx) { this.BeforeChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsStar"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromAsStar are visited. 
		/// </summary>
		[DelegateRequest(0, 247, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromAsStar(PyImportFromAsStar node, TContext ctx) { this.AfterChildrenImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsStar"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromAsStar.
		/// </summary>
		[DelegateRequest(0, 247, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromAsStar(PyImportFromAsStar node, TContext ctx) { this.EnterNodeImportFromTargets(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromAsStar"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromAsStar.
		/// </summary>
		[DelegateRequest(0, 247, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromAsStar(PyImportFromAsStar node, TContext ctx) { this.ExitNodeImportFromTargets(node, ctx); }
		#endregion
		#region PyImportFromDot (248)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDot"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromDot. 
		/// </summary>
		[DelegateRequest(0, 248, VisitorRequest.Visit)]
		protected virtual void VisitImportFromDot(PyImportFromDot node, TContext ctx) { this.VisitImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDot"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromDot."/>.
		/// </summary>
		[DelegateRequest(0, 248, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromDot(PyImportFromDot node, TContext ctx) { this.BeforeChildrenImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDot"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromDot are visited. 
		/// </summary>
		[DelegateRequest(0, 248, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromDot(PyImportFromDot node, TContext ctx) { this.AfterChildrenImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDot"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromDot.
		/// </summary>
		[DelegateRequest(0, 248, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromDot(PyImportFromDot node, TContext ctx) { this.EnterNodeImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDot"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromDot.
		/// </summary>
		[DelegateRequest(0, 248, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromDot(PyImportFromDot node, TContext ctx) { this.ExitNodeImportFrom(node, ctx); }
		#endregion
		#region PyImportFromDotName (249)

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDotName"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportFromDotName. 
		/// </summary>
		[DelegateRequest(0, 249, VisitorRequest.Visit)]
		protected virtual void VisitImportFromDotName(PyImportFromDotName node, TContext ctx) { this.VisitImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDotName"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportFromDotName."/>.
		/// </summary>
		[DelegateRequest(0, 249, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFromDotName(PyImportFromDotName node, TContext ctx) { this.BeforeChildrenImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDotName"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportFromDotName are visited. 
		/// </summary>
		[DelegateRequest(0, 249, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFromDotName(PyImportFromDotName node, TContext ctx) { this.AfterChildrenImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDotName"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportFromDotName.
		/// </summary>
		[DelegateRequest(0, 249, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFromDotName(PyImportFromDotName node, TContext ctx) { this.EnterNodeImportFrom(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportFromDotName"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportFromDotName.
		/// </summary>
		[DelegateRequest(0, 249, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFromDotName(PyImportFromDotName node, TContext ctx) { this.ExitNodeImportFrom(node, ctx); }
		#endregion
		#region PyImportName (250)

		/// <summary>
		/// Dispatched on <see cref="PyImportName"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyImportName. 
		/// </summary>
		[DelegateRequest(0, 250, VisitorRequest.Visit)]
		protected virtual void VisitImportName(PyImportName node, TContext ctx) { this.VisitImport(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportName"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyImportName."/>.
		/// </summary>
		[DelegateRequest(0, 250, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportName(PyImportName node, TContext ctx) { this.BeforeChildrenImport(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportName"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyImportName are visited. 
		/// </summary>
		[DelegateRequest(0, 250, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportName(PyImportName node, TContext ctx) { this.AfterChildrenImport(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportName"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyImportName.
		/// </summary>
		[DelegateRequest(0, 250, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportName(PyImportName node, TContext ctx) { this.EnterNodeImport(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyImportName"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyImportName.
		/// </summary>
		[DelegateRequest(0, 250, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportName(PyImportName node, TContext ctx) { this.ExitNodeImport(node, ctx); }
		#endregion
		#region PyAssertStat (251)

		/// <summary>
		/// Dispatched on <see cref="PyAssertStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyAssertStat. 
		/// </summary>
		[DelegateRequest(0, 251, VisitorRequest.Visit)]
		protected virtual void VisitAssertStat(PyAssertStat node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyAssertStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyAssertStat."/>.
		/// </summary>
		[DelegateRequest(0, 251, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssertStat(PyAssertStat node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyAssertStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyAssertStat are visited. 
		/// </summary>
		[DelegateRequest(0, 251, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssertStat(PyAssertStat node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyAssertStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyAssertStat.
		/// </summary>
		[DelegateRequest(0, 251, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssertStat(PyAssertStat node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyAssertStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyAssertStat.
		/// </summary>
		[DelegateRequest(0, 251, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssertStat(PyAssertStat node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyBreak (252)

		/// <summary>
		/// Dispatched on <see cref="PyBreak"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyBreak. 
		/// </summary>
		[DelegateRequest(0, 252, VisitorRequest.Visit)]
		protected virtual void VisitBreak(PyBreak node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyBreak"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyBreak."/>.
		/// </summary>
		[DelegateRequest(0, 252, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBreak(PyBreak node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyBreak"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyBreak are visited. 
		/// </summary>
		[DelegateRequest(0, 252, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBreak(PyBreak node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyBreak"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyBreak.
		/// </summary>
		[DelegateRequest(0, 252, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBreak(PyBreak node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyBreak"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyBreak.
		/// </summary>
		[DelegateRequest(0, 252, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBreak(PyBreak node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyContinue (253)

		/// <summary>
		/// Dispatched on <see cref="PyContinue"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyContinue. 
		/// </summary>
		[DelegateRequest(0, 253, VisitorRequest.Visit)]
		protected virtual void VisitContinue(PyContinue node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyContinue"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyContinue."/>.
		/// </summary>
		[DelegateRequest(0, 253, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenContinue(PyContinue node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyContinue"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyContinue are visited. 
		/// </summary>
		[DelegateRequest(0, 253, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenContinue(PyContinue node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyContinue"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyContinue.
		/// </summary>
		[DelegateRequest(0, 253, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeContinue(PyContinue node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyContinue"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyContinue.
		/// </summary>
		[DelegateRequest(0, 253, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeContinue(PyContinue node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyDelStat (254)

		/// <summary>
		/// Dispatched on <see cref="PyDelStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyDelStat. 
		/// </summary>
		[DelegateRequest(0, 254, VisitorRequest.Visit)]
		protected virtual void VisitDelStat(PyDelStat node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyDelStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyDelStat."/>.
		/// </summary>
		[DelegateRequest(0, 254, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelStat(PyDelStat node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyDelStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyDelStat are visited. 
		/// </summary>
		[DelegateRequest(0, 254, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelStat(PyDelStat node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyDelStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyDelStat.
		/// </summary>
		[DelegateRequest(0, 254, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelStat(PyDelStat node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyDelStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyDelStat.
		/// </summary>
		[DelegateRequest(0, 254, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelStat(PyDelStat node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyEmptyStat (255)

		/// <summary>
		/// Dispatched on <see cref="PyEmptyStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyEmptyStat. 
		/// </summary>
		[DelegateRequest(0, 255, VisitorRequest.Visit)]
		protected virtual void VisitEmptyStat(PyEmptyStat node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyEmptyStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyEmptyStat."/>.
		/// </summary>
		[DelegateRequest(0, 255, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEmptyStat(PyEmptyStat node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyEmptyStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyEmptyStat are visited. 
		/// </summary>
		[DelegateRequest(0, 255, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEmptyStat(PyEmptyStat node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyEmptyStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyEmptyStat.
		/// </summary>
		[DelegateRequest(0, 255, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEmptyStat(PyEmptyStat node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyEmptyStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyEmptyStat.
		/// </summary>
		[DelegateRequest(0, 255, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEmptyStat(PyEmptyStat node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyGlobalStat (256)

		/// <summary>
		/// Dispatched on <see cref="PyGlobalStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyGlobalStat. 
		/// </summary>
		[DelegateRequest(0, 256, VisitorRequest.Visit)]
		protected virtual void VisitGlobalStat(PyGlobalStat node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyGlobalStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyGlobalStat."/>.
		/// </summary>
		[DelegateRequest(0, 256, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGlobalStat(PyGlobalStat node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyGlobalStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyGlobalStat are visited. 
		/// </summary>
		[DelegateRequest(0, 256, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGlobalStat(PyGlobalStat node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyGlobalStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyGlobalStat.
		/// </summary>
		[DelegateRequest(0, 256, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGlobalStat(PyGlobalStat node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyGlobalStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyGlobalStat.
		/// </summary>
		[DelegateRequest(0, 256, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGlobalStat(PyGlobalStat node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyMigrationNote (257)

		/// <summary>
		/// Dispatched on <see cref="PyMigrationNote"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyMigrationNote. 
		/// </summary>
		[DelegateRequest(0, 257, VisitorRequest.Visit)]
		protected virtual void VisitMigrationNote(PyMigrationNote node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyMigrationNote"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyMigrationNote."/>.
		/// </summary>
		[DelegateRequest(0, 257, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMigrationNote(PyMigrationNote node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyMigrationNote"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyMigrationNote are visited. 
		/// </summary>
		[DelegateRequest(0, 257, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMigrationNote(PyMigrationNote node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyMigrationNote"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyMigrationNote.
		/// </summary>
		[DelegateRequest(0, 257, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMigrationNote(PyMigrationNote node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyMigrationNote"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyMigrationNote.
		/// </summary>
		[DelegateRequest(0, 257, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMigrationNote(PyMigrationNote node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyNonLocalStat (258)

		/// <summary>
		/// Dispatched on <see cref="PyNonLocalStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyNonLocalStat. 
		/// </summary>
		[DelegateRequest(0, 258, VisitorRequest.Visit)]
		protected virtual void VisitNonLocalStat(PyNonLocalStat node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyNonLocalStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyNonLocalStat."/>.
		/// </summary>
		[DelegateRequest(0, 258, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNonLocalStat(PyNonLocalStat node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyNonLocalStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyNonLocalStat are visited. 
		/// </summary>
		[DelegateRequest(0, 258, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNonLocalStat(PyNonLocalStat node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyNonLocalStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyNonLocalStat.
		/// </summary>
		[DelegateRequest(0, 258, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNonLocalStat(PyNonLocalStat node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyNonLocalStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyNonLocalStat.
		/// </summary>
		[DelegateRequest(0, 258, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNonLocalStat(PyNonLocalStat node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyPass (259)

		/// <summary>
		/// Dispatched on <see cref="PyPass"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyPass. 
		/// </summary>
		[DelegateRequest(0, 259, VisitorRequest.Visit)]
		protected virtual void VisitPass(PyPass node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyPass"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyPass."/>.
		/// </summary>
		[DelegateRequest(0, 259, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPass(PyPass node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyPass"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyPass are visited. 
		/// </summary>
		[DelegateRequest(0, 259, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPass(PyPass node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyPass"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyPass.
		/// </summary>
		[DelegateRequest(0, 259, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePass(PyPass node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyPass"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyPass.
		/// </summary>
		[DelegateRequest(0, 259, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePass(PyPass node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PyReturn (260)

		/// <summary>
		/// Dispatched on <see cref="PyReturn"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyReturn. 
		/// </summary>
		[DelegateRequest(0, 260, VisitorRequest.Visit)]
		protected virtual void VisitReturn(PyReturn node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyReturn"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyReturn."/>.
		/// </summary>
		[DelegateRequest(0, 260, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReturn(PyReturn node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyReturn"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyReturn are visited. 
		/// </summary>
		[DelegateRequest(0, 260, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReturn(PyReturn node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyReturn"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyReturn.
		/// </summary>
		[DelegateRequest(0, 260, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReturn(PyReturn node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyReturn"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PyReturn.
		/// </summary>
		[DelegateRequest(0, 260, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReturn(PyReturn node, TContext ctx) { this.ExitNodeSmallStat(node, ctx); }
		#endregion
		#region PySimpleStat (261)

		/// <summary>
		/// Dispatched on <see cref="PySimpleStat"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PySimpleStat. 
		/// </summary>
		[DelegateRequest(0, 261, VisitorRequest.Visit)]
		protected virtual void VisitSimpleStat(PySimpleStat node, TContext ctx) { this.VisitStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PySimpleStat"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PySimpleStat."/>.
		/// </summary>
		[DelegateRequest(0, 261, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSimpleStat(PySimpleStat node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PySimpleStat"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PySimpleStat are visited. 
		/// </summary>
		[DelegateRequest(0, 261, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSimpleStat(PySimpleStat node, TContext ctx) { this.AfterChildrenStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PySimpleStat"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PySimpleStat.
		/// </summary>
		[DelegateRequest(0, 261, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSimpleStat(PySimpleStat node, TContext ctx) { this.EnterNodeStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PySimpleStat"/> for <see cref="VisitorRequest.Exit"/> requests.
		/// Called when the visitor is exiting a node of type PySimpleStat.
		/// </summary>
		[DelegateRequest(0, 261, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSimpleStat(PySimpleStat node, TContext ctx) { this.ExitNodeStat(node, ctx); }
		#endregion
		#region PyStarExprs (262)

		/// <summary>
		/// Dispatched on <see cref="PyStarExprs"/> for <see cref="VisitorRequest.Visit"/> requests.
		/// This method is called when the visitor found a node of type PyStarExprs. 
		/// </summary>
		[DelegateRequest(0, 262, VisitorRequest.Visit)]
		protected virtual void VisitStarExprs(PyStarExprs node, TContext ctx) { this.VisitSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyStarExprs"/> for <see cref="VisitorRequest.BeforeChildren"/> requests.
		/// This method is called before visiting the children of a node of type PyStarExprs."/>.
		/// </summary>
		[DelegateRequest(0, 262, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarExprs(PyStarExprs node, TContext ctx) { this.BeforeChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyStarExprs"/> for <see cref="VisitorRequest.AfterChildren"/> requests.
		/// This method is called after children of a node of type PyStarExprs are visited. 
		/// </summary>
		[DelegateRequest(0, 262, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarExprs(PyStarExprs node, TContext ctx) { this.AfterChildrenSmallStat(node, ctx); }

		/// <summary>
		/// Dispatched on <see cref="PyStarExprs"/> for <see cref="VisitorRequest.Enter"/> requests.
		/// Called when the visitor is entering a node of type PyStarExprs.
		/// </summary>
		[DelegateRequest(0, 262, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarExprs(PyStarExprs node, TContext ctx) { this.EnterNodeSmallStat(node, ctx); }
		#endregion
	}
}
