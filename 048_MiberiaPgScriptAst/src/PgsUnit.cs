// Added: PgsUnit of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Script.Ast;

/// <summary>
/// A node with a single child slot, the statement sequence; the error-node constructors leave Stats
/// null and pass the error flag or the error text to the base.
/// </summary>
public class PgsUnit : PgsCompound, IScriptUnit {
  public readonly Sequence<IScriptStat> Stats;
  public const string NodeName = "Unit";

  static NodeFactory? factory;
  const long uniqueKey = 639276917483375527;

  public IEnumerable<IScriptStat> GetStatements() => Stats;

  #region Constructors
  /// <summary>
  /// MemberValidation runs inside the this(...) call, so a null sequence throws
  /// ArgumentNullException naming Stats before any base constructor runs; it returns true whenever
  /// it returns at all.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgsUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "PgsUnit must not contain null members.");
    return true;
  }

  /// <summary>
  /// The unused int only tells this overload apart from the validating one; the serializer builds
  /// through it, so deserialized sequences skip the null check.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgsUnit(Sequence<IScriptStat> stats, int __filler) : base(0) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  internal PgsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected PgsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, false) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  protected PgsUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal PgsUnit(Sequence<PlainAtom> text) : base(text) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal PgsUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected PgsUnit(PlainAtom node) : base(node) {
    Stats = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => PgsConstants.Unit;

  /// <summary>
  /// Index 0 is the only slot, matching SlotCount of 1; any other index throws ArgumentException.
  /// </summary>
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
  /// <summary>
  /// Created on first read and kept in the static factory field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgsUnit, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// Builds a fresh node through the emitter, keeping the current Stats when no sequence is given,
  /// then records the copy with the tracker token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgsUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    PgsUnit copy = PgsEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  /// <summary>
  /// Builds a new node through the emitter from the sequence that ctx.Apply returns for Stats.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    PgsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<PgsUnit, Builder> {
    protected override PgsUnit CreateErrorNode(ref LocationInfo location) => new PgsUnit(ref location);
    protected override PgsUnit CreateErrorNode(Sequence<PlainAtom> text) => new PgsUnit(text);
    public override Builder CreateBuilder(PgsUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  /// <summary>
  /// Exported to MEF as an ISerializerDelegate; uniqueKey identifies this node type in serialized
  /// data, so it must stay the same for data already written to read back.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgsUnit> {
    public override long Key => uniqueKey;

    protected override void WriteChildren(PgsUnit node, SerializerContext ctx) {
      node.Stats.Serialize(ctx);
    }

    protected override PgsUnit CreateObject(SerializerContext ctx) =>
      new PgsUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  /// <summary>
  /// Holds either a whole sequence (stats) or an incremental SequenceBuilder; BuildImpl prefers the
  /// builder's output once one has been created.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<PgsUnit> {
    Sequence<IScriptStat>? stats;
    SequenceBuilder<IScriptStat>? statsBuilder;

    public Builder(PgsUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => PgsConstants.Unit;

    /// <summary>
    /// Seeded from the current stats on first access.
    /// </summary>
    public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ??= CreateSequenceBuilder<IScriptStat>(stats);

    public Sequence<IScriptStat>? Stats {
      get => stats;
      // Discarding statsBuilder lets the assigned sequence win in BuildImpl; reading StatsBuilder
      // afterwards starts a new builder seeded from it.
      set {
        stats = value;
        SetModified();
        statsBuilder = null;
      }
    }

    /// <summary>
    /// With an origin, the result is a tracked copy of that origin; without one, an
    /// ArgumentNullException from the emitter is rethrown as the base's missing-member exception.
    /// </summary>
    protected override PgsUnit BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return PgsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
