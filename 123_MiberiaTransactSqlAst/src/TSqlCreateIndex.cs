/*
 * Defines the T-SQL syntax-tree node for a CREATE INDEX statement, adding optional
 * CLUSTERED/NONCLUSTERED and COLUMNSTORE keywords to the shared SQL index node. Constructors store
 * the children. GetSlot and the serializer walk the same nine children in one fixed order: Create,
 * Properties, ClusteredNonClustered, Columnstore, Index, IndexName, On, IndexDefinition,
 * IndexOption. Copy and Replace rebuild a node through TSqlEmit. The nested Builder holds editable
 * members, seeded from an origin node when one is given. Its BuildImpl either copies that origin
 * or emits a fresh node, so both paths end in the emit factory.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Tags the node as a DDL statement for the CREATE INDEX grammar element.
    /// </summary>
    [CategoryAttribute(category: "DDL", true, false)]
    [GrammarElementAttribute(grammarElement: "CREATE INDEX", true, false)]
    public class TSqlCreateIndex : SqlCreateIndex
    {
        // field(s)
        [After(nameof(Properties))]
        public readonly Option<TSqlClusteredNonClusteredKeyword> ClusteredNonClustered;

        /// <summary>
        /// Holds the COLUMNSTORE keyword when it was written; an empty option means the index is
        /// rowstore as parsed.
        /// </summary>
        [After(nameof(ClusteredNonClustered))]
        public readonly Option<TSqlKeyword> Columnstore;

        /// <summary>
        /// Hides the base class constant, so code that reads NodeName through this type gets this
        /// value.
        /// </summary>
        public new const string NodeName = "CreateIndex";

        /// <summary>
        /// When the statement has no CLUSTERED/NONCLUSTERED keyword, this answers false rather than
        /// asking the base class or looking at the index options.
        /// </summary>
        public override bool IsClusteredIndex() => this.ClusteredNonClustered.HasValue ? this.ClusteredNonClustered.Value.IsClustered : false;

        /// <summary>
        /// Only a SqlTableIndexDefinition carries a table name; any other definition type yields
        /// null, so callers must handle a missing scope.
        /// </summary>
        public override ISqlName GetNameScopeTable() => this.IndexDefinition is SqlTableIndexDefinition indexDef ? indexDef.TableName : null;

        //
        // Factory
        //
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Public-facing constructor for required-member checks: the first argument evaluates
        /// MemberValidation, which either throws or returns true, so create is passed on unchanged
        /// before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        internal TSqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption)
            : this(create: MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, clusteredNonClustered, columnstore, index, indexName, on, indexDefinition, indexOption, 0)
        { }

        /// <summary>
        /// Checks the required members in a fixed order and reports only the first one that is
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        static private bool MemberValidation(SqlKeyword create, SqlKeyword index, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption)
        {
            // Example: with create set and index null, the chain stops at "Index" and never looks
            // at on, indexDefinition or indexOption.
            var memberName =
                create == null ? "Create" :
                index == null ? "Index" :
                on == null ? "On" :
                indexDefinition == null ? "IndexDefinition" :
                indexOption == null ? "IndexOption" :
                null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TSqlCreateIndex must not contain null members.");
            }
            // The true result lets the call sit inside a constructor initializer expression, where
            // a plain statement is not allowed.
            return true;
        }

        /// <summary>
        /// Takes the same nine members as the validating constructor, so the trailing int exists
        /// only to give it a distinct signature; it skips MemberValidation and forwards 0 to the
        /// matching base overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        protected TSqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, int __filler)
            : base(create, properties, index, indexName, on, indexDefinition, indexOption, 0)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
            // Only the two T-SQL keywords are stored here; every other member is kept by the base
            // constructor.
            this.ClusteredNonClustered = clusteredNonClustered;
            this.Columnstore = columnstore;
        }

        /// <summary>
        /// Validating constructor that also records source location, chaining to the location-aware
        /// protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        internal TSqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, create: MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, clusteredNonClustered, columnstore, index, indexName, on, indexDefinition, indexOption)
        { }

        /// <summary>
        /// Location-aware counterpart of the unchecked constructor; the base receives the location
        /// by ref together with the shared members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        protected TSqlCreateIndex(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlCreateIndexProperties> properties, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption)
            : base(ref locationInfo, create, properties, index, indexName, on, indexDefinition, indexOption)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
            this.ClusteredNonClustered = clusteredNonClustered;
            this.Columnstore = columnstore;
        }

        /// <summary>
        /// Builds an error node, with the two T-SQL keyword fields left at their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        protected TSqlCreateIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
        }

        /// <summary>
        /// Error-node path from raw text; NodeFactory uses it when only the atom sequence is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        internal protected TSqlCreateIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
        }

        /// <summary>
        /// Always passes isError true, so every node made here is an error node at the given
        /// location; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        internal protected TSqlCreateIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
        }

        /// <summary>
        /// Wraps a single atom through the base constructor and sets no child members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214", Justification = "It is called only by other constructors.")]
        protected TSqlCreateIndex(PlainAtom node)
            : base(node)
        {
            // Ensure static initialization
            var _ = TSqlCreateIndex.InitToken;
        }

        /// <summary>
        /// Same type constant that Builder.TypeId reports, tying built nodes and builders to one
        /// AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CreateIndex;

        /// <summary>
        /// Exposes the children by position; the index must be in the range 0 to 8 given by
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Required members use slot.Fill directly, while optional and sequence members fill
            // the slot themselves, so they can handle an absent value.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.Properties.Fill(ref slot);
                case 2: return this.ClusteredNonClustered.Fill(ref slot);
                case 3: return this.Columnstore.Fill(ref slot);
                case 4: return slot.Fill(this.Index);
                case 5: return this.IndexName.Fill(ref slot);
                case 6: return slot.Fill(this.On);
                case 7: return slot.Fill(this.IndexDefinition);
                case 8: return this.IndexOption.Fill(ref slot);
                // Any index outside 0..8 is rejected here instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }

        /// <summary>
        /// Supplies error nodes and builders for this node type to the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCreateIndex, Builder>
        {
            protected override TSqlCreateIndex CreateErrorNode(ref LocationInfo location) => new TSqlCreateIndex(ref location);
            protected override TSqlCreateIndex CreateErrorNode(Sequence<PlainAtom> text) => new TSqlCreateIndex(text);

            public override Builder CreateBuilder(TSqlCreateIndex node) => new Builder(node);
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlCreateIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;


        // Copy method
        [ExcludeFromCodeCoverage]
        public TSqlCreateIndex Copy(
            Option<SqlCreateIndexProperties>? properties = null,
            Option<TSqlClusteredNonClusteredKeyword>? clusteredNonClustered = null,
            bool? columnstore = null,
            Option<SqlName>? indexName = null,
            SqlIndexDefinition indexDefinition = null,
            Sequence<ISqlCreateIndexOption> indexOption = null,
            ICopyTrackerTokenSource trackerTokenSource = null)

        {
            // Create, Index and On are always taken from this node; only the members that have
            // parameters can change in a copy.
            TSqlCreateIndex copy = TSqlEmit.Instance.CreateCreateIndex(
                create: this.Create,
                properties: properties.HasValue ? properties.Value : this.Properties,
                clusteredNonClustered: clusteredNonClustered.HasValue ? clusteredNonClustered.Value : this.ClusteredNonClustered,
                columnstore: columnstore.HasValue ? columnstore.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Columnstore : (Option<TSqlKeyword>)Option.Empty
                : this.Columnstore,
                index: this.Index,
                indexName: indexName.HasValue ? indexName.Value : this.IndexName,
                on: this.On,
                indexDefinition: indexDefinition ?? this.IndexDefinition,
                indexOption: indexOption ?? this.IndexOption);

            // Registers the new node as a copy of this one, using the given tracker token source
            // if there is one.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        // Replace method for base class
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each of the nine children in slot order and emits a
            // new node from the results.
            return TSqlEmit.Instance.CreateCreateIndex(
            create: ctx.Apply(this.Create),
            properties: ctx.Apply(this.Properties),
            clusteredNonClustered: ctx.Apply(this.ClusteredNonClustered),
            columnstore: ctx.Apply(this.Columnstore),
            index: ctx.Apply(this.Index),
            indexName: ctx.Apply(this.IndexName),
            on: ctx.Apply(this.On),
            indexDefinition: ctx.Apply(this.IndexDefinition),
            indexOption: ctx.Apply(this.IndexOption)
            );
        }

        /// <summary>
        /// Ties this node to the T-SQL language services rather than the base SQL ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Exported so the serializer host can find it through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCreateIndex>
        {
            /// <summary>
            /// Identifies this node type in serialized data, taken from the uniqueKey constant at
            /// the end of the class.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or reading
            /// back will assign children to the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlCreateIndex node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Properties.Serialize(ctx);
                node.ClusteredNonClustered.Serialize(ctx);
                node.Columnstore.Serialize(ctx);
                ctx.Write(node.Index);
                node.IndexName.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.IndexDefinition);
                node.IndexOption.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a deserialized node is not run through
            /// MemberValidation.
            /// </summary>
            protected override TSqlCreateIndex CreateObject(SerializerContext ctx)
                => new TSqlCreateIndex(
                create: (SqlKeyword)ctx.Read(),
                properties: Option<SqlCreateIndexProperties>.Read(ctx),
                clusteredNonClustered: Option<TSqlClusteredNonClusteredKeyword>.Read(ctx),
                columnstore: Option<TSqlKeyword>.Read(ctx),
                index: (SqlKeyword)ctx.Read(),
                indexName: Option<SqlName>.Read(ctx),
                on: (SqlKeyword)ctx.Read(),
                indexDefinition: (SqlIndexDefinition)ctx.Read(),
                indexOption: Sequence<ISqlCreateIndexOption>.Read(ctx),
                __filler: 0);
        }

        /// <summary>
        /// Mutable staging area for a node; each Member field can hold either a finished value or a
        /// child builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlCreateIndex>
        {
            // Member(s)
            Member<SqlCreateIndexProperties> properties;
            /// <summary>
            /// Optional member; left empty when the origin had no CLUSTERED/NONCLUSTERED keyword.
            /// </summary>
            Member<TSqlClusteredNonClusteredKeyword> clusteredNonClustered;
            /// <summary>
            /// Stored as a tri-state flag rather than a keyword node, matching the bool? parameter
            /// of Copy.
            /// </summary>
            bool? columnstore;
            Member<SqlName> indexName;
            Member<SqlIndexDefinition> indexDefinition;
            /// <summary>
            /// Plain sequence value; it is used only when no IndexOptionBuilder has been created.
            /// </summary>
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlCreateIndexOption> indexOption;
            /// <summary>
            /// Created on demand by IndexOptionBuilder; when present, its result replaces the plain
            /// indexOption sequence at build time.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlCreateIndexOption> indexOptionBuilder;

            /// <summary>
            /// With no origin every member starts empty, and the build then needs at least
            /// IndexDefinition to be set.
            /// </summary>
            public Builder(TSqlCreateIndex origin = null)
                : base(origin)
            {
                // Seeds the members from the origin so that BuildImpl can later copy it while
                // changing only what was edited.
                if (origin != null)
                {
                    if (origin.Properties.HasValue)
                    {
                        properties.Value = origin.Properties.Value;
                    }
                    if (origin.ClusteredNonClustered.HasValue)
                    {
                        clusteredNonClustered.Value = origin.ClusteredNonClustered.Value;
                    }
                    // columnstore becomes true only when the origin has the keyword; otherwise it
                    // stays null, which Copy treats as keeping the origin's value.
                    if (origin.Columnstore.HasValue)
                    {
                        columnstore = origin.Columnstore.HasValue;
                    }
                    if (origin.IndexName.HasValue)
                    {
                        indexName.Value = origin.IndexName.Value;
                    }
                    // Required members are copied without a presence check.
                    indexDefinition.Value = origin.IndexDefinition;
                    indexOption = origin.IndexOption;
                }
            }

            /// <summary>
            /// Matches the node's AstType, so the builder reports the same type id as the node it
            /// builds.
            /// </summary>
            public override int TypeId => TSqlConstants.CreateIndex;

            public SqlCreateIndexProperties Properties
            {
                get { return properties.Value; }
                set { properties.SetValue(value, this); }
            }
            /// <summary>
            /// Returns a typed child builder for Properties; once set, its Build result wins over
            /// the stored value in BuildImpl.
            /// </summary>
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateIndexProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlCreateIndexProperties, TNode, TBuilder>(factory, ref properties);
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateIndexProperties
                => properties.SetBuilder(builder, this);
            /// <summary>
            /// Gives a proxy bound to the properties field by reference, so edits through the proxy
            /// land in this builder.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlCreateIndexProperties> GetPropertiesSlot() => CreateMemberProxy<Builder, SqlCreateIndexProperties>(this, x => ref x.properties);
            public TSqlClusteredNonClusteredKeyword ClusteredNonClustered
            {
                get { return clusteredNonClustered.Value; }
                set { clusteredNonClustered.SetValue(value, this); }
            }
            public TBuilder GetClusteredNonClusteredBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlClusteredNonClusteredKeyword where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<TSqlClusteredNonClusteredKeyword, TNode, TBuilder>(factory, ref clusteredNonClustered);
            public void SetClusteredNonClusteredBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlClusteredNonClusteredKeyword
                => clusteredNonClustered.SetBuilder(builder, this);
            /// <summary>
            /// Proxy over the clusteredNonClustered field, working the same way as
            /// GetPropertiesSlot.
            /// </summary>
            public MemberProxy<TSqlClusteredNonClusteredKeyword> GetClusteredNonClusteredSlot() => CreateMemberProxy<Builder, TSqlClusteredNonClusteredKeyword>(this, x => ref x.clusteredNonClustered);
            public bool? Columnstore
            {
                get { return columnstore; }
                // Setting null here means keep the origin's keyword when copying, not remove it;
                // false removes it.
                set
                {
                    columnstore = value;
                    // Marks the builder changed, since a plain bool? field has no Member wrapper
                    // to track edits.
                    SetModified();
                }
            }
            public SqlName IndexName
            {
                get { return indexName.Value; }
                set { indexName.SetValue(value, this); }
            }
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => indexName.SetBuilder(builder, this);
            /// <summary>
            /// Proxy over the indexName field, working the same way as the other slot getters.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIndexNameSlot() => CreateMemberProxy<Builder, SqlName>(this, x => ref x.indexName);
            public SqlIndexDefinition IndexDefinition
            {
                get { return indexDefinition.Value; }
                // Rejects null because IndexDefinition is a required child of the node.
                set { indexDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexDefinition value can't be null."), this); }
            }
            public TBuilder GetIndexDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIndexDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlIndexDefinition, TNode, TBuilder>(factory, ref indexDefinition);
            public void SetIndexDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIndexDefinition
                => indexDefinition.SetBuilder(builder, this);
            /// <summary>
            /// Proxy over the indexDefinition field, for editing it from outside the builder.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlIndexDefinition> GetIndexDefinitionSlot() => CreateMemberProxy<Builder, SqlIndexDefinition>(this, x => ref x.indexDefinition);

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlCreateIndexOption> IndexOptionBuilder
            {
                // Built lazily from the current sequence, so later edits go through the builder
                // instead of the stored sequence.
                get { return indexOptionBuilder ?? (indexOptionBuilder = this.CreateSequenceBuilder(this.indexOption)); }
            }

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlCreateIndexOption> IndexOption
            {
                get { return indexOption; }
                // Assigning a new sequence drops any existing sequence builder, so the new value
                // is not overridden at build time.
                set
                {
                    indexOption = value;
                    SetModified();
                    indexOptionBuilder = null;
                }
            }

            /// <summary>
            /// For each member, a child builder's result wins over the stored value; with an origin
            /// the node is copied, otherwise a new one is emitted.
            /// </summary>
            protected override TSqlCreateIndex BuildImpl()
            {
                // Copy keeps the origin's Create, Index and On keywords and passes the copy
                // tracker token along.
                if (Origin != null)
                {
                    return Origin.Copy(
                        properties: Option.New(properties.Builder?.Build() ?? properties.Value),
                        clusteredNonClustered: Option.New(clusteredNonClustered.Builder?.Build() ?? clusteredNonClustered.Value),
                        columnstore: columnstore,
                        indexName: Option.New(indexName.Builder?.Build() ?? indexName.Value),
                        indexDefinition: indexDefinition.GetValue(),
                        indexOption: indexOptionBuilder?.Build() ?? indexOption,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin a missing required member surfaces as ArgumentNullException
                // from the emit call.
                try
                {
                    return TSqlEmit.Instance.CreateIndex(indexDefinition: indexDefinition.GetValue(),
                        properties: properties.Builder?.Build() ?? properties.Value,
                        clusteredNonClustered: clusteredNonClustered.Builder?.Build() ?? clusteredNonClustered.Value,
                        columnstore: columnstore,
                        indexName: indexName.Builder?.Build() ?? indexName.Value,
                        indexOption: indexOptionBuilder?.Build() ?? indexOption, this.Comments)
                    ;
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Serialization key for this node type, returned by Serializer.Key; the new modifier hides
        /// the base class constant.
        /// </summary>
        private new const long uniqueKey = 639276723842140673L;
    }
}
