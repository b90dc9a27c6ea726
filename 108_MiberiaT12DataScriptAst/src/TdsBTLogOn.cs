/*
 * Represents a BTEQ logon statement node that wraps one TdsCommonLogOn child and connects it to
 * the shared AST machinery: slot enumeration, copying, replacement, serialization and builders.
 * Validated construction goes through MemberValidation. The serializer and the factory's error
 * paths use constructors that skip it. The Builder holds either a finished LogOn value or a nested
 * builder, and it produces a node through TdsEmit.Instance.BTLogOn. Copy and Replace also create
 * new nodes through TdsEmit instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public class TdsBTLogOn : TdsStat, IBteqAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound, ITdsRemovableScriptStat
{
  /// <summary>
  /// The only child. Because it is declared new, it hides an inherited LogOn member when accessed
  /// through TdsBTLogOn.
  /// </summary>
  public readonly new TdsCommonLogOn LogOn;

  public const string NodeName = "BTLogOn";

  /// <summary>
  /// Created on the first read of Factory and reused afterwards.
  /// </summary>
  private static TdsBTLogOn.NodeFactory factory;

  /// <summary>
  /// Same value as Serializer.Key, which identifies this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723738484066;

  /// <summary>
  /// Validation runs inside the constructor initializer, so a null logOn is rejected before any
  /// base constructor runs. MemberValidation either throws or returns true, so the argument always
  /// passes through unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdsBTLogOn(TdsCommonLogOn logOn)
    : this(TdsBTLogOn.MemberValidation(logOn) ? logOn : null, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(TdsCommonLogOn logOn)
  {
    // A null logOn produces an ArgumentNullException whose parameter name is "LogOn".
    string paramName = logOn == null ? nameof (LogOn) : null;
    if (paramName != null)
      throw new ArgumentNullException(paramName, "TdsBTLogOn must not contain null members.");
    return true;
  }

  /// <summary>
  /// The int parameter only separates this unvalidated overload from the validated one. The
  /// serializer calls it directly with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdsBTLogOn(TdsCommonLogOn logOn, int __filler)
    : base(0)
  {
    this.LogOn = logOn;
  }

  [ExcludeFromCodeCoverage]
  internal TdsBTLogOn(TdsCommonLogOn logOn, ref LocationInfo locationInfo)
    : this(ref locationInfo, TdsBTLogOn.MemberValidation(logOn) ? logOn : null)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdsBTLogOn(ref LocationInfo locationInfo, TdsCommonLogOn logOn)
    : base(ref locationInfo, false)
  {
    this.LogOn = logOn;
  }

  /// <summary>
  /// Used for nodes that carry only a location. LogOn stays null here.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdsBTLogOn(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdsBTLogOn(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdsBTLogOn(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdsBTLogOn(PlainAtom node)
    : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType => TdsConstants.BTLogOn;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Slot 0 holds the LogOn child and is the only valid index, matching SlotCount 1. Any other
    // index throws ArgumentException.
    switch (index)
    {
      case 0:
        return slot.Fill((ICompound) this.LogOn);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 1;

  [ExcludeFromCodeCoverage]
  public new static Factory<TdsBTLogOn, TdsBTLogOn.Builder> Factory
  {
    get => TdsBTLogOn.factory ?? (TdsBTLogOn.factory = new TdsBTLogOn.NodeFactory());
  }

  [ExcludeFromCodeCoverage]
  public TdsBTLogOn Copy(
    bool? point = null,
    Option<TdsTdpid>? tdpid = null,
    Option<TdsLiteralExpr>? userId = null,
    bool? comma1 = null,
    Option<TdsLiteralExpr>? password = null,
    Option<TdsAcctid>? acctId = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // All optional arguments are forwarded to LogOn.Copy, and a new node is emitted around the
    // copied child.
    TdsBTLogOn node = TdsEmit.Instance.CreateBTLogOn(this.LogOn.Copy(point, tdpid, userId, comma1, password, acctId, trackerTokenSource));
    // Records the copy relationship with trackerTokenSource before the new node is returned.
    this.TrackCopy(node, trackerTokenSource);
    return node;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // ctx.Apply supplies the replacement for LogOn, and a new node is emitted around it.
    return TdsEmit.Instance.CreateBTLogOn(ctx.Apply<TdsCommonLogOn>(this.LogOn));
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TdsBTLogOn, TdsBTLogOn.Builder>
  {
    /// <summary>
    /// Error nodes come from the constructors that pass isError true or hold raw text, so they
    /// carry no LogOn.
    /// </summary>
    protected override TdsBTLogOn CreateErrorNode(ref LocationInfo location)
    {
      return new TdsBTLogOn(ref location);
    }

    protected override TdsBTLogOn CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TdsBTLogOn(text);
    }

    public override TdsBTLogOn.Builder CreateBuilder(TdsBTLogOn node) => new TdsBTLogOn.Builder(node);
  }

  [ExcludeFromCodeCoverage]
  [ExportAttribute(typeof (ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<TdsBTLogOn>
  {
    public override long Key => 639276723738484066;

    protected override void WriteChildren(TdsBTLogOn node, SerializerContext ctx)
    {
      ctx.Write<TdsCommonLogOn>(node.LogOn);
    }

    protected override TdsBTLogOn CreateObject(SerializerContext ctx)
    {
      // Reads the single child written by WriteChildren and uses the unvalidated constructor, so a
      // null read value is not rejected here.
      return new TdsBTLogOn((TdsCommonLogOn) ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TdsBTLogOn>
  {
    private BaseBuilder.Member<TdsCommonLogOn> logOn;

    public Builder(TdsBTLogOn origin = null)
      : base(origin)
    {
      // When an origin node is given, its LogOn is preloaded, so an unchanged builder reproduces
      // the same child.
      if (origin == null)
        return;
      this.logOn.Value = origin.LogOn;
    }

    public override int TypeId => TdsConstants.BTLogOn;

    public TdsCommonLogOn LogOn
    {
      get => this.logOn.Value;
      set
      {
        // Null is rejected when it is assigned, before BuildImpl runs.
        this.logOn.SetValue(value ?? throw new ArgumentNullException(nameof (value), "LogOn value can't be null."), this);
      }
    }

    /// <summary>
    /// Returns a nested builder for LogOn created by factory. BuildImpl later prefers that builder
    /// over any stored value.
    /// </summary>
    public TBuilder GetLogOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsCommonLogOn
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsCommonLogOn, TNode, TBuilder>(factory, ref this.logOn);
    }

    public void SetLogOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonLogOn
    {
      this.logOn.SetBuilder((IAstBuilder<TdsCommonLogOn>) builder, this);
    }

    public MemberProxy<TdsCommonLogOn> GetLogOnSlot()
    {
      // The accessor is created once and cached in a static field. It gives the proxy a ref to
      // this builder's logOn member.
      return BaseBuilder.CreateMemberProxy<TdsBTLogOn.Builder, TdsCommonLogOn>(this, TdsBTLogOn.Builder.MemberAccessors.LogOnAccessor ?? (TdsBTLogOn.Builder.MemberAccessors.LogOnAccessor = new BaseBuilder.MemberAccessor<TdsCommonLogOn, TdsBTLogOn.Builder>(TdsBTLogOn.Builder.MemberAccessors.Instance.GetLogOn)));
    }

    protected override TdsBTLogOn BuildImpl()
    {
      try
      {
        // A nested builder, when present, takes precedence over the stored value.
        TdsCommonLogOn item1 = this.logOn.Builder != null ? this.logOn.Builder.Build() : this.logOn.Value;
        return TdsEmit.Instance.BTLogOn(item1);
      }
      catch (ArgumentNullException ex)
      {
        // An ArgumentNullException raised while building is rethrown as the builder's
        // missing-member exception.
        throw this.GetMissingMemberException(ex);
      }
    }

    [Serializable]
    internal sealed class MemberAccessors
    {
      public static BaseBuilder.MemberAccessor<TdsCommonLogOn, TdsBTLogOn.Builder> LogOnAccessor;
      public static readonly TdsBTLogOn.Builder.MemberAccessors Instance = new TdsBTLogOn.Builder.MemberAccessors();

      public MemberAccessors()
      {
      }

      internal ref BaseBuilder.Member<TdsCommonLogOn> GetLogOn(TdsBTLogOn.Builder builder)
      {
        // Returns the field by ref so accessors can read and write the builder's member in place.
        return ref builder.logOn;
      }
    }
  }
}
