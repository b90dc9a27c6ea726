/*
 * Builds matchers for Sparks AST nodes from pattern nodes, and defines the matcher classes it
 * builds. The constructor fills a dispatch table keyed by node-kind constant with the three
 * Prepare methods. Each Prepare method casts the pattern node, builds sub-matchers for its
 * properties through the base-class helpers, and passes them to the Factory, which constructs the
 * nested matcher classes. Each matcher gives a single-result Match and a lazy MultiMatchCompound
 * that threads the current binding state through its property matchers in declaration order. Each
 * matcher also gives GenerateMatchinePattern, which writes a textual form of the pattern.
 */
namespace Snowflake.CodeModeling.Spark.Script.AST.AMG;

using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.CodeModeling.Spark.Script.AST;

/// <summary>A matcher processor.</summary>
[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor
  : BaseMatcherProcessor
{
  /// <summary>The factory.</summary>
  public ASTMatcherFactory Factory = new();

  /// <inheritdoc/>
  public MatcherProcessor() : base()
  {
    // The table is indexed by SparksConstants kind values. Only the empty-stat,
    // stat-with-termination and unit slots are filled here, so every other slot stays null.
    this.functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
    this.functions[SparksConstants.EmptyStat] = this.PrepareEmptyStatMatcher;
    this.functions[SparksConstants.StatWithTermination] = this.PrepareStatWithTerminationMatcher;
    this.functions[SparksConstants.Unit] = this.PrepareUnitMatcher;
  }

  /// <summary>Prepare empty stat matcher.</summary>
  /// <param name="xP">         The xp.</param>
  /// <param name="ctxt">       The context.</param>
  /// <returns>An IMatcher.</returns>
  public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
  {
    // The direct cast throws InvalidCastException if a node of another type is routed to this
    // slot.
    var empty = (SparksEmptyStat)xP;
    // When the pattern node has no semicolon, null is passed as the inner matcher for the option.
    // The first argument is always false here.
    return this.Factory.CreateSparksEmptyStatMatcher(
      this.PrepareOptionTypeMatcher(false, empty.Semicolon.HasValue ? this.PrepareAtomValueMatcher(empty.Semicolon.Value, ctxt) : null)
    );
  }

  /// <summary>Prepare stat with termination matcher.</summary>
  /// <param name="xP">         The xp.</param>
  /// <param name="ctxt">       The context.</param>
  /// <returns>An IMatcher.</returns>
  public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
  {
    // The Stat child gets a full type matcher, and the optional Semicolon gets an atom matcher
    // wrapped in an option matcher.
    var statWithTermination = (SparksStatWithTermination)xP;
    return this.Factory.CreateSparksStatWithTerminationMatcher(
      this.PrepareTypeMatcher(statWithTermination.Stat, ctxt),
      this.PrepareOptionTypeMatcher(false, statWithTermination.Semicolon.HasValue ? this.PrepareAtomValueMatcher(statWithTermination.Semicolon.Value, ctxt) : null)
    );
  }

  /// <summary>Prepare unit matcher.</summary>
  /// <param name="xP">         The xp.</param>
  /// <param name="ctxt">       The context.</param>
  /// <returns>An IMatcher.</returns>
  public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
  {
    // The Stats list becomes a sequence matcher over SparksStat elements rather than a per-element
    // matcher.
    var unit = (SparksUnit)xP;
    return this.Factory.CreateSparksUnitMatcher(
      this.PrepareCompoundSequenceTypeMatcher(unit.Stats, ctxt)
    );
  }

  /// <summary>A sparks empty stat matcher.</summary>
  public class SparksEmptyStatMatcher
    : BaseTypeMatcher
  {
    /// <summary>
    /// Holds whether a semicolon was given in the pattern (Specified) and, if so, the atom matcher
    /// that compares it.
    /// </summary>
    private OptionMatcher SemicolonPropMatcher;

    /// <summary>Initializes a new instance of the <see cref="SparksEmptyStatMatcher"/> class.</summary>
    /// <param name="SemicolonPropMatcher">The semicolon property matcher.</param>
    public SparksEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
      : base()
    {
      this.SemicolonPropMatcher = SemicolonPropMatcher;
    }

    /// <inheritdoc/>
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;

      // A compound of any other type fails outright.
      if (compound is SparksEmptyStat)
      {
        var __local = (SparksEmptyStat)compound;

        IMatchResult sl;

        // Starts from success so each property result can be folded in with Combine.
        result = new MatchResult(true);

        // Second: Matching module for property : Semicolon
        if (__local.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
        {
          // The node has a semicolon and the pattern has one, so the atom matcher decides the
          // result.
          sl = this.SemicolonPropMatcher.Matcher.MatchAtom(__local.Semicolon.Value);
        }
        else
        if (__local!.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
        {
          // The node has a semicolon but the pattern does not specify one, so any semicolon is
          // accepted.
          sl = new MatchResult(true);
        }
        else
        {
          // This is reached only when the node itself has no semicolon, whatever the pattern says.
          sl = MatchResult.Fail;
        }

        // Returns the failing property result at once instead of combining it.
        if (!sl.Success)
        {
          return sl;
        }

        result = result.Combine(sl);
      }
      else
      {
        result = MatchResult.Fail;
      }

      return result;
    }

    /// <inheritdoc/>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      // sl carries the binding state from earlier matching into the property matchers.
      var sl = currBs;
      if (compound is SparksEmptyStat cur1)
      {
        IEnumerable<IMatchResult> sr;

        // Second: Matching module for property : Semicolon
        if (cur1.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
        {
          // The atom matcher may yield zero or more extended binding states.
          sr = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cur1.Semicolon.Value, sl, ctxt);
        }
        else
        if (cur1!.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
        {
          // Passes the incoming state through unchanged as the only result.
          sr = MatchResult.SingleElementSequence(sl);
        }
        else
        {
          // Ends the sequence with no results, which means no match.
          yield break;
        }

        foreach (var bs in sr)
        {
          sl = bs;
          yield return sl;
        }
      }

    }

    /// <inheritdoc/>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      // For a semicolon sub-pattern X this writes "(SparksEmptyStat _:((@`_.Semicolon` :X)))".
      builder.Append('(');
      builder.Append("SparksEmptyStat _");

      builder.Append(':');
      builder
        .Append('(');
      builder.Append('(');
      builder.Append("@`_.Semicolon` :");
      this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(')');
      builder.Append(')');
      builder.Append(')');
    }
  }

  /// <summary>A sparks stat with termination matcher.</summary>
  public class SparksStatWithTerminationMatcher
    : BaseTypeMatcher
  {
    /// <summary>
    /// Matches the wrapped Stat child, which is a compound.
    /// </summary>
    private IMatcher StatPropMatcher;

    private OptionMatcher SemicolonPropMatcher;

    /// <summary>Initializes a new instance of the <see cref="SparksStatWithTerminationMatcher"/> class.</summary>
    /// <param name="StatPropMatcher">The stat property matcher.</param>
    /// <param name="SemicolonPropMatcher">The semicolon property matcher.</param>
    public SparksStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) : base()
    {
      this.StatPropMatcher = StatPropMatcher;
      this.SemicolonPropMatcher = SemicolonPropMatcher;
    }

    /// <inheritdoc/>
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;

      if (compound is SparksStatWithTermination)
      {
        var __local = (SparksStatWithTermination)compound;

        IMatchResult sl;

        result = new MatchResult(true);

        // First: Matching module for property : Stat
        sl = this.StatPropMatcher.MatchCompound(__local.Stat);
        // A failing Stat stops the match before the semicolon is examined.
        if (!sl.Success)
        {
          return sl;
        }

        // Keeps the bindings from the Stat match before the semicolon result is added.
        result = result.Combine(sl);

        // Second: Matching module for property : Semicolon
        if (__local.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
        {
          sl = this.SemicolonPropMatcher.Matcher.MatchAtom(__local.Semicolon.Value);
        }
        else
        if (__local!.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
        {
          // The pattern leaves the semicolon unspecified, so any semicolon on the node matches.
          sl = new MatchResult(true);
        }
        else
        {
          // The node has no semicolon, so this case fails whatever the pattern holds.
          sl = MatchResult.Fail;
        }

        if (!sl.Success)
        {
          // Returns the failed semicolon result without the Stat bindings.
          return sl;
        }

        result = result.Combine(sl);
      }
      else
      {
        result = MatchResult.Fail;
      }

      return result;
    }

    /// <inheritdoc/>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var sl = currBs;
      if (compound is SparksStatWithTermination cur1)
      {
        // First: Matching module for property : Stat
        foreach (var __iter_bs0 in this.StatPropMatcher.MultiMatchCompound(cur1.Stat, sl, ctxt))
        {
          IEnumerable<IMatchResult> sr;

          // Each alternative binding from the Stat matcher becomes the starting state for the
          // semicolon step.
          sl = __iter_bs0;

          // Second: Matching module for property : Semicolon
          if (cur1.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
          {
            // One Stat binding can fan out into several results here, and each is yielded in turn.
            sr = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cur1.Semicolon.Value, sl, ctxt);
          }
          else
          if (cur1!.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
          {
            sr = MatchResult.SingleElementSequence(sl);
          }
          else
          {
            // The semicolon test does not depend on the Stat binding, so it would fail for every
            // alternative; leaving the loop ends the sequence.
            break;
          }

          // Results are yielded lazily, so callers that stop early never drive the remaining Stat
          // alternatives.
          foreach (var bs in sr)
          {
            sl = bs;
            yield return sl;
          }
        }
      }

    }

    /// <inheritdoc/>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append('(');
      builder.Append("SparksStatWithTermination _");

      builder.Append(':');
      builder
        .Append('(');
      builder.Append('(');
      builder.Append("@`_.Stat` :");
      this.StatPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(')');
      // '&' joins the two property clauses, which gives "(SparksStatWithTermination _:((@`_.Stat`
      // :S)&(@`_.Semicolon` :T)))".
      builder.Append('&');
      builder.Append('(');
      builder.Append("@`_.Semicolon` :");
      this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(')');
      builder.Append(')');
      builder.Append(')');
    }
  }

  /// <summary>A sparks unit matcher.</summary>
  public class SparksUnitMatcher
    : BaseTypeMatcher
  {
    /// <summary>
    /// Matches the whole Stats list as one sequence typed to SparksStat elements.
    /// </summary>
    private ISeqMatcher<SparksStat> StatsPropMatcher;

    /// <summary>Initializes a new instance of the <see cref="SparksUnitMatcher"/> class.</summary>
    /// <param name="StatsPropMatcher">The stats property matcher.</param>
    public SparksUnitMatcher(ISeqMatcher<SparksStat> StatsPropMatcher) : base()
    {
      this.StatsPropMatcher = StatsPropMatcher;
    }

    /// <inheritdoc/>
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;

      if (compound is SparksUnit)
      {
        var __local = (SparksUnit)compound;

        IMatchResult sl;

        result = new MatchResult(true);

        // First: Matching module for property : Stats
        sl = this.StatsPropMatcher.Match(0, __local.Stats);
        // The sequence matcher starts at index 0, so it is applied from the first statement of the
        // list.
        if (!sl.Success)
        {
          return sl;
        }

        result = result.Combine(sl);
      }
      else
      {
        result = MatchResult.Fail;
      }

      return result;
    }

    /// <inheritdoc/>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var sl = currBs;
      if (compound is SparksUnit cur1)
      {
        // First: Matching module for property : Stats
        foreach (var __iter_bs0 in this.StatsPropMatcher.MultiMatch(0, cur1.Stats, sl, ctxt))
        {
          // Each way the sequence matcher can align with the list yields a separate binding state.
          sl = __iter_bs0;

          yield return sl;
        }
      }

    }

    /// <inheritdoc/>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      // With a sequence pattern Q this writes "(SparksUnit _:((@`_.Stats` :Q)))".
      builder.Append('(');
      builder.Append("SparksUnit _");

      builder.Append(':');
      builder
        .Append('(');
      builder.Append('(');
      builder.Append("@`_.Stats` :");
      this.StatsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(')');
      builder.Append(')');
      builder.Append(')');
    }
  }
}
