/*
 * Matchers for Oracle trigger-related AST nodes, each testing a node's runtime type and then
 * handing each of its properties to a child matcher in a fixed order. Match builds one result: it
 * starts from success, combines each property's partial result and returns the first failing
 * partial as soon as it appears. MultiMatchCompound lists every way the whole node can match by
 * nesting one foreach per property. Each step's candidate result is passed as the starting point
 * of the next, so every yielded result carries the bindings of all earlier properties. Optional
 * properties held in an OptionMatcher only match when the node's value and the pattern agree on
 * whether the value is present. GenerateMatchinePattern writes a textual pattern in which each
 * property is labelled by its path from "_" and the properties are joined with "&".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {

    /// <summary>
    /// Matches an OraStatementTimingOption by runtime type alone; it holds no child matchers, so
    /// none of the node's properties are inspected and no bindings are added.
    /// </summary>
    public class OraStatementTimingOptionMatcher : BaseTypeMatcher
    {
      
      /// <summary>
      /// Takes no arguments because there is no property matcher to configure.
      /// </summary>
      public OraStatementTimingOptionMatcher()
      {
        
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraStatementTimingOption)
        {
          var asOraStatementTimingOption = ((OraStatementTimingOption)compound);
          
          
          // A fresh success with no bindings, which is also the neutral value the other matchers
          // start from before combining partial results.
          return new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// Yields the incoming currBs unchanged exactly once when the type fits, and yields nothing
      /// otherwise; an empty sequence is how a multi-match reports failure, so a caller's foreach
      /// over it simply produces no results for that branch.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraStatementTimingOption)
        {
          var asOraStatementTimingOption = ((OraStatementTimingOption)compound);
          
          yield return currBsSpecific;
          
        }
      }
      
      /// <summary>
      /// Writes "(OraStatementTimingOption _)": the type name and "_" with no property clause,
      /// matching the type-only test above.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraStatementTimingOption _");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches an OraTimingPoint by checking its ActionTime and then its TimingOption, both as
    /// compound nodes.
    /// </summary>
    public class OraTimingPointMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Child matcher applied to ActionTime; the next field is applied to TimingOption. Both are
      /// set once in the constructor and never changed.
      /// </summary>
      IMatcher ActionTimePropMatcher;
      IMatcher TimingOptionPropMatcher;
      
      public OraTimingPointMatcher(
        IMatcher ActionTimePropMatcher, 
        IMatcher TimingOptionPropMatcher)
      {
        this.ActionTimePropMatcher = ActionTimePropMatcher;
        this.TimingOptionPropMatcher = TimingOptionPropMatcher;
      }
      
      /// <summary>
      /// Returns Fail for any other node type; for an OraTimingPoint, the properties are checked in
      /// declaration order, and a failing partial is returned as it is, so the caller sees the
      /// child's own failure and TimingOption is never tried when ActionTime fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTimingPoint)
        {
          var asOraTimingPoint = ((OraTimingPoint)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          resPartial = this.ActionTimePropMatcher.MatchCompound(
            asOraTimingPoint.ActionTime);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            // Combine merges the child's result into the running result; the running result is
            // only ever replaced, never changed in place, by this code.
            res = res.Combine(resPartial);
          }
          
          resPartial = this.TimingOptionPropMatcher.MatchCompound(
            asOraTimingPoint.TimingOption);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// Produces the cross product of child alternatives: for each ActionTime match that extends
      /// currBs, every TimingOption match that extends it. For example, if ActionTime yields 2
      /// results and TimingOption yields 1 result for each, 2 results are yielded; if either child
      /// yields none, nothing is yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraTimingPoint)
        {
          var asOraTimingPoint = ((OraTimingPoint)compound);
          
          foreach(var currBsPropActionTime in
            this.ActionTimePropMatcher.MultiMatchCompound(
              asOraTimingPoint.ActionTime, currBsSpecific, ctxt))
          {
            // The inner enumeration is created after this assignment, so it starts from the
            // current ActionTime candidate. Reassigning here on each outer pass discards what the
            // inner loop wrote during the previous pass.
            currBsSpecific = currBsPropActionTime;
            foreach(var currBsPropTimingOption in
              this.TimingOptionPropMatcher.MultiMatchCompound(
                asOraTimingPoint.TimingOption, currBsSpecific, ctxt))
            {
              currBsSpecific = currBsPropTimingOption;
            
              yield return currBsSpecific;
            }
          }
          
        }
      }
      
      /// <summary>
      /// Produces text of the form "(OraTimingPoint _: ((@`_.ActionTime`
      /// :P1)&amp;(@`_.TimingOption` :P2)))", where P1 and P2 are written in place by the child
      /// matchers into the same builder.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraTimingPoint _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append(@"@`_.ActionTime` :"); ActionTimePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.TimingOption` :"); TimingOptionPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches an OraTimingPointSection through four steps in order: TimingPoint1, the Statements
    /// list, the optional Exception and TimingPoint2.
    /// </summary>
    public class OraTimingPointSectionMatcher : BaseTypeMatcher
    {
      IMatcher TimingPoint1PropMatcher;
      /// <summary>
      /// Statements is a list of ISqlStatement, so it is matched by a sequence matcher rather than
      /// by a single-node matcher.
      /// </summary>
      ISeqMatcher<ISqlStatement> StatementsPropMatcher;
      /// <summary>
      /// Specified tells whether the pattern expects an Exception; its Matcher is only used when
      /// both the pattern and the node have one.
      /// </summary>
      OptionMatcher ExceptionPropMatcher;
      IMatcher TimingPoint2PropMatcher;
      
      public OraTimingPointSectionMatcher(
        IMatcher TimingPoint1PropMatcher, 
        ISeqMatcher<ISqlStatement> StatementsPropMatcher, 
        OptionMatcher ExceptionPropMatcher, 
        IMatcher TimingPoint2PropMatcher)
      {
        this.TimingPoint1PropMatcher = TimingPoint1PropMatcher;
        this.StatementsPropMatcher = StatementsPropMatcher;
        this.ExceptionPropMatcher = ExceptionPropMatcher;
        this.TimingPoint2PropMatcher = TimingPoint2PropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTimingPointSection)
        {
          var asOraTimingPointSection = ((OraTimingPointSection)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          resPartial = this.TimingPoint1PropMatcher.MatchCompound(
            asOraTimingPointSection.TimingPoint1);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          // The sequence matcher is asked to match the Statements list starting at position 0.
          resPartial = this.StatementsPropMatcher.Match(
            0, asOraTimingPointSection.Statements);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          // Both the node's Exception and the pattern are present: delegate to the child matcher.
          // Both are absent: succeed with no bindings. Either one is missing on its own: fail. For
          // example, a section that has an Exception, checked against a matcher whose
          // ExceptionPropMatcher is not Specified, fails here.
          if (asOraTimingPointSection.Exception.HasValue && this.ExceptionPropMatcher.Specified)
          {
              resPartial = this.ExceptionPropMatcher.Matcher.MatchCompound(
                asOraTimingPointSection.Exception.Value);
          }
          else if (!asOraTimingPointSection.Exception.HasValue && !this.ExceptionPropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          // The optional step's outcome goes through the same stop-or-combine check as the
          // required properties, so a presence mismatch ends the match before TimingPoint2 is
          // examined.
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          resPartial = this.TimingPoint2PropMatcher.MatchCompound(
            asOraTimingPointSection.TimingPoint2);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// Nests TimingPoint1, Statements, Exception and TimingPoint2 in that order; the sequence
      /// matcher's MultiMatch may yield several alternatives for the list, and each one is carried
      /// into the remaining steps.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraTimingPointSection)
        {
          var asOraTimingPointSection = ((OraTimingPointSection)compound);
          
          foreach(var currBsPropTimingPoint1 in
            this.TimingPoint1PropMatcher.MultiMatchCompound(
              asOraTimingPointSection.TimingPoint1, currBsSpecific, ctxt))
          {
            currBsSpecific = currBsPropTimingPoint1;
            foreach(var currBsPropStatements in
              this.StatementsPropMatcher.MultiMatch(
                0, asOraTimingPointSection.Statements, currBsSpecific, ctxt))
            {
              currBsSpecific = currBsPropStatements;
            
              // Holds the candidate results for the optional Exception step; which source fills it
              // follows the same presence rule as Match.
              IEnumerable<IMatchResult> optionalExceptionMultiMatches;
              if (asOraTimingPointSection.Exception.HasValue && this.ExceptionPropMatcher.Specified)
              {
                  optionalExceptionMultiMatches = 
                    this.ExceptionPropMatcher.Matcher.MultiMatchCompound(
                      asOraTimingPointSection.Exception.Value,
                       currBsSpecific,
                       ctxt);
              }
              else if (!asOraTimingPointSection.Exception.HasValue && !this.ExceptionPropMatcher.Specified)
              {
                // Stands in for the Exception step when neither side has one, so the loop below
                // runs from the current result without adding bindings.
                optionalExceptionMultiMatches =
                  MatchResult.SingleElementSequence(currBsSpecific);
              }
              else
              {
                // Ends the whole enumeration rather than skipping one alternative. The presence
                // test depends only on the node and the matcher, not on the current result, so it
                // is reached on the first pass, before anything has been yielded.
                yield break;
              }
                
              foreach(var currBsOptExceptionPossibleMatch in optionalExceptionMultiMatches)
              {
                currBsSpecific = currBsOptExceptionPossibleMatch;
                foreach(var currBsPropTimingPoint2 in
                  this.TimingPoint2PropMatcher.MultiMatchCompound(
                    asOraTimingPointSection.TimingPoint2, currBsSpecific, ctxt))
                {
                  currBsSpecific = currBsPropTimingPoint2;
                
                  // Each yielded result has passed all four properties along one path of
                  // alternatives.
                  yield return currBsSpecific;
                }
              }
            }
          }
          
        }
      }
      
      /// <summary>
      /// The Exception clause text comes from the OptionMatcher's own GenerateMatchinePattern. The
      /// sequence matcher writes the Statements part the same way.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraTimingPointSection _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append(@"@`_.TimingPoint1` :"); TimingPoint1PropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.Statements` :"); StatementsPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.Exception` :"); ExceptionPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.TimingPoint2` :"); TimingPoint2PropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches an OraTransitionTableOrVariable: ReferencingOption is compared as an atom and
    /// AsClause as a compound node.
    /// </summary>
    public class OraTransitionTableOrVariableMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Applied with MatchAtom and MultiMatchAtom, because ReferencingOption is handled as an
      /// atomic value rather than a subtree.
      /// </summary>
      IMatcher ReferencingOptionPropMatcher;
      IMatcher AsClausePropMatcher;
      
      public OraTransitionTableOrVariableMatcher(
        IMatcher ReferencingOptionPropMatcher, 
        IMatcher AsClausePropMatcher)
      {
        this.ReferencingOptionPropMatcher = ReferencingOptionPropMatcher;
        this.AsClausePropMatcher = AsClausePropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTransitionTableOrVariable)
        {
          var asOraTransitionTableOrVariable = ((OraTransitionTableOrVariable)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          // MatchAtom rather than MatchCompound is used for ReferencingOption; AsClause below goes
          // through the compound path.
          resPartial = this.ReferencingOptionPropMatcher.MatchAtom(
            asOraTransitionTableOrVariable.ReferencingOption);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          resPartial = this.AsClausePropMatcher.MatchCompound(
            asOraTransitionTableOrVariable.AsClause);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// Same nested enumeration as the other matchers, using MultiMatchAtom for the first
      /// property. Each AsClause alternative extends one ReferencingOption alternative.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraTransitionTableOrVariable)
        {
          var asOraTransitionTableOrVariable = ((OraTransitionTableOrVariable)compound);
          
          foreach(var currBsPropReferencingOption in
            this.ReferencingOptionPropMatcher.MultiMatchAtom(
              asOraTransitionTableOrVariable.ReferencingOption, currBsSpecific, ctxt))
          {
            currBsSpecific = currBsPropReferencingOption;
            foreach(var currBsPropAsClause in
              this.AsClausePropMatcher.MultiMatchCompound(
                asOraTransitionTableOrVariable.AsClause, currBsSpecific, ctxt))
            {
              currBsSpecific = currBsPropAsClause;
            
              yield return currBsSpecific;
            }
          }
          
        }
      }
      
      /// <summary>
      /// Writes the type name, then the two labelled property patterns joined by "&amp;" inside the
      /// outer parentheses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraTransitionTableOrVariable _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append(@"@`_.ReferencingOption` :"); ReferencingOptionPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.AsClause` :"); AsClausePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches an OraTriggerAction with five optional properties (ForEach, EditionClause,
    /// OrderingClause, EnableDisable, WhenClause) followed by the required TriggeredStatement.
    /// </summary>
    public class OraTriggerActionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Each OptionMatcher field decides whether its property must be present; a property that is
      /// absent on the node only matches an option that is not Specified.
      /// </summary>
      OptionMatcher ForEachPropMatcher;
      OptionMatcher EditionClausePropMatcher;
      OptionMatcher OrderingClausePropMatcher;
      /// <summary>
      /// EnableDisable is the only optional property here that is matched as an atom; the other
      /// options go through the compound methods.
      /// </summary>
      OptionMatcher EnableDisablePropMatcher;
      OptionMatcher WhenClausePropMatcher;
      /// <summary>
      /// The one required property, matched last in both Match and MultiMatchCompound.
      /// </summary>
      IMatcher TriggeredStatementPropMatcher;
      
      public OraTriggerActionMatcher(
        OptionMatcher ForEachPropMatcher, 
        OptionMatcher EditionClausePropMatcher, 
        OptionMatcher OrderingClausePropMatcher, 
        OptionMatcher EnableDisablePropMatcher, 
        OptionMatcher WhenClausePropMatcher, 
        IMatcher TriggeredStatementPropMatcher)
      {
        this.ForEachPropMatcher = ForEachPropMatcher;
        this.EditionClausePropMatcher = EditionClausePropMatcher;
        this.OrderingClausePropMatcher = OrderingClausePropMatcher;
        this.EnableDisablePropMatcher = EnableDisablePropMatcher;
        this.WhenClausePropMatcher = WhenClausePropMatcher;
        this.TriggeredStatementPropMatcher = TriggeredStatementPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTriggerAction)
        {
          var asOraTriggerAction = ((OraTriggerAction)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          // Every optional property repeats the three-way presence rule: both present delegates,
          // both absent succeeds, and a mismatch fails.
          if (asOraTriggerAction.ForEach.HasValue && this.ForEachPropMatcher.Specified)
          {
              resPartial = this.ForEachPropMatcher.Matcher.MatchCompound(
                asOraTriggerAction.ForEach.Value);
          }
          else if (!asOraTriggerAction.ForEach.HasValue && !this.ForEachPropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          if (asOraTriggerAction.EditionClause.HasValue && this.EditionClausePropMatcher.Specified)
          {
              resPartial = this.EditionClausePropMatcher.Matcher.MatchCompound(
                asOraTriggerAction.EditionClause.Value);
          }
          else if (!asOraTriggerAction.EditionClause.HasValue && !this.EditionClausePropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          if (asOraTriggerAction.OrderingClause.HasValue && this.OrderingClausePropMatcher.Specified)
          {
              resPartial = this.OrderingClausePropMatcher.Matcher.MatchCompound(
                asOraTriggerAction.OrderingClause.Value);
          }
          else if (!asOraTriggerAction.OrderingClause.HasValue && !this.OrderingClausePropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          if (asOraTriggerAction.EnableDisable.HasValue && this.EnableDisablePropMatcher.Specified)
          {
              // MatchAtom, since EnableDisable's value is compared as an atom.
              resPartial = this.EnableDisablePropMatcher.Matcher.MatchAtom(
                asOraTriggerAction.EnableDisable.Value);
          }
          else if (!asOraTriggerAction.EnableDisable.HasValue && !this.EnableDisablePropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          if (asOraTriggerAction.WhenClause.HasValue && this.WhenClausePropMatcher.Specified)
          {
              resPartial = this.WhenClausePropMatcher.Matcher.MatchCompound(
                asOraTriggerAction.WhenClause.Value);
          }
          else if (!asOraTriggerAction.WhenClause.HasValue && !this.WhenClausePropMatcher.Specified)
          {
            resPartial = new MatchResult(true);
          }
          else
          {
            resPartial = MatchResult.Fail;
          }
          
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          // Only reached once all five optional checks have succeeded, so a missing-or-extra
          // optional clause never triggers a TriggeredStatement match.
          resPartial = this.TriggeredStatementPropMatcher.MatchCompound(
            asOraTriggerAction.TriggeredStatement);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      /// <summary>
      /// The loops are nested six deep in property order; each level takes one candidate from the
      /// level above as its starting result, so the yielded results are every consistent
      /// combination of the children's alternatives.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraTriggerAction)
        {
          var asOraTriggerAction = ((OraTriggerAction)compound);
          
          IEnumerable<IMatchResult> optionalForEachMultiMatches;
          if (asOraTriggerAction.ForEach.HasValue && this.ForEachPropMatcher.Specified)
          {
              optionalForEachMultiMatches = 
                this.ForEachPropMatcher.Matcher.MultiMatchCompound(
                  asOraTriggerAction.ForEach.Value,
                   currBsSpecific,
                   ctxt);
          }
          else if (!asOraTriggerAction.ForEach.HasValue && !this.ForEachPropMatcher.Specified)
          {
            optionalForEachMultiMatches =
              MatchResult.SingleElementSequence(currBsSpecific);
          }
          else
          {
            // Yields nothing at all when the ForEach presence does not agree.
            yield break;
          }
            
          foreach(var currBsOptForEachPossibleMatch in optionalForEachMultiMatches)
          {
            currBsSpecific = currBsOptForEachPossibleMatch;
            IEnumerable<IMatchResult> optionalEditionClauseMultiMatches;
            if (asOraTriggerAction.EditionClause.HasValue && this.EditionClausePropMatcher.Specified)
            {
                optionalEditionClauseMultiMatches = 
                  this.EditionClausePropMatcher.Matcher.MultiMatchCompound(
                    asOraTriggerAction.EditionClause.Value,
                     currBsSpecific,
                     ctxt);
            }
            else if (!asOraTriggerAction.EditionClause.HasValue && !this.EditionClausePropMatcher.Specified)
            {
              optionalEditionClauseMultiMatches =
                MatchResult.SingleElementSequence(currBsSpecific);
            }
            else
            {
              // This break, and the ones at the deeper levels, are reached on the first pass of
              // the enclosing loops, because presence depends only on the node and the matchers.
              // So no partial result has been yielded when they stop the enumeration.
              yield break;
            }
              
            foreach(var currBsOptEditionClausePossibleMatch in optionalEditionClauseMultiMatches)
            {
              currBsSpecific = currBsOptEditionClausePossibleMatch;
              IEnumerable<IMatchResult> optionalOrderingClauseMultiMatches;
              if (asOraTriggerAction.OrderingClause.HasValue && this.OrderingClausePropMatcher.Specified)
              {
                  optionalOrderingClauseMultiMatches = 
                    this.OrderingClausePropMatcher.Matcher.MultiMatchCompound(
                      asOraTriggerAction.OrderingClause.Value,
                       currBsSpecific,
                       ctxt);
              }
              else if (!asOraTriggerAction.OrderingClause.HasValue && !this.OrderingClausePropMatcher.Specified)
              {
                optionalOrderingClauseMultiMatches =
                  MatchResult.SingleElementSequence(currBsSpecific);
              }
              else
              {
                yield break;
              }
                
              foreach(var currBsOptOrderingClausePossibleMatch in optionalOrderingClauseMultiMatches)
              {
                currBsSpecific = currBsOptOrderingClausePossibleMatch;
                IEnumerable<IMatchResult> optionalEnableDisableMultiMatches;
                if (asOraTriggerAction.EnableDisable.HasValue && this.EnableDisablePropMatcher.Specified)
                {
                    optionalEnableDisableMultiMatches = 
                      this.EnableDisablePropMatcher.Matcher.MultiMatchAtom(
                        asOraTriggerAction.EnableDisable.Value,
                         currBsSpecific,
                         ctxt);
                }
                else if (!asOraTriggerAction.EnableDisable.HasValue && !this.EnableDisablePropMatcher.Specified)
                {
                  // With neither side having an EnableDisable, the current result is passed
                  // through once so the WhenClause level still runs.
                  optionalEnableDisableMultiMatches =
                    MatchResult.SingleElementSequence(currBsSpecific);
                }
                else
                {
                  yield break;
                }
                  
                foreach(var currBsOptEnableDisablePossibleMatch in optionalEnableDisableMultiMatches)
                {
                  currBsSpecific = currBsOptEnableDisablePossibleMatch;
                  IEnumerable<IMatchResult> optionalWhenClauseMultiMatches;
                  
                  if (asOraTriggerAction.WhenClause.HasValue && this.WhenClausePropMatcher.Specified)
                  {
                      optionalWhenClauseMultiMatches = 
                        this.WhenClausePropMatcher.Matcher.MultiMatchCompound(
                          asOraTriggerAction.WhenClause.Value,
                           currBsSpecific,
                           ctxt);
                  }
                  else if (!asOraTriggerAction.WhenClause.HasValue && !this.WhenClausePropMatcher.Specified)
                  {
                    optionalWhenClauseMultiMatches =
                      MatchResult.SingleElementSequence(currBsSpecific);
                  }
                  else
                  {
                    yield break;
                  }
                    
                  foreach(var currBsOptWhenClausePossibleMatch in optionalWhenClauseMultiMatches)
                  {
                    currBsSpecific = currBsOptWhenClausePossibleMatch;
                    foreach(var currBsPropTriggeredStatement in
                      this.TriggeredStatementPropMatcher.MultiMatchCompound(
                        asOraTriggerAction.TriggeredStatement, currBsSpecific, ctxt))
                    {
                      currBsSpecific = currBsPropTriggeredStatement;
                    
                      // Each result has passed all six properties. For example, 2 ForEach
                      // alternatives and 1 alternative at every later level give 2 results; 0
                      // TriggeredStatement alternatives give none.
                      yield return currBsSpecific;
                    }
                  }
                }
              }
            }
          }
          
        }
      }
      
      /// <summary>
      /// The five option clauses are written by their OptionMatcher objects, and the
      /// TriggeredStatement clause is written by the required child matcher.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraTriggerAction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append(@"@`_.ForEach` :"); ForEachPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.EditionClause` :"); EditionClausePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.OrderingClause` :"); OrderingClausePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.EnableDisable` :"); EnableDisablePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.WhenClause` :"); WhenClausePropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.TriggeredStatement` :"); TriggeredStatementPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    /// <summary>
    /// Matches an OraTriggeredBlockStatement: its list of SqlLabelTagged labels through a sequence
    /// matcher, then its PlSqlBlock as a compound node.
    /// </summary>
    public class OraTriggeredBlockStatementMatcher : BaseTypeMatcher
    {
      ISeqMatcher<SqlLabelTagged> LabelsPropMatcher;
      IMatcher PlSqlBlockPropMatcher;
      
      public OraTriggeredBlockStatementMatcher(
        ISeqMatcher<SqlLabelTagged> LabelsPropMatcher, 
        IMatcher PlSqlBlockPropMatcher)
      {
        this.LabelsPropMatcher = LabelsPropMatcher;
        this.PlSqlBlockPropMatcher = PlSqlBlockPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTriggeredBlockStatement)
        {
          var asOraTriggeredBlockStatement = ((OraTriggeredBlockStatement)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          // The label list is matched from position 0; a failure there is returned before the
          // block is examined.
          resPartial = this.LabelsPropMatcher.Match(
            0, asOraTriggeredBlockStatement.Labels);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          resPartial = this.PlSqlBlockPropMatcher.MatchCompound(
            asOraTriggeredBlockStatement.PlSqlBlock);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound (
        ICompound compound, 
        IMatchResult currBs,
        IMatchContext ctxt)
      {
        var currBsSpecific = currBs;
        
        if (compound is OraTriggeredBlockStatement)
        {
          var asOraTriggeredBlockStatement = ((OraTriggeredBlockStatement)compound);
          
          // Several label-sequence alternatives can be produced, and each one is tried against the
          // PlSqlBlock in turn.
          foreach(var currBsPropLabels in
            this.LabelsPropMatcher.MultiMatch(
              0, asOraTriggeredBlockStatement.Labels, currBsSpecific, ctxt))
          {
            currBsSpecific = currBsPropLabels;
            foreach(var currBsPropPlSqlBlock in
              this.PlSqlBlockPropMatcher.MultiMatchCompound(
                asOraTriggeredBlockStatement.PlSqlBlock, currBsSpecific, ctxt))
            {
              currBsSpecific = currBsPropPlSqlBlock;
            
              yield return currBsSpecific;
            }
          }
          
        }
      }
      
      /// <summary>
      /// Writes the labelled Labels and PlSqlBlock patterns joined by "&amp;" inside the type
      /// clause.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraTriggeredBlockStatement _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append(@"@`_.Labels` :"); LabelsPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append(@"@`_.PlSqlBlock` :"); PlSqlBlockPropMatcher.GenerateMatchinePattern(builder); 
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    public partial class OraTriggerEditionClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// The only property matcher; ForwardReverse is compared as an atom.
      /// </summary>
      IMatcher ForwardReversePropMatcher;
      
      public OraTriggerEditionClauseMatcher(
        IMatcher ForwardReversePropMatcher)
      {
        this.ForwardReversePropMatcher = ForwardReversePropMatcher;
      }
      
      /// <summary>
      /// Succeeds only for an OraTriggerEditionClause whose ForwardReverse passes the child
      /// matcher; any other node type gives Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is OraTriggerEditionClause)
        {
          var asOraTriggerEditionClause = ((OraTriggerEditionClause)compound);
          
          IMatchResult res = new MatchResult(true);
          IMatchResult resPartial;
          
          // MatchAtom is used because ForwardReverse is an atomic value; its failing result is
          // returned unchanged.
          resPartial = this.ForwardReversePropMatcher.MatchAtom(
            asOraTriggerEditionClause.ForwardReverse);
          if(!resPartial.Success)
          {
            return resPartial;
          }else
          {
            res = res.Combine(resPartial);
          }
          
          
          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }
    }
  }
}
