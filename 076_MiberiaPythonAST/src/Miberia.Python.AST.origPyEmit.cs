/*
 * Builds nodes of a Python syntax tree: assignment and deletion targets, primaries with their
 * suffixes, atoms, dictionaries and binary operator expressions. Most node kinds get two methods.
 * The public one makes the punctuator, operator or comma tokens through Instance, turns a null
 * sequence into that sequence type's Empty value, wraps an optional child with Option.New, and
 * turns a nullable bool into either a comma token or an empty Option, using a per-node default
 * field when the bool is null. It then calls the internal Create method, which takes every token
 * ready-made and hands it to the node constructor. For list-like nodes, the Create method chooses
 * the constructor overload from whether any child is present.
 */
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Class for creating new nodes of the AST of the Python language.
	/// </summary>
	public partial class PyEmit : global::Zenletia.Common.AST.Emit
	{
		#region Functions
        /// <summary>
        /// Builds a deletion-target list from comma-separated targets and an optional trailing
        /// comma, both already built by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTargets CreateDelTargets(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyDelTarget,Miberia.Python.AST.PyComma> target, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma> comma)
        {
            // The node has no child token only when the sequence is empty and the comma option
            // holds nothing. For that input alone, the overload taking a LocationInfo by reference
            // is called with the default value. Example: an empty list with a comma, or one target
            // with no comma, both go to the plain constructor instead.
            if (target.IsEmpty && target.IsEmpty && !comma.HasValue)
            {
                // The value has to be a local variable because the constructor takes it by ref.
                // The node receives its default value, not a location computed from children.
                global::Zenletia.Common.AST.LocationInfo location = default;
                return new PyDelTargets(target, comma, ref location);
            }
            else
                return new PyDelTargets(target, comma);
        }
        /// <summary>
        /// Makes a Dot punctuator carrying the given comments and pairs it with the name, so any
        /// comments belong to the dot token rather than to the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDotName DotName(Miberia.Python.AST.PyName name, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDotName(Instance.Punctuator(Miberia.Python.AST.Punctuator.Dot, comments), name);

        /// <summary>
        /// The dot token is used as given, so a caller may pass a punctuator built elsewhere.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDotName CreateDotName(Miberia.Python.AST.PyPunctuator dot, Miberia.Python.AST.PyName name)
        {
            return new PyDotName(dot, name);
        }
        /// <summary>
        /// Example: StarTargetsListSeq() with no arguments uses the Empty sequence, and takes its
        /// comma choice from starTargetsListSeqCommaDefaultValue. If that field is false, the
        /// Create method gets an empty sequence with no comma and takes its empty branch. Passing
        /// comma: true always builds a comma token with the comments, whatever the default field
        /// holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsListSeq StarTargetsListSeq(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget = null, bool? comma = default, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarTargetsListSeq(starTarget == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma>.Empty : starTarget, (!comma.HasValue ? starTargetsListSeqCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma>.Empty);

        /// <summary>
        /// Same pattern as the deletion-target builder: the result depends on whether the sequence
        /// or the comma supplies any child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsListSeq CreateStarTargetsListSeq(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma> comma)
        {
            // Only the empty sequence with no comma reaches the default-location overload. A
            // single comma on its own is enough to use the ordinary constructor.
            if (starTarget.IsEmpty && starTarget.IsEmpty && !comma.HasValue)
            {
                global::Zenletia.Common.AST.LocationInfo location = default;
                return new PyStarTargetsListSeq(starTarget, comma, ref location);
            }
            else
                return new PyStarTargetsListSeq(starTarget, comma);
        }
        /// <summary>
        /// Pairs a primary target with a bracketed slice part. No tokens are created here, because
        /// both children already contain their own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTPrimaryBracedSlices TPrimaryBracedSlices(Miberia.Python.AST.PyTPrimary tPrimary, Miberia.Python.AST.PyBracedSlices bracedSlices)
            => CreateTPrimaryBracedSlices(tPrimary, bracedSlices);

        /// <summary>
        /// Passes both children to the constructor unchanged, so the primary-then-slices order is
        /// fixed by the parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTPrimaryBracedSlices CreateTPrimaryBracedSlices(Miberia.Python.AST.PyTPrimary tPrimary, Miberia.Python.AST.PyBracedSlices bracedSlices)
        {
            return new PyTPrimaryBracedSlices(tPrimary, bracedSlices);
        }
        /// <summary>
        /// Pairs a primary target with a dot-name part. The dot token is expected to be inside
        /// dotName already, for example from DotName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTPrimaryDotName TPrimaryDotName(Miberia.Python.AST.PyTPrimary tPrimary, Miberia.Python.AST.PyDotName dotName)
            => CreateTPrimaryDotName(tPrimary, dotName);

        /// <summary>
        /// Builds the node directly from the two ready children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTPrimaryDotName CreateTPrimaryDotName(Miberia.Python.AST.PyTPrimary tPrimary, Miberia.Python.AST.PyDotName dotName)
        {
            return new PyTPrimaryDotName(tPrimary, dotName);
        }
        /// <summary>
        /// Wraps a primary-with-slices node as the bracketed form of a single subscript or
        /// attribute target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PySingleSubsAttribTargetBrace SingleSubsAttribTargetBrace(Miberia.Python.AST.PyTPrimaryBracedSlices tPrimaryBracedSlices)
            => CreateSingleSubsAttribTargetBrace(tPrimaryBracedSlices);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PySingleSubsAttribTargetBrace CreateSingleSubsAttribTargetBrace(Miberia.Python.AST.PyTPrimaryBracedSlices tPrimaryBracedSlices)
        {
            return new PySingleSubsAttribTargetBrace(tPrimaryBracedSlices);
        }
        /// <summary>
        /// Wraps a primary-with-dot-name node as the dotted form of a single subscript or attribute
        /// target, the counterpart of the bracketed builder above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PySingleSubsAttribTargetDot SingleSubsAttribTargetDot(Miberia.Python.AST.PyTPrimaryDotName tPrimaryDotName)
            => CreateSingleSubsAttribTargetDot(tPrimaryDotName);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PySingleSubsAttribTargetDot CreateSingleSubsAttribTargetDot(Miberia.Python.AST.PyTPrimaryDotName tPrimaryDotName)
        {
            return new PySingleSubsAttribTargetDot(tPrimaryDotName);
        }
        /// <summary>
        /// Wraps a bare name as a single target, with no punctuation added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PySingleTargetName SingleTargetName(Miberia.Python.AST.PyName name)
            => CreateSingleTargetName(name);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PySingleTargetName CreateSingleTargetName(Miberia.Python.AST.PyName name)
        {
            return new PySingleTargetName(name);
        }
        /// <summary>
        /// Puts a single target between a Lpar and a Rpar punctuator. The same comments object is
        /// given to both punctuators, so any comment passed in is attached to each parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetPSingle SingleTargetPSingle(global::Miberia.Python.AST.PySingleTarget singleTarget, global::Zenletia.Common.AST.Comments comments = default)
            => CreateSingleTargetPSingle(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), singleTarget, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        /// <summary>
        /// Takes both parentheses ready-made, so a caller holding tokens with different comments
        /// can use this instead of the public builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle CreateSingleTargetPSingle(global::Miberia.Python.AST.PyPunctuator lpar, global::Miberia.Python.AST.PySingleTarget singleTarget, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PySingleTargetPSingle(lpar, singleTarget, rpar);
        }
        /// <summary>
        /// Wraps a subscript or attribute target as a single target, adding no tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PySingleTargetSingleSubscript SingleTargetSingleSubscript(Miberia.Python.AST.PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget)
            => CreateSingleTargetSingleSubscript(singleSubscriptAttributeTarget);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PySingleTargetSingleSubscript CreateSingleTargetSingleSubscript(Miberia.Python.AST.PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget)
        {
            return new PySingleTargetSingleSubscript(singleSubscriptAttributeTarget);
        }
        /// <summary>
        /// Puts an optional list of star targets between Lbracket and Rbracket punctuators that
        /// share the same comments. The list defaults to null and is wrapped with Option.New before
        /// it is passed on, so the brackets are built whether or not a list is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyStarAtomBStar StarAtomBStar(global::Miberia.Python.AST.PyStarTargetsListSeq starTargetsListSeq = null, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarAtomBStar(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbracket, comments), global::Zenletia.Common.AST.Option.New<Miberia.Python.AST.PyStarTargetsListSeq>(starTargetsListSeq), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbracket, comments));

        /// <summary>
        /// Takes the optional inner list already wrapped in an Option, along with the two bracket
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyStarAtomBStar CreateStarAtomBStar(global::Miberia.Python.AST.PyPunctuator lbracket, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyStarTargetsListSeq> starTargetsListSeq, global::Miberia.Python.AST.PyPunctuator rbracket)
        {
            return new PyStarAtomBStar(lbracket, starTargetsListSeq, rbracket);
        }
        /// <summary>
        /// Wraps a name as a star atom with no tokens added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyStarAtomName StarAtomName(Miberia.Python.AST.PyName name)
            => CreateStarAtomName(name);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyStarAtomName CreateStarAtomName(Miberia.Python.AST.PyName name)
        {
            return new PyStarAtomName(name);
        }
        /// <summary>
        /// The parenthesised counterpart of StarAtomBStar: an optional tuple sequence wrapped by
        /// Option.New between Lpar and Rpar tokens, both carrying the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyStarAtomPStar StarAtomPStar(global::Miberia.Python.AST.PyStarTargetsTupleSeq starTargetsTupleSeq = null, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarAtomPStar(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), global::Zenletia.Common.AST.Option.New<Miberia.Python.AST.PyStarTargetsTupleSeq>(starTargetsTupleSeq), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyStarAtomPStar CreateStarAtomPStar(global::Miberia.Python.AST.PyPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyStarTargetsTupleSeq> starTargetsTupleSeq, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PyStarAtomPStar(lpar, starTargetsTupleSeq, rpar);
        }
        /// <summary>
        /// Puts a single target-with-star-atom between parentheses. Unlike StarAtomPStar, the inner
        /// part is required and is not wrapped in an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyStarAtomPTarget StarAtomPTarget(global::Miberia.Python.AST.PyTargetWithStarAtom targetWithStarAtom, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarAtomPTarget(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), targetWithStarAtom, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyStarAtomPTarget CreateStarAtomPTarget(global::Miberia.Python.AST.PyPunctuator lpar, global::Miberia.Python.AST.PyTargetWithStarAtom targetWithStarAtom, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PyStarAtomPTarget(lpar, targetWithStarAtom, rpar);
        }
        /// <summary>
        /// Puts a Star operator token, carrying the comments, in front of an existing star target.
        /// The operator comes first in the argument order passed to the Create method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetStar StarTargetStar(global::Miberia.Python.AST.PyStarTarget starTarget, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarTargetStar(Instance.Operator(Miberia.Python.AST.Operator.Star, comments), starTarget);

        /// <summary>
        /// The star token and the target are stored in the given order, operator before operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetStar CreateStarTargetStar(global::Miberia.Python.AST.PyOperator star, global::Miberia.Python.AST.PyStarTarget starTarget)
        {
            return new PyStarTargetStar(star, starTarget);
        }
        /// <summary>
        /// Wraps a target-with-star-atom as a star target with no added tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyStarTargetWithStarAtom StarTargetWithStarAtom(Miberia.Python.AST.PyTargetWithStarAtom targetWithStarAtom)
            => CreateStarTargetWithStarAtom(targetWithStarAtom);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyStarTargetWithStarAtom CreateStarTargetWithStarAtom(Miberia.Python.AST.PyTargetWithStarAtom targetWithStarAtom)
        {
            return new PyStarTargetWithStarAtom(targetWithStarAtom);
        }
        /// <summary>
        /// Same defaulting rules as StarTargetsListSeq, but the comma fallback is read from
        /// starTargetsSeqCommaDefaultValue. A null sequence becomes Empty before the Create method
        /// checks for emptiness.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsSeq StarTargetsSeq(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget = null, bool? comma = default, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarTargetsSeq(starTarget == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma>.Empty : starTarget, (!comma.HasValue ? starTargetsSeqCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma>.Empty);

        /// <summary>
        /// When the sequence is empty and no comma is present, the node is built with a default
        /// LocationInfo; every other input uses the plain constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsSeq CreateStarTargetsSeq(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma> comma)
        {
            if (starTarget.IsEmpty && starTarget.IsEmpty && !comma.HasValue)
            {
                global::Zenletia.Common.AST.LocationInfo location = default;
                return new PyStarTargetsSeq(starTarget, comma, ref location);
            }
            else
                return new PyStarTargetsSeq(starTarget, comma);
        }
        /// <summary>
        /// Wraps exactly one star target, without any comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyStarTargetsSingle StarTargetsSingle(Miberia.Python.AST.PyStarTarget starTarget)
            => CreateStarTargetsSingle(starTarget);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyStarTargetsSingle CreateStarTargetsSingle(Miberia.Python.AST.PyStarTarget starTarget)
        {
            return new PyStarTargetsSingle(starTarget);
        }
        /// <summary>
        /// Always builds a leading Comma token, then the sequence, then an optional trailing comma
        /// chosen from cOMMA or starTargetsTupleSequenceCOMMADefaultValue. Both commas get the same
        /// comments. Example: passing cOMMA true gives two comma tokens even if the sequence is
        /// empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSequence StarTargetsTupleSequence(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget = null, bool? cOMMA = default, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarTargetsTupleSequence(Instance.Comma(comments), starTarget == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma>.Empty : starTarget, (!cOMMA.HasValue ? starTargetsTupleSequenceCOMMADefaultValue : cOMMA.Value) ? Instance.Comma(comments) : global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma>.Empty);

        /// <summary>
        /// Unlike the other sequence builders, this one has no empty branch: the leading comma is a
        /// required token, so the plain constructor is always used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSequence CreateStarTargetsTupleSequence(global::Miberia.Python.AST.PyComma comma, global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyStarTarget,Miberia.Python.AST.PyComma> starTarget, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma> cOMMA)
        {
            return new PyStarTargetsTupleSequence(comma, starTarget, cOMMA);
        }
        /// <summary>
        /// Builds a single star target followed by a required Comma token carrying the comments.
        /// Only the comma is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSingle StarTargetsTupleSingle(global::Miberia.Python.AST.PyStarTarget starTarget, global::Zenletia.Common.AST.Comments comments = default)
            => CreateStarTargetsTupleSingle(starTarget, Instance.Comma(comments));

        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle CreateStarTargetsTupleSingle(global::Miberia.Python.AST.PyStarTarget starTarget, global::Miberia.Python.AST.PyComma comma)
        {
            return new PyStarTargetsTupleSingle(starTarget, comma);
        }
        /// <summary>
        /// Wraps a primary-with-slices node as the bracketed target-with-star-atom form, the same
        /// input the single-target brace builder takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTWSABrace TWSABrace(Miberia.Python.AST.PyTPrimaryBracedSlices tPrimaryBracedSlices)
            => CreateTWSABrace(tPrimaryBracedSlices);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTWSABrace CreateTWSABrace(Miberia.Python.AST.PyTPrimaryBracedSlices tPrimaryBracedSlices)
        {
            return new PyTWSABrace(tPrimaryBracedSlices);
        }
        /// <summary>
        /// Wraps a primary-with-dot-name node as the dotted target-with-star-atom form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTWSADot TWSADot(Miberia.Python.AST.PyTPrimaryDotName tPrimaryDotName)
            => CreateTWSADot(tPrimaryDotName);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTWSADot CreateTWSADot(Miberia.Python.AST.PyTPrimaryDotName tPrimaryDotName)
        {
            return new PyTWSADot(tPrimaryDotName);
        }
        /// <summary>
        /// Wraps a star atom (a name or a bracketed or parenthesised group built above) as a
        /// target-with-star-atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTWSAStar TWSAStar(Miberia.Python.AST.PyStarAtom starAtom)
            => CreateTWSAStar(starAtom);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTWSAStar CreateTWSAStar(Miberia.Python.AST.PyStarAtom starAtom)
        {
            return new PyTWSAStar(starAtom);
        }
        /// <summary>
        /// Combines an atom element with zero or more suffixes; a null suffix list becomes the
        /// Empty sequence. Example: TPrimary(x) yields a primary with no suffixes, while
        /// TPrimary(x, s) keeps s as given, even when s is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyTPrimary TPrimary(global::Miberia.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyTPrimarySuffix> tPrimarySuffix = null)
            => CreateTPrimary(atomElem, tPrimarySuffix == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyTPrimarySuffix>.Empty : tPrimarySuffix);

        /// <summary>
        /// No emptiness check is made here, so an empty suffix sequence still uses the same
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyTPrimary CreateTPrimary(global::Miberia.Python.AST.PyAtomElem atomElem, global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyTPrimarySuffix> tPrimarySuffix)
        {
            return new PyTPrimary(atomElem, tPrimarySuffix);
        }
        /// <summary>
        /// Wraps bracketed slices as a primary suffix; the brackets belong to bracedSlices itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTPSBracedSlices TPSBracedSlices(Miberia.Python.AST.PyBracedSlices bracedSlices)
            => CreateTPSBracedSlices(bracedSlices);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTPSBracedSlices CreateTPSBracedSlices(Miberia.Python.AST.PyBracedSlices bracedSlices)
        {
            return new PyTPSBracedSlices(bracedSlices);
        }
        /// <summary>
        /// Wraps a dot-name as a primary suffix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTPSDotName TPSDotName(Miberia.Python.AST.PyDotName dotName)
            => CreateTPSDotName(dotName);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTPSDotName CreateTPSDotName(Miberia.Python.AST.PyDotName dotName)
        {
            return new PyTPSDotName(dotName);
        }
        /// <summary>
        /// Wraps a generator expression as a primary suffix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Miberia.Python.AST.PyTPSGenExp TPSGenExp(Miberia.Python.AST.PyGenExp genExp)
            => CreateTPSGenExp(genExp);

        [ExcludeFromCodeCoverage]
        internal Miberia.Python.AST.PyTPSGenExp CreateTPSGenExp(Miberia.Python.AST.PyGenExp genExp)
        {
            return new PyTPSGenExp(genExp);
        }
        /// <summary>
        /// Builds a call-style suffix: Lpar and Rpar tokens with the same comments around optional
        /// arguments. The arguments default to null and are wrapped with Option.New, so an
        /// argument-less call still gets both parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPSPar TPSPar(global::Miberia.Python.AST.PyArguments arguments = null, global::Zenletia.Common.AST.Comments comments = default)
            => CreateTPSPar(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), global::Zenletia.Common.AST.Option.New<Miberia.Python.AST.PyArguments>(arguments), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        /// <summary>
        /// The arguments arrive already wrapped as an Option, together with both parenthesis
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSPar CreateTPSPar(global::Miberia.Python.AST.PyPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyArguments> arguments, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PyTPSPar(lpar, arguments, rpar);
        }
        /// <summary>
        /// Puts a named expression between parentheses that share the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyGroupNamedExpr GroupNamedExpr(global::Miberia.Python.AST.PyNamedExpr namedExpr, global::Zenletia.Common.AST.Comments comments = default)
            => CreateGroupNamedExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), namedExpr, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal PyGroupNamedExpr CreateGroupNamedExpr(global::Miberia.Python.AST.PyPunctuator lpar, global::Miberia.Python.AST.PyNamedExpr namedExpr, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PyGroupNamedExpr(lpar, namedExpr, rpar);
        }
        /// <summary>
        /// Puts a yield expression between parentheses; the token handling matches GroupNamedExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyGroupYieldExpr GroupYieldExpr(global::Miberia.Python.AST.PyYieldExpr yieldExpr, global::Zenletia.Common.AST.Comments comments = default)
            => CreateGroupYieldExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), yieldExpr, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal PyGroupYieldExpr CreateGroupYieldExpr(global::Miberia.Python.AST.PyPunctuator lpar, global::Miberia.Python.AST.PyYieldExpr yieldExpr, global::Miberia.Python.AST.PyPunctuator rpar)
        {
            return new PyGroupYieldExpr(lpar, yieldExpr, rpar);
        }
        /// <summary>
        /// Builds an atom made only of an Ellipsis punctuator, so the comments are its only input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAtomEllipsis AtomEllipsis(global::Zenletia.Common.AST.Comments comments = default)
            => CreateAtomEllipsis(Instance.Punctuator(Miberia.Python.AST.Punctuator.Ellipsis, comments));

        [ExcludeFromCodeCoverage]
        internal PyAtomEllipsis CreateAtomEllipsis(global::Miberia.Python.AST.PyPunctuator ellipsis)
        {
            return new PyAtomEllipsis(ellipsis);
        }
        /// <summary>
        /// Wraps a generator expression as an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyAtomGenExp AtomGenExp(global::Miberia.Python.AST.PyGenExp genExp)
            => CreateAtomGenExp(genExp);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyAtomGenExp CreateAtomGenExp(global::Miberia.Python.AST.PyGenExp genExp)
        {
            return new PyAtomGenExp(genExp);
        }
        /// <summary>
        /// Wraps a group as an atom; the parentheses are inside the group node already.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyAtomGroup AtomGroup(global::Miberia.Python.AST.PyGroup group)
            => CreateAtomGroup(group);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyAtomGroup CreateAtomGroup(global::Miberia.Python.AST.PyGroup group)
        {
            return new PyAtomGroup(group);
        }
        /// <summary>
        /// Wraps a literal as an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyAtomLiteral AtomLiteral(global::Miberia.Python.AST.PyLiteral literal)
            => CreateAtomLiteral(literal);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyAtomLiteral CreateAtomLiteral(global::Miberia.Python.AST.PyLiteral literal)
        {
            return new PyAtomLiteral(literal);
        }
        /// <summary>
        /// Wraps a name as an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyAtomName AtomName(global::Miberia.Python.AST.PyName name)
            => CreateAtomName(name);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyAtomName CreateAtomName(global::Miberia.Python.AST.PyName name)
        {
            return new PyAtomName(name);
        }
        /// <summary>
        /// Builds an atom from a run of string literals; a null argument becomes the Empty
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyAtomStrings AtomStrings(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyLiteralString> strings = null)
            => CreateAtomStrings(strings == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyLiteralString>.Empty : strings);

        /// <summary>
        /// An atom with no strings has no child token, so that case uses the overload taking a
        /// default LocationInfo. Example: AtomStrings() takes this branch, and one string literal
        /// goes to the plain constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyAtomStrings CreateAtomStrings(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyLiteralString> strings)
        {
            if (strings.IsEmpty)
            {
                global::Zenletia.Common.AST.LocationInfo location = default;
                return new PyAtomStrings(strings, ref location);
            }
            else
                return new PyAtomStrings(strings);
        }
        /// <summary>
        /// Builds a dict display: Lbrace and Rbrace tokens with shared comments around optional
        /// key-value content. The content defaults to null and is wrapped with Option.New, so
        /// Dict() still gets both braces.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDict Dict(global::Miberia.Python.AST.PyDoubleStarKvpairs doubleStarKvpairs = null, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDict(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbrace, comments), global::Zenletia.Common.AST.Option.New<Miberia.Python.AST.PyDoubleStarKvpairs>(doubleStarKvpairs), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbrace, comments));

        /// <summary>
        /// Takes the braces and the wrapped content ready-made, storing them in source order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDict CreateDict(global::Miberia.Python.AST.PyPunctuator lbrace, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyDoubleStarKvpairs> doubleStarKvpairs, global::Miberia.Python.AST.PyPunctuator rbrace)
        {
            return new PyDict(lbrace, doubleStarKvpairs, rbrace);
        }
        /// <summary>
        /// Builds a dict entry that unpacks a mapping: a DoubleStar operator with the comments,
        /// followed by the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairDouble DoubleStarKvpairDouble(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDoubleStarKvpairDouble(Instance.Operator(Miberia.Python.AST.Operator.DoubleStar, comments), bitwiseOr);

        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDouble CreateDoubleStarKvpairDouble(global::Miberia.Python.AST.PyOperator doubleStar, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr)
        {
            return new PyDoubleStarKvpairDouble(doubleStar, bitwiseOr);
        }
        /// <summary>
        /// Wraps a key-value pair as a dict entry with no added tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairPair DoubleStarKvpairPair(global::Miberia.Python.AST.PyKvpair kvpair)
            => CreateDoubleStarKvpairPair(kvpair);

        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair CreateDoubleStarKvpairPair(global::Miberia.Python.AST.PyKvpair kvpair)
        {
            return new PyDoubleStarKvpairPair(kvpair);
        }
        /// <summary>
        /// Same defaulting as the other comma-separated builders, using
        /// doubleStarKvpairsCommaDefaultValue when comma is null. A null list becomes the Empty
        /// sequence first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairs DoubleStarKvpairs(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyDoubleStarKvpair,Miberia.Python.AST.PyComma> doubleStarKvpairs = null, bool? comma = default, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDoubleStarKvpairs(doubleStarKvpairs == null ? global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyDoubleStarKvpair,Miberia.Python.AST.PyComma>.Empty : doubleStarKvpairs, (!comma.HasValue ? doubleStarKvpairsCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma>.Empty);

        /// <summary>
        /// The empty-input case is an empty entry list with no trailing comma; only that input is
        /// built with a default LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs CreateDoubleStarKvpairs(global::Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyDoubleStarKvpair,Miberia.Python.AST.PyComma> doubleStarKvpairs, global::Zenletia.Common.AST.Option<Miberia.Python.AST.PyComma> comma)
        {
            if (doubleStarKvpairs.IsEmpty && doubleStarKvpairs.IsEmpty && !comma.HasValue)
            {
                global::Zenletia.Common.AST.LocationInfo location = default;
                return new PyDoubleStarKvpairs(doubleStarKvpairs, comma, ref location);
            }
            else
                return new PyDoubleStarKvpairs(doubleStarKvpairs, comma);
        }
        /// <summary>
        /// Builds a key-value pair with a Colon punctuator between the two expressions; the
        /// comments go on the colon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKvpair Kvpair(global::Miberia.Python.AST.PyExpr lExpr, global::Miberia.Python.AST.PyExpr rExpr, global::Zenletia.Common.AST.Comments comments = default)
            => CreateKvpair(lExpr, Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), rExpr);

        /// <summary>
        /// Arguments are stored in source order: key, colon, value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKvpair CreateKvpair(global::Miberia.Python.AST.PyExpr lExpr, global::Miberia.Python.AST.PyPunctuator colon, global::Miberia.Python.AST.PyExpr rExpr)
        {
            return new PyKvpair(lExpr, colon, rExpr);
        }
        /// <summary>
        /// Builds an addition node, with a Plus operator token between left and right. As in every
        /// binary builder below, the comments are attached to the operator token, and the operands
        /// are used as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAdd Add(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateAdd(left, Instance.Operator(Miberia.Python.AST.Operator.Plus, comments), right);

        /// <summary>
        /// Stores left operand, operator token and right operand in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAdd CreateAdd(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator plus, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyAdd(left, plus, right);
        }
        /// <summary>
        /// Same shape as Add, but uses the And operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyBinAnd BinAnd(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateBinAnd(left, Instance.Operator(Miberia.Python.AST.Operator.And, comments), right);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyBinAnd CreateBinAnd(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator and, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyBinAnd(left, and, right);
        }
        /// <summary>
        /// Same shape as Add, with the Or operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyBinOr BinOr(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateBinOr(left, Instance.Operator(Miberia.Python.AST.Operator.Or, comments), right);

        [ExcludeFromCodeCoverage]
        internal global::Miberia.Python.AST.PyBinOr CreateBinOr(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator or, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyBinOr(left, or, right);
        }
        /// <summary>
        /// Binary node using the Distinct operator token between the operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDistinct Distinct(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDistinct(left, Instance.Operator(Miberia.Python.AST.Operator.Distinct, comments), right);

        [ExcludeFromCodeCoverage]
        internal PyDistinct CreateDistinct(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator distinct, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyDistinct(left, distinct, right);
        }
        /// <summary>
        /// Binary node using the Div operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDivision Division(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateDivision(left, Instance.Operator(Miberia.Python.AST.Operator.Div, comments), right);

        [ExcludeFromCodeCoverage]
        internal PyDivision CreateDivision(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator div, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyDivision(left, div, right);
        }
        /// <summary>
        /// Binary node using the Eql operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyEq Eq(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateEq(left, Instance.Operator(Miberia.Python.AST.Operator.Eql, comments), right);

        [ExcludeFromCodeCoverage]
        internal PyEq CreateEq(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator eql, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyEq(left, eql, right);
        }
        /// <summary>
        /// Binary node using the FDiv operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFloorDivision FloorDivision(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateFloorDivision(left, Instance.Operator(Miberia.Python.AST.Operator.FDiv, comments), right);

        [ExcludeFromCodeCoverage]
        internal PyFloorDivision CreateFloorDivision(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyOperator fDiv, global::Miberia.Python.AST.PyExpr right)
        {
            return new PyFloorDivision(left, fDiv, right);
        }
        /// <summary>
        /// Builds a comparison node with a GreaterThan operator token between left and right, with
        /// the comments attached to that operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Python.AST.PyGreaterThan GreaterThan(global::Miberia.Python.AST.PyExpr left, global::Miberia.Python.AST.PyExpr right, global::Zenletia.Common.AST.Comments comments = default)
            => CreateGreaterThan(left, Instance.Operator(Miberia.Python.AST.Operator.GreaterThan, comments), right);
		#endregion
	} // End of class 'PyEmit'
} // End of namespace 'Miberia.Python.AST'
