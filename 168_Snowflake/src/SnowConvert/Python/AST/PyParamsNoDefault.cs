/*
 * Represents a parameter list made of a sequence of parameters without defaults, a sequence of
 * parameters with defaults and an optional star section, as an immutable node under PyParams. The
 * validating constructors reject only null sequences; the star part is an Option and is never
 * checked. Nodes come from those constructors, from PyEmit through Copy, Replace and the Builder,
 * or from the Serializer, which writes the two sequences and the option in slot order. The Builder
 * keeps each sequence either as a plain value or as a lazily created SequenceBuilder, and the
 * builder's output wins when BuildImpl runs.
 */
namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.Linq;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Language = System.String;
    using Zenletia.Common.Tools;
    
    
    public class PyParamsNoDefault : PyParams {
        
        /// <summary>
        /// Required; GetName takes the list's name from its first element.
        /// </summary>
        public readonly Sequence<PyParamNoDefault> ParamsNoDefault;
        
        /// <summary>
        /// Required, and checked for null alongside ParamsNoDefault.
        /// </summary>
        public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
        
        /// <summary>
        /// Optional, and not validated.
        /// </summary>
        public readonly Option<PyStarEtc> StarEtc;
        
        public const string NodeName = "ParamsNoDefault";
        
        /// <summary>
        /// Created by the Factory property on first read.
        /// </summary>
        private static PyParamsNoDefault.NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 638309936253327860;
        
        /// <summary>
        /// Returns the name of the first no-default parameter, or null when that sequence is empty,
        /// because FirstOrDefault yields null and the ?. stops there.
        /// </summary>
        public override string GetName() {
            return this.ParamsNoDefault.FirstOrDefault()?.GetName();
        }

        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null sequence throws before
        /// the base constructor executes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : 
                this(MemberValidation(paramsNoDefault, paramsWithDefault) ? paramsNoDefault : default(Sequence<PyParamNoDefault>), paramsWithDefault, starEtc, 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault) {
            // A null first sequence is reported under NodeName, whose value is "ParamsNoDefault".
            // The first sequence is checked first, so when both are null the exception reports
            // that one.
            String errorParameter = paramsNoDefault is null ? NodeName : (paramsWithDefault is null ? "ParamsWithDefault" : null);
            if ((errorParameter != null)) {
                throw new ArgumentNullException(errorParameter, "PyParamsNoDefault must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated path the Serializer uses; __filler only picks this overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler) : 
                base(0) {
            this.ParamsNoDefault = paramsNoDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }
        
        /// <summary>
        /// Validating constructor that also records the source location and marks the node as not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(paramsNoDefault, paramsWithDefault) ? paramsNoDefault : default(Sequence<PyParamNoDefault>), paramsWithDefault, starEtc) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamsNoDefault(ref LocationInfo locationInfo, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : 
                base(ref locationInfo, false) {
            this.ParamsNoDefault = paramsNoDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamsNoDefault(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal PyParamsNoDefault(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Error-node constructor used by NodeFactory; it passes isError true and leaves all three
        /// children unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyParamsNoDefault(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamsNoDefault(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return Python.AST.PyConstants.ParamsNoDefault;
            }
        }
        
        /// <summary>
        /// Indexes 0 to 2 line up with SlotCount and with the Serializer's write order. Each child
        /// fills the slot through its own Sequence or Option, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return this.ParamsNoDefault.Fill(ref slot);
                case 1:
                    return this.ParamsWithDefault.Fill(ref slot);
                case 2:
                    return this.StarEtc.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory lazily and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<PyParamsNoDefault, PyParamsNoDefault.Builder> Factory {
            get {
                if ((PyParamsNoDefault.factory == null)) {
                    return (PyParamsNoDefault.factory = new PyParamsNoDefault.NodeFactory());
                }
                else {
                    return PyParamsNoDefault.factory;
                }
            }
        }
        
        /// <summary>
        /// Null sequences, and a Nullable without a value, keep the current children; an explicit
        /// empty Option removes the star section. PyEmit creates the result, and TrackCopy records
        /// it against this node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyParamsNoDefault Copy(Sequence<PyParamNoDefault> paramsNoDefault = null, Sequence<PyParamWithDefault> paramsWithDefault = null, Nullable<Option<PyStarEtc>> starEtc = default(Nullable<Option<PyStarEtc>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            PyParamsNoDefault result = Python.AST.PyEmit.Instance.CreateParamsNoDefault((paramsNoDefault != null ? paramsNoDefault : this.ParamsNoDefault), (paramsWithDefault != null ? paramsWithDefault : this.ParamsWithDefault), (starEtc.HasValue ? starEtc.Value : this.StarEtc));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to every element of both sequences and to the optional star
        /// part, then emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return Python.AST.PyEmit.Instance.CreateParamsNoDefault(ctx.Apply<PyParamNoDefault>(this.ParamsNoDefault), ctx.Apply<PyParamWithDefault>(this.ParamsWithDefault), ctx.Apply<PyStarEtc>(this.StarEtc));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PyParamsNoDefault, PyParamsNoDefault.Builder> {
            
            protected override PyParamsNoDefault CreateErrorNode(ref LocationInfo location) {
                return new PyParamsNoDefault(ref location);
            }
            
            protected override PyParamsNoDefault CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyParamsNoDefault(text);
            }
            
            public override PyParamsNoDefault.Builder CreateBuilder(PyParamsNoDefault node) {
                return new PyParamsNoDefault.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamsNoDefault> {
            
            public override long Key {
                get {
                    return PyParamsNoDefault.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes in the order CreateObject reads: the no-default sequence, then the
            /// with-default sequence, then the star Option.
            /// </summary>
            protected override void WriteChildren(PyParamsNoDefault node, SerializerContext ctx) {
                node.ParamsNoDefault.Serialize<PyParamNoDefault>(ctx);
                node.ParamsWithDefault.Serialize<PyParamWithDefault>(ctx);
                node.StarEtc.Serialize(ctx);
            }
            
            protected override PyParamsNoDefault CreateObject(SerializerContext ctx) {
                return new PyParamsNoDefault(Sequence<PyParamNoDefault>.Read(ctx), Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyParamsNoDefault> {
            
            /// <summary>
            /// Plain value; BuildImpl ignores it once paramsNoDefaultBuilder has been created.
            /// </summary>
            private Sequence<PyParamNoDefault> paramsNoDefault;
            
            /// <summary>
            /// Created from the current value on the first read of ParamsNoDefaultBuilder, and
            /// cleared when ParamsNoDefault is set.
            /// </summary>
            private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;
            
            private Sequence<PyParamWithDefault> paramsWithDefault;
            
            private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
            
            private Member<PyStarEtc> starEtc;
            
            /// <summary>
            /// Takes both sequences from the origin as they are, and copies the star part only when
            /// one is present.
            /// </summary>
            public Builder(PyParamsNoDefault origin = default(PyParamsNoDefault)) : 
                    base(origin) {
                if ((origin != null)) {
                    this.paramsNoDefault = origin.ParamsNoDefault;
                    this.paramsWithDefault = origin.ParamsWithDefault;
                    if (origin.StarEtc.HasValue) {
                        this.starEtc.Value = origin.StarEtc.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return Python.AST.PyConstants.ParamsNoDefault;
                }
            }
            
            public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder {
                get {
                    // The first read seeds the builder from the current sequence. Later reads
                    // return that same builder until the ParamsNoDefault setter discards it.
                    return this.paramsNoDefaultBuilder ?? (this.paramsNoDefaultBuilder = this.CreateSequenceBuilder(this.paramsNoDefault));
                }
            }
            
            public Sequence<PyParamNoDefault> ParamsNoDefault {
                get {
                    return this.paramsNoDefault;
                }
                // Setting a whole sequence marks the builder modified and drops any sequence
                // builder, so edits made through the old one no longer reach BuildImpl.
                set {
                    this.paramsNoDefault = value;
                    this.SetModified();
                    this.paramsNoDefaultBuilder = null;
                }
            }
            
            public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder {
                get {
                    return this.paramsWithDefaultBuilder ?? (this.paramsWithDefaultBuilder = this.CreateSequenceBuilder(this.paramsWithDefault));
                }
            }
            
            public Sequence<PyParamWithDefault> ParamsWithDefault {
                get {
                    return this.paramsWithDefault;
                }
                set {
                    this.paramsWithDefault = value;
                    this.SetModified();
                    this.paramsWithDefaultBuilder = null;
                }
            }
            
            /// <summary>
            /// Setting null clears the star section. The value lives in a member that can instead
            /// hold a nested builder.
            /// </summary>
            public PyStarEtc StarEtc {
                get {
                    return this.starEtc.Value;
                }
                set {
                    this.starEtc.SetValue(value, this);
                }
            }
            
            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarEtc where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref this.starEtc);
            }

            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc {
                this.starEtc.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates the accessor once and caches it in a static field shared by all builders. It
            /// returns a ref to the builder's starEtc member, so the proxy works on that member
            /// directly.
            /// </summary>
            public MemberProxy<PyStarEtc> GetStarEtcSlot() {
                return CreateMemberProxy(this, PyParamsNoDefault.Builder.MemberAccessors.StarEtcAccessor ?? (PyParamsNoDefault.Builder.MemberAccessors.StarEtcAccessor = new BaseBuilder.MemberAccessor<PyStarEtc, PyParamsNoDefault.Builder>(PyParamsNoDefault.Builder.MemberAccessors.Instance.GetStarEtc)));
            }
            
            /// <summary>
            /// Each part uses its builder's output when a builder exists, and otherwise the stored
            /// value. With an origin, the node is copied and tracked. Without one, PyEmit builds
            /// it, and any ArgumentNullException is converted by GetMissingMemberException.
            /// </summary>
            protected override PyParamsNoDefault BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault, this.paramsWithDefaultBuilder?.Build() ?? this.paramsWithDefault, ((Option<PyStarEtc>)(this.starEtc.Builder?.Build() ?? this.starEtc.Value)), this.CopyTrackerToken);
                }
                try {
                    return Python.AST.PyEmit.Instance.ParamsNoDefault(this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault, this.paramsWithDefaultBuilder?.Build() ?? this.paramsWithDefault, this.starEtc.Builder?.Build() ?? this.starEtc.Value);
                }
                catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }

            [Serializable()]
            internal sealed class MemberAccessors {
                
                /// <summary>
                /// Instance whose GetStarEtc method backs the cached StarEtcAccessor.
                /// </summary>
                public static readonly PyParamsNoDefault.Builder.MemberAccessors Instance = new PyParamsNoDefault.Builder.MemberAccessors();
                
                public static BaseBuilder.MemberAccessor<PyStarEtc, PyParamsNoDefault.Builder> StarEtcAccessor;
                
                internal ref Member<PyStarEtc> GetStarEtc(PyParamsNoDefault.Builder builder) {
                    return ref builder.starEtc;
                }
            }
        }
    }
}
