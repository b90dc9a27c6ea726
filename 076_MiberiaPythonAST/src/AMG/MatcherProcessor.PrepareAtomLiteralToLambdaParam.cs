/*
 * Builds a matcher tree from a parsed Python expression node, with one method for each node kind.
 * Each method casts the incoming ICompound to its concrete node type, builds matchers for that
 * node's children, and passes them to the matching Factory.CreatePy...Matcher call. Children that
 * are compound nodes go back through PrepareTypeMatcher, leaf values go through
 * PrepareAtomValueMatcher, lists go through PrepareSequenceTypeMatcher or
 * PrepareCompoundSequenceTypeMatcher, and optional parts go through PrepareOptionTypeMatcher.
 * Every child receives the same IPrepareContext unchanged, so anything it holds is shared across
 * the whole recursive walk. The methods are virtual, so a subclass can replace how any one node
 * kind is prepared.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Python.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region Prepare Methods

    /// <summary>
    /// xP must be a PyAtomLiteral, or the cast on the first statement throws InvalidCastException.
    /// The literal is a leaf value, so it goes to PrepareAtomValueMatcher and no recursion through
    /// PrepareTypeMatcher happens.
    /// </summary>
    public virtual IMatcher PrepareAtomLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyAtomLiteral p = (PyAtomLiteral)xP;
		return Factory.CreatePyAtomLiteralMatcher(
			     PrepareAtomValueMatcher(p.Literal,ctxt));
    }
    /// <summary>
    /// Works like PrepareAtomLiteralMatcher, but wraps the node's Name leaf instead of a literal.
    /// </summary>
    public virtual IMatcher PrepareAtomNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyAtomName p = (PyAtomName)xP;
		return Factory.CreatePyAtomNameMatcher(
			     PrepareAtomValueMatcher(p.Name,ctxt));
    }
    /// <summary>
    /// Strings is prepared as a plain sequence with PrepareSequenceTypeMatcher. Inversions,
    /// Conjunctions and Tail further down use PrepareCompoundSequenceTypeMatcher instead.
    /// </summary>
    public virtual IMatcher PrepareAtomStringsMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyAtomStrings p = (PyAtomStrings)xP;
		return Factory.CreatePyAtomStringsMatcher(
			     PrepareSequenceTypeMatcher(p.Strings,ctxt));
    }
    /// <summary>
    /// The child is prepared only when DoubleStarKvpairs.HasValue is true. Otherwise null goes into
    /// PrepareOptionTypeMatcher, so a dict node with no entries part still produces a matcher and
    /// PrepareTypeMatcher is never called on a missing value.
    /// </summary>
    public virtual IMatcher PrepareDictMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDict p = (PyDict)xP;
		return Factory.CreatePyDictMatcher(
			     PrepareOptionTypeMatcher(true,p.DoubleStarKvpairs.HasValue ? PrepareTypeMatcher((ICompound)p.DoubleStarKvpairs.Value,ctxt) : null));
    }
    /// <summary>
    /// A single-child wrapper whose BitwiseOr child is cast to ICompound because that is the
    /// parameter type of PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareDoubleStarKvpairDoubleMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDoubleStarKvpairDouble p = (PyDoubleStarKvpairDouble)xP;
		return Factory.CreatePyDoubleStarKvpairDoubleMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseOr,ctxt));
    }
    /// <summary>
    /// A single-child wrapper around a Kvpair node, which PrepareKvpairMatcher handles when the
    /// dispatch reaches it.
    /// </summary>
    public virtual IMatcher PrepareDoubleStarKvpairPairMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDoubleStarKvpairPair p = (PyDoubleStarKvpairPair)xP;
		return Factory.CreatePyDoubleStarKvpairPairMatcher(
			     PrepareTypeMatcher((ICompound)p.Kvpair,ctxt));
    }
    /// <summary>
    /// Has two parts: the compound sequence of entries and an optional trailing Comma. The Comma is
    /// a leaf prepared by PrepareAtomValueMatcher, and its option flag is false. In this file the
    /// flag is true only where the inner matcher comes from PrepareTypeMatcher, so keep that
    /// pairing when adding options.
    /// </summary>
    public virtual IMatcher PrepareDoubleStarKvpairsMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDoubleStarKvpairs p = (PyDoubleStarKvpairs)xP;
		return Factory.CreatePyDoubleStarKvpairsMatcher(
			     PrepareCompoundSequenceTypeMatcher(p.DoubleStarKvpairs,ctxt),
			     PrepareOptionTypeMatcher(false,p.Comma.HasValue ? PrepareAtomValueMatcher(p.Comma.Value,ctxt) : null));
    }
    /// <summary>
    /// LExpr is prepared before RExpr because C# evaluates arguments left to right. The order
    /// matters only if preparing a child changes ctxt.
    /// </summary>
    public virtual IMatcher PrepareKvpairMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyKvpair p = (PyKvpair)xP;
		return Factory.CreatePyKvpairMatcher(
			     PrepareTypeMatcher((ICompound)p.LExpr,ctxt),
			     PrepareTypeMatcher((ICompound)p.RExpr,ctxt));
    }
    /// <summary>
    /// The binary operator nodes from here through PrepareSubstractionMatcher all have the same
    /// shape. Left and Right are each prepared recursively, Left first, and the two matchers are
    /// passed to the factory in that order.
    /// </summary>
    public virtual IMatcher PrepareAddMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyAdd p = (PyAdd)xP;
		return Factory.CreatePyAddMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareBinAndMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBinAnd p = (PyBinAnd)xP;
		return Factory.CreatePyBinAndMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareBinOrMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBinOr p = (PyBinOr)xP;
		return Factory.CreatePyBinOrMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    /// <summary>
    /// Uses the same two-child shape as PrepareAddMatcher; only the node type and the factory
    /// method differ.
    /// </summary>
    public virtual IMatcher PrepareDistinctMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDistinct p = (PyDistinct)xP;
		return Factory.CreatePyDistinctMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareDivisionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDivision p = (PyDivision)xP;
		return Factory.CreatePyDivisionMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareEqMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyEq p = (PyEq)xP;
		return Factory.CreatePyEqMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareFloorDivisionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyFloorDivision p = (PyFloorDivision)xP;
		return Factory.CreatePyFloorDivisionMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareGreaterThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyGreaterThan p = (PyGreaterThan)xP;
		return Factory.CreatePyGreaterThanMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareGreaterThanOrEqualMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyGreaterThanOrEqual p = (PyGreaterThanOrEqual)xP;
		return Factory.CreatePyGreaterThanOrEqualMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    /// <summary>
    /// Uses the same Left/Right shape. The node type alone separates it from PrepareIsMatcher
    /// below.
    /// </summary>
    public virtual IMatcher PrepareInMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyIn p = (PyIn)xP;
		return Factory.CreatePyInMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareIsMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyIs p = (PyIs)xP;
		return Factory.CreatePyIsMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareLessThanMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyLessThan p = (PyLessThan)xP;
		return Factory.CreatePyLessThanMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareLessThanOrEqualMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyLessThanOrEqual p = (PyLessThanOrEqual)xP;
		return Factory.CreatePyLessThanOrEqualMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    public virtual IMatcher PrepareModuloMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyModulo p = (PyModulo)xP;
		return Factory.CreatePyModuloMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    /// <summary>
    /// The Substraction spelling belongs to both the node type and the factory method, so renaming
    /// one means renaming the other.
    /// </summary>
    public virtual IMatcher PrepareSubstractionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PySubstraction p = (PySubstraction)xP;
		return Factory.CreatePySubstractionMatcher(
			     PrepareTypeMatcher((ICompound)p.Left,ctxt),
			     PrepareTypeMatcher((ICompound)p.Right,ctxt));
    }
    /// <summary>
    /// Here Elements is required and prepared directly. In PrepareDictMatcher,
    /// PrepareListExprMatcher and PrepareTupleExprMatcher the elements child is optional instead.
    /// </summary>
    public virtual IMatcher PrepareDictExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDictExpr p = (PyDictExpr)xP;
		return Factory.CreatePyDictExprMatcher(
			     PrepareTypeMatcher((ICompound)p.Elements,ctxt));
    }
    /// <summary>
    /// The atom is prepared before its Trailers, and both are compound nodes sent back through
    /// PrepareTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareExprAtomExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyExprAtomExpr p = (PyExprAtomExpr)xP;
		return Factory.CreatePyExprAtomExprMatcher(
			     PrepareTypeMatcher((ICompound)p.AnAtom,ctxt),
			     PrepareTypeMatcher((ICompound)p.Trailers,ctxt));
    }
    /// <summary>
    /// When Elements has no value, null is wrapped as the option. The inner PrepareTypeMatcher call
    /// runs only when a value is present.
    /// </summary>
    public virtual IMatcher PrepareListExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyListExpr p = (PyListExpr)xP;
		return Factory.CreatePyListExprMatcher(
			     PrepareOptionTypeMatcher(true,p.Elements.HasValue ? PrepareTypeMatcher((ICompound)p.Elements.Value,ctxt) : null));
    }
    /// <summary>
    /// Has only a leaf literal, so no recursion happens below this node.
    /// </summary>
    public virtual IMatcher PrepareSimpleLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PySimpleLiteralExpr p = (PySimpleLiteralExpr)xP;
		return Factory.CreatePySimpleLiteralExprMatcher(
			     PrepareAtomValueMatcher(p.Literal,ctxt));
    }
    /// <summary>
    /// Wraps a single Name leaf, the same way PrepareAtomNameMatcher does.
    /// </summary>
    public virtual IMatcher PrepareSingleAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PySingleAccess p = (PySingleAccess)xP;
		return Factory.CreatePySingleAccessMatcher(
			     PrepareAtomValueMatcher(p.Name,ctxt));
    }
    /// <summary>
    /// Handles its optional Elements the same way as PrepareListExprMatcher, with the option flag
    /// true and null passed when Elements is absent.
    /// </summary>
    public virtual IMatcher PrepareTupleExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyTupleExpr p = (PyTupleExpr)xP;
		return Factory.CreatePyTupleExprMatcher(
			     PrepareOptionTypeMatcher(true,p.Elements.HasValue ? PrepareTypeMatcher((ICompound)p.Elements.Value,ctxt) : null));
    }
    /// <summary>
    /// Wraps one Factor child, which may itself need further recursive preparation.
    /// </summary>
    public virtual IMatcher PrepareDoubleStarFactorMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDoubleStarFactor p = (PyDoubleStarFactor)xP;
		return Factory.CreatePyDoubleStarFactorMatcher(
			     PrepareTypeMatcher((ICompound)p.Factor,ctxt));
    }
    /// <summary>
    /// The Operator leaf is prepared before the Factor operand, matching the order of the factory
    /// parameters.
    /// </summary>
    public virtual IMatcher PrepareFactorOpMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyFactorOp p = (PyFactorOp)xP;
		return Factory.CreatePyFactorOpMatcher(
			     PrepareAtomValueMatcher(p.Operator,ctxt),
			     PrepareTypeMatcher((ICompound)p.Factor,ctxt));
    }
    public virtual IMatcher PrepareFactorPowerMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyFactorPower p = (PyFactorPower)xP;
		return Factory.CreatePyFactorPowerMatcher(
			     PrepareTypeMatcher((ICompound)p.Power,ctxt));
    }
    /// <summary>
    /// Primary is always prepared. DoubleStarFactor is prepared only when present and otherwise
    /// becomes a null option, so the factory always receives two arguments.
    /// </summary>
    public virtual IMatcher PreparePowerMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyPower p = (PyPower)xP;
		return Factory.CreatePyPowerMatcher(
			     PrepareTypeMatcher((ICompound)p.Primary,ctxt),
			     PrepareOptionTypeMatcher(true,p.DoubleStarFactor.HasValue ? PrepareTypeMatcher((ICompound)p.DoubleStarFactor.Value,ctxt) : null));
    }
    /// <summary>
    /// Has three parts, prepared in argument order: Term, then the Operator leaf, then Sum. Sum
    /// goes back through PrepareTypeMatcher, so the recursion goes as deep as the nested Sum values
    /// go.
    /// </summary>
    public virtual IMatcher PrepareSumOpTermMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PySumOpTerm p = (PySumOpTerm)xP;
		return Factory.CreatePySumOpTermMatcher(
			     PrepareTypeMatcher((ICompound)p.Term,ctxt),
			     PrepareAtomValueMatcher(p.Operator,ctxt),
			     PrepareTypeMatcher((ICompound)p.Sum,ctxt));
    }
    /// <summary>
    /// A single-child form that carries only a Term.
    /// </summary>
    public virtual IMatcher PrepareSumTermMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PySumTerm p = (PySumTerm)xP;
		return Factory.CreatePySumTermMatcher(
			     PrepareTypeMatcher((ICompound)p.Term,ctxt));
    }
    public virtual IMatcher PrepareTermFactorMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyTermFactor p = (PyTermFactor)xP;
		return Factory.CreatePyTermFactorMatcher(
			     PrepareTypeMatcher((ICompound)p.Factor,ctxt));
    }
    /// <summary>
    /// Mirrors PrepareSumOpTermMatcher with Factor, Operator and Term. The operator sits between
    /// its two operands in the factory call.
    /// </summary>
    public virtual IMatcher PrepareTermOpFactorMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyTermOpFactor p = (PyTermOpFactor)xP;
		return Factory.CreatePyTermOpFactorMatcher(
			     PrepareTypeMatcher((ICompound)p.Factor,ctxt),
			     PrepareAtomValueMatcher(p.Operator,ctxt),
			     PrepareTypeMatcher((ICompound)p.Term,ctxt));
    }
    /// <summary>
    /// The bitwise and shift methods come in pairs. The Op form has two compound children and no
    /// operator leaf, and the plain form wraps one child.
    /// </summary>
    public virtual IMatcher PrepareBitwiseAndOpShiftMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseAndOpShift p = (PyBitwiseAndOpShift)xP;
		return Factory.CreatePyBitwiseAndOpShiftMatcher(
			     PrepareTypeMatcher((ICompound)p.ShiftExpr,ctxt),
			     PrepareTypeMatcher((ICompound)p.BitwiseAnd,ctxt));
    }
    public virtual IMatcher PrepareBitwiseAndShiftMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseAndShift p = (PyBitwiseAndShift)xP;
		return Factory.CreatePyBitwiseAndShiftMatcher(
			     PrepareTypeMatcher((ICompound)p.ShiftExpr,ctxt));
    }
    /// <summary>
    /// BitwiseXor is prepared before BitwiseOr here. The factory's parameter order must match this
    /// argument order.
    /// </summary>
    public virtual IMatcher PrepareBitwiseOrOpXorMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseOrOpXor p = (PyBitwiseOrOpXor)xP;
		return Factory.CreatePyBitwiseOrOpXorMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseXor,ctxt),
			     PrepareTypeMatcher((ICompound)p.BitwiseOr,ctxt));
    }
    public virtual IMatcher PrepareBitwiseOrXorMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseOrXor p = (PyBitwiseOrXor)xP;
		return Factory.CreatePyBitwiseOrXorMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseXor,ctxt));
    }
    public virtual IMatcher PrepareBitwiseXorAndMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseXorAnd p = (PyBitwiseXorAnd)xP;
		return Factory.CreatePyBitwiseXorAndMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseAnd,ctxt));
    }
    public virtual IMatcher PrepareBitwiseXorOpAndMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyBitwiseXorOpAnd p = (PyBitwiseXorOpAnd)xP;
		return Factory.CreatePyBitwiseXorOpAndMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseAnd,ctxt),
			     PrepareTypeMatcher((ICompound)p.BitwiseXor,ctxt));
    }
    /// <summary>
    /// This is the only bitwise/shift form with an Operator leaf, which is prepared between the Sum
    /// and ShiftExpr children.
    /// </summary>
    public virtual IMatcher PrepareShiftExprOpSumMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyShiftExprOpSum p = (PyShiftExprOpSum)xP;
		return Factory.CreatePyShiftExprOpSumMatcher(
			     PrepareTypeMatcher((ICompound)p.Sum,ctxt),
			     PrepareAtomValueMatcher(p.Operator,ctxt),
			     PrepareTypeMatcher((ICompound)p.ShiftExpr,ctxt));
    }
    public virtual IMatcher PrepareShiftExprSumMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyShiftExprSum p = (PyShiftExprSum)xP;
		return Factory.CreatePyShiftExprSumMatcher(
			     PrepareTypeMatcher((ICompound)p.Sum,ctxt));
    }
    /// <summary>
    /// Wraps only the Operator leaf. PrepareCompareOpBitwiseOrPairMatcher recurses into this node
    /// through its CompareOp child.
    /// </summary>
    public virtual IMatcher PrepareCompareOpMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyCompareOp p = (PyCompareOp)xP;
		return Factory.CreatePyCompareOpMatcher(
			     PrepareAtomValueMatcher(p.Operator,ctxt));
    }
    public virtual IMatcher PrepareCompareOpBitwiseOrPairMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyCompareOpBitwiseOrPair p = (PyCompareOpBitwiseOrPair)xP;
		return Factory.CreatePyCompareOpBitwiseOrPairMatcher(
			     PrepareTypeMatcher((ICompound)p.CompareOp,ctxt),
			     PrepareTypeMatcher((ICompound)p.BitwiseOr,ctxt));
    }
    /// <summary>
    /// The first operand is a single BitwiseOr node, followed by a compound sequence of
    /// operator/operand pair nodes, each prepared by PrepareCompareOpBitwiseOrPairMatcher.
    /// </summary>
    public virtual IMatcher PrepareComparisonMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyComparison p = (PyComparison)xP;
		return Factory.CreatePyComparisonMatcher(
			     PrepareTypeMatcher((ICompound)p.BitwiseOr,ctxt),
			     PrepareCompoundSequenceTypeMatcher(p.CompareOpBitwiseOrPairs,ctxt));
    }
    /// <summary>
    /// Inversions is a compound sequence, so every element is prepared as a node rather than as a
    /// leaf value.
    /// </summary>
    public virtual IMatcher PrepareConjunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyConjunction p = (PyConjunction)xP;
		return Factory.CreatePyConjunctionMatcher(
			     PrepareCompoundSequenceTypeMatcher(p.Inversions,ctxt));
    }
    /// <summary>
    /// Has the same shape as PrepareConjunctionMatcher, but over the Conjunctions sequence.
    /// </summary>
    public virtual IMatcher PrepareDisjunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyDisjunction p = (PyDisjunction)xP;
		return Factory.CreatePyDisjunctionMatcher(
			     PrepareCompoundSequenceTypeMatcher(p.Conjunctions,ctxt));
    }
    /// <summary>
    /// Disjunction is always prepared, while IfDisjunction is prepared only when present and
    /// otherwise becomes a null option with the flag true.
    /// </summary>
    public virtual IMatcher PrepareExprDisjunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyExprDisjunction p = (PyExprDisjunction)xP;
		return Factory.CreatePyExprDisjunctionMatcher(
			     PrepareTypeMatcher((ICompound)p.Disjunction,ctxt),
			     PrepareOptionTypeMatcher(true,p.IfDisjunction.HasValue ? PrepareTypeMatcher((ICompound)p.IfDisjunction.Value,ctxt) : null));
    }
    /// <summary>
    /// Disjunction is prepared before Expr, and both are compound children.
    /// </summary>
    public virtual IMatcher PrepareIfDisjunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyIfDisjunction p = (PyIfDisjunction)xP;
		return Factory.CreatePyIfDisjunctionMatcher(
			     PrepareTypeMatcher((ICompound)p.Disjunction,ctxt),
			     PrepareTypeMatcher((ICompound)p.Expr,ctxt));
    }
    public virtual IMatcher PrepareInversionComparisonMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyInversionComparison p = (PyInversionComparison)xP;
		return Factory.CreatePyInversionComparisonMatcher(
			     PrepareTypeMatcher((ICompound)p.Comparison,ctxt));
    }
    /// <summary>
    /// Recurses into the nested Inversion, so a chain of nested Inversion values adds one level of
    /// preparation per node.
    /// </summary>
    public virtual IMatcher PrepareInversionNotMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyInversionNot p = (PyInversionNot)xP;
		return Factory.CreatePyInversionNotMatcher(
			     PrepareTypeMatcher((ICompound)p.Inversion,ctxt));
    }
    /// <summary>
    /// Takes three arguments in order. Await is an optional leaf with flag false and is null when
    /// absent, AtomElem is a required compound child, and Tail is a compound sequence.
    /// </summary>
    public virtual IMatcher PreparePrimaryMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyPrimary p = (PyPrimary)xP;
		return Factory.CreatePyPrimaryMatcher(
			     PrepareOptionTypeMatcher(false,p.Await.HasValue ? PrepareAtomValueMatcher(p.Await.Value,ctxt) : null),
			     PrepareTypeMatcher((ICompound)p.AtomElem,ctxt),
			     PrepareCompoundSequenceTypeMatcher(p.Tail,ctxt));
    }
    /// <summary>
    /// Wraps the single LambdaParamNoDefault child, which is prepared recursively as a compound
    /// node.
    /// </summary>
    public virtual IMatcher PrepareLambdaKwdsMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyLambdaKwds p = (PyLambdaKwds)xP;
		return Factory.CreatePyLambdaKwdsMatcher(
			     PrepareTypeMatcher((ICompound)p.LambdaParamNoDefault,ctxt));
    }
    /// <summary>
    /// A leaf-only node whose Name goes through PrepareAtomValueMatcher, like
    /// PrepareAtomNameMatcher.
    /// </summary>
    public virtual IMatcher PrepareLambdaParamMatcher(ICompound xP, IPrepareContext ctxt)
    {
		PyLambdaParam p = (PyLambdaParam)xP;
		return Factory.CreatePyLambdaParamMatcher(
			     PrepareAtomValueMatcher(p.Name,ctxt));
    }

    #endregion

}
