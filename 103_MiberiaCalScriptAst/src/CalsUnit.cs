/*
 * Root node holding a sequence of script statements. Internal constructors reject a null sequence,
 * while the protected __filler overload is left for the serializer. The single slot exposes Stats.
 * Copy and Replace rebuild through CalsEmit.Instance.CreateUnit. The Builder works on either a
 * whole Sequence or a lazily created SequenceBuilder and prefers the builder's output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Script.Ast;

public class CalsUnit : CalsCompound, IScriptUnit {
  public readonly Sequence<IScriptStat> Stats;
  public const string NodeName = "Unit";

  static NodeFactory? factory;
  /// <summary>
  /// Returned as the Serializer's Key to identify this node type in serialized data.
  /// </summary>
  const long uniqueKey = 639276723835370727;

  public IEnumerable<IScriptStat> GetStatements() => Stats;

  #region Constructors
  [ExcludeFromCodeCoverage]
  internal CalsUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "CalsUnit must not contain null members.");
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected CalsUnit(Sequence<IScriptStat> stats, int __filler) : base(0) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  internal CalsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected CalsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, false) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  protected CalsUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal CalsUnit(Sequence<PlainAtom> text) : base(text) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal CalsUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected CalsUnit(PlainAtom node) : base(node) {
    Stats = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => CalsConstants.Unit;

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
  public static Factory<CalsUnit, Builder> Factory => factory ??= new NodeFactory();

  [ExcludeFromCodeCoverage]
  public CalsUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    // Passing null for stats keeps the current sequence; the result is still a new node made by
    // CreateUnit.
    CalsUnit copy = CalsEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    CalsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<CalsUnit, Builder> {
    protected override CalsUnit CreateErrorNode(ref LocationInfo location) => new CalsUnit(ref location);
    protected override CalsUnit CreateErrorNode(Sequence<PlainAtom> text) => new CalsUnit(text);
    public override Builder CreateBuilder(CalsUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<CalsUnit> {
    public override long Key => uniqueKey;

    protected override void WriteChildren(CalsUnit node, SerializerContext ctx) {
      // CreateObject reads back this single sequence.
      node.Stats.Serialize(ctx);
    }

    protected override CalsUnit CreateObject(SerializerContext ctx) =>
      new CalsUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<CalsUnit> {
    Sequence<IScriptStat>? stats;
    /// <summary>
    /// At most one of these two fields is the source at build time. A non-null statsBuilder wins
    /// over stats.
    /// </summary>
    SequenceBuilder<IScriptStat>? statsBuilder;

    public Builder(CalsUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => CalsConstants.Unit;

    /// <summary>
    /// The builder is seeded from the current stats on first access and reused after that.
    /// </summary>
    public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ??= CreateSequenceBuilder<IScriptStat>(stats);

    public Sequence<IScriptStat>? Stats {
      get => stats;
      set {
        stats = value;
        SetModified();
        // Clearing statsBuilder keeps edits made on an older builder from overriding the sequence
        // just assigned. The next StatsBuilder access starts from the new value.
        statsBuilder = null;
      }
    }

    protected override CalsUnit BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return CalsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
