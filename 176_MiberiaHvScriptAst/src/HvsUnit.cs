// Added: HvsUnit of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Hv.Script.Ast;

/// <summary>
/// Script root node with one member, the sequence of statements; GetStatements hands that same
/// sequence out as IScriptStat items.
/// </summary>
public class HvsUnit : HvsCompound, IScriptUnit {
  public readonly Sequence<IScriptStat> Stats;
  public const string NodeName = "Unit";

  static NodeFactory? factory;
  /// <summary>
  /// Key by which the Serializer below is told apart from other serializer delegates; it differs
  /// from the key HvsWhitespace uses.
  /// </summary>
  const long uniqueKey = 639276723799000109;

  public IEnumerable<IScriptStat> GetStatements() => Stats;

  #region Constructors
  /// <summary>
  /// MemberValidation either returns true or throws, so the null! branch of the conditional is
  /// never taken and a null sequence never reaches the field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal HvsUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    // A null sequence throws ArgumentNullException named "Stats"; Builder.BuildImpl turns that
    // into a missing-member exception.
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "HvsUnit must not contain null members.");
    return true;
  }

  /// <summary>
  /// The unused int only sets this overload apart from the validating one; the Serializer uses it
  /// to rebuild a node without the null check.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected HvsUnit(Sequence<IScriptStat> stats, int __filler) : base(0) {
    Stats = stats;
  }

  /// <summary>
  /// Same null check as the first constructor, but keeps the parse location; it then chains to the
  /// location overload with the members first.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal HvsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected HvsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, false) {
    Stats = stats;
  }

  /// <summary>
  /// Error-node constructors from here on leave Stats null, so such a node carries no statements.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected HvsUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal HvsUnit(Sequence<PlainAtom> text) : base(text) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal HvsUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected HvsUnit(PlainAtom node) : base(node) {
    Stats = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => HvsConstants.Unit;

  /// <summary>
  /// Slot 0 is the only slot, matching SlotCount of 1; any other index, such as 1, throws
  /// ArgumentException.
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
  /// The factory is built on first access and reused after that.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<HvsUnit, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// A null argument keeps the current Stats, so Copy() with no arguments gives an equal unit;
  /// TrackCopy then ties the copy to this node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public HvsUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    HvsUnit copy = HvsEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  /// <summary>
  /// Each statement goes through the replacer context, and a new unit is built from the results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    HvsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<HvsUnit, Builder> {
    protected override HvsUnit CreateErrorNode(ref LocationInfo location) => new HvsUnit(ref location);
    protected override HvsUnit CreateErrorNode(Sequence<PlainAtom> text) => new HvsUnit(text);
    public override Builder CreateBuilder(HvsUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<HvsUnit> {
    public override long Key => uniqueKey;

    /// <summary>
    /// Only Stats is written, and CreateObject reads it back in the same place.
    /// </summary>
    protected override void WriteChildren(HvsUnit node, SerializerContext ctx) {
      node.Stats.Serialize(ctx);
    }

    protected override HvsUnit CreateObject(SerializerContext ctx) =>
      new HvsUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<HvsUnit> {
    Sequence<IScriptStat>? stats;
    SequenceBuilder<IScriptStat>? statsBuilder;

    /// <summary>
    /// A builder made from an existing node starts from that node's statements.
    /// </summary>
    public Builder(HvsUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => HvsConstants.Unit;

    /// <summary>
    /// StatsBuilder is seeded from the current stats on first use; setting Stats drops it, so the
    /// next access starts from the new value.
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
    /// A built StatsBuilder wins over the Stats value; with an origin the result is a tracked copy,
    /// else a new unit whose null-member error is rethrown as a missing-member error.
    /// </summary>
    protected override HvsUnit BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return HvsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
