/*
 * Defines syntax tree nodes for a script language: a whitespace comment, a wrapped body made of a
 * keyword and a sequence of wrapped line compounds, a compound holding one wrapped line, and an
 * accept format option that is one kind of the abstract accept option. Each compound node exposes
 * its children through GetSlot and SlotCount. It serializes children in a fixed order under its
 * own key and rebuilds itself through OrasEmit.Instance in Copy and Replace. Each also has a
 * lazily created factory for error nodes and builders. Public constructors validate members first;
 * protected ones taking an extra Int32 skip validation, and deserialization uses those.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Whitespace kept as a comment-like node; the text passed to the constructor is stored by
    /// CustomComment and is the only thing compared for equality.
    /// </summary>
    public class OrasWhitespace : CustomComment, IOrasComment
    {
        /// <summary>
        /// Key that identifies this node type to the serializer below; every node class in this
        /// file has its own distinct constant.
        /// </summary>
        private const long uniqueKey = 639276724018065678L;

        /// <summary>
        /// Structural equality ignores location: two whitespace nodes with the same text compare
        /// equal, and any other node type gives false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            if (other is OrasWhitespace ast)
                return Text == ast.Text;
            else
                return false;
        }

        /// <summary>
        /// Parameterless constructor used only by the serializer's CreateObject, which then fills
        /// the node from the stream.
        /// </summary>
        private OrasWhitespace() { }
        internal OrasWhitespace(string spaces, ref LocationInfo loc) : base(spaces, ref loc) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Whitespace;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : CustomComment.Serializer<OrasWhitespace>
        {
            protected override OrasWhitespace CreateObject(SerializerContext ctx) => new OrasWhitespace();

            public override long Key => uniqueKey;
        }

        /// <summary>
        /// Static initializers run in textual order, so reading OrasLanguageServices.InitToken here
        /// happens before GetNodeIndex() below; keep this field declared first.
        /// </summary>
        private static readonly Nil InitToken = OrasLanguageServices.InitToken;
        private static readonly int nodeIndex = GetNodeIndex();
    }

    /// <summary>
    /// Body node pairing a keyword with the sequence of wrapped line compounds that follow it.
    /// </summary>
    public class OrasWrappedBody : OrasCompound
    {
        public readonly OrasKeyword Wrapped;
        public readonly Sequence<OrasWrappedLineCompound> WrappedLines;
        public const string NodeName = "WrappedBody";
        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        public static Zenletia.Common.AST.Factory<OrasWrappedBody, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276724017941174L;

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so null members throw before any
        /// base constructor executes; it either throws or returns true, so the conditional always
        /// passes wrapped through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasWrappedBody(OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines) : this((MemberValidation(wrapped, wrappedLines) ? wrapped : null), wrappedLines, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines)
        {
            // Only the first null member is reported: if both are null the exception names
            // Wrapped.
            string failedItem;
            if (wrapped == null)
                failedItem = "Wrapped";
            else if (wrappedLines == null)
                failedItem = "WrappedLines";
            else
                failedItem = null;
            if (failedItem != null)
                throw new ArgumentNullException(failedItem, "OrasWrappedBody must not contain null members.");
            else
                return true;
        }

        /// <summary>
        /// The unused Int32 parameter only separates this unvalidated overload from the internal
        /// validating one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasWrappedBody(OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines, Int32 __filler) : base(0)
        { Wrapped = wrapped; WrappedLines = wrappedLines; }

        /// <summary>
        /// Same validation as the other internal constructor, but it also records source location
        /// and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasWrappedBody(OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(wrapped, wrappedLines) ? wrapped : null), wrappedLines)
        { }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedBody(ref LocationInfo locationInfo, OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines) : base(ref locationInfo, false)
        { Wrapped = wrapped; WrappedLines = wrappedLines; }

        /// <summary>
        /// The remaining constructors build error nodes from a location, raw text atoms or a single
        /// atom; they leave Wrapped and WrappedLines null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasWrappedBody(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasWrappedBody(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasWrappedBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedBody(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.WrappedBody;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the line sequence, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Wrapped);
                case 1:
                    return WrappedLines.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Registered through MEF export as a serializer delegate, then matched to stored data by
        /// Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OrasCompound.CompoundSerializer<OrasWrappedBody>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the keyword and then the sequence; CreateObject must read them in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(OrasWrappedBody node, SerializerContext ctx)
            {
                ctx.Write<OrasKeyword>(node.Wrapped);
                SequenceExt.Serialize<OrasWrappedLineCompound>(node.WrappedLines, ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so ctx.Read() takes the keyword before the
            /// sequence is read; the filler constructor skips null validation.
            /// </summary>
            protected override OrasWrappedBody CreateObject(SerializerContext ctx) => new OrasWrappedBody((OrasKeyword) ctx.Read(), Sequence<OrasWrappedLineCompound>.Read(ctx), 0);
        }

        /// <summary>
        /// Always reuses this node's keyword; a null wrappedLines keeps the current sequence, so
        /// Copy() with no arguments yields an equivalent node registered as a copy through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasWrappedBody Copy(Sequence<OrasWrappedLineCompound> wrappedLines = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OrasEmit.Instance.CreateWrappedBody(Wrapped, wrappedLines ?? WrappedLines);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to the keyword and to the sequence of lines.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateWrappedBody(ctx.Apply(Wrapped), ctx.Apply(WrappedLines));
        }

        /// <summary>
        /// Creates error nodes of this type and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasWrappedBody, Builder>
        {
            protected override OrasWrappedBody CreateErrorNode(ref LocationInfo location) => new OrasWrappedBody(ref location);

            protected override OrasWrappedBody CreateErrorNode(Sequence<PlainAtom> text) => new OrasWrappedBody(text);

            public override Builder CreateBuilder(OrasWrappedBody node) => new Builder(node);
        }

        /// <summary>
        /// Mutable builder; only the line sequence can be edited, and the keyword is never set
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasWrappedBody>
        {
            /// <summary>
            /// Holds either a plain sequence or a sequence builder; at build time the builder, when
            /// present, wins.
            /// </summary>
            private Sequence<OrasWrappedLineCompound> wrappedLines;
            private SequenceBuilder<OrasWrappedLineCompound> wrappedLinesBuilder;

            public Builder(OrasWrappedBody origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    wrappedLines = origin.WrappedLines;
                }
            }

            public override int TypeId => OrasConstants.WrappedBody;

            /// <summary>
            /// Created on first use and seeded with the current sequence, so edits start from the
            /// origin's lines.
            /// </summary>
            public SequenceBuilder<OrasWrappedLineCompound> WrappedLinesBuilder => wrappedLinesBuilder ?? (wrappedLinesBuilder = CreateSequenceBuilder<OrasWrappedLineCompound>(wrappedLines));

            public Sequence<OrasWrappedLineCompound> WrappedLines
            {
                get => wrappedLines;
                // Dropping the sequence builder stops it from overriding the value assigned here
                // when BuildImpl runs.
                set
                {
                    wrappedLines = value;
                    SetModified();
                    wrappedLinesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin the result is a copy: setting WrappedLines to null with no sequence
            /// builder gives Copy a null, so the origin's lines are kept.
            /// </summary>
            protected override OrasWrappedBody BuildImpl()
            {
                if (base.Origin != null)
                    return base.Origin.Copy(wrappedLinesBuilder?.Build() ?? wrappedLines, CopyTrackerToken);
                else
                    try
                    {
                        // Without an origin only the lines and the builder's Comments go to the
                        // emitter; a null-member failure is turned into the builder's
                        // missing-member exception.
                        return OrasEmit.Instance.WrappedBody(wrappedLinesBuilder?.Build() ?? wrappedLines, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }

            }

        }
    }
    /// <summary>
    /// Compound with one child, a wrapped line, used as the element type of
    /// OrasWrappedBody.WrappedLines.
    /// </summary>
    public class OrasWrappedLineCompound : OrasCompound
    {
        public readonly OrasWrappedLine Wrapped;
        public const string NodeName = "WrappedLineCompound";
        public static Zenletia.Common.AST.Factory<OrasWrappedLineCompound, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276724017942252L;

        /// <summary>
        /// Throws ArgumentNullException naming Wrapped when the line is null; otherwise chains to
        /// the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasWrappedLineCompound(OrasWrappedLine wrapped) : this((MemberValidation(wrapped) ? wrapped : null), 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasWrappedLine wrapped)
        {
            string failedItem;
            if (wrapped == null)
                failedItem = "Wrapped";
            else
                failedItem = null;
            if (failedItem != null)
                throw new ArgumentNullException(failedItem, "OrasWrappedLineCompound must not contain null members.");
            else
                return true;
        }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedLineCompound(OrasWrappedLine wrapped, Int32 __filler) : base(0)
        { Wrapped = wrapped; }

        [ExcludeFromCodeCoverage]
        internal OrasWrappedLineCompound(OrasWrappedLine wrapped, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(wrapped) ? wrapped : null))
        { }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedLineCompound(ref LocationInfo locationInfo, OrasWrappedLine wrapped) : base(ref locationInfo, false)
        { Wrapped = wrapped; }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedLineCompound(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasWrappedLineCompound(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasWrappedLineCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasWrappedLineCompound(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.WrappedLineCompound;

        /// <summary>
        /// Only slot 0 exists, holding Wrapped; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Wrapped);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OrasCompound.CompoundSerializer<OrasWrappedLineCompound>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OrasWrappedLineCompound node, SerializerContext ctx)
            {
                ctx.Write<OrasWrappedLine>(node.Wrapped);
            }

            /// <summary>
            /// Reads the single child and builds through the filler constructor, so no null check
            /// is made on deserialization.
            /// </summary>
            protected override OrasWrappedLineCompound CreateObject(SerializerContext ctx) => new OrasWrappedLineCompound((OrasWrappedLine) ctx.Read(), 0);
        }

        /// <summary>
        /// A null argument keeps the current line, so Copy() duplicates the node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasWrappedLineCompound Copy(OrasWrappedLine wrapped = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OrasEmit.Instance.CreateWrappedLineCompound(wrapped == null ? Wrapped : wrapped);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateWrappedLineCompound(ctx.Apply(Wrapped));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasWrappedLineCompound, Builder>
        {
            protected override OrasWrappedLineCompound CreateErrorNode(ref LocationInfo location) => new OrasWrappedLineCompound(ref location);

            protected override OrasWrappedLineCompound CreateErrorNode(Sequence<PlainAtom> text) => new OrasWrappedLineCompound(text);

            public override Builder CreateBuilder(OrasWrappedLineCompound node) => new Builder(node);
        }

        /// <summary>
        /// Builder for a single wrapped line, either edited from an existing node or built from
        /// scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasWrappedLineCompound>
        {
            private OrasWrappedLine wrapped;

            public Builder(OrasWrappedLineCompound origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    wrapped = origin.Wrapped;
                }
            }

            public override int TypeId => OrasConstants.WrappedLineCompound;

            public OrasWrappedLine Wrapped
            {
                get => wrapped;
                set
                {
                    // Null is accepted only when an origin exists, where it means keep the
                    // origin's line at build time; without an origin it throws at once.
                    if (base.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Wrapped value can't be null.");
                    wrapped = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Without an origin and with Wrapped never set, the emitter gets null, and its
            /// ArgumentNullException comes back as the missing-member exception.
            /// </summary>
            protected override OrasWrappedLineCompound BuildImpl()
            {
                if (base.Origin != null)
                    return base.Origin.Copy(wrapped, CopyTrackerToken);
                else
                    try
                    {
                        return OrasEmit.Instance.WrappedLineCompound(wrapped);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }

            }

        }
    }
    /// <summary>
    /// Accept option carrying a single format clause.
    /// </summary>
    public class OrasAcceptFormatOption : OrasAcceptOption
    {
        public readonly OrasFormatClause Format;
        public const string NodeName = "AcceptFormatOption";
        public static Zenletia.Common.AST.Factory<OrasAcceptFormatOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276724017943784L;

        /// <summary>
        /// A null format throws ArgumentNullException naming Format before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasAcceptFormatOption(OrasFormatClause format) : this((MemberValidation(format) ? format : null), 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasFormatClause format)
        {
            string failedItem;
            if (format == null)
                failedItem = "Format";
            else
                failedItem = null;
            if (failedItem != null)
                throw new ArgumentNullException(failedItem, "OrasAcceptFormatOption must not contain null members.");
            else
                return true;
        }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptFormatOption(OrasFormatClause format, Int32 __filler) : base(0)
        { Format = format; }

        [ExcludeFromCodeCoverage]
        internal OrasAcceptFormatOption(OrasFormatClause format, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(format) ? format : null))
        { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptFormatOption(ref LocationInfo locationInfo, OrasFormatClause format) : base(ref locationInfo, false)
        { Format = format; }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptFormatOption(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasAcceptFormatOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasAcceptFormatOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptFormatOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.AcceptFormatOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Format);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OrasCompound.CompoundSerializer<OrasAcceptFormatOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OrasAcceptFormatOption node, SerializerContext ctx)
            {
                ctx.Write<OrasFormatClause>(node.Format);
            }

            protected override OrasAcceptFormatOption CreateObject(SerializerContext ctx) => new OrasAcceptFormatOption((OrasFormatClause) ctx.Read(), 0);
        }

        /// <summary>
        /// The argument is a literal expression passed to Format.Copy, so the format clause is
        /// copied as well, with the same tracker token source, before this node's copy is tracked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasAcceptFormatOption Copy(OrasLiteralExpr text = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OrasEmit.Instance.CreateAcceptFormatOption(Format.Copy(text, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the format clause and emits a new option around the result.
            return OrasEmit.Instance.CreateAcceptFormatOption(ctx.Apply(Format));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasAcceptFormatOption, Builder>
        {
            protected override OrasAcceptFormatOption CreateErrorNode(ref LocationInfo location) => new OrasAcceptFormatOption(ref location);

            protected override OrasAcceptFormatOption CreateErrorNode(Sequence<PlainAtom> text) => new OrasAcceptFormatOption(text);

            public override Builder CreateBuilder(OrasAcceptFormatOption node) => new Builder(node);
        }

        /// <summary>
        /// Builder whose format member can hold a finished clause or a nested builder for one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAcceptFormatOption>
        {
            /// <summary>
            /// Member wrapper that can store a value or a builder; GetValue at build time resolves
            /// whichever was set.
            /// </summary>
            private BaseBuilder.Member<OrasFormatClause> format;

            public Builder(OrasAcceptFormatOption origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // Seeds the member from the origin so the getter returns the existing clause
                    // before any edit.
                    format.Value = origin.Format;
                }
            }

            public override int TypeId => OrasConstants.AcceptFormatOption;

            public OrasFormatClause Format
            {
                get => format.Value;
                // A null value throws at once, so the member can only be cleared by never setting
                // it on a builder without an origin.
                set => format.SetValue(value ?? throw new ArgumentNullException("value", "Format value can't be null."), this);
            }

            /// <summary>
            /// Obtains a typed builder for the format member through the given factory, working on
            /// the member field by reference.
            /// </summary>
            public TBuilder GetFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasFormatClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OrasFormatClause, TNode, TBuilder>(factory, ref format);
            }

            /// <summary>
            /// Stores a nested builder in the member; it is resolved when this builder builds.
            /// </summary>
            public void SetFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasFormatClause
            {
                format.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy reaching the format field by reference, so writes through the slot change this
            /// builder's member.
            /// </summary>
            public MemberProxy<OrasFormatClause> GetFormatSlot() => CreateMemberProxy(this, new MemberAccessor<OrasFormatClause, Builder>(_ => ref _.format));

            /// <summary>
            /// Always emits a new node, with or without an origin; an unset format makes the
            /// emitter's ArgumentNullException come back as the missing-member exception.
            /// </summary>
            protected override OrasAcceptFormatOption BuildImpl()
            {
                try
                {
                    return OrasEmit.Instance.AcceptFormatOption(format.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }

            }

        }
    }
    /// <summary>
    /// Abstract base for accept options with no members of its own; its constructors forward to
    /// OrasCompound, and the location-only one marks an error node.
    /// </summary>
    public abstract class OrasAcceptOption : OrasCompound
    {
        public const string NodeName = "AcceptOption";

        /// <summary>
        /// Forwards 0 to the base filler constructor, the path derived unvalidated constructors
        /// such as OrasAcceptFormatOption's take.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAcceptOption(Int32 __filler) : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptOption(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptOption(PlainAtom node) : base(node) { }
    }
}
