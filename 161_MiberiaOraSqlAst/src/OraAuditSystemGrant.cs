/*
 * Represents an audit-system grant as a syntax tree node with two keyword children, Audit and
 * System, exposed as slots 0 and 1. Inside this class the field name System hides the System
 * namespace, so namespace types resolve through the using directives. The internal constructors
 * reject null children, and the protected ones either assign the fields without checks or create
 * error nodes. Copy, Replace, the nested Serializer and the Builder all rebuild or restore the
 * node from its two children in the same order.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Miberia.AnsiSql.AST;
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools;
  using ValueType = System.ValueType;

  /// <summary>
  /// Ast node for 'OraAuditSystemGrant'
  /// </summary>
  public class OraAuditSystemGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// One of the accessible initializing fields for 'OraAuditSystemGrant'.
    /// </summary>
    public readonly OraKeyword Audit;
    /// <summary>
    /// One of the accessible initializing fields for 'OraAuditSystemGrant'.
    /// </summary>
    public readonly SqlKeyword System;
    /// <summary>
    /// Name of the node type.
    /// </summary>
    public new const string NodeName = "AuditSystemGrant";

    /// <summary>
    /// Lazily created on the first read of Factory and then reused.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Serves as the Serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723779183885L;

    #region Construction

    /// <summary>
    /// Validation runs in the constructor initializer, so a null child throws before any base
    /// construction happens. MemberValidation only returns true or throws, so audit is always what
    /// gets forwarded.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAuditSystemGrant(OraKeyword audit, SqlKeyword system)
      : this((MemberValidation(audit,system)?audit:null), system, 0)
    {

    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword audit, SqlKeyword system)
    {
      // Reports only the first null in member order: with audit present and system null, the
      // exception names "System".
      String memberName = (audit == null) ? "Audit" :
(system == null) ? "System" :
     null;
      if(memberName != null) throw new ArgumentNullException(memberName, "OraAuditSystemGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// Used by the serializer's CreateObject and does no null checks. The unused int parameter only
    /// tells this overload apart from the validated one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAuditSystemGrant(OraKeyword audit, SqlKeyword system, int __filler) : base (0)
    {
      this.Audit = audit;
      this.System = system;
    }

    /// <summary>
    /// Validated variant that also records a source location; the base constructor receives isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAuditSystemGrant(OraKeyword audit, SqlKeyword system, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(audit,system)?audit:null), system)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraAuditSystemGrant(ref LocationInfo locationInfo, OraKeyword audit, SqlKeyword system)
      : base(ref locationInfo, false)
    {
      this.Audit = audit;
      this.System = system;
    }

    [ExcludeFromCodeCoverage]
    protected OraAuditSystemGrant(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAuditSystemGrant(Sequence<PlainAtom> text) : base (text)
    {

    }

    /// <summary>
    /// Error node: the base constructor receives isError true, and both fields keep their default
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraAuditSystemGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraAuditSystemGrant(PlainAtom node) : base (node)
    {

    }

    #endregion //Construction

    #region CompoundProps

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.AuditSystemGrant;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Audit and slot 1 is System; any other index throws, which keeps the switch
      // consistent with SlotCount of 2.
      switch(index)
      {
        case 0:
          return slot.Fill(Audit);
        case 1:
          return slot.Fill(System);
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
    public static Factory<OraAuditSystemGrant, OraAuditSystemGrant.Builder> Factory
    {
      get
      {
        return factory??(factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public OraAuditSystemGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Reuses the current child references through OraEmit, then links the result to this node
      // through TrackCopy with the optional token source.
      OraAuditSystemGrant result = OraEmit.Instance.CreateAuditSystemGrant(this.Audit, this.System);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Arguments follow slot order so that each replaced child lands in the matching position.
      return OraEmit.Instance.CreateAuditSystemGrant(
        ctx.Apply(this.Audit),
        ctx.Apply(this.System));

    }



    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAuditSystemGrant, OraAuditSystemGrant.Builder>
    {	
      protected override OraAuditSystemGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraAuditSystemGrant(ref location);
      }

      protected override OraAuditSystemGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAuditSystemGrant(text);
      }

      public override OraAuditSystemGrant.Builder CreateBuilder(OraAuditSystemGrant node)
      {
        return new OraAuditSystemGrant.Builder(node);
      }

    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraAuditSystemGrant>
    {
      public override long Key
      {
        get
        {
          return OraAuditSystemGrant.uniqueKey;
        }
      }

      protected override void WriteChildren(OraAuditSystemGrant node, SerializerContext ctx)
      {
        // The write order here must match the read order in CreateObject.
        ctx.Write(node.Audit);
        ctx.Write(node.System);
      }

      protected override OraAuditSystemGrant CreateObject(SerializerContext ctx) 
      {
        // C# evaluates arguments left to right, so the first Read yields Audit and the second
        // yields System.
        return new OraAuditSystemGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraAuditSystemGrant>
    {
      public Builder(OraAuditSystemGrant origin = null) : base (origin)
      {
      }

      public override int TypeId
      {
        get
        {
          return OraConstants.AuditSystemGrant;
        }
      }

      protected override OraAuditSystemGrant BuildImpl()
      {
        // With an origin present, the builder returns a tracked copy of it instead of building a
        // new node.
        if(Origin != null)
          return Origin.Copy(this.CopyTrackerToken);
        try
        {
          return OraEmit.Instance.AuditSystemGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null-argument failure from OraEmit is rethrown as the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }

    #endregion //CompoundProps
  }

  
}
