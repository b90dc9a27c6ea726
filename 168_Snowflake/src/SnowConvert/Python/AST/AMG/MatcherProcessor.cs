/*
 * Builds a matcher from a parsed Python AST node, with one virtual method per node type. Each
 * method casts the incoming ICompound to its concrete node type and prepares one sub-matcher per
 * child through the inherited helpers. Those helpers are PrepareTypeMatcher for a single compound
 * child, PrepareCompoundSequenceTypeMatcher for a sequence, PrepareAtomValueMatcher for a token
 * value and PrepareOptionTypeMatcher for an optional child. The sub-matchers go to the Factory
 * creator for that node type. The same IPrepareContext is passed unchanged into every helper call,
 * so whatever it carries is shared by all children of a node, and no method here keeps state of
 * its own.
 */
using Snowflake.SnowConvert.Python.AST.AMG;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST.AMG;

/// <summary>
/// This class provides a method to match the <see cref="Snowflake.SnowConvert.Python.AST"/> elements.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Matches a PyArgAssigExpr on its AssignmentExpr and its optional BackSlash token. The cast on
    /// the next line is a plain runtime cast, so any other ICompound throws InvalidCastException;
    /// callers must pick the method by node type first. If BackSlash has no value, the option
    /// helper gets null: a node without a BackSlash yields PrepareOptionTypeMatcher(false, null),
    /// and the same holds for every BackSlash and Comma option below.
    /// </summary>
    public virtual IMatcher PrepareArgAssigExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArgAssigExpr input = (Snowflake.SnowConvert.Python.AST.PyArgAssigExpr)xP;
        // Factory arguments are positional and follow the node's field order, here the required
        // child first and the optional token second. Swapping them would bind each sub-matcher to
        // the wrong slot of the created matcher.
        return Factory.CreatePyArgAssigExprMatcher(
            PrepareTypeMatcher(input.AssignmentExpr, ctxt),
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Same shape as PrepareArgAssigExprMatcher but reads Expr instead of AssignmentExpr. The
    /// optional BackSlash again uses false as the first option argument because it wraps an atom
    /// value.
    /// </summary>
    public virtual IMatcher PrepareArgExprExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArgExprExpr input = (Snowflake.SnowConvert.Python.AST.PyArgExprExpr)xP;
        return Factory.CreatePyArgExprExprMatcher(
            PrepareTypeMatcher(input.Expr, ctxt),
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// ArgExprs goes whole to PrepareCompoundSequenceTypeMatcher, so the elements are not prepared
    /// one by one here. CommaKwargs is an optional compound child, so it is prepared with
    /// PrepareTypeMatcher and the flag is true. Throughout this class the flag is true exactly
    /// where the optional child goes through PrepareTypeMatcher, and false where it goes through
    /// PrepareAtomValueMatcher.
    /// </summary>
    public virtual IMatcher PrepareArgsExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArgsExprs input = (Snowflake.SnowConvert.Python.AST.PyArgsExprs)xP;
        return Factory.CreatePyArgsExprsMatcher(
            PrepareCompoundSequenceTypeMatcher(input.ArgExprs, ctxt),
            PrepareOptionTypeMatcher(true, input.CommaKwargs.HasValue ? PrepareTypeMatcher(input.CommaKwargs.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Single required child, so the created matcher depends only on the Kwargs sub-matcher.
    /// </summary>
    public virtual IMatcher PrepareArgsKwargsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArgsKwargs input = (Snowflake.SnowConvert.Python.AST.PyArgsKwargs)xP;
        return Factory.CreatePyArgsKwargsMatcher(
            PrepareTypeMatcher(input.Kwargs, ctxt)
        );
    }

    /// <summary>
    /// Pairs the required StarredExpr with the optional BackSlash token, in that order, like the
    /// other argument forms above.
    /// </summary>
    public virtual IMatcher PrepareArgStarExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArgStarExpr input = (Snowflake.SnowConvert.Python.AST.PyArgStarExpr)xP;
        return Factory.CreatePyArgStarExprMatcher(
            PrepareTypeMatcher(input.StarredExpr, ctxt),
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Args is required and the trailing Comma is an optional atom. A node without a Comma gives
    /// PrepareOptionTypeMatcher(false, null) as the second factory argument.
    /// </summary>
    public virtual IMatcher PrepareArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyArguments input = (Snowflake.SnowConvert.Python.AST.PyArguments)xP;
        return Factory.CreatePyArgumentsMatcher(
            PrepareTypeMatcher(input.Args, ctxt),
            PrepareOptionTypeMatcher(false, input.Comma.HasValue ? PrepareAtomValueMatcher(input.Comma.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Here the optional BackSlash comes before the required child, unlike
    /// PrepareArgAssigExprMatcher where it comes after. The order follows each node's own field
    /// order, so an argument list copied between methods would misplace the matchers.
    /// </summary>
    public virtual IMatcher PrepareCommaKwargOrStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar input = (Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar)xP;
        return Factory.CreatePyCommaKwargOrStarMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher(input.KwargOrStar, ctxt)
        );
    }

    /// <summary>
    /// Same order as PrepareCommaKwargOrStarMatcher: optional BackSlash first, then the required
    /// Kwargs child.
    /// </summary>
    public virtual IMatcher PrepareCommaKwargsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyCommaKwargs input = (Snowflake.SnowConvert.Python.AST.PyCommaKwargs)xP;
        return Factory.CreatePyCommaKwargsMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher(input.Kwargs, ctxt)
        );
    }

    /// <summary>
    /// Wraps the single Expr child; nothing here is optional.
    /// </summary>
    public virtual IMatcher PrepareDoubleStarExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr input = (Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr)xP;
        return Factory.CreatePyDoubleStarExprMatcher(
            PrepareTypeMatcher(input.Expr, ctxt)
        );
    }

    /// <summary>
    /// Prepares three children in order: the optional BackSlash, the Name token and the Expr
    /// compound. Name is a required atom, so it goes straight to PrepareAtomValueMatcher and is not
    /// wrapped in an option.
    /// </summary>
    public virtual IMatcher PrepareKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwarg input = (Snowflake.SnowConvert.Python.AST.PyKwarg)xP;
        return Factory.CreatePyKwargMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareAtomValueMatcher(input.Name, ctxt),
            PrepareTypeMatcher(input.Expr, ctxt)
        );
    }

    /// <summary>
    /// This method and the three after it each forward one required child. They differ only in
    /// which property is read: DoubleStarExpr here, Kwarg in the next two, and StarredExpr in
    /// PrepareKwargOrStarStarMatcher.
    /// </summary>
    public virtual IMatcher PrepareKwargOrDoubleStarDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar input = (Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar)xP;
        return Factory.CreatePyKwargOrDoubleStarDoubleStarMatcher(
            PrepareTypeMatcher(input.DoubleStarExpr, ctxt)
        );
    }

    public virtual IMatcher PrepareKwargOrDoubleStarKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg input = (Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg)xP;
        return Factory.CreatePyKwargOrDoubleStarKwargMatcher(
            PrepareTypeMatcher(input.Kwarg, ctxt)
        );
    }

    public virtual IMatcher PrepareKwargOrStarKwargMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg input = (Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg)xP;
        return Factory.CreatePyKwargOrStarKwargMatcher(
            PrepareTypeMatcher(input.Kwarg, ctxt)
        );
    }

    public virtual IMatcher PrepareKwargOrStarStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar input = (Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar)xP;
        return Factory.CreatePyKwargOrStarStarMatcher(
            PrepareTypeMatcher(input.StarredExpr, ctxt)
        );
    }

    /// <summary>
    /// Prepares KwargsDoubleStarSeq with PrepareTypeMatcher as one compound child; its element list
    /// is prepared in PrepareKwargsDoubleStarSeqMatcher.
    /// </summary>
    public virtual IMatcher PrepareKwargsDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar input = (Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar)xP;
        return Factory.CreatePyKwargsDoubleStarMatcher(
            PrepareTypeMatcher(input.KwargsDoubleStarSeq, ctxt)
        );
    }

    /// <summary>
    /// The KwargOrDoubleStars list is prepared as a single sequence matcher, with no per-element
    /// work here.
    /// </summary>
    public virtual IMatcher PrepareKwargsDoubleStarSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq input = (Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq)xP;
        return Factory.CreatePyKwargsDoubleStarSeqMatcher(
            PrepareCompoundSequenceTypeMatcher(input.KwargOrDoubleStars, ctxt)
        );
    }

    /// <summary>
    /// Forwards the KwargsStarSeq child; its contents are handled by PrepareKwargsStarSeqMatcher.
    /// </summary>
    public virtual IMatcher PrepareKwargsStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargsStar input = (Snowflake.SnowConvert.Python.AST.PyKwargsStar)xP;
        return Factory.CreatePyKwargsStarMatcher(
            PrepareTypeMatcher(input.KwargsStarSeq, ctxt)
        );
    }

    /// <summary>
    /// Both children are required compounds, KwargsStarSeq first and KwargsDoubleStarSeq second,
    /// matching the positional factory parameters.
    /// </summary>
    public virtual IMatcher PrepareKwargsStarDoubleStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar input = (Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar)xP;
        return Factory.CreatePyKwargsStarDoubleStarMatcher(
            PrepareTypeMatcher(input.KwargsStarSeq, ctxt),
            PrepareTypeMatcher(input.KwargsDoubleStarSeq, ctxt)
        );
    }

    /// <summary>
    /// The head KwargOrStar is prepared on its own as a single compound, and the following
    /// KwargOrStars go through the sequence helper. The created matcher therefore receives the
    /// first element separately from the rest.
    /// </summary>
    public virtual IMatcher PrepareKwargsStarSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq input = (Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq)xP;
        return Factory.CreatePyKwargsStarSeqMatcher(
            PrepareTypeMatcher(input.KwargOrStar, ctxt),
            PrepareCompoundSequenceTypeMatcher(input.KwargOrStars, ctxt)
        );
    }

    /// <summary>
    /// The optional BackSlash is the first argument and the required Expr the second.
    /// </summary>
    public virtual IMatcher PrepareStarredExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarredExpr input = (Snowflake.SnowConvert.Python.AST.PyStarredExpr)xP;
        return Factory.CreatePyStarredExprMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher(input.Expr, ctxt)
        );
    }

    /// <summary>
    /// Forwards TPrimaryBSlices, whose TPrimary and BracedSlices children are handled by
    /// PrepareTPrimaryBracedSlicesMatcher.
    /// </summary>
    public virtual IMatcher PrepareDelTPrimaryBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTPrimaryBracedSlices input = (Snowflake.SnowConvert.Python.AST.PyDelTPrimaryBracedSlices)xP;
        return Factory.CreatePyDelTPrimaryBracedSlicesMatcher(
            PrepareTypeMatcher(input.TPrimaryBSlices, ctxt)
        );
    }

    /// <summary>
    /// Forwards TPrimaryDotName, whose children are handled by PrepareTPrimaryDotNameMatcher.
    /// </summary>
    public virtual IMatcher PrepareDelTPrimaryDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTPrimaryDotName input = (Snowflake.SnowConvert.Python.AST.PyDelTPrimaryDotName)xP;
        return Factory.CreatePyDelTPrimaryDotNameMatcher(
            PrepareTypeMatcher(input.TPrimaryDotName, ctxt)
        );
    }

    /// <summary>
    /// The one required Target child is prepared as a compound.
    /// </summary>
    public virtual IMatcher PrepareDelTAtomTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTAtomTarget input = (Snowflake.SnowConvert.Python.AST.PyDelTAtomTarget)xP;
        return Factory.CreatePyDelTAtomTargetMatcher(
            PrepareTypeMatcher(input.Target, ctxt)
        );
    }

    /// <summary>
    /// The only child, DelTargets, is an optional compound, so the flag is true. A node without
    /// DelTargets gives PrepareOptionTypeMatcher(true, null), so the created matcher has no inner
    /// pattern.
    /// </summary>
    public virtual IMatcher PrepareDelTAtomTargetsBMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTAtomTargetsB input = (Snowflake.SnowConvert.Python.AST.PyDelTAtomTargetsB)xP;
        return Factory.CreatePyDelTAtomTargetsBMatcher(
            PrepareOptionTypeMatcher(true, input.DelTargets.HasValue ? PrepareTypeMatcher(input.DelTargets.Value, ctxt) : null)
            );
    }

    /// <summary>
    /// Same as PrepareDelTAtomTargetsBMatcher, with identical optional DelTargets handling, for the
    /// PyDelTAtomTargetsP node.
    /// </summary>
    public virtual IMatcher PrepareDelTAtomTargetsPMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTAtomTargetsP input = (Snowflake.SnowConvert.Python.AST.PyDelTAtomTargetsP)xP;
        return Factory.CreatePyDelTAtomTargetsPMatcher(
            PrepareOptionTypeMatcher(true, input.DelTargets.HasValue ? PrepareTypeMatcher(input.DelTargets.Value, ctxt) : null)
            );
    }

    /// <summary>
    /// Name is a token value, so it is prepared as an atom, not as a compound.
    /// </summary>
    public virtual IMatcher PrepareDelTNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTName input = (Snowflake.SnowConvert.Python.AST.PyDelTName)xP;
        return Factory.CreatePyDelTNameMatcher(
            PrepareAtomValueMatcher(input.Name, ctxt)
        );
    }

    /// <summary>
    /// Forwards the single Slices child.
    /// </summary>
    public virtual IMatcher PrepareBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyBracedSlices input = (Snowflake.SnowConvert.Python.AST.PyBracedSlices)xP;
        return Factory.CreatePyBracedSlicesMatcher(
            PrepareTypeMatcher(input.Slices, ctxt)
        );
    }

    /// <summary>
    /// Target is prepared as a sequence despite its singular name, and the trailing Comma is an
    /// optional atom.
    /// </summary>
    public virtual IMatcher PrepareDelTargetsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDelTargets input = (Snowflake.SnowConvert.Python.AST.PyDelTargets)xP;
        return Factory.CreatePyDelTargetsMatcher(
            PrepareCompoundSequenceTypeMatcher(input.Target, ctxt),
            PrepareOptionTypeMatcher(false, input.Comma.HasValue ? PrepareAtomValueMatcher(input.Comma.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Optional BackSlash first, then the required Name atom. Both children are token values, so
    /// PrepareTypeMatcher is not used here.
    /// </summary>
    public virtual IMatcher PrepareDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyDotName input = (Snowflake.SnowConvert.Python.AST.PyDotName)xP;
        return Factory.CreatePyDotNameMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareAtomValueMatcher(input.Name, ctxt)
        );
    }

    /// <summary>
    /// Same sequence-plus-optional-Comma shape as PrepareDelTargetsMatcher. The StarTarget list is
    /// passed whole to the sequence helper.
    /// </summary>
    public virtual IMatcher PrepareStarTargetsListSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetsListSeq input = (Snowflake.SnowConvert.Python.AST.PyStarTargetsListSeq)xP;
        return Factory.CreatePyStarTargetsListSeqMatcher(
            PrepareCompoundSequenceTypeMatcher(input.StarTarget, ctxt),
            PrepareOptionTypeMatcher(false, input.Comma.HasValue ? PrepareAtomValueMatcher(input.Comma.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Two required compounds, with TPrimary first and BracedSlices second. This node also appears
    /// as a child of PrepareTWSABraceMatcher and PrepareSingleSubsAttribTargetBraceMatcher.
    /// </summary>
    public virtual IMatcher PrepareTPrimaryBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPrimaryBracedSlices input = (Snowflake.SnowConvert.Python.AST.PyTPrimaryBracedSlices)xP;
        return Factory.CreatePyTPrimaryBracedSlicesMatcher(
            PrepareTypeMatcher(input.TPrimary, ctxt),
            PrepareTypeMatcher(input.BracedSlices, ctxt)
        );
    }

    /// <summary>
    /// Same as PrepareTPrimaryBracedSlicesMatcher but with DotName as the second child. Both
    /// children are required.
    /// </summary>
    public virtual IMatcher PrepareTPrimaryDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName input = (Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName)xP;
        return Factory.CreatePyTPrimaryDotNameMatcher(
            PrepareTypeMatcher(input.TPrimary, ctxt),
            PrepareTypeMatcher(input.DotName, ctxt)
        );
    }

    /// <summary>
    /// Wraps TPrimaryBracedSlices, the same child type used by PrepareTWSABraceMatcher.
    /// </summary>
    public virtual IMatcher PrepareSingleSubsAttribTargetBraceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetBrace input = (Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetBrace)xP;
        return Factory.CreatePySingleSubsAttribTargetBraceMatcher(
            PrepareTypeMatcher(input.TPrimaryBracedSlices, ctxt)
        );
    }

    /// <summary>
    /// Wraps TPrimaryDotName, the same child type used by PrepareTWSADotMatcher.
    /// </summary>
    public virtual IMatcher PrepareSingleSubsAttribTargetDotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetDot input = (Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetDot)xP;
        return Factory.CreatePySingleSubsAttribTargetDotMatcher(
            PrepareTypeMatcher(input.TPrimaryDotName, ctxt)
        );
    }

    /// <summary>
    /// The target is a bare Name token, prepared as an atom.
    /// </summary>
    public virtual IMatcher PrepareSingleTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PySingleTargetName input = (Snowflake.SnowConvert.Python.AST.PySingleTargetName)xP;
        return Factory.CreatePySingleTargetNameMatcher(
            PrepareAtomValueMatcher(input.Name, ctxt)
        );
    }

    /// <summary>
    /// Forwards the nested SingleTarget child, so the nesting is matched one level at a time.
    /// </summary>
    public virtual IMatcher PrepareSingleTargetPSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PySingleTargetPSingle input = (Snowflake.SnowConvert.Python.AST.PySingleTargetPSingle)xP;
        return Factory.CreatePySingleTargetPSingleMatcher(
            PrepareTypeMatcher(input.SingleTarget, ctxt)
        );
    }

    /// <summary>
    /// Forwards the SingleSubscriptAttributeTarget child.
    /// </summary>
    public virtual IMatcher PrepareSingleTargetSingleSubscriptMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PySingleTargetSingleSubscript input = (Snowflake.SnowConvert.Python.AST.PySingleTargetSingleSubscript)xP;
        return Factory.CreatePySingleTargetSingleSubscriptMatcher(
            PrepareTypeMatcher(input.SingleSubscriptAttributeTarget, ctxt)
        );
    }

    /// <summary>
    /// Optional compound with flag true. An absent StarTargetsListSeq yields
    /// PrepareOptionTypeMatcher(true, null).
    /// </summary>
    public virtual IMatcher PrepareStarAtomBStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarAtomBStar input = (Snowflake.SnowConvert.Python.AST.PyStarAtomBStar)xP;
        return Factory.CreatePyStarAtomBStarMatcher(
            PrepareOptionTypeMatcher(true, input.StarTargetsListSeq.HasValue ? PrepareTypeMatcher(input.StarTargetsListSeq.Value, ctxt) : null)
            );
    }

    /// <summary>
    /// The Name token is the only child.
    /// </summary>
    public virtual IMatcher PrepareStarAtomNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarAtomName input = (Snowflake.SnowConvert.Python.AST.PyStarAtomName)xP;
        return Factory.CreatePyStarAtomNameMatcher(
            PrepareAtomValueMatcher(input.Name, ctxt)
        );
    }

    /// <summary>
    /// Same optional-compound handling as PrepareStarAtomBStarMatcher, but it reads
    /// StarTargetsTupleSeq.
    /// </summary>
    public virtual IMatcher PrepareStarAtomPStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarAtomPStar input = (Snowflake.SnowConvert.Python.AST.PyStarAtomPStar)xP;
        return Factory.CreatePyStarAtomPStarMatcher(
            PrepareOptionTypeMatcher(true, input.StarTargetsTupleSeq.HasValue ? PrepareTypeMatcher(input.StarTargetsTupleSeq.Value, ctxt) : null)
            );
    }

    /// <summary>
    /// Forwards the TargetWithStarAtom child.
    /// </summary>
    public virtual IMatcher PrepareStarAtomPTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarAtomPTarget input = (Snowflake.SnowConvert.Python.AST.PyStarAtomPTarget)xP;
        return Factory.CreatePyStarAtomPTargetMatcher(
            PrepareTypeMatcher(input.TargetWithStarAtom, ctxt)
        );
    }

    /// <summary>
    /// Same sequence-plus-optional-Comma shape as PrepareStarTargetsListSeqMatcher and
    /// PrepareStarTargetsSeqMatcher.
    /// </summary>
    public virtual IMatcher PrepareStarTargetsTupleSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetsTupleSequence input = (Snowflake.SnowConvert.Python.AST.PyStarTargetsTupleSequence)xP;
        return Factory.CreatePyStarTargetsTupleSequenceMatcher(
            PrepareCompoundSequenceTypeMatcher(input.StarTarget, ctxt),
            PrepareOptionTypeMatcher(false, input.Comma.HasValue ? PrepareAtomValueMatcher(input.Comma.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Holds one StarTarget prepared as a single compound, unlike
    /// PrepareStarTargetsTupleSequenceMatcher, which prepares StarTarget as a sequence.
    /// </summary>
    public virtual IMatcher PrepareStarTargetsTupleSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetsTupleSingle input = (Snowflake.SnowConvert.Python.AST.PyStarTargetsTupleSingle)xP;
        return Factory.CreatePyStarTargetsTupleSingleMatcher(
            PrepareTypeMatcher(input.StarTarget, ctxt)
        );
    }

    /// <summary>
    /// StarTarget is a sequence here and Comma an optional atom, as in
    /// PrepareStarTargetsTupleSequenceMatcher.
    /// </summary>
    public virtual IMatcher PrepareStarTargetsSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetsSeq input = (Snowflake.SnowConvert.Python.AST.PyStarTargetsSeq)xP;
        return Factory.CreatePyStarTargetsSeqMatcher(
            PrepareCompoundSequenceTypeMatcher(input.StarTarget, ctxt),
            PrepareOptionTypeMatcher(false, input.Comma.HasValue ? PrepareAtomValueMatcher(input.Comma.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Single StarTarget compound, the counterpart of PrepareStarTargetsSeqMatcher.
    /// </summary>
    public virtual IMatcher PrepareStarTargetsSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetsSingle input = (Snowflake.SnowConvert.Python.AST.PyStarTargetsSingle)xP;
        return Factory.CreatePyStarTargetsSingleMatcher(
            PrepareTypeMatcher(input.StarTarget, ctxt)
        );
    }

    /// <summary>
    /// Forwards the nested StarTarget child.
    /// </summary>
    public virtual IMatcher PrepareStarTargetStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetStar input = (Snowflake.SnowConvert.Python.AST.PyStarTargetStar)xP;
        return Factory.CreatePyStarTargetStarMatcher(
            PrepareTypeMatcher(input.StarTarget, ctxt)
        );
    }

    /// <summary>
    /// Optional BackSlash first, then the required TargetWithStarAtom, following the node's field
    /// order.
    /// </summary>
    public virtual IMatcher PrepareStarTargetWithStarAtomMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyStarTargetWithStarAtom input = (Snowflake.SnowConvert.Python.AST.PyStarTargetWithStarAtom)xP;
        return Factory.CreatePyStarTargetWithStarAtomMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher(input.TargetWithStarAtom, ctxt)
        );
    }

    /// <summary>
    /// This method and the next two each forward one required child: TPrimaryBracedSlices here,
    /// TPrimaryDotName in PrepareTWSADotMatcher and StarAtom in PrepareTWSAStarMatcher.
    /// </summary>
    public virtual IMatcher PrepareTWSABraceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTWSABrace input = (Snowflake.SnowConvert.Python.AST.PyTWSABrace)xP;
        return Factory.CreatePyTWSABraceMatcher(
            PrepareTypeMatcher(input.TPrimaryBracedSlices, ctxt)
        );
    }

    public virtual IMatcher PrepareTWSADotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTWSADot input = (Snowflake.SnowConvert.Python.AST.PyTWSADot)xP;
        return Factory.CreatePyTWSADotMatcher(
            PrepareTypeMatcher(input.TPrimaryDotName, ctxt)
        );
    }

    public virtual IMatcher PrepareTWSAStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTWSAStar input = (Snowflake.SnowConvert.Python.AST.PyTWSAStar)xP;
        return Factory.CreatePyTWSAStarMatcher(
            PrepareTypeMatcher(input.StarAtom, ctxt)
        );
    }

    /// <summary>
    /// The leading AtomElem is a single compound and TPrimarySuffix is a sequence of suffix nodes.
    /// The suffix nodes are the PyTPS node types prepared by the methods that follow.
    /// </summary>
    public virtual IMatcher PrepareTPrimaryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPrimary input = (Snowflake.SnowConvert.Python.AST.PyTPrimary)xP;
        return Factory.CreatePyTPrimaryMatcher(
            PrepareTypeMatcher(input.AtomElem, ctxt),
            PrepareCompoundSequenceTypeMatcher(input.TPrimarySuffix, ctxt)
        );
    }

    /// <summary>
    /// Suffix form holding only BracedSlices.
    /// </summary>
    public virtual IMatcher PrepareTPSBracedSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPSBracedSlices input = (Snowflake.SnowConvert.Python.AST.PyTPSBracedSlices)xP;
        return Factory.CreatePyTPSBracedSlicesMatcher(
            PrepareTypeMatcher(input.BracedSlices, ctxt)
        );
    }

    /// <summary>
    /// Suffix form with an optional BackSlash before the required DotName. This is the only suffix
    /// method here with an optional child.
    /// </summary>
    public virtual IMatcher PrepareTPSDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPSDotName input = (Snowflake.SnowConvert.Python.AST.PyTPSDotName)xP;
        return Factory.CreatePyTPSDotNameMatcher(
            PrepareOptionTypeMatcher(false, input.BackSlash.HasValue ? PrepareAtomValueMatcher(input.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher(input.DotName, ctxt)
        );
    }

    /// <summary>
    /// Suffix form holding only GenExp, prepared as a single compound.
    /// </summary>
    public virtual IMatcher PrepareTPSGenExpMatcher(ICompound xP, IPrepareContext ctxt)
    {
        Snowflake.SnowConvert.Python.AST.PyTPSGenExp input = (Snowflake.SnowConvert.Python.AST.PyTPSGenExp)xP;
        return Factory.CreatePyTPSGenExpMatcher(
            PrepareTypeMatcher(input.GenExp, ctxt)
        );
    }

}
