/*
 * Gives each Python AST node type in this part of the tree five protected virtual hooks, one for
 * each VisitorRequest kind: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each
 * hook carries a DelegateRequest attribute with two numbers and that kind. Every hook only
 * forwards the same node and context to the hook of the same kind for a broader category:
 * StarAtom, StarTarget, StarTargets, StarTargetsTupleSeq, TargetWithStarAtom, Compound,
 * TPrimarySuffix or Group. A subclass can handle a whole category by overriding the category hook.
 * It can handle one node type by overriding that type's hook, which ends the forward unless the
 * override calls base. The class keeps no state of its own, and ctx passes through untouched.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Collections.Immutable;

namespace Miberia.Python.AST
{
	/// <summary>
    /// Auto-generated Delegate provider base-class for the Python Extended AST</summary>
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
		/// <summary>
		/// EnterNode hook for PyStarAtomBStar. It and the ExitNode hook below share the attribute
		/// pair (0, 36). Every group in this class likewise uses one pair for all its hooks, and
		/// the second number rises by one per node type, up to 54 at the end.
		/// </summary>
		[DelegateRequest(0, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
        {
            // Forwarding keeps shared logic in EnterNodeStarAtom. An override of this method that
            // does not call base skips that logic for PyStarAtomBStar nodes only.
            EnterNodeStarAtom(node, ctx);
        }

        /// <summary>
        /// ExitNode counterpart of the hook above. It forwards to ExitNodeStarAtom with the same
        /// node and context.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
        {
            ExitNodeStarAtom(node, ctx);
        }
		/// <summary>
		/// Five hooks for PyStarAtomName under (0, 37), one per VisitorRequest kind, each
		/// forwarding to the StarAtom hook of the same kind. The same shape repeats for every node
		/// type below.
		/// </summary>
		[DelegateRequest(0, 37, VisitorRequest.Visit)]
        protected virtual void VisitStarAtomName(PyStarAtomName node, TContext ctx)
        {
            // Passing node where a StarAtom hook is expected relies on PyStarAtomName converting
            // to that hook's parameter type. No null check is made here, so a null node reaches
            // VisitStarAtom as is.
            VisitStarAtom(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are requests separate from EnterNode and ExitNode.
        /// Overriding one pair leaves the other pair still forwarding to the StarAtom hooks.
        /// </summary>
        [DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarAtomName(PyStarAtomName node, TContext ctx)
        {
            BeforeChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarAtomName(PyStarAtomName node, TContext ctx)
        {
            AfterChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarAtomName(PyStarAtomName node, TContext ctx)
        {
            EnterNodeStarAtom(node, ctx);
        }

        /// <summary>
        /// Nothing in this class touches ctx. Any state an EnterNode override puts into it has to
        /// be handled by the matching ExitNode override.
        /// </summary>
        [DelegateRequest(0, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarAtomName(PyStarAtomName node, TContext ctx)
        {
            ExitNodeStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarAtomPStar under (0, 38), with the same forwarding to StarAtom.
		/// Overriding VisitStarAtom alone therefore changes the Visit step for the BStar, Name,
		/// PStar and PTarget nodes in this class, unless their own hooks are overridden.
		/// </summary>
		[DelegateRequest(0, 38, VisitorRequest.Visit)]
        protected virtual void VisitStarAtomPStar(PyStarAtomPStar node, TContext ctx)
        {
            VisitStarAtom(node, ctx);
        }

        [DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
        {
            BeforeChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
        {
            AfterChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
        {
            EnterNodeStarAtom(node, ctx);
        }

        [DelegateRequest(0, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
        {
            ExitNodeStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarAtomPTarget under (0, 39), the last node type here that forwards to the
		/// StarAtom hooks.
		/// </summary>
		[DelegateRequest(0, 39, VisitorRequest.Visit)]
        protected virtual void VisitStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
        {
            VisitStarAtom(node, ctx);
        }

        [DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
        {
            BeforeChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
        {
            AfterChildrenStarAtom(node, ctx);
        }

        [DelegateRequest(0, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
        {
            EnterNodeStarAtom(node, ctx);
        }

        [DelegateRequest(0, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
        {
            ExitNodeStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetStar under (0, 40). They forward to VisitStarTarget and the other
		/// StarTarget hooks, not to StarAtom.
		/// </summary>
		[DelegateRequest(0, 40, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetStar(PyStarTargetStar node, TContext ctx)
        {
            // An override of this method that still wants the category behaviour must call
            // base.VisitStarTargetStar or VisitStarTarget itself.
            VisitStarTarget(node, ctx);
        }

        [DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
        {
            BeforeChildrenStarTarget(node, ctx);
        }

        [DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
        {
            AfterChildrenStarTarget(node, ctx);
        }

        [DelegateRequest(0, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
        {
            EnterNodeStarTarget(node, ctx);
        }

        [DelegateRequest(0, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
        {
            ExitNodeStarTarget(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetWithStarAtom under (0, 41). These also forward to the StarTarget
		/// hooks, so an override there reaches both this type and PyStarTargetStar.
		/// </summary>
		[DelegateRequest(0, 41, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
        {
            VisitStarTarget(node, ctx);
        }

        [DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
        {
            BeforeChildrenStarTarget(node, ctx);
        }

        [DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
        {
            AfterChildrenStarTarget(node, ctx);
        }

        [DelegateRequest(0, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
        {
            EnterNodeStarTarget(node, ctx);
        }

        [DelegateRequest(0, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
        {
            ExitNodeStarTarget(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetsSeq under (0, 42). They forward to the StarTargets hooks, a
		/// category distinct from the singular StarTarget hooks above despite the near-identical
		/// name.
		/// </summary>
		[DelegateRequest(0, 42, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
        {
            VisitStarTargets(node, ctx);
        }

        [DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
        {
            BeforeChildrenStarTargets(node, ctx);
        }

        [DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
        {
            AfterChildrenStarTargets(node, ctx);
        }

        [DelegateRequest(0, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
        {
            EnterNodeStarTargets(node, ctx);
        }

        [DelegateRequest(0, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
        {
            ExitNodeStarTargets(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetsSingle under (0, 43), the second node type here that forwards to
		/// the StarTargets hooks.
		/// </summary>
		[DelegateRequest(0, 43, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
        {
            VisitStarTargets(node, ctx);
        }

        [DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
        {
            BeforeChildrenStarTargets(node, ctx);
        }

        [DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
        {
            AfterChildrenStarTargets(node, ctx);
        }

        [DelegateRequest(0, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
        {
            EnterNodeStarTargets(node, ctx);
        }

        [DelegateRequest(0, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
        {
            ExitNodeStarTargets(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetsTupleSequence under (0, 44). They forward to hooks named
		/// StarTargetsTupleSeq, so the category hooks do not share the node type's full name.
		/// </summary>
		[DelegateRequest(0, 44, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
        {
            // Searching for TupleSequence will not find the category method this calls; its name
            // ends in TupleSeq.
            VisitStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
        {
            BeforeChildrenStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
        {
            AfterChildrenStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
        {
            EnterNodeStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
        {
            ExitNodeStarTargetsTupleSeq(node, ctx);
        }
		/// <summary>
		/// Hooks for PyStarTargetsTupleSingle under (0, 45). They share the StarTargetsTupleSeq
		/// hooks with PyStarTargetsTupleSequence, so an override there reaches both node types.
		/// </summary>
		[DelegateRequest(0, 45, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
        {
            VisitStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
        {
            BeforeChildrenStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
        {
            AfterChildrenStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
        {
            EnterNodeStarTargetsTupleSeq(node, ctx);
        }

        [DelegateRequest(0, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
        {
            ExitNodeStarTargetsTupleSeq(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTWSABrace under (0, 46). They forward to the TargetWithStarAtom hooks, as do
		/// the TWSADot and TWSAStar hooks below.
		/// </summary>
		[DelegateRequest(0, 46, VisitorRequest.Visit)]
        protected virtual void VisitTWSABrace(PyTWSABrace node, TContext ctx)
        {
            VisitTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTWSABrace(PyTWSABrace node, TContext ctx)
        {
            BeforeChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTWSABrace(PyTWSABrace node, TContext ctx)
        {
            AfterChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTWSABrace(PyTWSABrace node, TContext ctx)
        {
            EnterNodeTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTWSABrace(PyTWSABrace node, TContext ctx)
        {
            ExitNodeTargetWithStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTWSADot under (0, 47), forwarding to the TargetWithStarAtom hooks like the
		/// group above.
		/// </summary>
		[DelegateRequest(0, 47, VisitorRequest.Visit)]
        protected virtual void VisitTWSADot(PyTWSADot node, TContext ctx)
        {
            VisitTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTWSADot(PyTWSADot node, TContext ctx)
        {
            BeforeChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTWSADot(PyTWSADot node, TContext ctx)
        {
            AfterChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTWSADot(PyTWSADot node, TContext ctx)
        {
            EnterNodeTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTWSADot(PyTWSADot node, TContext ctx)
        {
            ExitNodeTargetWithStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTWSAStar under (0, 48), the third node type here that reaches the
		/// TargetWithStarAtom hooks.
		/// </summary>
		[DelegateRequest(0, 48, VisitorRequest.Visit)]
        protected virtual void VisitTWSAStar(PyTWSAStar node, TContext ctx)
        {
            VisitTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTWSAStar(PyTWSAStar node, TContext ctx)
        {
            BeforeChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTWSAStar(PyTWSAStar node, TContext ctx)
        {
            AfterChildrenTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTWSAStar(PyTWSAStar node, TContext ctx)
        {
            EnterNodeTargetWithStarAtom(node, ctx);
        }

        [DelegateRequest(0, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTWSAStar(PyTWSAStar node, TContext ctx)
        {
            ExitNodeTargetWithStarAtom(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTPrimary under (0, 49). Unlike the groups above, these forward to the
		/// Compound hooks.
		/// </summary>
		[DelegateRequest(0, 49, VisitorRequest.Visit)]
        protected virtual void VisitTPrimary(PyTPrimary node, TContext ctx)
        {
            // Compound hooks take a parameter type that PyTPrimary converts to. An override there
            // must test the runtime type before using PyTPrimary-specific members.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPrimary(PyTPrimary node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPrimary(PyTPrimary node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPrimary(PyTPrimary node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPrimary(PyTPrimary node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTPSBracedSlices under (0, 50). They forward to the TPrimarySuffix hooks,
		/// which the TPSDotName, TPSGenExp and TPSPar hooks below also reach.
		/// </summary>
		[DelegateRequest(0, 50, VisitorRequest.Visit)]
        protected virtual void VisitTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
        {
            // Overriding VisitTPrimarySuffix instead of this method affects all four suffix node
            // types in this class at once.
            VisitTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
        {
            BeforeChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
        {
            AfterChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
        {
            EnterNodeTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
        {
            ExitNodeTPrimarySuffix(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTPSDotName under (0, 51), forwarding to the TPrimarySuffix hooks.
		/// </summary>
		[DelegateRequest(0, 51, VisitorRequest.Visit)]
        protected virtual void VisitTPSDotName(PyTPSDotName node, TContext ctx)
        {
            VisitTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPSDotName(PyTPSDotName node, TContext ctx)
        {
            BeforeChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPSDotName(PyTPSDotName node, TContext ctx)
        {
            AfterChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPSDotName(PyTPSDotName node, TContext ctx)
        {
            EnterNodeTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPSDotName(PyTPSDotName node, TContext ctx)
        {
            ExitNodeTPrimarySuffix(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTPSGenExp under (0, 52), forwarding to the TPrimarySuffix hooks.
		/// </summary>
		[DelegateRequest(0, 52, VisitorRequest.Visit)]
        protected virtual void VisitTPSGenExp(PyTPSGenExp node, TContext ctx)
        {
            VisitTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
        {
            BeforeChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
        {
            AfterChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
        {
            EnterNodeTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
        {
            ExitNodeTPrimarySuffix(node, ctx);
        }
		/// <summary>
		/// Hooks for PyTPSPar under (0, 53), the last of the four node types here that reach the
		/// TPrimarySuffix hooks.
		/// </summary>
		[DelegateRequest(0, 53, VisitorRequest.Visit)]
        protected virtual void VisitTPSPar(PyTPSPar node, TContext ctx)
        {
            VisitTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTPSPar(PyTPSPar node, TContext ctx)
        {
            BeforeChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTPSPar(PyTPSPar node, TContext ctx)
        {
            AfterChildrenTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTPSPar(PyTPSPar node, TContext ctx)
        {
            EnterNodeTPrimarySuffix(node, ctx);
        }

        [DelegateRequest(0, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTPSPar(PyTPSPar node, TContext ctx)
        {
            ExitNodeTPrimarySuffix(node, ctx);
        }
		/// <summary>
		/// Hooks for PyGroupNamedExpr under (0, 54). They forward to the Group hooks and end this
		/// class's run of attribute pairs.
		/// </summary>
		[DelegateRequest(0, 54, VisitorRequest.Visit)]
        protected virtual void VisitGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            // As in every hook here, the node and context go through unchanged and nothing is
            // returned. Any result of VisitGroup must come back through ctx or the node.
            VisitGroup(node, ctx);
        }

        [DelegateRequest(0, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            BeforeChildrenGroup(node, ctx);
        }

        [DelegateRequest(0, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            AfterChildrenGroup(node, ctx);
        }

        [DelegateRequest(0, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            EnterNodeGroup(node, ctx);
        }

        [DelegateRequest(0, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            // No hook in this class catches exceptions, so anything ExitNodeGroup throws
            // propagates to whoever invoked this hook.
            ExitNodeGroup(node, ctx);
        }
    }
}
