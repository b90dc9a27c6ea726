/*
 * Represents a syntax tree node holding two required keywords, Cache and Reads, stored in that
 * order. Internal constructors reject null keywords before delegating to protected constructors
 * that only assign fields, and the serializer uses one of those directly when reading. GetSlot
 * exposes the keywords as slots 0 and 1, and Copy and Replace rebuild the node through OraEmit.
 * The nested Builder keeps no member state of its own, so building from an existing node is a
 * plain copy of it.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast
{
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "Reviewed.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter",
      Justification = "Reviewed.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1505:Avoid unmaintainable code")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1510:Use ArgumentNullException throw helper")]
  public class OraCacheReads : OraCompound
  {
    /// <summary>
    /// First required keyword; occupies slot 0 and is written first by the serializer.
    /// </summary>
    public readonly SqlKeyword Cache;
    /// <summary>
    /// Second required keyword; occupies slot 1 and is written second.
    /// </summary>
    public readonly SqlKeyword Reads;
    public const string NodeName = "CacheReads";
    private static OraCacheReads.NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must not equal the key of any other node type.
    /// </summary>
    private const long uniqueKey = 639276723778587353L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCacheReads(SqlKeyword cache, SqlKeyword reads) : this(MemberValidation(cache, reads) ? (SqlKeyword)cache : null, reads, 0)
    {

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword cache,
      SqlKeyword reads)
    {
      // Reports only one name: when both keywords are null, the message names Cache, since Reads
      // is checked only in the else branch.
      string missingMemberName = null;
      if (cache == null)
        missingMemberName = "Cache";
      else if (reads == null)
        missingMemberName = "Reads";
      if (missingMemberName != null)
        throw new ArgumentNullException(missingMemberName, "" +
          "OraCacheReads must not contain null members.");
      return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheReads(SqlKeyword cache, SqlKeyword reads, int __filler)
        : base(0)
    {
      this.Cache = cache;

      this.Reads = reads;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCacheReads(SqlKeyword cache, SqlKeyword reads, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cache, reads) ? cache : null, reads)
    {

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheReads(ref LocationInfo locationInfo, SqlKeyword cache, SqlKeyword reads)
        : base(ref locationInfo, false)
    {
      this.Cache = cache;

      this.Reads = reads;

    }

    /// <summary>
    /// Leaves both keywords unset for error nodes; the location-only constructor forwards here with
    /// isError true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheReads(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected OraCacheReads(Sequence<PlainAtom> text)
        : base(text)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected OraCacheReads(ref LocationInfo locationInfo)
        : this(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheReads(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.CacheReads; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 gives Cache and 1 gives Reads; anything else throws, matching SlotCount.
      if (index == 0)
        return slot.Fill(Cache);
      if (index == 1)
        return slot.Fill(Reads);
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraCacheReads, Builder>
      Factory
    {
      // The factory is built on first use and cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCacheReads Copy(

      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = OraEmit.Instance.CreateCacheReads(
        this.Cache,
        this.Reads
        );
      base.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateCacheReads(
        ctx.Apply(Cache),
        ctx.Apply(Reads)
      );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraCacheReads, Builder>
    {
      protected override OraCacheReads CreateErrorNode(
        ref LocationInfo location)
      {
        return new OraCacheReads(ref location);
      }

      protected override OraCacheReads CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new OraCacheReads(text);
      }

      public override Builder CreateBuilder(OraCacheReads node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Compound.CompoundSerializer<OraCacheReads>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(
        OraCacheReads node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Cache is written before Reads, and CreateObject reads them back in that order.
        ctx.Write(node.Cache);
        ctx.Write(node.Reads);
      }

      protected override OraCacheReads CreateObject(
        Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The two reads are cast to SqlKeyword and passed in order to the filler constructor,
        // which skips null validation.
        return new OraCacheReads(
        (SqlKeyword)ctx.Read(),
        (SqlKeyword)ctx.Read(),
        0 /*internal ctor filler*/
      );
      }
    }


    /// <summary>In-place / Partial generic builder for <see
    /// cref="OraCacheReads"/>.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCacheReads>
    {
      /// <summary>
      /// No members are copied here, because Copy needs none.
      /// </summary>
      public Builder(OraCacheReads origin = null)
        : base(origin)
      {
      }

      public override int TypeId => OraConstants.CacheReads;

      protected override OraCacheReads BuildImpl()
      {
        // With an origin, building is just Copy with the builder's tracker token.
        if (Origin != null)
          return Origin.Copy(
            trackerTokenSource: CopyTrackerToken);

        // ArgumentNullException from the emitter is converted by GetMissingMemberException.
        try
        {
          return OraEmit.Instance.CacheReads(
          Comments);
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }

    }
  }
}
