/*
 * Represents one parsed lambda parameter list as an AST node with a required slash part, two
 * parameter sequences and an optional star part. The constructors that take members run
 * MemberValidation before chaining to the protected constructors that store the values. Error and
 * recovery constructors leave every member unset. GetSlot, the serializer and Replace all visit
 * the four children in the same order: slash part, parameters without defaults, parameters with
 * defaults, star part. Copy, Replace and the nested Builder all create new nodes through PyEmit
 * rather than changing an existing node, since every member is readonly.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Node that represents property (non-terminal) LambdaParamsSlashNoDefault from Grammar file.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyLambdaParamsSlashNoDefault : PyLambdaParams
    {
        /// <summary>
        /// Name of the node. Same as <see cref="Snowflake.SnowConvert.Python.PythonLanguageDescriptor.PropertyNames.LambdaParamsSlashNoDefault"/>
        /// (LambdaParamsSlashNoDefault) and <see cref="PyConstants.LambdaParamsSlashNoDefault" /> (LambdaParamsSlashNoDefault)
        /// </summary>
        public const string NodeName = @"LambdaParamsSlashNoDefault";

        /// <summary>
        /// Returned as the Serializer's Key, so it must stay unique among the serializer delegates
        /// that are exported alongside this one.
        /// </summary>
        private const long uniqueKey = 638309936253188600L;

        /// <summary>
        /// <see cref="PyLambdaParams"/> node from grammar rule:
        /// LambdaParamsSlashNoDefault:
        ///     LambdaSlashNoDefault
        ///     |   LambdaParamNoDefault+ LambdaParamWithDefault* LambdaStarEtc?
        /// </summary>
        public readonly PyLambdaSlashNoDefault LambdaSlashNoDefault;
        
        /// <summary>
        /// Sequence of <see cref="PyLambdaParamNoDefault"/> nodes.
        /// </summary>
        public readonly Sequence<PyLambdaParamNoDefault> LambdaParamNoDefault;
        
        /// <summary>
        /// Sequence of <see cref="PyLambdaParamWithDefault"/> nodes.
        /// </summary>
        public readonly Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault;
        
        /// <summary>
        /// Optional <see cref="PyLambdaStarEtc"/> node.
        /// </summary>
        public readonly Option<PyLambdaStarEtc> LambdaStarEtc;
        
        /// <summary> Get the name of the node. </summary>
        public override string GetName()
        {
            // Delegates the name to the slash part. The null-conditional returns null for nodes
            // built through the error or recovery constructors, which never set
            // LambdaSlashNoDefault.
            return this.LambdaSlashNoDefault?.GetName();
        }

        // This constructor is for local use.
        internal PyLambdaParamsSlashNoDefault(PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc)
            : this(MemberValidation(lambdaSlashNoDefault, lambdaParamNoDefault, lambdaParamWithDefault) ? lambdaSlashNoDefault : null , lambdaParamNoDefault , lambdaParamWithDefault , lambdaStarEtc, 0)
        {
        }

        /// <summary>
        /// Checks the three members in a fixed order and reports only the first null one. For
        /// example, if both lambdaSlashNoDefault and lambdaParamWithDefault are null, the exception
        /// names "LambdaSlashNoDefault". It returns true or throws, so the ternary in the internal
        /// constructors always passes lambdaSlashNoDefault through. The ternary exists only so the
        /// check runs before the chained constructor call. LambdaStarEtc is not checked.
        /// </summary>
        private static bool MemberValidation(PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault)
        {
            // Nested conditional: the first null member found sets the name, and the result is
            // null only when all three are present.
            var nullMemberName =
                lambdaSlashNoDefault == null ? "LambdaSlashNoDefault" :
                lambdaParamNoDefault == null ? "LambdaParamNoDefault" :
                lambdaParamWithDefault == null ? "LambdaParamWithDefault" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"{nameof(PyLambdaParamsSlashNoDefault)} must not contain null members.");
            }
            return true;
        }

        // This is the actual constructor of the node.  If you need a default constructor, consider usage of factory methods in PyEmit.
        protected PyLambdaParamsSlashNoDefault(PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc,
            int __filler)
             : base(0)
        {
            // No validation on this path. The Serializer's CreateObject reaches here with a filler
            // of 0, so deserialized nodes keep whatever the stream held. The unused int parameter
            // only keeps this signature apart from the internal four-argument constructor.
            this.LambdaSlashNoDefault = lambdaSlashNoDefault;
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamWithDefault = lambdaParamWithDefault;
            this.LambdaStarEtc = lambdaStarEtc;
        }

        // This constructor is for local use.
        internal PyLambdaParamsSlashNoDefault(PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lambdaSlashNoDefault, lambdaParamNoDefault, lambdaParamWithDefault) ? lambdaSlashNoDefault : null , lambdaParamNoDefault , lambdaParamWithDefault , lambdaStarEtc)
        {
        }

        /// <summary>
        /// Passes false as the second base argument, which the token constructor below names
        /// isError. Nodes built with real members and a location are therefore not error nodes.
        /// </summary>
        protected PyLambdaParamsSlashNoDefault(ref LocationInfo locationInfo, PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault, Option<PyLambdaStarEtc> lambdaStarEtc)
            : base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but here the base has already recorded
            // the location.
            this.LambdaSlashNoDefault = lambdaSlashNoDefault;
            this.LambdaParamNoDefault = lambdaParamNoDefault;
            this.LambdaParamWithDefault = lambdaParamWithDefault;
            this.LambdaStarEtc = lambdaStarEtc;
        }

        // This constructor is for tokens and fail elements.
        protected PyLambdaParamsSlashNoDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        // Recovery ctor
        protected internal PyLambdaParamsSlashNoDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // Constructor for local use (like in Factories).
        protected internal PyLambdaParamsSlashNoDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        // Recovery ctor
        protected PyLambdaParamsSlashNoDefault(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Matches Builder.TypeId, so a node and its builder report the same type constant.
        /// </summary>
        protected override int AstType => PyConstants.LambdaParamsSlashNoDefault;

        /// <summary>
        /// Maps a child index to its member in the order shared with WriteChildren and Replace.
        /// Index 0 fills the slot with the single node, indexes 1 to 3 let the sequence or option
        /// fill the slot itself, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.LambdaSlashNoDefault);
                case 1: return this.LambdaParamNoDefault.Fill(ref slot);
                case 2: return this.LambdaParamWithDefault.Fill(ref slot);
                case 3: return this.LambdaStarEtc.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the factory on first access and caches it in the static field declared below.
        /// Later calls return that same instance.
        /// </summary>
        public static Factory<PyLambdaParamsSlashNoDefault, Builder> Factory => factory ?? (factory = new Factory323());

        private class Factory323 : Factory<PyLambdaParamsSlashNoDefault, Builder>
        {
            /// <summary>
            /// Uses the constructor that passes true as the error flag to the base. The resulting
            /// node has all four members unset.
            /// </summary>
            protected override PyLambdaParamsSlashNoDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyLambdaParamsSlashNoDefault(ref location);
            }

            /// <summary>
            /// Recovery path: the node wraps the raw atom sequence instead of parsed members.
            /// </summary>
            protected override PyLambdaParamsSlashNoDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyLambdaParamsSlashNoDefault(text);
            }

            /// <summary>
            /// Gives callers a builder seeded from an existing node, through the origin-copying
            /// constructor of Builder.
            /// </summary>
            public override PyLambdaParamsSlashNoDefault.Builder CreateBuilder(PyLambdaParamsSlashNoDefault node)
            {
                return new PyLambdaParamsSlashNoDefault.Builder(node);
            }
        }

        private static Factory323 factory;

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParamsSlashNoDefault>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Reordering either
            /// one would pass the wrong child to each constructor argument.
            /// </summary>
            protected override void WriteChildren(PyLambdaParamsSlashNoDefault node, SerializerContext ctx)
            {
                ctx.Write(node.LambdaSlashNoDefault);
                node.LambdaParamNoDefault.Serialize(ctx);
                node.LambdaParamWithDefault.Serialize(ctx);
                node.LambdaStarEtc.Serialize(ctx);
            }

            /// <summary>
            /// Reads the four children in the order they were written and uses the filler
            /// constructor, so the result has no location info and skips MemberValidation.
            /// </summary>
            protected override PyLambdaParamsSlashNoDefault CreateObject(SerializerContext ctx)
            {
                return new PyLambdaParamsSlashNoDefault(
                        (PyLambdaSlashNoDefault)ctx.Read(),
                        Sequence<PyLambdaParamNoDefault>.Read(ctx),
                        Sequence<PyLambdaParamWithDefault>.Read(ctx),
                        Option<PyLambdaStarEtc>.Read(ctx),
                         0
                    );
            }
        }

        /// <summary>
        /// Any argument left null keeps the current member, so Copy cannot clear a member to null.
        /// For the star part, any supplied value replaces the current one, including an option that
        /// holds no value.
        /// </summary>
        public PyLambdaParamsSlashNoDefault Copy(PyLambdaSlashNoDefault lambdaSlashNoDefault = null, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault = null, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, Option<PyLambdaStarEtc>? lambdaStarEtc = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the new node through PyEmit instead of a constructor, so the copy is created
            // the same way as other factory-made nodes.
            var result = PyEmit.Instance.CreateLambdaParamsSlashNoDefault( lambdaSlashNoDefault ?? this.LambdaSlashNoDefault , lambdaParamNoDefault ?? this.LambdaParamNoDefault , lambdaParamWithDefault ?? this.LambdaParamWithDefault , lambdaStarEtc != null ? lambdaStarEtc.Value : this.LambdaStarEtc );
            // Records the copy with the given tracker token source so the relation to the original
            // can be followed.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and builds a fresh node from the
        /// results. The current node is left unchanged.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateLambdaParamsSlashNoDefault( ctx.Apply(this.LambdaSlashNoDefault) , ctx.Apply(this.LambdaParamNoDefault) , ctx.Apply(this.LambdaParamWithDefault) , ctx.Apply(this.LambdaStarEtc) );
        }

        /// <summary>
        /// A class for construction of <see cref="PyLambdaParamsSlashNoDefault"/> nodes.
        /// </summary>
        public class Builder : CompoundBuilder<PyLambdaParamsSlashNoDefault>
        {
            /// <summary>
            /// With an origin, seeds the builder from that node's members. The star part is copied
            /// only when the origin's option holds a value; otherwise the member keeps its default.
            /// </summary>
            public Builder(PyLambdaParamsSlashNoDefault origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.lambdaSlashNoDefault.Value = origin.LambdaSlashNoDefault;
                    this.lambdaParamNoDefault = origin.LambdaParamNoDefault;
                    this.lambdaParamWithDefault = origin.LambdaParamWithDefault;
                    if (origin.LambdaStarEtc.HasValue)
                    {
                        this.lambdaStarEtc.Value = origin.LambdaStarEtc.Value;
                    }
                }
            }

            /// <inheritdoc />
            public override int TypeId => PyConstants.LambdaParamsSlashNoDefault;

            /// <summary>
            /// Holds either a direct value or a child builder for the slash part. BuildImpl reads
            /// it through GetValue.
            /// </summary>
            Member<PyLambdaSlashNoDefault> lambdaSlashNoDefault;
            /// <summary>
            /// Spec of <see cref="PyLambdaParamsSlashNoDefault.LambdaSlashNoDefault"/> member. Maps to P(LambdaSlashNoDefault) production.
            /// </summary>
            /// <value>
            /// <see cref="PyLambdaSlashNoDefault"/>. Must not be null.
            /// </value>
            public PyLambdaSlashNoDefault LambdaSlashNoDefault
            {
                get => lambdaSlashNoDefault.Value;
                // Rejects null at set time, so a missing slash part is caught here rather than
                // later in BuildImpl.
                set => lambdaSlashNoDefault.SetValue(value ?? throw new ArgumentNullException( nameof(value) , "LambdaSlashNoDefault value can't be null."), this);
            }
            /// <summary>
            /// Returns a builder for the slash child created by the given factory, tied to this
            /// builder's member field by reference.
            /// </summary>
            public TBuilder GetLambdaSlashNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: PyLambdaSlashNoDefault
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref lambdaSlashNoDefault);
            }
            /// <summary>
            /// Shortcut that uses the slash node's own default factory.
            /// </summary>
            public PyLambdaSlashNoDefault.Builder GetLambdaSlashNoDefaultBuilder()
            {
                return GetLambdaSlashNoDefaultBuilder(PyLambdaSlashNoDefault.Factory);
            }
            /// <summary>
            /// Stores a child builder in place of a direct value, so the child is built together
            /// with this node.
            /// </summary>
            public void SetLambdaSlashNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyLambdaSlashNoDefault
            {
                lambdaSlashNoDefault.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor returns the member field by reference, so the proxy reads and writes
            /// this builder's own storage rather than a copy.
            /// </summary>
            public MemberProxy<PyLambdaSlashNoDefault> GetLambdaSlashNoDefaultSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<PyLambdaSlashNoDefault, Builder>(p => ref p.lambdaSlashNoDefault));
            }
            /// <summary>
            /// The sequence and its builder are kept side by side. BuildImpl prefers the builder's
            /// output whenever the builder exists and falls back to the plain sequence otherwise.
            /// </summary>
            Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault;
            SequenceBuilder<PyLambdaParamNoDefault> lambdaParamNoDefaultBuilder;
            /// <summary>
            /// Sequence Builder of <see cref="PyLambdaParamNoDefault"/> nodes to be set to LambdaParamNoDefault.
            /// </summary>
            public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultBuilder => lambdaParamNoDefaultBuilder ?? ( lambdaParamNoDefaultBuilder =  CreateSequenceBuilder(this.lambdaParamNoDefault) );
            /// <summary>
            /// Spec of <see cref="PyLambdaParamsSlashNoDefault.LambdaParamNoDefault"/> sequence node. Maps to P(LambdaParamNoDefault)+ production.
            /// </summary>
            public Sequence<PyLambdaParamNoDefault> LambdaParamNoDefault
            {
                // Returns the last assigned sequence, not any edits made through
                // LambdaParamNoDefaultBuilder since then.
                get => this.lambdaParamNoDefault;
                set
                {
                    // changing the sequence or null the builder, affects the current node
                    this.lambdaParamNoDefault = value;
                    this.SetModified();
                    // Dropping the builder makes the newly assigned sequence win in BuildImpl. For
                    // example, if LambdaParamNoDefaultBuilder was read and then this setter
                    // assigns a new sequence, the next build uses the new sequence, and the next
                    // builder access starts from it.
                    this.lambdaParamNoDefaultBuilder = null;
                }
            }
            /// <summary>
            /// Same pairing of a plain sequence and a lazily created builder as for the parameters
            /// without defaults.
            /// </summary>
            Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault;
            SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultBuilder;
            /// <summary>
            /// Sequence Builder of <see cref="PyLambdaParamWithDefault"/> nodes to be set to LambdaParamWithDefault.
            /// </summary>
            public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultBuilder => lambdaParamWithDefaultBuilder ?? ( lambdaParamWithDefaultBuilder =  CreateSequenceBuilder(this.lambdaParamWithDefault) );
            /// <summary>
            /// Spec of <see cref="PyLambdaParamsSlashNoDefault.LambdaParamWithDefault"/> sequence node. Maps to P(LambdaParamWithDefault)* production.
            /// </summary>
            public Sequence<PyLambdaParamWithDefault> LambdaParamWithDefault
            {
                get => this.lambdaParamWithDefault;
                set
                {
                    // changing the sequence or null the builder, affects the current node
                    this.lambdaParamWithDefault = value;
                    this.SetModified();
                    // Clears the builder for the same reason as the other sequence setter: a stale
                    // builder would otherwise override the new value in BuildImpl.
                    this.lambdaParamWithDefaultBuilder = null;
                }
            }
            /// <summary>
            /// Optional member, so unlike the slash part it may stay empty.
            /// </summary>
            Member<PyLambdaStarEtc> lambdaStarEtc;
            /// <summary>
            /// Spec of <see cref="PyLambdaParamsSlashNoDefault.LambdaStarEtc"/> member. Maps to P(LambdaStarEtc) production.
            /// </summary>
            public PyLambdaStarEtc LambdaStarEtc
            {
                get => lambdaStarEtc.Value;
                // Accepts null, because the star part is optional.
                set => lambdaStarEtc.SetValue(value, this);
            }
            /// <summary>
            /// Returns a builder for the optional star child, created by the given factory and tied
            /// to the member field by reference.
            /// </summary>
            public TBuilder GetLambdaStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: PyLambdaStarEtc
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref lambdaStarEtc);
            }
            public void SetLambdaStarEtcBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyLambdaStarEtc
            {
                lambdaStarEtc.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the star member field, accessed by reference like the slash member slot.
            /// </summary>
            public MemberProxy<PyLambdaStarEtc> GetLambdaStarEtcSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<PyLambdaStarEtc, Builder>(p => ref p.lambdaStarEtc));
            }

            /// <summary>
            /// Builds <see cref="PyLambdaParamsSlashNoDefault"/> node
            /// </summary>
            protected override PyLambdaParamsSlashNoDefault BuildImpl()
            {
                // With an origin, the node is built through Copy, so members that resolve to null
                // fall back to the origin's values and the copy tracker token is passed along.
                // Child builders take precedence over stored values.
                if (this.Origin != null)
                {
                   return this.Origin.Copy
                    (
                        this.lambdaSlashNoDefault.GetValue(),
                          this.lambdaParamNoDefaultBuilder?.Build() ?? this.lambdaParamNoDefault,
                          this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault,
                          (Option<PyLambdaStarEtc>?)(this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value), CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, all members go to the PyEmit factory method. A missing
                    // required member surfaces here as an ArgumentNullException.
                    return PyEmit.Instance.LambdaParamsSlashNoDefault( this.lambdaSlashNoDefault.GetValue(), this.lambdaParamNoDefaultBuilder?.Build() ?? this.lambdaParamNoDefault, this.lambdaParamWithDefaultBuilder?.Build() ?? this.lambdaParamWithDefault, this.lambdaStarEtc.Builder?.Build() ?? this.lambdaStarEtc.Value );
                }
                catch (ArgumentNullException e)
                {
                    // Turns the factory's null-argument failure into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
