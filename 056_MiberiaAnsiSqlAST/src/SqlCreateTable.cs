/*
 * Represents a CREATE TABLE statement as a syntax-tree node with five children: the start clause,
 * the table name, a sequence of table properties, an optional contents source and a sequence of
 * table options. Nodes come from the internal constructors, which reject null members, from Copy,
 * which keeps the current value for any argument left unset, or from the nested Builder. The
 * Builder edits an existing node through Copy or builds a new one through SqlEmit. GetSlot,
 * SlotCount and the Serializer all list the children in the same order (start, name, properties,
 * contents source, options), so they must change together. RelationKind and IsHybrid are derived
 * from the table scope on the start clause.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using LocationInformation = Zenletia.Common.AST.LocationInfo;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL", true, false)]
    [GrammarElement("CREATE TABLE", true, false)]
    public class SqlCreateTable : SqlDataDefinitionLanguage, ISqlTopLevelObject, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISqlReferencingElement, ISqlNamedElement, ISqlObjectWithOptions, ISqlObjectWithCollation, ISqlCreateTable, ISqlCodeUnit, SnowFlake.Common.Script.Ast.IScriptLineageRelation, ISqlCoverableElement, ISqlWriteTarget
    {
        /// <summary>
        /// Through the internal constructors and the Builder, TableStart, TableName,
        /// PropertiesOptions and CreateTableOptions are never null; TableContentsSource is an
        /// Option and may be empty.
        /// </summary>
        public readonly ISqlCreateTableStart TableStart;
        public readonly SqlName TableName;
        public readonly Sequence<ISqlCreateTableProperty> PropertiesOptions;
        public readonly Option<ISqlTableContentsSource> TableContentsSource;
        public readonly Sequence<ISqlCreateTableOption> CreateTableOptions;
        public const string NodeName = "CreateTable";
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723485397670L;
        /// <summary>
        /// Virtual so that subclasses can report a different category; the base node always reports
        /// "TABLE".
        /// </summary>
        public virtual string CodeUnitCategory => "TABLE";

        /// <summary>
        /// Uses the scope's own kind only when TableStart is a SqlCreateTableStart whose TableScope
        /// is present and implements IScriptLineageRelation. Any other start type, a missing scope
        /// or a scope without that interface falls back to RelationKind.SqlStatement.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind => TableStart is SqlCreateTableStart createTableStart
            && createTableStart.TableScope.HasValue
            && createTableStart.TableScope.Value is SnowFlake.Common.Script.Ast.IScriptLineageRelation relation
            ? relation.RelationKind : SnowFlake.Common.Script.Ast.RelationKind.SqlStatement;

        /// <summary>
        /// Checks the same chain as RelationKind, so any other ISqlCreateTableStart implementation
        /// or an absent scope gives false.
        /// </summary>
        public bool IsHybrid => (TableStart is SqlCreateTableStart createTableStart
            && createTableStart.TableScope.HasValue
            && createTableStart.TableScope.Value is ISqlHybridTableScope);

        /// <summary>
        /// GetWriteTarget also goes through this method, so the write target and the element name
        /// are always the same TableName.
        /// </summary>
        public ISqlName GetName()
        {
            return TableName;
        }

        public virtual ElementKind GetElementKind() => ElementKind.CreateTable;
        /// <summary>
        /// Only CreateTableOptions are returned; the entries in PropertiesOptions are not part of
        /// this list.
        /// </summary>
        public IEnumerable<ISqlDdlOption> GetConfigurationOptions()
        {
            return CreateTableOptions;
        }

        /// <summary>
        /// Fixed coverage classification: every instance counts as a DDL CREATE TABLE that writes a
        /// table.
        /// </summary>
        public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DDL_CREATE_TABLE;
        public CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.WritesTable;
        public ISqlName GetWriteTarget() => GetName();

        #region Copy/Update

        /// <summary>
        ///  Creates a copy of the current instance
        /// </summary>
        /// <param name="trackerTokenSource"> The copy tracker </param>
        [ExcludeFromCodeCoverage]
        public SqlCreateTable Copy(ISqlCreateTableStart tableStart = default, SqlName tableName = default, Sequence<ISqlCreateTableProperty> propertiesOptions = default, Option<ISqlTableContentsSource>? tableContentsSource = default, Sequence<ISqlCreateTableOption> createTableOptions = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Each argument left at its default keeps the current member, so Copy(tableName: n)
            // returns a node that differs only in its name.
            return this.CopyCreateTable(tableStart, tableName, propertiesOptions, tableContentsSource, createTableOptions, trackerTokenSource);
        }

        /// <summary>
        /// Override this method to change the copy behaviour in subclasses.
        /// </summary>
        /// <param name="trackerTokenSource"> The copy tracker </param>
        [ExcludeFromCodeCoverage]
        protected virtual SqlCreateTable CopyCreateTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource>? tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Null references fall back to this node's members. The contents source is a nullable
            // Option, so an explicitly passed empty Option clears it, while leaving it unset keeps
            // the current one. The copy is registered with TrackCopy before it is returned.
            var newNode = SqlEmit.Instance.CreateCreateTable(tableStart ?? this.TableStart, tableName ?? this.TableName, propertiesOptions ?? this.PropertiesOptions, tableContentsSource.HasValue ? tableContentsSource.Value : this.TableContentsSource, createTableOptions ?? this.CreateTableOptions);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null member throws before any
        /// chained constructor runs. The ternary always yields tableStart because validation either
        /// returns true or throws. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions) : this(MemberValidation(tableStart, tableName, propertiesOptions, createTableOptions) ? tableStart : default, tableName, propertiesOptions, tableContentsSource, createTableOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Sequence<ISqlCreateTableOption> createTableOptions)
        {
            // Members are checked in declaration order and only the first null one is named; for
            // example, if both TableName and CreateTableOptions are null, the exception names
            // "TableName". TableContentsSource is not checked because an empty Option stands for
            // its absence.
            var nullMemberName = tableStart == null ? "TableStart" : tableName == null ? "TableName" : propertiesOptions == null ? "PropertiesOptions" : createTableOptions == null ? "CreateTableOptions" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCreateTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this signature apart from the internal one. This
        /// constructor does no null checks, so any caller using it directly gets no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, int __filler) : base(0)
        {
            TableStart = tableStart;
            TableName = tableName;
            PropertiesOptions = propertiesOptions;
            TableContentsSource = tableContentsSource;
            CreateTableOptions = createTableOptions;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the source location is forwarded
        /// by reference to the location-based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTable(ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions, ref LocationInformation locationInfo) : this(ref locationInfo, MemberValidation(tableStart, tableName, propertiesOptions, createTableOptions) ? tableStart : default, tableName, propertiesOptions, tableContentsSource, createTableOptions)
        {
        }

        /// <summary>
        /// Passing false to the base constructor marks the node as a regular node rather than an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTable(ref LocationInformation locationInfo, ISqlCreateTableStart tableStart, SqlName tableName, Sequence<ISqlCreateTableProperty> propertiesOptions, Option<ISqlTableContentsSource> tableContentsSource, Sequence<ISqlCreateTableOption> createTableOptions) : base(ref locationInfo, false)
        {
            TableStart = tableStart;
            TableName = tableName;
            PropertiesOptions = propertiesOptions;
            TableContentsSource = tableContentsSource;
            CreateTableOptions = createTableOptions;
        }


        #endregion

        #region Error Nodes

        /// <summary>
        /// Allows final classes to initialize the node as Error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTable(ref LocationInformation locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Use this constructor to create an error node with a sequence of plain atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Use this constructor to create an error node with its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTable(ref LocationInformation location) : base(ref location, true)
        {
        }


        /// <summary>
        /// Clones a node with the intent of modifying it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTable(PlainAtom node) : base(node)
        {
        }

        #endregion

        /// <summary>
        /// One of the constants from <code>SqlConstants</code> defined for each node type
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTable;

        /// <summary>
        /// Maps child indices to members in the fixed order used by the Serializer. Single nodes go
        /// through slot.Fill, while the sequences and the Option fill the slot themselves. Any
        /// index outside 0..4 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(TableStart);
                case 1:
                    return slot.Fill(TableName);
                case 2:
                    return this.PropertiesOptions.Fill(ref slot);
                case 3:
                    return TableContentsSource.Fill(ref slot);
                case 4:
                    return this.CreateTableOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// A factory to create the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTable, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;


        /// <summary>
        /// Recreates a node with the given context.
        /// If the context is the same, then the original is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the Option and both sequences, is passed through ctx.Apply
            // before the node is rebuilt through SqlEmit.
            return SqlEmit.Instance.CreateCreateTable(ctx.Apply(TableStart), ctx.Apply(TableName), ctx.Apply(PropertiesOptions), ctx.Apply(TableContentsSource), ctx.Apply(CreateTableOptions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTable, Builder>
        {
            public NodeFactory() { }

            /// <summary>
            /// Error nodes built here carry only a location and leave every member unset.
            /// </summary>
            protected override SqlCreateTable CreateErrorNode(ref LocationInformation location)
            {
                return new SqlCreateTable(ref location);
            }

            /// <summary>
            /// Error nodes built here wrap the raw text atoms instead of typed children.
            /// </summary>
            protected override SqlCreateTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTable(text);
            }

            /// <summary>
            /// The returned Builder is seeded with all members of the given node.
            /// </summary>
            public override Builder CreateBuilder(SqlCreateTable node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTable>
        {
            /// <summary>
            /// Ties this serializer to the node type through the class-level constant.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlCreateTable node, SerializerContext ctx)
            {
                ctx.Write(node.TableStart);
                ctx.Write(node.TableName);
                node.PropertiesOptions.Serialize(ctx);
                node.TableContentsSource.Serialize(ctx);
                node.CreateTableOptions.Serialize(ctx);
            }

            protected override SqlCreateTable CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them. It uses the protected
                // constructor, which skips MemberValidation, so null members read from the stream
                // are not rejected here.
                return new SqlCreateTable((ISqlCreateTableStart)ctx.Read(), (SqlName)ctx.Read(), Sequence<ISqlCreateTableProperty>.Read(ctx), Option<ISqlTableContentsSource>.Read(ctx), Sequence<ISqlCreateTableOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builds an instance of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTable>
        {
            /// <summary>
            /// Member wrappers store a value and can also hold a child builder set through the
            /// Set...Builder methods.
            /// </summary>
            private Member<ISqlCreateTableStart> tableStart;
            private Member<SqlName> tableName;
            /// <summary>
            /// Each sequence is kept both as a plain value and as an optional builder; when a
            /// builder exists, its Build result is used instead of the plain value.
            /// </summary>
            private Sequence<ISqlCreateTableProperty> propertiesOptions;
            private SequenceBuilder<ISqlCreateTableProperty> propertiesOptionsBuilder;
            private Member<ISqlTableContentsSource> tableContentsSource;
            private Sequence<ISqlCreateTableOption> createTableOptions;
            private SequenceBuilder<ISqlCreateTableOption> createTableOptionsBuilder;

            /// <summary>
            /// With an origin, every member is copied in. The contents source is set only when the
            /// origin has one, so otherwise its Member stays empty.
            /// </summary>
            public Builder(SqlCreateTable origin = default) : base(origin)
            {
                if (origin != null)
                {
                    tableStart.Value = origin.TableStart;
                    tableName.Value = origin.TableName;
                    propertiesOptions = origin.PropertiesOptions;
                    if (origin.TableContentsSource.HasValue) tableContentsSource.Value = origin.TableContentsSource.Value;
                    createTableOptions = origin.CreateTableOptions;
                }
            }

            public override int TypeId => SqlConstants.CreateTable;
            /// <summary>
            /// Null is rejected at assignment time because the node requires a start clause;
            /// SetValue also receives this builder.
            /// </summary>
            public ISqlCreateTableStart TableStart { get => tableStart.Value; set => tableStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableStart value can't be null."), this); }
            public TBuilder GetTableStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlCreateTableStart where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableStart);
            public void SetTableStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlCreateTableStart => tableStart.SetBuilder(builder, this);
            public MemberProxy<ISqlCreateTableStart> GetTableStartSlot() => CreateMemberProxy(this, b => ref b.tableStart);
            public SqlName TableName { get => tableName.Value; set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this); }
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableName);
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => tableName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, b => ref b.tableName);
            /// <summary>
            /// Created on first access from the current sequence; edits made through it replace
            /// propertiesOptions when the node is built.
            /// </summary>
            public SequenceBuilder<ISqlCreateTableProperty> PropertiesOptionsBuilder => propertiesOptionsBuilder ?? (propertiesOptionsBuilder = CreateSequenceBuilder(propertiesOptions));
            public Sequence<ISqlCreateTableProperty> PropertiesOptions
            {
                get => propertiesOptions;
                // Dropping the existing builder keeps a stale builder's Build result from
                // overriding the newly assigned sequence at build time.
                set
                {
                    propertiesOptions = value;
                    SetModified();
                    propertiesOptionsBuilder = null;
                }
            }
            /// <summary>
            /// No null check here, because the contents source is optional.
            /// </summary>
            public ISqlTableContentsSource TableContentsSource { get => tableContentsSource.Value; set => tableContentsSource.SetValue(value, this); }
            public TBuilder GetTableContentsSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlTableContentsSource where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableContentsSource);
            public void SetTableContentsSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlTableContentsSource => tableContentsSource.SetBuilder(builder, this);
            public MemberProxy<ISqlTableContentsSource> GetTableContentsSourceSlot() => CreateMemberProxy(this, b => ref b.tableContentsSource);
            /// <summary>
            /// Like PropertiesOptionsBuilder, this is created lazily from the current options, and
            /// its result takes precedence at build time.
            /// </summary>
            public SequenceBuilder<ISqlCreateTableOption> CreateTableOptionsBuilder => createTableOptionsBuilder ?? (createTableOptionsBuilder = CreateSequenceBuilder(createTableOptions));
            public Sequence<ISqlCreateTableOption> CreateTableOptions
            {
                get => createTableOptions;
                // The builder is cleared for the same reason as in PropertiesOptions.
                set
                {
                    createTableOptions = value;
                    SetModified();
                    createTableOptionsBuilder = null;
                }
            }

            /// <summary>
            /// Edits an origin through Copy when there is one; otherwise builds a new node through
            /// SqlEmit.
            /// </summary>
            protected override SqlCreateTable BuildImpl()
            {
                if (Origin != null)
                {
                    // The contents source is always passed as a non-null Option, so Copy's
                    // keep-current fallback never applies to it; the value seeded from the origin
                    // or set on this builder is used. CopyTrackerToken links the copy to the copy
                    // tracker.
                    return Origin.Copy(tableStart.GetValue(), tableName.GetValue(), propertiesOptionsBuilder?.Build() ?? propertiesOptions, Option.New(tableContentsSource.Builder?.Build() ?? tableContentsSource.Value), createTableOptionsBuilder?.Build() ?? createTableOptions, CopyTrackerToken);
                }

                // Only this fresh-build path converts a null-member ArgumentNullException; the
                // Copy path above lets exceptions pass through unchanged.
                try
                {
                    return SqlEmit.Instance.CreateTable(tableStart.GetValue(), tableName.GetValue(), propertiesOptionsBuilder?.Build() ?? propertiesOptions, tableContentsSource.Builder?.Build() ?? tableContentsSource.Value, createTableOptionsBuilder?.Build() ?? createTableOptions);
                }
                catch (ArgumentNullException e)
                {
                    // Rethrows as the exception built by GetMissingMemberException, which receives
                    // the original exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
