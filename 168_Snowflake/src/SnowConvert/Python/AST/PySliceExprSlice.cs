/*
 * Wraps a single PySlice so that it can stand wherever a PySliceStarredExpr is expected, such as
 * one element of PySliceMultiple's comma-separated sequence. The node's name is the wrapped
 * slice's name. The layout matches PySliceExpr: validating internal constructors, an unchecked
 * filler constructor for deserialization, and error-node constructors that leave Slice unset.
 * Copy, Replace and Builder create replacement nodes through PyEmit.Instance, and the Serializer
 * writes and reads the one child in matching order.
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
    /// Represents the C# compiler generated node <c>PySliceExprSlice</c> that is compiled from:
    /// <code>
    ///     node PySliceExprSlice is PySliceStarredExpr
    ///     {
    ///         public override string GetName()=&gt; Slice.GetName();
    ///         Slice:PySlice;
    ///     }
    /// </code>
    /// </summary>
    public class PySliceExprSlice : PySliceStarredExpr
    {
    
        /// <summary>
        /// The wrapped slice. It is non-null after the validating constructors and null on error
        /// nodes.
        /// </summary>
        public readonly PySlice Slice;

        /// <summary>
        /// Passes the wrapped slice's name through unchanged. If Slice is a PySliceExpr, the result
        /// is the name of its named expression, so wrapping "x" still yields "x".
        /// </summary>
        public override string GetName() => Slice.GetName();
        public const string NodeName = "SliceExprSlice";

        [ExcludeFromCodeCoverage]
        internal PySliceExprSlice(PySlice slice)
            :this(MemberValidation(slice) ? slice : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySlice slice)
        {
            var missingMember = slice == null ? "Slice" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PySliceExprSlice must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage()]
        protected PySliceExprSlice(PySlice slice, int __filler)
            : base(0)
        {
            this.Slice = slice;
        }

        [ExcludeFromCodeCoverage]
        internal PySliceExprSlice(PySlice slice, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(slice) ? slice : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PySliceExprSlice(ref LocationInfo locationInfo, PySlice slice)
            : base(ref locationInfo, false)
        {
            this.Slice = slice;
        }

        [ExcludeFromCodeCoverage]
        protected PySliceExprSlice(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceExprSlice(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceExprSlice(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySliceExprSlice(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return PyConstants.SliceExprSlice; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Slice);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PySliceExprSlice, PySliceExprSlice.Builder> Factory { get { return factory ?? (factory = new Factory423()); } }

        [ExcludeFromCodeCoverage] // <generated-code>
        private class Factory423 : Factory<PySliceExprSlice, PySliceExprSlice.Builder>
        {
            protected override PySliceExprSlice CreateErrorNode(ref LocationInfo location)
            {
                return new PySliceExprSlice(ref location);
            }

            protected override PySliceExprSlice CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySliceExprSlice(text);
            }

            public override PySliceExprSlice.Builder CreateBuilder(PySliceExprSlice node)
            {
                return new PySliceExprSlice.Builder(node);
            }
        }
        

        [ExcludeFromCodeCoverage]
        public PySliceExprSlice Copy(
            PySlice slice = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSliceExprSlice(
                slice ?? Slice);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSliceExprSlice(ctx.Apply(this.Slice));


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // <generated-code>
        internal class Serializer : CompoundSerializer<PySliceExprSlice>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PySliceExprSlice node, SerializerContext ctx)
            {
                ctx.Write(node.Slice);
            }
    
            protected override PySliceExprSlice CreateObject(SerializerContext ctx)
            {
                // Reads the single child back in the order WriteChildren wrote it. It uses the
                // filler constructor, which does not run MemberValidation.
                return new PySliceExprSlice((PySlice)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage] // <generated-code>
        public class Builder : CompoundBuilder<PySliceExprSlice>
        {
            /// <summary>
            /// Stores either a direct PySlice or a nested builder for it. The field is handed out
            /// by ref to GetBuilder and CreateMemberProxy so that both can update it.
            /// </summary>
            private Member<PySlice> slice;

            public Builder(PySliceExprSlice origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					slice.Value = origin.Slice;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.SliceExprSlice;
                }
            }

            public PySlice Slice
            {
                get
                {
                    return slice.Value;
                }
                set
                {
                    // Assigning null throws ArgumentNullException at the setter, before the member
                    // is touched.
                    slice.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Slice value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates the <see cref="BaseBuilder"/> associated with the <c>slice</c> member in this.
            /// </summary>
            /// <param name="factory">the factory used to create the builder in case is first created.</param>
            /// <returns>The builder associated to this.</returns>
            public TBuilder GetSliceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PySlice
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the nested builder for the slice. The factory is used to create one only
                // when none is attached yet.
                return ((IBaseBuilder)this).GetBuilder(factory, ref slice);
            }

            /// <summary>
            /// Sets the builder associated to the <c>slice</c> member in this.
            /// </summary>
            /// <param name="builder">the builder to set.</param>
            public void SetSliceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySlice
            {
				slice.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a slot delegate for the <c>slice</c> member in this.
            /// </summary>
            public MemberProxy<PySlice> GetSliceSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.slice);
            }

            protected override PySliceExprSlice BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(slice.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.SliceExprSlice(slice.GetValue());
                }
                catch (ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }
        // </generated-code>

        private static Factory423 factory;
        private const long uniqueKey = 638366683879212640L;
        }
    }
