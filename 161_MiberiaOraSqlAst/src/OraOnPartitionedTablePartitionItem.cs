/*
 * Represents one partition item of an Oracle ON partitioned-table clause as a node with read-only
 * fields: a Partition keyword, plus the Ident and PartitionDescription held by the base class. The
 * internal constructors run MemberValidation first and throw ArgumentNullException for a missing
 * keyword or description. They then chain to protected constructors that store the values, while
 * the error and raw-text constructors build placeholder nodes for NodeFactory. GetSlot exposes the
 * three children in the order keyword, name, description, and the Serializer writes and reads them
 * in that same order. Copy, Replace and Builder never change this node; each makes a new one
 * through OraEmit.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{

  public class OraOnPartitionedTablePartitionItem : OraOnPartitionedTableItem
  {

    /// <summary>
    /// Keyword that opens the item; it fills slot 0 and is serialized before Ident and
    /// PartitionDescription.
    /// </summary>
    [FirstAttribute]
    public readonly SqlKeyword Partition;

    public const string NodeName = "OnPartitionedTablePartitionItem";

    /// <summary>
    /// Returned by Serializer.Key to identify the serializer for this node type.
    /// </summary>
    private const long uniqueKey = 639276723779917137L;

    [ExcludeFromCodeCoverage]
    internal OraOnPartitionedTablePartitionItem(SqlKeyword partition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription) : this(MemberValidation(partition, partitionDescription) ? partition : default, ident, partitionDescription, 0) { }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword partition, OraOnPartitionedTableItemDescription partitionDescription)
    {
      // Only the first null found is reported: with both partition and partitionDescription null,
      // the exception names Partition.
      string __invalidMemberName = null;
      if (partition == null) __invalidMemberName = nameof(Partition);
      else if (partitionDescription == null) __invalidMemberName = nameof(PartitionDescription);
      if (__invalidMemberName != null) throw new System.ArgumentNullException(__invalidMemberName, "OraOnPartitionedTablePartitionItem must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTablePartitionItem(SqlKeyword partition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, int __filler) : base(ident, partitionDescription, 0)
    {
      this.Partition = partition;
    }

    [ExcludeFromCodeCoverage]
    internal OraOnPartitionedTablePartitionItem(SqlKeyword partition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, partitionDescription) ? partition : default, ident, partitionDescription) { }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTablePartitionItem(ref LocationInfo locationInfo, SqlKeyword partition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription) : base(ref locationInfo, ident, partitionDescription)
    {
      this.Partition = partition;
    }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTablePartitionItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal OraOnPartitionedTablePartitionItem(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal OraOnPartitionedTablePartitionItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraOnPartitionedTablePartitionItem(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.OnPartitionedTablePartitionItem; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Partition);
        case 1:
          return this.Ident.Fill(ref slot);
        case 2:
          return slot.Fill(((ICompound)this.PartitionDescription));
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraOnPartitionedTablePartitionItem, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    private class NodeFactory : Factory<OraOnPartitionedTablePartitionItem, Builder>
    {

      [ExcludeFromCodeCoverage]
      protected override OraOnPartitionedTablePartitionItem CreateErrorNode(ref LocationInfo location)
      {
        return new OraOnPartitionedTablePartitionItem(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraOnPartitionedTablePartitionItem CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraOnPartitionedTablePartitionItem(text);
      }

      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(OraOnPartitionedTablePartitionItem node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    protected override OraOnPartitionedTableItem CopyOnPartitionedTableItem(Option<SqlName> ?ident, OraOnPartitionedTableItemDescription partitionDescription, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(ident, partitionDescription, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public OraOnPartitionedTablePartitionItem Copy(Option<SqlName> ?ident = null, OraOnPartitionedTableItemDescription partitionDescription = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraOnPartitionedTablePartitionItem ret = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOnPartitionedTablePartitionItem(this.Partition, ident.HasValue ? ident.Value : this.Ident, partitionDescription ?? this.PartitionDescription);
      // Registers the new node with the optional tracker token source before it is returned.
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateOnPartitionedTablePartitionItem(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Partition), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Ident), ctx.Apply<OraOnPartitionedTableItemDescription>(this.PartitionDescription));
    }

    [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OraOnPartitionedTablePartitionItem>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// The order must match CreateObject: keyword, then Ident through its own Option
      /// serialization, then description.
      /// </summary>
      protected override void WriteChildren(OraOnPartitionedTablePartitionItem node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Partition);
        node.Ident.Serialize(ctx);
        ctx.Write(node.PartitionDescription);
      }

      protected override OraOnPartitionedTablePartitionItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new OraOnPartitionedTablePartitionItem((SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraOnPartitionedTableItemDescription)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraOnPartitionedTablePartitionItem>
    {
      /// <summary>
      /// Seeds the member slots from an existing node, and an origin without a name leaves the
      /// ident slot unset. Partition has no slot; builds from an origin keep the origin's keyword
      /// through Copy.
      /// </summary>
      public Builder(OraOnPartitionedTablePartitionItem origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Ident.HasValue)
          {
            this.ident.Value = origin.Ident.Value;
          }

          this.partitionDescription.Value = origin.PartitionDescription;
        }
      }

      public override int TypeId { get { return OraConstants.OnPartitionedTablePartitionItem; } }
      Member<Miberia.AnsiSql.AST.SqlName> ident;
      public Miberia.AnsiSql.AST.SqlName Ident
      {
        get { return this.ident.Value; }
        set { this.ident.SetValue(value, this); }
      }

      /// <summary>
      /// Gives a nested builder for the name slot, made by the given factory. In BuildImpl its
      /// built result takes precedence over a plain Ident value.
      /// </summary>
      public TBuilder GetIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : Miberia.AnsiSql.AST.SqlName
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref ident);
      }

      public void SetIdentBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : Miberia.AnsiSql.AST.SqlName
      {
        this.ident.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIdentSlot()
      {
        // The proxy reaches the ident field by reference, so writes through it land in this
        // builder.
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.ident);
      }
      Member<OraOnPartitionedTableItemDescription> partitionDescription;
      public OraOnPartitionedTableItemDescription PartitionDescription
      {
        get { return this.partitionDescription.Value; }
        set
        {
          // Unlike Ident, the description is required, so null is rejected when it is set rather
          // than when the node is built.
          if (value == null)
            throw new System.ArgumentNullException("value", "PartitionDescription value can't be null.");
          this.partitionDescription.SetValue(value, this);
        }
      }

      public TBuilder GetPartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : OraOnPartitionedTableItemDescription
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref partitionDescription);
      }

      /// <summary>
      /// Convenience overload that uses the description node's own Factory.
      /// </summary>
      public Miberia.Ora.Sql.Ast.OraOnPartitionedTableItemDescription.Builder GetPartitionDescriptionBuilder()
      {
        return GetPartitionDescriptionBuilder(Miberia.Ora.Sql.Ast.OraOnPartitionedTableItemDescription.Factory);
      }

      public void SetPartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : OraOnPartitionedTableItemDescription
      {
        this.partitionDescription.SetBuilder(builder, this);
      }

      public MemberProxy<OraOnPartitionedTableItemDescription> GetPartitionDescriptionSlot()
      {
        return CreateMemberProxy<Builder, OraOnPartitionedTableItemDescription>(this, builder => ref builder.partitionDescription);
      }

      protected override OraOnPartitionedTablePartitionItem BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
              ident: Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlName>((this.ident.Builder as IBuilder<Miberia.AnsiSql.AST.SqlName>)?.Build() ?? this.ident.Value),
              partitionDescription: (this.partitionDescription.Builder as IBuilder<OraOnPartitionedTableItemDescription>)?.Build() ?? this.partitionDescription.Value,
              trackerTokenSource: this.CopyTrackerToken
              );
        }
        else
        {
          // Without an origin, an ArgumentNullException from OraEmit is rethrown as this builder's
          // missing-member exception. Comments gathered on the builder are passed along.
          try
          {
            return Miberia.Ora.Sql.Ast.OraEmit.Instance.OnPartitionedTablePartitionItem(
                ident: (this.ident.Builder as IBuilder<Miberia.AnsiSql.AST.SqlName>)?.Build() ?? this.ident.Value,
                partitionDescription: (this.partitionDescription.Builder as IBuilder<OraOnPartitionedTableItemDescription>)?.Build() ?? this.partitionDescription.Value,
                comments: this.Comments
                );
          }
          catch (System.ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
        }
      }
    }
  }
}
