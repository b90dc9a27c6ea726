/*
 * A grant node with three keyword children, Alter, Rollback and Segment, where Segment has type
 * OraKeyword and the other two have type SqlKeyword. The internal constructors reject any null
 * child before storing it. The protected ones store values unchecked or build error nodes with no
 * children. GetSlot and SlotCount expose the children by index, Copy and Replace go through
 * OraEmit.Instance, and the nested Serializer writes and reads the children in one matching order.
 * Builder either copies an origin node or asks OraEmit to build from its Comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
  public class OraAlterRollbackSegmentGrant : OraCompound, ISqlGrant, ISql
  {
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword Rollback;
    /// <summary>
    /// Segment's type is OraKeyword rather than SqlKeyword, so the constructors, MemberValidation
    /// and the Serializer's cast in CreateObject all use that type for it.
    /// </summary>
    public readonly OraKeyword Segment;
    /// <summary>
    /// Name identifying instances of the OraAlterRollbackSegmentGrant compound class in textual representations.
    /// </summary>
    new public const string NodeName = "AlterRollbackSegmentGrant";
    static private NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value so that serialized data maps back to this class.
    /// </summary>
    private const long uniqueKey = 639276723779162407;
    
    /// <summary>
    /// MemberValidation runs inside the argument list of the chained call, so a null child throws
    /// before the base constructor or any field assignment.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterRollbackSegmentGrant(SqlKeyword alter, SqlKeyword rollback, OraKeyword segment) : this((OraAlterRollbackSegmentGrant.MemberValidation(alter, rollback, segment) ? alter : null), rollback, segment, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword alter, SqlKeyword rollback, OraKeyword segment)
    {
      // Reports the first null child in the order Alter, Rollback, Segment. For example, if
      // rollback and segment are both null, the message names only Rollback.
      string missingMember = alter == null ? "Alter" : (rollback == null ? "Rollback" : (segment == null ? "Segment" : null));
      if (missingMember != null)
        throw new ArgumentNullException(missingMember, "OraAlterRollbackSegmentGrant must not contain null members.");

      else
        return true;
    }

    /// <summary>
    /// The int parameter exists only to separate this overload from the validating one with the
    /// same keyword parameters. It stores the children unchecked and is used by CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAlterRollbackSegmentGrant(SqlKeyword alter, SqlKeyword rollback, OraKeyword segment, int __filler) : base(0)
    {
      this.Alter = alter;
      this.Rollback = rollback;
      this.Segment = segment;
    }

    /// <summary>
    /// Validates like the plain constructor, then keeps the location and passes false as the base
    /// error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterRollbackSegmentGrant(SqlKeyword alter, SqlKeyword rollback, OraKeyword segment, ref LocationInfo locationInfo) : this(ref locationInfo, (OraAlterRollbackSegmentGrant.MemberValidation(alter, rollback, segment)?alter:null), rollback, segment)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterRollbackSegmentGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword rollback, OraKeyword segment) : base(ref locationInfo, false)
    {
      this.Alter = alter;
      this.Rollback = rollback;
      this.Segment = segment;
    }

    /// <summary>
    /// Lets a derived class choose the error flag for a location. The children are left unset in
    /// both cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAlterRollbackSegmentGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAlterRollbackSegmentGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Creates an error node for NodeFactory with the error flag set and every child null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraAlterRollbackSegmentGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterRollbackSegmentGrant(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    override protected int AstType
    {
      get
      {
        return OraConstants.AlterRollbackSegmentGrant;
      }
    }

    [ExcludeFromCodeCoverage]
    override protected int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow declaration order: 0 is Alter, 1 is Rollback and 2 is Segment. Any
      // other index throws ArgumentException.
      switch (index)
      {
        case 0:
        return slot.Fill(Alter);

        case 1:
        return slot.Fill(Rollback);

        case 2:
        return slot.Fill(Segment);

        default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    override protected int SlotCount
    {
      get
      {
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    static public Factory<OraAlterRollbackSegmentGrant, OraAlterRollbackSegmentGrant.Builder> Factory
    {
      get
      {
        // The first read creates the NodeFactory, and later reads reuse the cached instance.
        return OraAlterRollbackSegmentGrant.factory ?? (OraAlterRollbackSegmentGrant.factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public OraAlterRollbackSegmentGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Built from this node's current children, and TrackCopy then records the relation to the
      // new node.
      OraAlterRollbackSegmentGrant result = OraEmit.Instance.CreateAlterRollbackSegmentGrant(Alter, Rollback, Segment);
      TrackCopy(result, trackerTokenSource);

      return result;
    }

    [ExcludeFromCodeCoverage]
    override protected Compound Replace(ReplacerContext ctx)
    {
      // Applies ctx to every child in slot order and builds a new node from the results.
      return OraEmit.Instance.CreateAlterRollbackSegmentGrant(ctx.Apply(Alter), ctx.Apply(Rollback), ctx.Apply(Segment));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAlterRollbackSegmentGrant, OraAlterRollbackSegmentGrant.Builder>
    {
      override protected OraAlterRollbackSegmentGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraAlterRollbackSegmentGrant(ref location);
      }

      override protected OraAlterRollbackSegmentGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAlterRollbackSegmentGrant(text);
      }

      public override OraAlterRollbackSegmentGrant.Builder CreateBuilder(OraAlterRollbackSegmentGrant node)
      {
        return new OraAlterRollbackSegmentGrant.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraAlterRollbackSegmentGrant>
    {
      override public long Key
      {
        get
        {
          return OraAlterRollbackSegmentGrant.uniqueKey;
        }
      }

      override protected void WriteChildren(OraAlterRollbackSegmentGrant node, SerializerContext ctx)
      {
        // The write order must match the Read order in CreateObject.
        ctx.Write(node.Alter);
        ctx.Write(node.Rollback);
        ctx.Write(node.Segment);
      }

      override protected OraAlterRollbackSegmentGrant CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the first two reads become the SqlKeyword
        // children and the third becomes the OraKeyword Segment. No validation runs on this path.
        return new OraAlterRollbackSegmentGrant((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (OraKeyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAlterRollbackSegmentGrant>
    {
      public Builder(OraAlterRollbackSegmentGrant origin = null) : base(origin)
      {
      }

      override public int TypeId
      {
        get
        {
          return OraConstants.AlterRollbackSegmentGrant;
        }
      }

      /// <summary>
      /// Supplies a well-typed version of the same builder method defined in the parent class.
      /// </summary>
      override protected OraAlterRollbackSegmentGrant BuildImpl()
      {
        // Copies the origin node under CopyTrackerToken when one is set. Otherwise OraEmit builds
        // from Comments, and an ArgumentNullException for a missing member is rethrown as the
        // exception GetMissingMemberException returns.
        if (Origin != null)
          return Origin.Copy(CopyTrackerToken);

        try
        {
          return OraEmit.Instance.AlterRollbackSegmentGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
