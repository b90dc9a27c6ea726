/*
 * Pattern matchers for several T-SQL syntax-tree node types. Each matcher pairs one node type with
 * one sub-matcher per property, passed in through its constructor. Match checks a single node,
 * combines the successful property results and stops at the first property whose sub-matcher
 * fails. MultiMatchCompound instead lazily threads a binding state through the property
 * sub-matchers in a fixed order, nesting one loop per property so that every combination of
 * alternatives is yielded. GenerateMatchinePattern writes the textual form of the same pattern
 * into a shared StringBuilder by recursing into each sub-matcher, and optional properties use an
 * OptionMatcher whose Specified flag must agree with whether the node has a value.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlRebuildAlterTableAction
    /// </summary>
    public partial class TSqlRebuildAlterTableActionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Yields nothing when the node is not a TSqlRebuildAlterTableAction. Otherwise it yields, in
      /// order, each binding state that RebuildAlterActionPropMatcher produces for the
      /// RebuildAlterAction property when started from currBs, so the number of results equals that
      /// sub-matcher's count.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlRebuildAlterTableAction)
        {
          var thisCompound = (TSqlRebuildAlterTableAction)compound;
          foreach (var propBs in RebuildAlterActionPropMatcher.MultiMatchCompound(thisCompound.RebuildAlterAction, nextBs, ctxt))
          {
            // With a single property, nextBs only mirrors the latest state, and each yielded state
            // comes straight from the sub-matcher.
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// Writes a type test that binds the node to _, followed by a parenthesised group of property
      /// clauses. For a sub-matcher that writes P, the output is (TSqlRebuildAlterTableAction _:
      /// ((@`_.RebuildAlterAction` :P))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlRebuildAlterTableAction _");
        builder.Append(@": (");
        builder.Append(@"(");
        // The property label is written first, and the sub-matcher then appends its own pattern
        // directly after the colon in the same builder.
        builder.Append(@"@`_.RebuildAlterAction` :"); RebuildAlterActionPropMatcher.GenerateMatchinePattern(builder);
        // These three closing parentheses balance, in turn, the property clause, the group opened
        // after the colon, and the outermost parenthesis.
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlSetAlterTableAction
    /// </summary>
    public class TSqlSetAlterTableActionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the required AlterOption property, consulted on every node of the right
      /// type.
      /// </summary>
      private IMatcher AlterOptionPropMatcher;
      /// <summary>
      ///   Creates a new TSqlSetAlterTableActionMatcher
      /// </summary>
      public TSqlSetAlterTableActionMatcher(IMatcher AlterOptionPropMatcher)
      {
        this.AlterOptionPropMatcher = AlterOptionPropMatcher;
      }
      /// <summary>
      /// Returns MatchResult.Fail for any other node type. For a TSqlSetAlterTableAction it starts
      /// from a successful result and combines in the AlterOption result. When that result fails,
      /// it is returned unchanged, so the caller sees the property's own failure rather than a
      /// generic one.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlSetAlterTableAction)
        {
          var thisCompound = (TSqlSetAlterTableAction)compound;
          result = new MatchResult(true);
          var propResult = AlterOptionPropMatcher.MatchCompound(thisCompound.AlterOption);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Yields nothing for other node types; otherwise it yields each state the AlterOption
      /// sub-matcher produces from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlSetAlterTableAction)
        {
          var thisCompound = (TSqlSetAlterTableAction)compound;
          foreach (var propBs in AlterOptionPropMatcher.MultiMatchCompound(thisCompound.AlterOption, nextBs, ctxt))
          {
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// Same layout as the other single-property patterns, labelled with the AlterOption property.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlSetAlterTableAction _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.AlterOption` :"); AlterOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlSwitchAlterTableAction
    /// </summary>
    public class TSqlSwitchAlterTableActionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Three of the four properties are optional and use OptionMatcher. Its Specified flag says
      /// whether the pattern expects the property to be present, and its Matcher checks the value
      /// when it is; TargetName is required and uses a plain IMatcher.
      /// </summary>
      private OptionMatcher SourcePartitionClausePropMatcher;
      private IMatcher TargetNamePropMatcher;
      private OptionMatcher TargetPartitionClausePropMatcher;
      private OptionMatcher WithLowPriorityPropMatcher;
      /// <summary>
      ///   Creates a new TSqlSwitchAlterTableActionMatcher
      /// </summary>
      public TSqlSwitchAlterTableActionMatcher(OptionMatcher SourcePartitionClausePropMatcher, IMatcher TargetNamePropMatcher, OptionMatcher TargetPartitionClausePropMatcher, OptionMatcher WithLowPriorityPropMatcher)
      {
        this.SourcePartitionClausePropMatcher = SourcePartitionClausePropMatcher;
        this.TargetNamePropMatcher = TargetNamePropMatcher;
        this.TargetPartitionClausePropMatcher = TargetPartitionClausePropMatcher;
        this.WithLowPriorityPropMatcher = WithLowPriorityPropMatcher;
      }
      /// <summary>
      /// Checks SourcePartitionClause, TargetName, TargetPartitionClause and WithLowPriority in
      /// that order, and returns the first failing sub-result as soon as it appears.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlSwitchAlterTableAction)
        {
          var thisCompound = (TSqlSwitchAlterTableAction)compound;
          result = new MatchResult(true);
          IMatchResult propResult;
          // An optional property passes in only two cases: the node has a value and the pattern
          // specifies one, so the inner matcher decides; or the node has no value and the pattern
          // specifies none, which succeeds outright. For example, a node with no source partition
          // checked against a pattern that specifies one reaches the final else and fails.
          if (thisCompound.SourcePartitionClause.HasValue && SourcePartitionClausePropMatcher.Specified)
          {
            propResult = SourcePartitionClausePropMatcher.Matcher.MatchCompound(thisCompound.SourcePartitionClause.Value);
          }
          else if (!thisCompound.SourcePartitionClause.HasValue && !SourcePartitionClausePropMatcher.Specified)
          {
            propResult = new MatchResult(true);
          }
          else
          {
            propResult = MatchResult.Fail;
          }
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
          // TargetName is required, so it goes straight to its sub-matcher with no presence test.
          propResult = TargetNamePropMatcher.MatchCompound(thisCompound.TargetName);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
          // Same presence rule as the source partition, applied to the target partition.
          if (thisCompound.TargetPartitionClause.HasValue && TargetPartitionClausePropMatcher.Specified)
          {
            propResult = TargetPartitionClausePropMatcher.Matcher.MatchCompound(thisCompound.TargetPartitionClause.Value);
          }
          else if (!thisCompound.TargetPartitionClause.HasValue && !TargetPartitionClausePropMatcher.Specified)
          {
            propResult = new MatchResult(true);
          }
          else
          {
            propResult = MatchResult.Fail;
          }
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
          // Same presence rule again, for the low-priority option.
          if (thisCompound.WithLowPriority.HasValue && WithLowPriorityPropMatcher.Specified)
          {
            propResult = WithLowPriorityPropMatcher.Matcher.MatchCompound(thisCompound.WithLowPriority.Value);
          }
          else if (!thisCompound.WithLowPriority.HasValue && !WithLowPriorityPropMatcher.Specified)
          {
            propResult = new MatchResult(true);
          }
          else
          {
            propResult = MatchResult.Fail;
          }
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Enumerates every combination of bindings by nesting one loop per property, in the same
      /// order as Match, with each loop starting from the state the previous property produced. For
      /// example, suppose the source partition yields two states, TargetName yields one for each,
      /// and the two remaining properties are both absent and unspecified; then two results are
      /// yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlSwitchAlterTableAction)
        {
          var thisCompound = (TSqlSwitchAlterTableAction)compound;
          IEnumerable<IMatchResult> sourceResults;
          // A presence mismatch ends the whole sequence at once. An absent and unspecified
          // property passes the incoming state through as a one-element sequence, so the nested
          // loops keep the same shape in every case.
          if (thisCompound.SourcePartitionClause.HasValue && SourcePartitionClausePropMatcher.Specified)
          {
            sourceResults = SourcePartitionClausePropMatcher.Matcher.MultiMatchCompound(thisCompound.SourcePartitionClause.Value, nextBs, ctxt);
          }
          else if (!thisCompound.SourcePartitionClause.HasValue && !SourcePartitionClausePropMatcher.Specified)
          {
            sourceResults = MatchResult.SingleElementSequence(nextBs);
          }
          else { yield break; }
          // Because the sequences are lazy, a consumer that stops early never runs the deeper
          // sub-matchers for later alternatives.
          foreach (var sourceBs in sourceResults)
          {
            // Reassigning nextBs from the loop variable on each pass makes the next property start
            // from this alternative's state, not from a state left by an inner loop's earlier
            // pass.
            nextBs = sourceBs;
            IEnumerable<IMatchResult> targetPartitionResults;
            foreach (var targetNameBs in TargetNamePropMatcher.MultiMatchCompound(thisCompound.TargetName, nextBs, ctxt))
            {
              nextBs = targetNameBs;
              // This presence test does not depend on the bindings, so it gives the same answer on
              // every pass. When it fails, the yield break runs on the first pass before anything
              // has been yielded, leaving the sequence empty.
              if (thisCompound.TargetPartitionClause.HasValue && TargetPartitionClausePropMatcher.Specified)
              {
                targetPartitionResults = TargetPartitionClausePropMatcher.Matcher.MultiMatchCompound(thisCompound.TargetPartitionClause.Value, nextBs, ctxt);
              }
              else if (!thisCompound.TargetPartitionClause.HasValue && !TargetPartitionClausePropMatcher.Specified)
              {
                targetPartitionResults = MatchResult.SingleElementSequence(nextBs);
              }
              else { yield break; }
              foreach (var targetPartitionBs in targetPartitionResults)
              {
                nextBs = targetPartitionBs;
                IEnumerable<IMatchResult> lowPriorityResults;
                // Same presence handling for WithLowPriority; its states are the final results
                // yielded to the caller.
                if (thisCompound.WithLowPriority.HasValue && WithLowPriorityPropMatcher.Specified)
                {
                  lowPriorityResults = WithLowPriorityPropMatcher.Matcher.MultiMatchCompound(thisCompound.WithLowPriority.Value, nextBs, ctxt);
                }
                else if (!thisCompound.WithLowPriority.HasValue && !WithLowPriorityPropMatcher.Specified)
                {
                  lowPriorityResults = MatchResult.SingleElementSequence(nextBs);
                }
                else { yield break; }
                foreach (var lowPriorityBs in lowPriorityResults)
                {
                  nextBs = lowPriorityBs;
                  yield return nextBs;
                }
              }
            }
          }
        }
      }
      /// <summary>
      /// Property clauses are joined with &amp; inside the group. For sub-patterns S, N, T and W
      /// the output is (TSqlSwitchAlterTableAction _: ((@`_.SourcePartitionClause`
      /// :S)&amp;(@`_.TargetName` :N)&amp;(@`_.TargetPartitionClause` :T)&amp;(@`_.WithLowPriority`
      /// :W))). The OptionMatcher fields write their own parts of this pattern.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlSwitchAlterTableAction _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.SourcePartitionClause` :"); SourcePartitionClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@"&");
        builder.Append(@"(");
        builder.Append(@"@`_.TargetName` :"); TargetNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@"&");
        builder.Append(@"(");
        builder.Append(@"@`_.TargetPartitionClause` :"); TargetPartitionClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@"&");
        builder.Append(@"(");
        builder.Append(@"@`_.WithLowPriority` :"); WithLowPriorityPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlTableOptionLockEscalation
    /// </summary>
    public class TSqlTableOptionLockEscalationMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Applied to the LockEscalationMethodKeyword value through the atom entry points (MatchAtom,
      /// MultiMatchAtom) rather than the compound ones.
      /// </summary>
      private IMatcher LockEscalationMethodKeywordPropMatcher;
      /// <summary>
      ///   Creates a new TSqlTableOptionLockEscalationMatcher
      /// </summary>
      public TSqlTableOptionLockEscalationMatcher(IMatcher LockEscalationMethodKeywordPropMatcher)
      {
        this.LockEscalationMethodKeywordPropMatcher = LockEscalationMethodKeywordPropMatcher;
      }
      /// <summary>
      /// Same single-property shape as the AlterOption matcher, except that the property is checked
      /// with MatchAtom; a failing atom result is returned as is.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlTableOptionLockEscalation)
        {
          var thisCompound = (TSqlTableOptionLockEscalation)compound;
          result = new MatchResult(true);
          var propResult = LockEscalationMethodKeywordPropMatcher.MatchAtom(thisCompound.LockEscalationMethodKeyword);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Yields each state the atom sub-matcher produces for the keyword from currBs, and nothing
      /// for other node types.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlTableOptionLockEscalation)
        {
          var thisCompound = (TSqlTableOptionLockEscalation)compound;
          foreach (var propBs in LockEscalationMethodKeywordPropMatcher.MultiMatchAtom(thisCompound.LockEscalationMethodKeyword, nextBs, ctxt))
          {
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// Produces (TSqlTableOptionLockEscalation _: ((@`_.LockEscalationMethodKeyword` :K))) for a
      /// sub-pattern K.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlTableOptionLockEscalation _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.LockEscalationMethodKeyword` :"); LockEscalationMethodKeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlWaitAtLowPriority
    /// </summary>
    public class TSqlWaitAtLowPriorityMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Both properties are required, and every method handles MaxDuration before AbortAfterWait.
      /// </summary>
      private IMatcher MaxDurationPropMatcher;
      private IMatcher AbortAfterWaitPropMatcher;
      /// <summary>
      ///   Creates a new TSqlWaitAtLowPriorityMatcher
      /// </summary>
      public TSqlWaitAtLowPriorityMatcher(IMatcher MaxDurationPropMatcher, IMatcher AbortAfterWaitPropMatcher)
      {
        this.MaxDurationPropMatcher = MaxDurationPropMatcher;
        this.AbortAfterWaitPropMatcher = AbortAfterWaitPropMatcher;
      }
      /// <summary>
      /// Returns at once when MaxDuration fails, so AbortAfterWait is only consulted for nodes
      /// whose MaxDuration already matched.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWaitAtLowPriority)
        {
          var thisCompound = (TSqlWaitAtLowPriority)compound;
          result = new MatchResult(true);
          var propResult = MaxDurationPropMatcher.MatchCompound(thisCompound.MaxDuration);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
          propResult = AbortAfterWaitPropMatcher.MatchCompound(thisCompound.AbortAfterWait);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Forms the cross product of the two property matchers: for each MaxDuration state, the
      /// AbortAfterWait matcher runs from that state, and each of its states is yielded. If
      /// MaxDuration yields no state, nothing is yielded and AbortAfterWait is never called.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlWaitAtLowPriority)
        {
          var thisCompound = (TSqlWaitAtLowPriority)compound;
          foreach (var maxDurationBs in MaxDurationPropMatcher.MultiMatchCompound(thisCompound.MaxDuration, nextBs, ctxt))
          {
            nextBs = maxDurationBs;
            foreach (var abortAfterWaitBs in AbortAfterWaitPropMatcher.MultiMatchCompound(thisCompound.AbortAfterWait, nextBs, ctxt))
            {
              nextBs = abortAfterWaitBs;
              yield return nextBs;
            }
          }
        }
      }
      /// <summary>
      /// For sub-patterns M and A the output is (TSqlWaitAtLowPriority _: ((@`_.MaxDuration`
      /// :M)&amp;(@`_.AbortAfterWait` :A))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlWaitAtLowPriority _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.MaxDuration` :"); MaxDurationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@"&");
        builder.Append(@"(");
        builder.Append(@"@`_.AbortAfterWait` :"); AbortAfterWaitPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlWithCheckNoCheck
    /// </summary>
    public class TSqlWithCheckNoCheckMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the CheckNoCheck value, used through the atom entry points.
      /// </summary>
      private IMatcher CheckNoCheckPropMatcher;
      /// <summary>
      ///   Creates a new TSqlWithCheckNoCheckMatcher
      /// </summary>
      public TSqlWithCheckNoCheckMatcher(IMatcher CheckNoCheckPropMatcher)
      {
        this.CheckNoCheckPropMatcher = CheckNoCheckPropMatcher;
      }
      /// <summary>
      /// Fails for other node types; otherwise it is the CheckNoCheck atom result, combined into a
      /// successful base result.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWithCheckNoCheck)
        {
          var thisCompound = (TSqlWithCheckNoCheck)compound;
          result = new MatchResult(true);
          var propResult = CheckNoCheckPropMatcher.MatchAtom(thisCompound.CheckNoCheck);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Yields each state the atom sub-matcher produces for CheckNoCheck from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlWithCheckNoCheck)
        {
          var thisCompound = (TSqlWithCheckNoCheck)compound;
          foreach (var propBs in CheckNoCheckPropMatcher.MultiMatchAtom(thisCompound.CheckNoCheck, nextBs, ctxt))
          {
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// Single-property pattern labelled with CheckNoCheck.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlWithCheckNoCheck _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.CheckNoCheck` :"); CheckNoCheckPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlWithLowPriorityLockWait
    /// </summary>
    public class TSqlWithLowPriorityLockWaitMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the nested WaitAtLowPriority node, which may itself be a
      /// TSqlWaitAtLowPriorityMatcher or any other IMatcher.
      /// </summary>
      private IMatcher WaitAtLowPriorityPropMatcher;
      /// <summary>
      ///   Creates a new TSqlWithLowPriorityLockWaitMatcher
      /// </summary>
      public TSqlWithLowPriorityLockWaitMatcher(IMatcher WaitAtLowPriorityPropMatcher)
      {
        this.WaitAtLowPriorityPropMatcher = WaitAtLowPriorityPropMatcher;
      }
      /// <summary>
      /// Delegates to the WaitAtLowPriority sub-matcher, so a failure deep in the nested node's
      /// properties comes back unchanged from here.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWithLowPriorityLockWait)
        {
          var thisCompound = (TSqlWithLowPriorityLockWait)compound;
          result = new MatchResult(true);
          var propResult = WaitAtLowPriorityPropMatcher.MatchCompound(thisCompound.WaitAtLowPriority);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Passes currBs down to the nested node's matcher and re-yields each state it returns.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlWithLowPriorityLockWait)
        {
          var thisCompound = (TSqlWithLowPriorityLockWait)compound;
          foreach (var propBs in WaitAtLowPriorityPropMatcher.MultiMatchCompound(thisCompound.WaitAtLowPriority, nextBs, ctxt))
          {
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// The nested matcher writes its pattern inside this one's property clause, so the output
      /// nests one pattern within another.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlWithLowPriorityLockWait _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.WaitAtLowPriority` :"); WaitAtLowPriorityPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlWithTrackColumnsClause
    /// </summary>
    public class TSqlWithTrackColumnsClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the OnOff value, used through the atom entry points.
      /// </summary>
      private IMatcher OnOffPropMatcher;
      /// <summary>
      ///   Creates a new TSqlWithTrackColumnsClauseMatcher
      /// </summary>
      public TSqlWithTrackColumnsClauseMatcher(IMatcher OnOffPropMatcher)
      {
        this.OnOffPropMatcher = OnOffPropMatcher;
      }
      /// <summary>
      /// Fails for other node types; otherwise it combines the OnOff atom result into a successful
      /// base result, or returns that result when it fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWithTrackColumnsClause)
        {
          var thisCompound = (TSqlWithTrackColumnsClause)compound;
          result = new MatchResult(true);
          var propResult = OnOffPropMatcher.MatchAtom(thisCompound.OnOff);
          if (!propResult.Success) { return propResult; }
          result = result.Combine(propResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Yields each state the atom sub-matcher produces for OnOff from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlWithTrackColumnsClause)
        {
          var thisCompound = (TSqlWithTrackColumnsClause)compound;
          foreach (var propBs in OnOffPropMatcher.MultiMatchAtom(thisCompound.OnOff, nextBs, ctxt))
          {
            nextBs = propBs;
            yield return nextBs;
          }
        }
      }
      /// <summary>
      /// Single-property pattern labelled with OnOff.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlWithTrackColumnsClause _");
        builder.Append(@": (");
        builder.Append(@"(");
        builder.Append(@"@`_.OnOff` :"); OnOffPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(@")");
        builder.Append(@")");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlWithValues
    /// </summary>
    public class TSqlWithValuesMatcher : BaseTypeMatcher
    {
      /// <summary>
      ///   Creates a new TSqlWithValuesMatcher
      /// </summary>
      public TSqlWithValuesMatcher() { }
      /// <summary>
      /// TSqlWithValues has no property sub-matchers, so the type test alone decides the result.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWithValues)
        {
          var thisCompound = (TSqlWithValues)compound;
          result = new MatchResult(true);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      /// <summary>
      /// Yields currBs unchanged exactly once for a matching node and nothing otherwise, so this
      /// matcher never adds bindings of its own.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var nextBs = currBs;
        if (compound is TSqlWithValues)
        {
          var thisCompound = (TSqlWithValues)compound;
          yield return nextBs;
        }
        else { yield break; }
      }
      /// <summary>
      /// No property group is written, so the whole pattern is just (TSqlWithValues _).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append(@"(");
        builder.Append(@"TSqlWithValues _");
        builder.Append(@")");
      }
    }
    
    /// <summary>
    ///   Matcher for Miberia.Transact.Sql.Ast.TSqlBackupDatabase
    /// </summary>
    public partial class TSqlBackupDatabaseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matchers for the backup statement's properties, following the same scheme as the other
      /// matchers here. Plain IMatcher fields serve single values, OptionMatcher fields carry a
      /// Specified flag for optional values, and the ISeqMatcher fields take sequences of
      /// TSqlFileOrFilegroups and TSqlMirrorToClause nodes.
      /// </summary>
      private IMatcher DatabasePropMatcher;
      private IMatcher DatabaseNamePropMatcher;
      private OptionMatcher Read_Write_FilegroupsPropMatcher;
      private OptionMatcher CommaPropMatcher;
      private ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher;
      private OptionMatcher ToBackupDevicePropMatcher;
      private ISeqMatcher<TSqlMirrorToClause> MirrorToClausePropMatcher;
      private OptionMatcher BackupWithClausePropMatcher;
      /// <summary>
      ///   Creates a new TSqlBackupDatabaseMatcher
      /// </summary>
      public TSqlBackupDatabaseMatcher(IMatcher DatabasePropMatcher, IMatcher DatabaseNamePropMatcher, OptionMatcher Read_Write_FilegroupsPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher, OptionMatcher ToBackupDevicePropMatcher, ISeqMatcher<TSqlMirrorToClause> MirrorToClausePropMatcher, OptionMatcher BackupWithClausePropMatcher)
      {
        // Stores the eight sub-matchers as given, without validating them.
        this.DatabasePropMatcher = DatabasePropMatcher;
        this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
        this.Read_Write_FilegroupsPropMatcher = Read_Write_FilegroupsPropMatcher;
        this.CommaPropMatcher = CommaPropMatcher;
        this.FileOrFilegroupsPropMatcher = FileOrFilegroupsPropMatcher;
        this.ToBackupDevicePropMatcher = ToBackupDevicePropMatcher;
        this.MirrorToClausePropMatcher = MirrorToClausePropMatcher;
        this.BackupWithClausePropMatcher = BackupWithClausePropMatcher;
      }
    }
  }
}
