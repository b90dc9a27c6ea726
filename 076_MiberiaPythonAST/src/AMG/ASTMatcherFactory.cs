/*
 * Builds matcher objects for Python syntax-tree node kinds, with one creation method per kind.
 * Each method passes its arguments, in the order declared, to the constructor of the matching
 * class and returns the new object typed as IMatcher. Callers build a matcher tree from the leaves
 * up: they create the child matchers first and pass them in. A required child goes in as IMatcher,
 * a slot such as a trailing comma, an else branch or decorators goes in as OptionMatcher, and a
 * run of nodes of one type goes in as ISeqMatcher<T>. The class has no fields, so calls share no
 * state, may come in any order, and each call yields a distinct object.
 */
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Python.AST.AMG.MatcherProcessor;

namespace Miberia.Python.AST.AMG
{
    /// <summary>
    /// Coverage tools that honour this attribute leave the whole class out of their figures. Its
    /// one-line forwarding methods therefore do not change the reported coverage either way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        #region IMatcher Methods
        /// <summary>
        /// Passes a required expression matcher and then an optional second one to a new
        /// PySimpleArgumentMatcher. The factory checks neither argument, so a null reaches the
        /// constructor unchanged and the constructor decides what happens with it. No method in
        /// this class checks its arguments.
        /// </summary>
        public virtual IMatcher CreatePySimpleArgumentMatcher(IMatcher ExprPropMatcher, OptionMatcher Expr2PropMatcher)
        {
            // A new object is built on each call, and the factory keeps no reference to it. Two
            // calls given the same child matchers return two distinct matchers that share the very
            // same child objects.
            return new PySimpleArgumentMatcher(ExprPropMatcher, Expr2PropMatcher);
        }
        /// <summary>
        /// Wraps one named-expression matcher. Each creation method is virtual, so a subclass can
        /// override only this node kind and return its own IMatcher while every other kind is still
        /// built here.
        /// </summary>
        public virtual IMatcher CreatePyArgNamedExprMatcher(IMatcher NamedExprPropMatcher)
        {
            return new PyArgNamedExprMatcher(NamedExprPropMatcher);
        }
        /// <summary>
        /// The ISeqMatcher&lt;PyArgExpr&gt; parameter fixes the element type at compile time. A
        /// sequence matcher that does not convert to that type is refused by the compiler. The
        /// OptionMatcher for the comma-and-keywords part is passed second.
        /// </summary>
        public virtual IMatcher CreatePyArgsExprsMatcher(ISeqMatcher<PyArgExpr> ArgExprsPropMatcher, OptionMatcher CommaKwargsPropMatcher)
        {
            return new PyArgsExprsMatcher(ArgExprsPropMatcher, CommaKwargsPropMatcher);
        }
        /// <summary>
        /// Takes a single keyword-arguments matcher. CreatePyCommaKwargsMatcher further down takes
        /// a parameter with the same name and type. A caller therefore chooses which node class
        /// does the matching by choosing the method, not by passing a flag.
        /// </summary>
        public virtual IMatcher CreatePyArgsKwargsMatcher(IMatcher KwargsPropMatcher)
        {
            return new PyArgsKwargsMatcher(KwargsPropMatcher);
        }
        public virtual IMatcher CreatePyArgStarExprMatcher(IMatcher StarredExprPropMatcher)
        {
            return new PyArgStarExprMatcher(StarredExprPropMatcher);
        }
        /// <summary>
        /// A required part followed by an OptionMatcher comma slot is a shape that recurs below,
        /// for example in the del-target, star-target, key-value, star-named-expression,
        /// star-expression and lambda-parameter methods. In each of those the comma slot is the
        /// last parameter. PyWithParMatcher is the exception: its comma slot comes before the
        /// block.
        /// </summary>
        public virtual IMatcher CreatePyArgumentsMatcher(IMatcher ArgsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyArgumentsMatcher(ArgsPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyCommaKwargsMatcher(IMatcher KwargsPropMatcher)
        {
            return new PyCommaKwargsMatcher(KwargsPropMatcher);
        }
        public virtual IMatcher CreatePyDoubleStarExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyDoubleStarExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The name matcher is forwarded first and the expression matcher second. Both are typed
        /// IMatcher, so the compiler cannot catch them being swapped at a call site. The same
        /// caution holds for every method below that takes two or more IMatcher parameters in a
        /// row.
        /// </summary>
        public virtual IMatcher CreatePyKwargMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
        {
            return new PyKwargMatcher(NamePropMatcher, ExprPropMatcher);
        }
        /// <summary>
        /// The KwargOrDoubleStar and KwargOrStar methods give one creation method per alternative.
        /// Each one wraps only the child for its own alternative, so the alternative is chosen by
        /// which method the caller calls.
        /// </summary>
        public virtual IMatcher CreatePyKwargOrDoubleStarDoubleStarMatcher(IMatcher DoubleStarExprPropMatcher)
        {
            return new PyKwargOrDoubleStarDoubleStarMatcher(DoubleStarExprPropMatcher);
        }
        public virtual IMatcher CreatePyKwargOrDoubleStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            return new PyKwargOrDoubleStarKwargMatcher(KwargPropMatcher);
        }
        public virtual IMatcher CreatePyKwargOrStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            return new PyKwargOrStarKwargMatcher(KwargPropMatcher);
        }
        public virtual IMatcher CreatePyKwargOrStarStarMatcher(IMatcher StarredExprPropMatcher)
        {
            return new PyKwargOrStarStarMatcher(StarredExprPropMatcher);
        }
        /// <summary>
        /// The sequence comes in here as a plain IMatcher, so building this node takes layers.
        /// First an ISeqMatcher&lt;PyKwargOrDoubleStar&gt; is built, then it goes to
        /// CreatePyKwargsDoubleStarSeqMatcher, and that result is passed here. The star form uses
        /// CreatePyKwargsStarSeqMatcher and CreatePyKwargsStarMatcher in the same way.
        /// </summary>
        public virtual IMatcher CreatePyKwargsDoubleStarMatcher(IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            return new PyKwargsDoubleStarMatcher(KwargsDoubleStarSeqPropMatcher);
        }
        public virtual IMatcher CreatePyKwargsDoubleStarSeqMatcher(ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher)
        {
            return new PyKwargsDoubleStarSeqMatcher(KwargOrDoubleStarsPropMatcher);
        }
        public virtual IMatcher CreatePyKwargsStarMatcher(IMatcher KwargsStarSeqPropMatcher)
        {
            return new PyKwargsStarMatcher(KwargsStarSeqPropMatcher);
        }
        /// <summary>
        /// The star-sequence matcher goes first and the double-star-sequence matcher second. Their
        /// parameter names match the outputs of the two Seq methods around this one. Because both
        /// are IMatcher, the order rests on the caller.
        /// </summary>
        public virtual IMatcher CreatePyKwargsStarDoubleStarMatcher(IMatcher KwargsStarSeqPropMatcher, IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            return new PyKwargsStarDoubleStarMatcher(KwargsStarSeqPropMatcher, KwargsDoubleStarSeqPropMatcher);
        }
        public virtual IMatcher CreatePyKwargsStarSeqMatcher(ISeqMatcher<PyKwargOrStar> KwargOrStarsPropMatcher)
        {
            return new PyKwargsStarSeqMatcher(KwargOrStarsPropMatcher);
        }
        public virtual IMatcher CreatePyStarredExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyStarredExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The del-target methods that follow each wrap one child. The two DelTPrimary ones take a
        /// matcher whose parameter name matches the output of CreatePyTPrimaryBracedSlicesMatcher
        /// or CreatePyTPrimaryDotNameMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDelTPrimaryBracedSlicesMatcher(IMatcher TPrimaryBSlicesPropMatcher)
        {
            return new PyDelTPrimaryBracedSlicesMatcher(TPrimaryBSlicesPropMatcher);
        }
        public virtual IMatcher CreatePyDelTPrimaryDotNameMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new PyDelTPrimaryDotNameMatcher(TPrimaryDotNamePropMatcher);
        }
        public virtual IMatcher CreatePyDelTAtomTargetMatcher(IMatcher TargetPropMatcher)
        {
            return new PyDelTAtomTargetMatcher(TargetPropMatcher);
        }
        /// <summary>
        /// The B and P atom-target methods have the same single OptionMatcher slot. They differ
        /// only in the node class they construct, so which one is called decides the node kind
        /// matched.
        /// </summary>
        public virtual IMatcher CreatePyDelTAtomTargetsBMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            return new PyDelTAtomTargetsBMatcher(DelTargetsPropMatcher);
        }
        public virtual IMatcher CreatePyDelTAtomTargetsPMatcher(OptionMatcher DelTargetsPropMatcher)
        {
            return new PyDelTAtomTargetsPMatcher(DelTargetsPropMatcher);
        }
        public virtual IMatcher CreatePyDelTNameMatcher(IMatcher NamePropMatcher)
        {
            return new PyDelTNameMatcher(NamePropMatcher);
        }
        /// <summary>
        /// Its output matches the BracedSlicesPropMatcher parameter taken by
        /// CreatePyTPrimaryBracedSlicesMatcher, CreatePyTPSBracedSlicesMatcher and
        /// CreatePyTailBSlicesMatcher. A single slices matcher can therefore be shared by several
        /// of these wrappers.
        /// </summary>
        public virtual IMatcher CreatePyBracedSlicesMatcher(IMatcher SlicesPropMatcher)
        {
            return new PyBracedSlicesMatcher(SlicesPropMatcher);
        }
        /// <summary>
        /// The element type is ISeqMatcher&lt;PyDelTarget&gt;, followed by the usual trailing comma
        /// slot.
        /// </summary>
        public virtual IMatcher CreatePyDelTargetsMatcher(ISeqMatcher<PyDelTarget> TargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyDelTargetsMatcher(TargetPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyDotNameMatcher(IMatcher NamePropMatcher)
        {
            return new PyDotNameMatcher(NamePropMatcher);
        }
        /// <summary>
        /// This list-sequence method, CreatePyStarTargetsSeqMatcher and
        /// CreatePyStarTargetsTupleSequenceMatcher have the same parameter shape:
        /// ISeqMatcher&lt;PyStarTarget&gt; and then an OptionMatcher. Only the constructed class
        /// tells them apart.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsListSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyStarTargetsListSeqMatcher(StarTargetPropMatcher, CommaPropMatcher);
        }
        /// <summary>
        /// The TPrimary matcher goes first and the suffix matcher second, here and in the DotName
        /// form below.
        /// </summary>
        public virtual IMatcher CreatePyTPrimaryBracedSlicesMatcher(IMatcher TPrimaryPropMatcher, IMatcher BracedSlicesPropMatcher)
        {
            return new PyTPrimaryBracedSlicesMatcher(TPrimaryPropMatcher, BracedSlicesPropMatcher);
        }
        public virtual IMatcher CreatePyTPrimaryDotNameMatcher(IMatcher TPrimaryPropMatcher, IMatcher DotNamePropMatcher)
        {
            return new PyTPrimaryDotNameMatcher(TPrimaryPropMatcher, DotNamePropMatcher);
        }
        /// <summary>
        /// These brace and dot forms take the same kind of argument as the TWSA Brace and Dot
        /// methods further down. The same child matcher object can be handed to both families.
        /// </summary>
        public virtual IMatcher CreatePySingleSubsAttribTargetBraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
        {
            return new PySingleSubsAttribTargetBraceMatcher(TPrimaryBracedSlicesPropMatcher);
        }
        public virtual IMatcher CreatePySingleSubsAttribTargetDotMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new PySingleSubsAttribTargetDotMatcher(TPrimaryDotNamePropMatcher);
        }
        public virtual IMatcher CreatePySingleTargetNameMatcher(IMatcher NamePropMatcher)
        {
            return new PySingleTargetNameMatcher(NamePropMatcher);
        }
        /// <summary>
        /// Takes a single-target matcher as its child. Any IMatcher fits, including one returned by
        /// this same method, so how deep the nesting goes is set only by how the caller composes
        /// the calls.
        /// </summary>
        public virtual IMatcher CreatePySingleTargetPSingleMatcher(IMatcher SingleTargetPropMatcher)
        {
            return new PySingleTargetPSingleMatcher(SingleTargetPropMatcher);
        }
        public virtual IMatcher CreatePySingleTargetSingleSubscriptMatcher(IMatcher SingleSubscriptAttributeTargetPropMatcher)
        {
            return new PySingleTargetSingleSubscriptMatcher(SingleSubscriptAttributeTargetPropMatcher);
        }
        /// <summary>
        /// Of the star-atom forms, B and P take an OptionMatcher, while the name and target forms
        /// take a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyStarAtomBStarMatcher(OptionMatcher StarTargetsListSeqPropMatcher)
        {
            return new PyStarAtomBStarMatcher(StarTargetsListSeqPropMatcher);
        }
        public virtual IMatcher CreatePyStarAtomNameMatcher(IMatcher NamePropMatcher)
        {
            return new PyStarAtomNameMatcher(NamePropMatcher);
        }
        public virtual IMatcher CreatePyStarAtomPStarMatcher(OptionMatcher StarTargetsTupleSeqPropMatcher)
        {
            return new PyStarAtomPStarMatcher(StarTargetsTupleSeqPropMatcher);
        }
        public virtual IMatcher CreatePyStarAtomPTargetMatcher(IMatcher TargetWithStarAtomPropMatcher)
        {
            return new PyStarAtomPTargetMatcher(TargetWithStarAtomPropMatcher);
        }
        /// <summary>
        /// Each of these star-target methods wraps exactly one child matcher.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetStarMatcher(IMatcher StarTargetPropMatcher)
        {
            return new PyStarTargetStarMatcher(StarTargetPropMatcher);
        }
        public virtual IMatcher CreatePyStarTargetWithStarAtomMatcher(IMatcher TargetWithStarAtomPropMatcher)
        {
            return new PyStarTargetWithStarAtomMatcher(TargetWithStarAtomPropMatcher);
        }
        public virtual IMatcher CreatePyStarTargetsSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyStarTargetsSeqMatcher(StarTargetPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyStarTargetsSingleMatcher(IMatcher StarTargetPropMatcher)
        {
            return new PyStarTargetsSingleMatcher(StarTargetPropMatcher);
        }
        /// <summary>
        /// The comma parameter is spelled in upper case here but sits last, as in the other
        /// sequence-plus-comma methods.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsTupleSequenceMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher, OptionMatcher COMMAPropMatcher)
        {
            return new PyStarTargetsTupleSequenceMatcher(StarTargetPropMatcher, COMMAPropMatcher);
        }
        /// <summary>
        /// Single-element counterpart of the tuple-sequence method above. It takes one IMatcher
        /// instead of an ISeqMatcher&lt;PyStarTarget&gt; and has no comma slot.
        /// </summary>
        public virtual IMatcher CreatePyStarTargetsTupleSingleMatcher(IMatcher StarTargetPropMatcher)
        {
            return new PyStarTargetsTupleSingleMatcher(StarTargetPropMatcher);
        }
        /// <summary>
        /// The three TWSA forms are Brace, Dot and Star. Each takes one matcher, and the Star
        /// form's argument matches what the star-atom methods above return.
        /// </summary>
        public virtual IMatcher CreatePyTWSABraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
        {
            return new PyTWSABraceMatcher(TPrimaryBracedSlicesPropMatcher);
        }
        public virtual IMatcher CreatePyTWSADotMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new PyTWSADotMatcher(TPrimaryDotNamePropMatcher);
        }
        public virtual IMatcher CreatePyTWSAStarMatcher(IMatcher StarAtomPropMatcher)
        {
            return new PyTWSAStarMatcher(StarAtomPropMatcher);
        }
        /// <summary>
        /// The atom element comes first and the suffix run second, typed
        /// ISeqMatcher&lt;PyTPrimarySuffix&gt;. The four TPS methods that follow each wrap one
        /// child.
        /// </summary>
        public virtual IMatcher CreatePyTPrimaryMatcher(IMatcher AtomElemPropMatcher, ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher)
        {
            return new PyTPrimaryMatcher(AtomElemPropMatcher, TPrimarySuffixPropMatcher);
        }
        public virtual IMatcher CreatePyTPSBracedSlicesMatcher(IMatcher BracedSlicesPropMatcher)
        {
            return new PyTPSBracedSlicesMatcher(BracedSlicesPropMatcher);
        }
        public virtual IMatcher CreatePyTPSDotNameMatcher(IMatcher DotNamePropMatcher)
        {
            return new PyTPSDotNameMatcher(DotNamePropMatcher);
        }
        public virtual IMatcher CreatePyTPSGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new PyTPSGenExpMatcher(GenExpPropMatcher);
        }
        /// <summary>
        /// The arguments slot is an OptionMatcher here, the same shape as
        /// CreatePyTailArgumentsMatcher further down.
        /// </summary>
        public virtual IMatcher CreatePyTPSParMatcher(OptionMatcher ArgumentsPropMatcher)
        {
            return new PyTPSParMatcher(ArgumentsPropMatcher);
        }
        public virtual IMatcher CreatePyGroupNamedExprMatcher(IMatcher NamedExprPropMatcher)
        {
            return new PyGroupNamedExprMatcher(NamedExprPropMatcher);
        }
        public virtual IMatcher CreatePyGroupYieldExprMatcher(IMatcher YieldExprPropMatcher)
        {
            return new PyGroupYieldExprMatcher(YieldExprPropMatcher);
        }
        /// <summary>
        /// No child matchers are passed in. Overriding this method is the only way to change what
        /// this factory builds for the node kind. The same holds for the other parameterless
        /// methods, such as the unsupported-expression, slash, break, continue, pass and
        /// import-star ones.
        /// </summary>
        public virtual IMatcher CreatePyAtomEllipsisMatcher()
        {
            return new PyAtomEllipsisMatcher();
        }
        public virtual IMatcher CreatePyAtomGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new PyAtomGenExpMatcher(GenExpPropMatcher);
        }
        public virtual IMatcher CreatePyAtomGroupMatcher(IMatcher GroupPropMatcher)
        {
            return new PyAtomGroupMatcher(GroupPropMatcher);
        }
        public virtual IMatcher CreatePyAtomLiteralMatcher(IMatcher LiteralPropMatcher)
        {
            return new PyAtomLiteralMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreatePyAtomNameMatcher(IMatcher NamePropMatcher)
        {
            return new PyAtomNameMatcher(NamePropMatcher);
        }
        /// <summary>
        /// Takes a sequence of PyLiteralString matchers, so a run of strings is matched element by
        /// element through the sequence matcher and not through one literal matcher.
        /// </summary>
        public virtual IMatcher CreatePyAtomStringsMatcher(ISeqMatcher<PyLiteralString> StringsPropMatcher)
        {
            return new PyAtomStringsMatcher(StringsPropMatcher);
        }
        /// <summary>
        /// The single slot here is an OptionMatcher. CreatePyDictExprMatcher further down instead
        /// takes a plain IMatcher for its elements.
        /// </summary>
        public virtual IMatcher CreatePyDictMatcher(OptionMatcher DoubleStarKvpairsPropMatcher)
        {
            return new PyDictMatcher(DoubleStarKvpairsPropMatcher);
        }
        /// <summary>
        /// The two DoubleStarKvpair methods are alternatives. One wraps a bitwise-or matcher and
        /// the other wraps a key-value pair matcher, and a sequence of either goes into
        /// CreatePyDoubleStarKvpairsMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarKvpairDoubleMatcher(IMatcher BitwiseOrPropMatcher)
        {
            return new PyDoubleStarKvpairDoubleMatcher(BitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyDoubleStarKvpairPairMatcher(IMatcher KvpairPropMatcher)
        {
            return new PyDoubleStarKvpairPairMatcher(KvpairPropMatcher);
        }
        public virtual IMatcher CreatePyDoubleStarKvpairsMatcher(ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyDoubleStarKvpairsMatcher(DoubleStarKvpairsPropMatcher, CommaPropMatcher);
        }
        /// <summary>
        /// The left expression is forwarded first and the right one second. CreatePyDictCompMatcher
        /// takes a KvpairPropMatcher, so a matcher from here can serve as its first argument.
        /// </summary>
        public virtual IMatcher CreatePyKvpairMatcher(IMatcher LExprPropMatcher, IMatcher RExprPropMatcher)
        {
            return new PyKvpairMatcher(LExprPropMatcher, RExprPropMatcher);
        }
        /// <summary>
        /// This run of fifteen operator methods, through CreatePySubstractionMatcher, all take the
        /// same two IMatcher parameters, Left then Right. Only the class built differs, so the
        /// operator matched is chosen by the method called, and swapped operands compile without
        /// complaint.
        /// </summary>
        public virtual IMatcher CreatePyAddMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyAddMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyBinAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyBinAndMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyBinOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyBinOrMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyDistinctMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyDistinctMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyDivisionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyDivisionMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyEqMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyFloorDivisionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyFloorDivisionMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyGreaterThanMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyGreaterThanOrEqualMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyGreaterThanOrEqualMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyInMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyInMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyIsMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyIsMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyLessThanMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyLessThanOrEqualMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyLessThanOrEqualMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyModuloMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyModuloMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePySubstractionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PySubstractionMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyDictExprMatcher(IMatcher ElementsPropMatcher)
        {
            return new PyDictExprMatcher(ElementsPropMatcher);
        }
        /// <summary>
        /// The atom matcher goes first and the trailers matcher second. The trailers parameter name
        /// matches the output of CreatePyTrailerExprSeqMatcher, which wraps an
        /// ISeqMatcher&lt;PyTrailerExpr&gt;.
        /// </summary>
        public virtual IMatcher CreatePyExprAtomExprMatcher(IMatcher AnAtomPropMatcher, IMatcher TrailersPropMatcher)
        {
            return new PyExprAtomExprMatcher(AnAtomPropMatcher, TrailersPropMatcher);
        }
        /// <summary>
        /// The list and tuple expression methods take an OptionMatcher for their elements, while
        /// the dict expression method above takes a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePyListExprMatcher(OptionMatcher ElementsPropMatcher)
        {
            return new PyListExprMatcher(ElementsPropMatcher);
        }
        public virtual IMatcher CreatePySimpleLiteralExprMatcher(IMatcher LiteralPropMatcher)
        {
            return new PySimpleLiteralExprMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreatePySingleAccessMatcher(IMatcher NamePropMatcher)
        {
            return new PySingleAccessMatcher(NamePropMatcher);
        }
        public virtual IMatcher CreatePyTupleExprMatcher(OptionMatcher ElementsPropMatcher)
        {
            return new PyTupleExprMatcher(ElementsPropMatcher);
        }
        /// <summary>
        /// These methods can refer to each other. A power matcher takes a primary and an optional
        /// double-star factor, the double-star factor wraps a factor, and
        /// CreatePyFactorPowerMatcher wraps a power. For example, a factor from
        /// CreatePyFactorPowerMatcher can be wrapped by CreatePyDoubleStarFactorMatcher and then
        /// supplied in the DoubleStarFactor slot of CreatePyPowerMatcher.
        /// </summary>
        public virtual IMatcher CreatePyDoubleStarFactorMatcher(IMatcher FactorPropMatcher)
        {
            return new PyDoubleStarFactorMatcher(FactorPropMatcher);
        }
        /// <summary>
        /// The operator matcher comes before the factor matcher here, which is the reverse of the
        /// Op methods below, where the operator sits in the middle.
        /// </summary>
        public virtual IMatcher CreatePyFactorOpMatcher(IMatcher OperatorPropMatcher, IMatcher FactorPropMatcher)
        {
            return new PyFactorOpMatcher(OperatorPropMatcher, FactorPropMatcher);
        }
        public virtual IMatcher CreatePyFactorPowerMatcher(IMatcher PowerPropMatcher)
        {
            return new PyFactorPowerMatcher(PowerPropMatcher);
        }
        public virtual IMatcher CreatePyPowerMatcher(IMatcher PrimaryPropMatcher, OptionMatcher DoubleStarFactorPropMatcher)
        {
            return new PyPowerMatcher(PrimaryPropMatcher, DoubleStarFactorPropMatcher);
        }
        /// <summary>
        /// The parameter order is Term, Operator, Sum. In each XxxOpYyy method the first parameter
        /// is the same one the plain form takes: Term here, as in CreatePySumTermMatcher, and
        /// Factor in CreatePyTermOpFactorMatcher, as in CreatePyTermFactorMatcher.
        /// </summary>
        public virtual IMatcher CreatePySumOpTermMatcher(IMatcher TermPropMatcher, IMatcher OperatorPropMatcher, IMatcher SumPropMatcher)
        {
            return new PySumOpTermMatcher(TermPropMatcher, OperatorPropMatcher, SumPropMatcher);
        }
        public virtual IMatcher CreatePySumTermMatcher(IMatcher TermPropMatcher)
        {
            return new PySumTermMatcher(TermPropMatcher);
        }
        public virtual IMatcher CreatePyTermFactorMatcher(IMatcher FactorPropMatcher)
        {
            return new PyTermFactorMatcher(FactorPropMatcher);
        }
        public virtual IMatcher CreatePyTermOpFactorMatcher(IMatcher FactorPropMatcher, IMatcher OperatorPropMatcher, IMatcher TermPropMatcher)
        {
            return new PyTermOpFactorMatcher(FactorPropMatcher, OperatorPropMatcher, TermPropMatcher);
        }
        /// <summary>
        /// The three bitwise Op methods take two matchers and no operator matcher, unlike the Sum,
        /// Term and ShiftExpr Op methods, which take three. The rule that the first parameter
        /// matches the plain form still holds: ShiftExpr here, BitwiseXor for Or, and BitwiseAnd
        /// for Xor.
        /// </summary>
        public virtual IMatcher CreatePyBitwiseAndOpShiftMatcher(IMatcher ShiftExprPropMatcher, IMatcher BitwiseAndPropMatcher)
        {
            return new PyBitwiseAndOpShiftMatcher(ShiftExprPropMatcher, BitwiseAndPropMatcher);
        }
        public virtual IMatcher CreatePyBitwiseAndShiftMatcher(IMatcher ShiftExprPropMatcher)
        {
            return new PyBitwiseAndShiftMatcher(ShiftExprPropMatcher);
        }
        public virtual IMatcher CreatePyBitwiseOrOpXorMatcher(IMatcher BitwiseXorPropMatcher, IMatcher BitwiseOrPropMatcher)
        {
            return new PyBitwiseOrOpXorMatcher(BitwiseXorPropMatcher, BitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyBitwiseOrXorMatcher(IMatcher BitwiseXorPropMatcher)
        {
            return new PyBitwiseOrXorMatcher(BitwiseXorPropMatcher);
        }
        public virtual IMatcher CreatePyBitwiseXorAndMatcher(IMatcher BitwiseAndPropMatcher)
        {
            return new PyBitwiseXorAndMatcher(BitwiseAndPropMatcher);
        }
        public virtual IMatcher CreatePyBitwiseXorOpAndMatcher(IMatcher BitwiseAndPropMatcher, IMatcher BitwiseXorPropMatcher)
        {
            return new PyBitwiseXorOpAndMatcher(BitwiseAndPropMatcher, BitwiseXorPropMatcher);
        }
        /// <summary>
        /// Sum first, operator second and ShiftExpr third, following the same rule as
        /// CreatePyShiftExprSumMatcher, which takes only Sum.
        /// </summary>
        public virtual IMatcher CreatePyShiftExprOpSumMatcher(IMatcher SumPropMatcher, IMatcher OperatorPropMatcher, IMatcher ShiftExprPropMatcher)
        {
            return new PyShiftExprOpSumMatcher(SumPropMatcher, OperatorPropMatcher, ShiftExprPropMatcher);
        }
        public virtual IMatcher CreatePyShiftExprSumMatcher(IMatcher SumPropMatcher)
        {
            return new PyShiftExprSumMatcher(SumPropMatcher);
        }
        public virtual IMatcher CreatePyCompareOpMatcher(IMatcher OperatorPropMatcher)
        {
            return new PyCompareOpMatcher(OperatorPropMatcher);
        }
        /// <summary>
        /// The compare-operator matcher goes first and the bitwise-or matcher second. A sequence of
        /// these pairs, typed ISeqMatcher&lt;PyCompareOpBitwiseOrPair&gt;, is what
        /// CreatePyComparisonMatcher expects after its leading bitwise-or matcher.
        /// </summary>
        public virtual IMatcher CreatePyCompareOpBitwiseOrPairMatcher(IMatcher CompareOpPropMatcher, IMatcher BitwiseOrPropMatcher)
        {
            return new PyCompareOpBitwiseOrPairMatcher(CompareOpPropMatcher, BitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyComparisonMatcher(IMatcher BitwiseOrPropMatcher, ISeqMatcher<PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairsPropMatcher)
        {
            return new PyComparisonMatcher(BitwiseOrPropMatcher, CompareOpBitwiseOrPairsPropMatcher);
        }
        /// <summary>
        /// The types stack up. A disjunction takes a sequence of PyConjunction, a conjunction takes
        /// a sequence of PyInversion, and the inversion methods wrap a comparison or, in the not
        /// form, another inversion. A boolean-expression matcher is built from comparisons upward
        /// through these four methods.
        /// </summary>
        public virtual IMatcher CreatePyConjunctionMatcher(ISeqMatcher<PyInversion> InversionsPropMatcher)
        {
            return new PyConjunctionMatcher(InversionsPropMatcher);
        }
        public virtual IMatcher CreatePyDisjunctionMatcher(ISeqMatcher<PyConjunction> ConjunctionsPropMatcher)
        {
            return new PyDisjunctionMatcher(ConjunctionsPropMatcher);
        }
        /// <summary>
        /// The disjunction matcher comes first and the optional if-part second.
        /// CreatePyIfDisjunctionMatcher builds that if-part from a disjunction and an expression,
        /// in that order.
        /// </summary>
        public virtual IMatcher CreatePyExprDisjunctionMatcher(IMatcher DisjunctionPropMatcher, OptionMatcher IfDisjunctionPropMatcher)
        {
            return new PyExprDisjunctionMatcher(DisjunctionPropMatcher, IfDisjunctionPropMatcher);
        }
        public virtual IMatcher CreatePyIfDisjunctionMatcher(IMatcher DisjunctionPropMatcher, IMatcher ExprPropMatcher)
        {
            return new PyIfDisjunctionMatcher(DisjunctionPropMatcher, ExprPropMatcher);
        }
        public virtual IMatcher CreatePyInversionComparisonMatcher(IMatcher ComparisonPropMatcher)
        {
            return new PyInversionComparisonMatcher(ComparisonPropMatcher);
        }
        public virtual IMatcher CreatePyInversionNotMatcher(IMatcher InversionPropMatcher)
        {
            return new PyInversionNotMatcher(InversionPropMatcher);
        }
        /// <summary>
        /// Three slots in order: an optional await, a required atom element, and a run of PyTail
        /// matchers. The tail parameter names match the outputs of the four Tail methods near the
        /// end.
        /// </summary>
        public virtual IMatcher CreatePyPrimaryMatcher(OptionMatcher AwaitPropMatcher, IMatcher AtomElemPropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
        {
            return new PyPrimaryMatcher(AwaitPropMatcher, AtomElemPropMatcher, TailPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaKwdsMatcher(IMatcher LambdaParamNoDefaultPropMatcher)
        {
            return new PyLambdaKwdsMatcher(LambdaParamNoDefaultPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaParamMatcher(IMatcher NamePropMatcher)
        {
            return new PyLambdaParamMatcher(NamePropMatcher);
        }
        /// <summary>
        /// The name comes first, then optional default and comma slots. The no-default form drops
        /// the middle slot, and the with-default form makes the default required.
        /// </summary>
        public virtual IMatcher CreatePyLambdaParamMaybeDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyLambdaParamMaybeDefaultMatcher(NamePropMatcher, DefaultPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaParamNoDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyLambdaParamNoDefaultMatcher(NamePropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaParamsStarEtcMatcher(IMatcher LambdaStarEtcPropMatcher)
        {
            return new PyLambdaParamsStarEtcMatcher(LambdaStarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaParamWithDefaultMatcher(IMatcher NamePropMatcher, IMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyLambdaParamWithDefaultMatcher(NamePropMatcher, DefaultPropMatcher, CommaPropMatcher);
        }
        /// <summary>
        /// Any IMatcher fits the slash slot, including the parameterless results of
        /// CreatePySlashCommaMatcher and CreatePySlashLARParMatcher. The lambda parameter sequence
        /// goes first.
        /// </summary>
        public virtual IMatcher CreatePyLambdaSlashNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new PyLambdaSlashNoDefaultMatcher(LambdaParamNoDefaultsPropMatcher, SlashCommaOrSlashPropMatcher);
        }
        /// <summary>
        /// The no-default sequence, the with-default sequence and the slash matcher are forwarded
        /// in that order. PySlashWithDefaultMatcher further down has the same shape for ordinary
        /// parameters.
        /// </summary>
        public virtual IMatcher CreatePyLambdaSlashWithDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new PyLambdaSlashWithDefaultMatcher(LambdaParamNoDefaultsPropMatcher, LambdaParamWithDefaultsPropMatcher, SlashCommaOrSlashPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaStarEtcKwdsMatcher(IMatcher LambdaKwdsPropMatcher)
        {
            return new PyLambdaStarEtcKwdsMatcher(LambdaKwdsPropMatcher);
        }
        /// <summary>
        /// The star form takes a leading parameter matcher, and the star-comma form below does not.
        /// Both end with an ISeqMatcher&lt;PyLambdaParamMaybeDefault&gt; and an optional keywords
        /// slot.
        /// </summary>
        public virtual IMatcher CreatePyLambdaStarEtcStarMatcher(IMatcher LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            return new PyLambdaStarEtcStarMatcher(LambdaParamNoDefaultPropMatcher, LambdaParamMaybeDefaultsPropMatcher, LambdaKwdsPropMatcher);
        }
        public virtual IMatcher CreatePyLambdaStarEtcStarCommaMatcher(ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            return new PyLambdaStarEtcStarCommaMatcher(LambdaParamMaybeDefaultsPropMatcher, LambdaKwdsPropMatcher);
        }
        /// <summary>
        /// Four slots in order: optional async, atom element, one disjunction, and a run of further
        /// PyDisjunction matchers. CreatePyForIfClausesMatcher then gathers a sequence of these
        /// clause matchers.
        /// </summary>
        public virtual IMatcher CreatePyForIfClauseMatcher(OptionMatcher AsyncPropMatcher, IMatcher AtomElemPropMatcher, IMatcher DisjunctionPropMatcher, ISeqMatcher<PyDisjunction> DisjunctionsPropMatcher)
        {
            return new PyForIfClauseMatcher(AsyncPropMatcher, AtomElemPropMatcher, DisjunctionPropMatcher, DisjunctionsPropMatcher);
        }
        public virtual IMatcher CreatePyForIfClausesMatcher(ISeqMatcher<PyForIfClause> ForIfClausePropMatcher)
        {
            return new PyForIfClausesMatcher(ForIfClausePropMatcher);
        }
        /// <summary>
        /// The named expression comes first and the clauses second. The list and set comprehension
        /// methods have the same shape, and the dict form takes a key-value pair matcher in the
        /// first place instead.
        /// </summary>
        public virtual IMatcher CreatePyGenExpMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new PyGenExpMatcher(NamedExprPropMatcher, ForIfClausesPropMatcher);
        }
        public virtual IMatcher CreatePyNamedExprExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyNamedExprExprMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyNamedExprNameMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
        {
            return new PyNamedExprNameMatcher(NamePropMatcher, ExprPropMatcher);
        }
        /// <summary>
        /// Each of these atom methods wraps one child: dict, dict comprehension, list, list
        /// comprehension, set, set comprehension and tuple. The atom kind matched is chosen by
        /// which method is called.
        /// </summary>
        public virtual IMatcher CreatePyAtomDictMatcher(IMatcher DictPropMatcher)
        {
            return new PyAtomDictMatcher(DictPropMatcher);
        }
        public virtual IMatcher CreatePyAtomDictCompMatcher(IMatcher DictCompPropMatcher)
        {
            return new PyAtomDictCompMatcher(DictCompPropMatcher);
        }
        public virtual IMatcher CreatePyAtomListMatcher(IMatcher ListPropMatcher)
        {
            return new PyAtomListMatcher(ListPropMatcher);
        }
        public virtual IMatcher CreatePyAtomListCompMatcher(IMatcher ListCompPropMatcher)
        {
            return new PyAtomListCompMatcher(ListCompPropMatcher);
        }
        public virtual IMatcher CreatePyAtomSetMatcher(IMatcher SetPropMatcher)
        {
            return new PyAtomSetMatcher(SetPropMatcher);
        }
        public virtual IMatcher CreatePyAtomSetCompMatcher(IMatcher SetCompPropMatcher)
        {
            return new PyAtomSetCompMatcher(SetCompPropMatcher);
        }
        public virtual IMatcher CreatePyAtomTupleMatcher(IMatcher TuplePropMatcher)
        {
            return new PyAtomTupleMatcher(TuplePropMatcher);
        }
        public virtual IMatcher CreatePyEmbededExprMatcher(IMatcher CompPropMatcher)
        {
            return new PyEmbededExprMatcher(CompPropMatcher);
        }
        /// <summary>
        /// Both this method and CreatePyExprSequenceMatcher take an ISeqMatcher&lt;PyExpr&gt;. Only
        /// the class built differs.
        /// </summary>
        public virtual IMatcher CreatePyExprsMatcher(ISeqMatcher<PyExpr> ExprsPropMatcher)
        {
            return new PyExprsMatcher(ExprsPropMatcher);
        }
        public virtual IMatcher CreatePyStarBitwiseOrMatcher(IMatcher BitwiseOrPropMatcher)
        {
            return new PyStarBitwiseOrMatcher(BitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyUnsupportedExprMatcher()
        {
            return new PyUnsupportedExprMatcher();
        }
        public virtual IMatcher CreatePyStarExprExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyStarExprExprMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyStarExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            return new PyStarExprStarMatcher(StarBitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyStarNamedExprsMatcher(ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyStarNamedExprsMatcher(StarNamedExprPropMatcher, CommaPropMatcher);
        }
        /// <summary>
        /// These two star-name forms are the alternatives that an
        /// ISeqMatcher&lt;PyStarNamedExpr&gt; for CreatePyStarNamedExprsMatcher can be built from.
        /// One wraps a named expression and the other a star bitwise-or matcher.
        /// </summary>
        public virtual IMatcher CreatePyStarNameExprNamedMatcher(IMatcher NamedExprPropMatcher)
        {
            return new PyStarNameExprNamedMatcher(NamedExprPropMatcher);
        }
        public virtual IMatcher CreatePyStarNameExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            return new PyStarNameExprStarMatcher(StarBitwiseOrPropMatcher);
        }
        public virtual IMatcher CreatePyArgumentListMatcher(ISeqMatcher<PyArgument> ArgumentsPropMatcher)
        {
            return new PyArgumentListMatcher(ArgumentsPropMatcher);
        }
        public virtual IMatcher CreatePyMemberAccessExprMatcher(IMatcher MemberPropMatcher)
        {
            return new PyMemberAccessExprMatcher(MemberPropMatcher);
        }
        public virtual IMatcher CreatePySubscriptExprMatcher(IMatcher SubscriptsPropMatcher)
        {
            return new PySubscriptExprMatcher(SubscriptsPropMatcher);
        }
        public virtual IMatcher CreatePyTrailerExprSeqMatcher(ISeqMatcher<PyTrailerExpr> TrailersPropMatcher)
        {
            return new PyTrailerExprSeqMatcher(TrailersPropMatcher);
        }
        /// <summary>
        /// The from form requires an expression matcher, and the star form takes its expressions
        /// through an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePyYieldExprFromMatcher(IMatcher ExprPropMatcher)
        {
            return new PyYieldExprFromMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyYieldExprStarMatcher(OptionMatcher StarExprsPropMatcher)
        {
            return new PyYieldExprStarMatcher(StarExprsPropMatcher);
        }
        public virtual IMatcher CreatePyDictCompMatcher(IMatcher KvpairPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new PyDictCompMatcher(KvpairPropMatcher, ForIfClausesPropMatcher);
        }
        public virtual IMatcher CreatePyListCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new PyListCompMatcher(NamedExprPropMatcher, ForIfClausesPropMatcher);
        }
        public virtual IMatcher CreatePySetCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            return new PySetCompMatcher(NamedExprPropMatcher, ForIfClausesPropMatcher);
        }
        /// <summary>
        /// The list and tuple methods take an OptionMatcher, while the set method takes a plain
        /// IMatcher for the same kind of content.
        /// </summary>
        public virtual IMatcher CreatePyListMatcher(OptionMatcher StarNamedExprsPropMatcher)
        {
            return new PyListMatcher(StarNamedExprsPropMatcher);
        }
        public virtual IMatcher CreatePySetMatcher(IMatcher StarNamedExprsPropMatcher)
        {
            return new PySetMatcher(StarNamedExprsPropMatcher);
        }
        public virtual IMatcher CreatePyTupleMatcher(OptionMatcher TupleExprSeqPropMatcher)
        {
            return new PyTupleMatcher(TupleExprSeqPropMatcher);
        }
        /// <summary>
        /// The first element is a required IMatcher and the rest is an OptionMatcher. The tuple
        /// content therefore has a fixed leading element.
        /// </summary>
        public virtual IMatcher CreatePyTupleExprSeqMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
        {
            return new PyTupleExprSeqMatcher(StarNamedExprPropMatcher, StarNamedExprsPropMatcher);
        }
        /// <summary>
        /// The definition-parameter and parameter methods both put their required child first and
        /// an optional expression second. The parameter list method takes a sequence typed to
        /// PyDefParameter.
        /// </summary>
        public virtual IMatcher CreatePyDefParameterMatcher(IMatcher ParamPropMatcher, OptionMatcher ExprPropMatcher)
        {
            return new PyDefParameterMatcher(ParamPropMatcher, ExprPropMatcher);
        }
        public virtual IMatcher CreatePyParameterMatcher(IMatcher NamePropMatcher, OptionMatcher ExprPropMatcher)
        {
            return new PyParameterMatcher(NamePropMatcher, ExprPropMatcher);
        }
        public virtual IMatcher CreatePyParameterListMatcher(ISeqMatcher<PyDefParameter> ParametersPropMatcher)
        {
            return new PyParameterListMatcher(ParametersPropMatcher);
        }
        public virtual IMatcher CreatePyAssignExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyAssignExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// This block method, CreatePyProgramMatcher and CreatePyClassBodyMatcher all take an
        /// ISeqMatcher&lt;PyStat&gt;. The same statement sequence matcher could be passed to any of
        /// them.
        /// </summary>
        public virtual IMatcher CreatePyBlockMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
        {
            return new PyBlockMatcher(StatsPropMatcher);
        }
        public virtual IMatcher CreatePyColonExprMatcher(OptionMatcher ExprPropMatcher)
        {
            return new PyColonExprMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyDecoratorMatcher(IMatcher NamedExprPropMatcher)
        {
            return new PyDecoratorMatcher(NamedExprPropMatcher);
        }
        public virtual IMatcher CreatePyDecoratorsMatcher(ISeqMatcher<PyDecorator> DecoratorPropMatcher)
        {
            return new PyDecoratorsMatcher(DecoratorPropMatcher);
        }
        public virtual IMatcher CreatePyExprSequenceMatcher(ISeqMatcher<PyExpr> ExprsPropMatcher)
        {
            return new PyExprSequenceMatcher(ExprsPropMatcher);
        }
        public virtual IMatcher CreatePyNegateMatcher(IMatcher ExprPropMatcher)
        {
            return new PyNegateMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyNotMatcher(IMatcher ExprPropMatcher)
        {
            return new PyNotMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyProgramMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
        {
            return new PyProgramMatcher(StatsPropMatcher);
        }
        /// <summary>
        /// All three slots are OptionMatcher: two expressions and then a colon expression.
        /// CreatePyColonExprMatcher above takes its single expression as an OptionMatcher too.
        /// </summary>
        public virtual IMatcher CreatePySliceColonMatcher(OptionMatcher Expr1PropMatcher, OptionMatcher Expr2PropMatcher, OptionMatcher ColonExprPropMatcher)
        {
            return new PySliceColonMatcher(Expr1PropMatcher, Expr2PropMatcher, ColonExprPropMatcher);
        }
        public virtual IMatcher CreatePySliceExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PySliceExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The first slice is a required IMatcher, the remaining ones come as an
        /// ISeqMatcher&lt;PySlice&gt;, and the trailing comma slot comes last.
        /// </summary>
        public virtual IMatcher CreatePySliceMultipleMatcher(IMatcher SlicePropMatcher, ISeqMatcher<PySlice> SliceSequencePropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PySliceMultipleMatcher(SlicePropMatcher, SliceSequencePropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePySliceSingleMatcher(IMatcher SlicePropMatcher)
        {
            return new PySliceSingleMatcher(SlicePropMatcher);
        }
        public virtual IMatcher CreatePyAnnotatedStarsMatcher(IMatcher StarExprsPropMatcher)
        {
            return new PyAnnotatedStarsMatcher(StarExprsPropMatcher);
        }
        public virtual IMatcher CreatePyAnnotatedYieldMatcher(IMatcher YieldExprPropMatcher)
        {
            return new PyAnnotatedYieldMatcher(YieldExprPropMatcher);
        }
        /// <summary>
        /// The class name comes first, the optional inheritance second and the body third. The
        /// inheritance method below takes its superclasses as ISeqMatcher&lt;PyExprAtomExpr&gt;.
        /// </summary>
        public virtual IMatcher CreatePyClassMatcher(IMatcher ClassNamePropMatcher, OptionMatcher InheritancePropMatcher, IMatcher BodyPropMatcher)
        {
            return new PyClassMatcher(ClassNamePropMatcher, InheritancePropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreatePyClassBodyMatcher(ISeqMatcher<PyStat> StatementsPropMatcher)
        {
            return new PyClassBodyMatcher(StatementsPropMatcher);
        }
        public virtual IMatcher CreatePyInheritanceMatcher(ISeqMatcher<PyExprAtomExpr> SuperClassesPropMatcher)
        {
            return new PyInheritanceMatcher(SuperClassesPropMatcher);
        }
        public virtual IMatcher CreatePyArrowExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyArrowExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// Seven slots, of which five are OptionMatcher. Only the name (third) and the block (last)
        /// are plain IMatcher, and the order is decorators, async, name, params, arrow, type
        /// comment, block. CreatePyFuncDef2Matcher takes a shorter set of four: name, params,
        /// return type and body.
        /// </summary>
        public virtual IMatcher CreatePyFuncDefMatcher(OptionMatcher DecoratorsPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ArrowExprPropMatcher, OptionMatcher FuncTypeCommentPropMatcher, IMatcher BlockPropMatcher)
        {
            return new PyFuncDefMatcher(DecoratorsPropMatcher, AsyncPropMatcher, NamePropMatcher, ParamsPropMatcher, ArrowExprPropMatcher, FuncTypeCommentPropMatcher, BlockPropMatcher);
        }
        /// <summary>
        /// The elif-chain methods can refer to each other. Both the elif form and
        /// CreatePyIfElifMatcher take an ElifStat matcher as their third argument, and the else
        /// forms take an optional else. For example, if, elif and else can be composed as an
        /// ElifStatElse matcher wrapped in an IfElif matcher.
        /// </summary>
        public virtual IMatcher CreatePyElifStatElifMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
        {
            return new PyElifStatElifMatcher(NamedExprPropMatcher, BlockPropMatcher, ElifStatPropMatcher);
        }
        public virtual IMatcher CreatePyElifStatElseMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyElifStatElseMatcher(NamedExprPropMatcher, BlockPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreatePyElseMatcher(IMatcher BlockPropMatcher)
        {
            return new PyElseMatcher(BlockPropMatcher);
        }
        public virtual IMatcher CreatePyIfElifMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
        {
            return new PyIfElifMatcher(NamedExprPropMatcher, BlockPropMatcher, ElifStatPropMatcher);
        }
        public virtual IMatcher CreatePyIfElseMatcher(IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyIfElseMatcher(NamedExprPropMatcher, BlockPropMatcher, ElsePropMatcher);
        }
        /// <summary>
        /// The decorators come first, the name second, the optional tail arguments third and the
        /// block last.
        /// </summary>
        public virtual IMatcher CreatePyClassDefMatcher(OptionMatcher DecoratorsPropMatcher, IMatcher NamePropMatcher, OptionMatcher TailArgumentsPropMatcher, IMatcher BlockPropMatcher)
        {
            return new PyClassDefMatcher(DecoratorsPropMatcher, NamePropMatcher, TailArgumentsPropMatcher, BlockPropMatcher);
        }
        /// <summary>
        /// Six slots: optional async, targets, iterated expressions, optional type comment, body
        /// and optional else. CreatePyFor2Matcher below takes only three plain IMatcher slots:
        /// variable, sequence and body.
        /// </summary>
        public virtual IMatcher CreatePyForMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, IMatcher StarExprsPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyForMatcher(AsyncPropMatcher, StarTargetsPropMatcher, StarExprsPropMatcher, TypeCommentPropMatcher, BodyPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreatePyWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyWhileMatcher(ConditionPropMatcher, BodyPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreatePyFinallyMatcher(IMatcher BlockPropMatcher)
        {
            return new PyFinallyMatcher(BlockPropMatcher);
        }
        /// <summary>
        /// The body, the sequence of PyExcept, and the optional else and finally slots, in that
        /// order. CreatePyExceptsMatcher below takes the same parameters without the leading body.
        /// </summary>
        public virtual IMatcher CreatePyTryExceptsMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
        {
            return new PyTryExceptsMatcher(BodyPropMatcher, ExceptsPropMatcher, ElsePropMatcher, FinallyPropMatcher);
        }
        public virtual IMatcher CreatePyTryFinallyMatcher(IMatcher BodyPropMatcher, IMatcher FinallyPropMatcher)
        {
            return new PyTryFinallyMatcher(BodyPropMatcher, FinallyPropMatcher);
        }
        public virtual IMatcher CreatePyAsStarTargetMatcher(IMatcher StarTargetPropMatcher)
        {
            return new PyAsStarTargetMatcher(StarTargetPropMatcher);
        }
        /// <summary>
        /// This comma form and the parenthesised form below differ in their third slot: a type
        /// comment here and a trailing comma there. Both take an ISeqMatcher&lt;PyWithItem&gt; and
        /// end with the block.
        /// </summary>
        public virtual IMatcher CreatePyWithCommaMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BlockPropMatcher)
        {
            return new PyWithCommaMatcher(AsyncPropMatcher, WithItemPropMatcher, TypeCommentPropMatcher, BlockPropMatcher);
        }
        public virtual IMatcher CreatePyWithItemMatcher(IMatcher ExprPropMatcher, OptionMatcher StarTargetPropMatcher)
        {
            return new PyWithItemMatcher(ExprPropMatcher, StarTargetPropMatcher);
        }
        public virtual IMatcher CreatePyWithParMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher CommaPropMatcher, IMatcher BlockPropMatcher)
        {
            return new PyWithParMatcher(AsyncPropMatcher, WithItemPropMatcher, CommaPropMatcher, BlockPropMatcher);
        }
        public virtual IMatcher CreatePyFuncDef2Matcher(IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ReturnTypePropMatcher, IMatcher BodyPropMatcher)
        {
            return new PyFuncDef2Matcher(NamePropMatcher, ParamsPropMatcher, ReturnTypePropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreatePyAnnotationMatcher(IMatcher ExprPropMatcher)
        {
            return new PyAnnotationMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyDefaultMatcher(IMatcher ExprPropMatcher)
        {
            return new PyDefaultMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyKwdsMatcher(IMatcher ParamNoDefaultPropMatcher)
        {
            return new PyKwdsMatcher(ParamNoDefaultPropMatcher);
        }
        public virtual IMatcher CreatePyParamMatcher(IMatcher NamePropMatcher, OptionMatcher AnnotationPropMatcher)
        {
            return new PyParamMatcher(NamePropMatcher, AnnotationPropMatcher);
        }
        /// <summary>
        /// This method and its Comma twin have identical signatures and differ only in the class
        /// built. The no-default and with-default methods below come in twins of the same kind.
        /// </summary>
        public virtual IMatcher CreatePyParamMaybeDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamMaybeDefaultMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePyParamMaybeDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamMaybeDefaultCommaMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePyParamNoDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamNoDefaultMatcher(ParamPropMatcher, TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePyParamNoDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamNoDefaultCommaMatcher(ParamPropMatcher, TypeCommentPropMatcher);
        }
        /// <summary>
        /// Where these parameter-list methods have an optional star-etc slot, it is the last
        /// parameter. The two Slash forms add a leading plain IMatcher before their sequences.
        /// </summary>
        public virtual IMatcher CreatePyParamsNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new PyParamsNoDefaultMatcher(ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyParamsSlashNoDefaultMatcher(IMatcher SlashNoDefaultPropMatcher, ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new PyParamsSlashNoDefaultMatcher(SlashNoDefaultPropMatcher, ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyParamsSlashWithDefaultMatcher(IMatcher SlashWithDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new PyParamsSlashWithDefaultMatcher(SlashWithDefaultPropMatcher, ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyParamsStarEtcMatcher(IMatcher StarEtcPropMatcher)
        {
            return new PyParamsStarEtcMatcher(StarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyParamsWithDefaultMatcher(ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
        {
            return new PyParamsWithDefaultMatcher(ParamsWithDefaultPropMatcher, StarEtcPropMatcher);
        }
        public virtual IMatcher CreatePyParamWithDefaultMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamWithDefaultMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePyParamWithDefaultCommaMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
        {
            return new PyParamWithDefaultCommaMatcher(ParamPropMatcher, DefaultPropMatcher, TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePySlashCommaMatcher()
        {
            return new PySlashCommaMatcher();
        }
        public virtual IMatcher CreatePySlashLARParMatcher()
        {
            return new PySlashLARParMatcher();
        }
        public virtual IMatcher CreatePySlashNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new PySlashNoDefaultMatcher(ParamsNoDefaultPropMatcher, SlashCommaOrSlashPropMatcher);
        }
        public virtual IMatcher CreatePySlashWithDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            return new PySlashWithDefaultMatcher(ParamsNoDefaultPropMatcher, ParamsWithDefaultPropMatcher, SlashCommaOrSlashPropMatcher);
        }
        public virtual IMatcher CreatePyStarEtcKwdsMatcher(IMatcher KwdsPropMatcher)
        {
            return new PyStarEtcKwdsMatcher(KwdsPropMatcher);
        }
        /// <summary>
        /// The maybe-default sequence comes first and the optional keywords second. The no-default
        /// form below adds a leading parameter matcher ahead of them.
        /// </summary>
        public virtual IMatcher CreatePyStarEtcMaybeDefaultMatcher(ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
        {
            return new PyStarEtcMaybeDefaultMatcher(ParamMaybeDefaultPropMatcher, KwdsPropMatcher);
        }
        public virtual IMatcher CreatePyStarEtcNoDefaultMatcher(IMatcher ParamNoDefaultPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
        {
            return new PyStarEtcNoDefaultMatcher(ParamNoDefaultPropMatcher, ParamsMaybeDefaultPropMatcher, KwdsPropMatcher);
        }
        /// <summary>
        /// Both type-comment suffix methods take one OptionMatcher and differ only in the class
        /// built.
        /// </summary>
        public virtual IMatcher CreatePyTypeCommentSuffixCommaMatcher(OptionMatcher TypeCommentPropMatcher)
        {
            return new PyTypeCommentSuffixCommaMatcher(TypeCommentPropMatcher);
        }
        public virtual IMatcher CreatePyTypeCommentSuffixSingleMatcher(OptionMatcher TypeCommentPropMatcher)
        {
            return new PyTypeCommentSuffixSingleMatcher(TypeCommentPropMatcher);
        }
        /// <summary>
        /// The condition comes first, then the matcher for the then-part, then the optional else.
        /// </summary>
        public virtual IMatcher CreatePyIf2Matcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyIf2Matcher(ConditionPropMatcher, ThenPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreatePyAssignment2Matcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PyAssignment2Matcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreatePyAugAssignMatcher(IMatcher AssignOperatorPropMatcher)
        {
            return new PyAugAssignMatcher(AssignOperatorPropMatcher);
        }
        public virtual IMatcher CreatePyCommaExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyCommaExprMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyExprStatMatcher(IMatcher ExprPropMatcher)
        {
            return new PyExprStatMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyFor2Matcher(IMatcher VariablePropMatcher, IMatcher ASequencePropMatcher, IMatcher BodyPropMatcher)
        {
            return new PyFor2Matcher(VariablePropMatcher, ASequencePropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreatePyWhile2Matcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
        {
            return new PyWhile2Matcher(ConditionPropMatcher, BodyPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreatePyAssignAnnotatedRhsMatcher(IMatcher AnnottatedRhsPropMatcher)
        {
            return new PyAssignAnnotatedRhsMatcher(AnnottatedRhsPropMatcher);
        }
        /// <summary>
        /// Three IMatcher slots in order: target, augmented operator and the annotated right-hand
        /// side. As with the other all-IMatcher signatures, the compiler cannot catch a wrong
        /// order.
        /// </summary>
        public virtual IMatcher CreatePyAssignAugAssignMatcher(IMatcher SingleTargetPropMatcher, IMatcher AugAssignPropMatcher, IMatcher AnnotatedPropMatcher)
        {
            return new PyAssignAugAssignMatcher(SingleTargetPropMatcher, AugAssignPropMatcher, AnnotatedPropMatcher);
        }
        /// <summary>
        /// The name, single-target and subscript assignment methods share one shape: a target, an
        /// expression and an optional annotated right-hand side, in that order.
        /// </summary>
        public virtual IMatcher CreatePyAssignNameMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new PyAssignNameMatcher(NamePropMatcher, ExprPropMatcher, AssignAnnotatedRhsPropMatcher);
        }
        public virtual IMatcher CreatePyAssignSingleMatcher(IMatcher SingleTargetPropMatcher, IMatcher ExprPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new PyAssignSingleMatcher(SingleTargetPropMatcher, ExprPropMatcher, AssignAnnotatedRhsPropMatcher);
        }
        public virtual IMatcher CreatePyAssignSingleSubsMatcher(IMatcher SingleSubscrptAttributeTargetPropMatcher, IMatcher ExprPropMatcher, OptionMatcher AssignAnnotatedRhsPropMatcher)
        {
            return new PyAssignSingleSubsMatcher(SingleSubscrptAttributeTargetPropMatcher, ExprPropMatcher, AssignAnnotatedRhsPropMatcher);
        }
        /// <summary>
        /// The targets come as an ISeqMatcher&lt;PyStarTargetsAssign&gt;, whose element type
        /// matches what CreatePyStarTargetsAssignMatcher builds by name, followed by the right-hand
        /// side.
        /// </summary>
        public virtual IMatcher CreatePyAssignStarMatcher(ISeqMatcher<PyStarTargetsAssign> StarTargetsAssignPropMatcher, IMatcher AnnotatedRhsPropMatcher)
        {
            return new PyAssignStarMatcher(StarTargetsAssignPropMatcher, AnnotatedRhsPropMatcher);
        }
        public virtual IMatcher CreatePyStarTargetsAssignMatcher(IMatcher StarTargetsPropMatcher)
        {
            return new PyStarTargetsAssignMatcher(StarTargetsPropMatcher);
        }
        public virtual IMatcher CreatePyAsNameMatcher(IMatcher NamePropMatcher)
        {
            return new PyAsNameMatcher(NamePropMatcher);
        }
        /// <summary>
        /// The except-and-name part is optional and comes first, and the body is required.
        /// CreatePyExprAsNameMatcher pairs an expression with an optional as-name in the same
        /// order.
        /// </summary>
        public virtual IMatcher CreatePyExceptMatcher(OptionMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher)
        {
            return new PyExceptMatcher(ExprAsNamePropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreatePyExceptsMatcher(ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
        {
            return new PyExceptsMatcher(ExceptsPropMatcher, ElsePropMatcher, FinallyPropMatcher);
        }
        public virtual IMatcher CreatePyExprAsNameMatcher(IMatcher ExprPropMatcher, OptionMatcher AsNamePropMatcher)
        {
            return new PyExprAsNameMatcher(ExprPropMatcher, AsNamePropMatcher);
        }
        public virtual IMatcher CreatePyDotOrEllipsisMatcher(IMatcher PunctuatorPropMatcher)
        {
            return new PyDotOrEllipsisMatcher(PunctuatorPropMatcher);
        }
        public virtual IMatcher CreatePyDottedAsNameMatcher(IMatcher DottedNamePropMatcher, OptionMatcher AliasPropMatcher)
        {
            return new PyDottedAsNameMatcher(DottedNamePropMatcher, AliasPropMatcher);
        }
        /// <summary>
        /// The dotted-name method and the global and nonlocal statement methods further down all
        /// take an ISeqMatcher&lt;PyName&gt;. Only the class built differs.
        /// </summary>
        public virtual IMatcher CreatePyDottedNameMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            return new PyDottedNameMatcher(NamesPropMatcher);
        }
        public virtual IMatcher CreatePyImportFromAsNameMatcher(IMatcher NamePropMatcher, OptionMatcher AsNamePropMatcher)
        {
            return new PyImportFromAsNameMatcher(NamePropMatcher, AsNamePropMatcher);
        }
        public virtual IMatcher CreatePyImportFromAsNamesMatcher(ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher)
        {
            return new PyImportFromAsNamesMatcher(ImportFromAsNamesPropMatcher);
        }
        public virtual IMatcher CreatePyImportFromAsNameSeqMatcher(IMatcher ImportFromAsNamesPropMatcher)
        {
            return new PyImportFromAsNameSeqMatcher(ImportFromAsNamesPropMatcher);
        }
        public virtual IMatcher CreatePyImportFromAsNamesPSeqMatcher(IMatcher ImportFromAsNamesPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyImportFromAsNamesPSeqMatcher(ImportFromAsNamesPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyImportFromAsStarMatcher()
        {
            return new PyImportFromAsStarMatcher();
        }
        /// <summary>
        /// The dot form takes a run of PyDotOrEllipsis and then the targets. The dot-name form
        /// below inserts a dotted-name matcher between those two.
        /// </summary>
        public virtual IMatcher CreatePyImportFromDotMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher, IMatcher ImportFromTargetsPropMatcher)
        {
            return new PyImportFromDotMatcher(DotOrEllipsisPropMatcher, ImportFromTargetsPropMatcher);
        }
        public virtual IMatcher CreatePyImportFromDotNameMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsesPropMatcher, IMatcher DottedNamePropMatcher, IMatcher ImportFromTargetsPropMatcher)
        {
            return new PyImportFromDotNameMatcher(DotOrEllipsesPropMatcher, DottedNamePropMatcher, ImportFromTargetsPropMatcher);
        }
        public virtual IMatcher CreatePyImportNameMatcher(ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher)
        {
            return new PyImportNameMatcher(DottedAsNamesPropMatcher);
        }
        public virtual IMatcher CreatePyAssertStatMatcher(IMatcher ExprPropMatcher, OptionMatcher CommaExprPropMatcher)
        {
            return new PyAssertStatMatcher(ExprPropMatcher, CommaExprPropMatcher);
        }
        public virtual IMatcher CreatePyBreakMatcher()
        {
            return new PyBreakMatcher();
        }
        public virtual IMatcher CreatePyContinueMatcher()
        {
            return new PyContinueMatcher();
        }
        public virtual IMatcher CreatePyDelStatMatcher(IMatcher TargetsPropMatcher)
        {
            return new PyDelStatMatcher(TargetsPropMatcher);
        }
        public virtual IMatcher CreatePyEmptyStatMatcher()
        {
            return new PyEmptyStatMatcher();
        }
        public virtual IMatcher CreatePyGlobalStatMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            return new PyGlobalStatMatcher(NamesPropMatcher);
        }
        public virtual IMatcher CreatePyMigrationNoteMatcher()
        {
            return new PyMigrationNoteMatcher();
        }
        public virtual IMatcher CreatePyNonLocalStatMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            return new PyNonLocalStatMatcher(NamesPropMatcher);
        }
        public virtual IMatcher CreatePyPassMatcher()
        {
            return new PyPassMatcher();
        }
        /// <summary>
        /// The returned value is an OptionMatcher slot, and so is the expression of
        /// CreatePyRaiseMatcher. CreatePyRaiseExprMatcher makes the expression required and the
        /// from-part optional.
        /// </summary>
        public virtual IMatcher CreatePyReturnMatcher(OptionMatcher ValuePropMatcher)
        {
            return new PyReturnMatcher(ValuePropMatcher);
        }
        /// <summary>
        /// The sequence is typed to PySmallStat and the optional semicolon slot comes last.
        /// </summary>
        public virtual IMatcher CreatePySimpleStatMatcher(ISeqMatcher<PySmallStat> SmallStatsPropMatcher, OptionMatcher SemiColonPropMatcher)
        {
            return new PySimpleStatMatcher(SmallStatsPropMatcher, SemiColonPropMatcher);
        }
        public virtual IMatcher CreatePyStarExprsMatcher(ISeqMatcher<PyStarExpr> StarExprsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PyStarExprsMatcher(StarExprsPropMatcher, CommaPropMatcher);
        }
        public virtual IMatcher CreatePyUnsupportedStatMatcher()
        {
            return new PyUnsupportedStatMatcher();
        }
        public virtual IMatcher CreatePyYieldStatMatcher(IMatcher YieldExprPropMatcher)
        {
            return new PyYieldStatMatcher(YieldExprPropMatcher);
        }
        public virtual IMatcher CreatePyFromExprMatcher(IMatcher ExprPropMatcher)
        {
            return new PyFromExprMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyRaiseMatcher(OptionMatcher ExprPropMatcher)
        {
            return new PyRaiseMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreatePyRaiseExprMatcher(IMatcher ExprPropMatcher, OptionMatcher FromExprPropMatcher)
        {
            return new PyRaiseExprMatcher(ExprPropMatcher, FromExprPropMatcher);
        }
        /// <summary>
        /// The f-string, r-string and u-string methods have the same single-literal shape. Only the
        /// node class built differs.
        /// </summary>
        public virtual IMatcher CreatePyFStringMatcher(IMatcher LiteralPropMatcher)
        {
            return new PyFStringMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreatePyRStringMatcher(IMatcher LiteralPropMatcher)
        {
            return new PyRStringMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreatePyUStringMatcher(IMatcher LiteralPropMatcher)
        {
            return new PyUStringMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreatePyTailArgumentsMatcher(OptionMatcher ArgumentsPropMatcher)
        {
            return new PyTailArgumentsMatcher(ArgumentsPropMatcher);
        }
        public virtual IMatcher CreatePyTailBSlicesMatcher(IMatcher BracedSlicesPropMatcher)
        {
            return new PyTailBSlicesMatcher(BracedSlicesPropMatcher);
        }
        /// <summary>
        /// The optional backslash comes first and the dot-name matcher second. The other three tail
        /// methods take one slot each.
        /// </summary>
        public virtual IMatcher CreatePyTailDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher)
        {
            return new PyTailDotNameMatcher(BackSlashPropMatcher, DotNamePropMatcher);
        }
        public virtual IMatcher CreatePyTailGenExpMatcher(IMatcher GenExpPropMatcher)
        {
            return new PyTailGenExpMatcher(GenExpPropMatcher);
        }
        /// <summary>
        /// Each of the Test-prefixed methods through the end of the class wraps one IMatcher in its
        /// own class. Because they are virtual, a subclass can override them the same way as any
        /// other creation method.
        /// </summary>
        public virtual IMatcher CreatePyTestArgumentsMatcher(IMatcher ArgumentsPropMatcher)
        {
            return new PyTestArgumentsMatcher(ArgumentsPropMatcher);
        }
        public virtual IMatcher CreatePyTestDelStatNewLineMatcher(IMatcher DelStatPropMatcher)
        {
            return new PyTestDelStatNewLineMatcher(DelStatPropMatcher);
        }
        public virtual IMatcher CreatePyTestDelStatSemiColonMatcher(IMatcher DelStatPropMatcher)
        {
            return new PyTestDelStatSemiColonMatcher(DelStatPropMatcher);
        }
        public virtual IMatcher CreatePyTestTPrimaryDotMatcher(IMatcher TPrimaryPropMatcher)
        {
            return new PyTestTPrimaryDotMatcher(TPrimaryPropMatcher);
        }
        public virtual IMatcher CreatePyTestTPrimaryDotNameCommaMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            return new PyTestTPrimaryDotNameCommaMatcher(TPrimaryDotNamePropMatcher);
        }
        public virtual IMatcher CreatePyTestTPrimarySuffixDotMatcher(IMatcher TPrimarySuffixPropMatcher)
        {
            return new PyTestTPrimarySuffixDotMatcher(TPrimarySuffixPropMatcher);
        }
        public virtual IMatcher CreatePyTestTPSDotNameLparMatcher(IMatcher TPSDotNamePropMatcher)
        {
            return new PyTestTPSDotNameLparMatcher(TPSDotNamePropMatcher);
        }
        #endregion
    }
}
