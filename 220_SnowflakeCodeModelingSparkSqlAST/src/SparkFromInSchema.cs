/*
 * Defines an immutable Spark SQL syntax-tree statement node that holds a from-or-in keyword and a
 * name, together with the factory, serializer and builder that produce it. The internal
 * constructors reject null members and then forward to protected constructors that only assign
 * fields. The error-node constructors take just a location or raw text and leave both members
 * unset. Slot access, serialization and Replace all visit the two children in the same order:
 * keyword first, then name. Copy, Replace and the Builder never mutate an existing node; each
 * produces a new one through SparkEmit.Instance.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    /// Represents an FromInSchema in an Apache Spark Sql program.
    public class SparkFromInSchema : SqlStat, ISparkAst {
        public readonly SparkFromOrInKeyword FromOrInKeyword;
        public readonly SqlName Name;
        public const string NodeName = "FromInSchema";
        /// Inter-class chain initialization token
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on first read of the Factory property and reused afterwards.
        /// </summary>
        private static Factory1141 factory;
        
        /// Unique serialization id
        private const long uniqueKey = 638441945075177240;
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null member throws before
        /// any field is set; the ternary always picks fromOrInKeyword because validation returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkFromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name) : 
                this(MemberValidation(fromOrInKeyword, name) ? fromOrInKeyword : default, name, 0) {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkFromOrInKeyword fromOrInKeyword, SqlName name) {
            // Members are checked in declaration order, so when both are null the exception names
            // FromOrInKeyword.
            string message =
                fromOrInKeyword == null ? "FromOrInKeyword" :
                name == null ? "Name" :
                default;
            if (message != null) {
                // The first argument is the parameter name, so the exception's ParamName carries
                // the offending member name.
                throw new ArgumentNullException(message, "SparkFromInSchema must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns members without validation and passes 0 to the base constructor; the
        /// deserializer reaches this overload through the int argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name, int __filler) : 
                base(0) {
            _ = InitToken;
            this.FromOrInKeyword = fromOrInKeyword;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        internal SparkFromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(fromOrInKeyword, name) ? fromOrInKeyword : default, name) {
        }
        
        /// <summary>
        /// Passes isError false, marking a well-formed node that carries source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkFromInSchema(ref LocationInfo locationInfo, SparkFromOrInKeyword fromOrInKeyword, SqlName name) : 
                base(ref locationInfo, false) {
            _ = InitToken;
            this.FromOrInKeyword = fromOrInKeyword;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkFromInSchema(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkFromInSchema(Sequence<PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes isError true, producing an error node whose two members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkFromInSchema(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkFromInSchema(PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SparkConstants.FromInSchema;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(FromOrInKeyword);
            }
            if (index == 1) {
                return slot.Fill(Name);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SparkFromInSchema, Builder> Factory {
            get {
                return (factory ?? (factory = new Factory1141()));
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SparkFromInSchema Copy(SparkFromOrInKeyword fromOrInKeyword = default, SqlName name = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            SparkFromInSchema result = SparkEmit.Instance.CreateFromInSchema((fromOrInKeyword == null ? this.FromOrInKeyword : fromOrInKeyword), (name ?? this.Name)
                        );
            // Records the copy relationship between this node and the result, using the optional
            // token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SparkEmit.Instance.CreateFromInSchema(ctx.Apply(this.FromOrInKeyword), ctx.Apply(this.Name)
                        );
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return SparkLanguageServices.Instance;
            }
        }
        
        static SparkFromInSchema() {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1141 : Factory<SparkFromInSchema, Builder> {
            
            protected override SparkFromInSchema CreateErrorNode(ref LocationInfo location) {
                return new SparkFromInSchema(ref location);
            }
            
            protected override SparkFromInSchema CreateErrorNode(Sequence<PlainAtom> text) {
                return new SparkFromInSchema(text);
            }
            
            public override Builder CreateBuilder(SparkFromInSchema node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkFromInSchema> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject: keyword first, then name.
            /// </summary>
            protected override void WriteChildren(SparkFromInSchema node, SerializerContext ctx) {
                ctx.Write(node.FromOrInKeyword);
                ctx.Write(node.Name);
            }
            
            /// <summary>
            /// Uses the unvalidated filler constructor, so whatever values are read back are stored
            /// as they are.
            /// </summary>
            protected override SparkFromInSchema CreateObject(SerializerContext ctx) {
                return new SparkFromInSchema(
                    fromOrInKeyword: (SparkFromOrInKeyword)ctx.Read(), 
                    name: (SqlName)ctx.Read(), 0);
            }
        }
        
        /// Builds an instance of Snowflake.CodeModeling.Spark.Sql.AST.SparkFromInSchema.
        /// Represents an FromInSchema in an Apache Spark Sql program.
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkFromInSchema> {
            
            /// <summary>
            /// The keyword is kept as a plain field, while name uses a Member wrapper that can hold
            /// either a value or a child builder.
            /// </summary>
            private SparkFromOrInKeyword fromOrInKeyword;
            
            private BaseBuilder.Member<SqlName> name;
            
            public Builder(SparkFromInSchema origin = default) : 
                    base(origin) {
                // With an origin, both members start from the origin node's values, so an
                // unchanged builder reproduces it.
                if ((origin != null)) {
                    this.fromOrInKeyword = origin.FromOrInKeyword;
                    this.name.Value = origin.Name;
                }
            }
            
            public override int TypeId {
                get {
                    return SparkConstants.FromInSchema;
                }
            }
            
            public SparkFromOrInKeyword FromOrInKeyword {
                get {
                    return this.fromOrInKeyword;
                }
                set {
                    // A null keyword is accepted only when the builder edits an existing origin,
                    // where null later means keep the origin's keyword in Copy.
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new ArgumentNullException("value", "FromOrInKeyword value can\'t be null.");
                    }
                    this.fromOrInKeyword = value;
                    this.SetModified();
                }
            }
            
            public SqlName Name {
                get {
                    return this.name.Value;
                }
                set {
                    // Unlike the keyword setter, this rejects null whether or not an origin
                    // exists.
                    this.name.SetValue((value 
                                    ?? throw new ArgumentNullException("value", "Name value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Returns a typed child builder for Name through the shared member slot, so later
            /// edits to it feed into name.GetValue() at build time.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode :
                            SqlName
                        where TBuilder :
                            BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.name)
                    );
            }
            
            /// <summary>
            /// With an origin the result comes from Copy, so unset members fall back to the origin;
            /// without one SparkEmit builds a fresh node, and any ArgumentNullException it raises
            /// is converted into a missing-member exception.
            /// </summary>
            protected override SparkFromInSchema BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(fromOrInKeyword, name.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return SparkEmit.Instance.FromInSchema(this.fromOrInKeyword, name.GetValue());
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
