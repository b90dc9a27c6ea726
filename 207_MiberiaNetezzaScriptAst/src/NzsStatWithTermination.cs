// Added: NzsStatWithTermination of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsStatWithTermination of 048_MiberiaPgScriptAst.
using System;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Netezza.Script.Ast;

/// <summary>
/// A statement paired with an optional terminating semicolon; it reports itself as an SQL statement
/// relation, and exposes two slots, the statement at index 0 and the semicolon at index 1.
/// </summary>
public class NzsStatWithTermination : NzsStat, IScriptStatWithTermination, IScriptLineageRelation, INzsScriptTopLevelStatement {
  public readonly IScriptTopLevelElement Stat;
  public readonly Option<NzsPunctuator> Semicolon;
  public const string NodeName = "StatWithTermination";

  /// <summary>
  /// Built on the first read of Factory and reused after that.
  /// </summary>
  static NodeFactory? factory;
  const long uniqueKey = 639277017483372729;

  public RelationKind RelationKind => RelationKind.SqlStatement;

  public IScriptTopLevelElement GetStat() => Stat;

  /// <summary>
  /// True only when Semicolon holds a value; the statement itself is not inspected.
  /// </summary>
  public bool HasTerminationToken() => Semicolon.HasValue;

  #region Constructors
  /// <summary>
  /// Stat is validated before the other constructor runs: MemberValidation throws on a null stat
  /// and otherwise returns true, so the ternary passes stat through unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal NzsStatWithTermination(IScriptTopLevelElement stat, Option<NzsPunctuator> semicolon) : this(MemberValidation(stat) ? stat : null!, semicolon, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(IScriptTopLevelElement stat) {
    string? missing = stat is null ? nameof(Stat) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "NzsStatWithTermination must not contain null members.");
    return true;
  }

  /// <summary>
  /// This constructor skips validation; the serializer uses it to rebuild a node from stored
  /// children.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected NzsStatWithTermination(IScriptTopLevelElement stat, Option<NzsPunctuator> semicolon, int __filler) : base(0) {
    Stat = stat;
    Semicolon = semicolon;
  }

  /// <summary>
  /// Same check as above, for nodes that carry source location info; the result is never marked as
  /// an error.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal NzsStatWithTermination(IScriptTopLevelElement stat, Option<NzsPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stat) ? stat : null!, semicolon) {
  }

  [ExcludeFromCodeCoverage]
  protected NzsStatWithTermination(ref LocationInfo locationInfo, IScriptTopLevelElement stat, Option<NzsPunctuator> semicolon) : base(ref locationInfo, false) {
    Stat = stat;
    Semicolon = semicolon;
  }

  /// <summary>
  /// Error and text-only constructors leave Stat null (null! only silences the nullable warning)
  /// and Semicolon unassigned, so code reading Stat must allow for such nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected NzsStatWithTermination(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal NzsStatWithTermination(Sequence<PlainAtom> text) : base(text) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal NzsStatWithTermination(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stat = null!;
  }

  [ExcludeFromCodeCoverage]
  protected NzsStatWithTermination(PlainAtom node) : base(node) {
    Stat = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => NzsConstants.StatWithTermination;

  /// <summary>
  /// Slot order must match SlotCount and the serializer's write order: any index other than 0 or 1
  /// throws.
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
  /// <summary>
  /// Factory hands out the shared NodeFactory, whose error nodes come from the location and text
  /// constructors below and whose builders wrap an existing node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<NzsStatWithTermination, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// A null stat keeps the current statement; a null semicolon keeps the current Semicolon, true
  /// puts a new semicolon punctuator and false drops it. For example, Copy(semicolon: false) on a
  /// terminated statement gives the same statement with no terminator. TrackCopy then records the
  /// copy against the token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public NzsStatWithTermination Copy(IScriptTopLevelElement? stat = null, bool? semicolon = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    NzsStatWithTermination copy = NzsEmit.Instance.CreateStatWithTermination(stat ?? Stat,
      semicolon.HasValue ? semicolon.Value ? (Option<NzsPunctuator>)(NzsPunctuator)Punctuator.Semicolon : Option.Empty : Semicolon);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  /// <summary>
  /// The node is rebuilt through the emitter with each child first passed through the replacer
  /// context.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    NzsEmit.Instance.CreateStatWithTermination(ctx.Apply<IScriptTopLevelElement>(Stat), ctx.Apply<NzsPunctuator>(Semicolon));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<NzsStatWithTermination, Builder> {
    protected override NzsStatWithTermination CreateErrorNode(ref LocationInfo location) => new NzsStatWithTermination(ref location);
    protected override NzsStatWithTermination CreateErrorNode(Sequence<PlainAtom> text) => new NzsStatWithTermination(text);
    public override Builder CreateBuilder(NzsStatWithTermination node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<NzsStatWithTermination> {
    public override long Key => uniqueKey;

    /// <summary>
    /// Children are written statement first, then semicolon; CreateObject reads them back in that
    /// same order.
    /// </summary>
    protected override void WriteChildren(NzsStatWithTermination node, SerializerContext ctx) {
      ctx.Write<IScriptTopLevelElement>(node.Stat);
      node.Semicolon.Serialize(ctx);
    }

    protected override NzsStatWithTermination CreateObject(SerializerContext ctx) =>
      new NzsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<NzsPunctuator>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<NzsStatWithTermination> {
    Member<IScriptTopLevelElement> stat;
    /// <summary>
    /// Null means the builder leaves the terminator as it was; true or false sets or removes it on
    /// build.
    /// </summary>
    bool? semicolon;

    /// <summary>
    /// When seeded from a node, the builder takes its statement and sets semicolon to true only if
    /// the node has one; otherwise semicolon stays null.
    /// </summary>
    public Builder(NzsStatWithTermination? origin = null) : base(origin) {
      if (origin is not null) {
        stat.Value = origin.Stat;
        if (origin.Semicolon.HasValue)
          semicolon = true;
      }
    }

    public override int TypeId => NzsConstants.StatWithTermination;

    public IScriptTopLevelElement Stat {
      get => stat.Value;
      // Null is rejected at assignment, so a missing statement is reported here rather than at
      // build time.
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
      set {
        // SetModified is called on every assignment, even when the value does not change.
        semicolon = value;
        SetModified();
      }
    }

    /// <summary>
    /// With an origin, building goes through Copy, so null fields keep the origin's values. Without
    /// one, the emitter builds a new node carrying the builder's comments, and a missing
    /// statement's ArgumentNullException is turned into the builder's missing-member exception.
    /// </summary>
    protected override NzsStatWithTermination BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
      try {
        return NzsEmit.Instance.StatWithTermination(stat.GetValue(), semicolon, Comments);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
