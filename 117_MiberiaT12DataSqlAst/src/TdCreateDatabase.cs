/*
 * Models a CREATE DATABASE statement as an immutable syntax-tree node with five children: the
 * keyword node, the database name, an optional FROM clause, a keyword held in Aas, and a
 * comma-separated option list. Internal constructors check the required members for null, then
 * chain to protected constructors that only assign fields. The deserializer and the error-node
 * paths use these non-validating constructors directly. GetSlot and SlotCount expose the children
 * in a fixed order, and the serializer writes and reads them in that same order. New nodes come
 * from TdEmit through Copy, Replace or the nested Builder, which holds mutable members or
 * sub-builders and turns them into a node in BuildImpl.
 */
using System;
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.AnsiSql.AST;



using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// The category and grammar attributes label this node as the DDL element for CREATE DATABASE.
    /// </summary>
    [CategoryAttribute("DDL")]
    [GrammarElementAttribute("CREATE DATABASE")]
    public class TdCreateDatabase
    : SqlDataDefinitionLanguage, IT12DataAst
    {
                public const string NodeName = "CreateDatabase";
        /// <summary>
        /// Every constructor reads this field in an empty block, so this class's static
        /// initializer, and with it the read of TdLanguageServices.InitToken, has run before any
        /// node is built.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken; // Force the initialization of TdLanguageServices
                /// <summary>
        /// CreateDatabase:TdCreateDatabaseKeywordAbstract
        /// </summary>
        public readonly TdCreateDatabaseKeywordAbstract CreateDatabase;
        /// <summary>
        /// Name:SqlName
        /// </summary>
        public readonly SqlName Name;
        /// <summary>
        /// From:SqlFromClause?
        /// </summary>
        public readonly Option<SqlFromClause> From;
        /// <summary>
        /// Aas:SqlKeyword
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// CreateOptions:TdOption,
        /// </summary>
        public readonly Sequence<TdOption, SqlComma> CreateOptions;
        /// <summary>
        /// Serializer.Key returns this value to tag records of this node type in a serialized
        /// stream; it differs from the key used by TdCreateDatabaseKeyword.
        /// </summary>
        private const long uniqueKey = 639276723623522088L;
        
        /// <summary>
        /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
        /// ternary; it either throws or returns true, so createDatabase always passes through
        /// unchanged. The trailing 0 selects the protected overload that only assigns fields. From
        /// is not checked because an Option carries its own absence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatabase(
        TdCreateDatabaseKeywordAbstract createDatabase, 
        SqlName name, 
        Option<SqlFromClause> from, 
        SqlKeyword aas, 
        Sequence<TdOption, SqlComma> createOptions)
        : this(
         MemberValidation(createDatabase, name, aas, createOptions)? createDatabase : null,
         name , 
         from , 
         aas , 
         createOptions , 
        0)
        {
        }
        /// <summary>
        /// Checks the required members in order and throws ArgumentNullException naming the first
        /// null one; for example, a non-null keyword with a null name reports Name. A null
        /// createDatabase is reported as NodeName, whose text is also CreateDatabase.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
        TdCreateDatabaseKeywordAbstract createDatabase, 
        SqlName name, 
        SqlKeyword aas, 
        Sequence<TdOption, SqlComma> createOptions)
        {
            {
                var nullIfValid =                 (createDatabase is null) ? NodeName : 
                (name is null) ? nameof(Name) : 
                (aas is null) ? nameof(Aas) : 
                (createOptions is null) ? nameof(CreateOptions): null;
                if (nullIfValid != null) throw new ArgumentNullException(nullIfValid, $"{nameof(TdCreateDatabase)} must not contain null members.");
            }
                            // Only reached when nothing was null; the calling ternaries rely on
                            // this true to pass createDatabase on.
                            return true;
        }
        /// <summary>
        /// Assigns fields without any null checks. The __filler parameter is never read; it only
        /// separates this overload from the internal validating one, which has the same five member
        /// types. The serializer's CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabase(
        TdCreateDatabaseKeywordAbstract createDatabase, 
        SqlName name, 
        Option<SqlFromClause> from, 
        SqlKeyword aas, 
        Sequence<TdOption, SqlComma> createOptions, int __filler)
        : base(0)
        {
                        { var _ = InitToken; }
                        CreateDatabase = createDatabase; 
                        Name = name; 
                        From = from; 
                        Aas = aas; 
                        CreateOptions = createOptions;
        }
                /// <summary>
        ///  Constructor for TdCreateDatabase. It allows track Children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatabase(
        TdCreateDatabaseKeywordAbstract createDatabase,
        SqlName name,
        Option<SqlFromClause> from,
        SqlKeyword aas,
        Sequence<TdOption, SqlComma> createOptions, ref LocationInfo locationInfo
        ) :
        this(ref locationInfo,
        MemberValidation(createDatabase, name, aas, createOptions)? createDatabase : null, 
        name , 
        from , 
        aas , 
        createOptions )
        {
        }
        /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabase(
        ref LocationInfo locationInfo,
        TdCreateDatabaseKeywordAbstract createDatabase, 
        SqlName name, 
        Option<SqlFromClause> from, 
        SqlKeyword aas, 
        Sequence<TdOption, SqlComma> createOptions)
        : 
            base (ref locationInfo, false)
        {
                        { var _ = InitToken; }
                        // Same assignments as the plain constructor, but the location is passed to
                        // the base together with isError false.
                        CreateDatabase = createDatabase; 
                        Name = name; 
                        From = from; 
                        Aas = aas; 
                        CreateOptions = createOptions;
        }
                /// <summary>
        ///  For internal use, because error nodes doesn't have children
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabase(ref LocationInfo locationInfo, bool isError)
        : 
            base (ref locationInfo, isError)
        {
            { var _ = InitToken; }
        }
                /// <summary>
                /// Builds a node from raw text atoms and leaves all five member fields null;
                /// NodeFactory uses it for error nodes created from text.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected internal TdCreateDatabase(
        Sequence<PlainAtom> text) :
            base(text)
        {
                    { var _ = InitToken; }
        }
                /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateDatabase(ref LocationInfo locationInfo)
        : 
            base (ref locationInfo, true)
        {
            { var _ = InitToken; }
        }
                /// <summary>
                /// Wraps a single PlainAtom through the base constructor; the member fields stay
                /// null.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected TdCreateDatabase(PlainAtom node) :
            base(node)
        {
                        { var _ = InitToken; }
        }
                    /// <summary>
                    /// Identifies this node kind by TdConstants.CreateDatabase, the same id the
                    /// Builder reports as TypeId.
                    /// </summary>
                    [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateDatabase;
            /// <summary>
            /// Maps a child index to its member: 0 is the keyword, 1 Name, 2 From, 3 Aas and 4
            /// CreateOptions. The Option and Sequence members fill the slot through their own Fill
            /// methods, so those types handle an absent FROM clause and the comma-separated list.
            /// Any index outside 0 to 4 throws.
            /// </summary>
            [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                                case 0: return slot.Fill(CreateDatabase);
                case 1: return slot.Fill(Name);
                case 2: return From.Fill(ref slot);
                case 3: return slot.Fill(Aas);
                case 4: return CreateOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must agree with the cases in GetSlot; raising this count without adding a case makes
        /// index 5 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Creates childless error nodes from either a location or text, and creates builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateDatabase, Builder>
        {
            protected override TdCreateDatabase CreateErrorNode(ref LocationInfo location) => new TdCreateDatabase(ref location);
            protected override TdCreateDatabase CreateErrorNode(Sequence<PlainAtom> text) => new TdCreateDatabase(text);            public override Builder CreateBuilder(TdCreateDatabase node) => new Builder(node);
        }

            /// <summary>
            /// Created on the first access of Factory and reused afterwards.
            /// </summary>
            private static NodeFactory factory;
            [ExcludeFromCodeCoverage]
        public static Factory<TdCreateDatabase, Builder> Factory { get => factory ??= new NodeFactory();}
            
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it. Reading is positional, so WriteChildren and CreateObject must handle the five
        /// members in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCreateDatabase>
        {
                        public override long Key => uniqueKey;
            protected override void WriteChildren(TdCreateDatabase node, SerializerContext ctx)
            {
                        ctx.Write(node.CreateDatabase);
                ctx.Write(node.Name);
                node.From.Serialize(ctx);
                ctx.Write(node.Aas);
                node.CreateOptions.Serialize(ctx);
            }
            /// <summary>
            /// Reads the members back in write order and calls the filler constructor, which skips
            /// MemberValidation.
            /// </summary>
            protected override TdCreateDatabase CreateObject(SerializerContext ctx)
            {
                return new TdCreateDatabase(
                (TdCreateDatabaseKeywordAbstract) ctx.Read(),
                (SqlName) ctx.Read(),
                Option<SqlFromClause>.Read(ctx),
                (SqlKeyword) ctx.Read(),
                Sequence<TdOption, SqlComma>.Read(ctx), 0
                );
            }
        }
            
        
        /// <summary>
        /// Returns a new node made by TdEmit, taking every argument left null from this node; for
        /// example, Copy(name: n) keeps the keyword, FROM clause, Aas and options and swaps only
        /// the name. Because from is a nullable Option, passing an empty Option clears the FROM
        /// clause, while leaving it null keeps the current one. Aas has no parameter and is always
        /// taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateDatabase Copy(TdCreateDatabaseKeywordAbstract createDatabase = null
        , SqlName name = null
        , Option<SqlFromClause>? from = null
        , Sequence<TdOption, SqlComma> createOptions = null
        
        , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCreateDatabase(
            createDatabase ?? this.CreateDatabase
             , name ?? this.Name
             , (from != null)? from.Value: this.From
             , this.Aas
             , createOptions ?? this.CreateOptions
             );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Runs ctx.Apply on each of the five members in slot order, so a replacement anywhere
        /// below this node is reflected in a fresh node from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCreateDatabase(
                ctx.Apply(this.CreateDatabase), 
                ctx.Apply(this.Name), 
                ctx.Apply(this.From), 
                ctx.Apply(this.Aas), 
                ctx.Apply(this.CreateOptions));
        }
            /// <summary>
            /// Binds this node to the T12Data language services instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        /// <summary>
        /// Represents a builder of the TdCreateDatabase node
        /// </summary>
                [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateDatabase>
        {
            /// <summary>
            /// TypeId for TdCreateDatabase
            /// </summary>
            public override int TypeId { get => TdConstants.CreateDatabase; }

                                    /// <summary>
            /// Gets or sets CreateDatabase
            /// </summary>
            /// <returns>TdCreateDatabaseKeywordAbstract</returns>
            Member<TdCreateDatabaseKeywordAbstract> createDatabase;

            /// <summary>
            /// Gets or sets CreateDatabase
            /// </summary>
            /// <returns>TdCreateDatabaseKeywordAbstract</returns>
            public TdCreateDatabaseKeywordAbstract CreateDatabase 
            { 
                get =>  createDatabase.Value; 
                // Rejects null because the node requires a keyword; the From setter below accepts
                // null, since that member is optional.
                set => createDatabase.SetValue(value ?? throw new ArgumentNullException("value", "CreateDatabase value can't be null."), this); 
            }
            /// <summary>
            /// Returns a sub-builder made by the given factory, obtained through GetBuilder on the
            /// createDatabase member.
            /// </summary>
            public TBuilder GetCreateDatabaseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCreateDatabaseKeywordAbstract where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            { 
                return GetBuilder<TdCreateDatabaseKeywordAbstract, TNode, TBuilder>(factory, ref createDatabase); 
            }
            public void SetCreateDatabaseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCreateDatabaseKeywordAbstract 
            { 
                createDatabase.SetBuilder(builder, this); 
            }
            public MemberProxy<TdCreateDatabaseKeywordAbstract> GetCreateDatabaseSlot()
            {
                // The static lambda returns a ref to the field. The proxy therefore reaches this
                // builder's member in place without capturing any state.
                return CreateMemberProxy<TdCreateDatabase.Builder, TdCreateDatabaseKeywordAbstract>(this, static builder => ref builder.createDatabase);
            }

                                    /// <summary>
            /// Gets or sets Name
            /// </summary>
            /// <returns>SqlName</returns>
            Member<SqlName> name;

            /// <summary>
            /// Gets or sets Name
            /// </summary>
            /// <returns>SqlName</returns>
            public SqlName Name 
            { 
                get =>  name.Value; 
                set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); 
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            { 
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name); 
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
            { 
                name.SetBuilder(builder, this); 
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<TdCreateDatabase.Builder, SqlName>(this, static builder => ref builder.name);
            }

                                    /// <summary>
            /// Gets or sets From
            /// </summary>
            /// <returns>SqlFromClause?</returns>
            Member<SqlFromClause> from;

            /// <summary>
            /// Gets or sets From
            /// </summary>
            /// <returns>SqlFromClause?</returns>
            public SqlFromClause From 
            { 
                get =>  from.Value; 
                // No null check here, because a missing FROM clause is a valid state.
                set => from.SetValue(value, this); 
            }
            public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            { 
                return GetBuilder<SqlFromClause, TNode, TBuilder>(factory, ref from); 
            }
            /// <summary>
            /// Convenience overload that passes SqlFromClause's own factory and returns its Builder
            /// type.
            /// </summary>
            public SqlFromClause.Builder GetFromBuilder()
            {
                return GetFromBuilder(Miberia.AnsiSql.AST.SqlFromClause.Factory);
            }
            public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause 
            { 
                from.SetBuilder(builder, this); 
            }
            public MemberProxy<SqlFromClause> GetFromSlot()
            {
                return CreateMemberProxy<TdCreateDatabase.Builder, SqlFromClause>(this, static builder => ref builder.from);
            }

                        /// <summary>
            /// Gets a builder for CreateOptions
            /// </summary>
                        Sequence<TdOption, SqlComma> createOptions;
            /// <summary>
            /// Created lazily from the current createOptions the first time CreateOptionsBuilder is
            /// read; if it exists, BuildImpl uses its result instead of createOptions.
            /// </summary>
            SequenceBuilder<TdOption, SqlComma> createOptionsBuilder;
            public SequenceBuilder<TdOption,SqlComma> CreateOptionsBuilder => this.createOptionsBuilder ??= CreateSequenceBuilder(createOptions);
            /// <summary>
            /// Gets or sets CreateOptions
            /// </summary>
            public Sequence<TdOption, SqlComma> CreateOptions {
            	get => createOptions;
            	set {
            		// Replacing the sequence marks the builder modified and drops any sequence
            		// builder. A later read of CreateOptionsBuilder then starts from the new value
            		// instead of the old one.
            		createOptions = value; SetModified(); createOptionsBuilder = null;
            }
            }
            /// <summary>
            /// Seeds the members from origin; From is copied only when the origin has one,
            /// otherwise the member stays unset. The builder has no Aas member, so Aas reaches a
            /// built node only through Origin.Copy.
            /// </summary>
            public Builder(TdCreateDatabase origin = null) : base(origin)
            { if(origin != null)
                {
                                                            createDatabase.Value = origin.CreateDatabase;
                name.Value = origin.Name;
                if(origin.From.HasValue) {
                    from.Value = origin.From.Value;
                }
                                this.createOptions = origin.CreateOptions;
                }
            }

            /// <summary>
            /// With an origin, edits go through Copy, so Aas comes from the origin and the result
            /// is tracked with CopyTrackerToken. For From and CreateOptions, a pending
            /// sub-builder's Build() result wins over the stored value; for example, after
            /// CreateOptionsBuilder was read and changed, its result replaces createOptions.
            /// Without an origin, TdEmit creates the node with the collected Comments.
            /// </summary>
            protected override TdCreateDatabase BuildImpl()
            {
                if (Origin != null)
                {
                    
                    return Origin.Copy(
                        createDatabase.GetValue(),
                        name.GetValue(),
                        Option.New(from.Builder?.Build() ?? from.Value),
                        createOptionsBuilder?.Build() ?? createOptions
                        , CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.CreateDatabase(
                        createDatabase.GetValue(), 
                        name.GetValue(), 
                        from.Builder?.Build() ?? this.from.Value, 
                        createOptionsBuilder?.Build() ?? createOptions, 
                        Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from a missing required member is rethrown as
                        // the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
