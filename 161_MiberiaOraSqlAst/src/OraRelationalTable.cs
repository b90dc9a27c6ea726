/*
 * Defines an AST node for a relational table definition: a parenthesized, comma-separated list of
 * table elements followed by six optional clauses. The internal constructors null-check the three
 * required members (Lpar, TableElements, Rpar) and then chain to protected constructors, which
 * hand those members to the base class and store the optional clauses. The node exposes nine
 * children through GetSlot in a fixed order, and the Serializer writes and reads them in that same
 * order, so the two orders must stay aligned. New versions of a node come from Copy, from Replace,
 * or from the nested Builder, which goes through Copy when it has an origin and through OraEmit
 * when it does not. NodeFactory produces error nodes and builders, and each instance constructor
 * reads the static InitToken, which the static constructor copies from OraLanguageServices.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// The node adds six optional clauses to the bracketed element list that it inherits from
    /// SqlTableElementList.
    /// </summary>
    public class OraRelationalTable :
        SqlTableElementList,
        IOraAst
    {
        #region Fields

        /// <summary>
        /// The six optional clauses are readonly and are assigned only in the two protected member
        /// constructors. The error and text constructors leave them at their default values.
        /// </summary>
        public readonly Option<OraBlockchainTableClause> BlockchainClause;
        public readonly Option<OraRelationalTableDefaultCollation> DefaultCollation;
        public readonly Option<OraTableOnCommitDefinition> OnCommitDefinition;
        public readonly Option<OraTableOnCommitRows> OnCommitRows;
        public readonly Option<OraUsageQueue> UsageQueue;
        public readonly Option<OraPhysicalAndTableProperties> Properties;

        #endregion
        #region Constructor

        /// <summary>
        /// The null check runs inside the argument list of the chained call, so it throws before
        /// any base constructor runs. The "? lpar : null" branch can only yield lpar, because
        /// MemberValidation either returns true or throws. The trailing 0 picks the protected
        /// overload that takes __filler.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRelationalTable(
            SqlPunctuator lpar,
            Sequence<ISqlTableElement, SqlComma> tableElements,
            SqlPunctuator rpar,
            Option<OraBlockchainTableClause> blockchainClause,
            Option<OraRelationalTableDefaultCollation> defaultCollation,
            Option<OraTableOnCommitDefinition> onCommitDefinition,
            Option<OraTableOnCommitRows> onCommitRows,
            Option<OraUsageQueue> usageQueue,
            Option<OraPhysicalAndTableProperties> properties
        ) :
            this (
                MemberValidation(
                    lpar,
                    tableElements,
                    rpar) ? lpar : null,
                tableElements,
                rpar,
                blockchainClause,
                defaultCollation,
                onCommitDefinition,
                onCommitRows,
                usageQueue,
                properties,
                0
            )
        {
        }
        /// <summary>
        /// Checks the required members in the order Lpar, TableElements, Rpar and names only the
        /// first one that is null. For example, if lpar is set and both tableElements and rpar are
        /// null, the exception names "TableElements". None of the optional clauses is checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlPunctuator lpar,
            Sequence<ISqlTableElement, SqlComma> tableElements,
            SqlPunctuator rpar)
        {
            // The chained conditional yields the name of the first null argument, or null when all
            // three are present.
            var argumentNullTerm =
                lpar == null ? "Lpar" :
                tableElements == null ? "TableElements" :
                rpar == null ? "Rpar" :
                null;
            if (argumentNullTerm != null)
                throw new System.ArgumentNullException(argumentNullTerm, "OraRelationalTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this overload a signature distinct from the internal
        /// constructor with the same members. This overload skips MemberValidation, so callers such
        /// as Serializer.CreateObject get no null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        OraRelationalTable(
            SqlPunctuator lpar,
            Sequence<ISqlTableElement, SqlComma> tableElements,
            SqlPunctuator rpar,
            Option<OraBlockchainTableClause> blockchainClause,
            Option<OraRelationalTableDefaultCollation> defaultCollation,
            Option<OraTableOnCommitDefinition> onCommitDefinition,
            Option<OraTableOnCommitRows> onCommitRows,
            Option<OraUsageQueue> usageQueue,
            Option<OraPhysicalAndTableProperties> properties,
            int __filler
        ) :
            base (
                lpar,
                tableElements,
                rpar,
                0)
        {
            // The read is discarded. Each instance constructor reads the static InitToken, which
            // the static constructor set.
            _ = InitToken;
            // The clauses are stored as passed, with no checks on the Option values.
            this.BlockchainClause = blockchainClause;
            this.DefaultCollation = defaultCollation;
            this.OnCommitDefinition = onCommitDefinition;
            this.OnCommitRows = onCommitRows;
            this.UsageQueue = usageQueue;
            this.Properties = properties;
        }

        /// <summary>
        /// Runs the same validation as the location-free internal constructor, then passes the
        /// location by ref through to the protected overload and the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRelationalTable(
            SqlPunctuator lpar,
            Sequence<ISqlTableElement, SqlComma> tableElements,
            SqlPunctuator rpar,
            Option<OraBlockchainTableClause> blockchainClause,
            Option<OraRelationalTableDefaultCollation> defaultCollation,
            Option<OraTableOnCommitDefinition> onCommitDefinition,
            Option<OraTableOnCommitRows> onCommitRows,
            Option<OraUsageQueue> usageQueue,
            Option<OraPhysicalAndTableProperties> properties,
            ref LocationInfo locationInfo
        ) :
            this (
                ref locationInfo,
                MemberValidation(
                    lpar,
                    tableElements,
                    rpar) ? lpar : null,
                tableElements,
                rpar,
                blockchainClause,
                defaultCollation,
                onCommitDefinition,
                onCommitRows,
                usageQueue,
                properties)
        {
        }

        /// <summary>
        /// Unlike the internal overload above, this one performs no validation. The base class
        /// receives the location together with the three required members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        OraRelationalTable(
            ref LocationInfo locationInfo,
            SqlPunctuator lpar,
            Sequence<ISqlTableElement, SqlComma> tableElements,
            SqlPunctuator rpar,
            Option<OraBlockchainTableClause> blockchainClause,
            Option<OraRelationalTableDefaultCollation> defaultCollation,
            Option<OraTableOnCommitDefinition> onCommitDefinition,
            Option<OraTableOnCommitRows> onCommitRows,
            Option<OraUsageQueue> usageQueue,
            Option<OraPhysicalAndTableProperties> properties
        ) :
            base (
                ref locationInfo,
                lpar,
                tableElements,
                rpar)
        {
            _ = InitToken;
            this.BlockchainClause = blockchainClause;
            this.DefaultCollation = defaultCollation;
            this.OnCommitDefinition = onCommitDefinition;
            this.OnCommitRows = onCommitRows;
            this.UsageQueue = usageQueue;
            this.Properties = properties;
        }

        /// <summary>
        /// Builds a node from a location and an error flag only. All six optional clause fields
        /// keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected 
        OraRelationalTable(
            ref LocationInfo locationInfo,
            bool isError) :
            base(
                ref locationInfo,
                isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses this constructor to wrap raw
        /// text as a node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal 
        OraRelationalTable(Sequence<PlainAtom> text) :
            base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always passes isError: true. NodeFactory.CreateErrorNode(ref LocationInfo) uses this
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal 
        OraRelationalTable(
            ref LocationInfo locationInfo) :
            base(
                ref locationInfo,
                isError: true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single PlainAtom. As with the other non-member constructors, no optional clause
        /// is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        OraRelationalTable(PlainAtom node) :
            base(
                node)
        {
            _ = InitToken;
        }

        #endregion
        #region Factory

        /// <summary>
        /// Builder.TypeId returns the same OraConstants.RelationalTable value, so the node and its
        /// builder report one type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        override int AstType
        {
            get
            {
                return OraConstants.RelationalTable;
            }
        }
        /// <summary>
        /// Maps indexes 0 to 8 onto the children in source order: Lpar, TableElements, Rpar, then
        /// the six clauses. The punctuators are filled through slot.Fill, while the sequence and
        /// each Option fill the slot themselves. Any other index, such as 9 or -1, throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return this.TableElements.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                case 3:
                    return this.BlockchainClause.Fill(ref slot);
                case 4:
                    return this.DefaultCollation.Fill(ref slot);
                case 5:
                    return this.OnCommitDefinition.Fill(ref slot);
                case 6:
                    return this.OnCommitRows.Fill(ref slot);
                case 7:
                    return this.UsageQueue.Fill(ref slot);
                case 8:
                    return this.Properties.Fill(ref slot);
                default:
                    throw new System.ArgumentException(
                        "Index out of bounds");
            }
        }
        /// <summary>
        /// The count is 3 required members plus 6 optional clauses. It must equal the number of
        /// cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected
        override int SlotCount
        {
            get
            {
                return 9;
            }
        }
        /// <summary>
        /// The factory is created on first access and then cached in the static field factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraRelationalTable, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// The nullable Option parameters separate "not given" from "given". A null argument keeps
        /// this node's clause, while a supplied empty Option replaces it. For example,
        /// Copy(usageQueue: someEmptyOption) changes only UsageQueue. tableElements uses plain
        /// null-coalescing, so passing null keeps the current list, and Lpar and Rpar are always
        /// reused from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRelationalTable
        Copy(Sequence<ISqlTableElement, SqlComma> tableElements = null, Option<OraBlockchainTableClause>? blockchainClause = null, Option<OraRelationalTableDefaultCollation>? defaultCollation = null, Option<OraTableOnCommitDefinition>? onCommitDefinition = null, Option<OraTableOnCommitRows>? onCommitRows = null, Option<OraUsageQueue>? usageQueue = null, Option<OraPhysicalAndTableProperties>? properties = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nine arguments are passed in slot order.
            var @this = OraEmit.Instance.CreateRelationalTable(
                Lpar,
                tableElements ?? this.TableElements,
                Rpar,
                blockchainClause.HasValue ? blockchainClause.Value : this.BlockchainClause,
                defaultCollation.HasValue ? defaultCollation.Value : this.DefaultCollation,
                onCommitDefinition.HasValue ? onCommitDefinition.Value : this.OnCommitDefinition,
                onCommitRows.HasValue ? onCommitRows.Value : this.OnCommitRows,
                usageQueue.HasValue ? usageQueue.Value : this.UsageQueue,
                properties.HasValue ? properties.Value : this.Properties);
            // Links the new node to this one, using trackerTokenSource, which defaults to null.
            this.TrackCopy(@this, trackerTokenSource);
            return @this;
        }
            /// <summary>
            /// Applies the replacer context to each of the nine children in slot order, then
            /// rebuilds the node through OraEmit with the results.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected
            override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
            {
                return OraEmit.Instance.CreateRelationalTable(ctx.Apply(Lpar), ctx.Apply(TableElements), ctx.Apply(Rpar), ctx.Apply(BlockchainClause), ctx.Apply(DefaultCollation), ctx.Apply(OnCommitDefinition), ctx.Apply(OnCommitRows), ctx.Apply(UsageQueue), ctx.Apply(Properties));
            }

        /// <summary>
        /// Ties the node to the Oracle language services singleton rather than the base SQL
        /// services.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        /// <summary>
        /// NodeFactory maps the factory's two error-node hooks onto the error constructors and
        /// creates builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraRelationalTable, Builder>
        {
            protected override OraRelationalTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraRelationalTable(ref location);
            }
            protected override OraRelationalTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRelationalTable(text);
            }
            public override OraRelationalTable.Builder CreateBuilder(OraRelationalTable node)
            {
                return new OraRelationalTable.Builder(node);
            }
        }

        #endregion
        #region Serialization

        /// <summary>
        /// The class is exported through MEF as an ISerializerDelegate. Key identifies the format
        /// with the constant uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRelationalTable>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: the three required
            /// members first, then the six clauses.
            /// </summary>
            protected override void WriteChildren(
                OraRelationalTable node,
                SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.TableElements.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.BlockchainClause.Serialize(ctx);
                node.DefaultCollation.Serialize(ctx);
                node.OnCommitDefinition.Serialize(ctx);
                node.OnCommitRows.Serialize(ctx);
                node.UsageQueue.Serialize(ctx);
                node.Properties.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in the order they were written and calls the unvalidated
            /// protected constructor (trailing 0), so the stream is not null-checked. A punctuator
            /// slot holding another reference type makes the cast throw InvalidCastException.
            /// </summary>
            protected override OraRelationalTable
            CreateObject(
                SerializerContext ctx)
            {
                return new OraRelationalTable(
                    (SqlPunctuator) ctx.Read(),
                    Sequence<ISqlTableElement, SqlComma>.Read(ctx),
                    (SqlPunctuator) ctx.Read(),
                    Option<OraBlockchainTableClause>.Read(ctx),
                    Option<OraRelationalTableDefaultCollation>.Read(ctx),
                    Option<OraTableOnCommitDefinition>.Read(ctx),
                    Option<OraTableOnCommitRows>.Read(ctx),
                    Option<OraUsageQueue>.Read(ctx),
                    Option<OraPhysicalAndTableProperties>.Read(ctx),
                    0
                );
            }
        }
        #endregion
        #region Builder

        /// <summary>
        /// The builder is a mutable collector for a node. Each optional clause is held in a
        /// BaseBuilder.Member, which can carry either a value or a nested builder. In BuildImpl, a
        /// nested builder's output takes precedence over the stored value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : 
            CompoundBuilder<OraRelationalTable>
        {
            /// <summary>
            /// tableElements holds the finished list that was assigned or copied from the origin.
            /// </summary>
            private Sequence<ISqlTableElement, SqlComma> tableElements;
            /// <summary>
            /// tableElementsBuilder is created lazily. When it is non-null, BuildImpl uses its
            /// output instead of tableElements.
            /// </summary>
            private SequenceBuilder<ISqlTableElement, SqlComma> tableElementsBuilder;
            private BaseBuilder.Member<OraBlockchainTableClause> blockchainClause;
            private BaseBuilder.Member<OraRelationalTableDefaultCollation> defaultCollation;
            private BaseBuilder.Member<OraTableOnCommitDefinition> onCommitDefinition;
            private BaseBuilder.Member<OraTableOnCommitRows> onCommitRows;
            private BaseBuilder.Member<OraUsageQueue> usageQueue;
            private BaseBuilder.Member<OraPhysicalAndTableProperties> properties;
            /// <summary>
            /// Copies the origin's element list and each clause that has a value. Clauses without a
            /// value leave their Member at default. Lpar and Rpar are not stored, because BuildImpl
            /// takes them from Origin through Copy.
            /// </summary>
            public Builder(OraRelationalTable origin = null) : base(origin)
            {
                if( origin != null )
                {
                    tableElements = origin.TableElements;
                    if( origin.BlockchainClause.HasValue )
                    {
                        blockchainClause.Value = origin.BlockchainClause.Value;
                    }
                    if( origin.DefaultCollation.HasValue )
                    {
                        defaultCollation.Value = origin.DefaultCollation.Value;
                    }
                    if( origin.OnCommitDefinition.HasValue )
                    {
                        onCommitDefinition.Value = origin.OnCommitDefinition.Value;
                    }
                    if( origin.OnCommitRows.HasValue )
                    {
                        onCommitRows.Value = origin.OnCommitRows.Value;
                    }
                    if( origin.UsageQueue.HasValue )
                    {
                        usageQueue.Value = origin.UsageQueue.Value;
                    }
                    if( origin.Properties.HasValue )
                    {
                        properties.Value = origin.Properties.Value;
                    }
                }
            }
            public override int TypeId { get { return OraConstants.RelationalTable; } }
            public SequenceBuilder<ISqlTableElement, SqlComma> TableElementsBuilder
            {
                get
                { 
                    // The sequence builder is seeded with the current tableElements on first
                    // access and then reused.
                    return tableElementsBuilder ?? (tableElementsBuilder = CreateSequenceBuilder(tableElements));
                }
            }
            public Sequence<ISqlTableElement, SqlComma> TableElements
                    {
                        get
                        {
                            return tableElements;
                        }
                set
                {
                    // Assigning a list marks the builder modified and drops any sequence builder.
                    // Otherwise a stale builder's output would override the new list in BuildImpl.
                    tableElements = value;
                    SetModified();
                    tableElementsBuilder = null;
                }
            }
            /// <summary>
            /// The same pattern repeats for all six clauses. A property reads or writes the value,
            /// Get...Builder obtains a typed nested builder through a factory, Set...Builder
            /// installs one, and Get...Slot returns a proxy to the member.
            /// </summary>
            public OraBlockchainTableClause BlockchainClause
            {
                get
                {
                    return blockchainClause.Value;
                }
                set
                {
                    // The clause is set through the Member, with this builder passed in, rather
                    // than by assigning the field.
                    blockchainClause.SetValue(value, this);
                }
            }
            public TBuilder GetBlockchainClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraBlockchainTableClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The Member is passed by ref so that GetBuilder can store the nested builder it
                // returns in this field.
                return GetBuilder<OraBlockchainTableClause, TNode, TBuilder>(factory, ref blockchainClause);
            }
            public void SetBlockchainClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraBlockchainTableClause
            {
                blockchainClause.SetBuilder(builder, this);
            }
            public MemberProxy<OraBlockchainTableClause> GetBlockchainClauseSlot()
            {
                // The lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own member rather than a copy.
                return CreateMemberProxy(this, (builder) => ref builder.blockchainClause);
            }
            public OraRelationalTableDefaultCollation DefaultCollation
            {
                get
                {
                    return defaultCollation.Value;
                }
                set
                {
                    defaultCollation.SetValue(value, this);
                }
            }
            public TBuilder GetDefaultCollationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraRelationalTableDefaultCollation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same ref-passing as GetBlockchainClauseBuilder, applied to the collation member.
                return GetBuilder<OraRelationalTableDefaultCollation, TNode, TBuilder>(factory, ref defaultCollation);
            }
            public void SetDefaultCollationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRelationalTableDefaultCollation
            {
                defaultCollation.SetBuilder(builder, this);
            }
            public MemberProxy<OraRelationalTableDefaultCollation> GetDefaultCollationSlot()
            {
                // Same ref-returning proxy pattern as for the blockchain clause.
                return CreateMemberProxy(this, (builder) => ref builder.defaultCollation);
            }
            public OraTableOnCommitDefinition OnCommitDefinition
            {
                get
                {
                    return onCommitDefinition.Value;
                }
                set
                {
                    onCommitDefinition.SetValue(value, this);
                }
            }
            public TBuilder GetOnCommitDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableOnCommitDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same ref-passing pattern, applied to the on-commit definition member.
                return GetBuilder<OraTableOnCommitDefinition, TNode, TBuilder>(factory, ref onCommitDefinition);
            }
            public void SetOnCommitDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOnCommitDefinition
            {
                onCommitDefinition.SetBuilder(builder, this);
            }
            public MemberProxy<OraTableOnCommitDefinition> GetOnCommitDefinitionSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.onCommitDefinition);
            }
            public OraTableOnCommitRows OnCommitRows
            {
                get
                {
                    return onCommitRows.Value;
                }
                set
                {
                    onCommitRows.SetValue(value, this);
                }
            }
            public TBuilder GetOnCommitRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableOnCommitRows
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same ref-passing pattern, applied to the on-commit rows member.
                return GetBuilder<OraTableOnCommitRows, TNode, TBuilder>(factory, ref onCommitRows);
            }
            public void SetOnCommitRowsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOnCommitRows
            {
                onCommitRows.SetBuilder(builder, this);
            }
            public MemberProxy<OraTableOnCommitRows> GetOnCommitRowsSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.onCommitRows);
            }
            public OraUsageQueue UsageQueue
            {
                get
                {
                    return usageQueue.Value;
                }
                set
                {
                    usageQueue.SetValue(value, this);
                }
            }
            public TBuilder GetUsageQueueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraUsageQueue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same ref-passing pattern, applied to the usage queue member.
                return GetBuilder<OraUsageQueue, TNode, TBuilder>(factory, ref usageQueue);
            }
            public void SetUsageQueueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUsageQueue
            {
                usageQueue.SetBuilder(builder, this);
            }
            public MemberProxy<OraUsageQueue> GetUsageQueueSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.usageQueue);
            }
            public OraPhysicalAndTableProperties Properties
            {
                get
                {
                    return properties.Value;
                }
                set
                {
                    properties.SetValue(value, this);
                }
            }
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPhysicalAndTableProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same ref-passing pattern, applied to the properties member.
                return GetBuilder<OraPhysicalAndTableProperties, TNode, TBuilder>(factory, ref properties);
            }
            /// <summary>
            /// Of the six clauses, only Properties has a parameterless shortcut. It uses
            /// OraPhysicalAndTableProperties.Factory.
            /// </summary>
            public OraPhysicalAndTableProperties.Builder GetPropertiesBuilder()
            {
                return GetPropertiesBuilder(OraPhysicalAndTableProperties.Factory);
            }
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPhysicalAndTableProperties
            {
                properties.SetBuilder(builder, this);
            }
            public MemberProxy<OraPhysicalAndTableProperties> GetPropertiesSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.properties);
            }
            /// <summary>
            /// Chooses between two paths. With an origin, every clause is wrapped in Option.New, so
            /// Copy always receives an explicit argument and uses it instead of the origin's
            /// clause; the punctuators and comments come from the origin. Without an origin,
            /// OraEmit builds the node from the raw values plus the builder's Comments.
            /// </summary>
            protected override OraRelationalTable BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                    tableElementsBuilder?.Build() ?? tableElements,
                    Option.New(blockchainClause.Builder?.Build() ?? blockchainClause.Value),
                    Option.New(defaultCollation.Builder?.Build() ?? defaultCollation.Value),
                    Option.New(onCommitDefinition.Builder?.Build() ?? onCommitDefinition.Value),
                    Option.New(onCommitRows.Builder?.Build() ?? onCommitRows.Value),
                    Option.New(usageQueue.Builder?.Build() ?? usageQueue.Value),
                    Option.New(properties.Builder?.Build() ?? properties.Value), CopyTrackerToken);
                // Only the path without an origin is wrapped, so exceptions from the Copy path
                // propagate unchanged.
                try
                {
                    return OraEmit.Instance.RelationalTable(
                        tableElementsBuilder?.Build() ?? tableElements,
                        blockchainClause.Builder?.Build() ?? blockchainClause.Value,
                        defaultCollation.Builder?.Build() ?? defaultCollation.Value,
                        onCommitDefinition.Builder?.Build() ?? onCommitDefinition.Value,
                        onCommitRows.Builder?.Build() ?? onCommitRows.Value,
                        usageQueue.Builder?.Build() ?? usageQueue.Value,
                        properties.Builder?.Build() ?? properties.Value,
                        Comments
                    );
                }
                catch (System.ArgumentNullException exc)
                {
                    // Converts the null-argument failure into the builder's own missing-member
                    // exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
            #endregion

        #region NodeVariables
        /// <summary>
        /// NodeName is the node's name as a string constant.
        /// </summary>
        public const string NodeName = "RelationalTable";
        /// <summary>
        /// InitToken is assigned only in the static constructor and is read by every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// factory caches the NodeFactory that the Factory property returns.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        /// <summary>
        /// uniqueKey is returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723778660848L;
        /// <summary>
        /// C# runs the static constructor before the first instance is created or a static member
        /// is used, so InitToken is set before any instance constructor reads it.
        /// </summary>
        static OraRelationalTable()
        {
            InitToken = OraLanguageServices.InitToken;
        }
    }
}
