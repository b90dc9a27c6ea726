/*
 * A syntax-tree statement node that pairs a dot operator with a nested procedure call, together
 * with its construction, slot access, serialization, copying and a mutable builder. The internal
 * constructors check both members for null before chaining to protected constructors that only
 * assign them. The error and raw-text constructors leave both members unset. The Serializer writes
 * the two children and reads them back in the same order. The Builder tracks only NestedCall and
 * either copies an origin node or emits a new one through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  [SuppressMessage("ReSharper", "PartialTypeWithSinglePart", Justification = "Overriding the node class")]
	[SuppressMessage("ReSharper", "RedundantNameQualifier", Justification = "Avoiding namespace conflicts with nodes and libraries")]
	[SuppressMessage("ReSharper", "ArrangeThisQualifier")]
  [SuppressMessage("ReSharper", "RedundantNameQualifier")]
	[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
  [SuppressMessage("ReSharper", "RedundantTypeSpecificationInDefaultExpression")]
  [SuppressMessage("ReSharper", "RedundantSuppressNullableWarningExpression")]
  public class OraPlNestedCall : SqlStat
  {
    public readonly SqlOperator Dot;

    public readonly OraPlProcedureCall NestedCall;

    public const string NodeName = "PlNestedCall";

    /// <summary>
    /// Each constructor reads this field with a discard, so the type's static initialization, which
    /// reads OraLanguageServices.InitToken, has run before any instance exists.
    /// </summary>
    private static readonly Nil InitToken = OraLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    internal OraPlNestedCall(SqlOperator dot, OraPlProcedureCall nestedCall)
      : this((MemberValidation(dot, nestedCall)) ? (dot) : (null), (nestedCall), 0)
    { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlOperator dot, OraPlProcedureCall nestedCall)
    {
      string failedMember;

      // Dot is checked first, so when both are null the exception names only Dot.
      if (dot == null) failedMember = nameof(Dot);
      else if (nestedCall == null) failedMember = nameof(NestedCall);
      else failedMember = null;

      if (failedMember != null)
      {
        throw new ArgumentNullException(failedMember, $"{nameof(OraPlNestedCall)} must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlNestedCall(SqlOperator dot, OraPlProcedureCall nestedCall, int __filler)
      : base(0)
    {
      _ = InitToken;
      Dot = dot;
      NestedCall = nestedCall;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlNestedCall(SqlOperator dot, OraPlProcedureCall nestedCall, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(dot, nestedCall)) ? (dot) : (null), (nestedCall))
    { }

    [ExcludeFromCodeCoverage]
    protected OraPlNestedCall(ref LocationInfo locationInfo, SqlOperator dot, OraPlProcedureCall nestedCall)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Dot = dot;
      NestedCall = nestedCall;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlNestedCall(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlNestedCall(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlNestedCall(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlNestedCall(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlNestedCall;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is Dot and index 1 is NestedCall, matching SlotCount of 2; any other index throws.
      switch (index)
      {
        case 0: return slot.Fill(Dot);
        case 1: return slot.Fill(NestedCall);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlNestedCall, OraPlNestedCall.Builder>
    {
      protected override OraPlNestedCall CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlNestedCall(ref location);
      }

      protected override OraPlNestedCall CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlNestedCall(text);
      }

      public override OraPlNestedCall.Builder CreateBuilder(OraPlNestedCall node)
      {
        return new OraPlNestedCall.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlNestedCall, OraPlNestedCall.Builder> Factory
    {
      // The factory is created on first access and then cached in the static field below.
      get { return factory ?? (factory = new OraPlNestedCall.NodeFactory()); }
    }

    private static OraPlNestedCall.NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlNestedCall>
    {
      /// <summary>
      /// The constant key tags serialized data as this node type; it must stay the same or
      /// previously written data will not map back to this class.
      /// </summary>
      public override long Key { get { return OraPlNestedCall.uniqueKey; } }

      /// <summary>
      /// Dot is written before NestedCall, and CreateObject depends on reading them in that same
      /// order.
      /// </summary>
      protected override void WriteChildren(OraPlNestedCall node, SerializerContext ctx)
      {
        ctx.Write<SqlOperator>(node.Dot);
        ctx.Write<OraPlProcedureCall>(node.NestedCall);
      }

      protected override OraPlNestedCall CreateObject(SerializerContext ctx)
      {
        // This uses the protected overload, so no null check is made when deserializing.
        return new OraPlNestedCall((SqlOperator)ctx.Read(), (OraPlProcedureCall)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723780414658L;

    [ExcludeFromCodeCoverage]
    public OraPlNestedCall Copy(OraPlProcedureCall? nestedCall = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      var res = OraEmit.Instance.CreatePlNestedCall(
        dot: Dot,
        nestedCall: nestedCall ?? NestedCall);
      // The new node is registered as a copy of this one, optionally under the supplied tracker
      // token source.
      TrackCopy(copy: res, trackerTokenSource: trackerTokenSource);
      return res;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreatePlNestedCall(
        dot: ctx.Apply(Dot),
        nestedCall: ctx.Apply(NestedCall));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlNestedCall>
    {
      /// <summary>
      /// Dot has no builder member; it survives only through Origin when building.
      /// </summary>
      private BaseBuilder.Member<OraPlProcedureCall> nestedCall;

      public Builder(OraPlNestedCall? origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Seeding from the origin lets a builder that is left unchanged rebuild an equivalent
          // node.
          nestedCall.Value = origin.NestedCall;
        }
      }

      public override int TypeId => OraConstants.PlNestedCall;

      public OraPlProcedureCall NestedCall
      {
        get { return nestedCall.Value; }
        // A null value is rejected here rather than at build time.
        set { nestedCall.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(NestedCall)} value can't be null."), this); }
      }

      /// <summary>
      /// Returns a child builder bound to the nestedCall member, created through the given factory,
      /// so that edits made on it flow into this builder.
      /// </summary>
      public TBuilder GetNestedCallBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
	      where TNode : OraPlProcedureCall
	      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlProcedureCall, TNode, TBuilder>(factory, ref nestedCall); }

      public OraPlProcedureCall.Builder GetNestedCallBuilder()
        => GetNestedCallBuilder<OraPlProcedureCall, OraPlProcedureCall.Builder>(OraPlProcedureCall.Factory);

      public void SetNestedCallBuilder<TNode>(IAstBuilder<TNode> builder)
	      where TNode : OraPlProcedureCall
      { nestedCall.SetBuilder((IAstBuilder<OraPlProcedureCall>)builder, this); }

      /// <summary>
      /// The proxy reaches the field by reference, so writes through it change this builder's
      /// member directly.
      /// </summary>
      public MemberProxy<OraPlProcedureCall> GetNestedCallSlot() => BaseBuilder.CreateMemberProxy<OraPlNestedCall.Builder, OraPlProcedureCall>(this, static builder => ref builder.nestedCall);

      protected override OraPlNestedCall BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the node is rebuilt by Copy, which keeps the origin's Dot and takes
          // the current nested call.
          return Origin.Copy(nestedCall.GetValue(), CopyTrackerToken);
        }

        // Without an origin, only the nested call and Comments are passed to
        // OraEmit.Instance.PlNestedCall.
        try
        {
          return OraEmit.Instance.PlNestedCall(nestedCall.GetValue(), Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null-argument failure during emission is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
