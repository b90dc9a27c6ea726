// Added: the factory of matchers that this part's MatcherProcessor uses (Factory.Create<X>Matcher) but that the
// first commit does not hold; written from its callers: one virtual creator per matcher class, forwarding its
// arguments, in the form of the other parts' ASTMatcherFactory classes.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Each creator from here to the end has the same shape: it is public virtual, returns
        /// IMatcher, and passes its arguments in their declared order, without checking or changing
        /// them, to the MatcherProcessor constructor of the same name minus the Create prefix. A
        /// subclass can override one creator to return a different matcher, and only callers that
        /// go through this factory instance see the change.
        /// </summary>
        public virtual IMatcher CreatePyAnnotatedStarsMatcher(IMatcher StarExprsPropMatcher)
        {
            // A new matcher object is allocated on every call and nothing is cached, so two calls
            // with the same sub-matcher return two distinct instances.
            return new MatcherProcessor.PyAnnotatedStarsMatcher(StarExprsPropMatcher);
        }

        /// <summary>
        /// The single parameter is typed only as IMatcher, so the compiler does not restrict which
        /// matcher kind is passed for YieldExprPropMatcher; any narrower expectation lives in the
        /// MatcherProcessor constructor, not here.
        /// </summary>
        public virtual IMatcher CreatePyAnnotatedYieldMatcher(IMatcher YieldExprPropMatcher)
        {
            // No null check happens in this creator, so a null YieldExprPropMatcher reaches the
            // constructor as it is.
            return new MatcherProcessor.PyAnnotatedYieldMatcher(YieldExprPropMatcher);
        }

        /// <summary>
        /// Takes only the TypeHint sub-matcher. CreatePyTypeHintMatcher further down produces
        /// matchers for the PyTypeHint node type, but the parameter accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyAnnotationMatcher(IMatcher TypeHintPropMatcher)
        {
            return new MatcherProcessor.PyAnnotationMatcher(TypeHintPropMatcher);
        }

        /// <summary>
        /// The second parameter is typed OptionMatcher rather than IMatcher. Throughout this class
        /// that type marks the BackSlash-style and other secondary children, so the signature shows
        /// which child expects that matcher kind.
        /// </summary>
        public virtual IMatcher CreatePyArgAssigExprMatcher(IMatcher AssignmentExprPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            return new MatcherProcessor.PyArgAssigExprMatcher(AssignmentExprPropMatcher, BackSlashPropMatcher);
        }

        /// <summary>
        /// Same parameter shape as CreatePyArgAssigExprMatcher and CreatePyArgStarExprMatcher: one
        /// IMatcher, then an OptionMatcher. All three compile with the same arguments, so picking
        /// the creator is what decides which node type the result is built for.
        /// </summary>
        public virtual IMatcher CreatePyArgExprExprMatcher(IMatcher ExprPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            return new MatcherProcessor.PyArgExprExprMatcher(ExprPropMatcher, BackSlashPropMatcher);
        }

        /// <summary>
        /// Third of the three PyArg creators with an identical parameter shape; swapping one for
        /// another is not caught by the compiler.
        /// </summary>
        public virtual IMatcher CreatePyArgStarExprMatcher(IMatcher StarredExprPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            return new MatcherProcessor.PyArgStarExprMatcher(StarredExprPropMatcher, BackSlashPropMatcher);
        }

        /// <summary>
        /// The first parameter is an ISeqMatcher whose type argument names the element node type,
        /// PyArgExpr, while the trailing CommaKwargsPropMatcher is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyArgsExprsMatcher(ISeqMatcher<PyArgExpr> ArgExprsPropMatcher, OptionMatcher CommaKwargsPropMatcher)
        {
            // The sequence matcher and the option matcher are forwarded positionally; their types
            // differ, so passing them in reversed order does not compile.
            return new MatcherProcessor.PyArgsExprsMatcher(ArgExprsPropMatcher, CommaKwargsPropMatcher);
        }

        /// <summary>
        /// Single-child creator for the PyArgsKwargs node; the Kwargs sub-matcher is accepted as
        /// any IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyArgsKwargsMatcher(IMatcher KwargsPropMatcher)
        {
            return new MatcherProcessor.PyArgsKwargsMatcher(KwargsPropMatcher);
        }

        /// <summary>
        /// ArgsPropMatcher comes first and CommaPropMatcher second. The constructor call is
        /// positional, so the parameter order here must match the MatcherProcessor constructor's
        /// order.
        /// </summary>
        public virtual IMatcher CreatePyArgumentsMatcher(IMatcher ArgsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyArgumentsMatcher(ArgsPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// The OptionMatcher comes before the IMatcher in this creator, the reverse of the PyArg
        /// creators above; callers using positional arguments must follow this order.
        /// </summary>
        public virtual IMatcher CreatePyArrowExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher TypeHintPropMatcher)
        {
            return new MatcherProcessor.PyArrowExprMatcher(BackSlashPropMatcher, TypeHintPropMatcher);
        }

        /// <summary>
        /// BackSlash1PropMatcher and BackSlash2PropMatcher are both OptionMatcher, so the compiler
        /// cannot catch them swapped. Named arguments at the call site keep them apart.
        /// </summary>
        public virtual IMatcher CreatePyAsNameMatcher(OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher, IMatcher NamePropMatcher)
        {
            // Three arguments forwarded in order: both BackSlash options, then the Name matcher.
            return new MatcherProcessor.PyAsNameMatcher(BackSlash1PropMatcher, BackSlash2PropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Takes the CapturePattern sub-matcher; CreatePyCapturePatternMatcher and
        /// CreatePyStarCapturePatternMatcher below also take a single IMatcher each, so the
        /// compiler treats all three as interchangeable at the call site.
        /// </summary>
        public virtual IMatcher CreatePyAsPatternCaptureTargetMatcher(IMatcher CapturePatternPropMatcher)
        {
            return new MatcherProcessor.PyAsPatternCaptureTargetMatcher(CapturePatternPropMatcher);
        }

        /// <summary>
        /// Single IMatcher for the StarTarget child. CreatePyStarTargetStarMatcher has the same
        /// signature, so the creator's name is the only thing that separates them.
        /// </summary>
        public virtual IMatcher CreatePyAsStarTargetMatcher(IMatcher StarTargetPropMatcher)
        {
            return new MatcherProcessor.PyAsStarTargetMatcher(StarTargetPropMatcher);
        }

        /// <summary>
        /// ExprPropMatcher is required as an IMatcher and CommaExprPropMatcher is an OptionMatcher;
        /// the order matches the constructor.
        /// </summary>
        public virtual IMatcher CreatePyAssertStatMatcher(IMatcher ExprPropMatcher, OptionMatcher CommaExprPropMatcher)
        {
            return new MatcherProcessor.PyAssertStatMatcher(ExprPropMatcher, CommaExprPropMatcher);
        }

        /// <summary>
        /// The parameter name is spelled AnnottatedRhsPropMatcher here, while
        /// CreatePyAssignStarMatcher uses AnnotatedRhsPropMatcher; the difference matters only to
        /// callers passing named arguments.
        /// </summary>
        public virtual IMatcher CreatePyAssignAnnotatedRhsMatcher(IMatcher AnnottatedRhsPropMatcher)
        {
            return new MatcherProcessor.PyAssignAnnotatedRhsMatcher(AnnottatedRhsPropMatcher);
        }

        /// <summary>
        /// All three parameters are plain IMatcher, so SingleTarget, AugAssign and Annotated can be
        /// passed in any order without a compile error; the positional order shown is the one the
        /// constructor receives.
        /// </summary>
        public virtual IMatcher CreatePyAssignAugAssignMatcher(IMatcher SingleTargetPropMatcher, IMatcher AugAssignPropMatcher, IMatcher AnnotatedPropMatcher)
        {
            return new MatcherProcessor.PyAssignAugAssignMatcher(SingleTargetPropMatcher, AugAssignPropMatcher, AnnotatedPropMatcher);
        }

        /// <summary>
        /// Four arguments: two IMatcher followed by two OptionMatcher. Within each pair the types
        /// are the same, so Name and TypeHint, or BackSlash and AssignAnnotatedRhs, can be swapped
        /// without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyAssignNameMatcher(IMatcher NamePropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new MatcherProcessor.PyAssignNameMatcher(NamePropMatcher, TypeHintPropMatcher, BackSlashPropMatcher, AssignAnnotatedRhsPropMatcher);
        }

        /// <summary>
        /// Has the same parameter types as CreatePyAssignSingleSubsMatcher: IMatcher, IMatcher,
        /// OptionMatcher. A call meant for one compiles against the other.
        /// </summary>
        public virtual IMatcher CreatePyAssignSingleMatcher(IMatcher SingleTargetPropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new MatcherProcessor.PyAssignSingleMatcher(SingleTargetPropMatcher, TypeHintPropMatcher, AssignAnnotatedRhsPropMatcher);
        }

        /// <summary>
        /// The first argument's name spells SingleSubscrptAttributeTarget, while
        /// CreatePySingleTargetSingleSubscriptMatcher spells SingleSubscriptAttributeTarget; the
        /// names differ but the types are the same.
        /// </summary>
        public virtual IMatcher CreatePyAssignSingleSubsMatcher(IMatcher SingleSubscrptAttributeTargetPropMatcher, IMatcher TypeHintPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new MatcherProcessor.PyAssignSingleSubsMatcher(SingleSubscrptAttributeTargetPropMatcher, TypeHintPropMatcher, AssignAnnotatedRhsPropMatcher);
        }

        /// <summary>
        /// A sequence matcher typed for PyStarTargetsAssign elements, followed by a single IMatcher
        /// for the right-hand side.
        /// </summary>
        public virtual IMatcher CreatePyAssignStarMatcher(ISeqMatcher<PyStarTargetsAssign> StarTargetsAssignPropMatcher, IMatcher AnnotatedRhsPropMatcher)
        {
            // Both arguments are forwarded unchanged; this creator does not check that the
            // sequence is non-empty.
            return new MatcherProcessor.PyAssignStarMatcher(StarTargetsAssignPropMatcher, AnnotatedRhsPropMatcher);
        }

        /// <summary>
        /// Two IMatcher parameters, Name then Expr; their shared type means a swapped call still
        /// compiles.
        /// </summary>
        public virtual IMatcher CreatePyAssignmentExprMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyAssignmentExprMatcher(NamePropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// The PyAtom creators from here to CreatePyAtomTupleMatcher each take at most one child
        /// matcher, except CreatePyAtomEllipsisMatcher, which takes none, and
        /// CreatePyAtomStringsMatcher, whose single argument is a sequence matcher.
        /// </summary>
        public virtual IMatcher CreatePyAtomDictCompMatcher(IMatcher DictCompPropMatcher)
        {
            return new MatcherProcessor.PyAtomDictCompMatcher(DictCompPropMatcher);
        }

        public virtual IMatcher CreatePyAtomDictMatcher(IMatcher DictPropMatcher)
        {
            return new MatcherProcessor.PyAtomDictMatcher(DictPropMatcher);
        }

        /// <summary>
        /// Takes no arguments, so no child can be constrained through this creator; each call still
        /// allocates a new matcher object.
        /// </summary>
        public virtual IMatcher CreatePyAtomEllipsisMatcher()
        {
            return new MatcherProcessor.PyAtomEllipsisMatcher();
        }

        /// <summary>
        /// One IMatcher for the GenExp child. The identically shaped CreatePyTPSGenExpMatcher and
        /// CreatePyTailGenExpMatcher target other node types.
        /// </summary>
        public virtual IMatcher CreatePyAtomGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new MatcherProcessor.PyAtomGenExpMatcher(GenExpPropMatcher);
        }

        /// <summary>
        /// Single-child creator for the group atom; the child matcher is forwarded as it is.
        /// </summary>
        public virtual IMatcher CreatePyAtomGroupMatcher(IMatcher GroupPropMatcher)
        {
            return new MatcherProcessor.PyAtomGroupMatcher(GroupPropMatcher);
        }

        public virtual IMatcher CreatePyAtomListCompMatcher(IMatcher ListCompPropMatcher)
        {
            return new MatcherProcessor.PyAtomListCompMatcher(ListCompPropMatcher);
        }

        public virtual IMatcher CreatePyAtomListMatcher(IMatcher ListPropMatcher)
        {
            return new MatcherProcessor.PyAtomListMatcher(ListPropMatcher);
        }

        /// <summary>
        /// The Literal sub-matcher is typed only as IMatcher, so any matcher kind can be supplied
        /// for it.
        /// </summary>
        public virtual IMatcher CreatePyAtomLiteralMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.PyAtomLiteralMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Same single-IMatcher shape as the other PyAtom creators; the compiler cannot tell apart
        /// a call meant for PyAtomLiteral or PyAtomName.
        /// </summary>
        public virtual IMatcher CreatePyAtomNameMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PyAtomNameMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreatePyAtomSetCompMatcher(IMatcher SetCompPropMatcher)
        {
            return new MatcherProcessor.PyAtomSetCompMatcher(SetCompPropMatcher);
        }

        public virtual IMatcher CreatePyAtomSetMatcher(IMatcher SetPropMatcher)
        {
            return new MatcherProcessor.PyAtomSetMatcher(SetPropMatcher);
        }

        /// <summary>
        /// The only PyAtom creator whose argument is a sequence matcher. Its element type is
        /// PyLitStringOptBackSlash, the node type that CreatePyLitStringOptBackSlashMatcher
        /// targets.
        /// </summary>
        public virtual IMatcher CreatePyAtomStringsMatcher(ISeqMatcher<PyLitStringOptBackSlash> LitStringOptBackSlashPropMatcher)
        {
            return new MatcherProcessor.PyAtomStringsMatcher(LitStringOptBackSlashPropMatcher);
        }

        /// <summary>
        /// Takes the Tuple child matcher; CreatePyTupleMatcher below builds matchers for the
        /// PyTuple node type itself.
        /// </summary>
        public virtual IMatcher CreatePyAtomTupleMatcher(IMatcher TuplePropMatcher)
        {
            return new MatcherProcessor.PyAtomTupleMatcher(TuplePropMatcher);
        }

        /// <summary>
        /// The type argument is written fully qualified, which pins it to PyName in the
        /// Snowflake.SnowConvert.Python.AST namespace whatever other type of that name might be in
        /// scope; CreatePyDottedNameMatcher writes the short form.
        /// </summary>
        public virtual IMatcher CreatePyAttrMatcher(ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyName> NamesPropMatcher)
        {
            return new MatcherProcessor.PyAttrMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// Single IMatcher for the assignment operator; the parameter is not restricted to any
        /// operator matcher type.
        /// </summary>
        public virtual IMatcher CreatePyAugAssignMatcher(IMatcher AssignOperatorPropMatcher)
        {
            return new MatcherProcessor.PyAugAssignMatcher(AssignOperatorPropMatcher);
        }

        /// <summary>
        /// Its only parameter is an OptionMatcher, so it cannot be given a plain IMatcher typed
        /// variable.
        /// </summary>
        public virtual IMatcher CreatePyBMaybeSeqPatternMatcher(OptionMatcher MaybeSequencePatternPropMatcher)
        {
            return new MatcherProcessor.PyBMaybeSeqPatternMatcher(MaybeSequencePatternPropMatcher);
        }

        /// <summary>
        /// Written with fully qualified Zenletia.Common.Tools.Matching.OptionMatcher, the same type
        /// the using directive imports. The three IMatcher parameters (left, operator, right) share
        /// one type and the two OptionMatchers share another, so swaps within either group still
        /// compile.
        /// </summary>
        public virtual IMatcher CreatePyBinaryExprMatcher(IMatcher LeftExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher, IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher, IMatcher RightExprPropMatcher)
        {
            // Five arguments forwarded strictly in declared order: left expression, first
            // backslash, operator, second backslash, right expression.
            return new MatcherProcessor.PyBinaryExprMatcher(LeftExprPropMatcher, BackSlash1PropMatcher, OperatorPropMatcher, BackSlash2PropMatcher, RightExprPropMatcher);
        }

        /// <summary>
        /// The statement sequence is typed for PyStat elements; CreatePyProgramMatcher has exactly
        /// this signature, so choosing between them is the only way to tell the compiler which node
        /// type is meant.
        /// </summary>
        public virtual IMatcher CreatePyBlockMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
        {
            return new MatcherProcessor.PyBlockMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Single Slices child; PyTPSBracedSlices and PyTailBSlices creators take a matcher of the
        /// PyBracedSlices result as their argument, but this creator itself only sees the Slices
        /// matcher.
        /// </summary>
        public virtual IMatcher CreatePyBracedSlicesMatcher(IMatcher SlicesPropMatcher)
        {
            return new MatcherProcessor.PyBracedSlicesMatcher(SlicesPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; every call returns a fresh PyBreak matcher.
        /// </summary>
        public virtual IMatcher CreatePyBreakMatcher()
        {
            return new MatcherProcessor.PyBreakMatcher();
        }

        /// <summary>
        /// Same signature as CreatePyKPLiteralPatternOrStrMatcher; the CP and KP prefixes are the
        /// only difference the compiler sees.
        /// </summary>
        public virtual IMatcher CreatePyCPLiteralPatternOrStrMatcher(IMatcher LiteralPatternOrStrPropMatcher)
        {
            return new MatcherProcessor.PyCPLiteralPatternOrStrMatcher(LiteralPatternOrStrPropMatcher);
        }

        /// <summary>
        /// Takes no arguments, so nothing about the node's children can be set through this
        /// creator.
        /// </summary>
        public virtual IMatcher CreatePyCPUnderscoreMatcher()
        {
            return new MatcherProcessor.PyCPUnderscoreMatcher();
        }

        public virtual IMatcher CreatePyCapturePatternMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PyCapturePatternMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Patterns and Block are required IMatcher arguments with the optional Guard between them;
        /// the middle position differs in type, so Guard cannot be swapped with either neighbour
        /// unnoticed.
        /// </summary>
        public virtual IMatcher CreatePyCaseBlockMatcher(IMatcher PatternsPropMatcher, OptionMatcher GuardPropMatcher, IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyCaseBlockMatcher(PatternsPropMatcher, GuardPropMatcher, BlockPropMatcher);
        }

        /// <summary>
        /// Decorators and TailArguments are OptionMatcher while Name and Block are IMatcher, and
        /// they alternate; positional callers must follow this exact order.
        /// </summary>
        public virtual IMatcher CreatePyClassDefMatcher(OptionMatcher DecoratorsPropMatcher, IMatcher NamePropMatcher, OptionMatcher TailArgumentsPropMatcher, IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyClassDefMatcher(DecoratorsPropMatcher, NamePropMatcher, TailArgumentsPropMatcher, BlockPropMatcher);
        }

        /// <summary>
        /// One IMatcher followed by four OptionMatcher parameters, among them CommaPropMatcher and
        /// Comma2PropMatcher. Any two of the four can be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyClassPatternMatcher(IMatcher AttrPropMatcher, OptionMatcher PositionalPatternsPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher KeywordPatternsPropMatcher, OptionMatcher Comma2PropMatcher)
        {
            // All five arguments reach the constructor in the order declared above.
            return new MatcherProcessor.PyClassPatternMatcher(AttrPropMatcher, PositionalPatternsPropMatcher, CommaPropMatcher, KeywordPatternsPropMatcher, Comma2PropMatcher);
        }

        /// <summary>
        /// The Expr child is passed as an OptionMatcher here, unlike most Expr parameters in this
        /// class, which are plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyColonExprMatcher(OptionMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyColonExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// BackSlash option first, then the required Expr matcher; CreatePyCommaKwargOrStarMatcher
        /// and CreatePyCommaKwargsMatcher share this shape.
        /// </summary>
        public virtual IMatcher CreatePyCommaExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyCommaExprMatcher(BackSlashPropMatcher, ExprPropMatcher);
        }

        public virtual IMatcher CreatePyCommaKwargOrStarMatcher(OptionMatcher BackSlashPropMatcher, IMatcher KwargOrStarPropMatcher)
        {
            return new MatcherProcessor.PyCommaKwargOrStarMatcher(BackSlashPropMatcher, KwargOrStarPropMatcher);
        }

        /// <summary>
        /// Third creator with the OptionMatcher-then-IMatcher shape; calls meant for
        /// PyCommaKwargOrStar or PyCommaExpr also compile here.
        /// </summary>
        public virtual IMatcher CreatePyCommaKwargsMatcher(OptionMatcher BackSlashPropMatcher, IMatcher KwargsPropMatcher)
        {
            return new MatcherProcessor.PyCommaKwargsMatcher(BackSlashPropMatcher, KwargsPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; a new matcher is allocated for every call.
        /// </summary>
        public virtual IMatcher CreatePyCommentStatMatcher()
        {
            return new MatcherProcessor.PyCommentStatMatcher();
        }

        /// <summary>
        /// Takes no arguments, like the PyBreak and PyPass creators.
        /// </summary>
        public virtual IMatcher CreatePyContinueMatcher()
        {
            return new MatcherProcessor.PyContinueMatcher();
        }

        /// <summary>
        /// Single NamedExpr matcher for one decorator; CreatePyDecoratorsMatcher takes a sequence
        /// matcher whose element type is PyDecorator.
        /// </summary>
        public virtual IMatcher CreatePyDecoratorMatcher(IMatcher NamedExprPropMatcher)
        {
            return new MatcherProcessor.PyDecoratorMatcher(NamedExprPropMatcher);
        }

        /// <summary>
        /// The sequence parameter is typed for PyDecorator elements; the name DecoratorPropMatcher
        /// is singular although the argument is a sequence matcher.
        /// </summary>
        public virtual IMatcher CreatePyDecoratorsMatcher(ISeqMatcher<PyDecorator> DecoratorPropMatcher)
        {
            return new MatcherProcessor.PyDecoratorsMatcher(DecoratorPropMatcher);
        }

        public virtual IMatcher CreatePyDefaultMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyDefaultMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Single Targets child; a matcher for the PyDelTargets node type comes from
        /// CreatePyDelTargetsMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDelStatMatcher(IMatcher TargetsPropMatcher)
        {
            return new MatcherProcessor.PyDelStatMatcher(TargetsPropMatcher);
        }

        public virtual IMatcher CreatePyDelTAtomTargetMatcher(IMatcher TargetPropMatcher)
        {
            return new MatcherProcessor.PyDelTAtomTargetMatcher(TargetPropMatcher);
        }

        /// <summary>
        /// Same single-OptionMatcher signature as CreatePyDelTAtomTargetsPMatcher; only the
        /// creator's name selects the node type.
        /// </summary>
        public virtual IMatcher CreatePyDelTAtomTargetsBMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            return new MatcherProcessor.PyDelTAtomTargetsBMatcher(DelTargetsPropMatcher);
        }

        /// <summary>
        /// Shares its parameter list with the B variant above; the DelTargets option is forwarded
        /// unchanged.
        /// </summary>
        public virtual IMatcher CreatePyDelTAtomTargetsPMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            return new MatcherProcessor.PyDelTAtomTargetsPMatcher(DelTargetsPropMatcher);
        }

        public virtual IMatcher CreatePyDelTNameMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PyDelTNameMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Single IMatcher for the TPrimaryBSlices child; CreatePyDelTPrimaryDotNameMatcher below
        /// has the same signature.
        /// </summary>
        public virtual IMatcher CreatePyDelTPrimaryBracedSlicesMatcher(IMatcher TPrimaryBSlicesPropMatcher)
        {
            return new MatcherProcessor.PyDelTPrimaryBracedSlicesMatcher(TPrimaryBSlicesPropMatcher);
        }

        public virtual IMatcher CreatePyDelTPrimaryDotNameMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new MatcherProcessor.PyDelTPrimaryDotNameMatcher(TPrimaryDotNamePropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyDelTarget elements, followed by an optional trailing Comma
        /// matcher.
        /// </summary>
        public virtual IMatcher CreatePyDelTargetsMatcher(ISeqMatcher<PyDelTarget> TargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyDelTargetsMatcher(TargetPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Kvpair then ForIfClauses, both IMatcher; CreatePyListCompMatcher and
        /// CreatePySetCompMatcher use the same two-IMatcher shape.
        /// </summary>
        public virtual IMatcher CreatePyDictCompMatcher(IMatcher KvpairPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new MatcherProcessor.PyDictCompMatcher(KvpairPropMatcher, ForIfClausesPropMatcher);
        }

        /// <summary>
        /// Takes only an OptionMatcher for the DoubleStarKvpairs child, so the node's single child
        /// is matched through an option matcher.
        /// </summary>
        public virtual IMatcher CreatePyDictMatcher(OptionMatcher DoubleStarKvpairsPropMatcher)
        {
            return new MatcherProcessor.PyDictMatcher(DoubleStarKvpairsPropMatcher);
        }

        /// <summary>
        /// Same BackSlash-then-Name order as CreatePyTPSDotNameMatcher and
        /// CreatePyTailDotNameMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PyDotNameMatcher(BackSlashPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Single Punctuator child; the parameter is not restricted to a punctuator matcher type.
        /// </summary>
        public virtual IMatcher CreatePyDotOrEllipsisMatcher(IMatcher PunctuatorPropMatcher)
        {
            return new MatcherProcessor.PyDotOrEllipsisMatcher(PunctuatorPropMatcher);
        }

        /// <summary>
        /// The DottedName matcher is required and the Alias matcher is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDottedAsNameMatcher(IMatcher DottedNamePropMatcher, OptionMatcher AliasPropMatcher)
        {
            return new MatcherProcessor.PyDottedAsNameMatcher(DottedNamePropMatcher, AliasPropMatcher);
        }

        /// <summary>
        /// Uses the short PyName type argument; CreatePyNonLocalStatMatcher has this exact
        /// signature.
        /// </summary>
        public virtual IMatcher CreatePyDottedNameMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            return new MatcherProcessor.PyDottedNameMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// One IMatcher for the Expr child.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyDoubleStarExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Single FExpr child; CreatePyStarBitwiseOrMatcher has the same signature.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarKvpairDoubleFExprMatcher(IMatcher FExprPropMatcher)
        {
            return new MatcherProcessor.PyDoubleStarKvpairDoubleFExprMatcher(FExprPropMatcher);
        }

        public virtual IMatcher CreatePyDoubleStarKvpairPairMatcher(IMatcher KvpairPropMatcher)
        {
            return new MatcherProcessor.PyDoubleStarKvpairPairMatcher(KvpairPropMatcher);
        }

        /// <summary>
        /// Sequence matcher for PyDoubleStarKvpair elements plus an optional trailing Comma; the
        /// element type is the node that the two PyDoubleStarKvpair creators above target.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarKvpairsMatcher(ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyDoubleStarKvpairsMatcher(DoubleStarKvpairsPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Takes the Pattern child as an IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarPatternMatcher(IMatcher PatternPropMatcher)
        {
            return new MatcherProcessor.PyDoubleStarPatternMatcher(PatternPropMatcher);
        }

        /// <summary>
        /// Same three-IMatcher signature as CreatePyIfElifMatcher, so calls meant for either
        /// compile against both.
        /// </summary>
        public virtual IMatcher CreatePyElifStatElifMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
        {
            return new MatcherProcessor.PyElifStatElifMatcher(NamedExprPropMatcher, BlockPropMatcher, ElifStatPropMatcher);
        }

        /// <summary>
        /// Its last parameter is an OptionMatcher, unlike the Elif form above, which takes a
        /// required third IMatcher; CreatePyIfElseMatcher has this same shape.
        /// </summary>
        public virtual IMatcher CreatePyElifStatElseMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new MatcherProcessor.PyElifStatElseMatcher(NamedExprPropMatcher, BlockPropMatcher, ElsePropMatcher);
        }

        /// <summary>
        /// Single Block child.
        /// </summary>
        public virtual IMatcher CreatePyElseMatcher(IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyElseMatcher(BlockPropMatcher);
        }

        /// <summary>
        /// The parameter is named CompPropMatcher and accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyEmbededExprMatcher(IMatcher CompPropMatcher)
        {
            return new MatcherProcessor.PyEmbededExprMatcher(CompPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; every call yields a new empty-statement matcher.
        /// </summary>
        public virtual IMatcher CreatePyEmptyStatMatcher()
        {
            return new MatcherProcessor.PyEmptyStatMatcher();
        }

        /// <summary>
        /// ExprAsName is an OptionMatcher here, while CreatePyExceptStarBlockMatcher takes the
        /// same-named parameter as a plain IMatcher. The two creators differ in that parameter's
        /// type.
        /// </summary>
        public virtual IMatcher CreatePyExceptMatcher(OptionMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.PyExceptMatcher(ExprAsNamePropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// ExprAsName is a required IMatcher in this creator, followed by the Body matcher.
        /// </summary>
        public virtual IMatcher CreatePyExceptStarBlockMatcher(IMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.PyExceptStarBlockMatcher(ExprAsNamePropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// A sequence matcher for PyExcept elements followed by two OptionMatchers, Else and
        /// Finally, which can be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyExceptsMatcher(ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
        {
            return new MatcherProcessor.PyExceptsMatcher(ExceptsPropMatcher, ElsePropMatcher, FinallyPropMatcher);
        }

        /// <summary>
        /// Expr is required and AsName is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyExprAsNameMatcher(IMatcher ExprPropMatcher, OptionMatcher AsNamePropMatcher)
        {
            return new MatcherProcessor.PyExprAsNameMatcher(ExprPropMatcher, AsNamePropMatcher);
        }

        public virtual IMatcher CreatePyExprLambDefMatcher(IMatcher LambDefPropMatcher)
        {
            return new MatcherProcessor.PyExprLambDefMatcher(LambDefPropMatcher);
        }

        /// <summary>
        /// The sequence element type is written fully qualified as
        /// Snowflake.SnowConvert.Python.AST.PyExpr, tying it to that namespace's PyExpr.
        /// </summary>
        public virtual IMatcher CreatePyExprsMatcher(ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyExpr> ExprsPropMatcher)
        {
            return new MatcherProcessor.PyExprsMatcher(ExprsPropMatcher);
        }

        /// <summary>
        /// The second parameter uses the fully qualified OptionMatcher, the same type the using
        /// directive imports.
        /// </summary>
        public virtual IMatcher CreatePyFExprIfMatcher(IMatcher FExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfFExprElsePropMatcher)
        {
            return new MatcherProcessor.PyFExprIfMatcher(FExprPropMatcher, IfFExprElsePropMatcher);
        }

        /// <summary>
        /// Takes a single Block matcher; the PyTryFinally node in this program stores its Finally
        /// member as a PyFinally.
        /// </summary>
        public virtual IMatcher CreatePyFinallyMatcher(IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyFinallyMatcher(BlockPropMatcher);
        }

        /// <summary>
        /// Four arguments: an optional Async, two required IMatchers, and a sequence matcher typed
        /// for PyIfFExpr elements.
        /// </summary>
        public virtual IMatcher CreatePyForIfClauseMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, IMatcher FExprPropMatcher, ISeqMatcher<PyIfFExpr> IfFExprPropMatcher)
        {
            return new MatcherProcessor.PyForIfClauseMatcher(AsyncPropMatcher, StarTargetsPropMatcher, FExprPropMatcher, IfFExprPropMatcher);
        }

        /// <summary>
        /// Single sequence matcher typed for PyForIfClause elements.
        /// </summary>
        public virtual IMatcher CreatePyForIfClausesMatcher(ISeqMatcher<PyForIfClause> ForIfClausePropMatcher)
        {
            return new MatcherProcessor.PyForIfClausesMatcher(ForIfClausePropMatcher);
        }

        /// <summary>
        /// Seven arguments, four of them OptionMatcher (Async, BackSlash, TypeComment, Else) and
        /// three IMatcher. The compiler cannot catch a swap within either type group, so named
        /// arguments keep call sites readable.
        /// </summary>
        public virtual IMatcher CreatePyForMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, OptionMatcher BackSlashPropMatcher, IMatcher StarExprsPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
        {
            // All seven arguments are forwarded in declared order.
            return new MatcherProcessor.PyForMatcher(AsyncPropMatcher, StarTargetsPropMatcher, BackSlashPropMatcher, StarExprsPropMatcher, TypeCommentPropMatcher, BodyPropMatcher, ElsePropMatcher);
        }

        public virtual IMatcher CreatePyFromExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyFromExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// BackSlashPropMatcher is a single OptionMatcher, while the final BackSlashesPropMatcher
        /// is a sequence matcher typed for PyPunctuator elements.
        /// </summary>
        public virtual IMatcher CreatePyFuncCallMatcher(IMatcher NamePropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher ArgumentsPropMatcher, ISeqMatcher<PyPunctuator> BackSlashesPropMatcher)
        {
            return new MatcherProcessor.PyFuncCallMatcher(NamePropMatcher, BackSlashPropMatcher, ArgumentsPropMatcher, BackSlashesPropMatcher);
        }

        /// <summary>
        /// Eight arguments, six of them OptionMatcher (Decorators, Async, Params, ArrowExpr,
        /// BackSlash, FuncTypeComment) and only Name and Block as required IMatcher, so positional
        /// calls are easy to misorder without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyFuncDefMatcher(OptionMatcher DecoratorsPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ArrowExprPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher FuncTypeCommentPropMatcher, IMatcher BlockPropMatcher)
        {
            // The eight matchers arrive at the constructor in exactly the order listed in the
            // signature.
            return new MatcherProcessor.PyFuncDefMatcher(DecoratorsPropMatcher, AsyncPropMatcher, NamePropMatcher, ParamsPropMatcher, ArrowExprPropMatcher, BackSlashPropMatcher, FuncTypeCommentPropMatcher, BlockPropMatcher);
        }

        /// <summary>
        /// Same two-IMatcher signature as CreatePyGenExpExpMatcher; only the name separates them.
        /// </summary>
        public virtual IMatcher CreatePyGenExpAssignMatcher(IMatcher AssignmentExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new MatcherProcessor.PyGenExpAssignMatcher(AssignmentExprPropMatcher, ForIfClausesPropMatcher);
        }

        public virtual IMatcher CreatePyGenExpExpMatcher(IMatcher ExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new MatcherProcessor.PyGenExpExpMatcher(ExprPropMatcher, ForIfClausesPropMatcher);
        }

        /// <summary>
        /// The sequence element type is PyGlobalStatName, the node type that
        /// CreatePyGlobalStatNameMatcher below targets.
        /// </summary>
        public virtual IMatcher CreatePyGlobalStatMatcher(ISeqMatcher<PyGlobalStatName> GlobalStatNamesPropMatcher)
        {
            return new MatcherProcessor.PyGlobalStatMatcher(GlobalStatNamesPropMatcher);
        }

        /// <summary>
        /// Name is surrounded by two OptionMatcher parameters of the same type, so BackSlash1 and
        /// BackSlash2 can be swapped unnoticed; CreatePyLambdaParamMatcher has this shape too.
        /// </summary>
        public virtual IMatcher CreatePyGlobalStatNameMatcher(OptionMatcher BackSlash1PropMatcher, IMatcher NamePropMatcher, OptionMatcher BackSlash2PropMatcher)
        {
            return new MatcherProcessor.PyGlobalStatNameMatcher(BackSlash1PropMatcher, NamePropMatcher, BackSlash2PropMatcher);
        }

        /// <summary>
        /// Single NamedExpr child; CreatePyGroupPatternMatcher and CreatePyGroupYieldExprMatcher
        /// have the same one-IMatcher shape.
        /// </summary>
        public virtual IMatcher CreatePyGroupNamedExprMatcher(IMatcher NamedExprPropMatcher)
        {
            return new MatcherProcessor.PyGroupNamedExprMatcher(NamedExprPropMatcher);
        }

        public virtual IMatcher CreatePyGroupPatternMatcher(IMatcher PatternPropMatcher)
        {
            return new MatcherProcessor.PyGroupPatternMatcher(PatternPropMatcher);
        }

        public virtual IMatcher CreatePyGroupYieldExprMatcher(IMatcher YieldExprPropMatcher)
        {
            return new MatcherProcessor.PyGroupYieldExprMatcher(YieldExprPropMatcher);
        }

        /// <summary>
        /// Single NamedExpr child for the guard node; CreatePyCaseBlockMatcher receives the
        /// resulting matcher's slot as an OptionMatcher, not an IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyGuardMatcher(IMatcher NamedExprPropMatcher)
        {
            return new MatcherProcessor.PyGuardMatcher(NamedExprPropMatcher);
        }

        /// <summary>
        /// Three required IMatchers; shares its signature with CreatePyElifStatElifMatcher.
        /// </summary>
        public virtual IMatcher CreatePyIfElifMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
        {
            return new MatcherProcessor.PyIfElifMatcher(NamedExprPropMatcher, BlockPropMatcher, ElifStatPropMatcher);
        }

        /// <summary>
        /// Two required IMatchers and an optional Else; shares its signature with
        /// CreatePyElifStatElseMatcher.
        /// </summary>
        public virtual IMatcher CreatePyIfElseMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new MatcherProcessor.PyIfElseMatcher(NamedExprPropMatcher, BlockPropMatcher, ElsePropMatcher);
        }

        /// <summary>
        /// FExpr and Expr are both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyIfFExprElseMatcher(IMatcher FExprPropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyIfFExprElseMatcher(FExprPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// Single-child form; the two-child else form is the creator above.
        /// </summary>
        public virtual IMatcher CreatePyIfFExprMatcher(IMatcher FExprPropMatcher)
        {
            return new MatcherProcessor.PyIfFExprMatcher(FExprPropMatcher);
        }

        /// <summary>
        /// BackSlash option, required Name, then AsName option; the two OptionMatchers are not
        /// adjacent but still share a type.
        /// </summary>
        public virtual IMatcher CreatePyImportFromAsNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher NamePropMatcher, OptionMatcher AsNamePropMatcher)
        {
            return new MatcherProcessor.PyImportFromAsNameMatcher(BackSlashPropMatcher, NamePropMatcher, AsNamePropMatcher);
        }

        /// <summary>
        /// Takes one IMatcher for the ImportFromAsNames child.
        /// </summary>
        public virtual IMatcher CreatePyImportFromAsNameSeqMatcher(IMatcher ImportFromAsNamesPropMatcher)
        {
            return new MatcherProcessor.PyImportFromAsNameSeqMatcher(ImportFromAsNamesPropMatcher);
        }

        /// <summary>
        /// The same parameter name as in the creator above, but typed as a sequence matcher of
        /// PyImportFromAsName elements.
        /// </summary>
        public virtual IMatcher CreatePyImportFromAsNamesMatcher(ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher)
        {
            return new MatcherProcessor.PyImportFromAsNamesMatcher(ImportFromAsNamesPropMatcher);
        }

        /// <summary>
        /// Takes the ImportFromAsNames child as a plain IMatcher and an optional Comma.
        /// </summary>
        public virtual IMatcher CreatePyImportFromAsNamesPSeqMatcher(IMatcher ImportFromAsNamesPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyImportFromAsNamesPSeqMatcher(ImportFromAsNamesPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; a new matcher is created on each call.
        /// </summary>
        public virtual IMatcher CreatePyImportFromAsStarMatcher()
        {
            return new MatcherProcessor.PyImportFromAsStarMatcher();
        }

        /// <summary>
        /// Leading sequence matcher for PyDotOrEllipsis elements, then the targets matcher.
        /// </summary>
        public virtual IMatcher CreatePyImportFromDotMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher, IMatcher ImportFromTargetsPropMatcher)
        {
            return new MatcherProcessor.PyImportFromDotMatcher(DotOrEllipsisPropMatcher, ImportFromTargetsPropMatcher);
        }

        /// <summary>
        /// Extends the shape above with a required DottedName and an optional BackSlash between the
        /// dots and the targets.
        /// </summary>
        public virtual IMatcher CreatePyImportFromDotNameMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher, IMatcher DottedNamePropMatcher, OptionMatcher BackSlashPropMatcher, IMatcher ImportFromTargetsPropMatcher)
        {
            return new MatcherProcessor.PyImportFromDotNameMatcher(DotOrEllipsisPropMatcher, DottedNamePropMatcher, BackSlashPropMatcher, ImportFromTargetsPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyDottedAsName elements.
        /// </summary>
        public virtual IMatcher CreatePyImportNameMatcher(ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher)
        {
            return new MatcherProcessor.PyImportNameMatcher(DottedAsNamesPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyKeyValuePattern elements.
        /// </summary>
        public virtual IMatcher CreatePyItemsPatternMatcher(ISeqMatcher<PyKeyValuePattern> KeyValuePatternsPropMatcher)
        {
            return new MatcherProcessor.PyItemsPatternMatcher(KeyValuePatternsPropMatcher);
        }

        /// <summary>
        /// Same signature as CreatePyCPLiteralPatternOrStrMatcher.
        /// </summary>
        public virtual IMatcher CreatePyKPLiteralPatternOrStrMatcher(IMatcher LiteralPatternOrStrPropMatcher)
        {
            return new MatcherProcessor.PyKPLiteralPatternOrStrMatcher(LiteralPatternOrStrPropMatcher);
        }

        public virtual IMatcher CreatePyKeyAttrPatternMatcher(IMatcher AttrPropMatcher)
        {
            return new MatcherProcessor.PyKeyAttrPatternMatcher(AttrPropMatcher);
        }

        /// <summary>
        /// KeyPattern then Pattern, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyKeyValuePatternMatcher(IMatcher KeyPatternPropMatcher, IMatcher PatternPropMatcher)
        {
            return new MatcherProcessor.PyKeyValuePatternMatcher(KeyPatternPropMatcher, PatternPropMatcher);
        }

        public virtual IMatcher CreatePyKeywordPatternMatcher(IMatcher NamePropMatcher, IMatcher PatternPropMatcher)
        {
            return new MatcherProcessor.PyKeywordPatternMatcher(NamePropMatcher, PatternPropMatcher);
        }

        /// <summary>
        /// The second parameter is named CommaKeywordPatterns but is a sequence matcher typed for
        /// PyKeywordPattern elements, following a single Pattern matcher.
        /// </summary>
        public virtual IMatcher CreatePyKeywordPatternsMatcher(IMatcher PatternPropMatcher, ISeqMatcher<PyKeywordPattern> CommaKeywordPatternsPropMatcher)
        {
            return new MatcherProcessor.PyKeywordPatternsMatcher(PatternPropMatcher, CommaKeywordPatternsPropMatcher);
        }

        public virtual IMatcher CreatePyKvpairMatcher(IMatcher LExprPropMatcher, IMatcher RExprPropMatcher)
        {
            return new MatcherProcessor.PyKvpairMatcher(LExprPropMatcher, RExprPropMatcher);
        }

        /// <summary>
        /// Optional BackSlash first, then the required Name and Expr, which share a type and can be
        /// swapped unnoticed.
        /// </summary>
        public virtual IMatcher CreatePyKwargMatcher(OptionMatcher BackSlashPropMatcher, IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyKwargMatcher(BackSlashPropMatcher, NamePropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// The four PyKwargOr creators from here each take one IMatcher, so their call sites are
        /// interchangeable to the compiler.
        /// </summary>
        public virtual IMatcher CreatePyKwargOrDoubleStarDoubleStarMatcher(IMatcher DoubleStarExprPropMatcher)
        {
            return new MatcherProcessor.PyKwargOrDoubleStarDoubleStarMatcher(DoubleStarExprPropMatcher);
        }

        public virtual IMatcher CreatePyKwargOrDoubleStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            return new MatcherProcessor.PyKwargOrDoubleStarKwargMatcher(KwargPropMatcher);
        }

        /// <summary>
        /// Same parameter name and type as CreatePyKwargOrDoubleStarKwargMatcher.
        /// </summary>
        public virtual IMatcher CreatePyKwargOrStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            return new MatcherProcessor.PyKwargOrStarKwargMatcher(KwargPropMatcher);
        }

        public virtual IMatcher CreatePyKwargOrStarStarMatcher(IMatcher StarredExprPropMatcher)
        {
            return new MatcherProcessor.PyKwargOrStarStarMatcher(StarredExprPropMatcher);
        }

        /// <summary>
        /// Single IMatcher for the KwargsDoubleStarSeq child.
        /// </summary>
        public virtual IMatcher CreatePyKwargsDoubleStarMatcher(IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            return new MatcherProcessor.PyKwargsDoubleStarMatcher(KwargsDoubleStarSeqPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyKwargOrDoubleStar elements.
        /// </summary>
        public virtual IMatcher CreatePyKwargsDoubleStarSeqMatcher(ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher)
        {
            return new MatcherProcessor.PyKwargsDoubleStarSeqMatcher(KwargOrDoubleStarsPropMatcher);
        }

        /// <summary>
        /// Two IMatcher parameters, Star sequence first and DoubleStar sequence second; the shared
        /// type lets a swap compile.
        /// </summary>
        public virtual IMatcher CreatePyKwargsStarDoubleStarMatcher(IMatcher KwargsStarSeqPropMatcher, IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            return new MatcherProcessor.PyKwargsStarDoubleStarMatcher(KwargsStarSeqPropMatcher, KwargsDoubleStarSeqPropMatcher);
        }

        public virtual IMatcher CreatePyKwargsStarMatcher(IMatcher KwargsStarSeqPropMatcher)
        {
            return new MatcherProcessor.PyKwargsStarMatcher(KwargsStarSeqPropMatcher);
        }

        /// <summary>
        /// Leading single KwargOrStar matcher, then a sequence matcher typed for PyCommaKwargOrStar
        /// elements.
        /// </summary>
        public virtual IMatcher CreatePyKwargsStarSeqMatcher(IMatcher KwargOrStarPropMatcher, ISeqMatcher<PyCommaKwargOrStar> KwargOrStarsPropMatcher)
        {
            return new MatcherProcessor.PyKwargsStarSeqMatcher(KwargOrStarPropMatcher, KwargOrStarsPropMatcher);
        }

        /// <summary>
        /// Single ParamNoDefault child.
        /// </summary>
        public virtual IMatcher CreatePyKwdsMatcher(IMatcher ParamNoDefaultPropMatcher)
        {
            return new MatcherProcessor.PyKwdsMatcher(ParamNoDefaultPropMatcher);
        }

        /// <summary>
        /// The lambda parameters are an OptionMatcher and the body expression parameter is named
        /// PyExprPropMatcher.
        /// </summary>
        public virtual IMatcher CreatePyLambDefMatcher(OptionMatcher LambdaParamsPropMatcher, IMatcher PyExprPropMatcher)
        {
            return new MatcherProcessor.PyLambDefMatcher(LambdaParamsPropMatcher, PyExprPropMatcher);
        }

        /// <summary>
        /// Single child, as in CreatePyKwdsMatcher.
        /// </summary>
        public virtual IMatcher CreatePyLambdaKwdsMatcher(IMatcher LambdaParamNoDefaultPropMatcher)
        {
            return new MatcherProcessor.PyLambdaKwdsMatcher(LambdaParamNoDefaultPropMatcher);
        }

        public virtual IMatcher CreatePyLambdaParamMatcher(OptionMatcher BackSlash1PropMatcher, IMatcher NamePropMatcher, OptionMatcher BackSlash2PropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamMatcher(BackSlash1PropMatcher, NamePropMatcher, BackSlash2PropMatcher);
        }

        /// <summary>
        /// Name is required; Default and Comma are both OptionMatcher and can be swapped unnoticed.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamMaybeDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamMaybeDefaultMatcher(NamePropMatcher, DefaultPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Name required, Comma optional.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamNoDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamNoDefaultMatcher(NamePropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Unlike the MaybeDefault form above, Default is a required IMatcher here.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamWithDefaultMatcher(IMatcher NamePropMatcher, IMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamWithDefaultMatcher(NamePropMatcher, DefaultPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Two sequence matchers with different element types (PyLambdaParamNoDefault, then
        /// PyLambdaParamWithDefault), then an optional StarEtc.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamsNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamsNoDefaultMatcher(LambdaParamNoDefaultPropMatcher, LambdaParamWithDefaultPropMatcher, LambdaStarEtcPropMatcher);
        }

        /// <summary>
        /// Adds a leading required LambdaSlashNoDefault matcher to the shape of the creator above.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamsSlashNoDefaultMatcher(IMatcher LambdaSlashNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamsSlashNoDefaultMatcher(LambdaSlashNoDefaultPropMatcher, LambdaParamNoDefaultPropMatcher, LambdaParamWithDefaultPropMatcher, LambdaStarEtcPropMatcher);
        }

        /// <summary>
        /// One IMatcher, one sequence of PyLambdaParamWithDefault, one optional StarEtc.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamsSlashWithDefaultMatcher(IMatcher LambdaSlashWithDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamsSlashWithDefaultMatcher(LambdaSlashWithDefaultPropMatcher, LambdaParamWithDefaultPropMatcher, LambdaStarEtcPropMatcher);
        }

        /// <summary>
        /// Single child for the StarEtc-only form.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamsStarEtcMatcher(IMatcher LambdaStarEtcPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamsStarEtcMatcher(LambdaStarEtcPropMatcher);
        }

        /// <summary>
        /// The sequence matcher and optional StarEtc, without any slash part.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamsWithDefaultMatcher(ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
        {
            return new MatcherProcessor.PyLambdaParamsWithDefaultMatcher(LambdaParamWithDefaultPropMatcher, LambdaStarEtcPropMatcher);
        }

        /// <summary>
        /// The NoDefaults sequence comes first; SlashCommaOrSlash is a plain IMatcher, and no
        /// creator here produces a matcher of that name.
        /// </summary>
        public virtual IMatcher CreatePyLambdaSlashNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new MatcherProcessor.PyLambdaSlashNoDefaultMatcher(LambdaParamNoDefaultsPropMatcher, SlashCommaOrSlashPropMatcher);
        }

        /// <summary>
        /// Two sequence matchers of different element types before the SlashCommaOrSlash matcher.
        /// </summary>
        public virtual IMatcher CreatePyLambdaSlashWithDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new MatcherProcessor.PyLambdaSlashWithDefaultMatcher(LambdaParamNoDefaultsPropMatcher, LambdaParamWithDefaultsPropMatcher, SlashCommaOrSlashPropMatcher);
        }

        /// <summary>
        /// Single LambdaKwds child, required here while the two StarEtc creators below take it as
        /// an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyLambdaStarEtcKwdsMatcher(IMatcher LambdaKwdsPropMatcher)
        {
            return new MatcherProcessor.PyLambdaStarEtcKwdsMatcher(LambdaKwdsPropMatcher);
        }

        /// <summary>
        /// Sequence of PyLambdaParamMaybeDefault elements and an optional LambdaKwds.
        /// </summary>
        public virtual IMatcher CreatePyLambdaStarEtcStarCommaMatcher(ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            return new MatcherProcessor.PyLambdaStarEtcStarCommaMatcher(LambdaParamMaybeDefaultsPropMatcher, LambdaKwdsPropMatcher);
        }

        /// <summary>
        /// Same as the StarComma form above, plus a leading required LambdaParamNoDefault matcher.
        /// </summary>
        public virtual IMatcher CreatePyLambdaStarEtcStarMatcher(IMatcher LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            return new MatcherProcessor.PyLambdaStarEtcStarMatcher(LambdaParamNoDefaultPropMatcher, LambdaParamMaybeDefaultsPropMatcher, LambdaKwdsPropMatcher);
        }

        /// <summary>
        /// NamedExpr and ForIfClauses, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyListCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new MatcherProcessor.PyListCompMatcher(NamedExprPropMatcher, ForIfClausesPropMatcher);
        }

        /// <summary>
        /// Takes only an OptionMatcher for StarNamedExprs.
        /// </summary>
        public virtual IMatcher CreatePyListMatcher(OptionMatcher StarNamedExprsPropMatcher)
        {
            return new MatcherProcessor.PyListMatcher(StarNamedExprsPropMatcher);
        }

        /// <summary>
        /// Single String child.
        /// </summary>
        public virtual IMatcher CreatePyLitStringLiteralMatcher(IMatcher StringPropMatcher)
        {
            return new MatcherProcessor.PyLitStringLiteralMatcher(StringPropMatcher);
        }

        /// <summary>
        /// Optional BackSlash then the required LitString matcher.
        /// </summary>
        public virtual IMatcher CreatePyLitStringOptBackSlashMatcher(OptionMatcher BackSlashPropMatcher, IMatcher LitStringPropMatcher)
        {
            return new MatcherProcessor.PyLitStringOptBackSlashMatcher(BackSlashPropMatcher, LitStringPropMatcher);
        }

        /// <summary>
        /// The only creator in this class whose parameter is a ChoiceMatcher, so neither a plain
        /// IMatcher nor an OptionMatcher typed variable can be passed.
        /// </summary>
        public virtual IMatcher CreatePyLiteralPatternOrStrMatcher(ChoiceMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.PyLiteralPatternOrStrMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Single SqlUnit child.
        /// </summary>
        public virtual IMatcher CreatePyLiteralSqlMatcher(IMatcher SqlUnitPropMatcher)
        {
            return new MatcherProcessor.PyLiteralSqlMatcher(SqlUnitPropMatcher);
        }

        /// <summary>
        /// Name required, Args optional.
        /// </summary>
        public virtual IMatcher CreatePyMagicExprMatcher(IMatcher NamePropMatcher, OptionMatcher ArgsPropMatcher)
        {
            return new MatcherProcessor.PyMagicExprMatcher(NamePropMatcher, ArgsPropMatcher);
        }

        /// <summary>
        /// All four parameters are OptionMatcher, so ItemsPattern, Comma, DoubleStarPattern and
        /// Comma2 can be passed in any order without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyMappingPatternMatcher(OptionMatcher ItemsPatternPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher DoubleStarPatternPropMatcher, OptionMatcher Comma2PropMatcher)
        {
            return new MatcherProcessor.PyMappingPatternMatcher(ItemsPatternPropMatcher, CommaPropMatcher, DoubleStarPatternPropMatcher, Comma2PropMatcher);
        }

        /// <summary>
        /// Subject expression matcher first, then a sequence matcher typed for PyCaseBlock
        /// elements.
        /// </summary>
        public virtual IMatcher CreatePyMatchMatcher(IMatcher SubjectExprPropMatcher, ISeqMatcher<PyCaseBlock> CaseBlocksPropMatcher)
        {
            return new MatcherProcessor.PyMatchMatcher(SubjectExprPropMatcher, CaseBlocksPropMatcher);
        }

        /// <summary>
        /// Single Pattern child.
        /// </summary>
        public virtual IMatcher CreatePyMaybePatternMatcher(IMatcher PatternPropMatcher)
        {
            return new MatcherProcessor.PyMaybePatternMatcher(PatternPropMatcher);
        }

        public virtual IMatcher CreatePyMaybeSPatternMatcher(IMatcher StarPatternPropMatcher)
        {
            return new MatcherProcessor.PyMaybeSPatternMatcher(StarPatternPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyMaybeStarPattern elements plus an optional Comma.
        /// </summary>
        public virtual IMatcher CreatePyMaybeSequencePatternMatcher(ISeqMatcher<PyMaybeStarPattern> MaybeStarPatternSequencePropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyMaybeSequencePatternMatcher(MaybeStarPatternSequencePropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; each call returns a new matcher.
        /// </summary>
        public virtual IMatcher CreatePyMigrationNoteMatcher()
        {
            return new MatcherProcessor.PyMigrationNoteMatcher();
        }

        /// <summary>
        /// Single Expr child; CreatePyNamedExprNameMatcher below takes an AssignmentExpr matcher
        /// instead.
        /// </summary>
        public virtual IMatcher CreatePyNamedExprExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyNamedExprExprMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreatePyNamedExprNameMatcher(IMatcher AssignmentExprPropMatcher)
        {
            return new MatcherProcessor.PyNamedExprNameMatcher(AssignmentExprPropMatcher);
        }

        /// <summary>
        /// Same signature as CreatePyDottedNameMatcher.
        /// </summary>
        public virtual IMatcher CreatePyNonLocalStatMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            return new MatcherProcessor.PyNonLocalStatMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// A required MaybeStarPattern followed by an optional MaybeSequencePattern.
        /// </summary>
        public virtual IMatcher CreatePyOpenSequencePatternMatcher(IMatcher MaybeStarPatternPropMatcher, OptionMatcher MaybeSequencePatternPropMatcher)
        {
            return new MatcherProcessor.PyOpenSequencePatternMatcher(MaybeStarPatternPropMatcher, MaybeSequencePatternPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyClosedPattern elements.
        /// </summary>
        public virtual IMatcher CreatePyOrPatternMatcher(ISeqMatcher<PyClosedPattern> ClosedPatternsPropMatcher)
        {
            return new MatcherProcessor.PyOrPatternMatcher(ClosedPatternsPropMatcher);
        }

        /// <summary>
        /// Its only parameter is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyPOpenSeqPatternMatcher(OptionMatcher OpenSequencePatternPropMatcher)
        {
            return new MatcherProcessor.PyPOpenSeqPatternMatcher(OpenSequencePatternPropMatcher);
        }

        /// <summary>
        /// Name required; BackSlash and Annotation are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyParamMatcher(IMatcher NamePropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher AnnotationPropMatcher)
        {
            return new MatcherProcessor.PyParamMatcher(NamePropMatcher, BackSlashPropMatcher, AnnotationPropMatcher);
        }

        /// <summary>
        /// Same parameter types and names as CreatePyParamMaybeDefaultMatcher below, so the Comma
        /// and non-Comma forms are told apart only by which creator is called.
        /// </summary>
        public virtual IMatcher CreatePyParamMaybeDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamMaybeDefaultCommaMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }

        public virtual IMatcher CreatePyParamMaybeDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamMaybeDefaultMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Same signature as CreatePyParamNoDefStarAnnotationMatcher.
        /// </summary>
        public virtual IMatcher CreatePyParamNoDefStarAnnotationCommaMatcher(IMatcher ParamStarAnnotationPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamNoDefStarAnnotationCommaMatcher(ParamStarAnnotationPropMatcher, TypeCommentPropMatcher);
        }

        public virtual IMatcher CreatePyParamNoDefStarAnnotationMatcher(IMatcher ParamStarAnnotationPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamNoDefStarAnnotationMatcher(ParamStarAnnotationPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Unlike CreatePyParamNoDefaultMatcher, this Comma form adds an optional BackSlash between
        /// Param and TypeComment.
        /// </summary>
        public virtual IMatcher CreatePyParamNoDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamNoDefaultCommaMatcher(ParamPropMatcher, BackSlashPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Param required, TypeComment optional.
        /// </summary>
        public virtual IMatcher CreatePyParamNoDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamNoDefaultMatcher(ParamPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Name and StarAnnotation, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyParamStarAnnotationMatcher(IMatcher NamePropMatcher, IMatcher StarAnnotationPropMatcher)
        {
            return new MatcherProcessor.PyParamStarAnnotationMatcher(NamePropMatcher, StarAnnotationPropMatcher);
        }

        /// <summary>
        /// Default is required here and BackSlash sits before TypeComment; both trailing
        /// OptionMatchers share a type.
        /// </summary>
        public virtual IMatcher CreatePyParamWithDefaultCommaMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamWithDefaultCommaMatcher(ParamPropMatcher, DefaultPropMatcher, BackSlashPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Same as the Comma form above without the BackSlash parameter.
        /// </summary>
        public virtual IMatcher CreatePyParamWithDefaultMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyParamWithDefaultMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }

        /// <summary>
        /// Two sequence matchers with element types PyParamNoDefault and PyParamWithDefault, then
        /// an optional StarEtc; mirrors CreatePyLambdaParamsNoDefaultMatcher.
        /// </summary>
        public virtual IMatcher CreatePyParamsNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new MatcherProcessor.PyParamsNoDefaultMatcher(ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }

        /// <summary>
        /// Leading required SlashNoDefault matcher, then the same three parameters as the creator
        /// above.
        /// </summary>
        public virtual IMatcher CreatePyParamsSlashNoDefaultMatcher(IMatcher SlashNoDefaultPropMatcher, ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new MatcherProcessor.PyParamsSlashNoDefaultMatcher(SlashNoDefaultPropMatcher, ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }

        /// <summary>
        /// Mirrors CreatePyLambdaParamsSlashWithDefaultMatcher with the non-lambda element types.
        /// </summary>
        public virtual IMatcher CreatePyParamsSlashWithDefaultMatcher(IMatcher SlashWithDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new MatcherProcessor.PyParamsSlashWithDefaultMatcher(SlashWithDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }

        /// <summary>
        /// Single StarEtc child.
        /// </summary>
        public virtual IMatcher CreatePyParamsStarEtcMatcher(IMatcher StarEtcPropMatcher)
        {
            return new MatcherProcessor.PyParamsStarEtcMatcher(StarEtcPropMatcher);
        }

        /// <summary>
        /// Sequence typed for PyParamWithDefault elements, then an optional StarEtc.
        /// </summary>
        public virtual IMatcher CreatePyParamsWithDefaultMatcher(ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new MatcherProcessor.PyParamsWithDefaultMatcher(ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; each call returns a new matcher.
        /// </summary>
        public virtual IMatcher CreatePyPassMatcher()
        {
            return new MatcherProcessor.PyPassMatcher();
        }

        /// <summary>
        /// OrPattern required, AsPatternCaptureTarget optional.
        /// </summary>
        public virtual IMatcher CreatePyPatternMatcher(IMatcher OrPatternPropMatcher, OptionMatcher AsPatternCaptureTargetPropMatcher)
        {
            return new MatcherProcessor.PyPatternMatcher(OrPatternPropMatcher, AsPatternCaptureTargetPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PyPattern elements.
        /// </summary>
        public virtual IMatcher CreatePyPositionalPatternsMatcher(ISeqMatcher<PyPattern> PatternsPropMatcher)
        {
            return new MatcherProcessor.PyPositionalPatternsMatcher(PatternsPropMatcher);
        }

        /// <summary>
        /// Same types in the same positions as CreatePyPrimaryFuncCallMatcher: Await and two
        /// BackSlash options around the required middle child, then a sequence typed for PyTail
        /// elements.
        /// </summary>
        public virtual IMatcher CreatePyPrimaryAtomElemMatcher(OptionMatcher AwaitPropMatcher, OptionMatcher BackSlash1PropMatcher, IMatcher AtomElemPropMatcher, OptionMatcher BackSlash2PropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
        {
            // The three OptionMatchers are forwarded in declared order; their shared type means
            // the compiler does not check that order.
            return new MatcherProcessor.PyPrimaryAtomElemMatcher(AwaitPropMatcher, BackSlash1PropMatcher, AtomElemPropMatcher, BackSlash2PropMatcher, TailPropMatcher);
        }

        /// <summary>
        /// Differs from the AtomElem form above only in the middle parameter's name.
        /// </summary>
        public virtual IMatcher CreatePyPrimaryFuncCallMatcher(OptionMatcher AwaitPropMatcher, OptionMatcher BackSlash1PropMatcher, IMatcher FuncCallPropMatcher, OptionMatcher BackSlash2PropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
        {
            return new MatcherProcessor.PyPrimaryFuncCallMatcher(AwaitPropMatcher, BackSlash1PropMatcher, FuncCallPropMatcher, BackSlash2PropMatcher, TailPropMatcher);
        }

        /// <summary>
        /// Same ISeqMatcher&lt;PyStat&gt; signature as CreatePyBlockMatcher.
        /// </summary>
        public virtual IMatcher CreatePyProgramMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
        {
            return new MatcherProcessor.PyProgramMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Expr required, FromExpr optional; CreatePyRaiseMatcher below takes its Expr only as an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyRaiseExprMatcher(IMatcher ExprPropMatcher, OptionMatcher FromExprPropMatcher)
        {
            return new MatcherProcessor.PyRaiseExprMatcher(ExprPropMatcher, FromExprPropMatcher);
        }

        public virtual IMatcher CreatePyRaiseMatcher(OptionMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyRaiseMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Takes only an optional StarExprs matcher.
        /// </summary>
        public virtual IMatcher CreatePyReturnMatcher(OptionMatcher StarExprsPropMatcher)
        {
            return new MatcherProcessor.PyReturnMatcher(StarExprsPropMatcher);
        }

        /// <summary>
        /// Same two-IMatcher shape as the list and dict comprehension creators.
        /// </summary>
        public virtual IMatcher CreatePySetCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new MatcherProcessor.PySetCompMatcher(NamedExprPropMatcher, ForIfClausesPropMatcher);
        }

        /// <summary>
        /// Takes StarNamedExprs as a required IMatcher, while CreatePyListMatcher takes the
        /// same-named parameter as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePySetMatcher(IMatcher StarNamedExprsPropMatcher)
        {
            return new MatcherProcessor.PySetMatcher(StarNamedExprsPropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PySmallStat elements plus an optional SemiColon.
        /// </summary>
        public virtual IMatcher CreatePySimpleStatMatcher(ISeqMatcher<PySmallStat> SmallStatsPropMatcher, OptionMatcher SemiColonPropMatcher)
        {
            return new MatcherProcessor.PySimpleStatMatcher(SmallStatsPropMatcher, SemiColonPropMatcher);
        }

        /// <summary>
        /// Single TPrimaryBracedSlices child; CreatePyTWSABraceMatcher has the same signature.
        /// </summary>
        public virtual IMatcher CreatePySingleSubsAttribTargetBraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
        {
            return new MatcherProcessor.PySingleSubsAttribTargetBraceMatcher(TPrimaryBracedSlicesPropMatcher);
        }

        /// <summary>
        /// Same single-IMatcher signature as CreatePyTWSADotMatcher.
        /// </summary>
        public virtual IMatcher CreatePySingleSubsAttribTargetDotMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new MatcherProcessor.PySingleSubsAttribTargetDotMatcher(TPrimaryDotNamePropMatcher);
        }

        public virtual IMatcher CreatePySingleTargetNameMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PySingleTargetNameMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Single SingleTarget child.
        /// </summary>
        public virtual IMatcher CreatePySingleTargetPSingleMatcher(IMatcher SingleTargetPropMatcher)
        {
            return new MatcherProcessor.PySingleTargetPSingleMatcher(SingleTargetPropMatcher);
        }

        public virtual IMatcher CreatePySingleTargetSingleSubscriptMatcher(IMatcher SingleSubscriptAttributeTargetPropMatcher)
        {
            return new MatcherProcessor.PySingleTargetSingleSubscriptMatcher(SingleSubscriptAttributeTargetPropMatcher);
        }

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        public virtual IMatcher CreatePySlashCommaMatcher()
        {
            return new MatcherProcessor.PySlashCommaMatcher();
        }

        /// <summary>
        /// Takes no arguments; every call allocates a new matcher.
        /// </summary>
        public virtual IMatcher CreatePySlashLARParMatcher()
        {
            return new MatcherProcessor.PySlashLARParMatcher();
        }

        /// <summary>
        /// Sequence typed for PyParamNoDefault elements followed by a SlashCommaOrSlash matcher;
        /// mirrors CreatePyLambdaSlashNoDefaultMatcher.
        /// </summary>
        public virtual IMatcher CreatePySlashNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new MatcherProcessor.PySlashNoDefaultMatcher(ParamsNoDefaultPropMatcher, SlashCommaOrSlashPropMatcher);
        }

        /// <summary>
        /// Two differently typed sequence matchers, then the SlashCommaOrSlash matcher.
        /// </summary>
        public virtual IMatcher CreatePySlashWithDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new MatcherProcessor.PySlashWithDefaultMatcher(ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, SlashCommaOrSlashPropMatcher);
        }

        /// <summary>
        /// All three parameters are OptionMatcher, so Expr1, Expr2 and ColonExpr can be swapped
        /// without a compile error.
        /// </summary>
        public virtual IMatcher CreatePySliceColonMatcher(OptionMatcher Expr1PropMatcher, OptionMatcher Expr2PropMatcher, OptionMatcher ColonExprPropMatcher)
        {
            return new MatcherProcessor.PySliceColonMatcher(Expr1PropMatcher, Expr2PropMatcher, ColonExprPropMatcher);
        }

        /// <summary>
        /// Single NamedExpr child.
        /// </summary>
        public virtual IMatcher CreatePySliceExprMatcher(IMatcher NamedExprPropMatcher)
        {
            return new MatcherProcessor.PySliceExprMatcher(NamedExprPropMatcher);
        }

        public virtual IMatcher CreatePySliceExprSliceMatcher(IMatcher SlicePropMatcher)
        {
            return new MatcherProcessor.PySliceExprSliceMatcher(SlicePropMatcher);
        }

        /// <summary>
        /// Sequence matcher typed for PySliceStarredExpr elements plus an optional Comma.
        /// </summary>
        public virtual IMatcher CreatePySliceMultipleMatcher(ISeqMatcher<PySliceStarredExpr> SliceSequencePropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PySliceMultipleMatcher(SliceSequencePropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Same parameter name and type as CreatePySliceExprSliceMatcher.
        /// </summary>
        public virtual IMatcher CreatePySliceSingleMatcher(IMatcher SlicePropMatcher)
        {
            return new MatcherProcessor.PySliceSingleMatcher(SlicePropMatcher);
        }

        public virtual IMatcher CreatePySliceStarredMatcher(IMatcher StarredExprPropMatcher)
        {
            return new MatcherProcessor.PySliceStarredMatcher(StarredExprPropMatcher);
        }

        /// <summary>
        /// Single StarExpr child.
        /// </summary>
        public virtual IMatcher CreatePyStarAnnotationMatcher(IMatcher StarExprPropMatcher)
        {
            return new MatcherProcessor.PyStarAnnotationMatcher(StarExprPropMatcher);
        }

        /// <summary>
        /// Takes StarTargetsListSeq as an OptionMatcher; CreatePyStarAtomPStarMatcher takes
        /// StarTargetsTupleSeq the same way.
        /// </summary>
        public virtual IMatcher CreatePyStarAtomBStarMatcher(OptionMatcher StarTargetsListSeqPropMatcher)
        {
            return new MatcherProcessor.PyStarAtomBStarMatcher(StarTargetsListSeqPropMatcher);
        }

        public virtual IMatcher CreatePyStarAtomNameMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.PyStarAtomNameMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreatePyStarAtomPStarMatcher(OptionMatcher StarTargetsTupleSeqPropMatcher)
        {
            return new MatcherProcessor.PyStarAtomPStarMatcher(StarTargetsTupleSeqPropMatcher);
        }

        /// <summary>
        /// Single TargetWithStarAtom child.
        /// </summary>
        public virtual IMatcher CreatePyStarAtomPTargetMatcher(IMatcher TargetWithStarAtomPropMatcher)
        {
            return new MatcherProcessor.PyStarAtomPTargetMatcher(TargetWithStarAtomPropMatcher);
        }

        public virtual IMatcher CreatePyStarBitwiseOrMatcher(IMatcher FExprPropMatcher)
        {
            return new MatcherProcessor.PyStarBitwiseOrMatcher(FExprPropMatcher);
        }

        /// <summary>
        /// Same single-IMatcher shape as CreatePyAsPatternCaptureTargetMatcher.
        /// </summary>
        public virtual IMatcher CreatePyStarCapturePatternMatcher(IMatcher CapturePatternPropMatcher)
        {
            return new MatcherProcessor.PyStarCapturePatternMatcher(CapturePatternPropMatcher);
        }

        public virtual IMatcher CreatePyStarEtcKwdsMatcher(IMatcher KwdsPropMatcher)
        {
            return new MatcherProcessor.PyStarEtcKwdsMatcher(KwdsPropMatcher);
        }

        /// <summary>
        /// Sequence typed for PyParamMaybeDefault elements, then an optional Kwds.
        /// </summary>
        public virtual IMatcher CreatePyStarEtcMaybeDefaultMatcher(ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
        {
            return new MatcherProcessor.PyStarEtcMaybeDefaultMatcher(ParamMaybeDefaultPropMatcher, KwdsPropMatcher);
        }

        /// <summary>
        /// Required ParamNoDefault, a sequence of PyParamMaybeDefault, then optional Kwds.
        /// </summary>
        public virtual IMatcher CreatePyStarEtcNoDefaultMatcher(IMatcher ParamNoDefaultPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
        {
            return new MatcherProcessor.PyStarEtcNoDefaultMatcher(ParamNoDefaultPropMatcher, ParamsMaybeDefaultPropMatcher, KwdsPropMatcher);
        }

        /// <summary>
        /// Same types as the creator above; only the first parameter's name differs.
        /// </summary>
        public virtual IMatcher CreatePyStarEtcNoDefaultStarMatcher(IMatcher ParamNoDefStarAnnotationPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
        {
            return new MatcherProcessor.PyStarEtcNoDefaultStarMatcher(ParamNoDefStarAnnotationPropMatcher, ParamsMaybeDefaultPropMatcher, KwdsPropMatcher);
        }

        public virtual IMatcher CreatePyStarExprExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyStarExprExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Same signature as CreatePyStarNameExprStarMatcher.
        /// </summary>
        public virtual IMatcher CreatePyStarExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            return new MatcherProcessor.PyStarExprStarMatcher(StarBitwiseOrPropMatcher);
        }

        /// <summary>
        /// Sequence typed for PyStarExpr elements plus an optional Comma.
        /// </summary>
        public virtual IMatcher CreatePyStarExprsMatcher(ISeqMatcher<PyStarExpr> StarExprsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyStarExprsMatcher(StarExprsPropMatcher, CommaPropMatcher);
        }

        public virtual IMatcher CreatePyStarNameExprNamedMatcher(IMatcher NamedExprPropMatcher)
        {
            return new MatcherProcessor.PyStarNameExprNamedMatcher(NamedExprPropMatcher);
        }

        public virtual IMatcher CreatePyStarNameExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            return new MatcherProcessor.PyStarNameExprStarMatcher(StarBitwiseOrPropMatcher);
        }

        /// <summary>
        /// Sequence typed for PyStarNamedExpr elements, then two OptionMatchers, Comma and
        /// BackSlash, which share a type.
        /// </summary>
        public virtual IMatcher CreatePyStarNamedExprsMatcher(ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            return new MatcherProcessor.PyStarNamedExprsMatcher(StarNamedExprPropMatcher, CommaPropMatcher, BackSlashPropMatcher);
        }

        public virtual IMatcher CreatePyStarTargetStarMatcher(IMatcher StarTargetPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetStarMatcher(StarTargetPropMatcher);
        }

        /// <summary>
        /// Optional BackSlash then the required TargetWithStarAtom matcher.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetWithStarAtomMatcher(OptionMatcher  BackSlashPropMatcher, IMatcher TargetWithStarAtomPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetWithStarAtomMatcher(BackSlashPropMatcher, TargetWithStarAtomPropMatcher);
        }

        /// <summary>
        /// One required StarTargets matcher and two OptionMatchers, BackSlash1 and BackSlash2,
        /// which can be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsAssignMatcher(IMatcher StarTargetsPropMatcher, OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsAssignMatcher(StarTargetsPropMatcher, BackSlash1PropMatcher, BackSlash2PropMatcher);
        }

        /// <summary>
        /// CreatePyStarTargetsSeqMatcher and CreatePyStarTargetsTupleSequenceMatcher have this
        /// exact signature, so three creators accept the same arguments.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsListSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsListSeqMatcher(StarTargetPropMatcher, CommaPropMatcher);
        }

        public virtual IMatcher CreatePyStarTargetsSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher  CommaPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsSeqMatcher(StarTargetPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Single StarTarget child; the TupleSingle creator below has the same signature.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsSingleMatcher(IMatcher StarTargetPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsSingleMatcher(StarTargetPropMatcher);
        }

        public virtual IMatcher CreatePyStarTargetsTupleSequenceMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher  CommaPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsTupleSequenceMatcher(StarTargetPropMatcher, CommaPropMatcher);
        }

        public virtual IMatcher CreatePyStarTargetsTupleSingleMatcher(IMatcher StarTargetPropMatcher)
        {
            return new MatcherProcessor.PyStarTargetsTupleSingleMatcher(StarTargetPropMatcher);
        }

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        public virtual IMatcher CreatePyStarWildcardMatcher()
        {
            return new MatcherProcessor.PyStarWildcardMatcher();
        }

        /// <summary>
        /// Optional BackSlash then the required Expr.
        /// </summary>
        public virtual IMatcher CreatePyStarredExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyStarredExprMatcher(BackSlashPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// A required StarNamedExpr and an optional StarNamedExprs; CreatePyTupleExprSeqMatcher has
        /// this exact signature.
        /// </summary>
        public virtual IMatcher CreatePySubjectStarNamedExprMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
        {
            return new MatcherProcessor.PySubjectStarNamedExprMatcher(StarNamedExprPropMatcher, StarNamedExprsPropMatcher);
        }

        public virtual IMatcher CreatePyTPSBracedSlicesMatcher(IMatcher BracedSlicesPropMatcher)
        {
            return new MatcherProcessor.PyTPSBracedSlicesMatcher(BracedSlicesPropMatcher);
        }

        /// <summary>
        /// BackSlash optional, DotName required.
        /// </summary>
        public virtual IMatcher CreatePyTPSDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher)
        {
            return new MatcherProcessor.PyTPSDotNameMatcher(BackSlashPropMatcher, DotNamePropMatcher);
        }

        public virtual IMatcher CreatePyTPSGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new MatcherProcessor.PyTPSGenExpMatcher(GenExpPropMatcher);
        }

        /// <summary>
        /// Takes only an optional Arguments matcher.
        /// </summary>
        public virtual IMatcher CreatePyTPSParMatcher(OptionMatcher ArgumentsPropMatcher)
        {
            return new MatcherProcessor.PyTPSParMatcher(ArgumentsPropMatcher);
        }

        /// <summary>
        /// Both parameters are IMatcher; CreatePyTPrimaryDotNameMatcher has the same shape.
        /// </summary>
        public virtual IMatcher CreatePyTPrimaryBracedSlicesMatcher(IMatcher TPrimaryPropMatcher, IMatcher BracedSlicesPropMatcher)
        {
            return new MatcherProcessor.PyTPrimaryBracedSlicesMatcher(TPrimaryPropMatcher, BracedSlicesPropMatcher);
        }

        public virtual IMatcher CreatePyTPrimaryDotNameMatcher(IMatcher TPrimaryPropMatcher, IMatcher DotNamePropMatcher)
        {
            return new MatcherProcessor.PyTPrimaryDotNameMatcher(TPrimaryPropMatcher, DotNamePropMatcher);
        }

        /// <summary>
        /// AtomElem required, then a sequence matcher typed for PyTPrimarySuffix elements.
        /// </summary>
        public virtual IMatcher CreatePyTPrimaryMatcher(IMatcher AtomElemPropMatcher, ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher)
        {
            return new MatcherProcessor.PyTPrimaryMatcher(AtomElemPropMatcher, TPrimarySuffixPropMatcher);
        }

        public virtual IMatcher CreatePyTWSABraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
        {
            return new MatcherProcessor.PyTWSABraceMatcher(TPrimaryBracedSlicesPropMatcher);
        }

        public virtual IMatcher CreatePyTWSADotMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new MatcherProcessor.PyTWSADotMatcher(TPrimaryDotNamePropMatcher);
        }

        /// <summary>
        /// Single StarAtom child.
        /// </summary>
        public virtual IMatcher CreatePyTWSAStarMatcher(IMatcher StarAtomPropMatcher)
        {
            return new MatcherProcessor.PyTWSAStarMatcher(StarAtomPropMatcher);
        }

        /// <summary>
        /// Both Arguments and BackSlash are OptionMatcher and can be swapped unnoticed.
        /// </summary>
        public virtual IMatcher CreatePyTailArgumentsMatcher(OptionMatcher ArgumentsPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            return new MatcherProcessor.PyTailArgumentsMatcher(ArgumentsPropMatcher, BackSlashPropMatcher);
        }

        public virtual IMatcher CreatePyTailBSlicesMatcher(IMatcher BracedSlicesPropMatcher)
        {
            return new MatcherProcessor.PyTailBSlicesMatcher(BracedSlicesPropMatcher);
        }

        /// <summary>
        /// BackSlash optional, DotName required, as in CreatePyDotNameMatcher.
        /// </summary>
        public virtual IMatcher CreatePyTailDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher)
        {
            return new MatcherProcessor.PyTailDotNameMatcher(BackSlashPropMatcher, DotNamePropMatcher);
        }

        /// <summary>
        /// Two OptionMatchers lead, and FuncCall comes last here, while
        /// CreatePyPrimaryFuncCallMatcher puts its FuncCall matcher in the middle.
        /// </summary>
        public virtual IMatcher CreatePyTailFuncCallMatcher(OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher, IMatcher FuncCallPropMatcher)
        {
            return new MatcherProcessor.PyTailFuncCallMatcher(BackSlash1PropMatcher, BackSlash2PropMatcher, FuncCallPropMatcher);
        }

        public virtual IMatcher CreatePyTailGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new MatcherProcessor.PyTailGenExpMatcher(GenExpPropMatcher);
        }

        /// <summary>
        /// The PyTest creators from here each take a single IMatcher for one child.
        /// </summary>
        public virtual IMatcher CreatePyTestArgumentsMatcher(IMatcher ArgumentsPropMatcher)
        {
            return new MatcherProcessor.PyTestArgumentsMatcher(ArgumentsPropMatcher);
        }

        /// <summary>
        /// Same parameter as the SemiColon variant below.
        /// </summary>
        public virtual IMatcher CreatePyTestDelStatNewLineMatcher(IMatcher DelStatPropMatcher)
        {
            return new MatcherProcessor.PyTestDelStatNewLineMatcher(DelStatPropMatcher);
        }

        public virtual IMatcher CreatePyTestDelStatSemiColonMatcher(IMatcher DelStatPropMatcher)
        {
            return new MatcherProcessor.PyTestDelStatSemiColonMatcher(DelStatPropMatcher);
        }

        public virtual IMatcher CreatePyTestTPSDotNameLparMatcher(IMatcher TPSDotNamePropMatcher)
        {
            return new MatcherProcessor.PyTestTPSDotNameLparMatcher(TPSDotNamePropMatcher);
        }

        public virtual IMatcher CreatePyTestTPrimaryDotMatcher(IMatcher TPrimaryPropMatcher)
        {
            return new MatcherProcessor.PyTestTPrimaryDotMatcher(TPrimaryPropMatcher);
        }

        /// <summary>
        /// Single TPrimaryDotName child.
        /// </summary>
        public virtual IMatcher CreatePyTestTPrimaryDotNameCommaMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new MatcherProcessor.PyTestTPrimaryDotNameCommaMatcher(TPrimaryDotNamePropMatcher);
        }

        public virtual IMatcher CreatePyTestTPrimarySuffixDotMatcher(IMatcher TPrimarySuffixPropMatcher)
        {
            return new MatcherProcessor.PyTestTPrimarySuffixDotMatcher(TPrimarySuffixPropMatcher);
        }

        /// <summary>
        /// Body, a sequence typed for PyExceptStarBlock elements, then optional Else and Finally.
        /// The element type is the only difference from CreatePyTryExceptsMatcher's signature.
        /// </summary>
        public virtual IMatcher CreatePyTryExceptStarMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExceptStarBlock> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
        {
            return new MatcherProcessor.PyTryExceptStarMatcher(BodyPropMatcher, ExceptsPropMatcher, ElsePropMatcher, FinallyPropMatcher);
        }

        /// <summary>
        /// The except sequence is typed for PyExcept elements here.
        /// </summary>
        public virtual IMatcher CreatePyTryExceptsMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
        {
            return new MatcherProcessor.PyTryExceptsMatcher(BodyPropMatcher, ExceptsPropMatcher, ElsePropMatcher, FinallyPropMatcher);
        }

        /// <summary>
        /// Takes matchers for only Body and Finally. The PyTryFinally node holds Try, Colon, Body
        /// and Finally in its four slots, and its Builder and Copy also let callers change only
        /// Body and Finally.
        /// </summary>
        public virtual IMatcher CreatePyTryFinallyMatcher(IMatcher BodyPropMatcher, IMatcher FinallyPropMatcher)
        {
            // Body and Finally are forwarded in the same order as PyTryFinally's GetSlot lists
            // them.
            return new MatcherProcessor.PyTryFinallyMatcher(BodyPropMatcher, FinallyPropMatcher);
        }

        /// <summary>
        /// Same signature as CreatePySubjectStarNamedExprMatcher.
        /// </summary>
        public virtual IMatcher CreatePyTupleExprSeqMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
        {
            return new MatcherProcessor.PyTupleExprSeqMatcher(StarNamedExprPropMatcher, StarNamedExprsPropMatcher);
        }

        /// <summary>
        /// Takes only an optional TupleExprSeq matcher.
        /// </summary>
        public virtual IMatcher CreatePyTupleMatcher(OptionMatcher TupleExprSeqPropMatcher)
        {
            return new MatcherProcessor.PyTupleMatcher(TupleExprSeqPropMatcher);
        }

        /// <summary>
        /// Same single-OptionMatcher signature as CreatePyTypeCommentSuffixSingleMatcher.
        /// </summary>
        public virtual IMatcher CreatePyTypeCommentSuffixCommaMatcher(OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyTypeCommentSuffixCommaMatcher(TypeCommentPropMatcher);
        }

        public virtual IMatcher CreatePyTypeCommentSuffixSingleMatcher(OptionMatcher TypeCommentPropMatcher)
        {
            return new MatcherProcessor.PyTypeCommentSuffixSingleMatcher(TypeCommentPropMatcher);
        }

        /// <summary>
        /// Single Expr child.
        /// </summary>
        public virtual IMatcher CreatePyTypeHintMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyTypeHintMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Uses the fully qualified OptionMatcher for both BackSlash parameters. They share a type,
        /// as do Operator and Expr, so swaps within either pair still compile.
        /// </summary>
        public virtual IMatcher CreatePyUnaryExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher, IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyUnaryExprMatcher(BackSlash1PropMatcher, OperatorPropMatcher, BackSlash2PropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; CreatePyUnsupportedStatMatcher below has the same empty signature.
        /// </summary>
        public virtual IMatcher CreatePyUnsupportedExprMatcher()
        {
            return new MatcherProcessor.PyUnsupportedExprMatcher();
        }

        public virtual IMatcher CreatePyUnsupportedStatMatcher()
        {
            return new MatcherProcessor.PyUnsupportedStatMatcher();
        }

        /// <summary>
        /// Single Attr child.
        /// </summary>
        public virtual IMatcher CreatePyValuePatternMatcher(IMatcher AttrPropMatcher)
        {
            return new MatcherProcessor.PyValuePatternMatcher(AttrPropMatcher);
        }

        /// <summary>
        /// Condition and Body are required IMatchers and Else is optional.
        /// </summary>
        public virtual IMatcher CreatePyWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new MatcherProcessor.PyWhileMatcher(ConditionPropMatcher, BodyPropMatcher, ElsePropMatcher);
        }

        /// <summary>
        /// Same parameter types in the same positions as CreatePyWithParMatcher; only the third
        /// parameter's name (TypeComment against Comma) differs.
        /// </summary>
        public virtual IMatcher CreatePyWithCommaMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyWithCommaMatcher(AsyncPropMatcher, WithItemPropMatcher, TypeCommentPropMatcher, BlockPropMatcher);
        }

        /// <summary>
        /// Expr required, StarTarget optional.
        /// </summary>
        public virtual IMatcher CreatePyWithItemMatcher(IMatcher ExprPropMatcher, OptionMatcher StarTargetPropMatcher)
        {
            return new MatcherProcessor.PyWithItemMatcher(ExprPropMatcher, StarTargetPropMatcher);
        }

        public virtual IMatcher CreatePyWithParMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher CommaPropMatcher, IMatcher BlockPropMatcher)
        {
            return new MatcherProcessor.PyWithParMatcher(AsyncPropMatcher, WithItemPropMatcher, CommaPropMatcher, BlockPropMatcher);
        }

        /// <summary>
        /// Single required Expr.
        /// </summary>
        public virtual IMatcher CreatePyYieldExprFromMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.PyYieldExprFromMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// StarExprs is passed here as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyYieldExprStarMatcher(OptionMatcher StarExprsPropMatcher)
        {
            return new MatcherProcessor.PyYieldExprStarMatcher(StarExprsPropMatcher);
        }

        /// <summary>
        /// Single YieldExpr child, like CreatePyAnnotatedYieldMatcher and
        /// CreatePyGroupYieldExprMatcher.
        /// </summary>
        public virtual IMatcher CreatePyYieldStatMatcher(IMatcher YieldExprPropMatcher)
        {
            // As with every creator in this class, a new matcher object is returned on each call.
            return new MatcherProcessor.PyYieldStatMatcher(YieldExprPropMatcher);
        }
    }
}
