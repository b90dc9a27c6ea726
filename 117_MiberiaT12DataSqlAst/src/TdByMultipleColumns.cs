/*
 * Syntax-tree node pairing a By keyword with an IndexColumns child of type TdMultipleColumns. The
 * internal constructors reject a null child. The protected constructors store the children
 * unchecked or build error nodes without them. Slots, serialization and Replace use the order By,
 * then IndexColumns. The builder holds IndexColumns either as a value or as a nested builder, and
 * it produces the node through Copy or TdEmit.Instance. Only IndexColumns can be changed; By is
 * reused from the origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
  public class TdByMultipleColumns : TdCompound
  {
    public readonly SqlKeyword By;

    /// <summary>
    /// A compound child rather than a keyword, which is why GetSlot fills it as ICompound.
    /// </summary>
    public readonly TdMultipleColumns IndexColumns;

    public const string NodeName = "ByMultipleColumns";

    private static TdByMultipleColumns.NodeFactory factory;

    private const long uniqueKey = 639276723623943423L;

    [ExcludeFromCodeCoverage]
    internal TdByMultipleColumns(SqlKeyword by, TdMultipleColumns indexColumns) : this(TdByMultipleColumns.MemberValidation(by, indexColumns) ? by : null, indexColumns, 0)
    {
    }

    /// <summary>
    /// By is checked first, so if both members are null the exception names only "By".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword by, TdMultipleColumns indexColumns)
    {
      string message = by == null ? "By" : (indexColumns == null ? "IndexColumns" : null);
      if (message != null)
        throw new ArgumentNullException(message, "TdByMultipleColumns must not contain null members.");
      return true;
    }

    /// <summary>
    /// Unchecked constructor; the int only separates its signature from the validating one, and the
    /// serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdByMultipleColumns(SqlKeyword by, TdMultipleColumns indexColumns, int __filler)
      : base(0)
    {
      this.By = by;
      this.IndexColumns = indexColumns;
    }

    [ExcludeFromCodeCoverage]
    internal TdByMultipleColumns(SqlKeyword by, TdMultipleColumns indexColumns, ref LocationInfo locationInfo) : this(ref locationInfo, TdByMultipleColumns.MemberValidation(by, indexColumns) ? by : null, indexColumns)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdByMultipleColumns(
      ref LocationInfo locationInfo,
      SqlKeyword by,
      TdMultipleColumns indexColumns)
      : base(ref locationInfo, false)
    {
      this.By = by;
      this.IndexColumns = indexColumns;
    }

    [ExcludeFromCodeCoverage]
    protected TdByMultipleColumns(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdByMultipleColumns(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory: it passes isError true and leaves both children
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdByMultipleColumns(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdByMultipleColumns(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ByMultipleColumns;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is filled as an atom and slot 1 as a compound node; any other index throws,
      // matching SlotCount of 2.
      switch (index)
      {
        case 0:
          return slot.Fill((Atom) this.By);
        case 1:
          return slot.Fill((ICompound) this.IndexColumns);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// The factory is created on first access and then cached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdByMultipleColumns, TdByMultipleColumns.Builder> Factory => TdByMultipleColumns.factory ?? (TdByMultipleColumns.factory = new TdByMultipleColumns.NodeFactory());

    /// <summary>
    /// A null indexColumns keeps the current child, so null cannot clear it; By is always reused
    /// from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdByMultipleColumns Copy(TdMultipleColumns indexColumns = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdByMultipleColumns copy = TdEmit.Instance.CreateByMultipleColumns(this.By, indexColumns ?? this.IndexColumns);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Both children go through the replacer context before a new node is built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateByMultipleColumns(ctx.Apply<SqlKeyword>(this.By), ctx.Apply<TdMultipleColumns>(this.IndexColumns));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdByMultipleColumns, TdByMultipleColumns.Builder>
    {
      protected override TdByMultipleColumns CreateErrorNode(ref LocationInfo location) => new TdByMultipleColumns(ref location);

      protected override TdByMultipleColumns CreateErrorNode(Sequence<PlainAtom> text) => new TdByMultipleColumns(text);

      public override TdByMultipleColumns.Builder CreateBuilder(TdByMultipleColumns node) => new TdByMultipleColumns.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdByMultipleColumns>
    {
      public override long Key => TdByMultipleColumns.uniqueKey;

      /// <summary>
      /// CreateObject reads the children back in this same order, By first, then IndexColumns.
      /// </summary>
      protected override void WriteChildren(TdByMultipleColumns node, SerializerContext ctx)
      {
        ctx.Write(node.By);
        ctx.Write(node.IndexColumns);
      }

      /// <summary>
      /// The casts assume the stream holds the two children in written order; the unchecked
      /// constructor skips the null check.
      /// </summary>
      protected override TdByMultipleColumns CreateObject(SerializerContext ctx) => new TdByMultipleColumns((SqlKeyword) ctx.Read(), (TdMultipleColumns) ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdByMultipleColumns>
    {
      /// <summary>
      /// Holds either a plain value or a nested builder for IndexColumns; BuildImpl prefers the
      /// nested builder's result when one is present.
      /// </summary>
      private BaseBuilder.Member<TdMultipleColumns> indexColumns;

      public Builder(TdByMultipleColumns origin = null)
        : base(origin)
      {
        if (origin == null)
          return;
        // Without an origin, the member starts unset, so building a fresh node depends on a value
        // or builder being supplied.
        this.indexColumns.Value = origin.IndexColumns;
      }

      public override int TypeId => TdConstants.ByMultipleColumns;

      public TdMultipleColumns IndexColumns
      {
        get => this.indexColumns.Value;
        // Null is rejected at assignment; SetValue also receives this builder.
        set => this.indexColumns.SetValue(value ?? throw new ArgumentNullException(nameof (value), "IndexColumns value can't be null."), this);
      }

      /// <summary>
      /// Passes the member by reference to the base GetBuilder helper, together with a factory for
      /// the wanted TdMultipleColumns subtype and its builder type.
      /// </summary>
      public TBuilder GetIndexColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdMultipleColumns where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdMultipleColumns, TNode, TBuilder>(factory, ref this.indexColumns);

      /// <summary>
      /// Overload that uses the default TdMultipleColumns factory and builder.
      /// </summary>
      public TdMultipleColumns.Builder GetIndexColumnsBuilder() => this.GetIndexColumnsBuilder<TdMultipleColumns, TdMultipleColumns.Builder>(TdMultipleColumns.Factory);

      /// <summary>
      /// Accepts a builder for any TdMultipleColumns subtype, cast to the base builder interface
      /// before it is stored in the member.
      /// </summary>
      public void SetIndexColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMultipleColumns => this.indexColumns.SetBuilder((IAstBuilder<TdMultipleColumns>) builder, this);

      /// <summary>
      /// The lambda returns the field by reference, so the proxy works on this builder's own member
      /// rather than on a copy of it.
      /// </summary>
      public MemberProxy<TdMultipleColumns> GetIndexColumnsSlot() => BaseBuilder.CreateMemberProxy<TdByMultipleColumns.Builder, TdMultipleColumns>(this, builder => ref builder.indexColumns);

      /// <summary>
      /// If a nested builder exists its Build result is used, else the stored value. With an
      /// origin, the node is copied and tracked. Otherwise TdEmit.Instance.ByMultipleColumns builds
      /// it, and an ArgumentNullException is rethrown as the builder's missing-member exception.
      /// </summary>
      protected override TdByMultipleColumns BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy((this.indexColumns.Builder?.Build()) ?? this.indexColumns.Value, this.CopyTrackerToken);
        try
        {
          return TdEmit.Instance.ByMultipleColumns((this.indexColumns.Builder?.Build()) ?? this.indexColumns.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
