/*
 * Defines syntax-tree nodes for a data block size clause: two measure nodes that wrap one keyword
 * through the inherited Keyword member, two limit nodes that keep one keyword in their own
 * readonly field, and the abstract limit base the latter share. Each node exposes its single child
 * through slot 0 and builds copies and replacements through TdEmit.Instance. Each node also pairs
 * with a lazily created NodeFactory for error nodes, a nested Builder, and a MEF-exported
 * Serializer that writes and reads that one child. Internal constructors null-check the keyword
 * first, while the int-filler constructors skip the check and are the ones deserialization calls.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    #region AST Nodes

    [ExcludeFromCodeCoverage]
    public partial class TdDataBlockSizeKBytes : TdDataBlockSizeMeasure
    {
        /// <summary>
        /// Hides the base NodeName so this node reports its own name; code that names the base type
        /// still sees the base constant.
        /// </summary>
        public new const string NodeName = "DataBlockSizeKBytes";

        /// <summary>
        /// Alias for the inherited Keyword, so KBytes and Keyword always return the same object.
        /// </summary>
        public TdKeyword KBytes
        {
            get { return Keyword; }
        }


        /// <summary>
        /// Validating entry point: MemberValidation runs as part of the chained-constructor
        /// argument, so a null keyword throws ArgumentNullException before any base constructor
        /// executes. The ternary's null branch is never taken, because validation either throws or
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeKBytes(TdKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Returns true only so it can sit inside a constructor initializer expression; its only
        /// other outcome is an ArgumentNullException whose parameter name is "Keyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword keyword)
        {
            string error = null;
            if (keyword == null) error = "Keyword";
            // With a single member, error is either null or "Keyword", and the message names this
            // class through nameof.
            if (error != null) throw new ArgumentNullException(error, $"{nameof(TdDataBlockSizeKBytes)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unvalidated constructor: the int parameter's value is ignored and only separates this
        /// overload from the validating one that takes the same keyword. Serializer.CreateObject
        /// calls this directly, so a keyword read from a stream is not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKBytes(TdKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        /// <summary>
        /// Validating variant that also records a source location; after the check it forwards to
        /// the protected location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeKBytes(TdKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        /// <summary>
        /// Hands both location and keyword to the measure base, which is where Keyword lives for
        /// this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKBytes(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        /// <summary>
        /// Lets a subclass choose the error flag explicitly; the overloads below pass it on or fix
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKBytes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error node built from raw text; NodeFactory uses this for text-based error nodes, and no
        /// keyword is supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeKBytes(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Error node at a location: passes isError true to the base and supplies no keyword;
        /// NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeKBytes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        /// <summary>
        /// Wraps an existing PlainAtom; how it is stored is left to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKBytes(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Type id from TdConstants; Builder.TypeId returns the same constant, so the two have to
        /// stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DataBlockSizeKBytes; } }
        /// <summary>
        /// Exposes the single child for generic traversal: index 0 fills the slot with Keyword and
        /// every other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Backing field for the lazily created factory; null until Factory is first read.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance on every later
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBlockSizeKBytes, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Plugs this type's error-node constructors and a Builder bound to an existing node into
        /// the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeKBytes, Builder>
        {
            protected override TdDataBlockSizeKBytes CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeKBytes(ref location);
            }

            protected override TdDataBlockSizeKBytes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeKBytes(text);
            }

            /// <summary>
            /// The given node becomes the Builder's Origin, so building from it returns a copy of
            /// that node.
            /// </summary>
            public override Builder CreateBuilder(TdDataBlockSizeKBytes node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF composition, so the serialization layer can
        /// discover it through the container.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDataBlockSizeKBytes>
        {
            /// <summary>
            /// Returns uniqueKey; each class in this document has its own distinct constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes exactly one child; CreateObject reads one child back, so the count and order
            /// of both have to match.
            /// </summary>
            protected override void WriteChildren(TdDataBlockSizeKBytes node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            /// <summary>
            /// Casts the value read back to TdKeyword, so a non-null object of another type at this
            /// position raises InvalidCastException; the filler constructor bypasses
            /// MemberValidation.
            /// </summary>
            protected override TdDataBlockSizeKBytes CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdDataBlockSizeKBytes(
(TdKeyword)ctx.Read() , 0);
            }
        }

        /// <summary>
        /// Opaque per-type constant, read only through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624177201L;


        /// <summary>
        /// Routes the measure base's copy hook to the typed Copy, so copying through a
        /// TdDataBlockSizeMeasure reference yields this concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdDataBlockSizeMeasure CopyDataBlockSizeMeasure(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource);

        /// <summary>
        /// Builds a new node through TdEmit from the current Keyword, then passes it to TrackCopy
        /// with the token source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeKBytes Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The same Keyword reference is handed to TdEmit.
            var copy = TdEmit.Instance.CreateDataBlockSizeKBytes(Keyword);
            // TrackCopy runs on the original with the new node before it is returned, including
            // when no token source was given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs ctx.Apply on the only child and always returns a node newly created by TdEmit, even
        /// when Apply hands back the same keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
 TdEmit.Instance.CreateDataBlockSizeKBytes(
ctx.Apply(Keyword));
        }
    }
    [ExcludeFromCodeCoverage]
    public partial class TdDataBlockSizeKilobytes : TdDataBlockSizeMeasure
    {
        /// <summary>
        /// Hides the base NodeName in the same way as in TdDataBlockSizeKBytes.
        /// </summary>
        public new const string NodeName = "DataBlockSizeKilobytes";

        /// <summary>
        /// Alias for the inherited Keyword; both return the same object.
        /// </summary>
        public TdKeyword Kilobytes
        {
            get { return Keyword; }
        }


        /// <summary>
        /// Validation runs inside the chained argument, so a null keyword throws before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeKilobytes(TdKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        /// <summary>
        /// Same true-or-throw check, reporting "Keyword" as the missing member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword keyword)
        {
            string error = null;
            if (keyword == null) error = "Keyword";
            if (error != null) throw new ArgumentNullException(error, $"{nameof(TdDataBlockSizeKilobytes)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int argument is ignored and only selects this unvalidated overload, which the
        /// serializer relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKilobytes(TdKeyword keyword, int __filler)
            : base(keyword, 0)
        { }

        /// <summary>
        /// Validating, location-aware variant that forwards to the protected location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeKilobytes(TdKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKilobytes(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKilobytes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        /// <summary>
        /// Text-based error node used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeKilobytes(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Location-only error node with isError true, as used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeKilobytes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeKilobytes(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Distinct TdConstants id; Builder.TypeId returns the same one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DataBlockSizeKilobytes; } }
        /// <summary>
        /// Only slot 0 exists, and it holds Keyword; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Null until Factory is first read, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBlockSizeKilobytes, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeKilobytes, Builder>
        {
            protected override TdDataBlockSizeKilobytes CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeKilobytes(ref location);
            }

            protected override TdDataBlockSizeKilobytes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeKilobytes(text);
            }

            public override Builder CreateBuilder(TdDataBlockSizeKilobytes node) { return new Builder(node); }
        }

        /// <summary>
        /// MEF-exported serializer that writes and reads the single keyword child in the same
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDataBlockSizeKilobytes>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdDataBlockSizeKilobytes node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            /// <summary>
            /// Recreates the node through the filler constructor, so the null check is skipped.
            /// </summary>
            protected override TdDataBlockSizeKilobytes CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdDataBlockSizeKilobytes(
(TdKeyword)ctx.Read() , 0);
            }
        }

        /// <summary>
        /// Opaque per-type constant returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624178193L;


        /// <summary>
        /// Lets copy calls made through the measure base return a TdDataBlockSizeKilobytes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdDataBlockSizeMeasure CopyDataBlockSizeMeasure(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource);

        /// <summary>
        /// Copies through TdEmit from the current Keyword, then calls TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeKilobytes Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateDataBlockSizeKilobytes(Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Always returns a new node built from the result of ctx.Apply on Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
 TdEmit.Instance.CreateDataBlockSizeKilobytes(
ctx.Apply(Keyword));
        }
    }
    [ExcludeFromCodeCoverage]
    public partial class TdDataBlockSizeLimitMaximum : TdDataBlockSizeLimit
    {

        /// <summary>
        /// The node's only child; unlike the measure nodes it is stored here rather than in the
        /// base, and being readonly it is set only by constructors.
        /// </summary>
        public readonly TdKeyword Maximum;

        /// <summary>
        /// Hides the limit base's NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "DataBlockSizeLimitMaximum";

        /// <summary>
        /// Validating constructor; throws ArgumentNullException naming "Maximum" when the keyword
        /// is null, before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitMaximum(TdKeyword maximum)
            : this(MemberValidation(maximum) ? maximum : null, 0)
        { }

        /// <summary>
        /// Returns true or throws, so it can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword maximum)
        {
            string error = null;
            if (maximum == null) error = "Maximum";
            if (error != null) throw new ArgumentNullException(error, $"{nameof(TdDataBlockSizeLimitMaximum)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unvalidated path used by the serializer: the base is built through its own filler
        /// constructor, and the field is assigned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMaximum(TdKeyword maximum, int __filler)
            : base(0)
        {
            Maximum = maximum;
        }

        /// <summary>
        /// Validating, location-aware variant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitMaximum(TdKeyword maximum, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(maximum) ? maximum : null)
        { }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node, then stores the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMaximum(ref LocationInfo locationInfo, TdKeyword maximum) : base(ref locationInfo, false)
        {
            Maximum = maximum;
        }

        /// <summary>
        /// None of the error constructors from here down assign Maximum, so on error nodes it stays
        /// null and GetSlot, Copy and Replace see that null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMaximum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitMaximum(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitMaximum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMaximum(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Type id from TdConstants; must match Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DataBlockSizeLimitMaximum; } }
        /// <summary>
        /// Slot 0 is Maximum; any other index throws, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Maximum);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Null until Factory is first read, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBlockSizeLimitMaximum, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeLimitMaximum, Builder>
        {
            protected override TdDataBlockSizeLimitMaximum CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeLimitMaximum(ref location);
            }

            protected override TdDataBlockSizeLimitMaximum CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeLimitMaximum(text);
            }

            public override Builder CreateBuilder(TdDataBlockSizeLimitMaximum node) { return new Builder(node); }
        }

        /// <summary>
        /// MEF-exported serializer; Maximum is the only child written and read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDataBlockSizeLimitMaximum>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdDataBlockSizeLimitMaximum node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Maximum);
            }
            /// <summary>
            /// Uses the filler constructor, so a null read from the stream is not rejected here.
            /// </summary>
            protected override TdDataBlockSizeLimitMaximum CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdDataBlockSizeLimitMaximum(
(TdKeyword)ctx.Read() , 0);
            }
        }

        /// <summary>
        /// Opaque per-type constant returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624179381L;

        /// <summary>
        /// Copies through TdEmit using the current Maximum, then calls TrackCopy; on an error node
        /// the null Maximum is passed on as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeLimitMaximum Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateDataBlockSizeLimitMaximum(Maximum);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Always returns a new node from TdEmit built on ctx.Apply of Maximum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
 TdEmit.Instance.CreateDataBlockSizeLimitMaximum(
ctx.Apply(Maximum));
        }
    }
    [ExcludeFromCodeCoverage]
    public partial class TdDataBlockSizeLimitMinimum : TdDataBlockSizeLimit
    {

        /// <summary>
        /// The node's only child, stored in this class and set only by its keyword-taking
        /// constructors.
        /// </summary>
        public readonly TdKeyword Minimum;

        public new const string NodeName = "DataBlockSizeLimitMinimum";

        /// <summary>
        /// Validating constructor; a null keyword throws ArgumentNullException naming "Minimum".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitMinimum(TdKeyword minimum)
            : this(MemberValidation(minimum) ? minimum : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword minimum)
        {
            string error = null;
            if (minimum == null) error = "Minimum";
            if (error != null) throw new ArgumentNullException(error, $"{nameof(TdDataBlockSizeLimitMinimum)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unvalidated filler path used by the serializer; the field is assigned after the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMinimum(TdKeyword minimum, int __filler)
            : base(0)
        {
            Minimum = minimum;
        }

        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitMinimum(TdKeyword minimum, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(minimum) ? minimum : null)
        { }

        /// <summary>
        /// Passes isError false to the base, then stores the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMinimum(ref LocationInfo locationInfo, TdKeyword minimum) : base(ref locationInfo, false)
        {
            Minimum = minimum;
        }

        /// <summary>
        /// None of the error constructors from here down set Minimum, so it stays null on error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMinimum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitMinimum(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitMinimum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitMinimum(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DataBlockSizeLimitMinimum; } }
        /// <summary>
        /// Slot 0 is Minimum; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Minimum);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Null until Factory is first read, then holds the cached NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBlockSizeLimitMinimum, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeLimitMinimum, Builder>
        {
            protected override TdDataBlockSizeLimitMinimum CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeLimitMinimum(ref location);
            }

            protected override TdDataBlockSizeLimitMinimum CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeLimitMinimum(text);
            }

            public override Builder CreateBuilder(TdDataBlockSizeLimitMinimum node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDataBlockSizeLimitMinimum>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdDataBlockSizeLimitMinimum node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Minimum);
            }
            /// <summary>
            /// Reads the single child back through the filler constructor, skipping the null check.
            /// </summary>
            protected override TdDataBlockSizeLimitMinimum CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdDataBlockSizeLimitMinimum(
(TdKeyword)ctx.Read() , 0);
            }
        }

        /// <summary>
        /// Opaque per-type constant returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624180228L;

        /// <summary>
        /// Copies through TdEmit from the current Minimum, then calls TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeLimitMinimum Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateDataBlockSizeLimitMinimum(Minimum);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Always returns a new node built from ctx.Apply of Minimum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
 TdEmit.Instance.CreateDataBlockSizeLimitMinimum(
ctx.Apply(Minimum));
        }
    }
    #endregion

    #region Extensions

    #region Builder classes
    public partial class TdDataBlockSizeKBytes
    {
        /// <summary>
        /// With an Origin it copies that node; without one it asks TdEmit for a new node from the
        /// collected Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBlockSizeKBytes>
        {
            public Builder(TdDataBlockSizeKBytes origin = null) : base(origin) { }
            /// <summary>
            /// Returns the same TdConstants id as the node's AstType.
            /// </summary>
            public override int TypeId => TdConstants.DataBlockSizeKBytes;
            protected override TdDataBlockSizeKBytes BuildImpl()
            {
                // When Origin is set, the copy is tracked with the builder's CopyTrackerToken and
                // Comments are not used.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                // An ArgumentNullException raised while building is rethrown as the builder's
                // missing-member exception, so callers get a builder error instead of the raw
                // argument failure.
                try
                {
                    return TdEmit.Instance.DataBlockSizeKBytes(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    public partial class TdDataBlockSizeKilobytes
    {
        /// <summary>
        /// Same pattern as the KBytes builder: copy Origin if present, otherwise build from
        /// Comments through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBlockSizeKilobytes>
        {
            public Builder(TdDataBlockSizeKilobytes origin = null) : base(origin) { }
            public override int TypeId => TdConstants.DataBlockSizeKilobytes;
            protected override TdDataBlockSizeKilobytes BuildImpl()
            {
                // Origin takes priority over Comments.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DataBlockSizeKilobytes(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    public partial class TdDataBlockSizeLimitMaximum
    {
        /// <summary>
        /// Copies Origin when present, otherwise builds through TdEmit from Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBlockSizeLimitMaximum>
        {
            public Builder(TdDataBlockSizeLimitMaximum origin = null) : base(origin) { }
            public override int TypeId => TdConstants.DataBlockSizeLimitMaximum;
            protected override TdDataBlockSizeLimitMaximum BuildImpl()
            {
                // Origin takes priority, and its copy is tracked with CopyTrackerToken.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DataBlockSizeLimitMaximum(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure becomes the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    public partial class TdDataBlockSizeLimitMinimum
    {
        /// <summary>
        /// Copies Origin when present, otherwise builds through TdEmit from Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBlockSizeLimitMinimum>
        {
            public Builder(TdDataBlockSizeLimitMinimum origin = null) : base(origin) { }
            public override int TypeId => TdConstants.DataBlockSizeLimitMinimum;
            protected override TdDataBlockSizeLimitMinimum BuildImpl()
            {
                // Origin takes priority, and its copy is tracked with CopyTrackerToken.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DataBlockSizeLimitMinimum(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure becomes the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    #endregion

    #region Abstract classes
    /// <summary>
    /// Abstract base for the two limit nodes; it adds no members of its own and forwards each
    /// constructor shape to TdCompound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TdDataBlockSizeLimit : TdCompound
    {
        public new const string NodeName = "DataBlockSizeLimit";
        /// <summary>
        /// Filler constructor reached from the subclasses' unvalidated and serializer paths.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimit(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimit(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Location-only form, which fixes isError to true for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimit(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimit(PlainAtom node) : base(node) { }
    }
    #endregion

    #endregion
}
