// Added: RSsUnit of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.RS.Script.Ast;

/// <summary>
/// Script unit node: the statements of a whole script, exposed through one slot, GetStatements and
/// the IScriptUnit role.
/// </summary>
public class RSsUnit : RSsCompound, IScriptUnit {
  /// <summary>
  /// Holds the statements; the error and text constructors leave it null, so only nodes built from
  /// statements have a sequence here.
  /// </summary>
  public readonly Sequence<IScriptStat> Stats;
  public const string NodeName = "Unit";

  static NodeFactory? factory;
  /// <summary>
  /// The serializer reports this as its Key, which identifies this node kind among the exported
  /// serializer delegates.
  /// </summary>
  const long uniqueKey = 639276917637390927;

  public IEnumerable<IScriptStat> GetStatements() => Stats;

  #region Constructors
  [ExcludeFromCodeCoverage]
  internal RSsUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "RSsUnit must not contain null members.");
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected RSsUnit(Sequence<IScriptStat> stats, int __filler) : base(0) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  internal RSsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected RSsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, false) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  protected RSsUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal RSsUnit(Sequence<PlainAtom> text) : base(text) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal RSsUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected RSsUnit(PlainAtom node) : base(node) {
    Stats = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => RSsConstants.Unit;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    if (index == 0)
      return Stats.Fill(ref slot);
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 1;
  #endregion

  #region Factory, Copy and Replace
  [ExcludeFromCodeCoverage]
  public static Factory<RSsUnit, Builder> Factory => factory ??= new NodeFactory();

  [ExcludeFromCodeCoverage]
  public RSsUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    RSsUnit copy = RSsEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    RSsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<RSsUnit, Builder> {
    protected override RSsUnit CreateErrorNode(ref LocationInfo location) => new RSsUnit(ref location);
    protected override RSsUnit CreateErrorNode(Sequence<PlainAtom> text) => new RSsUnit(text);
    public override Builder CreateBuilder(RSsUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<RSsUnit> {
    public override long Key => uniqueKey;

    protected override void WriteChildren(RSsUnit node, SerializerContext ctx) {
      // Writes only Stats; CreateObject reads them back in the same order, so both sides must
      // change together.
      node.Stats.Serialize(ctx);
    }

    protected override RSsUnit CreateObject(SerializerContext ctx) =>
      new RSsUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<RSsUnit> {
    Sequence<IScriptStat>? stats;
    SequenceBuilder<IScriptStat>? statsBuilder;

    /// <summary>
    /// Starting from an existing node carries its statements over, so an unedited builder rebuilds
    /// the same content.
    /// </summary>
    public Builder(RSsUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => RSsConstants.Unit;

    /// <summary>
    /// Seeded lazily from the current stats; assigning Stats drops it, so later edits start from
    /// the new value.
    /// </summary>
    public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ??= CreateSequenceBuilder<IScriptStat>(stats);

    public Sequence<IScriptStat>? Stats {
      get => stats;
      set {
        stats = value;
        SetModified();
        statsBuilder = null;
      }
    }

    /// <summary>
    /// Pending sequence-builder edits win over the stats field; with an origin the result is a
    /// tracked copy, otherwise a fresh node whose ArgumentNullException is rethrown as a
    /// missing-member error.
    /// </summary>
    protected override RSsUnit BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return RSsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
