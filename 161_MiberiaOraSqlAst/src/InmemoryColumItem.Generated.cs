/*
 * Defines an immutable syntax-tree node with one required in-memory-or-not marker and an optional
 * column list, along with the factory, serializer and builder that produce it. The internal
 * constructors run MemberValidation first, so a null marker throws ArgumentNullException before
 * any field is assigned. The protected overloads assign fields without checks, and the error-node
 * overloads leave them unset. Tree walkers read the two children through GetSlot at indexes 0 and
 * 1. Copy, Replace and Builder never change fields in place: each ends in a call on
 * OraEmit.Instance that yields a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
  #pragma warning disable 1591

  public class OraInmemoryColumItem : OraCompound
  {
    public readonly OraInmemoryOrNoInmemory InMemoryOrNoInMemory;
    public readonly Zenletia.Common.AST.Option<OraInmemoryColumns> Columns;

    public const string NodeName = "InmemoryColumItem";

    /// <summary>
    /// The conditional only lets MemberValidation run inside the constructor initializer. It
    /// returns true or throws, so the null branch is never taken, and the trailing 0 selects the
    /// unchecked protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInmemoryColumItem(OraInmemoryOrNoInmemory inMemoryOrNoInMemory, Zenletia.Common.AST.Option<OraInmemoryColumns> columns) : this(MemberValidation(inMemoryOrNoInMemory) ? inMemoryOrNoInMemory : null, columns, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraInmemoryOrNoInmemory inMemoryOrNoInMemory)
    {
      // Only the marker is checked. Columns is an Option value type (Copy wraps it in
      // System.Nullable), so it cannot be null; an Option without a value means there is no column
      // list.
      if (inMemoryOrNoInMemory is null) throw new System.ArgumentNullException("InMemoryOrNoInMemory", "OraInmemoryColumItem must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// __filler exists only to give this overload a distinct signature and is ignored.
    /// Serializer.CreateObject uses this overload, so deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumItem(OraInmemoryOrNoInmemory inMemoryOrNoInMemory, Zenletia.Common.AST.Option<OraInmemoryColumns> columns, int __filler) : base(0)
    {
      this.InMemoryOrNoInMemory = inMemoryOrNoInMemory;
      this.Columns = columns;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraInmemoryColumItem(OraInmemoryOrNoInmemory inMemoryOrNoInMemory, Zenletia.Common.AST.Option<OraInmemoryColumns> columns, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inMemoryOrNoInMemory) ? inMemoryOrNoInMemory : null, columns)
    {
    }

    /// <summary>
    /// Reached from the location-aware internal constructor after validation, passing false for
    /// isError.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumItem(ref Zenletia.Common.AST.LocationInfo locationInfo, OraInmemoryOrNoInmemory inMemoryOrNoInMemory, Zenletia.Common.AST.Option<OraInmemoryColumns> columns) : base(ref locationInfo, false)
    {
      this.InMemoryOrNoInMemory = inMemoryOrNoInMemory;
      this.Columns = columns;
    }

    /// <summary>
    /// Both fields stay at their defaults, which is why readers of an error node cannot rely on
    /// InMemoryOrNoInMemory being set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumItem(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInmemoryColumItem(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

    /// <summary>
    /// Passes true for isError; NodeFactory.CreateErrorNode uses this overload for a location-only
    /// error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraInmemoryColumItem(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraInmemoryColumItem(Zenletia.Common.AST.PlainAtom node) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return OraConstants.InmemoryColumItem; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // Index 1 is delegated to Option.Fill, so the Option decides how an absent column list fills
      // the slot. Any index other than 0 or 1 throws, which matches SlotCount of 2.
      switch (index) {
        case 0: return slot.Fill(this.InMemoryOrNoInMemory);
        case 1: return this.Columns.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 2; }
    }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraInmemoryColumItem, OraInmemoryColumItem.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data. It differs from the key
    /// used by OraInmemoryColumns.
    /// </summary>
    private const long uniqueKey = 639276723778726564L;

    /// <summary>
    /// A null argument keeps the current value. columns is Nullable, so a caller can pass an Option
    /// without a value to drop the column list, which plain null could not express. For example,
    /// Copy(columns: emptyOption) keeps the marker and clears the columns. TrackCopy then links the
    /// result to this node using the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraInmemoryColumItem Copy(OraInmemoryOrNoInmemory inMemoryOrNoInMemory = null, System.Nullable<Zenletia.Common.AST.Option<OraInmemoryColumns>> columns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = OraEmit.Instance.CreateInmemoryColumItem((inMemoryOrNoInMemory ?? this.InMemoryOrNoInMemory), (columns == null ? this.Columns : columns.Value));
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // The replacer context is applied to each child in turn, and a new node is built from the
      // results.
      return OraEmit.Instance.CreateInmemoryColumItem(ctx.Apply(this.InMemoryOrNoInMemory),
                                                           ctx.Apply(this.Columns));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraInmemoryColumItem, OraInmemoryColumItem.Builder>
    {
      protected override OraInmemoryColumItem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new OraInmemoryColumItem(ref location);
      }

      protected override OraInmemoryColumItem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new OraInmemoryColumItem(text);
      }

      public override OraInmemoryColumItem.Builder CreateBuilder(OraInmemoryColumItem node)
      {
        return new OraInmemoryColumItem.Builder(node);
      }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate for discovery. WriteChildren and CreateObject must handle
    /// the children in the same order: marker first, then the Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraInmemoryColumItem>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraInmemoryColumItem node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.InMemoryOrNoInMemory);
        node.Columns.Serialize(ctx);
      }

      protected override OraInmemoryColumItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads back in write order and goes through the unchecked overload, so a null marker from
        // the stream is not rejected here.
        return new OraInmemoryColumItem((OraInmemoryOrNoInmemory) ctx.Read(), Zenletia.Common.AST.Option<OraInmemoryColumns>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Each child is held in a Member, which can carry either a finished node or a nested builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraInmemoryColumItem>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<OraInmemoryOrNoInmemory> inMemoryOrNoInMemory;
      private Zenletia.Common.AST.BaseBuilder.Member<OraInmemoryColumns> columns;

      public Builder(OraInmemoryColumItem origin = null) : base(origin)
      {
        if (origin != null) {
          this.inMemoryOrNoInMemory.Value = origin.InMemoryOrNoInMemory;
          // Columns is copied only when present, so an origin without columns leaves the member
          // unset.
          if (origin.Columns.HasValue)
            this.columns.Value = origin.Columns.Value;
        }
      }

      public override int TypeId {
        get { return OraConstants.InmemoryColumItem; }
      }

      public OraInmemoryOrNoInmemory InMemoryOrNoInMemory {
        get { return this.inMemoryOrNoInMemory.Value; }
        // Null is refused here. The Columns setter below accepts null, which stands for the absent
        // optional list.
        set { this.inMemoryOrNoInMemory.SetValue(value ?? throw new System.ArgumentNullException("value", "InMemoryOrNoInMemory value can't be null."), this); }
      }

      public TBuilder GetInMemoryOrNoInMemoryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraInmemoryOrNoInmemory where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // The cast reaches GetBuilder through the IBaseBuilder interface and hands over the member
        // by ref, so the nested builder is stored in this builder's own field.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.inMemoryOrNoInMemory);
      }

      public OraInmemoryOrNoInmemory.Builder GetInMemoryOrNoInMemoryBuilder()
      {
        return GetInMemoryOrNoInMemoryBuilder<Miberia.Ora.Sql.Ast.OraInmemoryOrNoInmemory, Miberia.Ora.Sql.Ast.OraInmemoryOrNoInmemory.Builder>(Miberia.Ora.Sql.Ast.OraInmemoryOrNoInmemory.Factory);
      }

      public void SetInMemoryOrNoInMemoryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraInmemoryOrNoInmemory
      {
        this.inMemoryOrNoInMemory.SetBuilder(builder, this);;
      }

      public Zenletia.Common.AST.MemberProxy<OraInmemoryOrNoInmemory> GetInMemoryOrNoInMemorySlot()
      {
        // The lambda returns the field by ref, so the proxy reads and writes the builder's member
        // in place.
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraInmemoryOrNoInmemory, OraInmemoryColumItem.Builder>(builder => ref builder.inMemoryOrNoInMemory));
      }

      public OraInmemoryColumns Columns {
        get { return this.columns.Value; }
        set { this.columns.SetValue(value, this); }
      }

      public TBuilder GetColumnsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraInmemoryColumns where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.columns);
      }

      public OraInmemoryColumns.Builder GetColumnsBuilder()
      {
        return GetColumnsBuilder<Miberia.Ora.Sql.Ast.OraInmemoryColumns, Miberia.Ora.Sql.Ast.OraInmemoryColumns.Builder>(Miberia.Ora.Sql.Ast.OraInmemoryColumns.Factory);
      }

      public void SetColumnsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraInmemoryColumns
      {
        this.columns.SetBuilder(builder, this);;
      }

      public Zenletia.Common.AST.MemberProxy<OraInmemoryColumns> GetColumnsSlot()
      {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraInmemoryColumns, OraInmemoryColumItem.Builder>(builder => ref builder.columns));
      }

      protected override OraInmemoryColumItem BuildImpl()
      {
        // When an origin exists, Build delegates to Copy, so the result is tracked against the
        // origin. A pending nested builder for Columns takes precedence over the stored value.
        if (this.Origin != null)
          return this.Origin.Copy(this.inMemoryOrNoInMemory.GetValue(), Zenletia.Common.AST.Option.New(this.columns.Builder?.Build() ?? this.columns.Value), this.CopyTrackerToken);
        // Without an origin, a missing marker surfaces as ArgumentNullException, and
        // GetMissingMemberException turns it into this builder's missing-member error.
        try {  return OraEmit.Instance.InmemoryColumItem(this.inMemoryOrNoInMemory.GetValue(), this.columns.Builder?.Build() ?? this.columns.Value);
        }
        catch (System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }
  }
#pragma warning restore 1591
}
