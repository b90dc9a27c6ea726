/*
 * Builds matcher objects for Python parameter-list, assignment, import, except and
 * simple-statement nodes, with one virtual method per node kind. Each method casts the incoming
 * ICompound to its concrete Py node type and turns each child into a sub-matcher through the
 * shared Prepare helpers. It then passes those sub-matchers by position to the matching
 * Factory.Create method. Required children go through PrepareTypeMatcher or
 * PrepareAtomValueMatcher, repeated ones through the sequence helpers, and optional ones through
 * PrepareOptionTypeMatcher, which receives null when the child is absent. The same ctxt is handed
 * to every nested call, so every child in one preparation is built with one shared context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// The explicit cast throws InvalidCastException when xP is any other node type, so callers
    /// must dispatch by node kind before calling. C# evaluates the factory arguments left to right,
    /// so the children are prepared in this order: the slash group, the no-default sequence, the
    /// with-default sequence, and then the optional StarEtc.
    /// </summary>
    public virtual IMatcher PrepareParamsSlashNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamsSlashNoDefault)xP;
        // When StarEtc.HasValue is false, the ternary yields null and StarEtc.Value is never read.
        // PrepareOptionTypeMatcher then gets (true, null) instead of a child matcher.
        return Factory.CreatePyParamsSlashNoDefaultMatcher
        ( 
            PrepareTypeMatcher(xTarget.SlashNoDefault, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsNoDefault, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsWithDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.StarEtc.HasValue  ? PrepareTypeMatcher(xTarget.StarEtc.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This has the same shape as the no-default variant but passes three arguments: the slash
    /// group, the with-default sequence and the optional StarEtc. Because the factory takes them by
    /// position, reordering them would pair matchers with the wrong slots.
    /// </summary>
    public virtual IMatcher PrepareParamsSlashWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamsSlashWithDefault)xP;
        return Factory.CreatePyParamsSlashWithDefaultMatcher
        ( 
            PrepareTypeMatcher(xTarget.SlashWithDefault, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsWithDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.StarEtc.HasValue  ? PrepareTypeMatcher(xTarget.StarEtc.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This wraps a single required child. The factory receives exactly one matcher, built from
    /// StarEtc.
    /// </summary>
    public virtual IMatcher PrepareParamsStarEtcMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamsStarEtc)xP;
        return Factory.CreatePyParamsStarEtcMatcher
        ( 
            PrepareTypeMatcher(xTarget.StarEtc, ctxt)
        );
    }

    /// <summary>
    /// Name is prepared as an atom value and StarAnnotation as a node. Swapping the helpers would
    /// hand the factory a matcher of the wrong kind for that slot.
    /// </summary>
    public virtual IMatcher PrepareParamStarAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamStarAnnotation)xP;
        return Factory.CreatePyParamStarAnnotationMatcher
        ( 
            PrepareAtomValueMatcher(xTarget.Name, ctxt), 
            PrepareTypeMatcher(xTarget.StarAnnotation, ctxt)
        );
    }

    /// <summary>
    /// The with-default sequence is required, though it may be empty depending on the sequence
    /// helper. The trailing StarEtc is optional.
    /// </summary>
    public virtual IMatcher PrepareParamsWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamsWithDefault)xP;
        return Factory.CreatePyParamsWithDefaultMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsWithDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.StarEtc.HasValue  ? PrepareTypeMatcher(xTarget.StarEtc.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// Param and Default are both required, and TypeComment is the only optional part. Compare the
    /// comma variant below, which adds a BackSlash slot.
    /// </summary>
    public virtual IMatcher PrepareParamWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamWithDefault)xP;
        return Factory.CreatePyParamWithDefaultMatcher
        ( 
            PrepareTypeMatcher(xTarget.Param, ctxt), 
            PrepareTypeMatcher(xTarget.Default, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.TypeComment.HasValue  ? PrepareTypeMatcher(xTarget.TypeComment.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This adds an optional BackSlash between Default and TypeComment, so the factory takes four
    /// arguments instead of three.
    /// </summary>
    public virtual IMatcher PrepareParamWithDefaultCommaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyParamWithDefaultComma)xP;
        // In every method here, the first option argument is false when the optional child is an
        // atom built by PrepareAtomValueMatcher (BackSlash, Comma). It is true when the child is a
        // node built by PrepareTypeMatcher.
        return Factory.CreatePyParamWithDefaultCommaMatcher
        ( 
            PrepareTypeMatcher(xTarget.Param, ctxt), 
            PrepareTypeMatcher(xTarget.Default, ctxt), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash.Value, ctxt)  : null), 
            PrepareOptionTypeMatcher(true, xTarget.TypeComment.HasValue  ? PrepareTypeMatcher(xTarget.TypeComment.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This node has no children. The cast only checks the node type, xTarget is otherwise unused,
    /// and the resulting matcher is built from no sub-matchers.
    /// </summary>
    public virtual IMatcher PrepareSlashCommaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PySlashComma)xP;
        return Factory.CreatePySlashCommaMatcher
        (
        );
    }

    /// <summary>
    /// Like the slash-comma case, this has no child matchers, and the cast is the only use of xP.
    /// </summary>
    public virtual IMatcher PrepareSlashLARParMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PySlashLARPar)xP;
        return Factory.CreatePySlashLARParMatcher
        (
        );
    }

    /// <summary>
    /// The no-default sequence comes first, then the required SlashCommaOrSlash node, in the order
    /// the factory takes them.
    /// </summary>
    public virtual IMatcher PrepareSlashNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PySlashNoDefault)xP;
        return Factory.CreatePySlashNoDefaultMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsNoDefault, ctxt), 
            PrepareTypeMatcher(xTarget.SlashCommaOrSlash, ctxt)
        );
    }

    /// <summary>
    /// There are two sequences, no-default then with-default, followed by the SlashCommaOrSlash
    /// node, giving three positional arguments in total.
    /// </summary>
    public virtual IMatcher PrepareSlashWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PySlashWithDefault)xP;
        return Factory.CreatePySlashWithDefaultMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsNoDefault, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsWithDefault, ctxt), 
            PrepareTypeMatcher(xTarget.SlashCommaOrSlash, ctxt)
        );
    }

    /// <summary>
    /// This wraps the single StarExpr child in a matcher.
    /// </summary>
    public virtual IMatcher PrepareStarAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarAnnotation)xP;
        return Factory.CreatePyStarAnnotationMatcher
        ( 
            PrepareTypeMatcher(xTarget.StarExpr, ctxt)
        );
    }

    /// <summary>
    /// The only child is Kwds, which is required here. The StarEtc variants below treat Kwds as
    /// optional.
    /// </summary>
    public virtual IMatcher PrepareStarEtcKwdsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarEtcKwds)xP;
        return Factory.CreatePyStarEtcKwdsMatcher
        ( 
            PrepareTypeMatcher(xTarget.Kwds, ctxt)
        );
    }

    /// <summary>
    /// This has no leading single parameter, only the ParamMaybeDefault sequence plus an optional
    /// Kwds. If Kwds is absent, the option helper receives null.
    /// </summary>
    public virtual IMatcher PrepareStarEtcMaybeDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarEtcMaybeDefault)xP;
        return Factory.CreatePyStarEtcMaybeDefaultMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamMaybeDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.Kwds.HasValue  ? PrepareTypeMatcher(xTarget.Kwds.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This starts with one required ParamNoDefault, then the ParamsMaybeDefault sequence, then an
    /// optional Kwds.
    /// </summary>
    public virtual IMatcher PrepareStarEtcNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarEtcNoDefault)xP;
        return Factory.CreatePyStarEtcNoDefaultMatcher
        ( 
            PrepareTypeMatcher(xTarget.ParamNoDefault, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsMaybeDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.Kwds.HasValue  ? PrepareTypeMatcher(xTarget.Kwds.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// The structure matches the no-default StarEtc, but the first slot is built from
    /// ParamNoDefStarAnnotation instead of ParamNoDefault.
    /// </summary>
    public virtual IMatcher PrepareStarEtcNoDefaultStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarEtcNoDefaultStar)xP;
        return Factory.CreatePyStarEtcNoDefaultStarMatcher
        ( 
            PrepareTypeMatcher(xTarget.ParamNoDefStarAnnotation, ctxt), 
            PrepareCompoundSequenceTypeMatcher(xTarget.ParamsMaybeDefault, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.Kwds.HasValue  ? PrepareTypeMatcher(xTarget.Kwds.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// The only child is an optional TypeComment, so a node without one still produces a matcher,
    /// built from (true, null).
    /// </summary>
    public virtual IMatcher PrepareTypeCommentSuffixCommaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyTypeCommentSuffixComma)xP;
        return Factory.CreatePyTypeCommentSuffixCommaMatcher
        ( 
            PrepareOptionTypeMatcher(true, xTarget.TypeComment.HasValue  ? PrepareTypeMatcher(xTarget.TypeComment.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// Identical in body to the comma suffix. Only the node type checked by the cast and the
    /// factory method differ.
    /// </summary>
    public virtual IMatcher PrepareTypeCommentSuffixSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyTypeCommentSuffixSingle)xP;
        return Factory.CreatePyTypeCommentSuffixSingleMatcher
        ( 
            PrepareOptionTypeMatcher(true, xTarget.TypeComment.HasValue  ? PrepareTypeMatcher(xTarget.TypeComment.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// AssignOperator is prepared as an atom value, so the operator itself is part of what the
    /// matcher holds.
    /// </summary>
    public virtual IMatcher PrepareAugAssignMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAugAssign)xP;
        return Factory.CreatePyAugAssignMatcher
        ( 
            PrepareAtomValueMatcher(xTarget.AssignOperator, ctxt)
        );
    }

    /// <summary>
    /// The optional BackSlash is prepared before the required Expr, and the argument order follows
    /// that same sequence.
    /// </summary>
    public virtual IMatcher PrepareCommaExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyCommaExpr)xP;
        return Factory.CreatePyCommaExprMatcher
        ( 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash.Value, ctxt)  : null), 
            PrepareTypeMatcher(xTarget.Expr, ctxt)
        );
    }

    /// <summary>
    /// This has one required child, read from the AnnottatedRhs member as it is named on the node
    /// type.
    /// </summary>
    public virtual IMatcher PrepareAssignAnnotatedRhsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignAnnotatedRhs)xP;
        return Factory.CreatePyAssignAnnotatedRhsMatcher
        ( 
            PrepareTypeMatcher(xTarget.AnnottatedRhs, ctxt)
        );
    }

    /// <summary>
    /// All three children are required. In order they are the single target, the AugAssign node and
    /// Annotated.
    /// </summary>
    public virtual IMatcher PrepareAssignAugAssignMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignAugAssign)xP;
        return Factory.CreatePyAssignAugAssignMatcher
        ( 
            PrepareTypeMatcher(xTarget.SingleTarget, ctxt), 
            PrepareTypeMatcher(xTarget.AugAssign, ctxt), 
            PrepareTypeMatcher(xTarget.Annotated, ctxt)
        );
    }

    /// <summary>
    /// This takes four arguments. Name is an atom and TypeHint is required. The BackSlash atom and
    /// the AssignAnnotatedRhs node are each optional, and each can be absent independently of the
    /// other.
    /// </summary>
    public virtual IMatcher PrepareAssignNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignName)xP;
        return Factory.CreatePyAssignNameMatcher
        ( 
            PrepareAtomValueMatcher(xTarget.Name, ctxt), 
            PrepareTypeMatcher(xTarget.TypeHint, ctxt), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash.Value, ctxt)  : null), 
            PrepareOptionTypeMatcher(true, xTarget.AssignAnnotatedRhs.HasValue  ? PrepareTypeMatcher(xTarget.AssignAnnotatedRhs.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This is the same as the name form but with a SingleTarget node in place of the Name atom,
    /// and with no BackSlash slot.
    /// </summary>
    public virtual IMatcher PrepareAssignSingleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignSingle)xP;
        return Factory.CreatePyAssignSingleMatcher
        ( 
            PrepareTypeMatcher(xTarget.SingleTarget, ctxt), 
            PrepareTypeMatcher(xTarget.TypeHint, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.AssignAnnotatedRhs.HasValue  ? PrepareTypeMatcher(xTarget.AssignAnnotatedRhs.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This mirrors the single-target form, using SingleSubscrptAttributeTarget as the first child.
    /// </summary>
    public virtual IMatcher PrepareAssignSingleSubsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignSingleSubs)xP;
        return Factory.CreatePyAssignSingleSubsMatcher
        ( 
            PrepareTypeMatcher(xTarget.SingleSubscrptAttributeTarget, ctxt), 
            PrepareTypeMatcher(xTarget.TypeHint, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.AssignAnnotatedRhs.HasValue  ? PrepareTypeMatcher(xTarget.AssignAnnotatedRhs.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// The StarTargetsAssign children form a sequence prepared as compounds, followed by the
    /// required AnnotatedRhs.
    /// </summary>
    public virtual IMatcher PrepareAssignStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssignStar)xP;
        return Factory.CreatePyAssignStarMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.StarTargetsAssign, ctxt), 
            PrepareTypeMatcher(xTarget.AnnotatedRhs, ctxt)
        );
    }

    /// <summary>
    /// The two BackSlash options are tested separately, so either, both or neither may be present.
    /// For example, with only BackSlash2 present, the factory gets (targets, option(false, null),
    /// option(false, atom)).
    /// </summary>
    public virtual IMatcher PrepareStarTargetsAssignMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyStarTargetsAssign)xP;
        return Factory.CreatePyStarTargetsAssignMatcher
        ( 
            PrepareTypeMatcher(xTarget.StarTargets, ctxt), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash1.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash1.Value, ctxt)  : null), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash2.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash2.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// Both optional BackSlash atoms come before the required Name, which is the reverse of the
    /// target-first layout of the star-targets form.
    /// </summary>
    public virtual IMatcher PrepareAsNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAsName)xP;
        return Factory.CreatePyAsNameMatcher
        ( 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash1.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash1.Value, ctxt)  : null), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash2.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash2.Value, ctxt)  : null), 
            PrepareAtomValueMatcher(xTarget.Name, ctxt)
        );
    }

    /// <summary>
    /// ExprAsName is optional here, so a bare clause passes (true, null). The body is always
    /// required.
    /// </summary>
    public virtual IMatcher PrepareExceptMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyExcept)xP;
        return Factory.CreatePyExceptMatcher
        ( 
            PrepareOptionTypeMatcher(true, xTarget.ExprAsName.HasValue  ? PrepareTypeMatcher(xTarget.ExprAsName.Value, ctxt)  : null), 
            PrepareTypeMatcher(xTarget.Body, ctxt)
        );
    }

    /// <summary>
    /// The Excepts sequence is followed by Else and Finally, each wrapped separately. A node with
    /// only Finally gives null for the Else slot and a matcher for the Finally slot.
    /// </summary>
    public virtual IMatcher PrepareExceptsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyExcepts)xP;
        return Factory.CreatePyExceptsMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.Excepts, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.Else.HasValue  ? PrepareTypeMatcher(xTarget.Else.Value, ctxt)  : null), 
            PrepareOptionTypeMatcher(true, xTarget.Finally.HasValue  ? PrepareTypeMatcher(xTarget.Finally.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// Unlike PrepareExceptMatcher, ExprAsName is required here, so it goes straight through
    /// PrepareTypeMatcher with no option wrapper.
    /// </summary>
    public virtual IMatcher PrepareExceptStarBlockMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyExceptStarBlock)xP;
        return Factory.CreatePyExceptStarBlockMatcher
        ( 
            PrepareTypeMatcher(xTarget.ExprAsName, ctxt), 
            PrepareTypeMatcher(xTarget.Body, ctxt)
        );
    }

    /// <summary>
    /// Expr is required, and the AsName node is optional.
    /// </summary>
    public virtual IMatcher PrepareExprAsNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyExprAsName)xP;
        return Factory.CreatePyExprAsNameMatcher
        ( 
            PrepareTypeMatcher(xTarget.Expr, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.AsName.HasValue  ? PrepareTypeMatcher(xTarget.AsName.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// The single Punctuator atom is the only thing matched.
    /// </summary>
    public virtual IMatcher PrepareDotOrEllipsisMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyDotOrEllipsis)xP;
        return Factory.CreatePyDotOrEllipsisMatcher
        ( 
            PrepareAtomValueMatcher(xTarget.Punctuator, ctxt)
        );
    }

    /// <summary>
    /// DottedName is required, and Alias is an optional node.
    /// </summary>
    public virtual IMatcher PrepareDottedAsNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyDottedAsName)xP;
        return Factory.CreatePyDottedAsNameMatcher
        ( 
            PrepareTypeMatcher(xTarget.DottedName, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.Alias.HasValue  ? PrepareTypeMatcher(xTarget.Alias.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This is the only method here that uses PrepareSequenceTypeMatcher instead of the compound
    /// sequence helper, since Names is prepared as a plain sequence.
    /// </summary>
    public virtual IMatcher PrepareDottedNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyDottedName)xP;
        return Factory.CreatePyDottedNameMatcher
        ( 
            PrepareSequenceTypeMatcher(xTarget.Names, ctxt)
        );
    }

    /// <summary>
    /// The leading BackSlash is an optional atom, Name is a required atom and AsName is an optional
    /// node.
    /// </summary>
    public virtual IMatcher PrepareImportFromAsNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromAsName)xP;
        return Factory.CreatePyImportFromAsNameMatcher
        ( 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash.Value, ctxt)  : null), 
            PrepareAtomValueMatcher(xTarget.Name, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.AsName.HasValue  ? PrepareTypeMatcher(xTarget.AsName.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This wraps the sequence of import entries as compounds.
    /// </summary>
    public virtual IMatcher PrepareImportFromAsNamesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromAsNames)xP;
        return Factory.CreatePyImportFromAsNamesMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.ImportFromAsNames, ctxt)
        );
    }

    /// <summary>
    /// This holds a single ImportFromAsNames node, prepared as a required child.
    /// </summary>
    public virtual IMatcher PrepareImportFromAsNameSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromAsNameSeq)xP;
        return Factory.CreatePyImportFromAsNameSeqMatcher
        ( 
            PrepareTypeMatcher(xTarget.ImportFromAsNames, ctxt)
        );
    }

    /// <summary>
    /// The trailing Comma is an optional atom, so it takes the false flag, like BackSlash does.
    /// </summary>
    public virtual IMatcher PrepareImportFromAsNamesPSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromAsNamesPSeq)xP;
        return Factory.CreatePyImportFromAsNamesPSeqMatcher
        ( 
            PrepareTypeMatcher(xTarget.ImportFromAsNames, ctxt), 
            PrepareOptionTypeMatcher(false, xTarget.Comma.HasValue  ? PrepareAtomValueMatcher(xTarget.Comma.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// There are no children to prepare, and the matcher is built from the node kind alone.
    /// </summary>
    public virtual IMatcher PrepareImportFromAsStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromAsStar)xP;
        return Factory.CreatePyImportFromAsStarMatcher
        (
        );
    }

    /// <summary>
    /// The DotOrEllipsis sequence comes before the required ImportFromTargets node.
    /// </summary>
    public virtual IMatcher PrepareImportFromDotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromDot)xP;
        return Factory.CreatePyImportFromDotMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.DotOrEllipsis, ctxt), 
            PrepareTypeMatcher(xTarget.ImportFromTargets, ctxt)
        );
    }

    /// <summary>
    /// This extends the dot form with a DottedName and an optional BackSlash, placed between the
    /// dots and the targets, for four arguments in total.
    /// </summary>
    public virtual IMatcher PrepareImportFromDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportFromDotName)xP;
        return Factory.CreatePyImportFromDotNameMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.DotOrEllipsis, ctxt), 
            PrepareTypeMatcher(xTarget.DottedName, ctxt), 
            PrepareOptionTypeMatcher(false, xTarget.BackSlash.HasValue  ? PrepareAtomValueMatcher(xTarget.BackSlash.Value, ctxt)  : null), 
            PrepareTypeMatcher(xTarget.ImportFromTargets, ctxt)
        );
    }

    /// <summary>
    /// The DottedAsNames list is the only child, prepared as a compound sequence.
    /// </summary>
    public virtual IMatcher PrepareImportNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyImportName)xP;
        return Factory.CreatePyImportNameMatcher
        ( 
            PrepareCompoundSequenceTypeMatcher(xTarget.DottedAsNames, ctxt)
        );
    }

    /// <summary>
    /// Expr is required, and the CommaExpr node is optional.
    /// </summary>
    public virtual IMatcher PrepareAssertStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyAssertStat)xP;
        return Factory.CreatePyAssertStatMatcher
        ( 
            PrepareTypeMatcher(xTarget.Expr, ctxt), 
            PrepareOptionTypeMatcher(true, xTarget.CommaExpr.HasValue  ? PrepareTypeMatcher(xTarget.CommaExpr.Value, ctxt)  : null)
        );
    }

    /// <summary>
    /// This node has no children, so the cast is the only use of xP.
    /// </summary>
    public virtual IMatcher PrepareBreakMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyBreak)xP;
        return Factory.CreatePyBreakMatcher
        (
        );
    }

    /// <summary>
    /// No child matchers are built, so the factory call takes no arguments.
    /// </summary>
    public virtual IMatcher PrepareCommentStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyCommentStat)xP;
        return Factory.CreatePyCommentStatMatcher
        (
        );
    }

    /// <summary>
    /// This is the same empty pattern as the break and comment-statement methods.
    /// </summary>
    public virtual IMatcher PrepareContinueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyContinue)xP;
        return Factory.CreatePyContinueMatcher
        (
        );
    }

    /// <summary>
    /// The only child is a required Targets node.
    /// </summary>
    public virtual IMatcher PrepareDelStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyDelStat)xP;
        return Factory.CreatePyDelStatMatcher
        ( 
            PrepareTypeMatcher(xTarget.Targets, ctxt)
        );
    }

    /// <summary>
    /// This has no children, and the matcher is determined only by the type check in the cast.
    /// </summary>
    public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xTarget  = (PyEmptyStat)xP;
        return Factory.CreatePyEmptyStatMatcher
        (
        );
    }
}
