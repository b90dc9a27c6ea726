/*
 * Represents a Spark pivot column given as a list of column names, wrapping one SqlColumnNameList
 * child. The constructors, error-node factory, serializer and builder follow the same pattern as
 * the single-name pivot column. Copying goes through the inner list, so the replacement name
 * sequence is handed to SqlColumnNameList.Copy instead of being stored here. The builder builds
 * any nested child builder before falling back to a plain value.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  public class SparkPivotColumnNameList : SparkPivotColumnList {
    public const string NodeName = "PivotColumnNameList";

    public readonly SqlColumnNameList ColumnNameList;

    /// <summary>
    /// Validation happens in the initializer, so a null list throws ArgumentNullException before
    /// any base construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkPivotColumnNameList(SqlColumnNameList columnNameList)
      : this(MemberValidation(columnNameList) ? columnNameList : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlColumnNameList columnNameList) {
      if (columnNameList == null)
        throw new ArgumentNullException("ColumnNameList", "SparkPivotColumnNameList must not contain null members.");

      return true;
    }

    /// <summary>
    /// Skips validation. The filler int only tells this overload apart from the public one, and the
    /// serializer relies on it to rebuild nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnNameList(SqlColumnNameList columnNameList, int __filler)
      : base(0) {
      ColumnNameList = columnNameList;
    }

    /// <summary>
    /// Adds the source location to the validating path and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkPivotColumnNameList(SqlColumnNameList columnNameList, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(columnNameList) ? columnNameList : null) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnNameList(ref LocationInfo locationInfo, SqlColumnNameList columnNameList)
      : base(ref locationInfo, false) {
      ColumnNameList = columnNameList;
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnNameList(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkPivotColumnNameList(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Error node at a location, with ColumnNameList left unset; the factory produces these for
    /// recovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkPivotColumnNameList(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnNameList(PlainAtom node)
      : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SparkConstants.PivotColumnNameList; } }

    /// <summary>
    /// The list is the only slot at index 0, consistent with SlotCount 1; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0)
        return slot.Fill(ColumnNameList);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    private class Factory1138 : Factory<SparkPivotColumnNameList, Builder> {
      protected override SparkPivotColumnNameList CreateErrorNode(ref LocationInfo location) {
        return new SparkPivotColumnNameList(ref location);
      }
      protected override SparkPivotColumnNameList CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkPivotColumnNameList(text);
      }
      public override Builder CreateBuilder(SparkPivotColumnNameList node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Created lazily by the Factory getter and cached for later calls.
    /// </summary>
    private static Factory1138 factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SparkPivotColumnNameList, Builder> Factory {
      get {
        return factory ?? (factory = new Factory1138());
      }
    }

    /// <summary>
    /// The replacement name sequence and the tracker source go to the inner list's Copy, and the
    /// result is wrapped in a new node. The tracker source is then used again to track this node's
    /// own copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPivotColumnNameList Copy(
      Sequence<SqlName, SqlComma> columnNames = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    ) {
      var result = SparkEmit.Instance.CreatePivotColumnNameList(
        ColumnNameList.Copy(columnNames, trackerTokenSource)
      );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Builds a new node from the list after the replacer context has applied its substitutions to
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SparkEmit.Instance.CreatePivotColumnNameList(ctx.Apply(ColumnNameList)
       );
    }

    private const long uniqueKey = 638379769184667120L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkPivotColumnNameList> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes exactly one child. CreateObject reads it back in the same position and casts it to
      /// SqlColumnNameList.
      /// </summary>
      protected override void WriteChildren(SparkPivotColumnNameList node, SerializerContext ctx) {
        ctx.Write(node.ColumnNameList);
      }
      protected override SparkPivotColumnNameList CreateObject(SerializerContext ctx) {
        return new SparkPivotColumnNameList((SqlColumnNameList)ctx.Read(), 0
        );
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkPivotColumnNameList> {
      /// <summary>
      /// Seeds the member with the origin's list so that unchanged builds keep it.
      /// </summary>
      public Builder(SparkPivotColumnNameList origin = null)
        : base(origin) {
        if (origin != null) {
          columnNameList.Value = origin.ColumnNameList;
        }
      }

      public override int TypeId { get { return SparkConstants.PivotColumnNameList; } }

      private Member<SqlColumnNameList> columnNameList;

      public SqlColumnNameList ColumnNameList {
        get {
          return columnNameList.Value;
        }
        // Null is rejected at once, not left for BuildImpl to report.
        set {
          columnNameList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnNameList value can't be null."), this);
        }
      }

      public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlColumnNameList
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref columnNameList);
      }

      /// <summary>
      /// Convenience overload that uses the standard SqlColumnNameList factory to obtain or create
      /// a nested builder for the list.
      /// </summary>
      public SqlColumnNameList.Builder GetColumnNameListBuilder() {
        return GetColumnNameListBuilder(SqlColumnNameList.Factory);
      }

      public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlColumnNameList {
        columnNameList.SetBuilder(builder, this);
      }

      public MemberProxy<SqlColumnNameList> GetColumnNameListSlot() {
        return CreateMemberProxy(this, a => ref a.columnNameList);
      }
      /// <summary>
      /// A nested builder, when one is set, is built and takes precedence over the stored value.
      /// There is no origin branch, so an edited node is always recreated through SparkEmit. A
      /// missing list ends as ArgumentNullException from the emitter, which becomes a
      /// missing-member exception.
      /// </summary>
      protected override SparkPivotColumnNameList BuildImpl() {
        try {
          return SparkEmit.Instance.PivotColumnNameList(
              columnNameList.Builder?.Build() ?? columnNameList.Value );
        } catch (ArgumentNullException exc) {
          throw GetMissingMemberException(exc);
        }
      }
    }
  }

}
