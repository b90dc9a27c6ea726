using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    ///<summary>
    ///Represents a type specific <see cref="PyNode" /> for <see cref="PySliceSingle" />.
    ///</summary>
    public class PySliceSingle : PySlices {
        /// <summary>
        /// The only child slot; the public constructors never accept null here.
        /// </summary>
        public readonly PySlice Slice;

        public const string NodeName = "SliceSingle";

        /// <summary>
        /// Serialization key for this node type; it must stay unique and stable.
        /// </summary>
        private const long uniqueKey = 637783745827213179L;

        /// <summary>
        /// Constructs a new instance of the <see cref="PySliceSingle"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySliceSingle(PySlice slice)
            : this(MemberValidation(slice) ? slice : default,
            0) {}

        /// <summary>
        /// Runs in the constructor initializer so a null Slice throws before the base constructor
        /// runs; it always returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySlice slice){
            string message = slice == null ? "Slice" : null;
            if (message != null) throw new ArgumentNullException(message, "PySliceSingle must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; used by deserialization. The int parameter only sets the overload
        /// apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceSingle(PySlice slice, int __filler)
            : base(0)
        {
            this.Slice = slice;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="PySliceSingle"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySliceSingle(PySlice slice, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(slice) ? slice : default) {}

        [ExcludeFromCodeCoverage]
        protected PySliceSingle(ref LocationInfo locationInfo, PySlice slice)
            : base(ref locationInfo, false)
        {
            this.Slice = slice;
        }

        /// <summary>
        /// Error node without members; Slice stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceSingle(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node holding unparsed atoms; Slice stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySliceSingle(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PySliceSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
  protected PySliceSingle(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
  protected override int AstType { get { return PyConstants.SliceSingle; } }

        /// <summary>
        /// Only index 0 is valid, matching a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    if (index == 0) return slot.Fill(Slice); else throw new ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 1; } }
        static NodeFactory factory;
        ///<summary>
        /// Returns a type specific <see cref="PyNodeFactory{TNode} "/> for <see cref="PySliceSingle" />. 
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PySliceSingle, Builder> Factory
        { 
            // Lazy, unsynchronized creation; a race only creates an extra factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        ///<summary>
        /// Creates a new instance of <see cref="PySliceSingle"/> based on the calling instance.
        /// Specified members replace the values of the original node.
        ///</summary>
        ///<param name="slice">Specifies a new value for the <see cref="Slice"/> member.</param>
        [ExcludeFromCodeCoverage]
        public PySliceSingle Copy(PySlice slice = null, ICopyTrackerTokenSource trackerTokenSource=null) {
            // A null argument keeps the current Slice, so Copy() with no arguments gives an equal
            // new node.
            var node = PyEmit.Instance.CreateSliceSingle(slice ?? this.Slice);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateSliceSingle(
            ctx.Apply(Slice));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PySliceSingle, Builder> {
            protected override PySliceSingle CreateErrorNode(ref LocationInfo location) { return new PySliceSingle(ref location); }
            protected override PySliceSingle CreateErrorNode(Sequence<PlainAtom> text) { return new PySliceSingle(text); }
            public override Builder CreateBuilder(PySliceSingle node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PySliceSingle>
        {
	        override public long Key { get { return uniqueKey; } }

            /// <summary>
            /// A single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PySliceSingle node, SerializerContext ctx)
            {
				ctx.Write(node.Slice);
            }
            protected override PySliceSingle CreateObject(SerializerContext ctx)
            {
                // Cast assumes the stored child is a PySlice; anything else throws an
                // InvalidCastException.
                var node = new PySliceSingle((PySlice)ctx.Read(), 0);
                return node;
            }
        }

        ///<summary>
        ///Builder type for <see cref="PySliceSingle"/> class.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySliceSingle> {

            BaseBuilder.Member<PySlice> slice;

            ///<summary>
            /// Creates an instance of the <see cref="Builder"/> class.
            /// If <paramref name="origin"/> is not null, all members of the newly constructed
            /// builder are initialized with the original values of the node.
            ///</summary>
            public Builder(PySliceSingle origin = null)
            : base(origin) {
                if (origin != null) {
                    // Seeds the builder from the origin so that an unchanged build copies it.
                    this.slice.Value = origin.Slice;
                }
            }

			///<summary>
			/// Type identifier of the node built by this build which uniquely identifies the nature
			/// of the node kind.
			///</summary>
			public override int TypeId { get { return PyConstants.SliceSingle; } }

            ///<summary>
            ///Gets or sets the Slice.
            ///</summary>
            public PySlice Slice {
                get { return this.slice.Value; }
                set { 
                    // Null is rejected here, so a null Slice at build time means it was never set.
                    this.slice.SetValue(value ?? throw new ArgumentNullException("value", "Slice value can't be null."), this);
                }
            }

            ///<summary>
            ///Retrieves the builder for the value of the Slice member.
            ///</summary>
            public TBuilder GetSliceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PySlice where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref this.slice);

            ///<summary>
            ///Sets a builder for the Slice member.
            ///</summary>
            ///<param name="builder">The builder to use for Slice node.</param>
            public void SetSliceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlice
            => this.slice.SetBuilder(builder, this);

            ///<summary>
            ///Retrieves a member proxy for the Slice member.
            ///</summary>
            public MemberProxy<PySlice> GetSliceSlot()
            => CreateMemberProxy<Builder, PySlice>(this, builder => ref builder.slice);

            /// <summary>
            /// With an origin, an unset Slice keeps the origin's value; otherwise Slice is
            /// required.
            /// </summary>
            protected override PySliceSingle BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(
                        slice.GetValue(),
                        CopyTrackerToken);
                else
                    try {
                        return PyEmit.Instance.SliceSingle(
                            slice.GetValue());
                    }
                    catch (ArgumentNullException e) {
                        // Rethrows as the builder's missing-member error.
                        throw GetMissingMemberException(e);
                    }
            }
        }
    }
}
