/*
 * Builds matcher trees for Python argument, keyword-argument, delete and star target,
 * target-primary, group and atom nodes. Each Prepare method receives a node typed as ICompound and
 * casts it to its concrete node type. It then prepares a matcher for each child and passes them to
 * the matching Factory create method. Four inherited helpers handle the children:
 * PrepareTypeMatcher for a single compound child, PrepareCompoundSequenceTypeMatcher for a
 * repeated child, PrepareAtomValueMatcher for token values such as names and commas, and
 * PrepareOptionTypeMatcher for an optional child, which receives null when the child is absent.
 * The same ctxt goes to every helper call, and C# evaluates arguments left to right, so children
 * are prepared in the order they appear in each factory call. Every method is virtual, so a
 * subclass can change how one node kind is matched without touching the others.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST.AMG;

/// <summary>
/// It is used to prepare the matchers for a Python AST.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    #region Argument Matchers

    /// <summary>
    /// Expr is always present and is prepared directly. Expr2 is optional and is prepared only when
    /// it holds a value.
    /// </summary>
    public virtual IMatcher PrepareSimpleArgumentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast makes xP being a PySimpleArgument a precondition: a node of any other kind
        // throws InvalidCastException here before any child matcher is prepared. Every method
        // below has the same requirement for its own node type.
        var compound = (PySimpleArgument)xP;

        // Value is read only after HasValue is checked, so an absent Expr2 is never dereferenced.
        // Instead PrepareOptionTypeMatcher(true, null) is called. Every optional child that is a
        // compound passes true in this class, while every optional comma token passes false.
        return this.Factory.CreatePySimpleArgumentMatcher(this.PrepareTypeMatcher(compound.Expr, ctxt),
                                                          this.PrepareOptionTypeMatcher(true, compound.Expr2.HasValue ? this.PrepareTypeMatcher(compound.Expr2.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareArgNamedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyArgNamedExpr)xP;

        // A thin wrapper: the node has exactly one compound child, and its matcher becomes the
        // only factory argument.
        return this.Factory.CreatePyArgNamedExprMatcher(this.PrepareTypeMatcher(compound.NamedExpr, ctxt));
    }

    public virtual IMatcher PrepareArgsExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyArgsExprs)xP;

        // ArgExprs is a repeated child, so it goes through the sequence helper rather than
        // PrepareTypeMatcher. The trailing CommaKwargs is optional. For a node without it, the
        // second factory argument is PrepareOptionTypeMatcher(true, null).
        return this.Factory.CreatePyArgsExprsMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.ArgExprs, ctxt),
                                                     this.PrepareOptionTypeMatcher(true, compound.CommaKwargs.HasValue ? this.PrepareTypeMatcher(compound.CommaKwargs.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareArgsKwargsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyArgsKwargs)xP;

        // Only the Kwargs child is matched; the node carries nothing else to compare.
        return this.Factory.CreatePyArgsKwargsMatcher(this.PrepareTypeMatcher(compound.Kwargs, ctxt));
    }

    public virtual IMatcher PrepareArgStarExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyArgStarExpr)xP;

        // The starred child is prepared as an ordinary compound. Any star-specific checks belong
        // to the factory-built matcher, not to this method.
        return this.Factory.CreatePyArgStarExprMatcher(this.PrepareTypeMatcher(compound.StarredExpr, ctxt));
    }

    public virtual IMatcher PrepareArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyArguments)xP;

        // Comma is a token rather than a compound, so it goes through PrepareAtomValueMatcher and
        // the option flag is false. With no trailing comma, the call becomes
        // PrepareOptionTypeMatcher(false, null), and the Args matcher has already been prepared by
        // then.
        return this.Factory.CreatePyArgumentsMatcher(this.PrepareTypeMatcher(compound.Args, ctxt),
                                                     this.PrepareOptionTypeMatcher(false, compound.Comma.HasValue ? this.PrepareAtomValueMatcher(compound.Comma.Value, ctxt) : null));
    }

    #endregion Argument Matchers

    #region Assignment Matchers

    #region Kwarg Matchers

    public virtual IMatcher PrepareCommaKwargsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyCommaKwargs)xP;

        // Wraps the Kwargs child, which is the same child that PrepareArgsKwargsMatcher matches.
        // Each gets its own factory method, so the resulting matchers stay distinct by node kind.
        return this.Factory.CreatePyCommaKwargsMatcher(this.PrepareTypeMatcher(compound.Kwargs, ctxt));
    }

    public virtual IMatcher PrepareDoubleStarExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDoubleStarExpr)xP;

        // The double-star expression has a single Expr child, prepared as a compound.
        return this.Factory.CreatePyDoubleStarExprMatcher(this.PrepareTypeMatcher(compound.Expr, ctxt));
    }

    public virtual IMatcher PrepareKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwarg)xP;

        // Name is a token and Expr is a compound, so two different helpers are used. The name
        // matcher is prepared before the expression matcher.
        return this.Factory.CreatePyKwargMatcher(this.PrepareAtomValueMatcher(compound.Name, ctxt),
                                                 this.PrepareTypeMatcher(compound.Expr, ctxt));
    }

    public virtual IMatcher PrepareKwargOrDoubleStarDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargOrDoubleStarDoubleStar)xP;

        // The KwargOr… methods each wrap one child. They differ only in the node type they cast to
        // and the factory method they call, so the resulting matcher records which variant was
        // parsed.
        return this.Factory.CreatePyKwargOrDoubleStarDoubleStarMatcher(this.PrepareTypeMatcher(compound.DoubleStarExpr, ctxt));
    }

    public virtual IMatcher PrepareKwargOrDoubleStarKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargOrDoubleStarKwarg)xP;

        // The child here is a full PyKwarg-shaped node, so its name and value are matched through
        // whichever method prepares that child.
        return this.Factory.CreatePyKwargOrDoubleStarKwargMatcher(this.PrepareTypeMatcher(compound.Kwarg, ctxt));
    }

    public virtual IMatcher PrepareKwargOrStarKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargOrStarKwarg)xP;

        return this.Factory.CreatePyKwargOrStarKwargMatcher(this.PrepareTypeMatcher(compound.Kwarg, ctxt));
    }

    public virtual IMatcher PrepareKwargOrStarStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargOrStarStar)xP;

        // Unlike the two methods above, this variant wraps a starred expression rather than a
        // keyword argument.
        return this.Factory.CreatePyKwargOrStarStarMatcher(this.PrepareTypeMatcher(compound.StarredExpr, ctxt));
    }

    #endregion Kwarg Matchers

    #region Kwargs Matchers

    public virtual IMatcher PrepareKwargsDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargsDoubleStar)xP;

        // Delegates to its one child, which holds the sequence. The elements themselves are
        // expanded where that sequence node is prepared.
        return this.Factory.CreatePyKwargsDoubleStarMatcher(this.PrepareTypeMatcher(compound.KwargsDoubleStarSeq, ctxt));
    }

    public virtual IMatcher PrepareKwargsDoubleStarSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargsDoubleStarSeq)xP;

        // KwargOrDoubleStars is a repeated child and is handed to the sequence helper as a whole.
        return this.Factory.CreatePyKwargsDoubleStarSeqMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.KwargOrDoubleStars, ctxt));
    }

    public virtual IMatcher PrepareKwargsStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargsStar)xP;

        return this.Factory.CreatePyKwargsStarMatcher(this.PrepareTypeMatcher(compound.KwargsStarSeq, ctxt));
    }

    public virtual IMatcher PrepareKwargsStarDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargsStarDoubleStar)xP;

        // KwargsStarSeq is prepared before KwargsDoubleStarSeq, matching the order of the
        // factory's parameters.
        return this.Factory.CreatePyKwargsStarDoubleStarMatcher(this.PrepareTypeMatcher(compound.KwargsStarSeq, ctxt),
                                                                this.PrepareTypeMatcher(compound.KwargsDoubleStarSeq, ctxt));
    }

    public virtual IMatcher PrepareKwargsStarSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyKwargsStarSeq)xP;

        // Same pattern as PrepareKwargsDoubleStarSeqMatcher, but over KwargOrStars.
        return this.Factory.CreatePyKwargsStarSeqMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.KwargOrStars, ctxt));
    }

    public virtual IMatcher PrepareStarredExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarredExpr)xP;

        return this.Factory.CreatePyStarredExprMatcher(this.PrepareTypeMatcher(compound.Expr, ctxt));
    }

    #endregion Kwargs Matchers

    #region DelTargets Matchers

    public virtual IMatcher PrepareDelTPrimaryBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTPrimaryBracedSlices)xP;

        // The delete-target forms reuse the target-primary node shapes. This one wraps one
        // TPrimaryBSlices child.
        return this.Factory.CreatePyDelTPrimaryBracedSlicesMatcher(this.PrepareTypeMatcher(compound.TPrimaryBSlices, ctxt));
    }

    public virtual IMatcher PrepareDelTPrimaryDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTPrimaryDotName)xP;

        return this.Factory.CreatePyDelTPrimaryDotNameMatcher(this.PrepareTypeMatcher(compound.TPrimaryDotName, ctxt));
    }

    public virtual IMatcher PrepareDelTAtomTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTAtomTarget)xP;

        // Wraps the single Target child.
        return this.Factory.CreatePyDelTAtomTargetMatcher(this.PrepareTypeMatcher(compound.Target, ctxt));
    }

    public virtual IMatcher PrepareDelTAtomTargetsBMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTAtomTargetsB)xP;

        // DelTargets is optional. A node without it yields PrepareOptionTypeMatcher(true, null) as
        // the only factory argument.
        return this.Factory.CreatePyDelTAtomTargetsBMatcher(this.PrepareOptionTypeMatcher(true, compound.DelTargets.HasValue ? this.PrepareTypeMatcher(compound.DelTargets.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareDelTAtomTargetsPMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTAtomTargetsP)xP;

        // Handled like PrepareDelTAtomTargetsBMatcher above. Only the node type and the factory
        // method differ.
        return this.Factory.CreatePyDelTAtomTargetsPMatcher(this.PrepareOptionTypeMatcher(true, compound.DelTargets.HasValue ? this.PrepareTypeMatcher(compound.DelTargets.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareDelTNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTName)xP;

        // The target name is a token, so it is matched as an atom value rather than as a compound.
        return this.Factory.CreatePyDelTNameMatcher(this.PrepareAtomValueMatcher(compound.Name, ctxt));
    }

    public virtual IMatcher PrepareBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyBracedSlices)xP;

        return this.Factory.CreatePyBracedSlicesMatcher(this.PrepareTypeMatcher(compound.Slices, ctxt));
    }

    public virtual IMatcher PrepareDelTargetsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDelTargets)xP;

        // Despite its singular name, Target is treated as a sequence. The optional Comma is a
        // token, so it passes the false flag.
        return this.Factory.CreatePyDelTargetsMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.Target, ctxt),
                                                      this.PrepareOptionTypeMatcher(false, compound.Comma.HasValue ? this.PrepareAtomValueMatcher(compound.Comma.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyDotName)xP;

        // Matches only the name token that follows the dot; the dot itself has no matcher.
        return this.Factory.CreatePyDotNameMatcher(this.PrepareAtomValueMatcher(compound.Name, ctxt));
    }

    public virtual IMatcher PrepareStarTargetsListSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetsListSeq)xP;

        return this.Factory.CreatePyStarTargetsListSeqMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.StarTarget, ctxt),
                                                              this.PrepareOptionTypeMatcher(false, compound.Comma.HasValue ? this.PrepareAtomValueMatcher(compound.Comma.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareTPrimaryBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPrimaryBracedSlices)xP;

        // TPrimary is prepared before BracedSlices, so the head of the chain always comes first in
        // the factory arguments.
        return this.Factory.CreatePyTPrimaryBracedSlicesMatcher(this.PrepareTypeMatcher(compound.TPrimary, ctxt),
                                                                this.PrepareTypeMatcher(compound.BracedSlices, ctxt));
    }

    public virtual IMatcher PrepareTPrimaryDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPrimaryDotName)xP;

        // Same ordering as above: the TPrimary head first, then the DotName suffix.
        return this.Factory.CreatePyTPrimaryDotNameMatcher(this.PrepareTypeMatcher(compound.TPrimary, ctxt),
                                                           this.PrepareTypeMatcher(compound.DotName, ctxt));
    }

    public virtual IMatcher PrepareSingleSubsAttribTargetBraceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PySingleSubsAttribTargetBrace)xP;

        return this.Factory.CreatePySingleSubsAttribTargetBraceMatcher(this.PrepareTypeMatcher(compound.TPrimaryBracedSlices, ctxt));
    }

    public virtual IMatcher PrepareSingleSubsAttribTargetDotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PySingleSubsAttribTargetDot)xP;

        return this.Factory.CreatePySingleSubsAttribTargetDotMatcher(this.PrepareTypeMatcher(compound.TPrimaryDotName, ctxt));
    }

    public virtual IMatcher PrepareSingleTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PySingleTargetName)xP;

        // The single target name is a token matched by value.
        return this.Factory.CreatePySingleTargetNameMatcher(this.PrepareAtomValueMatcher(compound.Name, ctxt));
    }

    public virtual IMatcher PrepareSingleTargetPSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PySingleTargetPSingle)xP;

        return this.Factory.CreatePySingleTargetPSingleMatcher(this.PrepareTypeMatcher(compound.SingleTarget, ctxt));
    }

    public virtual IMatcher PrepareSingleTargetSingleSubscriptMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PySingleTargetSingleSubscript)xP;

        return this.Factory.CreatePySingleTargetSingleSubscriptMatcher(this.PrepareTypeMatcher(compound.SingleSubscriptAttributeTarget, ctxt));
    }

    public virtual IMatcher PrepareStarAtomBStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarAtomBStar)xP;

        // StarTargetsListSeq is optional. A node without it gives PrepareOptionTypeMatcher(true,
        // null).
        return this.Factory.CreatePyStarAtomBStarMatcher(this.PrepareOptionTypeMatcher(true, compound.StarTargetsListSeq.HasValue ? this.PrepareTypeMatcher(compound.StarTargetsListSeq.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareStarAtomNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarAtomName)xP;

        return this.Factory.CreatePyStarAtomNameMatcher(this.PrepareAtomValueMatcher(compound.Name, ctxt));
    }

    public virtual IMatcher PrepareStarAtomPStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarAtomPStar)xP;

        // Handled like PrepareStarAtomBStarMatcher, but over StarTargetsTupleSeq.
        return this.Factory.CreatePyStarAtomPStarMatcher(this.PrepareOptionTypeMatcher(true, compound.StarTargetsTupleSeq.HasValue ? this.PrepareTypeMatcher(compound.StarTargetsTupleSeq.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareStarAtomPTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarAtomPTarget)xP;

        return this.Factory.CreatePyStarAtomPTargetMatcher(this.PrepareTypeMatcher(compound.TargetWithStarAtom, ctxt));
    }

    public virtual IMatcher PrepareStarTargetStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetStar)xP;

        return this.Factory.CreatePyStarTargetStarMatcher(this.PrepareTypeMatcher(compound.StarTarget, ctxt));
    }

    public virtual IMatcher PrepareStarTargetWithStarAtomMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetWithStarAtom)xP;

        return this.Factory.CreatePyStarTargetWithStarAtomMatcher(this.PrepareTypeMatcher(compound.TargetWithStarAtom, ctxt));
    }

    public virtual IMatcher PrepareStarTargetsSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetsSeq)xP;

        // A sequence of star targets plus an optional comma token, following the same scheme as
        // PrepareStarTargetsListSeqMatcher.
        return this.Factory.CreatePyStarTargetsSeqMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.StarTarget, ctxt),
                                                          this.PrepareOptionTypeMatcher(false, compound.Comma.HasValue ? this.PrepareAtomValueMatcher(compound.Comma.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareStarTargetsSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetsSingle)xP;

        return this.Factory.CreatePyStarTargetsSingleMatcher(this.PrepareTypeMatcher(compound.StarTarget, ctxt));
    }

    public virtual IMatcher PrepareStarTargetsTupleSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetsTupleSequence)xP;

        // The comma property here is named COMMA rather than Comma. It is still handled the same
        // way: a token matcher with flag false, or null when it has no value.
        return this.Factory.CreatePyStarTargetsTupleSequenceMatcher(this.PrepareCompoundSequenceTypeMatcher(compound.StarTarget, ctxt),
                                                                    this.PrepareOptionTypeMatcher(false, compound.COMMA.HasValue ? this.PrepareAtomValueMatcher(compound.COMMA.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareStarTargetsTupleSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyStarTargetsTupleSingle)xP;

        // Wraps one StarTarget compound, not a sequence, unlike the sequence variant above.
        return this.Factory.CreatePyStarTargetsTupleSingleMatcher(this.PrepareTypeMatcher(compound.StarTarget, ctxt));
    }

    public virtual IMatcher PrepareTWSABraceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTWSABrace)xP;

        // The TWSA forms each forward one child to the factory. The brace and dot forms share
        // their child types with the SingleSubsAttribTarget methods above.
        return this.Factory.CreatePyTWSABraceMatcher(this.PrepareTypeMatcher(compound.TPrimaryBracedSlices, ctxt));
    }

    public virtual IMatcher PrepareTWSADotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTWSADot)xP;

        return this.Factory.CreatePyTWSADotMatcher(this.PrepareTypeMatcher(compound.TPrimaryDotName, ctxt));
    }

    public virtual IMatcher PrepareTWSAStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTWSAStar)xP;

        // The star form wraps a StarAtom child, which closes the recursion back into the StarAtom
        // methods.
        return this.Factory.CreatePyTWSAStarMatcher(this.PrepareTypeMatcher(compound.StarAtom, ctxt));
    }

    #endregion DelTargets Matchers

    #region TPrimary Matchers

    public virtual IMatcher PrepareTPrimaryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPrimary)xP;

        // AtomElem is prepared as one compound and TPrimarySuffix as a sequence, in that order.
        // The factory therefore receives the head before its suffixes.
        return this.Factory.CreatePyTPrimaryMatcher(this.PrepareTypeMatcher(compound.AtomElem, ctxt),
                                                    this.PrepareCompoundSequenceTypeMatcher(compound.TPrimarySuffix, ctxt));
    }

    public virtual IMatcher PrepareTPSBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPSBracedSlices)xP;

        return this.Factory.CreatePyTPSBracedSlicesMatcher(this.PrepareTypeMatcher(compound.BracedSlices, ctxt));
    }

    public virtual IMatcher PrepareTPSDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPSDotName)xP;

        return this.Factory.CreatePyTPSDotNameMatcher(this.PrepareTypeMatcher(compound.DotName, ctxt));
    }

    public virtual IMatcher PrepareTPSGenExpMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPSGenExp)xP;

        // Wraps the generator-expression child as a compound.
        return this.Factory.CreatePyTPSGenExpMatcher(this.PrepareTypeMatcher(compound.GenExp, ctxt));
    }

    public virtual IMatcher PrepareTPSParMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyTPSPar)xP;

        // Arguments is optional. A node without it gives PrepareOptionTypeMatcher(true, null), so
        // that absence can itself be matched.
        return this.Factory.CreatePyTPSParMatcher(this.PrepareOptionTypeMatcher(true, compound.Arguments.HasValue ? this.PrepareTypeMatcher(compound.Arguments.Value, ctxt) : null));
    }

    #endregion TPrimary Matchers

    #region Group Matchers

    public virtual IMatcher PrepareGroupNamedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyGroupNamedExpr)xP;

        // Group variants wrap one child each; this one wraps a named expression.
        return this.Factory.CreatePyGroupNamedExprMatcher(this.PrepareTypeMatcher(compound.NamedExpr, ctxt));
    }

    public virtual IMatcher PrepareGroupYieldExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyGroupYieldExpr)xP;

        // This group variant wraps a yield expression instead.
        return this.Factory.CreatePyGroupYieldExprMatcher(this.PrepareTypeMatcher(compound.YieldExpr, ctxt));
    }

    #endregion Group Matchers

    #region Atom Matchers

    public virtual IMatcher PrepareAtomEllipsisMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyAtomEllipsis)xP;

        // The ellipsis node has no children, so the factory call takes no matchers and ctxt is not
        // used.
        return this.Factory.CreatePyAtomEllipsisMatcher();
    }

    public virtual IMatcher PrepareAtomGenExpMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyAtomGenExp)xP;

        // Wraps the GenExp child. It reaches a different factory method than
        // PrepareTPSGenExpMatcher, which has the same child shape.
        return this.Factory.CreatePyAtomGenExpMatcher(this.PrepareTypeMatcher(compound.GenExp, ctxt));
    }

    public virtual IMatcher PrepareAtomGroupMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var compound = (PyAtomGroup)xP;

        // Wraps the Group child, whose own variant is prepared by one of the group methods above.
        return this.Factory.CreatePyAtomGroupMatcher(this.PrepareTypeMatcher(compound.Group, ctxt));
    }

    #endregion Atom Matchers

    #endregion Assignment Matchers
}
