/*
 * A grant node with three keyword children, Alter, Resource and Cost, kept in that order across
 * slots, serialization and construction. The internal constructors reject a null child through
 * MemberValidation before any state is set, while the protected overloads and the error
 * constructors store what they are given or leave the children unset. Copy and Replace rebuild
 * nodes through OraEmit.Instance. The nested Serializer writes and reads the three children in
 * matching order, NodeFactory supplies error nodes and builders, and Builder copies an origin node
 * or builds one through OraEmit.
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
  /// <summary>
  /// Supports 'ALTER RESOURCE COST' permissions.
  /// </summary>
  public class OraAlterResourceCostGrant : OraCompound, ISqlGrant, ISql
  {
    /// <summary>
    /// These readonly children are assigned only by the member constructors. On nodes made by the
    /// error or text constructors they stay null.
    /// </summary>
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword Resource;
    public readonly SqlKeyword Cost;
    /// <summary>
    /// Name identifying instances of the OraAlterResourceCostGrant compound class in textual representations.
    /// </summary>
    new public const string NodeName = "AlterResourceCostGrant";
    static private NodeFactory factory;
    /// <summary>
    /// This is the value Serializer.Key reports for this class. It differs from the keys of the
    /// sibling grant classes.
    /// </summary>
    private const long uniqueKey = 639276723779160919;
    
    /// <summary>
    /// Validation happens while the arguments for the chained constructor are evaluated, so a null
    /// child throws ArgumentNullException before the object is initialised.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterResourceCostGrant(SqlKeyword alter, SqlKeyword resource, SqlKeyword cost) : this((OraAlterResourceCostGrant.MemberValidation(alter, resource, cost) ? alter : null), resource, cost, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword alter, SqlKeyword resource, SqlKeyword cost)
    {
      // The checks run in slot order and stop at the first null. For example, if alter and cost
      // are both null, only "Alter" is reported as the parameter name.
      string missingMember = alter == null ? "Alter" : (resource == null ? "Resource" : (cost == null ? "Cost" : null));
      if (missingMember != null)
        throw new ArgumentNullException(missingMember, "OraAlterResourceCostGrant must not contain null members.");

      else
        return true;
    }

    /// <summary>
    /// The int parameter carries no value. It only separates this unchecked constructor, which the
    /// Serializer uses, from the validating three-keyword one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAlterResourceCostGrant(SqlKeyword alter, SqlKeyword resource, SqlKeyword cost, int __filler) : base(0)
    {
      this.Alter = alter;
      this.Resource = resource;
      this.Cost = cost;
    }

    /// <summary>
    /// Validates like the three-argument constructor, but also keeps the source location and passes
    /// false to the base error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterResourceCostGrant(SqlKeyword alter, SqlKeyword resource, SqlKeyword cost, ref LocationInfo locationInfo) : this(ref locationInfo, (OraAlterResourceCostGrant.MemberValidation(alter, resource, cost)?alter:null), resource, cost)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterResourceCostGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword resource, SqlKeyword cost) : base(ref locationInfo, false)
    {
      this.Alter = alter;
      this.Resource = resource;
      this.Cost = cost;
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterResourceCostGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAlterResourceCostGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Builds an error node at a location with true as the error flag and no children.
    /// NodeFactory's CreateErrorNode calls this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraAlterResourceCostGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterResourceCostGrant(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    override protected int AstType
    {
      get
      {
        return OraConstants.AlterResourceCostGrant;
      }
    }

    [ExcludeFromCodeCoverage]
    override protected int GetSlot(int index, ref Slot slot)
    {
      // Slots 0, 1 and 2 map to Alter, Resource and Cost. Any other index throws, so this mapping
      // must stay in step with SlotCount.
      switch (index)
      {
        case 0:
        return slot.Fill(Alter);

        case 1:
        return slot.Fill(Resource);

        case 2:
        return slot.Fill(Cost);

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
    static public Factory<OraAlterResourceCostGrant, OraAlterResourceCostGrant.Builder> Factory
    {
      get
      {
        // Creates the NodeFactory the first time it is read and caches it in the static field.
        return OraAlterResourceCostGrant.factory ?? (OraAlterResourceCostGrant.factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public OraAlterResourceCostGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraAlterResourceCostGrant result = OraEmit.Instance.CreateAlterResourceCostGrant(Alter, Resource, Cost);
      TrackCopy(result, trackerTokenSource);

      return result;
    }

    [ExcludeFromCodeCoverage]
    override protected Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply in slot order, and a new node is built from the results
      // rather than this one being changed.
      return OraEmit.Instance.CreateAlterResourceCostGrant(ctx.Apply(Alter), ctx.Apply(Resource), ctx.Apply(Cost));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAlterResourceCostGrant, OraAlterResourceCostGrant.Builder>
    {
      override protected OraAlterResourceCostGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraAlterResourceCostGrant(ref location);
      }

      override protected OraAlterResourceCostGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAlterResourceCostGrant(text);
      }

      public override OraAlterResourceCostGrant.Builder CreateBuilder(OraAlterResourceCostGrant node)
      {
        return new OraAlterResourceCostGrant.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraAlterResourceCostGrant>
    {
      override public long Key
      {
        get
        {
          return OraAlterResourceCostGrant.uniqueKey;
        }
      }

      override protected void WriteChildren(OraAlterResourceCostGrant node, SerializerContext ctx)
      {
        // CreateObject reads the children back in this same order, so any change here must be made
        // there too.
        ctx.Write(node.Alter);
        ctx.Write(node.Resource);
        ctx.Write(node.Cost);
      }

      override protected OraAlterResourceCostGrant CreateObject(SerializerContext ctx)
      {
        // The arguments are evaluated left to right, so the three Reads line up with Alter,
        // Resource and Cost. The filler overload stores them without validation.
        return new OraAlterResourceCostGrant((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAlterResourceCostGrant>
    {
      public Builder(OraAlterResourceCostGrant origin = null) : base(origin)
      {
      }

      override public int TypeId
      {
        get
        {
          return OraConstants.AlterResourceCostGrant;
        }
      }

      /// <summary>
      /// Supplies a well-typed version of the same builder method defined in the parent class.
      /// </summary>
      override protected OraAlterResourceCostGrant BuildImpl()
      {
        // An origin node makes the build a tracked copy. Otherwise OraEmit constructs the node
        // from Comments, and a missing-member ArgumentNullException is converted through
        // GetMissingMemberException.
        if (Origin != null)
          return Origin.Copy(CopyTrackerToken);

        try
        {
          return OraEmit.Instance.AlterResourceCostGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
