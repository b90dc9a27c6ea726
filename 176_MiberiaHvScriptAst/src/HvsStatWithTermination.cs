// Added: HvsStatWithTermination of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Script.Ast;

/// <summary>
/// A statement node that pairs a top-level element with an optional semicolon terminator. Traversal
/// sees two slots: Stat at index 0 and Semicolon at index 1. The serializer writes the children in
/// that same order, and Replace rebuilds from that same order. The internal constructors reject a
/// null Stat. The error-node and text-only constructors leave Stat null. New nodes come from
/// HvsEmit, either directly or through Builder. Builder copies when it has an origin node and
/// otherwise emits a fresh node.
/// </summary>
public class HvsStatWithTermination : HvsStat, IScriptStatWithTermination, IScriptLineageRelation, IHvsScriptTopLevelStatement {
  public readonly IScriptTopLevelElement Stat;
  public readonly Option<HvsPunctuator> Semicolon;
  public const string NodeName = "StatWithTermination";

  /// <summary>
  /// Shared by all instances and created on first read of the Factory property.
  /// </summary>
  static NodeFactory? factory;
  /// <summary>
  /// Returned as Serializer.Key to tag this node type in serialized data, so it must stay distinct
  /// from the other node keys.
  /// </summary>
  const long uniqueKey = 639276723799000108;

  public RelationKind RelationKind => RelationKind.SqlStatement;

  public IScriptTopLevelElement GetStat() => Stat;

  /// <summary>
  /// True only when the Semicolon option holds a punctuator.
  /// </summary>
  public bool HasTerminationToken() => Semicolon.HasValue;

  #region Constructors
  /// <summary>
  /// MemberValidation runs first and throws ArgumentNullException on a null stat, so the null!
  /// branch is never reached. The trailing 0 picks the location-free protected overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal HvsStatWithTermination(IScriptTopLevelElement stat, Option<HvsPunctuator> semicolon) : this(MemberValidation(stat) ? stat : null!, semicolon, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(IScriptTopLevelElement stat) {
    string? missing = stat is null ? nameof(Stat) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "HvsStatWithTermination must not contain null members.");
    return true;
  }

  /// <summary>
  /// The unused __filler argument only tells this overload apart from the public one. The
  /// deserializer calls it directly and so skips MemberValidation.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected HvsStatWithTermination(IScriptTopLevelElement stat, Option<HvsPunctuator> semicolon, int __filler) : base(0) {
    Stat = stat;
    Semicolon = semicolon;
  }

  [ExcludeFromCodeCoverage]
  internal HvsStatWithTermination(IScriptTopLevelElement stat, Option<HvsPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat) ? stat : null!, semicolon) {
  }

  [ExcludeFromCodeCoverage]
  protected HvsStatWithTermination(ref LocationInfo locationInfo, IScriptTopLevelElement stat, Option<HvsPunctuator> semicolon) : base(ref locationInfo, false) {
    Stat = stat;
    Semicolon = semicolon;
  }

  /// <summary>
  /// Error nodes set Stat to null, and Semicolon keeps its default value.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected HvsStatWithTermination(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal HvsStatWithTermination(Sequence<PlainAtom> text) : base(text) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal HvsStatWithTermination(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected HvsStatWithTermination(PlainAtom node) : base(node) {
    Stat = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => HvsConstants.StatWithTermination;

  /// <summary>
  /// The slot order must match SlotCount and WriteChildren. Any index other than 0 or 1 throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    if (index == 0)
      return slot.Fill((ICompound)Stat);
    if (index == 1)
      return Semicolon.Fill(ref slot);
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;
  #endregion

  #region Factory, Copy and Replace
  [ExcludeFromCodeCoverage]
  public static Factory<HvsStatWithTermination, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// A null stat keeps the current Stat. For semicolon, null keeps the current terminator, true
  /// makes a fresh semicolon through the implicit Punctuator conversion, and false empties it. For
  /// example, Copy(semicolon: false) on a node holding "x;" yields one without a terminator.
  /// TrackCopy then links the copy to the tracker token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public HvsStatWithTermination Copy(IScriptTopLevelElement? stat = null, bool? semicolon = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    HvsStatWithTermination copy = HvsEmit.Instance.CreateStatWithTermination(stat ?? Stat,
      semicolon.HasValue ? semicolon.Value ? (Option<HvsPunctuator>)(HvsPunctuator)Punctuator.Semicolon : Option.Empty : Semicolon);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  /// <summary>
  /// Each child passes through the replacer context and the node is rebuilt by the emitter, so a
  /// replaced child yields a new node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    HvsEmit.Instance.CreateStatWithTermination(ctx.Apply<IScriptTopLevelElement>(Stat), ctx.Apply<HvsPunctuator>(Semicolon));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<HvsStatWithTermination, Builder> {
    protected override HvsStatWithTermination CreateErrorNode(ref LocationInfo location) => new HvsStatWithTermination(ref location);
    protected override HvsStatWithTermination CreateErrorNode(Sequence<PlainAtom> text) => new HvsStatWithTermination(text);
    public override Builder CreateBuilder(HvsStatWithTermination node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<HvsStatWithTermination> {
    public override long Key => uniqueKey;

    /// <summary>
    /// Writes Stat and then the semicolon option. CreateObject must read them back in this same
    /// order.
    /// </summary>
    protected override void WriteChildren(HvsStatWithTermination node, SerializerContext ctx) {
      ctx.Write<IScriptTopLevelElement>(node.Stat);
      node.Semicolon.Serialize(ctx);
    }

    protected override HvsStatWithTermination CreateObject(SerializerContext ctx) =>
      new HvsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<HvsPunctuator>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<HvsStatWithTermination> {
    Member<IScriptTopLevelElement> stat;
    /// <summary>
    /// A null value means "unchanged". The constructor sets it to true only when the origin has a
    /// terminator, so an origin without one keeps its empty Semicolon through Copy.
    /// </summary>
    bool? semicolon;

    public Builder(HvsStatWithTermination? origin = null) : base(origin) {
      if (origin is not null) {
        stat.Value = origin.Stat;
        if (origin.Semicolon.HasValue)
          semicolon = true;
      }
    }

    public override int TypeId => HvsConstants.StatWithTermination;

    public IScriptTopLevelElement Stat {
      get => stat.Value;
      // Null is rejected here, so a set Stat is never null.
      set => stat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Stat value can't be null."), this);
    }

    public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : class, IScriptTopLevelElement
      where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
      ((IBaseBuilder)this).GetBuilder<IScriptTopLevelElement, TNode, TBuilder>(factory, ref stat);

    public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IScriptTopLevelElement =>
      stat.SetBuilder((IAstBuilder<IScriptTopLevelElement>)builder, this);

    public MemberProxy<IScriptTopLevelElement> GetStatSlot() =>
      CreateMemberProxy<Builder, IScriptTopLevelElement>(this, static builder => ref builder.stat);

    public bool? Semicolon {
      get => semicolon;
      // SetModified records the change so the builder knows it differs from its origin.
      set {
        semicolon = value;
        SetModified();
      }
    }

    /// <summary>
    /// With an origin, Copy keeps any member that was not set and passes CopyTrackerToken. Without
    /// one, the emitter builds the node, and an ArgumentNullException from an unset Stat is turned
    /// into the builder's missing-member exception.
    /// </summary>
    protected override HvsStatWithTermination BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
      try {
        return HvsEmit.Instance.StatWithTermination(stat.GetValue(), semicolon, Comments);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
