/*
 * Defines three Python syntax-tree node types (a keyword-plus-literal node, and two node kinds
 * under an abstract tail base class), each following one pattern. Public-facing constructors
 * null-check the required children, then chain to protected constructors that store them. Other
 * code reads the children by index through GetSlot and SlotCount, rebuilds nodes through Copy and
 * Replace via PyEmit.Instance, and round-trips them through a serializer found by its Export
 * attribute and keyed by a constant. Each Builder either starts from an existing node, whose
 * children it carries into Copy, or starts empty and builds through PyEmit.Instance, turning a
 * missing-member ArgumentNullException into the builder's own exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Node holding exactly two required children, a keyword U and a literal; slot order,
    /// serializer order and constructor parameter order all follow U then Literal.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotMatchKeywords", MessageId = "u", Justification = "Grammar definition")]
    public class PyUString : PyExpr
    {
        /// <summary>
        /// Only set in constructors; the Builder exposes no way to change it, so copies and builds
        /// from an origin keep the origin's keyword.
        /// </summary>
        public readonly PyKeyword U;
        public readonly PyLiteral Literal;
        public const string NodeName = "UString";
        /// <summary>
        /// Lazily created on the first read of Factory and then reused for every later read.
        /// </summary>
        private static PyUString.NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type; each node type in this file has its own value.
        /// </summary>
        private const long uniqueKey = 637825056625064240L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any base constructor,
        /// and either throws or returns true, so the ternary always passes u through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyUString(PyKeyword u, PyLiteral literal)
            : this(MemberValidation(u, literal) ? u : null, literal, 0)
        { }
        /// <exception cref="System.ArgumentNullException">Thrown when a child value <paramref name="u"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a value <paramref name="literal"/> is null.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword u, PyLiteral literal)
        {
            // Reports only the first null member, checked in order U then Literal; with both null
            // the exception names "U".
            string memberName =
                u == null ? "U" :
                literal == null ? "Literal" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyUString must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this overload a distinct signature from the validating
        /// internal one. It stores children without null checks, so callers such as the serializer
        /// must supply valid values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUString(PyKeyword u, PyLiteral literal, int __filler)
            : base(0)
        {

            this.U = u;
            this.Literal = literal;
        }
        /// <summary>
        /// Same validation as the parameterless-location overload, but the node also records source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyUString(PyKeyword u, PyLiteral literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(u, literal) ? u : null, literal)
        { }

        /// <summary>
        /// Location is passed by ref to the base; isError false marks a well-formed node, unlike
        /// the error-node constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUString(ref LocationInfo locationInfo, PyKeyword u, PyLiteral literal)
            : base(ref locationInfo, false)
        {
            // Set child values 
            this.U = u;
            this.Literal = literal;
        }
        /// <summary>
        /// Builds a node with location only and no children, letting a derived type choose whether
        /// it is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUString(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node constructor used by NodeFactory when only raw text is known; U and Literal
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyUString(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyUString(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps an existing plain atom; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUString(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.UString; }
        }

        /// <summary>
        /// Index 0 is U and 1 is Literal; any other index throws, so callers must stay below
        /// SlotCount (2).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)this.U);
            if (index == 1)
                return slot.Fill((Atom)this.Literal);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Not guarded against concurrent first access; the field is assigned once it is null and
        /// read afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyUString, PyUString.Builder> Factory
        {
            get { return factory ?? (factory = new PyUString.NodeFactory()); }
        }

        /// <summary>
        /// A null literal keeps the current one, so Copy cannot clear it; for example Copy() yields
        /// a node with the same U and Literal. U is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyUString Copy(PyLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyUString copy = PyEmit.Instance.CreateUString(this.U, literal ?? this.Literal);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context and a new node is built from the
        /// results, in U-then-Literal order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateUString(ctx.Apply<PyKeyword>(this.U), ctx.Apply<PyLiteral>(this.Literal));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyUString, PyUString.Builder>
        {
            protected override PyUString CreateErrorNode(ref LocationInfo location)
            {
                return new PyUString(ref location);
            }

            protected override PyUString CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyUString(text);
            }

            public override PyUString.Builder CreateBuilder(PyUString node)
            {
                return new PyUString.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through composition rather
        /// than referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyUString>
        {
            public override long Key
            {
                get { return PyUString.uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject: U first, then Literal.
            /// </summary>
            protected override void WriteChildren(PyUString node, SerializerContext ctx)
            {
                ctx.Write<PyKeyword>(node.U);
                ctx.Write<PyLiteral>(node.Literal);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the first Read yields U and the second
            /// Literal; the unvalidated constructor is used, so stored nulls are not rejected here.
            /// </summary>
            protected override PyUString CreateObject(SerializerContext ctx)
            {
                return new PyUString((PyKeyword)ctx.Read(), (PyLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Collects a literal and builds either a copy of an origin node or a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyUString>
        {
            /// <summary>
            /// Seeded from the origin in the constructor; stays null for a builder with no origin
            /// until set.
            /// </summary>
            private PyLiteral literal;

            public Builder(PyUString origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.UString; }
            }

            public PyLiteral Literal
            {
                get { return this.literal; }
                set
                {
                    // Null is rejected only when there is no origin; with an origin, null is
                    // accepted and later makes Copy keep the origin's literal.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Two paths: with an origin, Copy replaces only the literal and links the copy to this
            /// builder's tracker token; without one, PyEmit builds a new node with this builder's
            /// comments.
            /// </summary>
            protected override PyUString BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.literal, this.CopyTrackerToken);
                try
                {
                    // An ArgumentNullException here, for example from a literal never set, is
                    // rethrown through GetMissingMemberException.
                    return PyEmit.Instance.UString(this.literal, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Abstract base for tail nodes; it only forwards the shared constructor shapes to PyCompound
    /// and declares no children or slots.
    /// </summary>
    public abstract class PyTail : PyCompound
    {
        public const string NodeName = "Tail";

        [ExcludeFromCodeCoverage]
        protected PyTail(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTail(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected PyTail(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected PyTail(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTail(PlainAtom node)
            : base(node)
        { }
    }

    /// <summary>
    /// Tail node made of a left punctuator, optional arguments and a right punctuator, occupying
    /// three slots in that order.
    /// </summary>
    public class PyTailArguments : PyTail
    {
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Optional child; an Option with no value is a valid state and is not checked by
        /// MemberValidation.
        /// </summary>
        public readonly Option<PyArguments> Arguments;
        public readonly PyPunctuator Rpar;
        public const string NodeName = "TailArguments";
        private static PyTailArguments.NodeFactory factory;
        private const long uniqueKey = 637788778338496024L;

        /// <summary>
        /// Only the two punctuators are validated; arguments may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyTailArguments(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar, 0)
        { }
        /// <exception cref="System.ArgumentNullException">Thrown when a value <paramref name="lpar"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a value <paramref name="rpar"/> is null.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            // Checks Lpar before Rpar, so with both null the exception names "Lpar".
            string memberName =
                lpar == null ? "Lpar" :
                rpar == null ? "Rpar" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyTailArguments must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated storing constructor used by the serializer; the int parameter only separates
        /// it from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTailArguments(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, int __filler)
            : base(0)
        {

            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyTailArguments(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected PyTailArguments(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            // Set child values 
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected PyTailArguments(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyTailArguments(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyTailArguments(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTailArguments(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.TailArguments; }
        }

        /// <summary>
        /// Slot 1 is always present even when Arguments is empty; the Option fills the slot itself
        /// rather than going through a direct Atom cast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Lpar);
                case 1:
                    return this.Arguments.Fill(ref slot);
                case 2:
                    return slot.Fill((Atom)this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyTailArguments, PyTailArguments.Builder> Factory
        {
            get { return factory ?? (factory = new PyTailArguments.NodeFactory()); }
        }

        /// <summary>
        /// Nullable Option lets callers tell "keep" from "set": null keeps the current arguments,
        /// while an Option with no value removes them. The punctuators are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTailArguments Copy(Option<PyArguments>? arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(default(Option<PyArguments>)) has HasValue true, so the copy gets the
            // empty Option and loses its arguments.
            PyTailArguments copy = PyEmit.Instance.CreateTailArguments(this.Lpar, arguments.HasValue ? arguments.Value : this.Arguments, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each of the three children goes through the replacer context; the optional arguments use
        /// the same Apply call as required children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTailArguments(ctx.Apply<PyPunctuator>(this.Lpar), ctx.Apply<PyArguments>(this.Arguments), ctx.Apply<PyPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTailArguments, PyTailArguments.Builder>
        {
            protected override PyTailArguments CreateErrorNode(ref LocationInfo location)
            {
                return new PyTailArguments(ref location);
            }

            protected override PyTailArguments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTailArguments(text);
            }

            public override PyTailArguments.Builder CreateBuilder(PyTailArguments node)
            {
                return new PyTailArguments.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTailArguments>
        {
            public override long Key
            {
                get { return PyTailArguments.uniqueKey; }
            }

            /// <summary>
            /// The Option writes itself between the two punctuators; CreateObject must read in this
            /// same three-part order.
            /// </summary>
            protected override void WriteChildren(PyTailArguments node, SerializerContext ctx)
            {
                ctx.Write<PyPunctuator>(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write<PyPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Left-to-right evaluation reads Lpar, then the Option through Option.Read, then Rpar,
            /// matching WriteChildren.
            /// </summary>
            protected override PyTailArguments CreateObject(SerializerContext ctx)
            {
                return new PyTailArguments((PyPunctuator)ctx.Read(), Option<PyArguments>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Lets callers set the arguments directly or through a nested builder; the punctuators are
        /// not builder members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTailArguments>
        {
            /// <summary>
            /// Holds either a finished arguments node or a nested builder; BuildImpl prefers the
            /// nested builder's result when one is set.
            /// </summary>
            private BaseBuilder.Member<PyArguments> arguments;

            public Builder(PyTailArguments origin = null)
                : base(origin)
            {
                // An origin with empty arguments leaves the member unset.
                if (origin != null)
                {
                    if (origin.Arguments.HasValue)
                        this.arguments.Value = origin.Arguments.Value;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.TailArguments; }
            }

            public PyArguments Arguments
            {
                get { return this.arguments.Value; }
                set { this.arguments.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a nested builder for the arguments made by the given factory, stored in the
            /// arguments member so BuildImpl builds it.
            /// </summary>
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyArguments
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyArguments, TNode, TBuilder>(factory, ref this.arguments);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyArguments
            {
                this.arguments.SetBuilder((IAstBuilder<PyArguments>)builder, this);
            }

            /// <summary>
            /// Gives outside code a proxy bound by ref to the arguments member, so edits through it
            /// change this builder.
            /// </summary>
            public MemberProxy<PyArguments> GetArgumentsSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyTailArguments.Builder, PyArguments>(this, builder => ref builder.arguments);
            }

            /// <summary>
            /// The nested builder wins over a stored value: Build() runs when a builder is set,
            /// otherwise the stored value is used.
            /// </summary>
            protected override PyTailArguments BuildImpl()
            {
                // The result is always wrapped into a non-null Option, so Copy replaces the
                // origin's arguments with the builder's content rather than keeping them.
                if (this.Origin != null)
                    return this.Origin.Copy(Option.New<PyArguments>(((IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value), this.CopyTrackerToken);
                try
                {
                    // Without an origin, PyEmit creates the node from the arguments and this
                    // builder's comments; an ArgumentNullException is rethrown through
                    // GetMissingMemberException.
                    return PyEmit.Instance.TailArguments(((IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Tail node with one required child, a braced slices node, in slot 0.
    /// </summary>
    public class PyTailBSlices : PyTail
    {
        public readonly PyBracedSlices BracedSlices;
        public const string NodeName = "TailBSlices";
        private static PyTailBSlices.NodeFactory factory;
        private const long uniqueKey = 637788778338776064L;

        /// <summary>
        /// Validation runs in the initializer and throws before any base constructor when
        /// bracedSlices is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyTailBSlices(PyBracedSlices bracedSlices)
            : this(MemberValidation(bracedSlices) ? bracedSlices : null, 0)
        { }
        /// <exception cref="System.ArgumentNullException">Thrown when a child value <paramref name="bracedSlices"/> is null.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyBracedSlices bracedSlices)
        {
            string memberName =
                bracedSlices == null ? "BracedSlices" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyTailBSlices must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTailBSlices(PyBracedSlices bracedSlices, int __filler)
            : base(0)
        {

            this.BracedSlices = bracedSlices;
        }
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal PyTailBSlices(PyBracedSlices bracedSlices, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bracedSlices) ? bracedSlices : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PyTailBSlices(ref LocationInfo locationInfo, PyBracedSlices bracedSlices)
            : base(ref locationInfo, false)
        {
            // Set child values 
            this.BracedSlices = bracedSlices;
        }
        [ExcludeFromCodeCoverage]
        protected PyTailBSlices(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyTailBSlices(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyTailBSlices(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTailBSlices(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.TailBSlices; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The child is filled as a compound rather than an atom, unlike the other slots in
            // this file.
            if (index == 0)
                return slot.Fill((ICompound)this.BracedSlices);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyTailBSlices, PyTailBSlices.Builder> Factory
        {
            get { return factory ?? (factory = new PyTailBSlices.NodeFactory()); }
        }

        /// <summary>
        /// Copying is two-level: the braced-slices child is copied with the given slices and
        /// tracker, then the outer node is copied and tracked with the same token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTailBSlices Copy(PySlices slices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null slices argument is passed through to the child's Copy unchanged.
            PyTailBSlices copy = PyEmit.Instance.CreateTailBSlices(this.BracedSlices.Copy(slices, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTailBSlices(ctx.Apply<PyBracedSlices>(this.BracedSlices));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTailBSlices, PyTailBSlices.Builder>
        {
            protected override PyTailBSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyTailBSlices(ref location);
            }

            protected override PyTailBSlices CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTailBSlices(text);
            }

            public override PyTailBSlices.Builder CreateBuilder(PyTailBSlices node)
            {
                return new PyTailBSlices.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTailBSlices>
        {
            public override long Key
            {
                get { return PyTailBSlices.uniqueKey; }
            }

            protected override void WriteChildren(PyTailBSlices node, SerializerContext ctx)
            {
                ctx.Write<PyBracedSlices>(node.BracedSlices);
            }

            protected override PyTailBSlices CreateObject(SerializerContext ctx)
            {
                return new PyTailBSlices((PyBracedSlices)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builds only through PyEmit; unlike the other builders here, it has no origin branch and
        /// never calls Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTailBSlices>
        {
            private BaseBuilder.Member<PyBracedSlices> bracedSlices;

            public Builder(PyTailBSlices origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.bracedSlices.Value = origin.BracedSlices;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.TailBSlices; }
            }

            public PyBracedSlices BracedSlices
            {
                get { return this.bracedSlices.Value; }
                // Null is rejected with or without an origin, unlike the UString builder's Literal
                // setter.
                set { this.bracedSlices.SetValue(value ?? throw new ArgumentNullException("value", "BracedSlices value can't be null."), this); }
            }

            public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBracedSlices
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBracedSlices, TNode, TBuilder>(factory, ref this.bracedSlices);
            }

            public void SetBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBracedSlices
            {
                this.bracedSlices.SetBuilder((IAstBuilder<PyBracedSlices>)builder, this);
            }

            public MemberProxy<PyBracedSlices> GetBracedSlicesSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyTailBSlices.Builder, PyBracedSlices>(this, builder => ref builder.bracedSlices);
            }

            /// <summary>
            /// The child comes from the member's GetValue, and no comments are passed to PyEmit; a
            /// missing child surfaces through GetMissingMemberException.
            /// </summary>
            protected override PyTailBSlices BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.TailBSlices(this.bracedSlices.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
