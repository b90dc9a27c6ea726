namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;

    [Category("DDL", true, false)]
    [GrammarElement("CREATE EXTERNAL TABLE", true, false)]
    public partial class SqlCreateExternalTable : SqlCreateTable, ISqlCreateExternalTable
    {
        public const string NodeName = "CreateExternalTable";
        /// <summary>
        /// Returns the contents source's value; whether an empty Option throws depends on
        /// Option.Value.
        /// </summary>
        public ISqlTableContentsSource GetColumnsList  => TableContentsSource.Value;
        public override ElementKind GetElementKind() => ElementKind.CreateExternalTable;
        public override string CodeUnitCategory => "EXTERNAL TABLE";
    }

#region Compound
    partial class SqlCreateExternalTable
    {
        static NodeFactory factory;
        /// <summary>
        /// The serializer key identifies this node type in serialized data; it must stay stable and
        /// distinct from other serializers' keys.
        /// </summary>
        const long uniqueKey = 639276723485384978L;
        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions)
            :this(MemberValidation(tableStart, tableName, propertiesOptions, createTableOptions) ? tableStart : null, tableName, propertiesOptions, tableContentsSource, createTableOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Sequence<ISqlCreateTableOption> createTableOptions)
        {
            // Only the first null member is reported, checked in the order TableStart, TableName,
            // PropertiesOptions, CreateTableOptions. TableContentsSource is an Option and is not
            // checked.
            string name = tableStart is null ? "TableStart" : tableName is null ? "TableName" : propertiesOptions is null ? "PropertiesOptions" : createTableOptions is null ? "CreateTableOptions" : null;
            if(name != null)
                throw new ArgumentNullException(name, "SqlCreateExternalTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; it skips
        /// validation and is used by deserialization and the public path once checks have passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, int __filler)
            :base(tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SqlCreateExternalTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(tableStart, tableName, propertiesOptions, createTableOptions) ? tableStart : null, tableName, propertiesOptions, tableContentsSource, createTableOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTable(ref LocationInfo locationInfo, ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions)
            :base(ref locationInfo, tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateExternalTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passing true to the base marks this as an error node; the factory uses it for nodes with
        /// a location but no parsed members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateExternalTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlCreateExternalTable(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateExternalTable;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the member order used by WriteChildren, CreateObject and
            // Replace; SlotCount is 5, so indexes 0 through 4 are the only valid ones.
            switch (index)
            {
                case 0: return slot.Fill(TableStart);
                case 1: return slot.Fill(TableName);
                case 2: return PropertiesOptions.Fill(ref slot);
                case 3: return TableContentsSource.Fill(ref slot);
                case 4: return CreateTableOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlCreateExternalTable, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTable CopyCreateTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource>? tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ICopyTrackerTokenSource trackerTokenSource)
            =>Copy(tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SqlCreateExternalTable Copy(ISqlCreateTableStart tableStart = null, SqlName tableName = null, Sequence<ISqlCreateTableProperty> propertiesOptions = null, Option<ISqlTableContentsSource>? tableContentsSource = default, Sequence<ISqlCreateTableOption> createTableOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments mean "keep the current member", so Copy cannot set a required member
            // to null. The contents source is a nullable Option: default keeps the existing one,
            // while any supplied Option, even an empty one, replaces it.
            var copy = SqlEmit.Instance.CreateCreateExternalTable(tableStart ?? TableStart, tableName ?? TableName, propertiesOptions ?? PropertiesOptions, tableContentsSource.HasValue ? tableContentsSource.Value : TableContentsSource, createTableOptions ?? CreateTableOptions);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            =>  SqlEmit.Instance.CreateCreateExternalTable(ctx.Apply(TableStart), ctx.Apply(TableName), ctx.Apply(PropertiesOptions), ctx.Apply(TableContentsSource), ctx.Apply(CreateTableOptions));

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<SqlCreateExternalTable, Builder>
        {
            protected override SqlCreateExternalTable CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateExternalTable(ref location);
            }

            protected override SqlCreateExternalTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateExternalTable(text);
            }

            public override Builder CreateBuilder(SqlCreateExternalTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework finds it
        /// without an explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateExternalTable>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Children are written in a fixed order that CreateObject reads back in the same
            /// order; changing one without the other breaks stored data.
            /// </summary>
            protected override void WriteChildren(SqlCreateExternalTable node, SerializerContext ctx)
            {
                ctx.Write(node.TableStart);
                ctx.Write(node.TableName);
                node.PropertiesOptions.Serialize(ctx);
                node.TableContentsSource.Serialize(ctx);
                node.CreateTableOptions.Serialize(ctx);
            }

            protected override SqlCreateExternalTable CreateObject(SerializerContext ctx)
            {
                // Deserialization calls the unvalidated constructor, so stored nodes are rebuilt
                // without the null-member checks.
                return new SqlCreateExternalTable(
                    (ISqlCreateTableStart)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Sequence<ISqlCreateTableProperty>.Read(ctx),
                    Option<ISqlTableContentsSource>.Read(ctx),
                    Sequence<ISqlCreateTableOption>.Read(ctx),
                    0 //filler
                );
            }
        }
    }
#endregion Compound

#region Builder
    partial class SqlCreateExternalTable
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCreateExternalTable>
        {
            Member<ISqlCreateTableStart> tableStart;
            Member<SqlName> tableName;
            Sequence<ISqlCreateTableProperty> propertiesOptions;
            SequenceBuilder<ISqlCreateTableProperty> propertiesOptionsBuilder;
            Member<ISqlTableContentsSource> tableContentsSource;
            Sequence<ISqlCreateTableOption> createTableOptions;
            SequenceBuilder<ISqlCreateTableOption> createTableOptionsBuilder;
            public Builder(SqlCreateExternalTable origin = null)
                :base(origin)
            {
                // A null origin leaves every member unset, so a new node needs TableStart and
                // TableName set before Build succeeds.
                if (!(origin is null))
                {
                    tableStart.Value = origin.TableStart;
                    tableName.Value = origin.TableName;
                    propertiesOptions = origin.PropertiesOptions;
                    // An absent contents source leaves the member unset instead of storing null.
                    if(origin.TableContentsSource.HasValue)
                        tableContentsSource.Value = origin.TableContentsSource.Value;
                    createTableOptions = origin.CreateTableOptions;
                }
            }

            public override int TypeId => SqlConstants.CreateExternalTable;
            public ISqlCreateTableStart TableStart
            {
                get => tableStart.Value;
                // TableStart and TableName reject null on set; TableContentsSource accepts null
                // because it is optional.
                set => tableStart.SetValue(value ?? throw new ArgumentNullException(nameof(value),"TableStart value can't be null."), this);
            }

            public TBuilder GetTableStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlCreateTableStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableStart);
            }

            public void SetTableStartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlCreateTableStart
                => tableStart.SetBuilder(builder, this);

            public MemberProxy<ISqlCreateTableStart> GetTableStartSlot()
                => CreateMemberProxy(this, static b => ref b.tableStart);
            public SqlName TableName
            {
                get => tableName.Value;
                set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value),"TableName value can't be null."), this);
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => tableName.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetTableNameSlot()
                => CreateMemberProxy(this, static b => ref b.tableName);

            /// <summary>
            ///Sequence of: CreateTableProperty*
            ///<remarks>This is a sequence of AST nodes, it also provides a builder of sequences and sub builders to those childs.</remarks> 
            ///<remarks> This sequence MUST NOT Be Null </remarks>
            /// </summary>
            public SequenceBuilder<ISqlCreateTableProperty> PropertiesOptionsBuilder => propertiesOptionsBuilder ?? (propertiesOptionsBuilder = CreateSequenceBuilder(propertiesOptions));
            /// <summary>
            ///Sequence of: CreateTableProperty*
            ///<remarks>This is a sequence of AST nodes.</remarks> 
            ///<remarks> This sequence MUST NOT Be Null </remarks>
            /// </summary>
            public Sequence<ISqlCreateTableProperty> PropertiesOptions
            {
                // Assigning a new sequence drops any cached sequence builder, so later edits start
                // from the assigned value and the old builder's changes are discarded.
                get => propertiesOptions; set
                {
                    propertiesOptions = value;
                    SetModified();
                    propertiesOptionsBuilder = null;
                }
            }
            public ISqlTableContentsSource TableContentsSource
            {
                get => tableContentsSource.Value;
                set => tableContentsSource.SetValue(value, this);
            }

            public TBuilder GetTableContentsSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlTableContentsSource
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableContentsSource);
            }

            public void SetTableContentsSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlTableContentsSource
                => tableContentsSource.SetBuilder(builder, this);

            public MemberProxy<ISqlTableContentsSource> GetTableContentsSourceSlot()
                => CreateMemberProxy(this, static b => ref b.tableContentsSource);
            /// <summary>
            ///Sequence of: CreateTableOption*
            ///<remarks>This is a sequence of AST nodes, it also provides a builder of sequences and sub builders to those childs.</remarks> 
            ///<remarks> This sequence MUST NOT Be Null </remarks>
            /// </summary>
            public SequenceBuilder<ISqlCreateTableOption> CreateTableOptionsBuilder => createTableOptionsBuilder ?? (createTableOptionsBuilder = CreateSequenceBuilder(createTableOptions));
            /// <summary>
            ///Sequence of: CreateTableOption*
            ///<remarks>This is a sequence of AST nodes.</remarks> 
            ///<remarks> This sequence MUST NOT Be Null </remarks>
            /// </summary>
            public Sequence<ISqlCreateTableOption> CreateTableOptions
            {
                // Same rule as PropertiesOptions: assigning resets the cached builder and marks
                // the builder modified.
                get => createTableOptions; set
                {
                    createTableOptions = value;
                    SetModified();
                    createTableOptionsBuilder = null;
                }
            }

            protected override SqlCreateExternalTable BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy so the copy is tracked with
                // CopyTrackerToken; without one, a fresh node is emitted.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        tableStart.GetValue(),
                        tableName.GetValue(),
                        propertiesOptionsBuilder?.Build() ?? propertiesOptions,
                        Option.New(tableContentsSource.Builder?.Build() ?? tableContentsSource.Value),
                        createTableOptionsBuilder?.Build() ?? createTableOptions,
                        CopyTrackerToken
                    );
                }
                // Missing required members come back from the factory as ArgumentNullException;
                // the catch turns them into the builder's missing-member error.
                try
                {
                    return SqlEmit.Instance.CreateExternalTable(
                        tableStart.GetValue(),
                        tableName.GetValue(),
                        propertiesOptionsBuilder?.Build() ?? propertiesOptions,
                        tableContentsSource.Builder?.Build() ?? tableContentsSource.Value,
                        createTableOptionsBuilder?.Build() ?? createTableOptions
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
#endregion Builder
    }
}
