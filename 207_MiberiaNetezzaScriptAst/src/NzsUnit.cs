// Added: NzsUnit of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsUnit of 048_MiberiaPgScriptAst.
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.Pg.Script.Ast;

namespace Miberia.Netezza.Script.Ast;

/// <summary>
/// Root node of a script: an ordered sequence of statements. A Netezza unit is a Pg script unit
/// (the language's descendants info and the delegate provider's unit hooks say so), so it holds its
/// statements in the inherited Stats.
/// </summary>
public class NzsUnit : PgsUnit {
  /// <summary>
  /// Reading this at type initialization sets up NzsLanguageServices first (NzsCompound does the same
  /// for the other compounds; the unit derives from the Pg script unit instead).
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = NzsLanguageServices.InitToken;

  static NodeFactory? factory;
  const long uniqueKey = 639277017483375527;

  #region Constructors
  /// <summary>
  /// Validates that the sequence exists; an empty sequence passes and yields a unit with no
  /// statements.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal NzsUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null!, 0) {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(Sequence<IScriptStat> stats) {
    string? missing = stats is null ? nameof(Stats) : null;
    if (missing != null)
      throw new ArgumentNullException(missing, "NzsUnit must not contain null members.");
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected NzsUnit(Sequence<IScriptStat> stats, int __filler) : base(stats, 0) {
  }

  [ExcludeFromCodeCoverage]
  internal NzsUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null!) {
  }

  [ExcludeFromCodeCoverage]
  protected NzsUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, stats) {
  }

  /// <summary>
  /// Error and text-only units carry a null Stats, so GetStatements on them would enumerate null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected NzsUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }

  [ExcludeFromCodeCoverage]
  protected internal NzsUnit(Sequence<PlainAtom> text) : base(text) {
  }

  [ExcludeFromCodeCoverage]
  protected internal NzsUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
  }

  [ExcludeFromCodeCoverage]
  protected NzsUnit(PlainAtom node) : base(node) {
  }
  #endregion

  #region Overrides
  [ExcludeFromCodeCoverage]
  protected override int AstType => NzsConstants.Unit;

  /// <summary>The Netezza script language, not the Pg script one of the base class.</summary>
  public override LanguageServices Services => NzsLanguageServices.Instance;

  #endregion

  #region Factory, Copy and Replace
  [ExcludeFromCodeCoverage]
  public static new Factory<NzsUnit, Builder> Factory => factory ??= new NodeFactory();

  [ExcludeFromCodeCoverage]
  public new NzsUnit Copy(Sequence<IScriptStat>? stats = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
    NzsUnit copy = NzsEmit.Instance.CreateUnit(stats ?? Stats);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) =>
    NzsEmit.Instance.CreateUnit(ctx.Apply<IScriptStat>(Stats));

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<NzsUnit, Builder> {
    protected override NzsUnit CreateErrorNode(ref LocationInfo location) => new NzsUnit(ref location);
    protected override NzsUnit CreateErrorNode(Sequence<PlainAtom> text) => new NzsUnit(text);
    public override Builder CreateBuilder(NzsUnit node) => new Builder(node);
  }
  #endregion

  #region Nested type: Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<NzsUnit> {
    public override long Key => uniqueKey;

    protected override void WriteChildren(NzsUnit node, SerializerContext ctx) {
      // Must mirror CreateObject, which reads one sequence back.
      node.Stats.Serialize(ctx);
    }

    protected override NzsUnit CreateObject(SerializerContext ctx) =>
      new NzsUnit(Sequence<IScriptStat>.Read(ctx), 0);
  }
  #endregion

  #region Nested type: Builder
  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<NzsUnit> {
    /// <summary>
    /// stats holds a whole sequence; statsBuilder, once created, takes precedence at build time.
    /// </summary>
    Sequence<IScriptStat>? stats;
    SequenceBuilder<IScriptStat>? statsBuilder;

    public Builder(NzsUnit? origin = null) : base(origin) {
      if (origin is not null)
        stats = origin.Stats;
    }

    public override int TypeId => NzsConstants.Unit;

    /// <summary>
    /// Created lazily from the current stats so edits start from the existing statements.
    /// </summary>
    public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ??= CreateSequenceBuilder<IScriptStat>(stats);

    public Sequence<IScriptStat>? Stats {
      get => stats;
      set {
        stats = value;
        SetModified();
        // Dropping the sequence builder makes the newly assigned sequence win at build time.
        statsBuilder = null;
      }
    }

    protected override NzsUnit BuildImpl() {
      // Prefers pending sequence-builder edits over the stored sequence.
      if (Origin is not null)
        return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
      try {
        return NzsEmit.Instance.Unit(statsBuilder?.Build() ?? stats);
      } catch (ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
