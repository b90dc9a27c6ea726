/*
 * Defines a Spark SQL statement node with an optional LIKE keyword and a name that is either a
 * SqlName or a SqlLiteralExpr, together with its factory, serializer and builder. Only Name is
 * validated, because an empty Option is a valid absent keyword. Slots, serialization and Replace
 * visit Like first, then Name. The builder stores Like as a nullable bool and Name as a Choice
 * plus an optional ChoiceBuilder. When that ChoiceBuilder exists, its built value replaces the
 * stored Name at build time.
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
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    
    /// Represents an LikeSqlNameOrRegex in an Apache Spark Sql program.
    [CategoryAttribute("Statement", true, false), GrammarElementAttribute("LIKE", true, false)]
    public class SparkLikeSqlNameOrRegex : SqlStat, ISparkAst {
        /// <summary>
        /// Empty when the statement has no LIKE keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Like;
        /// <summary>
        /// Holds exactly one of the two alternatives; Copy treats a Kind of 0 as not supplied.
        /// </summary>
        public readonly Choice<SqlName, SqlLiteralExpr> Name;
        public const string NodeName = "LikeSqlNameOrRegex";
        /// Inter-class chain initialization token
        private static readonly Nil InitToken;
        private static Factory1142 factory;
        
        /// Unique serialization id
        private const long uniqueKey = 638441945075178540;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlName, SqlLiteralExpr> name) {
            // Only the wrapped value is checked, so a Choice carrying null throws here and an
            // empty Like passes.
            string message = name.Value == null ? "Name" :
                default;
            if (message != null) {
                throw new ArgumentNullException(message, "SparkLikeSqlNameOrRegex must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int tells this overload apart. The deserializer and error-free paths use it
        /// without validation.
        /// </summary>
        // The internal constructors SparkEmit calls (as the other nodes have), forwarding to the protected ones.
        internal SparkLikeSqlNameOrRegex(Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name) : this(MemberValidation(name) ? like : default, name, 0) { }
        /// <summary>
        /// Validates Name and then forwards to the protected location constructor, which passes
        /// isError false.
        /// </summary>
        internal SparkLikeSqlNameOrRegex(Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? like : default, name) { }
        /// <summary>
        /// Unvalidated overload that the deserializer calls, passing 0 to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name, int __filler) : 
                base(0) {
            _ = InitToken;
            this.Like = like;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(ref LocationInfo locationInfo, Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name) : 
                base(ref locationInfo, false) {
            _ = InitToken;
            this.Like = like;
            this.Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkLikeSqlNameOrRegex(Sequence<PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkLikeSqlNameOrRegex(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SparkConstants.LikeSqlNameOrRegex;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return this.Like.Fill(ref slot);
            }
            if (index == 1) {
                return this.Name.Fill(ref slot);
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
        public static Factory<SparkLikeSqlNameOrRegex, Builder> Factory {
            get {
                return (factory ?? (factory = new Factory1142()));
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SparkLikeSqlNameOrRegex Copy(bool? like = default, Choice<SqlName, SqlLiteralExpr> name = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            SparkLikeSqlNameOrRegex result = SparkEmit.Instance.CreateLikeSqlNameOrRegex(like.HasValue ? (like.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Like) : ((Option<SqlKeyword>)Option.Empty)) : this.Like, name.Kind == 0 ? this.Name : name
                        );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SparkEmit.Instance.CreateLikeSqlNameOrRegex(ctx.Apply(this.Like), ctx.Apply(this.Name)
                        );
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return SparkLanguageServices.Instance;
            }
        }
        
        static SparkLikeSqlNameOrRegex() {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory1142 : Factory<SparkLikeSqlNameOrRegex, Builder> {
            
            protected override SparkLikeSqlNameOrRegex CreateErrorNode(ref LocationInfo location) {
                return new SparkLikeSqlNameOrRegex(ref location);
            }
            
            protected override SparkLikeSqlNameOrRegex CreateErrorNode(Sequence<PlainAtom> text) {
                return new SparkLikeSqlNameOrRegex(text);
            }
            
            public override Builder CreateBuilder(SparkLikeSqlNameOrRegex node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkLikeSqlNameOrRegex> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Like is written before Name, the same order in which CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(SparkLikeSqlNameOrRegex node, SerializerContext ctx) {
                node.Like.Serialize(ctx);
                node.Name.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads through the filler constructor, so no null check is applied to deserialized
            /// members.
            /// </summary>
            protected override SparkLikeSqlNameOrRegex CreateObject(SerializerContext ctx) {
                return new SparkLikeSqlNameOrRegex(
                    like: Option<SqlKeyword>.Read(ctx), 
                    name: Choice<SqlName, SqlLiteralExpr>.Read(ctx), 0);
            }
        }
        
        /// Builds an instance of Snowflake.CodeModeling.Spark.Sql.AST.SparkLikeSqlNameOrRegex.
        /// Represents an LikeSqlNameOrRegex in an Apache Spark Sql program.
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkLikeSqlNameOrRegex> {
            
            /// <summary>
            /// Three states: true adds LIKE, false removes it, and null leaves the choice to the
            /// origin or to SparkEmit.
            /// </summary>
            private bool? like;
            
            private Choice<SqlName, SqlLiteralExpr> name;
            
            private ChoiceBuilder<SqlName, SqlLiteralExpr> nameBuilder;
            
            public Builder(SparkLikeSqlNameOrRegex origin = default) : 
                    base(origin) {
                if ((origin != null)) {
                    // A node without LIKE leaves this null rather than false, so rebuilding from
                    // such an origin keeps its empty Like through Copy.
                    if (origin.Like.HasValue) {
                        this.like = origin.Like.HasValue;
                    }
                    this.name = origin.Name;
                }
            }
            
            public override int TypeId {
                get {
                    return SparkConstants.LikeSqlNameOrRegex;
                }
            }
            
            public bool? Like {
                get {
                    return this.like;
                }
                set {
                    this.like = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// Created on first access from the current name value; the Name setter discards it so
            /// that a stale builder does not override a newly assigned value.
            /// </summary>
            public ChoiceBuilder<SqlName, SqlLiteralExpr> NameBuilder {
                get {
                    return (this.nameBuilder ?? (this.nameBuilder = this.CreateChoiceBuilder<SqlName, SqlLiteralExpr>(this.name)));
                }
            }
            
            public Choice<SqlName, SqlLiteralExpr> Name {
                get {
                    return this.name;
                }
                set {
                    // A null value is rejected only when no origin exists; with an origin, an
                    // unset Choice makes Copy keep the origin's Name.
                    if (((this.Origin == null) 
                                && (value.Value == null))) {
                        throw new ArgumentNullException("value", "Name value can\'t be null.");
                    }
                    this.name = value;
                    this.SetModified();
                    // Dropping the cached builder makes the assigned value the one BuildImpl uses.
                    this.nameBuilder = null;
                }
            }
            
            /// <summary>
            /// If NameBuilder was used, its result is built and stored back into name before either
            /// path uses it.
            /// </summary>
            protected override SparkLikeSqlNameOrRegex BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(like, (this.nameBuilder != null ? (name = this.nameBuilder.Build()) : name), this.CopyTrackerToken);
                }
                try {
                    return SparkEmit.Instance.LikeSqlNameOrRegex((this.nameBuilder != null ? (name = this.nameBuilder.Build()) : name), this.like, this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
