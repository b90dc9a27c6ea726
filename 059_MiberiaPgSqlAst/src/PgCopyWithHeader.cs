/*
 * An immutable syntax-tree node with a single required header keyword that implements both the
 * copy WITH option and the CSV option interfaces. The checked constructors reject a null keyword,
 * while the __filler and error constructors skip the check. Copy routes through a virtual method
 * so a derived class can change how copies are made, and both Copy and Replace rebuild through
 * PgEmit.Instance. The serializer stores the lone keyword. The nested Builder has no editable
 * members, so it either copies its origin or emits a fresh node carrying only comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class PgCopyWithHeader : PgCompound, IPgCopyWithOption, IPgCopyCsvOption
  {
    public readonly PgKeyword Header;

    public const string NodeName = "CopyWithHeader";
    private static PgCopyWithHeader.NodeFactory factory;
    private const long uniqueKey = 639276723731621304;


    [ExcludeFromCodeCoverage]
    internal PgCopyWithHeader(PgKeyword header): this(MemberValidation(header) ? header : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgKeyword header)
    {
      string message = header is null ? "Header" : null;
      if (message != null)
      {
        throw new ArgumentNullException(message, "PgCopyWithHeader must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithHeader(PgKeyword header, int __filler): base(0)
    {
      Header = header;
    }

    [ExcludeFromCodeCoverage]
    internal PgCopyWithHeader(PgKeyword header, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(header) ? header : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithHeader(ref LocationInfo locationInfo, PgKeyword header): base(ref locationInfo, false)
    {
      Header = header;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithHeader(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithHeader(Sequence<PlainAtom> text): base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithHeader(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithHeader(PlainAtom node): base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PgConstants.CopyWithHeader; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Only slot 0 exists, matching SlotCount of 1; index 1 or higher throws.
      switch (index)
      {
        case 0: return slot.Fill(Header);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PgCopyWithHeader, PgCopyWithHeader.Builder> Factory
    {
      get
      {
        return (factory ?? (factory = new NodeFactory()));
      }
    }

    [ExcludeFromCodeCoverage]
    public new PgCopyWithHeader Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Delegates to the virtual method, so an override in a derived type also takes effect
      // through this public entry point.
      return CopyCopyWithHeader(trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected virtual PgCopyWithHeader CopyCopyWithHeader(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      // No members can be swapped, so the copy is a fresh node with the same Header.
      PgCopyWithHeader result = PgEmit.Instance.CreateCopyWithHeader(Header);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Header passes through ctx.Apply, so replacing the keyword produces a new node.
      return PgEmit.Instance.CreateCopyWithHeader(ctx.Apply(this.Header));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyWithHeader, PgCopyWithHeader.Builder>
    {
      protected override PgCopyWithHeader CreateErrorNode(ref LocationInfo location)
      {
        return new PgCopyWithHeader(ref location);
      }

      protected override PgCopyWithHeader CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgCopyWithHeader(text);
      }

      public override PgCopyWithHeader.Builder CreateBuilder(PgCopyWithHeader node)
      {
        return new PgCopyWithHeader.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PgCopyWithHeader>
    {
      public override long Key
      {
        get { return PgCopyWithHeader.uniqueKey; }
      }

      protected override void WriteChildren(PgCopyWithHeader node, SerializerContext ctx)
      {
        // Writes the single child; CreateObject reads it back as the first and only item.
        ctx.Write(node.Header);
      }

      protected override PgCopyWithHeader CreateObject(SerializerContext ctx)
      {
        return new PgCopyWithHeader(
          (PgKeyword)ctx.Read(),
          __filler: 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PgCopyWithHeader>
    {
      /// <summary>
      /// No member fields: the builder holds only what its base tracks, such as the origin and
      /// comments.
      /// </summary>
      public Builder(PgCopyWithHeader origin = null): base(origin)
      {
      }

      #region IBuilder

      public override int TypeId
      {
        get { return PgConstants.CopyWithHeader; }
      }

      #endregion IBuilder

      #region Build

      protected override PgCopyWithHeader BuildImpl()
      {
        if (Origin is object)
        {
          // With an origin, building yields a copy of it that keeps its Header.
          return Origin.Copy(CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin only comments are supplied, because this builder has no header
            // member to pass.
            return PgEmit.Instance.CopyWithHeader(Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
        }
      }

      #endregion Build
    }
  }
}
