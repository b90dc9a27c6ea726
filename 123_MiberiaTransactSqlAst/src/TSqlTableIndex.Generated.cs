/*
 * Defines the syntax tree node for a T-SQL index element inside a table definition, together with
 * the code that reads, copies, serializes, rewrites and builds it. A node holds eleven children in
 * a fixed order. Index, IndexName and TableIndexSequence are required; the other eight are
 * optional. GetSlot, the Serializer's write and read, Copy, Replace and the Builder all handle the
 * children in that same order. To edit a node, callers get a Builder (directly or via
 * Factory.CreateBuilder), change its members and build it. Building goes through Copy when the
 * builder has an origin node, and through TSqlEmit otherwise.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    /// <summary>
    /// All children are readonly fields, so a node is never changed in place. A changed tree is
    /// produced as a new node by Copy, Replace or the Builder. As an ISqlInlineIndexElement, the
    /// node can describe itself through GetInlineIndexDefinition.
    /// </summary>
    public class TSqlTableIndex : SqlTableElement, ITSqlAst, ISqlInlineIndexElement
    {
        /// <summary>Gets the Index.</summary>
        public readonly SqlKeyword Index;
        /// <summary>Gets the IndexName.</summary>
        public readonly SqlName IndexName;
        /// <summary>Gets the Unique.</summary>
        public readonly Option<SqlKeyword> Unique;
        /// <summary>Gets the ClusteredNonClustered.</summary>
        public readonly Option<TSqlClusteredNonClusteredKeyword> ClusteredNonClustered;
        /// <summary>Gets the Columnstore.</summary>
        public readonly Option<TSqlKeyword> Columnstore;
        /// <summary>Gets the Lpar.</summary>
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>Gets the TableIndexSequence.</summary>
        public readonly Sequence<SqlColumnNameElement, SqlComma> TableIndexSequence;
        /// <summary>Gets the Rpar.</summary>
        public readonly Option<SqlPunctuator> Rpar;
        /// <summary>Gets the WithIndexOption.</summary>
        public readonly Option<TSqlWithIndexOption> WithIndexOption;
        /// <summary>Gets the Value.</summary>
        public readonly Option<TSqlOnPartitionOrExpr> Value;
        /// <summary>Gets the FileStreamOn.</summary>
        public readonly Option<TSqlFileStreamOn> FileStreamOn;
        /// <summary>The name of the node as it appears in the grammar.</summary>
        public const string NodeName = "TableIndex";
        /// <summary>
        /// Receives TSqlLanguageServices.InitToken in the static constructor. Every instance
        /// constructor reads it only into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Serializer key for this node type, exposed through Serializer.Key and paired with the
        /// child order written by WriteChildren.
        /// </summary>
        private const long uniqueKey = 639276723842206811L;
        /// <summary>
        /// Summarizes the index as an SqlInlineIndexInfo: its simple name, its column names in
        /// sequence order, a unique flag and a clustered flag. For example, an index named ix with
        /// columns a and b, a UNIQUE keyword and a clustered keyword whose IsClustered is true
        /// yields ("ix", ["a", "b"], true, true).
        /// </summary>
        public SqlInlineIndexInfo GetInlineIndexDefinition(SqlName enclosingColumn)
        {
            // A node with a COLUMNSTORE keyword produces no summary, and the caller receives null
            // instead.
            if (Columnstore.HasValue) return null;
            List<string> columns = new List<string>();
            foreach (SqlColumnNameElement column in TableIndexSequence)
            {
                // Each column is reduced to its simple name form, so the list holds plain strings
                // rather than AST nodes.
                columns.Add(column.ColumnName.GetName(NameFormat.Simple));
            }
            // The flag is true only when the optional keyword is present and reports IsClustered.
            // An absent keyword gives false.
            bool clustered = ClusteredNonClustered.HasValue && ClusteredNonClustered.Value.IsClustered;
            return new SqlInlineIndexInfo(IndexName.GetName(NameFormat.Simple), columns, Unique.HasValue, clustered);
        }
        /// <summary>
        /// Checks the three required members, then chains to the unchecked constructor, passing 0
        /// as the filler argument. MemberValidation either throws or returns true, so the
        /// conditional always forwards the original index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableIndex(SqlKeyword index, SqlName indexName, Option<SqlKeyword> unique, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, Option<TSqlWithIndexOption> withIndexOption, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamOn)
             : this(MemberValidation(index, indexName, tableIndexSequence) ? index : null, indexName, unique, clusteredNonClustered, columnstore, lpar, tableIndexSequence, rpar, withIndexOption, value, fileStreamOn, 0)
        {
        }
        /// <summary>
        /// Reports only the first null member, checked in the order Index, IndexName,
        /// TableIndexSequence. For example, with both IndexName and TableIndexSequence null, the
        /// ArgumentNullException names "IndexName". Optional members are Option values and are not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword index, SqlName indexName, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence)
        {
            var errorParameter = index is null ? "Index" : indexName is null ? "IndexName" : tableIndexSequence is null ? "TableIndexSequence" : null;
            if (errorParameter != null)
                throw new ArgumentNullException(errorParameter, "TSqlTableIndex must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns all eleven children with no null checks and calls base(0).
        /// Serializer.CreateObject uses it directly, and the validating internal constructor uses
        /// it after its checks. The trailing int only separates this signature from the internal
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndex(SqlKeyword index, SqlName indexName, Option<SqlKeyword> unique, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, Option<TSqlWithIndexOption> withIndexOption, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamOn, /* filler to resolve overload conflict with generated internal constructor */ int __filler)
            : base(0)
        {
            // Touches the static field; the value is discarded.
            _ = InitToken;
            Index = index;
            IndexName = indexName;
            Unique = unique;
            ClusteredNonClustered = clusteredNonClustered;
            Columnstore = columnstore;
            Lpar = lpar;
            TableIndexSequence = tableIndexSequence;
            Rpar = rpar;
            WithIndexOption = withIndexOption;
            Value = value;
            FileStreamOn = fileStreamOn;
        }
        /// <summary>
        /// Same checks as the other internal constructor, but the node also records the given
        /// source location. It forwards to the protected location constructor, whose parameter
        /// order puts locationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableIndex(SqlKeyword index, SqlName indexName, Option<SqlKeyword> unique, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, Option<TSqlWithIndexOption> withIndexOption, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamOn, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(index, indexName, tableIndexSequence) ? index : null, indexName, unique, clusteredNonClustered, columnstore, lpar, tableIndexSequence, rpar, withIndexOption, value, fileStreamOn)
        {
        }
        /// <summary>
        /// Passes false as the second base argument. The error-node constructors pass true in that
        /// same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndex(ref LocationInfo locationInfo, SqlKeyword index, SqlName indexName, Option<SqlKeyword> unique, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, Option<TSqlWithIndexOption> withIndexOption, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamOn)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Index = index;
            IndexName = indexName;
            Unique = unique;
            ClusteredNonClustered = clusteredNonClustered;
            Columnstore = columnstore;
            Lpar = lpar;
            TableIndexSequence = tableIndexSequence;
            Rpar = rpar;
            WithIndexOption = withIndexOption;
            Value = value;
            FileStreamOn = fileStreamOn;
        }
        /// <summary>
        /// Error-node constructor: the isError flag goes straight to the base, and every child
        /// field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds a node from a sequence of plain atoms, leaving every child field at its default.
        /// NodeFactory uses it for error nodes made from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Location-only error node: it passes true as the base's second argument, and NodeFactory
        /// uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single plain atom through the base constructor; the children stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.TableIndex; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Index);
                case 1: return slot.Fill(IndexName);
                case 2: return Unique.Fill(ref slot);
                case 3: return ClusteredNonClustered.Fill(ref slot);
                case 4: return Columnstore.Fill(ref slot);
                case 5: return Lpar.Fill(ref slot);
                case 6: return TableIndexSequence.Fill(ref slot);
                case 7: return Rpar.Fill(ref slot);
                case 8: return WithIndexOption.Fill(ref slot);
                case 9: return Value.Fill(ref slot);
                 case 10: return FileStreamOn.Fill(ref slot);
                // Any index outside 0 to 10 throws rather than returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 11; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableIndex, Builder>
        {
            protected override TSqlTableIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableIndex(ref location);
            }
            protected override TSqlTableIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableIndex(text);
            }
            public override Builder CreateBuilder(TSqlTableIndex node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableIndex, Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public TSqlTableIndex Copy(SqlName indexName = null, bool? unique = null, Option<TSqlClusteredNonClusteredKeyword>? clusteredNonClustered = null, bool? columnstore = null, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence = null, bool? rpar = null, Option<TSqlWithIndexOption>? withIndexOption = null, Option<TSqlOnPartitionOrExpr>? value = null, Option<TSqlFileStreamOn>? fileStreamOn = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For example, Copy(unique: false, columnstore: true) gives a node with no UNIQUE
            // keyword and a new COLUMNSTORE keyword, while every other child, including IndexName
            // and the column sequence, comes from this node.
            var result = TSqlEmit.Instance.CreateTableIndex(Index, indexName ?? IndexName, unique.HasValue ? unique.Value ? Option.New<SqlKeyword>((SqlKeyword)Miberia.AnsiSql.AST.Keyword.Unique) : Option.Empty : Unique, clusteredNonClustered.HasValue ? clusteredNonClustered.Value : ClusteredNonClustered, columnstore.HasValue ? columnstore.Value ? Option.New<TSqlKeyword>((TSqlKeyword)Keyword.Columnstore) : Option.Empty : Columnstore, lpar.HasValue ? lpar.Value ? Option.New<SqlPunctuator>((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : Option.Empty : Lpar, tableIndexSequence ?? TableIndexSequence, rpar.HasValue ? rpar.Value ? Option.New<SqlPunctuator>((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : Option.Empty : Rpar, withIndexOption.HasValue ? withIndexOption.Value : WithIndexOption, value.HasValue ? value.Value : Value, fileStreamOn.HasValue ? fileStreamOn.Value : FileStreamOn);
            // Records the new node against this one through the optional tracker token source
            // before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableIndex>
        {
            public override long Key => TSqlTableIndex.uniqueKey;
            protected override void WriteChildren(TSqlTableIndex node, SerializerContext ctx)
            {
                // Required children go through ctx.Write; optional ones and the sequence serialize
                // themselves. Reordering these calls without also changing CreateObject would
                // misassign children on read.
                ctx.Write(node.Index);
                ctx.Write(node.IndexName);
                node.Unique.Serialize(ctx);
                node.ClusteredNonClustered.Serialize(ctx);
                node.Columnstore.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.TableIndexSequence.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.WithIndexOption.Serialize(ctx);
                node.Value.Serialize(ctx);
                node.FileStreamOn.Serialize(ctx);
            }
            protected override TSqlTableIndex CreateObject(SerializerContext ctx)
            {
                // Reads the eleven children in write order and uses the filler constructor, so no
                // null check on the required members runs during deserialization.
                return new TSqlTableIndex((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TSqlClusteredNonClusteredKeyword>.Read(ctx), Option<TSqlKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx), Option<TSqlOnPartitionOrExpr>.Read(ctx), Option<TSqlFileStreamOn>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTableIndex(ctx.Apply<SqlKeyword>(Index), ctx.Apply<SqlName>(IndexName), ctx.Apply<SqlKeyword>(Unique), ctx.Apply<TSqlClusteredNonClusteredKeyword>(ClusteredNonClustered), ctx.Apply<TSqlKeyword>(Columnstore), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlColumnNameElement, SqlComma>(TableIndexSequence), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<TSqlWithIndexOption>(WithIndexOption), ctx.Apply<TSqlOnPartitionOrExpr>(Value), ctx.Apply<TSqlFileStreamOn>(FileStreamOn));
        }
        /// <summary>
        /// Because the class declares an explicit static constructor, it runs before the first
        /// instance is created or any static member is accessed. The language services are
        /// therefore read before any node of this type exists.
        /// </summary>
        static TSqlTableIndex()
        {
            InitToken = TSqlLanguageServices.InitToken; /* initialize the language services to ensure proper generated factories initialization */
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableIndex>
        {
            public Builder(TSqlTableIndex origin = null)
                : base(origin)
            {
                // Copies the origin's children into the builder so that building with no changes
                // reproduces an equivalent node.
                if (origin is not null)
                {
                    indexName.Value = origin.IndexName;
                    // A flag is set to true only when the origin has the token; otherwise it stays
                    // null. Copy reads null as "keep origin's", which is empty in that case.
                    if (origin.Unique.HasValue) unique = origin.Unique.HasValue;
                    if (origin.ClusteredNonClustered.HasValue) clusteredNonClustered.Value = origin.ClusteredNonClustered.Value;
                    if (origin.Columnstore.HasValue) columnstore = origin.Columnstore.HasValue;
                    if (origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
                    // Stored as a plain sequence; a sequence builder is created only when
                    // TableIndexSequenceBuilder is first read.
                    this.tableIndexSequence = origin.TableIndexSequence;
                    if (origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
                    if (origin.WithIndexOption.HasValue) withIndexOption.Value = origin.WithIndexOption.Value;
                    if (origin.Value.HasValue) value.Value = origin.Value.Value;
                    if (origin.FileStreamOn.HasValue) fileStreamOn.Value = origin.FileStreamOn.Value;
                }
            }
            public override int TypeId { get { return TSqlConstants.TableIndex; } }
            private BaseBuilder.Member<SqlName> indexName;
            public SqlName IndexName
            {
                get { return indexName.Value; }
                // IndexName is required, so a null value is rejected here instead of failing later
                // at build time.
                set { indexName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "IndexName value can't be null."), this); }
            }
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref indexName);
            }
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                indexName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                // The static lambda returns a reference to this builder's own indexName field, so
                // the proxy reads and writes the builder's storage directly.
                return CreateMemberProxy(this, static builder => ref builder.indexName);
            }
            private bool? unique;
            public bool? Unique
            {
                get
                {
                    return unique;
                }
                set
                {
                    unique = value;
                    // Marks the builder as changed. The other flag setters and the
                    // TableIndexSequence setter do the same; Member-backed setters receive the
                    // builder through SetValue.
                    this.SetModified();
                }
            }
            private BaseBuilder.Member<TSqlClusteredNonClusteredKeyword> clusteredNonClustered;
            public TSqlClusteredNonClusteredKeyword ClusteredNonClustered
            {
                get { return clusteredNonClustered.Value; }
                set { clusteredNonClustered.SetValue(value, this); }
            }
            public TBuilder GetClusteredNonClusteredBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlClusteredNonClusteredKeyword
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref clusteredNonClustered);
            }
            public void SetClusteredNonClusteredBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlClusteredNonClusteredKeyword
            {
                clusteredNonClustered.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlClusteredNonClusteredKeyword> GetClusteredNonClusteredSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.clusteredNonClustered);
            }
            private bool? columnstore;
            public bool? Columnstore
            {
                get
                {
                    return columnstore;
                }
                set
                {
                    columnstore = value;
                    this.SetModified();
                }
            }
            private bool? lpar;
            public bool? Lpar
            {
                get
                {
                    return lpar;
                }
                set
                {
                    lpar = value;
                    this.SetModified();
                }
            }
            private Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence;
            private SequenceBuilder<SqlColumnNameElement, SqlComma> tableIndexSequenceBuilder;
            public SequenceBuilder<SqlColumnNameElement, SqlComma> TableIndexSequenceBuilder
            {
                get
                {
                    // Created lazily from the current sequence. Once it exists, BuildImpl builds
                    // from it and ignores the plain tableIndexSequence field.
                    return tableIndexSequenceBuilder ?? (tableIndexSequenceBuilder = CreateSequenceBuilder(tableIndexSequence));
                }
            }
            public Sequence<SqlColumnNameElement, SqlComma> TableIndexSequence
            {
                get
                {
                    return tableIndexSequence;
                }
                set
                {
                    tableIndexSequence = value;
                    this.SetModified();
                    // Dropping the cached sequence builder makes the newly assigned sequence the
                    // one used at build time; edits made through the old builder are discarded.
                    tableIndexSequenceBuilder = null;
                }
            }
            private bool? rpar;
            public bool? Rpar
            {
                get
                {
                    return rpar;
                }
                set
                {
                    rpar = value;
                    this.SetModified();
                }
            }
            private BaseBuilder.Member<TSqlWithIndexOption> withIndexOption;
            public TSqlWithIndexOption WithIndexOption
            {
                get { return withIndexOption.Value; }
                set { withIndexOption.SetValue(value, this); }
            }
            public TBuilder GetWithIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithIndexOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref withIndexOption);
            }
            public TSqlWithIndexOption.Builder GetWithIndexOptionBuilder()
            {
                 // Convenience overload that uses the option node's own Factory, so callers get a
                 // TSqlWithIndexOption.Builder without naming the type arguments.
                 return GetWithIndexOptionBuilder<TSqlWithIndexOption, TSqlWithIndexOption.Builder>(TSqlWithIndexOption.Factory);
            }
            public void SetWithIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlWithIndexOption
            {
                withIndexOption.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlWithIndexOption> GetWithIndexOptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.withIndexOption);
            }
            private BaseBuilder.Member<TSqlOnPartitionOrExpr> value;
            public TSqlOnPartitionOrExpr Value
            {
                get { return value.Value; }
                set { this.value.SetValue(value, this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlOnPartitionOrExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlOnPartitionOrExpr
            {
                value.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlOnPartitionOrExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.value);
            }
            private BaseBuilder.Member<TSqlFileStreamOn> fileStreamOn;
            public TSqlFileStreamOn FileStreamOn
            {
                get { return fileStreamOn.Value; }
                set { fileStreamOn.SetValue(value, this); }
            }
            public TBuilder GetFileStreamOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlFileStreamOn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref fileStreamOn);
            }
            public void SetFileStreamOnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlFileStreamOn
            {
                fileStreamOn.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlFileStreamOn> GetFileStreamOnSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.fileStreamOn);
            }
            /// <summary>
            /// Produces the final node. For each Member-backed child, a nested builder's output
            /// takes precedence over a stored value, and the same precedence applies to the
            /// sequence builder.
            /// </summary>
            protected override TSqlTableIndex BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, building goes through Copy, so the origin's Index keyword is
                    // reused and null flags keep the origin's tokens. The builder's copy tracker
                    // token links the result to the origin.
                    return Origin.Copy(indexName.GetValue(), unique, Option.New(clusteredNonClustered.Builder?.Build() ?? clusteredNonClustered.Value), columnstore, lpar, tableIndexSequenceBuilder?.Build() ?? tableIndexSequence, rpar, Option.New(withIndexOption.Builder?.Build() ?? withIndexOption.Value), Option.New(value.Builder?.Build() ?? value.Value), Option.New(fileStreamOn.Builder?.Build() ?? fileStreamOn.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is made by TSqlEmit.TableIndex, which receives
                    // no Index keyword argument. The builder's Comments are passed along.
                    return TSqlEmit.Instance.TableIndex(indexName.GetValue(), unique, clusteredNonClustered.Builder?.Build() ?? clusteredNonClustered.Value, columnstore, lpar, tableIndexSequenceBuilder?.Build() ?? tableIndexSequence, rpar, withIndexOption.Builder?.Build() ?? withIndexOption.Value, value.Builder?.Build() ?? value.Value, fileStreamOn.Builder?.Build() ?? fileStreamOn.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building is converted by
                    // GetMissingMemberException instead of surfacing as is.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
