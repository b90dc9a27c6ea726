/*
 * A grant node with two keyword children, Alter and Profile. The internal constructors check both
 * children inside the chained constructor call, and the protected ones store them without checks.
 * GetSlot and SlotCount expose the children by index, and Copy and Replace build new nodes through
 * OraEmit.Instance. The nested Serializer writes the children and reads them back in one fixed
 * order, and Builder either copies an origin node or builds a new one through OraEmit.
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
  public class OraAlterProfileGrant : OraCompound, ISqlGrant, ISql
  {
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword Profile;
    /// <summary>
    /// Name identifying instances of the OraAlterProfileGrant compound class in textual representations.
    /// </summary>
    new public const string NodeName = "AlterProfileGrant";
    /// <summary>
    /// Holds the NodeFactory once the Factory property has first been read, so later reads return
    /// the same instance.
    /// </summary>
    static private NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value to tie serialized data to this class, and each class here
    /// uses a different one.
    /// </summary>
    private const long uniqueKey = 639276723779159445;
    
    /// <summary>
    /// MemberValidation is evaluated as an argument of the chained call, so a null child throws
    /// before the base constructor runs or any field is set. On success the ternary passes alter
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAlterProfileGrant(SqlKeyword alter, SqlKeyword profile) : this((OraAlterProfileGrant.MemberValidation(alter, profile) ? alter : null), profile, 0)
    {
    }

    /// <summary>
    /// Checks Alter first, so if both are null the exception names only Alter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword alter, SqlKeyword profile)
    {
      string missingMember = alter == null ? "Alter" : (profile == null ? "Profile" : null);
      if (missingMember != null)
        throw new ArgumentNullException(missingMember, "OraAlterProfileGrant must not contain null members.");

      else
        return true;
    }

    /// <summary>
    /// The int parameter is ignored. It only gives this unchecked overload a signature that differs
    /// from the validating internal one, and Serializer.CreateObject calls this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAlterProfileGrant(SqlKeyword alter, SqlKeyword profile, int __filler) : base(0)
    {
      this.Alter = alter;
      this.Profile = profile;
    }

    [ExcludeFromCodeCoverage]
    internal OraAlterProfileGrant(SqlKeyword alter, SqlKeyword profile, ref LocationInfo locationInfo) : this(ref locationInfo, (OraAlterProfileGrant.MemberValidation(alter, profile)?alter:null), profile)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterProfileGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword profile) : base(ref locationInfo, false)
    {
      this.Alter = alter;
      this.Profile = profile;
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterProfileGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAlterProfileGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAlterProfileGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraAlterProfileGrant(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    override protected int AstType
    {
      get
      {
        return OraConstants.AlterProfileGrant;
      }
    }

    /// <summary>
    /// Index 0 is Alter and index 1 is Profile. Any other index, negative ones included, throws, so
    /// callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    override protected int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(Alter);

      if (index == 1)
        return slot.Fill(Profile);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    override protected int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [ExcludeFromCodeCoverage]
    static public Factory<OraAlterProfileGrant, OraAlterProfileGrant.Builder> Factory
    {
      get
      {
        return OraAlterProfileGrant.factory ?? (OraAlterProfileGrant.factory = new NodeFactory());
      }
    }

    /// <summary>
    /// The result is built from this node's own Alter and Profile values, and TrackCopy then links
    /// it to this node using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAlterProfileGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraAlterProfileGrant result = OraEmit.Instance.CreateAlterProfileGrant(Alter, Profile);
      TrackCopy(result, trackerTokenSource);

      return result;
    }

    [ExcludeFromCodeCoverage]
    override protected Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateAlterProfileGrant(ctx.Apply(Alter), ctx.Apply(Profile));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAlterProfileGrant, OraAlterProfileGrant.Builder>
    {
      override protected OraAlterProfileGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraAlterProfileGrant(ref location);
      }

      override protected OraAlterProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAlterProfileGrant(text);
      }

      public override OraAlterProfileGrant.Builder CreateBuilder(OraAlterProfileGrant node)
      {
        return new OraAlterProfileGrant.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraAlterProfileGrant>
    {
      override public long Key
      {
        get
        {
          return OraAlterProfileGrant.uniqueKey;
        }
      }

      override protected void WriteChildren(OraAlterProfileGrant node, SerializerContext ctx)
      {
        ctx.Write(node.Alter);
        ctx.Write(node.Profile);
      }

      override protected OraAlterProfileGrant CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the first Read yields Alter and the second
        // Profile, which is the order WriteChildren uses. This path skips MemberValidation.
        return new OraAlterProfileGrant((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAlterProfileGrant>
    {
      public Builder(OraAlterProfileGrant origin = null) : base(origin)
      {
      }

      override public int TypeId
      {
        get
        {
          return OraConstants.AlterProfileGrant;
        }
      }

      /// <summary>
      /// Supplies a well-typed version of the same builder method defined in the parent class.
      /// </summary>
      override protected OraAlterProfileGrant BuildImpl()
      {
        // With an origin set, building means copying it under CopyTrackerToken. Otherwise OraEmit
        // builds from Comments, and an ArgumentNullException is replaced by whatever
        // GetMissingMemberException returns.
        if (Origin != null)
          return Origin.Copy(CopyTrackerToken);

        try
        {
          return OraEmit.Instance.AlterProfileGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
