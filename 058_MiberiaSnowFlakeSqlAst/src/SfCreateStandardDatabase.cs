/*
 * Models a Snowflake CREATE DATABASE statement as a syntax node that adds optional OR REPLACE and
 * TRANSIENT parts to the inherited ANSI create-database members. The public constructors reject
 * null required members, while Copy and Replace build new nodes through SfEmit, and GetSlot
 * exposes the seven children by index. The nested Serializer writes and reads those children in
 * one fixed order. NodeFactory produces error nodes and builders. Builder gathers member values or
 * child builders and turns them into a node, copying from an origin node when one was given.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// OrReplace and Transient extend the inherited Create, Database, IfNotExists, Name and Options
    /// members; the After attributes place them right after Create and OrReplace, the same order
    /// GetSlot and the serializer use.
    /// </summary>
    public class SfCreateStandardDatabase : SqlCreateDatabase
    {
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Key returned by Serializer so serialized data can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 639276724022676910L;
        /// <summary>
        /// Filled on first read of the Factory property and reused afterwards.
        /// </summary>
        private static SfCreateStandardDatabase.NodeFactory factory;

        public const string NodeName = "CreateStandardDatabase";

        [AfterAttribute("Create")]
        public readonly Option<SqlOrReplace> OrReplace;

        [AfterAttribute("OrReplace")]
        public readonly Option<SfKeyword> Transient;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the this(...) argument list, so a
        /// null required member throws before any base constructor runs; it returns true whenever
        /// it returns, so create passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        internal SfCreateStandardDatabase(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISqlDdlOption> options)
            : this(SfCreateStandardDatabase.MemberValidation(create, database, name, options) ? create : null, orReplace, transient, database, ifNotExists, name, options, __filler: 0)
        { }

        [ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword database, SqlName name, Sequence<ISqlDdlOption> options)
        {

            // Picks the first null member in the order Create, Database, Name, Options; with both
            // database and name null the exception names "Database". The Option members are not
            // checked.
            object nullMember  = create == null? "Create" :
                                    database == null? "Database" :
                                     name == null? "Name" :
                                      options == null? "Options" :
                                       null;
            if (nullMember != null)
                throw new System.ArgumentNullException((string)nullMember, "SfCreateStandardDatabase must not contain null members.");
    
            return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload a distinct signature from the validating
        /// one; the serializer calls it with 0, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected SfCreateStandardDatabase(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISqlDdlOption> options, int __filler) : 
                base(create, database, ifNotExists, name, options, default)
        {
            // Reads the token assigned in the static constructor; the local value is not used
            // further.
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
            this.OrReplace = orReplace;
            this.Transient = transient;
        }

        /// <summary>
        /// Same null check as the first constructor, but keeps the caller's source location for the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        internal SfCreateStandardDatabase(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISqlDdlOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, SfCreateStandardDatabase.MemberValidation(create, database, name, options) ? create : null, orReplace, transient, database, ifNotExists, name, options)
        { }

        [ExcludeFromCodeCoverageAttribute()]
        protected SfCreateStandardDatabase(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISqlDdlOption> options) : 
                base(ref locationInfo, create, database, ifNotExists, name, options)
        {
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
            this.OrReplace = orReplace;
            this.Transient = transient;
        }

        /// <summary>
        /// Builds a node that carries only a location and the error flag, with no member values set
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected SfCreateStandardDatabase(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
        }

        /// <summary>
        /// Error-node form built from raw plain atoms; NodeFactory uses it when text cannot be
        /// parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected internal SfCreateStandardDatabase(Sequence<PlainAtom> text) : 
                base(text)
        {
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses this for error nodes known only
        /// by location.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected internal SfCreateStandardDatabase(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SfCreateStandardDatabase(PlainAtom node) : 
                base(node)
        {
            Zenletia.Common.Nil nil = SfCreateStandardDatabase.InitToken;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get { return SfConstants.CreateStandardDatabase; }
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order 0..6 is Create, OrReplace, Transient, Database, IfNotExists, Name,
            // Options, matching Replace and the serializer.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.OrReplace.Fill(ref slot);
                case 2: return this.Transient.Fill(ref slot);
                case 3: return slot.Fill(this.Database);
                case 4:
                    {
                        var ifNotExistsOption = this.IfNotExists;
                        return ifNotExistsOption.Fill(ref slot);
                    }
                case 5: return slot.Fill(this.Name);
                case 6: return this.Options.Fill(ref slot);
                // Any index outside 0..6 throws, so callers must stay below SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot; adding a member means changing both.
            get { return 7; }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<SfCreateStandardDatabase, SfCreateStandardDatabase.Builder> Factory
        {
            get { return factory ?? (factory = new SfCreateStandardDatabase.NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current value; because the Option parameters are nullable,
        /// passing an explicit empty Option clears that part instead. Create and Database are
        /// always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public SfCreateStandardDatabase Copy(Option<SqlOrReplace>? orReplace = null, bool? transient = null, Option<SqlIfNotExists>? ifNotExists = null, SqlName name = null, Sequence<ISqlDdlOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // transient maps as true to the TRANSIENT keyword, false to an empty Option, and null
            // to the existing Transient value.
            var n = SfEmit.Instance.CreateCreateStandardDatabase(Create, orReplace.HasValue ? orReplace.Value : OrReplace, transient.HasValue ? (transient.Value ? ((Option<SfKeyword>)(SfKeyword)Keyword.Transient) : Option.Empty) : Transient, Database, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, name ?? Name, options ?? Options);
            // Links the new node to this one through the optional tracker token source.
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with ctx.Apply run on every member in slot order, so replacements
            // anywhere in the children yield a new node.
            return SfEmit.Instance.CreateCreateStandardDatabase(ctx.Apply(Create), ctx.Apply(OrReplace), ctx.Apply(Transient), ctx.Apply(Database), ctx.Apply(IfNotExists), ctx.Apply(Name), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverageAttribute()]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }
        /// <summary>
        /// Copies the language services' token when this type is first used; every constructor then
        /// reads it.
        /// </summary>
        static SfCreateStandardDatabase()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes by location or by text, and builders that start from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfCreateStandardDatabase, SfCreateStandardDatabase.Builder>
        {
            protected override SfCreateStandardDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateStandardDatabase(ref location);
            }

            protected override SfCreateStandardDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateStandardDatabase(text);
            }

            public override SfCreateStandardDatabase.Builder CreateBuilder(SfCreateStandardDatabase node)
            {
                return new SfCreateStandardDatabase.Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so composition can discover it alongside other node
        /// serializers.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCreateStandardDatabase>
        {
            public override long Key { get { return SfCreateStandardDatabase.uniqueKey; } }

            /// <summary>
            /// Write order must stay identical to the read order in CreateObject, or children are
            /// read into the wrong members.
            /// </summary>
            protected override void WriteChildren(SfCreateStandardDatabase node, SerializerContext ctx)
            {

                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                node.Transient.Serialize(ctx);
                ctx.Write(node.Database);
                {
                    var ifNotExistsOption = node.IfNotExists;
                    ifNotExistsOption.Serialize(ctx);
                }
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
            }

            protected override SfCreateStandardDatabase CreateObject(SerializerContext ctx)
            {
                // Reads the seven children back in write order and uses the __filler constructor,
                // so no null check is applied.
                return new SfCreateStandardDatabase(((SqlKeyword)ctx.Read()), Option<SqlOrReplace>.Read(ctx), Option<SfKeyword>.Read(ctx), ((SqlKeyword)ctx.Read()), Option<SqlIfNotExists>.Read(ctx), ((SqlName)ctx.Read()), Sequence<ISqlDdlOption>.Read(ctx), 0);
            }
        }
      
        /// <summary>
        /// Holds either a plain value or a child builder for each member through Member fields;
        /// Create and Database have no fields here.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfCreateStandardDatabase>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlOrReplace> orReplace;
            private bool? transient;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            private Sequence<ISqlDdlOption> options;
            /// <summary>
            /// Created lazily from options by OptionsBuilder; once it exists, BuildImpl prefers its
            /// result to the options field.
            /// </summary>
            private SequenceBuilder<ISqlDdlOption> optionsBuilder;

            public Builder(SfCreateStandardDatabase origin = null) : 
                    base(origin)
            {
                // Copies only the parts present on the origin, so absent optional parts stay unset
                // in the builder.
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue) {
                        this.orReplace.Value = origin.OrReplace.Value;
                    }
                    if (origin.Transient.HasValue) {
                        // Stores true whenever the origin has TRANSIENT; otherwise transient stays
                        // null, which Copy treats as keeping the origin's value.
                        this.transient = origin.Transient.HasValue;
                    }
                    {
                         var ifNotExistsOption = origin.IfNotExists;
                        if (ifNotExistsOption.HasValue) {
                            this.ifNotExists.Value = origin.IfNotExists.Value;
                        }
                        // Name and Options are required on a node, so they are copied without a
                        // presence check.
                        this.name.Value = origin.Name;
                        options = origin.Options;
                    }
                  
                }
                       
            }

            public override int TypeId
            {
                get { return SfConstants.CreateStandardDatabase; }
            }

        
            public SqlOrReplace OrReplace
            {
                get { return this.orReplace.Value; }
                set
                {
                    this.orReplace.SetValue(value, this);
                }
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref this.orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlOrReplace
            {
                this.orReplace.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own orReplace without capturing state.
                return CreateMemberProxy<Builder, SqlOrReplace>(this, static builder => ref builder.orReplace);
            }

            /// <summary>
            /// Null means unchanged or unspecified; true and false are passed through to Copy or
            /// SfEmit as described for Copy.
            /// </summary>
            public bool? Transient
            {
                get { return this.transient; }
                set
                { 
                    this.transient = value;
                    this.SetModified();
                }
            }

        
            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                set
                {
                    this.ifNotExists.SetValue(value, this);
                }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, static builder => ref builder.ifNotExists);
            }

            public SqlName Name
            {
                get { return this.name.Value; }
                set
                {
                    // Rejects null up front, since Name is a required member of the node.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }

            public SequenceBuilder<ISqlDdlOption> OptionsBuilder
            {
                // First access seeds the sequence builder from the current options value.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Sequence<ISqlDdlOption> Options
            {
                get { return options; }
                // Dropping optionsBuilder makes BuildImpl use this new value instead of edits made
                // through an older sequence builder.
                set { options = value; SetModified(); optionsBuilder = null; }
            }

            protected override SfCreateStandardDatabase BuildImpl()
            {
                // With an origin, each member prefers a child builder's result over its stored
                // value and goes through Copy, which also keeps the origin's Create and Database.
                if(Origin != null)
                    return Origin.Copy(Option.New(orReplace.Builder?.Build() ?? orReplace.Value), transient, Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), name.GetValue(), optionsBuilder?.Build() ?? options, this.CopyTrackerToken);
                try
                {
                    // Without an origin, a fresh node is created from the builder's values, again
                    // preferring child builder results over stored values.
                    return SfEmit.Instance.CreateStandardDatabase(name.GetValue(), orReplace.Builder?.Build() ?? orReplace.Value, transient, ifNotExists.Builder?.Build() ?? ifNotExists.Value, optionsBuilder?.Build() ?? options, this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
