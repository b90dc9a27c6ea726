/*
 * Represents a hash-partitioning clause that is given by a partition count, as an immutable
 * syntax-tree node. The node has a required keyword and quantity literal, plus three optional
 * parts. Public construction goes through OraEmit and the nested Builder, and Copy and Replace
 * rebuild a node through OraEmit instead of changing one. Tree walkers see the children in a fixed
 * slot order from 0 to 4, and the Serializer writes and reads them in that same order, so all
 * three orderings must stay in step. A separate group of constructors makes error nodes that carry
 * only a location or raw text.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using base_t = Zenletia.Common.AST.Compound;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  // Node Kind: Compound

  public class OraHashPartitionByQuantity : OraCompound
  {
    /// <summary>
    /// These two are required: the validating constructors reject null for either one. The optional
    /// parts below are wrapped in Option and may be absent.
    /// </summary>
    public readonly SqlKeyword Partitions;
    public readonly SqlLiteral HashPartitionQuantity;
    public readonly Option<OraStoreIn> StoreIn;
    public readonly Option<OraTableOrIndexCompression> TableOrIndexCompression;
    public readonly Option<OraOverFlowStoreIn> Overflow;

    public const string NodeName = "HashPartitionByQuantity";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723778819753L;

    /// <summary>
    /// Validation runs inside the constructor initializer, as the condition of a ternary, so a null
    /// required member throws before the chained constructor assigns anything. The ternary's null
    /// branch is never taken, because MemberValidation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraHashPartitionByQuantity(SqlKeyword partitions, SqlLiteral hashPartitionQuantity, Option<OraStoreIn> storeIn, Option<OraTableOrIndexCompression> tableOrIndexCompression, Option<OraOverFlowStoreIn> overflow)
      : this(MemberValidation(partitions, hashPartitionQuantity) ? partitions : null,
          hashPartitionQuantity,
          storeIn,
          tableOrIndexCompression,
          overflow,
          0)
    {
    }

    /// <summary>
    /// Checks Partitions first, then HashPartitionQuantity, and names only the first null one as
    /// the parameter. For example, if both are null the exception names Partitions. It returns true
    /// so it can serve as a condition in constructor initializers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword partitions, SqlLiteral hashPartitionQuantity)
    {
      var arg = partitions == null ? "Partitions" : hashPartitionQuantity == null ? "HashPartitionQuantity" : null;
      if (arg != null)
      {
        throw new ArgumentNullException(arg, "OraHashPartitionByQuantity must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns the members without validation. The trailing int only sets this overload's signature
    /// apart from the validating one, and callers pass 0, including the Serializer when it rebuilds
    /// a node from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraHashPartitionByQuantity(SqlKeyword partitions, SqlLiteral hashPartitionQuantity, Option<OraStoreIn> storeIn, Option<OraTableOrIndexCompression> tableOrIndexCompression, Option<OraOverFlowStoreIn> overflow, int __filler)
      : base(0)
    {
      Partitions = partitions;
      HashPartitionQuantity = hashPartitionQuantity;
      StoreIn = storeIn;
      TableOrIndexCompression = tableOrIndexCompression;
      Overflow = overflow;
    }

    /// <summary>
    /// Runs the same validation as the overload above, and also records the node's source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraHashPartitionByQuantity(SqlKeyword partitions, SqlLiteral hashPartitionQuantity, Option<OraStoreIn> storeIn, Option<OraTableOrIndexCompression> tableOrIndexCompression, Option<OraOverFlowStoreIn> overflow, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(partitions, hashPartitionQuantity) ? partitions : null, hashPartitionQuantity, storeIn, tableOrIndexCompression, overflow)
    {
    }

    /// <summary>
    /// Passes false as the error flag, which marks a well-formed node; the location-only
    /// constructor below passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraHashPartitionByQuantity(ref LocationInfo locationInfo, SqlKeyword partitions, SqlLiteral hashPartitionQuantity, Option<OraStoreIn> storeIn, Option<OraTableOrIndexCompression> tableOrIndexCompression, Option<OraOverFlowStoreIn> overflow)
      : base(ref locationInfo, false)
    {
      Partitions = partitions;
      HashPartitionQuantity = hashPartitionQuantity;
      StoreIn = storeIn;
      TableOrIndexCompression = tableOrIndexCompression;
      Overflow = overflow;
    }

    /// <summary>
    /// From here on the constructors set no members, so Partitions and HashPartitionQuantity stay
    /// null on these nodes even though the validating path forbids that. NodeFactory uses the
    /// location and text forms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraHashPartitionByQuantity(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraHashPartitionByQuantity(Sequence<PlainAtom> text)
      : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraHashPartitionByQuantity(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraHashPartitionByQuantity(PlainAtom node)
      : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.HashPartitionByQuantity; }
    }

    /// <summary>
    /// Maps a child index to its member. Slots 0 and 1 always hold the required nodes, while slots
    /// 2 to 4 hand off to each Option's own Fill. Any index from 5 up throws, which matches
    /// SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Partitions);
        case 1:
          return slot.Fill(HashPartitionQuantity);
        case 2:
          return StoreIn.Fill(ref slot);
        case 3:
          return TableOrIndexCompression.Fill(ref slot);
        case 4:
          return Overflow.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 5; }
    }

    /// <summary>
    /// Created lazily on first access and reused after that; nothing in this class resets the
    /// field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraHashPartitionByQuantity, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Each argument left null keeps the current value. The optional parts take a nullable Option,
    /// so that "not given" (null) differs from a supplied Option, which replaces the member
    /// whatever it holds. Partitions cannot be changed and is always carried over. For example,
    /// Copy(overflow: x) keeps the quantity, StoreIn and compression and replaces only Overflow.
    /// The new node and the token source then go to TrackCopy before the node is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraHashPartitionByQuantity Copy(SqlLiteral hashPartitionQuantity = null, Option<OraStoreIn>? storeIn = null, Option<OraTableOrIndexCompression>? tableOrIndexCompression = null, Option<OraOverFlowStoreIn>? overflow = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = OraEmit.Instance.CreateHashPartitionByQuantity(
        Partitions, hashPartitionQuantity ?? HashPartitionQuantity, storeIn.HasValue ? storeIn.Value : StoreIn, tableOrIndexCompression.HasValue ? tableOrIndexCompression.Value : TableOrIndexCompression, overflow.HasValue ? overflow.Value : Overflow);

      TrackCopy(node, trackerTokenSource);
      return node;
}

    /// <summary>
    /// Applies the replacer context to every child, the optional ones included, and builds a fresh
    /// node from the results in the original slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override base_t Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateHashPartitionByQuantity(
        ctx.Apply<SqlKeyword>(Partitions), ctx.Apply<SqlLiteral>(HashPartitionQuantity), ctx.Apply(StoreIn), ctx.Apply(TableOrIndexCompression), ctx.Apply(Overflow));
    }

    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and builders that start from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraHashPartitionByQuantity, Builder>
    {
      protected override OraHashPartitionByQuantity CreateErrorNode(ref LocationInfo location)
      {
        return new OraHashPartitionByQuantity(ref location);
      }

      protected override OraHashPartitionByQuantity CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraHashPartitionByQuantity(text);
      }

      public override Builder CreateBuilder(OraHashPartitionByQuantity node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraHashPartitionByQuantity>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Writes the two required children first, then lets each Option serialize itself.
      /// CreateObject must read in exactly this order, or its casts and Option reads fall out of
      /// line with the stream.
      /// </summary>
      protected override void WriteChildren(OraHashPartitionByQuantity node, SerializerContext ctx)
      {
        ctx.Write(node.Partitions);
        ctx.Write(node.HashPartitionQuantity);
        node.StoreIn.Serialize(ctx);
        node.TableOrIndexCompression.Serialize(ctx);
        node.Overflow.Serialize(ctx);
      }

      /// <summary>
      /// Uses the non-validating constructor. The reads follow WriteChildren: the two casts first,
      /// then the three Option reads.
      /// </summary>
      protected override OraHashPartitionByQuantity CreateObject(SerializerContext ctx)
      {
        return new OraHashPartitionByQuantity((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), Option<OraStoreIn>.Read(ctx), Option<OraTableOrIndexCompression>.Read(ctx), Option<OraOverFlowStoreIn>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// The mutable counterpart of the node. It holds the quantity literal and, for each optional
    /// part, a plain value or a nested builder. The Partitions keyword is not a builder member;
    /// when there is an origin, Copy carries it over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraHashPartitionByQuantity>
    {
      /// <summary>
      /// Seeds the members from the origin, so an unmodified builder reproduces it. Optional parts
      /// are copied only when present, and absent ones stay unset.
      /// </summary>
      public Builder(OraHashPartitionByQuantity origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          hashPartitionQuantity = origin.HashPartitionQuantity;
          if (origin.StoreIn.HasValue) { storeIn.Value = origin.StoreIn.Value; }
          if (origin.TableOrIndexCompression.HasValue) { tableOrIndexCompression.Value = origin.TableOrIndexCompression.Value; }
          if (origin.Overflow.HasValue) { overflow.Value = origin.Overflow.Value; }
        }
      }

      public override int TypeId
      {
        get { return OraConstants.HashPartitionByQuantity; }
      }

      private SqlLiteral hashPartitionQuantity;
      public SqlLiteral HashPartitionQuantity
      {
        get { return hashPartitionQuantity; }
        // Null is rejected only when the builder has no origin. With an origin, null is allowed
        // because BuildImpl passes it to Copy, where null means keep the origin's quantity.
        set
        {
          if (Origin == null && value == null) { throw new ArgumentNullException("value", "HashPartitionQuantity value can\'t be null."); }
          hashPartitionQuantity = value;
          SetModified();
        }
      }

      /// <summary>
      /// Holds either a plain value or a nested builder. SetValue and SetBuilder also receive this
      /// builder.
      /// </summary>
      private BaseBuilder.Member<OraStoreIn> storeIn;
      public OraStoreIn StoreIn
      {
        get { return storeIn.Value; }
        set { storeIn.SetValue(value, this); }
      }

      /// <summary>
      /// Passes the field by reference, which lets GetBuilder read and update this builder's own
      /// member.
      /// </summary>
      public TBuilder GetStoreInBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraStoreIn where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref storeIn);
      }

      /// <summary>
      /// Uses the default OraStoreIn factory, so it returns the plain OraStoreIn.Builder.
      /// </summary>
      public OraStoreIn.Builder GetStoreInBuilder()
      {
        return GetStoreInBuilder(OraStoreIn.Factory);
      }

      public void SetStoreInBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraStoreIn
      {
        storeIn.SetBuilder(builder, this);
      }

      /// <summary>
      /// The lambda returns the field by reference, so the proxy works on this builder's storage
      /// and not on a copy of the member.
      /// </summary>
      public MemberProxy<OraStoreIn> GetStoreInSlot()
      {
        return CreateMemberProxy(this, b => ref b.storeIn);
      }

      /// <summary>
      /// Follows the same pattern as the StoreIn accessors above, here for the compression part.
      /// </summary>
      private BaseBuilder.Member<OraTableOrIndexCompression> tableOrIndexCompression;
      public OraTableOrIndexCompression TableOrIndexCompression
      {
        get { return tableOrIndexCompression.Value; }
        set { tableOrIndexCompression.SetValue(value, this); }
      }

      public TBuilder GetTableOrIndexCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTableOrIndexCompression where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref tableOrIndexCompression);
      }

      public OraTableOrIndexCompression.Builder GetTableOrIndexCompressionBuilder()
      {
        return GetTableOrIndexCompressionBuilder(OraTableOrIndexCompression.Factory);
      }

      public void SetTableOrIndexCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOrIndexCompression
      {
        tableOrIndexCompression.SetBuilder(builder, this);
      }

      public MemberProxy<OraTableOrIndexCompression> GetTableOrIndexCompressionSlot()
      {
        return CreateMemberProxy(this, b => ref b.tableOrIndexCompression);
      }

      /// <summary>
      /// Follows the same pattern as the StoreIn accessors above, here for the overflow part.
      /// </summary>
      private BaseBuilder.Member<OraOverFlowStoreIn> overflow;
      public OraOverFlowStoreIn Overflow
      {
        get { return overflow.Value; }
        set { overflow.SetValue(value, this); }
      }

      public TBuilder GetOverflowBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverFlowStoreIn where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref overflow);
      }

      public OraOverFlowStoreIn.Builder GetOverflowBuilder()
      {
        return GetOverflowBuilder(OraOverFlowStoreIn.Factory);
      }

      public void SetOverflowBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOverFlowStoreIn
      {
        overflow.SetBuilder(builder, this);
      }

      public MemberProxy<OraOverFlowStoreIn> GetOverflowSlot()
      {
        return CreateMemberProxy(this, b => ref b.overflow);
      }

      /// <summary>
      /// When a nested builder is set, its Build result is used; the stored Value is used only when
      /// no builder exists. With an origin, the result comes from Copy, so unchanged parts and the
      /// Partitions keyword carry over, and Comments are not passed. Without an origin, OraEmit
      /// creates the node from scratch along with the collected Comments.
      /// </summary>
      protected override OraHashPartitionByQuantity BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(hashPartitionQuantity, Option.New(storeIn.Builder?.Build() ?? storeIn.Value), Option.New(tableOrIndexCompression.Builder?.Build() ?? tableOrIndexCompression.Value), Option.New(overflow.Builder?.Build() ?? overflow.Value), CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.HashPartitionByQuantity(hashPartitionQuantity, storeIn.Builder?.Build() ?? storeIn.Value, tableOrIndexCompression.Builder?.Build() ?? tableOrIndexCompression.Value, overflow.Builder?.Build() ?? overflow.Value, Comments);
        }
        catch (ArgumentNullException exception)
        {
          // A missing required member makes OraEmit throw ArgumentNullException, which is turned
          // into the builder's missing-member exception. For example, this happens when building
          // with no origin and no quantity set.
          throw GetMissingMemberException(exception);
        }
      }
    }
}
}
