/*
 * Defines an immutable syntax tree node for the off form of the function trace option, whose only
 * child is the Off keyword. The internal constructors check that keyword for null before storing
 * it. The serializer uses a constructor that stores it unchecked, and the error-node constructors
 * leave it null. The nested Builder has no settable members, so building either copies the origin
 * through Copy or asks TdEmit to create the node from the collected Comments alone.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdFunctionTraceOptionOff : TdFunctionTraceOption {
    public readonly Miberia.AnsiSql.AST.SqlKeyword Off;

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always yields off. The
    /// trailing 0 picks the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionOff(Miberia.AnsiSql.AST.SqlKeyword off)
      : this(MemberValidation(off) ? off : null,
          0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword off) {
      // With a single child, the error always names Off when it fires.
      var errorParam = off == null
          ? nameof(Off)
          : null;
      if (errorParam != null)
      {
        throw new System.ArgumentNullException(errorParam, $"{nameof(TdFunctionTraceOptionOff)} must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores off unchecked. The int parameter is never read and only separates this overload from
    /// the validating one; the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionOff(Miberia.AnsiSql.AST.SqlKeyword off, int __filler)
        : base(0) {
      this.Off = off;
    }

    /// <summary>
    /// Validates like the first constructor, but also hands the ref LocationInfo to the base with
    /// isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionOff(Miberia.AnsiSql.AST.SqlKeyword off, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(off) ? off : null) { }
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionOff(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword off)
      : base(ref locationInfo, false) {
      this.Off = off;
    }
    /// <summary>
    /// These constructors leave Off null. The location-only overload passes true as isError, and
    /// NodeFactory uses it and the text overload for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionOff(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdFunctionTraceOptionOff(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdFunctionTraceOptionOff(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionOff(Zenletia.Common.AST.PlainAtom node)
      : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.FunctionTraceOptionOff;
      }
    }

    /// <summary>
    /// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0:
          return slot.Fill(Off);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// Created on first access and then cached in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<TdFunctionTraceOptionOff, TdFunctionTraceOptionOff.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Nothing can be changed, so the copy reuses this node's Off keyword as is and differs only by
    /// being a new node handed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdFunctionTraceOptionOff Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
      var newNode = TdEmit.Instance.CreateFunctionTraceOptionOff(Off);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Off goes through ctx.Apply, and TdEmit builds a fresh node from the result.
      return TdEmit.Instance.CreateFunctionTraceOptionOff(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Off));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdFunctionTraceOptionOff>
    {

      /// <summary>
      /// Nothing is read from the origin because the builder has no member to seed; the origin
      /// matters only in BuildImpl.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public Builder(TdFunctionTraceOptionOff origin = null)
        : base(origin) {
      }

      [ExcludeFromCodeCoverage]
      public override int TypeId
      {
        get
        {
          return TdConstants.FunctionTraceOptionOff;
        }
      }

      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionOff BuildImpl()
      {
        if (this.Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }
        try
        {
          // Only Comments is passed, so the Off keyword is created inside TdEmit. An
          // ArgumentNullException from there is rethrown as the missing-member exception.
          return TdEmit.Instance.FunctionTraceOptionOff(Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
  }

    public const string NodeName = "FunctionTraceOptionOff";
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type.
    /// </summary>
    private const long uniqueKey = 639276723623870814L;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdFunctionTraceOptionOff, TdFunctionTraceOptionOff.Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionOff CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new TdFunctionTraceOptionOff(ref location);
      }
      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionOff CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new TdFunctionTraceOptionOff(text);
      }

      [ExcludeFromCodeCoverage]
      public override TdFunctionTraceOptionOff.Builder CreateBuilder(TdFunctionTraceOptionOff node) {
        return new TdFunctionTraceOptionOff.Builder(node);
      }
    }
    
    /// <summary>
    /// Exported for MEF composition as an ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdFunctionTraceOptionOff>
    {
      [ExcludeFromCodeCoverage]
      public override long Key
      {
        get { return uniqueKey; }
      }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(TdFunctionTraceOptionOff node, SerializerContext ctx)
      {
        // Writes the single child that CreateObject reads back.
        ctx.Write(node.Off);
      }

      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionOff CreateObject(SerializerContext ctx)
      {
        // Uses the int-parameter constructor, so the deserialized keyword skips MemberValidation.
        return new TdFunctionTraceOptionOff((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
      }
    }
  }
}
