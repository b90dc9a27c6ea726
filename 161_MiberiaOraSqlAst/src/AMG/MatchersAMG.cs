/*
 * Pattern matchers for Oracle SQL AST nodes, one nested class per node type, each built from the
 * matchers for that node's properties. Match gives one yes/no result: it checks the node's runtime
 * type, then tests the properties in a fixed order, combines the successes and returns the first
 * failing property's own result. MultiMatchCompound lazily yields every way the node can match,
 * passing the running result from each property matcher into the next so bindings build up along
 * each path. GenerateMatchinePattern writes the same structure as pattern text. Optional
 * properties use an OptionMatcher, which matches only when the node value's presence agrees with
 * the option's Specified flag.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast.AMG;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

public partial class OraAlterPackageMatcher : BaseTypeMatcher
{
  /// <summary>
  /// Checks the type first, then PackageName, then Action. Action is looked at only if PackageName
  /// succeeded. On a failure the property matcher's own result is returned as it is, not replaced
  /// by MatchResult.Fail, so what the sub-matcher reported reaches the caller unchanged.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraAlterPackage)
    {
      var node = (OraAlterPackage)compound;
      // Starts from a successful result so that Combine can fold each property's result onto it; a
      // node type with no properties matches from this seed alone.
      matchs = new MatchResult(true);

      var composed = PackageNamePropMatcher.MatchCompound(node.PackageName);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      composed = ActionPropMatcher.MatchCompound(node.Action);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      // A node of any other type fails here without calling either property matcher.
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  /// <summary>
  /// Yields one result for each pair of PackageName and Action matches, through nested loops. If
  /// PackageName yields 2 results and Action yields 3 for each of them, 6 results come out. The
  /// Action matcher is run again for each PackageName result, and nothing runs until the caller
  /// enumerates.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      // The running result. Each property matcher receives the result produced by the step before
      // it, so a binding made while matching PackageName is visible when Action is matched.
      var currBsTemp = currBs;

    // When the type does not match, the iterator ends with nothing yielded; an empty sequence
    // means no match.
    if (compound is OraAlterPackage)
    {
      var node = (OraAlterPackage)compound;


      foreach (var composeds0 in PackageNamePropMatcher.MultiMatchCompound(node.PackageName, currBsTemp, ctxt))
      {
        // The inner foreach evaluates its MultiMatchCompound call once, with currBsTemp as it
        // stands here. Overwriting currBsTemp inside the inner loop therefore does not change that
        // call's input, and the next outer pass resets it from composeds0.
        currBsTemp = composeds0;
        foreach (var composeds1 in ActionPropMatcher.MultiMatchCompound(node.Action, currBsTemp, ctxt))
        {
          currBsTemp = composeds1;
            yield return currBsTemp;
        }
      }
    }
  }

  /// <summary>
  /// Writes "(OraAlterPackage _: ((@`_.PackageName` :P)&amp;(@`_.Action` :A)))", where each
  /// property matcher appends P and A in place. The three parentheses opened before the first
  /// property are closed at the end, so any added property needs its own "&amp;(" ... ")" group in
  /// between to keep them balanced.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraAlterPackage _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.PackageName` :");
    PackageNamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Action` :");
    ActionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraAlterTrigger nodes. Both TriggerName and Action are required, and they are tested
/// in that order with the same stop-at-first-failure rule as the package matcher above.
/// </summary>
public class OraAlterTriggerMatcher : BaseTypeMatcher
{
  /// <summary>
  /// Set only by the constructor and never checked for null; a null matcher throws a
  /// NullReferenceException when the first node of this type is matched.
  /// </summary>
  private IMatcher TriggerNamePropMatcher;
  private IMatcher ActionPropMatcher;

  public OraAlterTriggerMatcher(IMatcher TriggerNamePropMatcher, IMatcher ActionPropMatcher)
  {
    this.TriggerNamePropMatcher = TriggerNamePropMatcher;
    this.ActionPropMatcher = ActionPropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraAlterTrigger)
    {
      var node = (OraAlterTrigger)compound;
      matchs = new MatchResult(true);

      var composed = TriggerNamePropMatcher.MatchCompound(node.TriggerName);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      composed = ActionPropMatcher.MatchCompound(node.Action);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraAlterTrigger)
    {
      var node = (OraAlterTrigger)compound;


      // Cross product of TriggerName and Action results. Action's matcher receives each
      // TriggerName result in turn as its starting point.
      foreach (var composeds0 in TriggerNamePropMatcher.MultiMatchCompound(node.TriggerName, currBsTemp, ctxt))
      {
        currBsTemp = composeds0;
        foreach (var composeds1 in ActionPropMatcher.MultiMatchCompound(node.Action, currBsTemp, ctxt))
        {
          currBsTemp = composeds1;
            yield return currBsTemp;
        }
      }
    }
  }

  /// <summary>
  /// Produces "(OraAlterTrigger _: ((@`_.TriggerName` :T)&amp;(@`_.Action` :A)))", with T and A
  /// written by the property matchers.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraAlterTrigger _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.TriggerName` :");
    TriggerNamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Action` :");
    ActionPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraCommentOnAuditClause nodes. It has a single required property, ObjectName, so the
/// result is ObjectName's result combined onto the success seed.
/// </summary>
public class OraCommentOnAuditClauseMatcher : BaseTypeMatcher
{
  private IMatcher ObjectNamePropMatcher;

  public OraCommentOnAuditClauseMatcher(IMatcher ObjectNamePropMatcher)
  {
    this.ObjectNamePropMatcher = ObjectNamePropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraCommentOnAuditClause)
    {
      var node = (OraCommentOnAuditClause)compound;
      matchs = new MatchResult(true);

      var composed = ObjectNamePropMatcher.MatchCompound(node.ObjectName);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraCommentOnAuditClause)
    {
      var node = (OraCommentOnAuditClause)compound;


      // Each ObjectName result is passed straight through, so this yields exactly as many results
      // as the ObjectName matcher does.
      foreach (var composeds0 in ObjectNamePropMatcher.MultiMatchCompound(node.ObjectName, currBsTemp, ctxt))
      {
        currBsTemp = composeds0;
          yield return currBsTemp;
      }
    }
  }

  /// <summary>
  /// A single-property pattern needs no "&amp;" separator, only the wrapping parentheses.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraCommentOnAuditClause _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.ObjectName` :");
    ObjectNamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraConstraintReferences nodes. ConstraintName and ConstraintState are optional (they
/// have HasValue) and are matched through OptionMatcher. ReferencesClause is required. The
/// properties are tested in declaration order: name, clause, state.
/// </summary>
public class OraConstraintReferencesMatcher : BaseTypeMatcher
{
  private OptionMatcher ConstraintNamePropMatcher;
  private IMatcher ReferencesClausePropMatcher;
  private OptionMatcher ConstraintStatePropMatcher;

  public OraConstraintReferencesMatcher(OptionMatcher ConstraintNamePropMatcher, IMatcher ReferencesClausePropMatcher, OptionMatcher ConstraintStatePropMatcher)
  {
    this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
    this.ReferencesClausePropMatcher = ReferencesClausePropMatcher;
    this.ConstraintStatePropMatcher = ConstraintStatePropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraConstraintReferences)
    {
      var node = (OraConstraintReferences)compound;
      matchs = new MatchResult(true);

      IMatchResult composed;
      // The rule for optional properties: if the node has a value and the pattern specifies a
      // matcher, the unwrapped Value is delegated to it; if neither has one, the property matches
      // trivially. Either one without the other fails. For example, a constraint with no name
      // against a pattern that names one fails, and so does a named constraint against a pattern
      // that leaves the name unspecified.
      if (node.ConstraintName.HasValue && this.ConstraintNamePropMatcher.Specified)
      {
        composed = this.ConstraintNamePropMatcher.Matcher.MatchCompound(node.ConstraintName.Value);
      }
      else if (!node.ConstraintName.HasValue && !this.ConstraintNamePropMatcher.Specified)
      {
        composed = new MatchResult(true);
      }
      else
      {
        composed = MatchResult.Fail;
      }
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      composed = ReferencesClausePropMatcher.MatchCompound(node.ReferencesClause);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      if (node.ConstraintState.HasValue && this.ConstraintStatePropMatcher.Specified)
      {
        composed = this.ConstraintStatePropMatcher.Matcher.MatchCompound(node.ConstraintState.Value);
      }
      else if (!node.ConstraintState.HasValue && !this.ConstraintStatePropMatcher.Specified)
      {
        composed = new MatchResult(true);
      }
      else
      {
        composed = MatchResult.Fail;
      }
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraConstraintReferences)
    {
      var node = (OraConstraintReferences)compound;
      IEnumerable<IMatchResult> composeds0;
      if (node.ConstraintName.HasValue && this.ConstraintNamePropMatcher.Specified)
      {
        composeds0 = this.ConstraintNamePropMatcher.Matcher.MultiMatchCompound(node.ConstraintName.Value, currBsTemp, ctxt);
      }
      else if (node.ConstraintName.HasValue || this.ConstraintNamePropMatcher.Specified)
      {
        yield break;
      }
      else
      {
        // When both sides are absent, currBsTemp becomes the only element to iterate, so the loops
        // below run once with the result unchanged.
        composeds0 = MatchResult.SingleElementSequence(currBsTemp);
      }

      foreach (var composeds1 in composeds0)
      {
        currBsTemp = composeds1;

        foreach (var composeds2 in ReferencesClausePropMatcher.MultiMatchCompound(node.ReferencesClause, currBsTemp, ctxt))
        {
          currBsTemp = composeds2;
          IEnumerable<IMatchResult> composeds3;
          // This branch depends only on the node and the matcher, never on the loop values, so
          // every iteration takes the same branch. A mismatch is therefore hit on the first pass,
          // before anything has been yielded, and yield break makes the whole sequence empty.
          if (node.ConstraintState.HasValue && this.ConstraintStatePropMatcher.Specified)
          {
            composeds3 = this.ConstraintStatePropMatcher.Matcher.MultiMatchCompound(node.ConstraintState.Value, currBsTemp, ctxt);
          }
          else if (!node.ConstraintState.HasValue && !this.ConstraintStatePropMatcher.Specified)
          {
            composeds3 = MatchResult.SingleElementSequence(currBsTemp);
          }
          else
          {
            yield break;
          }

          foreach (var composeds4 in composeds3)
          {
            currBsTemp = composeds4;
            // Each yielded result has passed through all three steps: name (or its trivial pass),
            // clause and state.
            yield return currBsTemp;
          }
        }
      }
    }
  }

  /// <summary>
  /// The OptionMatcher itself, not its inner Matcher, writes the optional parts, so how an
  /// unspecified option appears in the text is up to OptionMatcher.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraConstraintReferences _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.ConstraintName` :");
    ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.ReferencesClause` :");
    ReferencesClausePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.ConstraintState` :");
    ConstraintStatePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraScopeIs nodes, with one required property, ScopeTableName.
/// </summary>
public class OraScopeIsMatcher : BaseTypeMatcher
{
  private IMatcher ScopeTableNamePropMatcher;

  public OraScopeIsMatcher(IMatcher ScopeTableNamePropMatcher)
  {
    this.ScopeTableNamePropMatcher = ScopeTableNamePropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraScopeIs)
    {
      var node = (OraScopeIs)compound;
      matchs = new MatchResult(true);

      var composed = ScopeTableNamePropMatcher.MatchCompound(node.ScopeTableName);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraScopeIs)
    {
      var node = (OraScopeIs)compound;


      // Yields one result per ScopeTableName match, starting from the caller's currBs.
      foreach (var composeds0 in ScopeTableNamePropMatcher.MultiMatchCompound(node.ScopeTableName, currBsTemp, ctxt))
      {
        currBsTemp = composeds0;
          yield return currBsTemp;
      }
    }
  }

  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraScopeIs _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.ScopeTableName` :");
    ScopeTableNamePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraWithRowID nodes, which have no properties, so only the runtime type decides the
/// match.
/// </summary>
public class OraWithRowIDMatcher : BaseTypeMatcher
{
  public OraWithRowIDMatcher()
  {
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraWithRowID)
    {
      // The cast is unused because there are no properties to read; the success seed is the whole
      // result.
      var node = (OraWithRowID)compound;
      matchs = new MatchResult(true);

    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    // A type match yields the caller's result unchanged exactly once; any other type yields
    // nothing.
    if (compound is OraWithRowID)
    {
      var node = (OraWithRowID)compound;
        yield return currBsTemp;
    }
    else
    {
      yield break;
    }
  }

  /// <summary>
  /// With no properties there is no ": (...)" section, and the output is just "(OraWithRowID _)".
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraWithRowID _");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraColumnInlineConstraint nodes. ColumnConstraint is required and tested first;
/// State is optional and follows the OptionMatcher presence rule.
/// </summary>
public class OraColumnInlineConstraintMatcher : BaseTypeMatcher
{
  private IMatcher ColumnConstraintPropMatcher;
  private OptionMatcher StatePropMatcher;

  public OraColumnInlineConstraintMatcher(IMatcher ColumnConstraintPropMatcher, OptionMatcher StatePropMatcher)
  {
    this.ColumnConstraintPropMatcher = ColumnConstraintPropMatcher;
    this.StatePropMatcher = StatePropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraColumnInlineConstraint)
    {
      var node = (OraColumnInlineConstraint)compound;
      matchs = new MatchResult(true);

      var composed = ColumnConstraintPropMatcher.MatchCompound(node.ColumnConstraint);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      // State is only reached after ColumnConstraint succeeded. A node with a State against a
      // pattern that leaves State unspecified fails here even though ColumnConstraint matched.
      if (node.State.HasValue && this.StatePropMatcher.Specified)
      {
        composed = this.StatePropMatcher.Matcher.MatchCompound(node.State.Value);
      }
      else if (!node.State.HasValue && !this.StatePropMatcher.Specified)
      {
        composed = new MatchResult(true);
      }
      else
      {
        composed = MatchResult.Fail;
      }
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraColumnInlineConstraint)
    {
      var node = (OraColumnInlineConstraint)compound;


      foreach (var composeds0 in ColumnConstraintPropMatcher.MultiMatchCompound(node.ColumnConstraint, currBsTemp, ctxt))
      {
        currBsTemp = composeds0;

        IEnumerable<IMatchResult> composeds1;
        // This is chosen inside the ColumnConstraint loop, but from fixed inputs, so a presence
        // mismatch ends the sequence before any result is yielded.
        if (node.State.HasValue && this.StatePropMatcher.Specified)
        {
          composeds1 = this.StatePropMatcher.Matcher.MultiMatchCompound(node.State.Value, currBsTemp, ctxt);
        }
        else if (!node.State.HasValue && !this.StatePropMatcher.Specified)
        {
          composeds1 = MatchResult.SingleElementSequence(currBsTemp);
        }
        else
        {
          yield break;
        }

        foreach (var composeds2 in composeds1)
        {
          currBsTemp = composeds2;
            yield return currBsTemp;
        }
      }
    }
  }

  /// <summary>
  /// Output: "(OraColumnInlineConstraint _: ((@`_.ColumnConstraint` :C)&amp;(@`_.State` :S)))".
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraColumnInlineConstraint _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.ColumnConstraint` :");
    ColumnConstraintPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.State` :");
    StatePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

/// <summary>
/// Matcher for OraColumnOutOfLineConstraint nodes. Constraint is required; State and
/// PrechekOrNoPrecheck are optional. They are tested in that order, and each step sees the result
/// of the one before it.
/// </summary>
public class OraColumnOutOfLineConstraintMatcher : BaseTypeMatcher
{
  private IMatcher ConstraintPropMatcher;
  private OptionMatcher StatePropMatcher;
  private OptionMatcher PrechekOrNoPrecheckPropMatcher;

  public OraColumnOutOfLineConstraintMatcher(IMatcher ConstraintPropMatcher, OptionMatcher StatePropMatcher, OptionMatcher PrechekOrNoPrecheckPropMatcher)
  {
    this.ConstraintPropMatcher = ConstraintPropMatcher;
    this.StatePropMatcher = StatePropMatcher;
    this.PrechekOrNoPrecheckPropMatcher = PrechekOrNoPrecheckPropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
    IMatchResult matchs;
    if (compound is OraColumnOutOfLineConstraint)
    {
      var node = (OraColumnOutOfLineConstraint)compound;
      matchs = new MatchResult(true);

      var composed = ConstraintPropMatcher.MatchCompound(node.Constraint);
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      if (node.State.HasValue && this.StatePropMatcher.Specified)
      {
        composed = this.StatePropMatcher.Matcher.MatchCompound(node.State.Value);
      }
      else if (!node.State.HasValue && !this.StatePropMatcher.Specified)
      {
        composed = new MatchResult(true);
      }
      else
      {
        composed = MatchResult.Fail;
      }
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
      // PrechekOrNoPrecheck is handed to MatchAtom rather than MatchCompound, so its value is
      // matched as an atom, not as a compound node. The presence rule is the same as for the other
      // options.
      if (node.PrechekOrNoPrecheck.HasValue && this.PrechekOrNoPrecheckPropMatcher.Specified)
      {
        composed = this.PrechekOrNoPrecheckPropMatcher.Matcher.MatchAtom(node.PrechekOrNoPrecheck.Value);
      }
      else if (!node.PrechekOrNoPrecheck.HasValue && !this.PrechekOrNoPrecheckPropMatcher.Specified)
      {
        composed = new MatchResult(true);
      }
      else
      {
        composed = MatchResult.Fail;
      }
      if (!composed.Success)
      {
        return composed;
      }
      matchs = matchs.Combine(composed);
    }
    else
    {
      matchs = MatchResult.Fail;
    }
    return matchs;
  }

  /// <summary>
  /// Three nested levels: Constraint results, then State results for each, then PrechekOrNoPrecheck
  /// results for each of those. If they yield 1, 2 and 2 results, 4 results come out.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
      var currBsTemp = currBs;

    if (compound is OraColumnOutOfLineConstraint)
    {
      var node = (OraColumnOutOfLineConstraint)compound;


      foreach (var composeds0 in ConstraintPropMatcher.MultiMatchCompound(node.Constraint, currBsTemp, ctxt))
      {
        currBsTemp = composeds0;

        IEnumerable<IMatchResult> composeds1;
        if (node.State.HasValue && this.StatePropMatcher.Specified)
        {
          composeds1 = this.StatePropMatcher.Matcher.MultiMatchCompound(node.State.Value, currBsTemp, ctxt);
        }
        else if (!node.State.HasValue && !this.StatePropMatcher.Specified)
        {
          composeds1 = MatchResult.SingleElementSequence(currBsTemp);
        }
        else
        {
          yield break;
        }

        foreach (var composeds2 in composeds1)
        {
          currBsTemp = composeds2;

          IEnumerable<IMatchResult> composeds3;
          if (node.PrechekOrNoPrecheck.HasValue && this.PrechekOrNoPrecheckPropMatcher.Specified)
          {
            // The atom form of multi-matching, chosen for the same reason as MatchAtom in Match.
            composeds3 = this.PrechekOrNoPrecheckPropMatcher.Matcher.MultiMatchAtom(node.PrechekOrNoPrecheck.Value, currBsTemp, ctxt);
          }
          else if (!node.PrechekOrNoPrecheck.HasValue && !this.PrechekOrNoPrecheckPropMatcher.Specified)
          {
            composeds3 = MatchResult.SingleElementSequence(currBsTemp);
          }
          else
          {
            // As with State above, this condition is fixed for the node, so the mismatch ends
            // everything on the first pass.
            yield break;
          }

          foreach (var composeds4 in composeds3)
          {
            currBsTemp = composeds4;
            yield return currBsTemp;
          }
        }
      }
    }
  }

  /// <summary>
  /// Writes three "&amp;"-joined groups for Constraint, State and PrechekOrNoPrecheck inside the
  /// shared wrapping parentheses.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
    builder.Append("(");
    builder.Append("OraColumnOutOfLineConstraint _");
    builder.Append(": (");
    builder.Append("(");
    builder.Append("@`_.Constraint` :");
    ConstraintPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.State` :");
    StatePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.PrechekOrNoPrecheck` :");
    PrechekOrNoPrecheckPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");
    builder.Append(")");
    builder.Append(")");
  }
}

public partial class OraForeignKeyConstraintMatcher : BaseTypeMatcher
{
  /// <summary>
  /// OraForeignKeyConstraint matcher state: an optional ConstraintName, a required
  /// ReferentialConstraint and an optional State. The optional ones use OptionMatcher, so each
  /// one's Specified flag decides whether the node's value must be present.
  /// </summary>
  private OptionMatcher ConstraintNamePropMatcher;
  private IMatcher ReferentialConstraintPropMatcher;
  private OptionMatcher StatePropMatcher;

  /// <summary>
  /// Stores the three matchers as given, with no null checks, in the same way as the other
  /// matchers' constructors.
  /// </summary>
  public OraForeignKeyConstraintMatcher(OptionMatcher ConstraintNamePropMatcher, IMatcher ReferentialConstraintPropMatcher, OptionMatcher StatePropMatcher)
  {
    this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
    this.ReferentialConstraintPropMatcher = ReferentialConstraintPropMatcher;
    this.StatePropMatcher = StatePropMatcher;
  }
}
    }
}
