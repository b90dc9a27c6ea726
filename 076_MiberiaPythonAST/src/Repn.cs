/*
 * Defines the immutable nodes behind those builders: a double-star entry wrapping one key/value
 * pair, a list of such entries separated by commas with an optional extra comma, and a key/value
 * pair made of a left expression, a colon punctuator and a right expression. Each node validates
 * its required members when constructed and exposes them as numbered slots for generic traversal.
 * Each also supports copying with selected members replaced, rewriting through a ReplacerContext,
 * and a lazily created factory for error nodes and builders. A nested serializer, exported for
 * composition, writes the children in slot order and reads them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyDoubleStarKvpairPair : PyDoubleStarKvpair
    {
        /// <summary>
        /// Required pair; it stays null only in error nodes built from a location or from text,
        /// because those constructors never set it.
        /// </summary>
        public readonly PyKvpair Kvpair;

        public const string NodeName = "DoubleStarKvpairPair";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so serialized data can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 637816483942702772L;

        /// <summary>
        /// Validation runs inside the chained argument and either throws or returns true, so the
        /// member passes through unchanged to the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair(PyKvpair kvpair)
            :
            this(MemberValidation(kvpair) ? kvpair : null, 0)
        { }
        /// <summary>
        /// Throws ArgumentNullException naming Kvpair when the pair is null; otherwise it returns
        /// true, so the call can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKvpair kvpair)
        {
            {
                string name = null;
                if (kvpair == null) name = "Kvpair";

                if (name != null) throw new ArgumentNullException(name, "PyDoubleStarKvpairPair must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only selects this overload; it stores the member without validation or
        /// location, and it is the path the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(PyKvpair kvpair, int __filler)
            :base(0)
        {
            this.Kvpair = kvpair;
        }
        /// <summary>
        /// Validates the member first, then delegates to the storing constructor that records the
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair(PyKvpair kvpair, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(kvpair) ? kvpair : null)
        { }
        /// <summary>
        /// Stores the member with the given location and passes false, so the node is not an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(ref LocationInfo locationInfo, PyKvpair kvpair)
            : base(ref locationInfo, false)
        {
            this.Kvpair = kvpair;
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text atoms; the member stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairPair(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location with no member set; NodeFactory creates it for errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairPair(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(PlainAtom node)
            : base(node)
        {
        }

		/// <summary>
		/// Returns the type of this element
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.DoubleStarKvpairPair; } }
		/// <summary>
		/// Returns a slot by index to easily iterate over the structural members of the node.
		/// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // Only slot 0 exists; any other index throws ArgumentException, which matches a
		    // SlotCount of 1.
		    if (index == 0) return slot.Fill(this.Kvpair);
			else throw new System.ArgumentException("Index out of bounds");
		}
		/// <summary>
		/// Gets the amount of structural membes for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarKvpairPair, PyDoubleStarKvpairPair.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes the inner pair's expressions instead of a new pair. The wrapped Kvpair is copied
        /// with lExpr and rExpr, where null keeps each current expression, and is wrapped in a new
        /// node. TrackCopy then registers the wrapper, so both the inner copy and the wrapper are
        /// tracked with the same source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairPair Copy(PyExpr lExpr = null, PyExpr rExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var doubleStarKvpairPair = PyEmit.Instance.CreateDoubleStarKvpairPair(this.Kvpair.Copy(lExpr, rExpr, trackerTokenSource));
            TrackCopy(doubleStarKvpairPair, trackerTokenSource);
            return doubleStarKvpairPair;
        }

        /// <summary>
        /// Rebuilds the node around whatever pair the context yields for the current Kvpair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateDoubleStarKvpairPair(ctx.Apply<PyKvpair>(this.Kvpair));

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDoubleStarKvpairPair, PyDoubleStarKvpairPair.Builder>
        {
            protected override PyDoubleStarKvpairPair CreateErrorNode(ref LocationInfo location)
                => new PyDoubleStarKvpairPair(ref location);
            protected override PyDoubleStarKvpairPair CreateErrorNode(Sequence<PlainAtom> text)
                => new PyDoubleStarKvpairPair(text);
            public override PyDoubleStarKvpairPair.Builder CreateBuilder(PyDoubleStarKvpairPair node)
                => new PyDoubleStarKvpairPair.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDoubleStarKvpairPair>
        {
            public override long Key => PyDoubleStarKvpairPair.uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads it back from the same position.
            /// </summary>
            protected override void WriteChildren(PyDoubleStarKvpairPair node, SerializerContext ctx)
            {
                ctx.Write(node.Kvpair);
            }
            protected override PyDoubleStarKvpairPair CreateObject(SerializerContext ctx)
            {
                // Reads the child written by WriteChildren and builds the node through the
                // overload that skips validation.
                var doubleStarKvpairPair = new PyDoubleStarKvpairPair((PyKvpair)ctx.Read(),  0);
                
                return doubleStarKvpairPair;
            }
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyDoubleStarKvpairs : PyCompound
    {
        /// <summary>
        /// Entries interleaved with their separating commas; this member is required.
        /// </summary>
        public readonly Sequence<PyDoubleStarKvpair, PyComma> DoubleStarKvpairs;
        /// <summary>
        /// Optional comma held apart from the separators in the sequence; it may be empty.
        /// </summary>
        public readonly Option<PyComma> Comma;

        public const string NodeName = "DoubleStarKvpairs";
        private static NodeFactory factory;
        private const long uniqueKey = 637816483317435645L;

        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma)
            :
            this(MemberValidation(doubleStarKvpairs) ? doubleStarKvpairs : null, comma, 0)
        { }
        /// <summary>
        /// Only the sequence is checked, since the comma is an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs)
        {
            {
                string name = null;
                if (doubleStarKvpairs == null) name = NodeName;

                if (name != null) throw new ArgumentNullException(name, "PyDoubleStarKvpairs must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only selects this overload; both members are stored unvalidated, and
        /// the serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma, int __filler)
            :base(0)
        {
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Comma = comma;
        }
        /// <summary>
        /// Validates the sequence first, then delegates to the storing constructor with the
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(doubleStarKvpairs) ? doubleStarKvpairs : null, comma)
        { }
        /// <summary>
        /// Stores both members with the location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(ref LocationInfo locationInfo, Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Comma = comma;
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairs(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location; both members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(PlainAtom node)
            : base(node)
        {
        }

		/// <summary>
		/// Returns the type of this element
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.DoubleStarKvpairs; } }
		/// <summary>
		/// Returns a slot by index to easily iterate over the structural members of the node.
		/// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 lets the sequence fill the slot and slot 1 lets the option do so; any index
			// past 1 throws, which matches a SlotCount of 2.
			if (index == 0) return this.DoubleStarKvpairs.Fill(ref slot);
			else if (index == 1) return this.Comma.Fill(ref slot);
			else throw new System.ArgumentException("Index out of bounds");
		}
		/// <summary>
		/// Gets the amount of structural membes for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarKvpairs, PyDoubleStarKvpairs.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments keep the current values. The comma is tri-state: null keeps this.Comma,
        /// true makes a fresh comma with default Comments, and false yields Option.Empty. For
        /// example, Copy(comma: false) on a node with a comma returns the same entries with no
        /// comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairs Copy(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateDoubleStarKvpairs(
                doubleStarKvpairs ?? this.DoubleStarKvpairs,
                comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default(Comments)) : Option.Empty) : this.Comma);
            // Records the copy against the tracker source so it can be linked to this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to the whole sequence and to the option, then builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateDoubleStarKvpairs(ctx.Apply<PyDoubleStarKvpair, PyComma>(this.DoubleStarKvpairs), ctx.Apply<PyComma>(this.Comma));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDoubleStarKvpairs, PyDoubleStarKvpairs.Builder>
        {
            protected override PyDoubleStarKvpairs CreateErrorNode(ref LocationInfo location)
                => new PyDoubleStarKvpairs(ref location);
            protected override PyDoubleStarKvpairs CreateErrorNode(Sequence<PlainAtom> text)
                => new PyDoubleStarKvpairs(text);
            public override PyDoubleStarKvpairs.Builder CreateBuilder(PyDoubleStarKvpairs node)
                => new PyDoubleStarKvpairs.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDoubleStarKvpairs>
        {
            public override long Key => PyDoubleStarKvpairs.uniqueKey;

            /// <summary>
            /// Writes the sequence and then the option; CreateObject must read them in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(PyDoubleStarKvpairs node, SerializerContext ctx)
            {
                node.DoubleStarKvpairs.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }
            protected override PyDoubleStarKvpairs CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, so the sequence is read before the
                // option, as written.
                var doubleStarKvpairs = new PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma>.Read(ctx), Option<PyComma>.Read(ctx),  0);
                
                return doubleStarKvpairs;
            }
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyKvpair : PyCompound
    {
        /// <summary>
        /// Key expression, placed before the colon.
        /// </summary>
        public readonly PyExpr LExpr;
        public readonly PyPunctuator Colon;
        /// <summary>
        /// Value expression, placed after the colon.
        /// </summary>
        public readonly PyExpr RExpr;

        public const string NodeName = "Kvpair";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to match serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637789595080555598L;

        /// <summary>
        /// All three members are validated before chaining, and the first null among them throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
            :
            this(MemberValidation(lExpr, colon, rExpr) ? lExpr : null, colon, rExpr, 0)
        { }
        /// <summary>
        /// Checks the members in order and reports only the first null. For example, with both
        /// colon and rExpr null, the exception names Colon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
        {
            {
                string name = null;
                if (lExpr == null) name = "LExpr";
                else if (colon == null) name = "Colon";
                else if (rExpr == null) name = "RExpr";

                if (name != null) throw new ArgumentNullException(name, "PyKvpair must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int only selects this overload; it stores the three members unvalidated and
        /// is the serializer's path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr, int __filler)
            :base(0)
        {
            this.LExpr = lExpr;
            this.Colon = colon;
            this.RExpr = rExpr;
        }
        [ExcludeFromCodeCoverage]
        internal PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(lExpr, colon, rExpr) ? lExpr : null, colon, rExpr)
        { }
        /// <summary>
        /// Stores the three members with the location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKvpair(ref LocationInfo locationInfo, PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
            : base(ref locationInfo, false)
        {
            this.LExpr = lExpr;
            this.Colon = colon;
            this.RExpr = rExpr;
        }
        [ExcludeFromCodeCoverage]
        protected PyKvpair(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyKvpair(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKvpair(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyKvpair(PlainAtom node)
            : base(node)
        {
        }

		/// <summary>
		/// Returns the type of this element
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Kvpair; } }
		/// <summary>
		/// Returns a slot by index to easily iterate over the structural members of the node.
		/// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: left expression in slot 0, colon in slot 1, right
			// expression in slot 2; any other index throws.
			if (index == 0) return slot.Fill(this.LExpr);
			else if (index == 1) return slot.Fill(this.Colon);
			else if (index == 2) return slot.Fill(this.RExpr);
			else throw new System.ArgumentException("Index out of bounds");
		}
		/// <summary>
		/// Gets the amount of structural membes for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyKvpair, PyKvpair.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments keep the existing expressions. The colon is always reused because Copy
        /// offers no way to replace it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKvpair Copy(PyExpr lExpr = null, PyExpr rExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var kvpair = PyEmit.Instance.CreateKvpair(lExpr ?? this.LExpr, this.Colon, rExpr ?? this.RExpr);
            TrackCopy(kvpair, trackerTokenSource);
            return kvpair;
        }

        /// <summary>
        /// Unlike Copy, Replace also passes the colon through the context, so a replacer can swap
        /// all three members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateKvpair(ctx.Apply<PyExpr>(this.LExpr), ctx.Apply<PyPunctuator>(this.Colon), ctx.Apply<PyExpr>(this.RExpr));

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyKvpair, PyKvpair.Builder>
        {
            protected override PyKvpair CreateErrorNode(ref LocationInfo location)
                => new PyKvpair(ref location);
            protected override PyKvpair CreateErrorNode(Sequence<PlainAtom> text)
                => new PyKvpair(text);
            public override PyKvpair.Builder CreateBuilder(PyKvpair node)
                => new PyKvpair.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKvpair>
        {
            public override long Key => PyKvpair.uniqueKey;

            /// <summary>
            /// Children are written in slot order: left expression, colon, right expression.
            /// </summary>
            protected override void WriteChildren(PyKvpair node, SerializerContext ctx)
            {
                ctx.Write(node.LExpr);
                ctx.Write(node.Colon);
                ctx.Write(node.RExpr);
            }
            protected override PyKvpair CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the three reads happen in the order
                // written, LExpr, Colon and then RExpr, and the results pass unvalidated into the
                // storing constructor.
                var kvpair = new PyKvpair((PyExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(),  0);
                
                return kvpair;
            }
        }
    }
}
