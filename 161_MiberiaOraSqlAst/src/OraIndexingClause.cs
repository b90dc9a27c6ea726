/*
 * Represents an indexing clause as an immutable syntax-tree node made of two required keywords;
 * the first one stays the same across copies. The node stores the on-or-off choice as a keyword,
 * but the Builder and Copy handle it as an OnOffKeyword enum value, which SqlEmit turns back into
 * a keyword when a node is produced. Slots, serialization and replacement all visit Indexing
 * before OnOrOff. Error nodes come from the location-only and text constructors and carry neither
 * member.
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

  public class OraIndexingClause : OraClause
  {
    public readonly OraKeyword Indexing;
    public readonly SqlOnOffKeyword OnOrOff;

    public const string NodeName = "IndexingClause";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723778821649L;

    /// <summary>
    /// Validates inside the constructor initializer before chaining. A null in either keyword
    /// throws ArgumentNullException, and if both are null the exception names Indexing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraIndexingClause(OraKeyword indexing, SqlOnOffKeyword onOrOff)
      : this(MemberValidation(indexing, onOrOff) ? indexing : null,
          onOrOff,
          0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword indexing, SqlOnOffKeyword onOrOff)
    {
      var arg = indexing == null ? "Indexing" : onOrOff == null ? "OnOrOff" : null;
      if (arg != null)
      {
        throw new ArgumentNullException(arg, "OraIndexingClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Does no validation. The trailing int only sets this overload apart, and this is the
    /// constructor the Serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraIndexingClause(OraKeyword indexing, SqlOnOffKeyword onOrOff, int __filler)
      : base(0)
    {
      Indexing = indexing;
      OnOrOff = onOrOff;
    }

    [ExcludeFromCodeCoverage]
    internal OraIndexingClause(OraKeyword indexing, SqlOnOffKeyword onOrOff, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(indexing, onOrOff) ? indexing : null, onOrOff)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexingClause(ref LocationInfo locationInfo, OraKeyword indexing, SqlOnOffKeyword onOrOff)
      : base(ref locationInfo, false)
    {
      Indexing = indexing;
      OnOrOff = onOrOff;
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexingClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraIndexingClause(Sequence<PlainAtom> text)
      : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraIndexingClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraIndexingClause(PlainAtom node)
      : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.IndexingClause; }
    }

    /// <summary>
    /// Slot 0 is Indexing and slot 1 is OnOrOff; any other index throws, which matches SlotCount of
    /// 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Indexing);
        case 1:
          return slot.Fill(OnOrOff);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraIndexingClause, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null onOrOff keeps the current keyword. A supplied enum value becomes a new keyword
    /// through SqlEmit. Indexing is always carried over unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIndexingClause Copy(OnOffKeyword? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = OraEmit.Instance.CreateIndexingClause(
        Indexing, onOrOff.HasValue ? SqlEmit.Instance.OnOffKeyword(onOrOff.Value) : OnOrOff);

      TrackCopy(node, trackerTokenSource);
      return node;
}

    /// <summary>
    /// Both children go through the replacer context, so either keyword can be swapped in the
    /// rebuilt clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override base_t Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateIndexingClause(
        ctx.Apply<OraKeyword>(Indexing), ctx.Apply<SqlOnOffKeyword>(OnOrOff));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraIndexingClause, Builder>
    {
      protected override OraIndexingClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraIndexingClause(ref location);
      }

      protected override OraIndexingClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraIndexingClause(text);
      }

      public override Builder CreateBuilder(OraIndexingClause node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraIndexingClause>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// CreateObject reads back in this same order, casting the first child to OraKeyword and the
      /// second to SqlOnOffKeyword.
      /// </summary>
      protected override void WriteChildren(OraIndexingClause node, SerializerContext ctx)
      {
        ctx.Write(node.Indexing);
        ctx.Write(node.OnOrOff);
      }

      protected override OraIndexingClause CreateObject(SerializerContext ctx)
      {
        return new OraIndexingClause((OraKeyword)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
}
    }

    /// <summary>
    /// Holds only the on-or-off choice, as an enum. The Indexing keyword exists only in the origin,
    /// or OraEmit produces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraIndexingClause>
    {
      /// <summary>
      /// Recovers the enum by casting the origin's keyword to SqlKeyword and reading its Kind, so
      /// that Kind value must match an OnOffKeyword member. Without an origin, the field keeps the
      /// enum's default value until OnOrOff is set.
      /// </summary>
      public Builder(OraIndexingClause origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          onOrOff = (OnOffKeyword)((SqlKeyword)origin.OnOrOff).Kind;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.IndexingClause; }
      }

      private OnOffKeyword onOrOff;
      public OnOffKeyword OnOrOff
      {
        get { return onOrOff; }
        set
        {
          onOrOff = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an origin, onOrOff is always passed to Copy as a value, so SqlEmit rebuilds the
      /// keyword even when it is unchanged. Without an origin, OraEmit builds the whole clause
      /// along with Comments, and any ArgumentNullException it throws becomes the builder's
      /// missing-member exception.
      /// </summary>
      protected override OraIndexingClause BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(onOrOff, CopyTrackerToken);
        }
        try
        {
          return OraEmit.Instance.IndexingClause(onOrOff, Comments);
        }
        catch (ArgumentNullException exception)
        {
          throw GetMissingMemberException(exception);
        }
      }
    }
}
}
