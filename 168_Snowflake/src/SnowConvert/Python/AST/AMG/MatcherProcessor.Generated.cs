/*
 * Turns a Python syntax-tree node that serves as a pattern into a matcher object. Each
 * Prepare…Matcher method casts the incoming ICompound to one concrete Py node type, builds a
 * sub-matcher for every child field, and passes them in field order to the matching
 * Factory.CreatePy…Matcher call. Required compound children go through PrepareTypeMatcher, while
 * names, commas, backslashes and async markers go through PrepareAtomValueMatcher, and lists of
 * children go through PrepareCompoundSequenceTypeMatcher. Optional children are checked with
 * HasValue and wrapped by PrepareOptionTypeMatcher, which receives null when the child is absent.
 * The same prepare context flows into every child call, and every method is virtual, so a derived
 * processor can replace how one node kind is prepared.
 */
namespace Snowflake.SnowConvert.Python.AST.AMG;


public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// The node must be a PyBMaybeSeqPattern. Any other ICompound makes the cast throw
    /// InvalidCastException before any matcher is built, and the same holds for every method below
    /// with its own node type.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBMaybeSeqPatternMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The flag passed to PrepareOptionTypeMatcher is true because the optional child is a
        // compound prepared with PrepareTypeMatcher. Everywhere in this class, atom children pair
        // with false instead. When MaybeSequencePattern is absent, .Value is never read, so no
        // child matcher is prepared and the option matcher gets null.
        return Factory.CreatePyBMaybeSeqPatternMatcher(PrepareOptionTypeMatcher(true, ((PyBMaybeSeqPattern)xP).MaybeSequencePattern.HasValue ? PrepareTypeMatcher(((PyBMaybeSeqPattern)xP).MaybeSequencePattern.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePOpenSeqPatternMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This has the same shape as the maybe-sequence case: an absent OpenSequencePattern yields
        // an option matcher built over null rather than a call into PrepareTypeMatcher.
        return Factory.CreatePyPOpenSeqPatternMatcher(PrepareOptionTypeMatcher(true, ((PyPOpenSeqPattern)xP).OpenSequencePattern.HasValue ? PrepareTypeMatcher(((PyPOpenSeqPattern)xP).OpenSequencePattern.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStarCapturePatternMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // CapturePattern is required, so its matcher is prepared unconditionally and no option
        // wrapper is involved.
        return Factory.CreatePyStarCapturePatternMatcher(PrepareTypeMatcher(((PyStarCapturePattern)xP).CapturePattern, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStarWildcardMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The cast still requires the node to be a PyStarWildcard and throws for any other type,
        // although the resulting matcher takes no child matchers.
        var x = (PyStarWildcard)xP;
        return Factory.CreatePyStarWildcardMatcher();
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBlockMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Stats holds a list of statements, so it is prepared as one sequence matcher rather than
        // through PrepareTypeMatcher. PrepareProgramMatcher handles its own Stats the same way.
        return Factory.CreatePyBlockMatcher(PrepareCompoundSequenceTypeMatcher(((PyBlock)xP).Stats, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColonExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // A colon expression with no Expr still produces a matcher, with the option slot built
        // over null.
        return Factory.CreatePyColonExprMatcher(PrepareOptionTypeMatcher(true, ((PyColonExpr)xP).Expr.HasValue ? PrepareTypeMatcher(((PyColonExpr)xP).Expr.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDecoratorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyDecoratorMatcher(PrepareTypeMatcher(((PyDecorator)xP).NamedExpr, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDecoratorsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Decorator is the list of individual decorators, so the whole list becomes a single
        // sequence matcher.
        return Factory.CreatePyDecoratorsMatcher(PrepareCompoundSequenceTypeMatcher(((PyDecorators)xP).Decorator, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareProgramMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyProgramMatcher(PrepareCompoundSequenceTypeMatcher(((PyProgram)xP).Stats, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceColonMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Each of the three slice parts is optional and wrapped on its own, so positions stay
        // fixed. For example, a node with Expr1 and ColonExpr present but Expr2 absent yields
        // option matchers over (matcher, null, matcher) in that order. The second factory argument
        // therefore still stands for Expr2 even when it is missing.
        return Factory.CreatePySliceColonMatcher(PrepareOptionTypeMatcher(true, ((PySliceColon)xP).Expr1.HasValue ? PrepareTypeMatcher(((PySliceColon)xP).Expr1.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PySliceColon)xP).Expr2.HasValue ? PrepareTypeMatcher(((PySliceColon)xP).Expr2.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PySliceColon)xP).ColonExpr.HasValue ? PrepareTypeMatcher(((PySliceColon)xP).ColonExpr.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePySliceExprMatcher(PrepareTypeMatcher(((PySliceExpr)xP).NamedExpr, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceExprSliceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePySliceExprSliceMatcher(PrepareTypeMatcher(((PySliceExprSlice)xP).Slice, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceMultipleMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Two kinds of child meet here. SliceSequence becomes a sequence matcher, while the
        // optional trailing Comma is an atom, so its option wrapper gets false and its value goes
        // through PrepareAtomValueMatcher.
        return Factory.CreatePySliceMultipleMatcher(PrepareCompoundSequenceTypeMatcher(((PySliceMultiple)xP).SliceSequence, ctxt), PrepareOptionTypeMatcher(false, ((PySliceMultiple)xP).Comma.HasValue ? PrepareAtomValueMatcher(((PySliceMultiple)xP).Comma.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceSingleMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePySliceSingleMatcher(PrepareTypeMatcher(((PySliceSingle)xP).Slice, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSliceStarredMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePySliceStarredMatcher(PrepareTypeMatcher(((PySliceStarred)xP).StarredExpr, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAnnotatedStarsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyAnnotatedStarsMatcher(PrepareTypeMatcher(((PyAnnotatedStars)xP).StarExprs, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAnnotatedYieldMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyAnnotatedYieldMatcher(PrepareTypeMatcher(((PyAnnotatedYield)xP).YieldExpr, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrowExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The optional BackSlash atom matcher comes first and the required TypeHint matcher
        // second. This order must match the parameter order of CreatePyArrowExprMatcher.
        return Factory.CreatePyArrowExprMatcher(PrepareOptionTypeMatcher(false, ((PyArrowExpr)xP).BackSlash.HasValue ? PrepareAtomValueMatcher(((PyArrowExpr)xP).BackSlash.Value, ctxt) : null), PrepareTypeMatcher(((PyArrowExpr)xP).TypeHint, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFuncDefMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Eight child matchers are built left to right, in factory parameter order: optional
        // Decorators, optional Async atom, required Name atom, optional Params, optional
        // ArrowExpr, optional BackSlash atom, optional FuncTypeComment and required Block. Each
        // optional one keeps its slot with a null-backed option matcher when absent, so reordering
        // arguments would pair matchers with the wrong parameters.
        return Factory.CreatePyFuncDefMatcher(PrepareOptionTypeMatcher(true, ((PyFuncDef)xP).Decorators.HasValue ? PrepareTypeMatcher(((PyFuncDef)xP).Decorators.Value, ctxt) : null), PrepareOptionTypeMatcher(false, ((PyFuncDef)xP).Async.HasValue ? PrepareAtomValueMatcher(((PyFuncDef)xP).Async.Value, ctxt) : null), PrepareAtomValueMatcher(((PyFuncDef)xP).Name, ctxt), PrepareOptionTypeMatcher(true, ((PyFuncDef)xP).Params.HasValue ? PrepareTypeMatcher(((PyFuncDef)xP).Params.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyFuncDef)xP).ArrowExpr.HasValue ? PrepareTypeMatcher(((PyFuncDef)xP).ArrowExpr.Value, ctxt) : null), PrepareOptionTypeMatcher(false, ((PyFuncDef)xP).BackSlash.HasValue ? PrepareAtomValueMatcher(((PyFuncDef)xP).BackSlash.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyFuncDef)xP).FuncTypeComment.HasValue ? PrepareTypeMatcher(((PyFuncDef)xP).FuncTypeComment.Value, ctxt) : null), PrepareTypeMatcher(((PyFuncDef)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareElifStatElifMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // All three children are required and prepared with PrepareTypeMatcher, including the
        // following ElifStat. PrepareElifStatElseMatcher differs only in treating its trailing
        // Else as optional.
        return Factory.CreatePyElifStatElifMatcher(PrepareTypeMatcher(((PyElifStatElif)xP).NamedExpr, ctxt), PrepareTypeMatcher(((PyElifStatElif)xP).Block, ctxt), PrepareTypeMatcher(((PyElifStatElif)xP).ElifStat, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareElifStatElseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // When this elif has no else branch, the third argument is an option matcher over null.
        return Factory.CreatePyElifStatElseMatcher(PrepareTypeMatcher(((PyElifStatElse)xP).NamedExpr, ctxt), PrepareTypeMatcher(((PyElifStatElse)xP).Block, ctxt), PrepareOptionTypeMatcher(true, ((PyElifStatElse)xP).Else.HasValue ? PrepareTypeMatcher(((PyElifStatElse)xP).Else.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareElseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyElseMatcher(PrepareTypeMatcher(((PyElse)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIfElifMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This mirrors PrepareElifStatElifMatcher: condition, block and the following ElifStat are
        // all required.
        return Factory.CreatePyIfElifMatcher(PrepareTypeMatcher(((PyIfElif)xP).NamedExpr, ctxt), PrepareTypeMatcher(((PyIfElif)xP).Block, ctxt), PrepareTypeMatcher(((PyIfElif)xP).ElifStat, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIfElseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This mirrors PrepareElifStatElseMatcher: condition and block are required, and the Else
        // branch is optional and null-backed when missing.
        return Factory.CreatePyIfElseMatcher(PrepareTypeMatcher(((PyIfElse)xP).NamedExpr, ctxt), PrepareTypeMatcher(((PyIfElse)xP).Block, ctxt), PrepareOptionTypeMatcher(true, ((PyIfElse)xP).Else.HasValue ? PrepareTypeMatcher(((PyIfElse)xP).Else.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClassDefMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Name is an atom and always required. Decorators and TailArguments are optional
        // compounds, and Block is required.
        return Factory.CreatePyClassDefMatcher(PrepareOptionTypeMatcher(true, ((PyClassDef)xP).Decorators.HasValue ? PrepareTypeMatcher(((PyClassDef)xP).Decorators.Value, ctxt) : null), PrepareAtomValueMatcher(((PyClassDef)xP).Name, ctxt), PrepareOptionTypeMatcher(true, ((PyClassDef)xP).TailArguments.HasValue ? PrepareTypeMatcher(((PyClassDef)xP).TailArguments.Value, ctxt) : null), PrepareTypeMatcher(((PyClassDef)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Seven matchers in this order: optional Async atom, required StarTargets, optional
        // BackSlash atom, required StarExprs, optional TypeComment, required Body and optional
        // Else. Atom options get false and compound options get true, as elsewhere.
        return Factory.CreatePyForMatcher(PrepareOptionTypeMatcher(false, ((PyFor)xP).Async.HasValue ? PrepareAtomValueMatcher(((PyFor)xP).Async.Value, ctxt) : null), PrepareTypeMatcher(((PyFor)xP).StarTargets, ctxt), PrepareOptionTypeMatcher(false, ((PyFor)xP).BackSlash.HasValue ? PrepareAtomValueMatcher(((PyFor)xP).BackSlash.Value, ctxt) : null), PrepareTypeMatcher(((PyFor)xP).StarExprs, ctxt), PrepareOptionTypeMatcher(true, ((PyFor)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyFor)xP).TypeComment.Value, ctxt) : null), PrepareTypeMatcher(((PyFor)xP).Body, ctxt), PrepareOptionTypeMatcher(true, ((PyFor)xP).Else.HasValue ? PrepareTypeMatcher(((PyFor)xP).Else.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWhileMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Condition and Body are required, and only the Else branch may be absent.
        return Factory.CreatePyWhileMatcher(PrepareTypeMatcher(((PyWhile)xP).Condition, ctxt), PrepareTypeMatcher(((PyWhile)xP).Body, ctxt), PrepareOptionTypeMatcher(true, ((PyWhile)xP).Else.HasValue ? PrepareTypeMatcher(((PyWhile)xP).Else.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFinallyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyFinallyMatcher(PrepareTypeMatcher(((PyFinally)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTryExceptsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Excepts is a list and becomes a sequence matcher. Else and Finally are wrapped
        // independently, so all four present/absent combinations produce a four-argument call.
        return Factory.CreatePyTryExceptsMatcher(PrepareTypeMatcher(((PyTryExcepts)xP).Body, ctxt), PrepareCompoundSequenceTypeMatcher(((PyTryExcepts)xP).Excepts, ctxt), PrepareOptionTypeMatcher(true, ((PyTryExcepts)xP).Else.HasValue ? PrepareTypeMatcher(((PyTryExcepts)xP).Else.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyTryExcepts)xP).Finally.HasValue ? PrepareTypeMatcher(((PyTryExcepts)xP).Finally.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTryExceptStarMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This builds the same four matchers as PrepareTryExceptsMatcher from the same field
        // layout. Only the node type and the factory method differ.
        return Factory.CreatePyTryExceptStarMatcher(PrepareTypeMatcher(((PyTryExceptStar)xP).Body, ctxt), PrepareCompoundSequenceTypeMatcher(((PyTryExceptStar)xP).Excepts, ctxt), PrepareOptionTypeMatcher(true, ((PyTryExceptStar)xP).Else.HasValue ? PrepareTypeMatcher(((PyTryExceptStar)xP).Else.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyTryExceptStar)xP).Finally.HasValue ? PrepareTypeMatcher(((PyTryExceptStar)xP).Finally.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTryFinallyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Unlike the two try-except forms, Finally is required here and prepared directly with no
        // option wrapper.
        return Factory.CreatePyTryFinallyMatcher(PrepareTypeMatcher(((PyTryFinally)xP).Body, ctxt), PrepareTypeMatcher(((PyTryFinally)xP).Finally, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsStarTargetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // StarTarget is required, so this always yields a single child matcher.
        return Factory.CreatePyAsStarTargetMatcher(PrepareTypeMatcher(((PyAsStarTarget)xP).StarTarget, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithCommaMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This takes an optional Async atom, a sequence over WithItem, an optional TypeComment
        // compound and a required Block, in that order.
        return Factory.CreatePyWithCommaMatcher(PrepareOptionTypeMatcher(false, ((PyWithComma)xP).Async.HasValue ? PrepareAtomValueMatcher(((PyWithComma)xP).Async.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(((PyWithComma)xP).WithItem, ctxt), PrepareOptionTypeMatcher(true, ((PyWithComma)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyWithComma)xP).TypeComment.Value, ctxt) : null), PrepareTypeMatcher(((PyWithComma)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithItemMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Expr is required. StarTarget is optional and null-backed when the with item has no
        // target.
        return Factory.CreatePyWithItemMatcher(PrepareTypeMatcher(((PyWithItem)xP).Expr, ctxt), PrepareOptionTypeMatcher(true, ((PyWithItem)xP).StarTarget.HasValue ? PrepareTypeMatcher(((PyWithItem)xP).StarTarget.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithParMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This has the same layout as PrepareWithCommaMatcher, except the third slot is an
        // optional trailing Comma atom, prepared with false and PrepareAtomValueMatcher, instead
        // of a TypeComment.
        return Factory.CreatePyWithParMatcher(PrepareOptionTypeMatcher(false, ((PyWithPar)xP).Async.HasValue ? PrepareAtomValueMatcher(((PyWithPar)xP).Async.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(((PyWithPar)xP).WithItem, ctxt), PrepareOptionTypeMatcher(false, ((PyWithPar)xP).Comma.HasValue ? PrepareAtomValueMatcher(((PyWithPar)xP).Comma.Value, ctxt) : null), PrepareTypeMatcher(((PyWithPar)xP).Block, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAnnotationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyAnnotationMatcher(PrepareTypeMatcher(((PyAnnotation)xP).TypeHint, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        return Factory.CreatePyDefaultMatcher(PrepareTypeMatcher(((PyDefault)xP).Expr, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareKwdsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Only the ParamNoDefault child is prepared, and it is required.
        return Factory.CreatePyKwdsMatcher(PrepareTypeMatcher(((PyKwds)xP).ParamNoDefault, ctxt));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Name is a required atom. BackSlash is an optional atom (false), and Annotation is an
        // optional compound (true).
        return Factory.CreatePyParamMatcher(PrepareAtomValueMatcher(((PyParam)xP).Name, ctxt), PrepareOptionTypeMatcher(false, ((PyParam)xP).BackSlash.HasValue ? PrepareAtomValueMatcher(((PyParam)xP).BackSlash.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyParam)xP).Annotation.HasValue ? PrepareTypeMatcher(((PyParam)xP).Annotation.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamMaybeDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Param is required. Default and TypeComment are optional and wrapped separately, so a
        // parameter without a default still passes three matchers.
        return Factory.CreatePyParamMaybeDefaultMatcher(PrepareTypeMatcher(((PyParamMaybeDefault)xP).Param, ctxt), PrepareOptionTypeMatcher(true, ((PyParamMaybeDefault)xP).Default.HasValue ? PrepareTypeMatcher(((PyParamMaybeDefault)xP).Default.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyParamMaybeDefault)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamMaybeDefault)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamMaybeDefaultCommaMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This uses the same three children as PrepareParamMaybeDefaultMatcher. Only the node type
        // and the factory call differ.
        return Factory.CreatePyParamMaybeDefaultCommaMatcher(PrepareTypeMatcher(((PyParamMaybeDefaultComma)xP).Param, ctxt), PrepareOptionTypeMatcher(true, ((PyParamMaybeDefaultComma)xP).Default.HasValue ? PrepareTypeMatcher(((PyParamMaybeDefaultComma)xP).Default.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyParamMaybeDefaultComma)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamMaybeDefaultComma)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamNoDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Param is required, and TypeComment is optional.
        return Factory.CreatePyParamNoDefaultMatcher(PrepareTypeMatcher(((PyParamNoDefault)xP).Param, ctxt), PrepareOptionTypeMatcher(true, ((PyParamNoDefault)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamNoDefault)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamNoDefaultCommaMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This matches PrepareParamNoDefaultMatcher except that an optional BackSlash atom sits
        // between Param and TypeComment.
        return Factory.CreatePyParamNoDefaultCommaMatcher(PrepareTypeMatcher(((PyParamNoDefaultComma)xP).Param, ctxt), PrepareOptionTypeMatcher(false, ((PyParamNoDefaultComma)xP).BackSlash.HasValue ? PrepareAtomValueMatcher(((PyParamNoDefaultComma)xP).BackSlash.Value, ctxt) : null), PrepareOptionTypeMatcher(true, ((PyParamNoDefaultComma)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamNoDefaultComma)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamNoDefStarAnnotationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // ParamStarAnnotation is required, and TypeComment is optional.
        return Factory.CreatePyParamNoDefStarAnnotationMatcher(PrepareTypeMatcher(((PyParamNoDefStarAnnotation)xP).ParamStarAnnotation, ctxt), PrepareOptionTypeMatcher(true, ((PyParamNoDefStarAnnotation)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamNoDefStarAnnotation)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamNoDefStarAnnotationCommaMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // This uses the same two children as PrepareParamNoDefStarAnnotationMatcher, passed to a
        // different factory method.
        return Factory.CreatePyParamNoDefStarAnnotationCommaMatcher(PrepareTypeMatcher(((PyParamNoDefStarAnnotationComma)xP).ParamStarAnnotation, ctxt), PrepareOptionTypeMatcher(true, ((PyParamNoDefStarAnnotationComma)xP).TypeComment.HasValue ? PrepareTypeMatcher(((PyParamNoDefStarAnnotationComma)xP).TypeComment.Value, ctxt) : null));
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareParamsNoDefaultMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // Both sequences are prepared unconditionally, first ParamsNoDefault and then
        // ParamsWithDefault, before the optional StarEtc. That order must match the factory
        // parameters.
        return Factory.CreatePyParamsNoDefaultMatcher(PrepareCompoundSequenceTypeMatcher(((PyParamsNoDefault)xP).ParamsNoDefault, ctxt), PrepareCompoundSequenceTypeMatcher(((PyParamsNoDefault)xP).ParamsWithDefault, ctxt), PrepareOptionTypeMatcher(true, ((PyParamsNoDefault)xP).StarEtc.HasValue ? PrepareTypeMatcher(((PyParamsNoDefault)xP).StarEtc.Value, ctxt) : null));
    }
}
