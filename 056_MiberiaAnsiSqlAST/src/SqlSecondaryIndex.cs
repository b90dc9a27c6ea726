/*
 * Represents one secondary-index element of a table definition as a syntax node: an index keyword,
 * a name, a parenthesized comma-separated column list and an optional include-columns clause.
 * Nodes come from the parser-side constructors, from deserialization, from CreateSynthesized
 * (plain strings turned into tokens through SqlEmit), or from the nested Builder. The public
 * constructor paths run MemberValidation before any field is set, and the serializer's
 * CreateObject uses the unchecked constructor. GetSlot, WriteChildren and CreateObject all walk
 * the same six children in the same order, so a stored stream and the child indexing stay in step.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST;

using static SqlEmit;

public class SqlSecondaryIndex : SqlTableElement
{
    /// <summary>
    /// Node name for this element kind; the abstract bases in the other files carry the same kind
    /// of constant.
    /// </summary>
    public const string NodeName = "SecondaryIndex";

    /// <summary>
    /// Cached factory, created on first read of the static Factory property and reused after that.
    /// </summary>
    private static NodeFactory factory;

    public readonly SqlKeyword Index;

    public readonly SqlName IndexName;

    public readonly SqlPunctuator Lpar;

    /// <summary>
    /// Index columns with their comma separators; CreateSynthesized rejects an empty list.
    /// </summary>
    public readonly Sequence<SqlColumnNameElement, SqlComma> ColumnList;

    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Optional include clause; when absent, GetIncludedColumns yields an empty sequence.
    /// </summary>
    public readonly Option<SqlIncludeColumns> IncludeColumns;

    /// <summary>
    /// Returned as the serializer's Key, so any change to it changes how stored streams are matched
    /// to this serializer.
    /// </summary>
    private const long uniqueKey = 639276723485415026L;

    /// <summary>
    /// Returns the index name and its key column names, both in full-name form.
    /// </summary>
    public (string name, IEnumerable<string> columns) GetIndexInfo()
    {
        var name = IndexName.GetName(NameFormat.Fullname);
        // Select is deferred, so the column names are produced again on each enumeration of the
        // returned sequence.
        var columns = ColumnList.Select(column => column.ColumnName.GetName(NameFormat.Fullname));
        return (name, columns);
    }

    public IEnumerable<string> GetIncludedColumns()
    {
        // With no include clause this returns an empty sequence instead of null, so callers can
        // always enumerate the result.
        if (!IncludeColumns.HasValue)
        {
            return Enumerable.Empty<string>();
        }

        return IncludeColumns.Value.GetColumnNames();
    }

    /// <summary>
    /// Builds a node from plain strings, for example ("ix_a", ["a", "b"], null), which gives an
    /// index named ix_a on columns a and b with no include clause.
    /// </summary>
    public static SqlSecondaryIndex CreateSynthesized(
        string indexName,
        IReadOnlyList<string> columns,
        IReadOnlyList<string>? includeColumns)
    {
        // Null and "" are both rejected before any token is created.
        if (string.IsNullOrEmpty(indexName))
        {
            throw new ArgumentException("Index name must be non-empty.", nameof(indexName));
        }

        ArgumentNullException.ThrowIfNull(columns);
        // An index needs at least one key column, so an empty list is rejected while a null list
        // has already thrown at the line above.
        if (columns.Count == 0)
        {
            throw new ArgumentException("Index columns must be non-empty.", nameof(columns));
        }

        var emit = SqlEmit.Instance;
        var columnSequence = BuildColumnNameSequence(emit, columns);

        SqlIncludeColumns? includeColumnsNode = null;
        // A null include list and an empty include list both lead to no include clause, so ["x"]
        // adds INCLUDE (x) but [] adds nothing.
        if (includeColumns is not null && includeColumns.Count > 0)
        {
            includeColumnsNode = new SqlIncludeColumns(
                emit.Keyword(Keyword.Include),
                (SqlPunctuator)Punctuator.Lpar,
                BuildColumnNameSequence(emit, includeColumns),
                (SqlPunctuator)Punctuator.Rpar);
        }

        // This goes through the internal constructor, so the null checks in MemberValidation also
        // run here.
        return new SqlSecondaryIndex(
            emit.Keyword(Keyword.Index),
            (SqlName)emit.SimpleName(emit.Ident(indexName)),
            (SqlPunctuator)Punctuator.Lpar,
            columnSequence,
            (SqlPunctuator)Punctuator.Rpar,
            includeColumnsNode);
    }

    private static Sequence<SqlColumnNameElement, SqlComma> BuildColumnNameSequence(
        SqlEmit emit,
        IReadOnlyList<string> columns)
    {
        // ToList materializes the projected elements once, so the sequence does not hold a
        // deferred query over the caller's list.
        return Sequence.Create<SqlColumnNameElement, SqlComma>(
            columns.Select(column => emit.ColumnNameElement(emit.SimpleName(emit.Ident(column)))).ToList());
    }

/// <summary>Constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSecondaryIndex(SqlKeyword index, SqlName indexName, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar, Option<SqlIncludeColumns> includeColumns) : this(MemberValidation(index, indexName, lpar, columnList, rpar) ? index : null, indexName, lpar, columnList, rpar, includeColumns, 0)
    {
    }

/// <summary>Member's null validation.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword index, SqlName indexName, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar)
    {
        // The chain reports only the first null member, checked in the order Index, IndexName,
        // Lpar, ColumnList, Rpar. If IndexName and Rpar are both null, the exception names
        // "IndexName". IncludeColumns is optional and is not checked.
        string memberName = index is null ? "Index" : indexName is null ? "IndexName" : lpar is null ? "Lpar" : columnList is null ? "ColumnList" : rpar is null ? "Rpar" : null;
        if (memberName is not null)
        {
            throw new ArgumentNullException(memberName, "SqlSecondaryIndex must not contain null members.");
        }

        // Returning true lets the call sit inside a constructor initializer, where it must run
        // before the chained constructor.
        return true;
    }

/// <summary>Constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlSecondaryIndex(SqlKeyword index, SqlName indexName, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar, Option<SqlIncludeColumns> includeColumns, int __filler) : base(0)
    {
      // This constructor does no null checks itself; the internal constructor validates before
      // calling it, while the serializer's CreateObject calls it directly.
      Index = index;
      IndexName = indexName;
      Lpar = lpar;
      ColumnList = columnList;
      Rpar = rpar;
      IncludeColumns = includeColumns;
    }

/// <summary>Location constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlSecondaryIndex(SqlKeyword index, SqlName indexName, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar, Option<SqlIncludeColumns> includeColumns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(index, indexName, lpar, columnList, rpar) ? index : null, indexName, lpar, columnList, rpar, includeColumns)
    {
    }

/// <summary>Location constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlSecondaryIndex(ref LocationInfo locationInfo, SqlKeyword index, SqlName indexName, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar, Option<SqlIncludeColumns> includeColumns) : base(ref locationInfo, false)
    {
      // Same assignments as the plain constructor, with the source location passed to the base.
      Index = index;
      IndexName = indexName;
      Lpar = lpar;
      ColumnList = columnList;
      Rpar = rpar;
      IncludeColumns = includeColumns;
    }

/// <summary>Error constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlSecondaryIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

/// <summary>Error or Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlSecondaryIndex(Sequence<PlainAtom> text) : base(text)
    {
    }

/// <summary>Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlSecondaryIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

/// <summary>Used by pattern matching.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlSecondaryIndex(PlainAtom node) : base(node)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.SecondaryIndex;

    /// <summary>
    /// Slot indices follow child order. The sequence and the option fill the slot through their own
    /// Fill methods instead of slot.Fill.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Index),
        1 => slot.Fill(IndexName),
        2 => slot.Fill(Lpar),
        3 => ColumnList.Fill(ref slot),
        4 => slot.Fill(Rpar),
        5 => IncludeColumns.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds")
    };

    /// <summary>
    /// Must equal the number of cases handled in GetSlot, where any index from 0 to 5 is valid.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlSecondaryIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null or default argument keeps this node's current child. Index, Lpar and Rpar are always
    /// taken from this node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlSecondaryIndex Copy(SqlName indexName = default, Sequence<SqlColumnNameElement, SqlComma> columnList = default, Option<SqlIncludeColumns>? includeColumns = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // The nullable Option tells "not given" (null) apart from any given Option value, so a
      // caller can pass an empty Option to drop the include clause.
      var result = SqlEmit.Instance.CreateSecondaryIndex(Index, indexName ?? IndexName, Lpar, columnList ?? ColumnList, Rpar, includeColumns is not null ? includeColumns.GetValueOrDefault() : IncludeColumns);
      // Records the relation between this node and the copy through the optional tracker source.
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Runs the replacer context over every child, including the tokens, and rebuilds the node from
    /// the results.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => SqlEmit.Instance.CreateSecondaryIndex(ctx.Apply<SqlKeyword>(Index), ctx.Apply<SqlName>(IndexName), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlColumnNameElement, SqlComma>(ColumnList), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<SqlIncludeColumns>(IncludeColumns));

/// <summary>Compound Node reflection factory.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlSecondaryIndex, Builder>
    {
        /// <summary>
        /// Both overloads return placeholder nodes. The location overload uses the missing
        /// constructor, which passes isError as true to the base.
        /// </summary>
        protected override SqlSecondaryIndex CreateErrorNode(ref LocationInfo location) => new SqlSecondaryIndex(ref location);

        protected override SqlSecondaryIndex CreateErrorNode(Sequence<PlainAtom> text) => new SqlSecondaryIndex(text);

        public override Builder CreateBuilder(SqlSecondaryIndex node) => new Builder(node);
    }

/// <summary>SqlSecondaryIndex serializer. Performs the conversion of a SqlSecondaryIndex instance to a stream of bytes and vice versa.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSecondaryIndex>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject. Reordering one without the
        /// other would assign children to the wrong fields on reading.
        /// </summary>
        protected override void WriteChildren(SqlSecondaryIndex node, SerializerContext ctx)
        {
            ctx.Write(node.Index);
            ctx.Write(node.IndexName);
            ctx.Write(node.Lpar);
            node.ColumnList.Serialize(ctx);
            ctx.Write(node.Rpar);
            // The option serializes itself, so an absent include clause is still written and
            // Option.Read can restore it as absent.
            node.IncludeColumns.Serialize(ctx);
        }

/// <summary>Creates an instance of the node based on the data passed from serializer. The children passed are serialized children.</summary>
        protected override SqlSecondaryIndex CreateObject(SerializerContext ctx) => new SqlSecondaryIndex((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlIncludeColumns>.Read(ctx), 0);
    }

/// <summary>Builder of SqlSecondaryIndex.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlSecondaryIndex>
    {
        /// <summary>
        /// A Member holds either a finished node or a child builder for the index name.
        /// </summary>
        private Member<SqlName> indexName;

        private Sequence<SqlColumnNameElement, SqlComma> columnList;

        /// <summary>
        /// Created lazily from columnList by ColumnListBuilder. When present, BuildImpl builds the
        /// list from it instead of from columnList.
        /// </summary>
        private SequenceBuilder<SqlColumnNameElement, SqlComma> columnListBuilder;

        private Member<SqlIncludeColumns> includeColumns;

/// <summary>Default constructor.</summary>
        public Builder(SqlSecondaryIndex origin = default) : base(origin)
        {
            // Without an origin, every field starts empty and the required ones must be set before
            // building. The builder has no fields for Index, Lpar or Rpar.
            if (origin is not null)
            {
                indexName.Value = origin.IndexName;
                columnList = origin.ColumnList;
                // The include value is copied only when the origin has one, so an absent clause
                // leaves the member unset.
                if (origin.IncludeColumns.HasValue)
                {
                    includeColumns.Value = origin.IncludeColumns.Value;
                }
            }
        }

        public override int TypeId => SqlConstants.SecondaryIndex;

        public SqlName IndexName
        {
            get => indexName.Value;
            // Null is rejected here because IndexName is required. The IncludeColumns setter below
            // has no such check.
            set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
        }

        public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref indexName);
        }

        public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            indexName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetIndexNameSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.indexName);
        }

        public SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnListBuilder
        {
            // The first read wraps the current columnList, so edits made through this builder
            // start from the origin's columns.
            get => columnListBuilder ?? (columnListBuilder = CreateSequenceBuilder(columnList));
        }

        public Sequence<SqlColumnNameElement, SqlComma> ColumnList
        {
            get => columnList;
            set
            {
                columnList = value;
                SetModified();
                // Dropping the sequence builder makes BuildImpl use the assigned list, so edits
                // made earlier through ColumnListBuilder are discarded.
                columnListBuilder = null;
            }
        }

        public SqlIncludeColumns IncludeColumns
        {
            get => includeColumns.Value;
            set => includeColumns.SetValue(value, this);
        }

        public TBuilder GetIncludeColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIncludeColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref includeColumns);
        }

        /// <summary>
        /// Convenience overload that uses SqlIncludeColumns' own factory to get or create the child
        /// builder.
        /// </summary>
        public SqlIncludeColumns.Builder GetIncludeColumnsBuilder()
        {
            return GetIncludeColumnsBuilder<SqlIncludeColumns, SqlIncludeColumns.Builder>(SqlIncludeColumns.Factory);
        }

        public void SetIncludeColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIncludeColumns
        {
            includeColumns.SetBuilder(builder, this);
        }

        public MemberProxy<SqlIncludeColumns> GetIncludeColumnsSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.includeColumns);
        }

        protected override SqlSecondaryIndex BuildImpl()
        {
            if (Origin is not null)
            {
                // A child builder wins over a stored value. The include value is always wrapped
                // and passed, so Copy uses the builder's include value rather than keeping the
                // origin's.
                return Origin.Copy(indexName.GetValue(), columnListBuilder?.Build() ?? columnList, Option.New(includeColumns.Builder?.Build() ?? includeColumns.Value), CopyTrackerToken);
            }

            try
            {
                // Without an origin, SqlEmit creates the whole node, and the builder's comments
                // are passed along.
                return SqlEmit.Instance.SecondaryIndex(indexName.GetValue(), columnListBuilder?.Build() ?? columnList, includeColumns.Builder?.Build() ?? includeColumns.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A required member left unset surfaces as an ArgumentNullException, which is
                // converted into the builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
