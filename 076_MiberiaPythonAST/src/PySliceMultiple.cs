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
    ///Represents a type specific <see cref="PyNode" /> for <see cref="PySliceMultiple" />.
    ///</summary>
    public class PySliceMultiple : PySlices {
        /// <summary>
        /// First element of the slice list; the public constructors reject null here.
        /// </summary>
        public readonly PySlice Slice;
        /// <summary>
        /// The remaining slices, each paired with a separating comma; the public constructors
        /// reject null here, but it may hold no elements.
        /// </summary>
        public readonly Sequence<PySlice, PyComma> SliceSequence;
        /// <summary>
        /// Optional trailing comma after the last slice; empty when the source has none.
        /// </summary>
        public readonly Option<PyComma> Comma;

        /// <summary>
        /// Node kind name; it hides the base class constant of the same name.
        /// </summary>
        public const string NodeName = "SliceMultiple";

        /// <summary>
        /// Serialization key that identifies this node type; changing it makes previously
        /// serialized data unreadable as this type.
        /// </summary>
        private const long uniqueKey = 637783767303734869L;

        /// <summary>
        /// Constructs a new instance of the <see cref="PySliceMultiple"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySliceMultiple(PySlice slice, Sequence<PySlice, PyComma> sliceSequence, Option<PyComma> comma)
            : this(MemberValidation(slice, sliceSequence) ? slice : default,
            sliceSequence,
            comma, 0) {}

        /// <summary>
        /// Runs inside the constructor initializer so that null members throw before any base
        /// constructor runs. It reports Slice first when both are null, and always returns true so
        /// it can sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySlice slice, Sequence<PySlice, PyComma> sliceSequence){
            // The parameter name passed to the exception is the member name, so callers see which
            // member was missing.
            string message = slice == null ? "Slice" : sliceSequence == null ? "SliceSequence" : null;
            if (message != null) throw new ArgumentNullException(message, "PySliceMultiple must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature. It skips
        /// validation, so the deserializer can rebuild nodes without rechecking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(PySlice slice, Sequence<PySlice, PyComma> sliceSequence, Option<PyComma> comma, int __filler)
            : base(0)
        {
            // Members are assigned as given; null checks are done only by the validating
            // constructors.
            this.Slice = slice;
            this.SliceSequence = sliceSequence;
            this.Comma = comma;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="PySliceMultiple"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySliceMultiple(PySlice slice, Sequence<PySlice, PyComma> sliceSequence, Option<PyComma> comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(slice, sliceSequence) ? slice : default, sliceSequence, comma) {}

        /// <summary>
        /// Location-aware overload without validation; the node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(ref LocationInfo locationInfo, PySlice slice, Sequence<PySlice, PyComma> sliceSequence, Option<PyComma> comma)
            : base(ref locationInfo, false)
        {
            this.Slice = slice;
            this.SliceSequence = sliceSequence;
            this.Comma = comma;
        }

        /// <summary>
        /// Builds an error node with no members; Slice and SliceSequence stay null, so readers must
        /// not assume they are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceMultiple(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node that keeps the raw atoms it could not parse; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySliceMultiple(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySliceMultiple(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
  protected PySliceMultiple(PlainAtom node) : base(node) { }

        /// <summary>
        /// Must match the TypeId reported by Builder so both agree on the node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
  protected override int AstType { get { return PyConstants.SliceMultiple; } }

        /// <summary>
        /// Slot order is Slice, SliceSequence, Comma. It must match SlotCount, and it should follow
        /// the order used by WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0: return slot.Fill(Slice);
      case 1: return SliceSequence.Fill(ref slot);
      // An empty Option fills nothing. The return value is whatever the Fill call reports.
      case 2: return Comma.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  /// <summary>
  /// Keep this equal to the number of cases handled in GetSlot.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 3; } }
        static NodeFactory factory;
        ///<summary>
        /// Returns a type specific <see cref="PyNodeFactory{TNode} "/> for <see cref="PySliceMultiple" />. 
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PySliceMultiple, Builder> Factory
        { 
            // Lazy creation without a lock; concurrent first calls may each build a factory, and
            // the last write wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        ///<summary>
        /// Creates a new instance of <see cref="PySliceMultiple"/> based on the calling instance.
        /// Specified members replace the values of the original node.
        ///</summary>
        ///<param name="slice">Specifies a new value for the <see cref="Slice"/> member.</param>
        ///<param name="sliceSequence">Specifies a new value for the <see cref="SliceSequence"/> member.</param>
        ///<param name="comma">Specifies a new value for the <see cref="Comma"/> member.</param>
        [ExcludeFromCodeCoverage]
        public PySliceMultiple Copy(PySlice slice = null, Sequence<PySlice, PyComma> sliceSequence = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource=null) {
            // A null argument keeps the current value. For comma, null keeps it, true creates a
            // new comma token and false removes it. A non-null sliceSequence replaces the whole
            // list.
            var node = PyEmit.Instance.CreateSliceMultiple(slice ?? this.Slice, sliceSequence ?? this.SliceSequence, comma.HasValue ? comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty : this.Comma);
            // Records the copy relation so trackers can map the new node back to this one.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and always builds a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateSliceMultiple(
            ctx.Apply(Slice), 
            ctx.Apply(SliceSequence), 
            ctx.Apply(Comma));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PySliceMultiple, Builder> {
            protected override PySliceMultiple CreateErrorNode(ref LocationInfo location) { return new PySliceMultiple(ref location); }
            protected override PySliceMultiple CreateErrorNode(Sequence<PlainAtom> text) { return new PySliceMultiple(text); }
            public override Builder CreateBuilder(PySliceMultiple node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PySliceMultiple>
        {
	        /// <summary>
	        /// Must stay equal to the key stored in serialized data; see uniqueKey.
	        /// </summary>
	        override public long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject: Slice, then the sequence,
            /// then the optional comma.
            /// </summary>
            protected override void WriteChildren(PySliceMultiple node, SerializerContext ctx)
            {
				ctx.Write(node.Slice);
				SequenceExt.Serialize(node.SliceSequence, ctx);
				node.Comma.Serialize(ctx);
            }
            protected override PySliceMultiple CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order. The
                // non-validating constructor is used.
                var node = new PySliceMultiple((PySlice)ctx.Read(), Zenletia.Common.AST.Sequence<PySlice, PyComma>.Read(ctx), Zenletia.Common.AST.Option<PyComma>.Read(ctx), 0);
                return node;
            }
        }

        ///<summary>
        ///Builder type for <see cref="PySliceMultiple"/> class.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySliceMultiple> {

            BaseBuilder.Member<PySlice> slice;
            Sequence<PySlice, PyComma> sliceSequence;
            SequenceBuilder<PySlice, PyComma> sliceSequenceBuilder;
            /// <summary>
            /// Null means no change requested. Only a present comma is copied from the origin, so
            /// an origin without a comma leaves this null.
            /// </summary>
            bool? comma;

            ///<summary>
            /// Creates an instance of the <see cref="Builder"/> class.
            /// If <paramref name="origin"/> is not null, all members of the newly constructed
            /// builder are initialized with the original values of the node.
            ///</summary>
            public Builder(PySliceMultiple origin = null)
            : base(origin) {
                // Seeds the builder from an existing node so BuildImpl can copy it instead of
                // creating it from scratch.
                if (origin != null) {
                    this.slice.Value = origin.Slice;
                    this.sliceSequence = origin.SliceSequence;
                    if(origin.Comma.HasValue)
                    this.comma = origin.Comma.HasValue;
                }
            }

			///<summary>
			/// Type identifier of the node built by this build which uniquely identifies the nature
			/// of the node kind.
			///</summary>
			public override int TypeId { get { return PyConstants.SliceMultiple; } }

            ///<summary>
            ///Gets or sets the Slice.
            ///</summary>
            public PySlice Slice {
                get { return this.slice.Value; }
                set { 
                    // Rejects null before storing, so a missing Slice can only come from never
                    // setting it.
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

            ///<summary>
            ///Gets the builder for the value of the SliceSequence member.
            ///</summary>
            public SequenceBuilder<PySlice, PyComma> SliceSequenceBuilder {
                // Created on first access from the current sequence; later edits go through this
                // builder until SliceSequence is set again.
                get { return sliceSequenceBuilder ?? (sliceSequenceBuilder = CreateSequenceBuilder(sliceSequence)); }
            }

            ///<summary>
            ///Gets or sets the SliceSequence.
            ///</summary>
            public Sequence<PySlice, PyComma> SliceSequence {
                get { return sliceSequence; }
                set {
                    // Assigning a new sequence drops any pending element builder, so its edits are
                    // discarded.
                    this.sliceSequence = value;
                    SetModified();
                    this.sliceSequenceBuilder = null;
                }
            }

            ///<summary>
            ///Gets or sets the Comma.
            ///</summary>
            public bool? Comma {
                get { return comma; }
                set {
                    this.comma = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, members left as null keep the origin's values through Copy. Without
            /// one, every required member must have been set.
            /// </summary>
            protected override PySliceMultiple BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(
                        slice.GetValue(),
                        sliceSequenceBuilder?.Build() ?? sliceSequence,
                        comma,
                        CopyTrackerToken);
                else
                    try {
                        // Builder comments are attached only when there is no origin; the Copy
                        // path does not pass them.
                        return PyEmit.Instance.SliceMultiple(
                            slice.GetValue(),
                            sliceSequenceBuilder?.Build() ?? sliceSequence,
                            comma, 
                            Comments);
                    }
                    catch (ArgumentNullException e) {
                        // Turns a null-argument failure into the builder's missing-member error.
                        throw GetMissingMemberException(e);
                    }
            }
        }
    }
}
