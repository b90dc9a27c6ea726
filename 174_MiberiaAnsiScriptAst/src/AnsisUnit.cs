// Added: AnsisUnit of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsUnit of 103_MiberiaCalScriptAst.
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ansi.Script.Ast;

/// <summary>
/// Represents a whole script as a sequence of statements, exposed to shared script code through
/// GetStatements. Nodes come from AnsisEmit, the static Factory or the nested Builder. The internal
/// constructors refuse a null sequence, while error and text-only constructors leave Stats null.
/// The single child slot holds the sequence, and the serializer writes it and reads it back through
/// the unvalidated constructor.
/// </summary>
public class AnsisUnit : AnsisCompound, IScriptUnit {
  public readonly Sequence<IScriptStat> Stats;
  public const string NodeName = "Unit";

  static NodeFactory? factory;
  const long uniqueKey = 639276917435370727;

  public IEnumerable<IScriptStat> GetStatements() => Stats;

  #region Constructors
  /// <summary>
  /// Only null is refused; an empty sequence passes validation and gives a unit with no statements.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal AnsisUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "AnsisUnit must not contain null members.");
    return true;
  }

  /// <summary>
  /// Stores the sequence without validation; the serializer's CreateObject uses this constructor.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected AnsisUnit(Sequence<IScriptStat> stats, int __filler) : base(0) {
    Stats = stats;
  }

  [ExcludeFromCodeCoverage]
  internal AnsisUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected AnsisUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, false) {
    Stats = stats;
  }

  /// <summary>
  /// The error and text-only constructors leave Stats null, so GetStatements on such a node returns
  /// null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected AnsisUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal AnsisUnit(Sequence<PlainAtom> text) : base(text) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected internal AnsisUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    Stats = null!;
  }

  [ExcludeFromCodeCoverage]
  protected AnsisUnit(PlainAtom node) : base(node) {
    Stats = null!;
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => AnsisConstants.Unit;

  /// <summary>
  /// The whole sequence fills slot 0, the only slot; any other index throws.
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
  [ExcludeFromCodeCoverage]
  public static Factory<AnsisUnit, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// A null argument keeps the current Stats, so Copy cannot set the sequence to null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public AnsisUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    AnsisUnit copy = AnsisEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    AnsisEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<AnsisUnit, Builder> {
    protected override AnsisUnit CreateErrorNode(ref LocationInfo location) => new AnsisUnit(ref location);
    protected override AnsisUnit CreateErrorNode(Sequence<PlainAtom> text) => new AnsisUnit(text);
    public override Builder CreateBuilder(AnsisUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<AnsisUnit> {
    public override long Key => uniqueKey;

    protected override void WriteChildren(AnsisUnit node, SerializerContext ctx) {
      node.Stats.Serialize(ctx);
    }

    protected override AnsisUnit CreateObject(SerializerContext ctx) =>
      new AnsisUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<AnsisUnit> {
    /// <summary>
    /// stats holds a whole sequence and statsBuilder holds an edit started from it. When both
    /// exist, BuildImpl uses the builder's result.
    /// </summary>
    Sequence<IScriptStat>? stats;
    SequenceBuilder<IScriptStat>? statsBuilder;

    public Builder(AnsisUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => AnsisConstants.Unit;

    /// <summary>
    /// Created on first use from the current stats, so edits start from the origin's statements
    /// when there is an origin.
    /// </summary>
    public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ??= CreateSequenceBuilder<IScriptStat>(stats);

    public Sequence<IScriptStat>? Stats {
      get => stats;
      // Setting the sequence discards any pending statsBuilder. Edits made through an earlier
      // StatsBuilder are lost, and the next access starts from the new value.
      set {
        stats = value;
        SetModified();
        statsBuilder = null;
      }
    }

    /// <summary>
    /// For example, if StatsBuilder was used to turn an origin's three statements into four, Build
    /// copies the origin with the four. If StatsBuilder was never accessed, the copy gets stats
    /// unchanged. Without an origin, a null sequence surfaces as the builder's missing-member
    /// exception.
    /// </summary>
    protected override AnsisUnit BuildImpl() {
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return AnsisEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
