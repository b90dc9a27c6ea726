/*
 * Holds the two required keywords BY and REFERENCE as one immutable node with no optional parts.
 * The internal constructors reject a null keyword, then pass to protected constructors that store
 * both. The error constructors cover a location or raw text. Two slots and the serializer both use
 * the order By, then Reference. Copy and Replace rebuild through OraEmit. The nested Builder has
 * no settable members, so building either copies its origin or emits a new node from comments
 * alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Represents BY REFERENCE.
  /// </summary>
  public class OraByReference: OraCompound
	{
    public const string NodeName = "ByReference";

    private static NodeFactory factory;

    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723779962253L;
    
    [ExcludeFromCodeCoverage]
    internal OraByReference(SqlKeyword by, SqlKeyword reference) : this(MemberValidation(by, reference) ? by : null, reference, 0)
    {}
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword by, SqlKeyword reference)
    {
      // By is checked first, so if both keywords are null the error names "By".
      var parameterName = by == null ? "By" : reference == null ? "Reference" : null;
      
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "OraByReference must not contain null members.");
      }
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraByReference(SqlKeyword by, SqlKeyword reference, int __filler) : base(0)
    {
      
      this.By = by;
      this.Reference = reference;
    }
    
    public readonly SqlKeyword By;
    
    /// <summary>
    /// Represents reference.
    /// </summary>
    public readonly SqlKeyword Reference;
    
    [ExcludeFromCodeCoverage]
    internal OraByReference(SqlKeyword by, SqlKeyword reference, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(by, reference) ? by : null, reference) {}
    
    [ExcludeFromCodeCoverage]
    protected OraByReference(ref LocationInfo locationInfo, SqlKeyword by, SqlKeyword reference) : base(ref locationInfo, false)
    {
      
      this.By = by;
      this.Reference = reference;
    }

    [ExcludeFromCodeCoverage]
    protected OraByReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal OraByReference(Sequence<PlainAtom> text) : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal OraByReference(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    [ExcludeFromCodeCoverage]
    protected OraByReference(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.ByReference;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // Slot 0 is BY and slot 1 is REFERENCE, matching SlotCount of 2.
        case 0: return slot.Fill(By);
        case 1: return slot.Fill(Reference);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraByReference, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    public OraByReference Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // There is nothing to override, so the copy takes the same two keyword nodes.
      var __result = OraEmit.Instance.CreateByReference(
          By,
          Reference
      );
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both keywords go through the replacer context, so a replacement of either is reflected in
      // the new node.
      return OraEmit.Instance.CreateByReference(
          ctx.Apply<SqlKeyword>(By),
          ctx.Apply<SqlKeyword>(Reference)
      );
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraByReference, Builder>
    {
      protected override OraByReference CreateErrorNode(ref LocationInfo location)
      {
        return new OraByReference(ref location);
      }

      protected override OraByReference CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraByReference(text);
      }
    
      public override Builder CreateBuilder(OraByReference node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<OraByReference>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraByReference node, SerializerContext ctx)
      {
        // The write order must match the two reads in CreateObject.
        ctx.Write(node.By);
        ctx.Write(node.Reference);
      }

      protected override OraByReference CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the first value read becomes By and the second
        // Reference.
        return new OraByReference((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraByReference>
    {
      public Builder(OraByReference origin = null): base(origin)
      {
      }
      
      public override int TypeId
      {
        get { return OraConstants.ByReference; }
      }
      
      protected override OraByReference BuildImpl()
      {
        if (Origin != null)
        {
          // With no members to change, building from an origin yields a copy of it linked to the
          // builder's copy-tracker token.
          return Origin.Copy(CopyTrackerToken);
        }

        try
        {
          // Only the comments are passed to the emitter; a null member raised there is reported as
          // a missing-member error.
          return OraEmit.Instance.ByReference(Comments);
        }
        catch (ArgumentNullException exception)
        {
          throw GetMissingMemberException(exception);
        }
      }
    }
  }
}
