/*
 * Models an Oracle out-of-line partition storage clause as a syntax-tree node with six children in
 * a fixed order: a partition keyword, a name, a sequence of storage or column property items, an
 * optional left parenthesis, a comma-separated subpartition list and an optional right
 * parenthesis. The internal constructors run MemberValidation before delegating to protected
 * constructors that only assign fields. GetSlot, the Serializer and Replace all walk the children
 * in that same order. Builder keeps mutable member values and, in BuildImpl, either copies its
 * origin node or emits a new one through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
  using Compound = Zenletia.Common.AST.Compound;
  using ICompound = Zenletia.Common.AST.ICompound;
  using Atom = Zenletia.Common.AST.Atom;
  using PlainAtom = Zenletia.Common.AST.PlainAtom;

  public class OraOutOfLinePartStorage
    : OraCompound
  {
    /// <summary>
    /// The Copy method and the Builder take no partition argument, so copies reuse this keyword;
    /// only Replace passes it through a context.
    /// </summary>
    public readonly OraKeyword Partition;
    public readonly SqlName Name;
    public readonly Sequence<OraNestedTableOrLobStorageOrVarrayColProp> Items;
    /// <summary>
    /// Lpar and Rpar are Option values, so an absent parenthesis is an empty option rather than
    /// null, and validation does not check them.
    /// </summary>
    public readonly Option<SqlPunctuator> Lpar;
    public readonly Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> Subpartitions;
    public readonly Option<SqlPunctuator> Rpar;

    public const string NodeName = "OutOfLinePartStorage";

    /// <summary>
    /// Created on first read of the Factory property and reused after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Identifies this node type to the serializer; Serializer.Key returns it.
    /// </summary>
    private const long uniqueKey = 639276723778274891L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes the
    /// partition through unchanged; placing it inside the constructor chain makes the check run
    /// before any base constructor. The trailing 0 selects the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraOutOfLinePartStorage(OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Option<SqlPunctuator> lpar, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions, Option<SqlPunctuator> rpar)
      : this(MemberValidation(partition, name, items, subpartitions) ? partition : default(OraKeyword), name, items, lpar, subpartitions, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions)
    {
      // Reports the first null member in the order Partition, Name, Items, Subpartitions; for
      // example, if both name and items are null, paramName is "Name".
      string paramName = partition == null ? "Partition" : name == null ? "Name" : items == null ? "Items" : subpartitions == null ? "Subpartitions" : default;
      if (paramName != null)
      {
        throw new System.ArgumentNullException(paramName, "OraOutOfLinePartStorage must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// The unused int parameter only gives this overload a distinct signature from the internal
    /// one; it skips validation and calls base(0) without a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraOutOfLinePartStorage(OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Option<SqlPunctuator> lpar, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions, Option<SqlPunctuator> rpar, int __filler)
    : base(0)
    {
      this.Partition = partition;
      this.Name = name;
      this.Items = items;
      this.Lpar = lpar;
      this.Subpartitions = subpartitions;
      this.Rpar = rpar;
    }
    /// <summary>
    /// Same validation as the location-less constructor, but the source location is forwarded to
    /// the base node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraOutOfLinePartStorage(OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Option<SqlPunctuator> lpar, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(partition, name, items, subpartitions) ? partition : default(OraKeyword), name, items, lpar, subpartitions, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraOutOfLinePartStorage(ref LocationInfo locationInfo, OraKeyword partition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items, Option<SqlPunctuator> lpar, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions, Option<SqlPunctuator> rpar)
    : base(ref locationInfo, false)
    {
      this.Partition = partition;
      this.Name = name;
      this.Items = items;
      this.Lpar = lpar;
      this.Subpartitions = subpartitions;
      this.Rpar = rpar;
    }

    ///<summary>Constructor used when a syntax error is found.</summary>
    [ExcludeFromCodeCoverage]
    protected OraOutOfLinePartStorage(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    ///<summary>Constructor used when an error is found whithin the children nodes.</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraOutOfLinePartStorage(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    ///<summary>Constructor used internally to create an error node.</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraOutOfLinePartStorage(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    ///<summary>Constructor used when a PlainAtom error node is generated by the parser.</summary>
    [ExcludeFromCodeCoverage]
    protected OraOutOfLinePartStorage(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.OutOfLinePartStorage; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the field order, the same order WriteChildren and Replace use.
      switch (index)
      {
        case 0: return slot.Fill(this.Partition);
        case 1: return slot.Fill(this.Name);
        // Sequences and options fill the slot themselves, while the two required children go
        // through slot.Fill.
        case 2: return this.Items.Fill(ref slot);
        case 3: return this.Lpar.Fill(ref slot);
        case 4: return this.Subpartitions.Fill(ref slot);
        case 5: return this.Rpar.Fill(ref slot);
        // SlotCount is 6, so any index outside 0 to 5 ends here.
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OraOutOfLinePartStorage, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    public OraOutOfLinePartStorage Copy(SqlName name = null, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items = null, bool? lpar = null, Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current member. For the parentheses, null keeps the existing
      // option, true puts in a fresh punctuator and false clears it; for example, Copy(lpar:
      // false) drops the left parenthesis but keeps Rpar as it was.
      var copy = OraEmit.Instance.CreateOutOfLinePartStorage(this.Partition, name ?? this.Name, items ?? this.Items, lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)AnsiSql.AST.Punctuator.Lpar : Option.Empty) : this.Lpar, subpartitions ?? this.Subpartitions, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)AnsiSql.AST.Punctuator.Rpar : Option.Empty) : this.Rpar);
      TrackCopy(copy, trackerTokenSource);
        
      return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, every child including Partition is passed through ctx.Apply before a new node
      // is emitted.
      return OraEmit.Instance.CreateOutOfLinePartStorage(ctx.Apply(this.Partition), ctx.Apply(this.Name), ctx.Apply(this.Items), ctx.Apply(this.Lpar), ctx.Apply(this.Subpartitions), ctx.Apply(this.Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraOutOfLinePartStorage, Builder>
    {
      /// <summary>
      /// The location-only constructor calls the base with isError set to true, so this yields an
      /// error node.
      /// </summary>
      protected override OraOutOfLinePartStorage CreateErrorNode(ref LocationInfo location)
      {
        return new OraOutOfLinePartStorage(ref location);
      }
      
      protected override OraOutOfLinePartStorage CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraOutOfLinePartStorage(text);
      }
      
      public override Builder CreateBuilder(OraOutOfLinePartStorage node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraOutOfLinePartStorage>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject, or deserialized members
      /// would be cast to the wrong types.
      /// </summary>
      protected override void WriteChildren(OraOutOfLinePartStorage node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Partition);
        ctx.Write(node.Name);
        node.Items.Serialize(ctx);
        node.Lpar.Serialize(ctx);
        node.Subpartitions.Serialize(ctx);
        node.Rpar.Serialize(ctx);
      }

      protected override OraOutOfLinePartStorage CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the filler constructor, so no null check runs on the values read back.
        return new OraOutOfLinePartStorage((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<OraNestedTableOrLobStorageOrVarrayColProp>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<OraOutOfLinePartStorageSubpartition, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder
      : CompoundBuilder<OraOutOfLinePartStorage>
    {
      /// <summary>
      /// Member lets the name hold either a value or a nested builder, set through SetNameBuilder
      /// or GetNameBuilder.
      /// </summary>
      private Member<SqlName> name;
      private Sequence<OraNestedTableOrLobStorageOrVarrayColProp> items;
      /// <summary>
      /// Created on demand from items; when present, BuildImpl uses its Build result instead of
      /// items.
      /// </summary>
      private SequenceBuilder<OraNestedTableOrLobStorageOrVarrayColProp> itemsBuilder;

      /// <summary>
      /// Null means "not set": on the origin path Copy then keeps the origin's parenthesis, and
      /// otherwise null is passed on to OraEmit.
      /// </summary>
      private bool? lpar;

      private Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitions;
      private SequenceBuilder<OraOutOfLinePartStorageSubpartition, SqlComma> subpartitionsBuilder;

      private bool? rpar;

      public Builder(OraOutOfLinePartStorage origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.name.Value = origin.Name;
          this.items = origin.Items;
          // Set only when the origin has a parenthesis, so an absent one leaves lpar null instead
          // of false; the value stored is HasValue and is therefore true here.
          if (origin.Lpar.HasValue)
          {
            this.lpar = origin.Lpar.HasValue;
          }
          this.subpartitions = origin.Subpartitions;
          if (origin.Rpar.HasValue)
          {
            this.rpar = origin.Rpar.HasValue;
          }
        }
      }

      public override int TypeId { get { return OraConstants.OutOfLinePartStorage; } }
      
      public SqlName Name
      { 
        get
        {
          return this.name.Value;
        }
        set
        {
          // Null is rejected right away instead of surfacing later as a missing member in
          // BuildImpl.
          this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
        }
      }
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.name);
      }
      
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        this.name.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
      {
        // The lambda returns a reference to the name field, so the proxy reads and writes the
        // builder's own Member value.
        return CreateMemberProxy(this, someBuilder => { return ref someBuilder.name; });
      }

      public SequenceBuilder<OraNestedTableOrLobStorageOrVarrayColProp> ItemsBuilder
      { 
        get
        {
          // The first read wraps the current items; later reads return the same builder until
          // Items is assigned.
          return this.itemsBuilder ?? (this.itemsBuilder = CreateSequenceBuilder(this.items));
        }
      }
      
      public Sequence<OraNestedTableOrLobStorageOrVarrayColProp> Items
      {
        get
        {
          return this.items;
        }
        set
        {
          this.items = value;
          this.SetModified();
          // Dropping the cached builder makes BuildImpl use the newly assigned sequence instead of
          // edits made to the old one.
          this.itemsBuilder = null;
        }
      }
      public bool? Lpar
      {
        get
        {
          return this.lpar;
        }
        set
        {
          this.lpar = value;
          this.SetModified();
        }
      }
      
      public SequenceBuilder<OraOutOfLinePartStorageSubpartition, SqlComma> SubpartitionsBuilder
      { 
        get
        {
          // Works like ItemsBuilder: created from subpartitions on first read and discarded when
          // Subpartitions is set.
          return this.subpartitionsBuilder ?? (this.subpartitionsBuilder = CreateSequenceBuilder(this.subpartitions));
        }
      }
      
      public Sequence<OraOutOfLinePartStorageSubpartition, SqlComma> Subpartitions
      {
        get
        {
          return this.subpartitions;
        }
        set
        {
          this.subpartitions = value;
          this.SetModified();
          // Clears the cached builder so the assigned sequence wins in BuildImpl.
          this.subpartitionsBuilder = null;
        }
      }
      public bool? Rpar
      {
        get
        {
          return this.rpar;
        }
        set
        {
          this.rpar = value;
          this.SetModified();
        }
      }

      protected override OraOutOfLinePartStorage BuildImpl()
      {
        // With an origin, the node is rebuilt through Copy, which keeps the origin's Partition
        // keyword and any member still null here.
        if (this.Origin != null)
        {
          return this.Origin.Copy(name.GetValue(), (this.itemsBuilder?.Build() ?? this.items), lpar, (this.subpartitionsBuilder?.Build() ?? this.subpartitions), rpar, CopyTrackerToken);
        }

        try
        {
          // Without an origin, no partition keyword is passed, and the builder's comments go along
          // to OraEmit.
          return OraEmit.Instance.OutOfLinePartStorage(name.GetValue(), (this.itemsBuilder?.Build() ?? this.items), lpar, (this.subpartitionsBuilder?.Build() ?? this.subpartitions), rpar, this.Comments);
        }
        catch (System.ArgumentNullException exc)
        {
          // A null required member reported by OraEmit is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(exc);
        }
      }
    }
  }
}
