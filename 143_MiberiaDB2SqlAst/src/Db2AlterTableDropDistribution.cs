/*
 * Models a drop-table-element syntax node whose only child is a DB2 keyword stored in
 * DISTRIBUTION. The checked internal constructors reject a null keyword and then pass it to
 * protected constructors that store it. The remaining protected constructors build error nodes
 * with no child. The node exposes its child through one slot and rebuilds itself through Db2Emit
 * for copying and replacement. It works with a nested serializer and a nested builder, and the
 * builder is reached through a lazily created factory.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2AlterTableDropDistribution : AnsiSql.AST.SqlDropTableElement, IDb2Ast
  {
    public readonly Db2Keyword DISTRIBUTION;
    public const string NodeName = "AlterTableDropDistribution";
    private const long uniqueKey = 639276723740003829L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes
    /// dISTRIBUTION on unchanged to the filler-tagged constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropDistribution(Db2Keyword dISTRIBUTION) : this(MemberValidation(dISTRIBUTION) ? dISTRIBUTION : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword dISTRIBUTION)
    {
      // With one member, the result is either "DISTRIBUTION" (used as the exception's parameter
      // name) or null when nothing is missing.
      var nullMember =
        dISTRIBUTION is null ? "DISTRIBUTION" :
         null;
      if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "Db2AlterTableDropDistribution must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused __filler argument only separates this unchecked overload from the checked
    /// internal one. The serializer calls it directly, so deserialized nodes skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropDistribution(Db2Keyword dISTRIBUTION, int __filler)
      : base(0)
    {
      // The read is discarded: it only forces the static InitToken field to be initialized before
      // any node is built.
      _ = InitToken;
      DISTRIBUTION = dISTRIBUTION;
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropDistribution(Db2Keyword dISTRIBUTION, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dISTRIBUTION) ? dISTRIBUTION : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropDistribution(ref LocationInfo locationInfo, Db2Keyword dISTRIBUTION)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      DISTRIBUTION = dISTRIBUTION;
    }

    /// <summary>
    /// This and the next three error constructors leave DISTRIBUTION null, so code handling error
    /// nodes cannot assume the child is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropDistribution(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2AlterTableDropDistribution(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2AlterTableDropDistribution(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterTableDropDistribution(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return Db2Constants.AlterTableDropDistribution; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, matching a SlotCount of 1, and any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(DISTRIBUTION);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AlterTableDropDistribution, Builder>
    {
      protected override Db2AlterTableDropDistribution CreateErrorNode(ref LocationInfo location)
      {
        return new Db2AlterTableDropDistribution(ref location);
      }

      protected override Db2AlterTableDropDistribution CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2AlterTableDropDistribution(text);
      }

      public override Db2AlterTableDropDistribution.Builder CreateBuilder(Db2AlterTableDropDistribution node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Stays null until the Factory property is first read, which creates and caches it.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2AlterTableDropDistribution, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropDistribution Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The copy is built from the same keyword instance, and TrackCopy then links it to this node
      // using the optional token source.
      var copy = Db2Emit.Instance.CreateAlterTableDropDistribution(DISTRIBUTION);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The child goes through ctx.Apply before the node is rebuilt, so a replacement of the
      // keyword appears in the new node.
      return Db2Emit.Instance.CreateAlterTableDropDistribution(ctx.Apply(DISTRIBUTION));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterTableDropDistribution>
    {
      /// <summary>
      /// Returns uniqueKey, which identifies this node type to the serializer.
      /// </summary>
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(Db2AlterTableDropDistribution node, SerializerContext ctx)
      {
        // The single child written here is what CreateObject reads back, so the two must stay in
        // step.
        ctx.Write(node.DISTRIBUTION);
      }

      protected override Db2AlterTableDropDistribution CreateObject(SerializerContext ctx)
      {
        return new Db2AlterTableDropDistribution((Db2Keyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2AlterTableDropDistribution>
    {
      public Builder(Db2AlterTableDropDistribution origin = null) : base(origin)
      {
      }

      public override int TypeId
      {
        get { return Db2Constants.AlterTableDropDistribution; }
      }

      protected override Db2AlterTableDropDistribution BuildImpl()
      {
        if (this.Origin != null)
          return Origin.Copy(base.CopyTrackerToken);
        // Without an origin, the keyword is not taken from the builder: Db2Emit builds the node
        // from the comments alone, and an ArgumentNullException is rethrown as the builder's
        // missing-member exception.
        try
        {
          return Db2Emit.Instance.AlterTableDropDistribution(Comments);
        }
        catch (System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return Db2LanguageServices.Instance; }
    }

    ///<summary>Token for triggering initialization load of Db2LanguageServices instance.</summary>
    private static readonly Nil InitToken =
      Db2LanguageServices.InitToken;
  }
}
