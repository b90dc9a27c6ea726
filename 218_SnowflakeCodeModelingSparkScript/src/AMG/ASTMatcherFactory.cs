namespace Snowflake.CodeModeling.Spark.Script.AST.AMG;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

/// <summary>Abstract syntax tree matcher factory.</summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
  /// <summary>Creates sparks empty stat matcher.</summary>
  /// <param name="SemicolonPropMatcher">The semicolon property matcher.</param>
  /// <returns>The new sparks empty stat matcher.</returns>
  public virtual IMatcher CreateSparksEmptyStatMatcher(OptionMatcher SemicolonPropMatcher)
  {
    // The factory methods are virtual so a derived factory can swap in other matcher types without
    // changing MatcherProcessor.
    return new MatcherProcessor.SparksEmptyStatMatcher(SemicolonPropMatcher);
  }

  /// <summary>Creates sparks stat with termination matcher.</summary>
  /// <param name="StatPropMatcher">     The stat property matcher.</param>
  /// <param name="SemicolonPropMatcher">The semicolon property matcher.</param>
  /// <returns>The new sparks stat with termination matcher.</returns>
  public virtual IMatcher CreateSparksStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
  {
    return new MatcherProcessor.SparksStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
  }

  /// <summary>Creates sparks unit matcher.</summary>
  /// <param name="StatsPropMatcher">The stats property matcher.</param>
  /// <returns>The new sparks unit matcher.</returns>
  public virtual IMatcher CreateSparksUnitMatcher(ISeqMatcher<SparksStat> StatsPropMatcher)
  {
    return new MatcherProcessor.SparksUnitMatcher(StatsPropMatcher);
  }
}
