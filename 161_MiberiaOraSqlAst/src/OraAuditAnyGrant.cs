/*
 * Represents an audit-any grant as a syntax tree node with two keyword children, Audit and Any,
 * which are exposed as slots 0 and 1. The internal constructors reject null children. The
 * protected constructors either assign the fields without checks or build error nodes that have no
 * children. Copy and Replace rebuild the node through OraEmit.Instance. The nested Serializer
 * writes and reads the children in slot order under a fixed key, and the Builder either copies an
 * origin node or asks OraEmit for a new one.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Miberia.AnsiSql.AST;
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools;
  using ValueType = System.ValueType;

  /// <summary>
  /// Ast node for 'OraAuditAnyGrant'
  /// </summary>
  public class OraAuditAnyGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// One of the accessible initializing fields for 'OraAuditAnyGrant'.
    /// </summary>
    public readonly OraKeyword Audit;
    /// <summary>
    /// One of the accessible initializing fields for 'OraAuditAnyGrant'.
    /// </summary>
    public readonly SqlKeyword Any;
    /// <summary>
    /// Name of the node type.
    /// </summary>
    public new const string NodeName = "AuditAnyGrant";

    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723779181716L;

    #region Construction

    /// <summary>
    /// Runs MemberValidation inside the constructor initializer, so a null child throws before the
    /// base constructor runs. Validation either returns true or throws, so the ternary always
    /// passes audit on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAuditAnyGrant(OraKeyword audit, SqlKeyword any)
      : this((MemberValidation(audit,any)?audit:null), any, 0)
    {

    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword audit, SqlKeyword any)
    {
      // Checks in member order and reports only the first null it finds; if both children are
      // null, the exception names "Audit".
      String memberName = (audit == null) ? "Audit" :
(any == null) ? "Any" :
     null;
      if(memberName != null) throw new ArgumentNullException(memberName, "OraAuditAnyGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without any checks, and the serializer's CreateObject calls it, so deserialized
    /// children are not validated here. The int parameter only selects this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAuditAnyGrant(OraKeyword audit, SqlKeyword any, int __filler) : base (0)
    {
      this.Audit = audit;
      this.Any = any;
    }

    /// <summary>
    /// Validated counterpart that also carries a source location; the base constructor receives
    /// isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAuditAnyGrant(OraKeyword audit, SqlKeyword any, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(audit,any)?audit:null), any)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraAuditAnyGrant(ref LocationInfo locationInfo, OraKeyword audit, SqlKeyword any)
      : base(ref locationInfo, false)
    {
      this.Audit = audit;
      this.Any = any;
    }

    [ExcludeFromCodeCoverage]
    protected OraAuditAnyGrant(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAuditAnyGrant(Sequence<PlainAtom> text) : base (text)
    {

    }

    /// <summary>
    /// Builds an error node: the base constructor gets isError true, and Audit and Any stay null
    /// because nothing assigns them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraAuditAnyGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraAuditAnyGrant(PlainAtom node) : base (node)
    {

    }

    #endregion //Construction

    #region CompoundProps

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.AuditAnyGrant;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // This index order must match SlotCount, the serializer's write order and the argument order
      // in Replace.
      switch(index)
      {
        case 0:
          return slot.Fill(Audit);
        case 1:
          return slot.Fill(Any);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraAuditAnyGrant, OraAuditAnyGrant.Builder> Factory
    {
      get
      {
        return factory??(factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public OraAuditAnyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passes the same child references to OraEmit. TrackCopy then records the copy against the
      // optional token source, which may be null.
      OraAuditAnyGrant result = OraEmit.Instance.CreateAuditAnyGrant(this.Audit, this.Any);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the context to each child in slot order and builds a new node from the results.
      return OraEmit.Instance.CreateAuditAnyGrant(
        ctx.Apply(this.Audit),
        ctx.Apply(this.Any));

    }



    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAuditAnyGrant, OraAuditAnyGrant.Builder>
    {	
      protected override OraAuditAnyGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraAuditAnyGrant(ref location);
      }

      protected override OraAuditAnyGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAuditAnyGrant(text);
      }

      public override OraAuditAnyGrant.Builder CreateBuilder(OraAuditAnyGrant node)
      {
        return new OraAuditAnyGrant.Builder(node);
      }

    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraAuditAnyGrant>
    {
      public override long Key
      {
        get
        {
          return OraAuditAnyGrant.uniqueKey;
        }
      }

      protected override void WriteChildren(OraAuditAnyGrant node, SerializerContext ctx)
      {
        // CreateObject reads in this same order, so the two methods must change together.
        ctx.Write(node.Audit);
        ctx.Write(node.Any);
      }

      protected override OraAuditAnyGrant CreateObject(SerializerContext ctx) 
      {
        return new OraAuditAnyGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAuditAnyGrant>
    {
      public Builder(OraAuditAnyGrant origin = null) : base (origin)
      {
      }

      public override int TypeId
      {
        get
        {
          return OraConstants.AuditAnyGrant;
        }
      }

      protected override OraAuditAnyGrant BuildImpl()
      {
        // An origin node takes precedence, and the builder returns a copy of it.
        if(Origin != null)
          return Origin.Copy(this.CopyTrackerToken);
        try
        {
          return OraEmit.Instance.AuditAnyGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Converts a null-argument failure from OraEmit into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }

    #endregion //CompoundProps
  }

  
}
