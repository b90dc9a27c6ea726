/*
 * Represents a node made of two keywords, Set followed by Data, under PgCompound, with the same
 * serializer, factory and builder scaffolding as the other Pg nodes. Validating constructors
 * reject null keywords, and the error constructors leave both keywords null. Both Copy and Replace
 * rebuild the node through PgEmit.Instance.CreateSetData. The builder has no editable members: it
 * either copies its origin or asks PgEmit.Instance.SetData for a node given only comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  public class PgSetData : PgCompound
  {
    public readonly SqlKeyword Set;
    public readonly SqlKeyword Data;

    //
    // Summary:
    //     The name to use in the XML representation.
    public new const string NodeName = "SetData";

    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key as this serializer delegate's identity.
    /// </summary>
    private const long uniqueKey = 639276723732127693L;

    /// <summary>
    /// WriteChildren writes Set and then Data, and CreateObject casts both reads to SqlKeyword in
    /// that same order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PgSetData>
    {
      //
      // Summary:
      //     Gets the unique key used to uniquely identify
      //     each serializer delegate.
      //
      // Returns:
      //     The 64-bit key as an integer.
      public override Int64 Key { get { return uniqueKey; } }

      //
      // Summary:
      //     Performs serialization of the child sequence.
      //
      // Parameters:
      //   node:
      //     The Ast object for which to perform serialization.
      //
      //   context:
      //     The serializer context.
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(PgSetData node, SerializerContext context)
      {
        context.Write(node.Set);
        context.Write(node.Data);
      }

      //
      // Summary:
      //     Performs deserialization of the object.
      //
      // Parameters:
      //   context:
      //     The serializer context with the bitstream from which to read.
      //
      // Returns:
      //     The de-serialized object.
      [ExcludeFromCodeCoverage]
      protected override PgSetData CreateObject(SerializerContext context)
      {
        // This goes through the unvalidated filler constructor, so null keywords read from the
        // stream are not rejected.
        return new PgSetData(
            (SqlKeyword)context.Read(),
            (SqlKeyword)context.Read(),
            0);
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgSetData, PgSetData.Builder>
    {
      protected override PgSetData CreateErrorNode(ref LocationInfo location) { return new PgSetData(ref location); }
      protected override PgSetData CreateErrorNode(Sequence<PlainAtom> text) { return new PgSetData(text); }
      public override PgSetData.Builder CreateBuilder(PgSetData node) { return new PgSetData.Builder(node); }
    }

    /// <summary>
    /// Throws ArgumentNullException naming "Set" or "Data", checking Set first, before any field is
    /// assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgSetData(SqlKeyword set, SqlKeyword data)
    : this(MemberValidation(set, data) ? set : null, data, 0)
    {
    }

    /// <summary>
    /// Returns true whenever it does not throw, which lets the constructor initializers pass set
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword set, SqlKeyword data)
    {
      string parameterName =
        set == null ? "Set" :
        data == null ? "Data" :
        null;
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "PgSetData must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int parameter only distinguishes this overload from the validating constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetData(SqlKeyword set, SqlKeyword data, int __filler)
      : base(0)
    {
      Set = set;
      Data = data;
    }

    [ExcludeFromCodeCoverage]
    internal PgSetData(SqlKeyword set, SqlKeyword data, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(set, data) ? set : null, data)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgSetData(ref LocationInfo locationInfo, SqlKeyword set, SqlKeyword data)
      : base(ref locationInfo, false)
    {
      Set = set;
      Data = data;
    }

    /// <summary>
    /// This error constructor and the ones that follow assign neither keyword, so Set and Data stay
    /// null on error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetData(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgSetData(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgSetData(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgSetData(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.SetData; } }

    /// <summary>
    /// Slot 0 is Set and slot 1 is Data. Any other index throws ArgumentException, which is
    /// consistent with SlotCount returning 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Set);
        case 1: return slot.Fill(Data);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// The NodeFactory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgSetData, PgSetData.Builder> Factory
    {
      get
      {
        if (factory == null)
        {
          factory = new NodeFactory();
        }
        return factory;
      }
    }

    /// <summary>
    /// There are no child overrides: the copy always reuses both keywords and differs only in being
    /// tracked through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgSetData Copy(
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      PgSetData copy = PgEmit.Instance.CreateSetData(
        Set,
        Data);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each keyword is passed through ctx.Apply before a new node is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateSetData(
        ctx.Apply(Set),
        ctx.Apply(Data));
    }

    #region Builder class

    /// <summary>
    /// The builder holds no members of its own, so its output depends only on the origin, the
    /// comments and the tracker token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgSetData>
    {
      public Builder(PgSetData origin = null)
        : base(origin)
      {
      }

      public override int TypeId { get { return PgConstants.SetData; } }

      /// <summary>
      /// With an origin, the result is a tracked copy of it. Otherwise, an ArgumentNullException
      /// from PgEmit.Instance.SetData is converted by GetMissingMemberException.
      /// </summary>
      protected override PgSetData BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return PgEmit.Instance.SetData(this.Comments);
          }
          catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }
    #endregion
  }
}
