/*
 * Models the MANAGED BY AUTOMATIC STORAGE clause as a node with four required keyword children and
 * two optional children, a storage group and size attributes. Internal constructors check the
 * keywords through MemberValidation, then chain to protected constructors that assign the fields;
 * other constructors build error nodes from a location or raw text. GetSlot exposes the six
 * children in a fixed order, and the Serializer writes and reads them in that same order. Copy,
 * Replace and Builder.BuildImpl all produce new nodes through Db2Emit instead of changing an
 * existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2ManagedByAutomaticStorage : Db2ManagedBy
  {
    /// <summary>
    /// The three keyword fields, with MANAGED and By from the base class, are the required
    /// children; the two Option fields may hold no value.
    /// </summary>
    public readonly Db2Keyword AUTOMATIC;
    public readonly Db2Keyword STORAGE;
    public readonly Option<Db2StorageGroup> StorageGroup;
    public readonly Option<Db2SizeAttributes> SizeAttributes;

    public const string NodeName = "ManagedByAutomaticStorage";
    /// <summary>
    /// Serializer.Key returns this value to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723740793451L;

    /// <summary>
    /// MemberValidation runs inside the chaining expression, so the null check happens before any
    /// base constructor work. It either returns true or throws, so the null arm of the ternary is
    /// never used. The trailing 0 only selects the protected overload that takes __filler.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    internal Db2ManagedByAutomaticStorage(Db2Keyword mANAGED, SqlKeyword by, Db2Keyword aUTOMATIC, Db2Keyword sTORAGE, Option<Db2StorageGroup> storageGroup, Option<Db2SizeAttributes> sizeAttributes)
      : this(MemberValidation(mANAGED, by, aUTOMATIC, sTORAGE) ? mANAGED : null, by, aUTOMATIC, sTORAGE, storageGroup, sizeAttributes, 0)
    {
    }

    [ ExcludeFromCodeCoverage ]
    private static bool MemberValidation(Db2Keyword mANAGED, SqlKeyword by, Db2Keyword aUTOMATIC, Db2Keyword sTORAGE)
    {
      string missingMember;
      // Arguments are checked in declaration order and only the first null is reported; for
      // example, if both by and sTORAGE are null, the exception names "By".
      if (mANAGED == null)
      {
        missingMember = "MANAGED";
      }
      else if (by == null)
      {
        missingMember = "By";
      }
      else if (aUTOMATIC == null)
      {
        missingMember = "AUTOMATIC";
      }
      else
      {
        if (sTORAGE != null)
          return true;
        missingMember = "STORAGE";
      }
      throw new ArgumentNullException(missingMember, "Db2ManagedByAutomaticStorage must not contain null members.");
    }

    /// <summary>
    /// Assigns the fields without validation. Serializer.CreateObject reaches this overload
    /// directly, so deserialized nodes skip MemberValidation.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected Db2ManagedByAutomaticStorage(Db2Keyword mANAGED, SqlKeyword by, Db2Keyword aUTOMATIC, Db2Keyword sTORAGE, Option<Db2StorageGroup> storageGroup, Option<Db2SizeAttributes> sizeAttributes, int __filler)
      : base(mANAGED, by, 0)
    {
      this.AUTOMATIC = aUTOMATIC;
      this.STORAGE = sTORAGE;
      this.StorageGroup = storageGroup;
      this.SizeAttributes = sizeAttributes;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but it also passes the location info
    /// through to the base class.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    internal Db2ManagedByAutomaticStorage(Db2Keyword mANAGED, SqlKeyword by, Db2Keyword aUTOMATIC, Db2Keyword sTORAGE, Option<Db2StorageGroup> storageGroup, Option<Db2SizeAttributes> sizeAttributes, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(mANAGED, by, aUTOMATIC, sTORAGE) ? mANAGED : null, by, aUTOMATIC, sTORAGE, storageGroup, sizeAttributes)
    {
    }

    [ ExcludeFromCodeCoverage ]
    protected Db2ManagedByAutomaticStorage(ref LocationInfo locationInfo, Db2Keyword mANAGED, SqlKeyword by, Db2Keyword aUTOMATIC, Db2Keyword sTORAGE, Option<Db2StorageGroup> storageGroup, Option<Db2SizeAttributes> sizeAttributes)
      : base(ref locationInfo, mANAGED, by)
    {
      this.AUTOMATIC = aUTOMATIC;
      this.STORAGE = sTORAGE;
      this.StorageGroup = storageGroup;
      this.SizeAttributes = sizeAttributes;
    }

    /// <summary>
    /// Error-node constructor: the caller decides the error flag, and the keyword and optional
    /// fields are left unassigned.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected Db2ManagedByAutomaticStorage(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ ExcludeFromCodeCoverage ]
    protected internal Db2ManagedByAutomaticStorage(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory uses it for error nodes created from a
    /// location.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected internal Db2ManagedByAutomaticStorage(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ ExcludeFromCodeCoverage ]
    protected Db2ManagedByAutomaticStorage(PlainAtom node)
      : base(node)
    {
    }

    [ ExcludeFromCodeCoverage ]
    protected override int AstType => Db2Constants.ManagedByAutomaticStorage;

    /// <summary>
    /// The index order here must agree with SlotCount and with the serializer's write order.
    /// Optional children fill the slot through Option.Fill, and any index outside 0 to 5 throws.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(MANAGED);
        case 1:
          return slot.Fill(By);
        case 2:
          return slot.Fill(AUTOMATIC);
        case 3:
          return slot.Fill(STORAGE);
        case 4:
          return StorageGroup.Fill(ref slot);
        case 5:
          return SizeAttributes.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ ExcludeFromCodeCoverage ]
    protected override int SlotCount => 6;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [ ExcludeFromCodeCoverage ]
    public static Factory<Db2ManagedByAutomaticStorage, Db2ManagedByAutomaticStorage.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Passes empty nullable Options, so Copy keeps both optional children unchanged.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected override Db2ManagedBy CopyManagedBy(ICopyTrackerTokenSource trackerTokenSource)
    {
      ICopyTrackerTokenSource copyTrackerTokenSource = trackerTokenSource;
      return this.Copy(new Option<Db2StorageGroup>?(), new Option<Db2SizeAttributes>?(), copyTrackerTokenSource);
    }

    [ ExcludeFromCodeCoverage ]
    public Db2ManagedByAutomaticStorage Copy(Option<Db2StorageGroup>? storageGroup = null, Option<Db2SizeAttributes>? sizeAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null nullable argument keeps this node's child, while a supplied Option replaces it even
      // when that Option holds no value. The four keywords are always taken from this node.
      Db2ManagedByAutomaticStorage node = Db2Emit.Instance.CreateManagedByAutomaticStorage(MANAGED, By, AUTOMATIC, STORAGE, storageGroup.HasValue ? storageGroup.Value : StorageGroup, sizeAttributes.HasValue ? sizeAttributes.Value : SizeAttributes);
      // Records the new node against the tracker token so the copy can be related to its source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Runs the replacer context over all six children in slot order and emits a fresh node from
    /// the results.
    /// </summary>
    [ ExcludeFromCodeCoverage ]
    protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateManagedByAutomaticStorage(ctx.Apply(MANAGED), ctx.Apply(By), ctx.Apply(AUTOMATIC), ctx.Apply(STORAGE), ctx.Apply(StorageGroup), ctx.Apply(SizeAttributes));

    [ ExcludeFromCodeCoverage ]
    private class NodeFactory : Factory<Db2ManagedByAutomaticStorage, Db2ManagedByAutomaticStorage.Builder>
    {
      protected override Db2ManagedByAutomaticStorage CreateErrorNode(ref LocationInfo location) => new Db2ManagedByAutomaticStorage(ref location);

      protected override Db2ManagedByAutomaticStorage CreateErrorNode(Sequence<PlainAtom> text) => new Db2ManagedByAutomaticStorage(text);

      public override Db2ManagedByAutomaticStorage.Builder CreateBuilder(Db2ManagedByAutomaticStorage node) => new Db2ManagedByAutomaticStorage.Builder(node);
    }

    [ ExcludeFromCodeCoverage, Export(typeof (ISerializerDelegate)) ]
    internal class Serializer : CompoundSerializer<Db2ManagedByAutomaticStorage>
    {
      public override long Key => Db2ManagedByAutomaticStorage.uniqueKey;

      /// <summary>
      /// CreateObject reads in exactly this order: four keywords, then the two Options. Reordering
      /// either side would break deserialization.
      /// </summary>
      protected override void WriteChildren(Db2ManagedByAutomaticStorage node, SerializerContext ctx)
      {
        ctx.Write<Db2Keyword>(node.MANAGED);
        ctx.Write<SqlKeyword>(node.By);
        ctx.Write<Db2Keyword>(node.AUTOMATIC);
        ctx.Write<Db2Keyword>(node.STORAGE);
        node.StorageGroup.Serialize(ctx);
        node.SizeAttributes.Serialize(ctx);
      }

      /// <summary>
      /// The trailing 0 bypasses MemberValidation, so this relies on the stream holding the
      /// keywords in the order written above.
      /// </summary>
      protected override Db2ManagedByAutomaticStorage CreateObject(SerializerContext ctx) => new Db2ManagedByAutomaticStorage((Db2Keyword) ctx.Read(), (SqlKeyword) ctx.Read(), (Db2Keyword) ctx.Read(), (Db2Keyword) ctx.Read(), Option<Db2StorageGroup>.Read(ctx), Option<Db2SizeAttributes>.Read(ctx), 0);
    }

    [ ExcludeFromCodeCoverage ]
    public class Builder : CompoundBuilder<Db2ManagedByAutomaticStorage>
    {
      private Member<Db2StorageGroup> storageGroup;
      private Member<Db2SizeAttributes> sizeAttributes;

      /// <summary>
      /// Only the optional children are copied into the builder; the keywords stay on the origin
      /// node and are reused when the node is built.
      /// </summary>
      public Builder(Db2ManagedByAutomaticStorage origin = null)
        : base(origin)
      {
        // With no origin, both members start empty.
        if (origin == null)
          return;
        if (origin.StorageGroup.HasValue)
          this.storageGroup.Value = origin.StorageGroup.Value;
        if (!origin.SizeAttributes.HasValue)
          return;
        this.sizeAttributes.Value = origin.SizeAttributes.Value;
      }

      public override int TypeId => Db2Constants.ManagedByAutomaticStorage;

      public Db2StorageGroup StorageGroup
      {
        get => this.storageGroup.Value;
        set => this.storageGroup.SetValue(value, this);
      }

      /// <summary>
      /// Creates or reuses a nested builder for the storage group through the base builder helper,
      /// tied to the storageGroup member.
      /// </summary>
      public TBuilder GetStorageGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2StorageGroup where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder) this).GetBuilder<Db2StorageGroup, TNode, TBuilder>(factory, ref this.storageGroup);

      public void SetStorageGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2StorageGroup => this.storageGroup.SetBuilder((IAstBuilder<Db2StorageGroup>) builder, this);

      /// <summary>
      /// The proxy reaches the storageGroup field by reference, so edits made through it act on
      /// this builder's member.
      /// </summary>
      public MemberProxy<Db2StorageGroup> GetStorageGroupSlot() => CreateMemberProxy<Db2ManagedByAutomaticStorage.Builder, Db2StorageGroup>(this, builder => ref builder.storageGroup);

      public Db2SizeAttributes SizeAttributes
      {
        get => this.sizeAttributes.Value;
        set => this.sizeAttributes.SetValue(value, this);
      }

      public TBuilder GetSizeAttributesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2SizeAttributes where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder) this).GetBuilder<Db2SizeAttributes, TNode, TBuilder>(factory, ref this.sizeAttributes);

      public void SetSizeAttributesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2SizeAttributes => this.sizeAttributes.SetBuilder((IAstBuilder<Db2SizeAttributes>) builder, this);

      public MemberProxy<Db2SizeAttributes> GetSizeAttributesSlot() => CreateMemberProxy<Db2ManagedByAutomaticStorage.Builder, Db2SizeAttributes>(this, builder => ref builder.sizeAttributes);

      /// <summary>
      /// Wherever a nested builder is attached, its built result takes precedence over a value set
      /// directly on the member.
      /// </summary>
      protected override Db2ManagedByAutomaticStorage BuildImpl()
      {
        // When there is an origin, the result is a Copy of it with both optional children always
        // replaced, including with an empty Option when neither a builder nor a value is present.
        // The copy tracker token is passed along.
        if (this.Origin != null)
          return this.Origin.Copy(new Option<Db2StorageGroup>?(Option.New<Db2StorageGroup>(((IBuilder<Db2StorageGroup>) this.storageGroup.Builder)?.Build() ?? this.storageGroup.Value)), new Option<Db2SizeAttributes>?(Option.New<Db2SizeAttributes>(((IBuilder<Db2SizeAttributes>) this.sizeAttributes.Builder)?.Build() ?? this.sizeAttributes.Value)), this.CopyTrackerToken);
        try
        {
          // With no origin, Db2Emit supplies the keywords itself; only the optional children and
          // the collected comments come from the builder.
          return Db2Emit.Instance.ManagedByAutomaticStorage(((IBuilder<Db2StorageGroup>) this.storageGroup.Builder)?.Build() ?? this.storageGroup.Value, ((IBuilder<Db2SizeAttributes>) this.sizeAttributes.Builder)?.Build() ?? this.sizeAttributes.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Any ArgumentNullException from the emitter is rethrown as the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
