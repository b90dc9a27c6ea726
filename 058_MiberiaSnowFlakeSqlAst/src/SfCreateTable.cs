/*
 * Defines a create-table node that extends SqlCreateTable with one extra child sequence,
 * OptionsBeforeContents, which sits between the table name and the contents source. The internal
 * constructors run MemberValidation before chaining, so every child they accept is non-null. The
 * error-node constructors and the filler constructor used by deserialization skip that check.
 * GetSlot, the Serializer and Replace all handle the five children in the same fixed order. A
 * changed node comes either from Copy, where a null argument keeps the current child, or from the
 * nested Builder. The Builder tracks each child as a value or a sub-builder and produces a new
 * node in BuildImpl.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCreateTable : SqlCreateTable
    {
        /// <summary>
        /// This is the only child this class adds, and error-node constructors leave it null. Its
        /// place right after TableName matches slot index 2 in GetSlot and its position in
        /// WriteChildren and CreateObject.
        /// </summary>
        [After(nameof(TableName))]
        public readonly Sequence<ISqlCreateTableOption> OptionsBeforeContents;
        public const string NodeName = "CreateTable";
        /// <summary>
        /// The static constructor sets this from SfLanguageServices.InitToken. The constructors
        /// read it and discard the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 638447546719319450L;

        #region Constructors
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// any base constructor executes. It only ever returns true, so tableStart is always passed
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateTable(SqlTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableOption> optionsBeforeContents, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions)
            : this(MemberValidation(tableStart, tableName, optionsBeforeContents, tableContentsSource, createTableOptions) ? tableStart : default(SqlTableStart), tableName, optionsBeforeContents, tableContentsSource, createTableOptions, 0)
        {
        }

        /// <summary>
        /// Checks children in declaration order and throws for the first null one, using its name
        /// as the parameter name. For example, with tableStart set but tableName and
        /// tableContentsSource both null, the exception names "TableName". Returning true lets it
        /// sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableOption> optionsBeforeContents, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions) {
            var dummy = (tableStart == null) ? "TableStart" : (tableName == null) ? "TableName" : (optionsBeforeContents == null) ? "OptionsBeforeContents" : (tableContentsSource == null) ? "TableContentsSource" : (createTableOptions == null) ? "CreateTableOptions" : null;
            if(dummy != null) {
                throw new ArgumentNullException(dummy, "SfCreateTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null checks and ignores the int argument; the validated overload and
        /// Serializer.CreateObject use it. Only OptionsBeforeContents is stored here; the other
        /// four children go to SqlCreateTable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateTable(SqlTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableOption> optionsBeforeContents, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, int __filler)
            : base(tableStart, tableName, tableContentsSource, createTableOptions, 0)
        {
            var _ = SfCreateTable.InitToken;
            OptionsBeforeContents = optionsBeforeContents;
        }

        /// <summary>
        /// Applies the same validation as the location-free overload, then forwards to the
        /// protected location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateTable(SqlTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableOption> optionsBeforeContents, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableStart, tableName, optionsBeforeContents, tableContentsSource, createTableOptions) ? tableStart : default(SqlTableStart), tableName, optionsBeforeContents, tableContentsSource, createTableOptions)
        {
        }

        /// <summary>
        /// Stores the source location together with the children and performs no null checks
        /// itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateTable(ref LocationInfo locationInfo, SqlTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableOption> optionsBeforeContents, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions)
            : base(ref locationInfo, tableStart, tableName, tableContentsSource, createTableOptions)
        {
            var _ = SfCreateTable.InitToken;
            OptionsBeforeContents = optionsBeforeContents;
        }

        /// <summary>
        /// No children are assigned, so OptionsBeforeContents stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = SfCreateTable.InitToken;
        }

        /// <summary>
        /// The factory's text-based CreateErrorNode uses this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateTable(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = SfCreateTable.InitToken;
        }

        /// <summary>
        /// Always passes true as isError. The factory's location-based CreateErrorNode uses this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = SfCreateTable.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfCreateTable(PlainAtom node)
            : base(node)
        {
            var _ = SfCreateTable.InitToken;
        }

        /// <summary>
        /// Copying SfLanguageServices.InitToken forces the static initialization of
        /// SfLanguageServices to happen before this type's own initialization completes.
        /// </summary>
        static SfCreateTable()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #endregion

        #region Children
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The same value is returned by Builder.TypeId, so a node and its builder report
                // the same type id.
                return SfConstants.CreateTable;
            }
        }

        /// <summary>
        /// Maps a child index to a slot: 0 TableStart, 1 TableName, 2 OptionsBeforeContents, 3
        /// TableContentsSource, 4 CreateTableOptions. Sequence children fill the slot through their
        /// own Fill. Any index outside 0 to 4 throws, so this range has to match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0:
                    return slot.Fill(TableStart);
                case 1:
                    return slot.Fill(TableName);
                case 2:
                    return OptionsBeforeContents.Fill(ref slot);
                case 3:
                    return slot.Fill(TableContentsSource);
                case 4:
                    return CreateTableOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot; raising it without adding a case
                // makes the highest index throw.
                return 5;
            }
        }

        #endregion

        #region Factory
        private static SfCreateTableFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfCreateTable, Builder> Factory { get { return factory ?? (factory = new SfCreateTableFactory()); } }

        #region SfCreateTableFactory
        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class SfCreateTableFactory : Factory<SfCreateTable, Builder>
        {
            protected override SfCreateTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateTable(ref location);
            }

            protected override SfCreateTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateTable(text);
            }
            
            public override Builder CreateBuilder(SfCreateTable node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it. WriteChildren
        /// writes the children in slot order and CreateObject reads them back in that order.
        /// Reordering one side alone would make the casts in CreateObject fail or put children in
        /// the wrong members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCreateTable>
        {
            public override long Key { get { return SfCreateTable.uniqueKey; } }
            protected override void WriteChildren(SfCreateTable node, SerializerContext ctx)
            {
                ctx.Write(node.TableStart);
                ctx.Write(node.TableName);
                node.OptionsBeforeContents.Serialize(ctx);
                ctx.Write(node.TableContentsSource);
                node.CreateTableOptions.Serialize(ctx);
            }

            protected override SfCreateTable CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized children pass through no
                // null check.
                return new SfCreateTable((SqlTableStart)ctx.Read(), (SqlName)ctx.Read(), Sequence<ISqlCreateTableOption>.Read(ctx), (ISqlTableContentsSource)ctx.Read(), Sequence<ISqlCreateTableOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Passing null for optionsBeforeContents makes Copy keep this node's current
        /// OptionsBeforeContents, so callers that only know the SqlCreateTable members cannot drop
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTable CopyCreateTable(SqlTableStart tableStart, SqlName tableName, ISqlTableContentsSource tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(tableStart, tableName, null, tableContentsSource, createTableOptions, trackerTokenSource);
        }

        #region Copy
        /// <summary>
        /// Each null argument falls back to this node's current child, so Copy cannot set a child
        /// to null. For example, Copy(tableName: n) yields a node with n and the other four
        /// children unchanged. The new node comes from SfEmit and is then passed to TrackCopy with
        /// the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateTable Copy(
                                    SqlTableStart tableStart = null,
                                    SqlName tableName= null,
                                    Sequence<ISqlCreateTableOption> optionsBeforeContents = null,
                                    ISqlTableContentsSource tableContentsSource= null,
                                    Sequence<ISqlCreateTableOption> createTableOptions= null, ICopyTrackerTokenSource trackerTokenSource = null
                                    )
        {
            var copy = SfEmit.Instance.CreateCreateTable(tableStart ?? TableStart, tableName ?? TableName, optionsBeforeContents ?? OptionsBeforeContents, tableContentsSource ?? TableContentsSource, createTableOptions ?? CreateTableOptions);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Rebuilds the node from each child after the replacer context has been applied to it,
        /// using the same argument order as Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCreateTable(
                    ctx.Apply(TableStart),
                    ctx.Apply(TableName),
                    ctx.Apply(OptionsBeforeContents),
                    ctx.Apply(TableContentsSource),
                    ctx.Apply(CreateTableOptions)
                    )
                    ;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }

        #region Builder

        /// <summary>
        /// Single children are held in BaseBuilder.Member fields that can carry either a value or a
        /// sub-builder. Each sequence child is held as a plain sequence plus an optional
        /// SequenceBuilder, which takes priority in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateTable>
        {
            private BaseBuilder.Member<SqlTableStart> tableStart;
            private BaseBuilder.Member<SqlName> tableName;
            private Sequence<ISqlCreateTableOption> optionsBeforeContents;
            private SequenceBuilder<ISqlCreateTableOption> optionsBeforeContentsBuilder;
            private BaseBuilder.Member<ISqlTableContentsSource> tableContentsSource;
            private Sequence<ISqlCreateTableOption> createTableOptions;
            private SequenceBuilder<ISqlCreateTableOption> createTableOptionsBuilder;
            
            /// <summary>
            /// With an origin, every child is copied from it, so members that are never touched
            /// keep their values. Without one, all children start unset and must be assigned before
            /// building.
            /// </summary>
            public Builder(SfCreateTable origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.tableStart.Value = origin.TableStart;
                    this.tableName.Value = origin.TableName;
                    this.optionsBeforeContents = origin.OptionsBeforeContents;
                    this.tableContentsSource.Value = origin.TableContentsSource;
                    this.createTableOptions = origin.CreateTableOptions;
                }
            }


            public override int TypeId { get { return SfConstants.CreateTable; } }

            #region TableStart


            /// <summary>
            /// Sets the SqlTableStart
            /// <para>Valid values are any SqlTableStart: <see cref="SqlTableStart"/></para>
            /// </summary>
            public SqlTableStart TableStart
            {
                get { return tableStart.Value; }
                // Null is rejected here, so an unset child can only show up later, when BuildImpl
                // runs.
                set { tableStart.SetValue(value ?? throw new ArgumentNullException("value", "TableStart value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder of the SqlTableStart if any, or creates a new one. The builder instance is stored and it will be used instead of the SqlTableStart value while building.
            /// <para><see cref="SqlTableStart"/></para>
            /// </summary>
            public TBuilder GetTableStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableStart, TNode, TBuilder>(factory, ref tableStart);
            }

            /// <summary>
            /// Stores a concrete builder for the SqlTableStart to use when the whole tree is built.
            /// <para><see cref="SqlTableStart"/></para>
            /// </summary>
            public void SetTableStartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlTableStart
            {
                tableStart.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda hands the proxy the tableStart field itself, so writes
            /// through the proxy land in this builder.
            /// </summary>
            public MemberProxy<SqlTableStart> GetTableStartSlot() { return CreateMemberProxy<Builder, SqlTableStart>(this, (builder) => ref builder.tableStart); }
            #endregion

            #region TableName


            /// <summary>
            /// Sets the SqlName
            /// <para>Valid values are any SqlName: <see cref="SqlName"/></para>
            /// </summary>
            public SqlName TableName
            {
                get { return tableName.Value; }
                set { tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder of the SqlName if any, or creates a new one. The builder instance is stored and it will be used instead of the SqlName value while building.
            /// <para><see cref="SqlName"/></para>
            /// </summary>
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            }

            /// <summary>
            /// Stores a concrete builder for the SqlName to use when the whole tree is built.
            /// <para><see cref="SqlName"/></para>
            /// </summary>
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, (builder) => ref builder.tableName); }
            #endregion

            #region OptionsBeforeContents


            /// <summary>
            /// Returns a <see cref="SequenceBuilder{ISqlCreateTableOption}"/> for the sequence stored in OptionsBeforeContents.
            /// <para>Valid values are Sequence of ISqlCreateTableOption: <see cref="Sequence{ISqlCreateTableOption}"/></para>
            /// </summary>
            public SequenceBuilder<ISqlCreateTableOption> OptionsBeforeContentsBuilder
            {
                // Created lazily from the current sequence and kept until OptionsBeforeContents is
                // reassigned. While it exists, BuildImpl uses its output instead of the stored
                // sequence.
                get { return optionsBeforeContentsBuilder ?? (optionsBeforeContentsBuilder = CreateSequenceBuilder<ISqlCreateTableOption>(optionsBeforeContents)); }
            }

            /// <summary>
            /// Sets the Sequence of ISqlCreateTableOption
            /// <para>Valid values are Sequence of ISqlCreateTableOption: <see cref="Sequence{ISqlCreateTableOption}"/></para>
            /// </summary>
            public Sequence<ISqlCreateTableOption> OptionsBeforeContents
            {
                get { return optionsBeforeContents; }
                set
                {
                    optionsBeforeContents = value;
                    // The sequence builder is dropped after this because it was seeded from the
                    // old sequence and would otherwise override the new value in BuildImpl.
                    SetModified();
                    // Invalidate builder
                    optionsBeforeContentsBuilder = null;
                }
            }

            #endregion

            #region TableContentsSource


            /// <summary>
            /// Sets the Miberia.AnsiSql.AST.ISqlTableContentsSource
            /// <para>Valid values are any Miberia.AnsiSql.AST.ISqlTableContentsSource: <see cref="ISqlTableContentsSource"/></para>
            /// </summary>
            public ISqlTableContentsSource TableContentsSource
            {
                get { return tableContentsSource.Value; }
                set { tableContentsSource.SetValue(value ?? throw new ArgumentNullException("value", "TableContentsSource value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder of the Miberia.AnsiSql.AST.ISqlTableContentsSource if any, or creates a new one. The builder instance is stored and it will be used instead of the Miberia.AnsiSql.AST.ISqlTableContentsSource value while building.
            /// <para><see cref="ISqlTableContentsSource"/></para>
            /// </summary>
            public TBuilder GetTableContentsSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlTableContentsSource
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlTableContentsSource, TNode, TBuilder>(factory, ref tableContentsSource);
            }

            /// <summary>
            /// Stores a concrete builder for the Miberia.AnsiSql.AST.ISqlTableContentsSource to use when the whole tree is built.
            /// <para><see cref="ISqlTableContentsSource"/></para>
            /// </summary>
            public void SetTableContentsSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlTableContentsSource
            {
                tableContentsSource.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlTableContentsSource> GetTableContentsSourceSlot() { return CreateMemberProxy<Builder, ISqlTableContentsSource>(this, (builder) => ref builder.tableContentsSource); }
            #endregion

            #region CreateTableOptions


            /// <summary>
            /// Returns a <see cref="SequenceBuilder{ISqlCreateTableOption}"/> for the sequence stored in CreateTableOptions.
            /// <para>Valid values are Sequence of ISqlCreateTableOption: <see cref="Sequence{ISqlCreateTableOption}"/></para>
            /// </summary>
            public SequenceBuilder<ISqlCreateTableOption> CreateTableOptionsBuilder
            {
                // Follows the same lazy rule as OptionsBeforeContentsBuilder: it is kept until
                // CreateTableOptions is reassigned and takes priority in BuildImpl.
                get { return createTableOptionsBuilder ?? (createTableOptionsBuilder = CreateSequenceBuilder<ISqlCreateTableOption>(createTableOptions)); }
            }

            /// <summary>
            /// Sets the Sequence of ISqlCreateTableOption
            /// <para>Valid values are Sequence of ISqlCreateTableOption: <see cref="Sequence{ISqlCreateTableOption}"/></para>
            /// </summary>
            public Sequence<ISqlCreateTableOption> CreateTableOptions
            {
                get { return createTableOptions; }
                set
                {
                    createTableOptions = value;
                    // The stale sequence builder is cleared for the same reason as in
                    // OptionsBeforeContents.
                    SetModified();
                    // Invalidate builder
                    createTableOptionsBuilder = null;
                }
            }

            #endregion

            /// <summary>
            /// With an origin, the node comes from Copy, so any member whose GetValue yields null
            /// falls back to the origin's child, and the copy tracker token links the result to the
            /// origin. Without one, the node comes from SfEmit.CreateTable. Any
            /// ArgumentNullException raised while creating it is converted by
            /// GetMissingMemberException and rethrown.
            /// </summary>
            protected override SfCreateTable BuildImpl()
            {
                if(this.Origin != null) {
                    return this.Origin.Copy(tableStart.GetValue(), tableName.GetValue(), optionsBeforeContentsBuilder?.Build() ?? optionsBeforeContents, tableContentsSource.GetValue(), createTableOptionsBuilder?.Build() ?? createTableOptions, CopyTrackerToken);
                }
                else {
                    try {
                        return SfEmit.Instance.CreateTable(tableStart.GetValue(), tableName.GetValue(), tableContentsSource.GetValue(), optionsBeforeContentsBuilder?.Build() ?? optionsBeforeContents, createTableOptionsBuilder?.Build() ?? createTableOptions);
                    }
                    catch(ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        #endregion

    }
}
