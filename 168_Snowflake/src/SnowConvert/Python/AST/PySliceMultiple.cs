/*
 * Models a slice list: one or more PySliceStarredExpr elements separated by PyComma, plus an
 * optional trailing comma. The name joins the element names with commas and ignores the trailing
 * comma, so elements named "a" and "b" give "a,b" with or without it. Only the sequence is
 * null-checked, and the comma is always stored as given. Copy and the Builder describe the
 * trailing comma as a nullable bool, not a PyComma, and convert it into an Option when a node is
 * created.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Linq;
    using System.Collections.Immutable;
    
    /// <summary>
    /// Represents the C# compiler generated node <c>PySliceMultiple</c> that is compiled from:
    /// <code>
    ///     node PySliceMultiple is PySlices
    ///     {
    ///         public override string GetName()
    ///         {
    ///             if (IsError) return null;
    ///             return string.Join(&quot;,&quot;,SliceSequence.Select(s =&gt; s.GetName()));
    ///         }
    ///         SliceSequence:Sequence[PySliceStarredExpr,PyComma];
    ///         Comma:Option[PyComma];
    ///     }
    /// </code>
    /// </summary>
    public class PySliceMultiple : PySlices
    {
    
        /// <summary>
        /// Elements alternate with their separating commas. Every element, such as a
        /// PySliceExprSlice, contributes its own GetName result to this node's name.
        /// </summary>
        public readonly Sequence<PySliceStarredExpr, PyComma> SliceSequence;
        /// <summary>
        /// A trailing comma after the last element. It is kept separate from the sequence, so
        /// GetName never includes it.
        /// </summary>
        public readonly Option<PyComma> Comma;

        public override string GetName()
        {
            // Error nodes report no name, and the check returns null before SliceSequence is
            // touched.
            if (IsError) return null;
            return string.Join(",", SliceSequence.Select(s => s.GetName()));
        }
        public const string NodeName = "SliceMultiple";

        [ExcludeFromCodeCoverage]
        internal PySliceMultiple(Sequence<PySliceStarredExpr, PyComma> sliceSequence, Option<PyComma> comma)
            :this(MemberValidation(sliceSequence) ? sliceSequence : null, comma, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PySliceStarredExpr, PyComma> sliceSequence)
        {
            var missingMember = sliceSequence == null ? "SliceSequence" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PySliceMultiple must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage()]
        protected PySliceMultiple(Sequence<PySliceStarredExpr, PyComma> sliceSequence, Option<PyComma> comma, int __filler)
            : base(0)
        {
            this.SliceSequence = sliceSequence;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal PySliceMultiple(Sequence<PySliceStarredExpr, PyComma> sliceSequence, Option<PyComma> comma, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(sliceSequence) ? sliceSequence : null, comma)
        { }

        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(ref LocationInfo locationInfo, Sequence<PySliceStarredExpr, PyComma> sliceSequence, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.SliceSequence = sliceSequence;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceMultiple(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceMultiple(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return PyConstants.SliceMultiple; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return SliceSequence.Fill(ref slot);
                case 1:
                    return Comma.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PySliceMultiple, PySliceMultiple.Builder> Factory { get { return factory ?? (factory = new Factory424()); } }

        [ExcludeFromCodeCoverage] // <generated-code>
        private class Factory424 : Factory<PySliceMultiple, PySliceMultiple.Builder>
        {
            protected override PySliceMultiple CreateErrorNode(ref LocationInfo location)
            {
                return new PySliceMultiple(ref location);
            }

            protected override PySliceMultiple CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySliceMultiple(text);
            }

            public override PySliceMultiple.Builder CreateBuilder(PySliceMultiple node)
            {
                return new PySliceMultiple.Builder(node);
            }
        }
        

        [ExcludeFromCodeCoverage]
        public PySliceMultiple Copy(
            Sequence<PySliceStarredExpr, PyComma> sliceSequence = null,
            bool? comma = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSliceMultiple(
                sliceSequence ?? SliceSequence,
                comma.HasValue ? comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default) : Option.Empty : Comma);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSliceMultiple(ctx.Apply<PySliceStarredExpr, PyComma>(this.SliceSequence), ctx.Apply(this.Comma));


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // <generated-code>
        internal class Serializer : CompoundSerializer<PySliceMultiple>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the sequence first and the comma second. CreateObject below must read them in
            /// that same order.
            /// </summary>
            protected override void WriteChildren(PySliceMultiple node, SerializerContext ctx)
            {
                node.SliceSequence.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }
    
            protected override PySliceMultiple CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so Sequence.Read consumes its data before
                // Option.Read, matching the write order. The filler constructor skips validation.
                return new PySliceMultiple(Sequence<PySliceStarredExpr, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage] // <generated-code>
        public class Builder : CompoundBuilder<PySliceMultiple>
        {
            private Sequence<PySliceStarredExpr, PyComma> sliceSequence;
            /// <summary>
            /// Created from sliceSequence only on first access to SliceSequenceBuilder. When set,
            /// its Build result takes precedence over sliceSequence in BuildImpl.
            /// </summary>
            private SequenceBuilder<PySliceStarredExpr, PyComma> sliceSequenceBuilder;
            /// <summary>
            /// null means "not specified". When copying an origin, Copy then keeps the origin's
            /// comma, while true or false forces the comma to be present or absent.
            /// </summary>
            private bool? comma;

            public Builder(PySliceMultiple origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					sliceSequence = origin.SliceSequence;
					// The flag is set only when the origin has a trailing comma, and then it is
					// set to true. Without one it stays null, and Copy keeps the origin's empty
					// Comma anyway.
					if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.SliceMultiple;
                }
            }

            public SequenceBuilder<PySliceStarredExpr, PyComma> SliceSequenceBuilder
            {
                get
                {
                    // Starts from whatever sequence is current at the first read. Later reads
                    // return the same builder until the SliceSequence setter discards it.
                    return sliceSequenceBuilder ?? (sliceSequenceBuilder = CreateSequenceBuilder(sliceSequence));
                }
            }

            public Sequence<PySliceStarredExpr, PyComma> SliceSequence
            {
                get
                {
                    return sliceSequence;
                }
                set
                {
                    sliceSequence = value;
                    SetModified();
						// Dropping the builder matters because BuildImpl prefers the builder's
						// output. A stale builder would otherwise override the sequence assigned
						// here, losing any edits made through it.
						sliceSequenceBuilder = null;
                }
            }

            public bool? Comma
            {
                get
                {
                    return comma;
                }
                set
                {
                    comma = value;
                    // Marks the builder as modified. Assigning null does not remove a comma; it
                    // restores "keep the origin's comma".
                    SetModified();
                }
            }

            protected override PySliceMultiple BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(sliceSequenceBuilder?.Build() ?? sliceSequence, comma, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.SliceMultiple(sliceSequenceBuilder?.Build() ?? sliceSequence, comma, Comments);
                }
                catch (ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }
        // </generated-code>

        private static Factory424 factory;
        private const long uniqueKey = 638309936253292290L;
        }
    }
