/*
 * Turns parsed Python syntax nodes into matcher objects, with one method per node kind: slices,
 * annotated expressions, class and function definitions, if/elif/else chains, loops, try, with,
 * and the parts of parameter lists. Each method casts the incoming ICompound to its node type and
 * prepares a sub-matcher for every child. It then passes those sub-matchers in field order to the
 * matching Factory method, so the returned matcher has the same shape as the node. Required single
 * children go to PrepareTypeMatcher, child lists go to PrepareCompoundSequenceTypeMatcher, atom
 * values (Name, ClassName, Async, Comma) go to PrepareAtomValueMatcher, and optional children are
 * wrapped by PrepareOptionTypeMatcher. The one IPrepareContext is handed to every helper call, and
 * every method is virtual so a subclass can replace how a single node kind is prepared.
 */
namespace Miberia.Python.AST.AMG
{
    using Zenletia.Common.AST;    
    using Zenletia.Common.Tools.Matching;


    using Miberia.Python.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The caller must pass a PySliceMultiple, because any other node type makes the cast
        /// throw; the same holds for every method below with its own node type. Here the first
        /// slice, the rest of the slices and the optional Comma are prepared separately, so the
        /// matcher keeps the leading slice apart from the sequence.
        /// </summary>
        public virtual IMatcher PrepareSliceMultipleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySliceMultiple)xP;
            // An optional child is built in two steps. If Comma.HasValue, its value is prepared as
            // an atom and then wrapped; if not, null is wrapped and no atom matcher is made. The
            // flag passed to PrepareOptionTypeMatcher is false for every atom-valued option in
            // this class (Async, Comma) and true for every compound-valued one. Keep that pairing
            // when adding an option.
            return Factory.CreatePySliceMultipleMatcher((PrepareTypeMatcher(__xP.Slice, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.SliceSequence, ctxt)), (PrepareOptionTypeMatcher(false, __xP.Comma.HasValue ? PrepareAtomValueMatcher(__xP.Comma.Value, ctxt) : null)));
        }
        /// <summary>
        /// This method has a single required child, so the factory receives exactly one
        /// sub-matcher. The methods for annotated stars and yield, arrow expressions, else,
        /// finally, as-targets, annotations, defaults, kwds and starred-kwds nodes follow the same
        /// pattern.
        /// </summary>
        public virtual IMatcher PrepareSliceSingleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySliceSingle)xP;
            return Factory.CreatePySliceSingleMatcher((PrepareTypeMatcher(__xP.Slice, ctxt)));
        }
        public virtual IMatcher PrepareAnnotatedStarsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyAnnotatedStars)xP;
            return Factory.CreatePyAnnotatedStarsMatcher((PrepareTypeMatcher(__xP.StarExprs, ctxt)));
        }
        public virtual IMatcher PrepareAnnotatedYieldMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyAnnotatedYield)xP;
            return Factory.CreatePyAnnotatedYieldMatcher((PrepareTypeMatcher(__xP.YieldExpr, ctxt)));
        }
        /// <summary>
        /// The class name is an atom, while the inheritance list is an optional compound child. For
        /// a class written with no base list, Inheritance.HasValue is false and the factory
        /// receives PrepareOptionTypeMatcher(true, null) in the second position.
        /// </summary>
        public virtual IMatcher PrepareClassMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyClass)xP;
            return Factory.CreatePyClassMatcher((PrepareAtomValueMatcher(__xP.ClassName, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Inheritance.HasValue ? PrepareTypeMatcher(__xP.Inheritance.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Body, ctxt)));
        }
        /// <summary>
        /// The class body is only a statement sequence. The sequence helper receives the whole
        /// Statements collection, so an empty body still yields a sequence matcher rather than
        /// null.
        /// </summary>
        public virtual IMatcher PrepareClassBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyClassBody)xP;
            return Factory.CreatePyClassBodyMatcher((PrepareCompoundSequenceTypeMatcher(__xP.Statements, ctxt)));
        }
        public virtual IMatcher PrepareInheritanceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyInheritance)xP;
            return Factory.CreatePyInheritanceMatcher((PrepareCompoundSequenceTypeMatcher(__xP.SuperClasses, ctxt)));
        }
        public virtual IMatcher PrepareArrowExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyArrowExpr)xP;
            return Factory.CreatePyArrowExprMatcher((PrepareTypeMatcher(__xP.Expr, ctxt)));
        }
        /// <summary>
        /// C# evaluates arguments left to right, so the children are prepared in the order
        /// decorators, async, name, params, arrow, type comment, block. Reordering the arguments
        /// changes the order in which ctxt sees them. For example, with a plain def that has no
        /// decorators, no async and no annotations, the call prepares only Name and Block; it wraps
        /// null with true for Decorators, Params, ArrowExpr and FuncTypeComment, and with false for
        /// Async.
        /// </summary>
        public virtual IMatcher PrepareFuncDefMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyFuncDef)xP;
            return Factory.CreatePyFuncDefMatcher((PrepareOptionTypeMatcher(true, __xP.Decorators.HasValue ? PrepareTypeMatcher(__xP.Decorators.Value, ctxt) : null)), (PrepareOptionTypeMatcher(false, __xP.Async.HasValue ? PrepareAtomValueMatcher(__xP.Async.Value, ctxt) : null)), (PrepareAtomValueMatcher(__xP.Name, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Params.HasValue ? PrepareTypeMatcher(__xP.Params.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.ArrowExpr.HasValue ? PrepareTypeMatcher(__xP.ArrowExpr.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.FuncTypeComment.HasValue ? PrepareTypeMatcher(__xP.FuncTypeComment.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// An elif link that carries another link: NamedExpr and Block, plus a required ElifStat
        /// child for the rest of the chain. That child is prepared through PrepareTypeMatcher,
        /// which gives it the same treatment as any other required child.
        /// </summary>
        public virtual IMatcher PrepareElifStatElifMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyElifStatElif)xP;
            return Factory.CreatePyElifStatElifMatcher((PrepareTypeMatcher(__xP.NamedExpr, ctxt)), (PrepareTypeMatcher(__xP.Block, ctxt)), (PrepareTypeMatcher(__xP.ElifStat, ctxt)));
        }
        /// <summary>
        /// This is the last link of an elif chain. It has no required next link; only an optional
        /// Else child follows, so a chain ending without else wraps null.
        /// </summary>
        public virtual IMatcher PrepareElifStatElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyElifStatElse)xP;
            return Factory.CreatePyElifStatElseMatcher((PrepareTypeMatcher(__xP.NamedExpr, ctxt)), (PrepareTypeMatcher(__xP.Block, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Else.HasValue ? PrepareTypeMatcher(__xP.Else.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyElse)xP;
            return Factory.CreatePyElseMatcher((PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// This is the if counterpart of the elif pair above. PyIfElif requires an ElifStat chain,
        /// while PyIfElse (next method) ends with an optional Else.
        /// </summary>
        public virtual IMatcher PrepareIfElifMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyIfElif)xP;
            return Factory.CreatePyIfElifMatcher((PrepareTypeMatcher(__xP.NamedExpr, ctxt)), (PrepareTypeMatcher(__xP.Block, ctxt)), (PrepareTypeMatcher(__xP.ElifStat, ctxt)));
        }
        public virtual IMatcher PrepareIfElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyIfElse)xP;
            return Factory.CreatePyIfElseMatcher((PrepareTypeMatcher(__xP.NamedExpr, ctxt)), (PrepareTypeMatcher(__xP.Block, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Else.HasValue ? PrepareTypeMatcher(__xP.Else.Value, ctxt) : null)));
        }
        /// <summary>
        /// Unlike PrepareClassMatcher, this node keeps the base-class part as optional
        /// TailArguments and has optional Decorators. The two class shapes give two separate
        /// matcher types with different argument lists.
        /// </summary>
        public virtual IMatcher PrepareClassDefMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyClassDef)xP;
            return Factory.CreatePyClassDefMatcher((PrepareOptionTypeMatcher(true, __xP.Decorators.HasValue ? PrepareTypeMatcher(__xP.Decorators.Value, ctxt) : null)), (PrepareAtomValueMatcher(__xP.Name, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TailArguments.HasValue ? PrepareTypeMatcher(__xP.TailArguments.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// For-loops put optional and required children side by side: Async (atom), StarTargets and
        /// StarExprs (required), TypeComment (optional), Body (required) and Else (optional). Each
        /// optional one is wrapped whether or not it is present, so the factory always gets six
        /// arguments.
        /// </summary>
        public virtual IMatcher PrepareForMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyFor)xP;
            return Factory.CreatePyForMatcher((PrepareOptionTypeMatcher(false, __xP.Async.HasValue ? PrepareAtomValueMatcher(__xP.Async.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.StarTargets, ctxt)), (PrepareTypeMatcher(__xP.StarExprs, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Body, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Else.HasValue ? PrepareTypeMatcher(__xP.Else.Value, ctxt) : null)));
        }
        /// <summary>
        /// The loop condition and the body are required, and only the trailing Else is optional.
        /// </summary>
        public virtual IMatcher PrepareWhileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyWhile)xP;
            return Factory.CreatePyWhileMatcher((PrepareTypeMatcher(__xP.Condition, ctxt)), (PrepareTypeMatcher(__xP.Body, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Else.HasValue ? PrepareTypeMatcher(__xP.Else.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareFinallyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyFinally)xP;
            return Factory.CreatePyFinallyMatcher((PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// A try with except clauses. Excepts is a sequence, and both Else and Finally are
        /// optional, so a try with neither wraps null twice. PyTryFinally, below, requires its
        /// Finally instead.
        /// </summary>
        public virtual IMatcher PrepareTryExceptsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyTryExcepts)xP;
            return Factory.CreatePyTryExceptsMatcher((PrepareTypeMatcher(__xP.Body, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.Excepts, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Else.HasValue ? PrepareTypeMatcher(__xP.Else.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.Finally.HasValue ? PrepareTypeMatcher(__xP.Finally.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareTryFinallyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyTryFinally)xP;
            return Factory.CreatePyTryFinallyMatcher((PrepareTypeMatcher(__xP.Body, ctxt)), (PrepareTypeMatcher(__xP.Finally, ctxt)));
        }
        public virtual IMatcher PrepareAsStarTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyAsStarTarget)xP;
            return Factory.CreatePyAsStarTargetMatcher((PrepareTypeMatcher(__xP.StarTarget, ctxt)));
        }
        /// <summary>
        /// The with-statement form whose items are separated by commas. It carries an optional
        /// TypeComment; PyWithPar, further down, carries an optional trailing Comma atom instead.
        /// The WithItem field holds the whole item list and is prepared as a sequence.
        /// </summary>
        public virtual IMatcher PrepareWithCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyWithComma)xP;
            return Factory.CreatePyWithCommaMatcher((PrepareOptionTypeMatcher(false, __xP.Async.HasValue ? PrepareAtomValueMatcher(__xP.Async.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(__xP.WithItem, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// The target after the item expression is optional, so an item with no target yields an
        /// option matcher around null.
        /// </summary>
        public virtual IMatcher PrepareWithItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyWithItem)xP;
            return Factory.CreatePyWithItemMatcher((PrepareTypeMatcher(__xP.Expr, ctxt)), (PrepareOptionTypeMatcher(true, __xP.StarTarget.HasValue ? PrepareTypeMatcher(__xP.StarTarget.Value, ctxt) : null)));
        }
        /// <summary>
        /// The parenthesised with form. Its trailing Comma is an atom, so it is wrapped with false
        /// like Async.
        /// </summary>
        public virtual IMatcher PrepareWithParMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyWithPar)xP;
            return Factory.CreatePyWithParMatcher((PrepareOptionTypeMatcher(false, __xP.Async.HasValue ? PrepareAtomValueMatcher(__xP.Async.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(__xP.WithItem, ctxt)), (PrepareOptionTypeMatcher(false, __xP.Comma.HasValue ? PrepareAtomValueMatcher(__xP.Comma.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Block, ctxt)));
        }
        /// <summary>
        /// A smaller function-definition shape than PyFuncDef, with no decorators, async or type
        /// comment. Its optional return type is read from ReturnType rather than from an arrow
        /// child.
        /// </summary>
        public virtual IMatcher PrepareFuncDef2Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyFuncDef2)xP;
            return Factory.CreatePyFuncDef2Matcher((PrepareAtomValueMatcher(__xP.Name, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Params.HasValue ? PrepareTypeMatcher(__xP.Params.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.ReturnType.HasValue ? PrepareTypeMatcher(__xP.ReturnType.Value, ctxt) : null)), (PrepareTypeMatcher(__xP.Body, ctxt)));
        }
        public virtual IMatcher PrepareAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyAnnotation)xP;
            return Factory.CreatePyAnnotationMatcher((PrepareTypeMatcher(__xP.Expr, ctxt)));
        }
        public virtual IMatcher PrepareDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyDefault)xP;
            return Factory.CreatePyDefaultMatcher((PrepareTypeMatcher(__xP.Expr, ctxt)));
        }
        public virtual IMatcher PrepareKwdsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyKwds)xP;
            return Factory.CreatePyKwdsMatcher((PrepareTypeMatcher(__xP.ParamNoDefault, ctxt)));
        }
        /// <summary>
        /// A parameter's Name is an atom, and its Annotation is an optional compound child.
        /// </summary>
        public virtual IMatcher PrepareParamMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParam)xP;
            return Factory.CreatePyParamMatcher((PrepareAtomValueMatcher(__xP.Name, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Annotation.HasValue ? PrepareTypeMatcher(__xP.Annotation.Value, ctxt) : null)));
        }
        /// <summary>
        /// Default is optional here, while PyParamWithDefault below requires it. The Comma variant
        /// that follows has the same three children and differs only in node and matcher type.
        /// </summary>
        public virtual IMatcher PrepareParamMaybeDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamMaybeDefault)xP;
            return Factory.CreatePyParamMaybeDefaultMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Default.HasValue ? PrepareTypeMatcher(__xP.Default.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareParamMaybeDefaultCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamMaybeDefaultComma)xP;
            return Factory.CreatePyParamMaybeDefaultCommaMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareOptionTypeMatcher(true, __xP.Default.HasValue ? PrepareTypeMatcher(__xP.Default.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        /// <summary>
        /// Neither no-default form has a default to prepare. They differ only in node and matcher
        /// type, and each wraps an optional TypeComment.
        /// </summary>
        public virtual IMatcher PrepareParamNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamNoDefault)xP;
            return Factory.CreatePyParamNoDefaultMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareParamNoDefaultCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamNoDefaultComma)xP;
            return Factory.CreatePyParamNoDefaultCommaMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        /// <summary>
        /// A parameter list opens with plain parameters and continues with defaulted ones, then an
        /// optional starred tail. Both lists go through the sequence helper, so an empty list still
        /// gives a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareParamsNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamsNoDefault)xP;
            return Factory.CreatePyParamsNoDefaultMatcher((PrepareCompoundSequenceTypeMatcher(__xP.ParamsNoDefault, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.ParamsWithDefault, ctxt)), (PrepareOptionTypeMatcher(true, __xP.StarEtc.HasValue ? PrepareTypeMatcher(__xP.StarEtc.Value, ctxt) : null)));
        }
        /// <summary>
        /// This form is the same as the previous one but first prepares the slash section as a
        /// required child, ahead of the two lists.
        /// </summary>
        public virtual IMatcher PrepareParamsSlashNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamsSlashNoDefault)xP;
            return Factory.CreatePyParamsSlashNoDefaultMatcher((PrepareTypeMatcher(__xP.SlashNoDefault, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.ParamsNoDefault, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.ParamsWithDefault, ctxt)), (PrepareOptionTypeMatcher(true, __xP.StarEtc.HasValue ? PrepareTypeMatcher(__xP.StarEtc.Value, ctxt) : null)));
        }
        /// <summary>
        /// Here the slash section already holds defaulted parameters, so only the defaulted list
        /// and the optional starred tail follow it.
        /// </summary>
        public virtual IMatcher PrepareParamsSlashWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamsSlashWithDefault)xP;
            return Factory.CreatePyParamsSlashWithDefaultMatcher((PrepareTypeMatcher(__xP.SlashWithDefault, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.ParamsWithDefault, ctxt)), (PrepareOptionTypeMatcher(true, __xP.StarEtc.HasValue ? PrepareTypeMatcher(__xP.StarEtc.Value, ctxt) : null)));
        }
        /// <summary>
        /// This parameter list consists of a starred tail alone, so its StarEtc is required here
        /// rather than optional.
        /// </summary>
        public virtual IMatcher PrepareParamsStarEtcMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamsStarEtc)xP;
            return Factory.CreatePyParamsStarEtcMatcher((PrepareTypeMatcher(__xP.StarEtc, ctxt)));
        }
        public virtual IMatcher PrepareParamsWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamsWithDefault)xP;
            return Factory.CreatePyParamsWithDefaultMatcher((PrepareCompoundSequenceTypeMatcher(__xP.ParamsWithDefault, ctxt)), (PrepareOptionTypeMatcher(true, __xP.StarEtc.HasValue ? PrepareTypeMatcher(__xP.StarEtc.Value, ctxt) : null)));
        }
        /// <summary>
        /// Both Param and Default are required children, and only the TypeComment is optional.
        /// </summary>
        public virtual IMatcher PrepareParamWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamWithDefault)xP;
            return Factory.CreatePyParamWithDefaultMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareTypeMatcher(__xP.Default, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        public virtual IMatcher PrepareParamWithDefaultCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyParamWithDefaultComma)xP;
            return Factory.CreatePyParamWithDefaultCommaMatcher((PrepareTypeMatcher(__xP.Param, ctxt)), (PrepareTypeMatcher(__xP.Default, ctxt)), (PrepareOptionTypeMatcher(true, __xP.TypeComment.HasValue ? PrepareTypeMatcher(__xP.TypeComment.Value, ctxt) : null)));
        }
        /// <summary>
        /// No child is read from this node, so the factory is called without arguments and the
        /// resulting matcher has no sub-matchers. PySlashLARPar below is handled the same way.
        /// </summary>
        public virtual IMatcher PrepareSlashCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySlashComma)xP;
            return Factory.CreatePySlashCommaMatcher();
        }
        public virtual IMatcher PrepareSlashLARParMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySlashLARPar)xP;
            return Factory.CreatePySlashLARParMatcher();
        }
        /// <summary>
        /// The parameters before the slash are prepared as a sequence. SlashCommaOrSlash is then
        /// prepared as a required child, which can be one of the slash nodes handled by the two
        /// methods above.
        /// </summary>
        public virtual IMatcher PrepareSlashNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySlashNoDefault)xP;
            return Factory.CreatePySlashNoDefaultMatcher((PrepareCompoundSequenceTypeMatcher(__xP.ParamsNoDefault, ctxt)), (PrepareTypeMatcher(__xP.SlashCommaOrSlash, ctxt)));
        }
        /// <summary>
        /// This works like the no-default slash form, with a defaulted parameter list prepared
        /// between the plain parameters and the slash child.
        /// </summary>
        public virtual IMatcher PrepareSlashWithDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PySlashWithDefault)xP;
            return Factory.CreatePySlashWithDefaultMatcher((PrepareCompoundSequenceTypeMatcher(__xP.ParamsNoDefault, ctxt)), (PrepareCompoundSequenceTypeMatcher(__xP.ParamsWithDefault, ctxt)), (PrepareTypeMatcher(__xP.SlashCommaOrSlash, ctxt)));
        }
        /// <summary>
        /// This method prepares only the Kwds child. Its result is one sub-matcher, which is the
        /// matcher PrepareKwdsMatcher builds when Kwds is a PyKwds node.
        /// </summary>
        public virtual IMatcher PrepareStarEtcKwdsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var __xP = (PyStarEtcKwds)xP;
            return Factory.CreatePyStarEtcKwdsMatcher((PrepareTypeMatcher(__xP.Kwds, ctxt)));
        }
    }
}
