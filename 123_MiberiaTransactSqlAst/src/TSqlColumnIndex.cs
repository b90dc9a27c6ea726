/*
 * Models an inline column index clause as an immutable syntax-tree node with six children: the
 * INDEX keyword, the index name, and four optional parts (clustered/nonclustered keyword, WITH
 * options, ON target, FILESTREAM_ON target). Internal constructors validate the two required
 * children, while the protected ones and the error-node constructors assign without checks.
 * GetSlot and SlotCount expose the children by position for generic traversal; Copy and Replace
 * rebuild nodes through TSqlEmit. The nested Serializer writes and reads the children in one fixed
 * order. The nested Builder holds either values or child builders per member and turns them into a
 * node in BuildImpl.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlColumnIndex : TSqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlInlineIndexElement
  {
    public const string NodeName = "ColumnIndex";
    /// <summary>
    /// Returned as the Serializer's Key, so it has to stay distinct from the keys of other
    /// serializer delegates.
    /// </summary>
    private const long uniqueKey = 639276723842162502L;
    /// <summary>
    /// Cached by the Factory property on its first read and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    public readonly SqlKeyword Index;
    public readonly SqlName IndexName;
    public readonly Option<TSqlClusteredNonClusteredKeyword> Keyword;
    public readonly Option<TSqlWithIndexOption> WithIndex;
    public readonly Option<TSqlOnPartitionOrExpr> Value;
    public readonly Option<TSqlFileStreamOn> FileStreamNode;

    /// <summary>
    /// Describes this index as applying to the single column that encloses it. For example, with
    /// IndexName "ix_a", column "a" and Keyword CLUSTERED, the result carries "ix_a", the list
    /// ["a"], false and true. A null column yields null rather than an exception.
    /// </summary>
    public SqlInlineIndexInfo GetInlineIndexDefinition(SqlName enclosingColumn)
    {
      if (enclosingColumn == null) {
        return null;
      }
      // A missing Keyword counts as not clustered, so both "no keyword" and NONCLUSTERED give
      // false.
      bool isClustered = Keyword.HasValue && Keyword.Value.IsClustered;
      return new SqlInlineIndexInfo(IndexName.GetName(NameFormat.Simple), new List<string> { enclosingColumn.GetName(NameFormat.Simple) }, false, isClustered);
    }

    /// <summary>
    /// The validation runs inside the constructor initializer because it must throw before the
    /// chained constructor assigns anything. MemberValidation either throws or returns true, so the
    /// conditional always passes index through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlColumnIndex(SqlKeyword index, SqlName indexName, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlWithIndexOption> withIndex, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamNode)
      : this(MemberValidation(index, indexName) ? index : null, indexName, keyword, withIndex, value, fileStreamNode, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword index, SqlName indexName)
    {
      // Index is checked before IndexName, so if both are null the exception names "Index".
      string missingMember = index == null ? "Index" : indexName == null ? "IndexName" : null;
      if (missingMember != null) {
        throw new ArgumentNullException(missingMember, "TSqlColumnIndex must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter only keeps this signature distinct from the internal six-argument
    /// constructor. Callers such as the Serializer pass 0 to reach the assignments without the null
    /// checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlColumnIndex(SqlKeyword index, SqlName indexName, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlWithIndexOption> withIndex, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamNode, int __filler)
      : base(0)
    {
      Index = index;
      IndexName = indexName;
      Keyword = keyword;
      WithIndex = withIndex;
      Value = value;
      FileStreamNode = fileStreamNode;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but it also keeps source location
    /// information by passing it on to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlColumnIndex(SqlKeyword index, SqlName indexName, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlWithIndexOption> withIndex, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamNode, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(index, indexName) ? index : null, indexName, keyword, withIndex, value, fileStreamNode)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnIndex(ref LocationInfo locationInfo, SqlKeyword index, SqlName indexName, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlWithIndexOption> withIndex, Option<TSqlOnPartitionOrExpr> value, Option<TSqlFileStreamOn> fileStreamNode)
      : base(ref locationInfo, false)
    {
      Index = index;
      IndexName = indexName;
      Keyword = keyword;
      WithIndex = withIndex;
      Value = value;
      FileStreamNode = fileStreamNode;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnIndex(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnIndex(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnIndex(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnIndex(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.ColumnIndex;

    /// <summary>
    /// Slot positions follow declaration order: 0 Index, 1 IndexName, 2 to 5 the optional parts.
    /// Each optional part fills the slot itself, so its empty state is handled by Option. Any index
    /// from 6 upward, or a negative one, throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0:
          return slot.Fill((Atom)Index);
        case 1:
          return slot.Fill((ICompound)IndexName);
        case 2:
          return Keyword.Fill(ref slot);
        case 3:
          return WithIndex.Fill(ref slot);
        case 4:
          return Value.Fill(ref slot);
        case 5:
          return FileStreamNode.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must stay equal to the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlColumnIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current value. Because the options are nullable Option values,
    /// passing an Option without a value clears that part instead. For example, Copy(withIndex:
    /// Option.New&lt;TSqlWithIndexOption&gt;(null)) drops the WITH options and keeps the rest,
    /// assuming Option.New of null gives an empty Option. Index cannot be changed here and is
    /// always carried over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlColumnIndex Copy(SqlName indexName = null, Option<TSqlClusteredNonClusteredKeyword>? keyword = null, Option<TSqlWithIndexOption>? withIndex = null, Option<TSqlOnPartitionOrExpr>? value = null, Option<TSqlFileStreamOn>? fileStreamNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TSqlColumnIndex copy = TSqlEmit.Instance.CreateColumnIndex(Index, indexName ?? IndexName, keyword ?? Keyword, withIndex ?? WithIndex, value ?? Value, fileStreamNode ?? FileStreamNode);
      // Records the link between this node and its copy through the supplied token source, which
      // may be null.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, this passes Index through the replacer context as well, so the keyword can
      // also be replaced.
      return TSqlEmit.Instance.CreateColumnIndex(ctx.Apply<SqlKeyword>(Index), ctx.Apply<SqlName>(IndexName), ctx.Apply<TSqlClusteredNonClusteredKeyword>(Keyword), ctx.Apply<TSqlWithIndexOption>(WithIndex), ctx.Apply<TSqlOnPartitionOrExpr>(Value), ctx.Apply<TSqlFileStreamOn>(FileStreamNode));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlColumnIndex, Builder>
    {
      /// <summary>
      /// Both error-node overloads bypass the null validation, so the resulting nodes may lack
      /// Index and IndexName.
      /// </summary>
      protected override TSqlColumnIndex CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlColumnIndex(ref location);
      }

      protected override TSqlColumnIndex CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlColumnIndex(text);
      }

      public override Builder CreateBuilder(TSqlColumnIndex node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute makes the serializer discoverable as an ISerializerDelegate through
    /// composition, and Key ties it to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlColumnIndex>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TSqlColumnIndex node, SerializerContext ctx)
      {
        // CreateObject reads the children back positionally, so this write order must match its
        // read order exactly.
        ctx.Write<SqlKeyword>(node.Index);
        ctx.Write<SqlName>(node.IndexName);
        node.Keyword.Serialize(ctx);
        node.WithIndex.Serialize(ctx);
        node.Value.Serialize(ctx);
        node.FileStreamNode.Serialize(ctx);
      }

      protected override TSqlColumnIndex CreateObject(SerializerContext ctx)
      {
        // Uses the int-filler constructor, so deserialized data is not null-checked here.
        return new TSqlColumnIndex((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlClusteredNonClusteredKeyword>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx), Option<TSqlOnPartitionOrExpr>.Read(ctx), Option<TSqlFileStreamOn>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlColumnIndex>
    {
      private BaseBuilder.Member<SqlName> indexName;
      private BaseBuilder.Member<TSqlClusteredNonClusteredKeyword> keyword;
      private BaseBuilder.Member<TSqlWithIndexOption> withIndex;
      private BaseBuilder.Member<TSqlOnPartitionOrExpr> value;
      private BaseBuilder.Member<TSqlFileStreamOn> fileStreamNode;

      /// <summary>
      /// Only options that hold a value are copied into the builder's members, so an empty option
      /// leaves its member unset. Index has no builder member and is not copied.
      /// </summary>
      public Builder(TSqlColumnIndex origin = null)
        : base(origin)
      {
        if (origin != null) {
          indexName.Value = origin.IndexName;
          if (origin.Keyword.HasValue) {
            keyword.Value = origin.Keyword.Value;
          }
          if (origin.WithIndex.HasValue) {
            withIndex.Value = origin.WithIndex.Value;
          }
          if (origin.Value.HasValue) {
            value.Value = origin.Value.Value;
          }
          if (origin.FileStreamNode.HasValue) {
            fileStreamNode.Value = origin.FileStreamNode.Value;
          }
        }
      }

      public override int TypeId => TSqlConstants.ColumnIndex;

      public SqlName IndexName
      {
        get { return indexName.Value; }
        // Null is rejected at assignment time here, whereas the optional members accept null.
        set { indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this); }
      }

      /// <summary>
      /// Gets, through the given factory, the child builder stored in the indexName member, so
      /// nested edits can be made in place before building.
      /// </summary>
      public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
      }

      public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
      }

      /// <summary>
      /// The ref-returning lambda lets the proxy read and write the builder's own member storage
      /// rather than a copy of it.
      /// </summary>
      public MemberProxy<SqlName> GetIndexNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexName);
      }

      public TSqlClusteredNonClusteredKeyword Keyword
      {
        get { return keyword.Value; }
        set { keyword.SetValue(value, this); }
      }

      public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlClusteredNonClusteredKeyword
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlClusteredNonClusteredKeyword, TNode, TBuilder>(factory, ref keyword);
      }

      public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlClusteredNonClusteredKeyword
      {
        keyword.SetBuilder((IAstBuilder<TSqlClusteredNonClusteredKeyword>)builder, this);
      }

      public MemberProxy<TSqlClusteredNonClusteredKeyword> GetKeywordSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, TSqlClusteredNonClusteredKeyword>(this, builder => ref builder.keyword);
      }

      public TSqlWithIndexOption WithIndex
      {
        get { return withIndex.Value; }
        set { withIndex.SetValue(value, this); }
      }

      public TBuilder GetWithIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlWithIndexOption
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithIndexOption, TNode, TBuilder>(factory, ref withIndex);
      }

      /// <summary>
      /// The only optional member with a parameterless shortcut; it uses TSqlWithIndexOption's
      /// default factory.
      /// </summary>
      public TSqlWithIndexOption.Builder GetWithIndexBuilder()
      {
        return GetWithIndexBuilder<TSqlWithIndexOption, TSqlWithIndexOption.Builder>(TSqlWithIndexOption.Factory);
      }

      public void SetWithIndexBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlWithIndexOption
      {
        withIndex.SetBuilder((IAstBuilder<TSqlWithIndexOption>)builder, this);
      }

      public MemberProxy<TSqlWithIndexOption> GetWithIndexSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, TSqlWithIndexOption>(this, builder => ref builder.withIndex);
      }

      public TSqlOnPartitionOrExpr Value
      {
        get { return this.value.Value; }
        set { this.value.SetValue(value, this); }
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlOnPartitionOrExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlOnPartitionOrExpr, TNode, TBuilder>(factory, ref value);
      }

      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlOnPartitionOrExpr
      {
        value.SetBuilder((IAstBuilder<TSqlOnPartitionOrExpr>)builder, this);
      }

      public MemberProxy<TSqlOnPartitionOrExpr> GetValueSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, TSqlOnPartitionOrExpr>(this, builder => ref builder.value);
      }

      public TSqlFileStreamOn FileStreamNode
      {
        get { return fileStreamNode.Value; }
        set { fileStreamNode.SetValue(value, this); }
      }

      public TBuilder GetFileStreamNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlFileStreamOn
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlFileStreamOn, TNode, TBuilder>(factory, ref fileStreamNode);
      }

      public void SetFileStreamNodeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlFileStreamOn
      {
        fileStreamNode.SetBuilder((IAstBuilder<TSqlFileStreamOn>)builder, this);
      }

      public MemberProxy<TSqlFileStreamOn> GetFileStreamNodeSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, TSqlFileStreamOn>(this, builder => ref builder.fileStreamNode);
      }

      /// <summary>
      /// For every optional member, a stored child builder wins over a plain value: its Build
      /// result is used, and the stored value is read only when there is no builder or Build
      /// returns null.
      /// </summary>
      protected override TSqlColumnIndex BuildImpl()
      {
        if (Origin != null) {
          SqlName originIndexName = indexName.GetValue();
          TSqlClusteredNonClusteredKeyword originKeyword = ((IBuilder<TSqlClusteredNonClusteredKeyword>)keyword.Builder)?.Build() ?? keyword.Value;
          TSqlWithIndexOption originWithIndex = ((IBuilder<TSqlWithIndexOption>)withIndex.Builder)?.Build() ?? withIndex.Value;
          TSqlOnPartitionOrExpr originValue = ((IBuilder<TSqlOnPartitionOrExpr>)value.Builder)?.Build() ?? value.Value;
          TSqlFileStreamOn originFileStreamNode = ((IBuilder<TSqlFileStreamOn>)fileStreamNode.Builder)?.Build() ?? fileStreamNode.Value;
          // Each part is wrapped by Option.New, so Copy never falls back to the origin's optional
          // parts. A null originIndexName, however, makes Copy keep the origin's name. The Index
          // keyword always comes from the origin.
          return Origin.Copy(
            originIndexName,
            Option.New<TSqlClusteredNonClusteredKeyword>(originKeyword),
            Option.New<TSqlWithIndexOption>(originWithIndex),
            Option.New<TSqlOnPartitionOrExpr>(originValue),
            Option.New<TSqlFileStreamOn>(originFileStreamNode),
            CopyTrackerToken);
        }
        // Without an origin, the node is made through TSqlEmit together with the builder's
        // Comments. An ArgumentNullException raised during that call is turned into a
        // missing-member exception; the origin path above has no such translation.
        try {
          SqlName builtIndexName = indexName.GetValue();
          TSqlClusteredNonClusteredKeyword builtKeyword = ((IBuilder<TSqlClusteredNonClusteredKeyword>)keyword.Builder)?.Build() ?? keyword.Value;
          TSqlWithIndexOption builtWithIndex = ((IBuilder<TSqlWithIndexOption>)withIndex.Builder)?.Build() ?? withIndex.Value;
          TSqlOnPartitionOrExpr builtValue = ((IBuilder<TSqlOnPartitionOrExpr>)value.Builder)?.Build() ?? value.Value;
          TSqlFileStreamOn builtFileStreamNode = ((IBuilder<TSqlFileStreamOn>)fileStreamNode.Builder)?.Build() ?? fileStreamNode.Value;
          return TSqlEmit.Instance.ColumnIndex(builtIndexName, builtKeyword, builtWithIndex, builtValue, builtFileStreamNode, Comments);
        } catch (ArgumentNullException missingMember) {
          throw GetMissingMemberException(missingMember);
        }
      }
    }
  }
}
