/*
 * Matchers here test Oracle SQL syntax-tree nodes against a pattern, with one matcher class per
 * node type. Each matcher holds sub-matchers for the node's properties. Match does one yes/no pass
 * that combines the property results and stops at the first failure. MultiMatchCompound lazily
 * lists every solution by nesting one loop per property, and each loop passes the solution built
 * so far into the next property's matcher. GenerateMatchinePattern writes the same structure as
 * pattern text. Optional properties go through an OptionMatcher: a clause present on both sides is
 * delegated, a clause absent on both sides succeeds, and a mismatch fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Matching;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using System.ComponentModel.Composition;
  using Miberia.AnsiSql.AST.AMG;
  
  public abstract partial class MatcherProcessor: BaseMatcherProcessor
  {
    public partial class OraCastMultisetMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Lists every way the left punctuator, subquery and right punctuator match, nested in that
      /// order. Each inner matcher starts from the solution produced by the level outside it, so
      /// one yielded result carries bindings from all three properties. A node of another type
      /// yields an empty sequence rather than a failure result.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Each loop level reassigns this before passing it inward. Every outer iteration resets it
        // from its own loop variable, so an overwrite made by a deeper level does not carry into
        // the next sibling attempt.
        var priorBestSolution = currBs;
        if (compound is OraCastMultiset)
        {
          var castedNode = (OraCastMultiset)compound;
      
          foreach (var sol0 in this.LeftPunctuatorPropMatcher.MultiMatchCompound(castedNode.LeftPunctuator, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            foreach (var sol1 in this.SubQueryPropMatcher.MultiMatchCompound(castedNode.SubQuery, priorBestSolution, ctxt))
            {
              priorBestSolution = sol1;
              foreach (var sol2 in this.RightPunctuatorPropMatcher.MultiMatchCompound(castedNode.RightPunctuator, priorBestSolution, ctxt))
              {
                priorBestSolution = sol2;
                // Results are produced lazily. A caller that stops after the first result leaves
                // the remaining combinations unexplored.
                yield return priorBestSolution;
          
              }
            }
          }
        }
      }
      
      /// <summary>
      /// Writes the pattern text for this node type. With sub-patterns L, S and R the output is
      /// "(OraCastMultiset _: ((@`_.LeftPunctuator` :L)&amp;(@`_.SubQuery`
      /// :S)&amp;(@`_.RightPunctuator` :R)))", with properties joined by "&amp;" in the same order
      /// MultiMatchCompound visits them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraCastMultiset _");
        builder.Append(": (");
        builder.Append("(");
        // Each property is labelled with a backtick path rooted at the "_" binder named just
        // above, so the sub-pattern that follows is tied to that property of the node.
        builder.Append("@`_.LeftPunctuator` :");
        this.LeftPunctuatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SubQuery` :");
        this.SubQueryPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RightPunctuator` :");
        this.RightPunctuatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Closes the property group and then the outer group opened first. These closing appends
        // must stay balanced with the opening ones if a property is added or removed.
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches an extract-field node whose only checked property is an atom. That property goes
    /// through the atom variants MatchAtom and MultiMatchAtom rather than the compound ones.
    /// </summary>
    public class OraExtractAbbrRegionFieldKeywordMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the atom property. It is supplied through the constructor and used by all
      /// three methods.
      /// </summary>
      IMatcher TimezoneAbbrRegionPropMatcher;
    
      public OraExtractAbbrRegionFieldKeywordMatcher(IMatcher TimezoneAbbrRegionPropMatcher)
      {
        this.TimezoneAbbrRegionPropMatcher = TimezoneAbbrRegionPropMatcher; ;
      }
    
      /// <summary>
      /// Starts from a success result and tests the one property. If the property fails, the
      /// sub-matcher's own failing result is returned unchanged, so the caller sees that specific
      /// failure. Any other node type gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraExtractAbbrRegionFieldKeyword)
        {
          var castedNode = (OraExtractAbbrRegionFieldKeyword)compound;
      
          // Seeding with a plain success gives Combine a starting value. When no property fails,
          // the return value is this seed combined with each property's result.
          result = new MatchResult(true);
          var solTimezoneAbbrRegionPropMatcher = this.TimezoneAbbrRegionPropMatcher.MatchAtom(castedNode.TimezoneAbbrRegion);
          if (!solTimezoneAbbrRegionPropMatcher.Success)
          {
            return solTimezoneAbbrRegionPropMatcher;
      
          }
          result = result.Combine(solTimezoneAbbrRegionPropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraExtractAbbrRegionFieldKeyword)
        {
          var castedNode = (OraExtractAbbrRegionFieldKeyword)compound;
      
          // Each solution from the atom matcher is passed straight through. The number of results
          // equals the number the sub-matcher yields, which is zero if it finds none.
          foreach (var sol0 in this.TimezoneAbbrRegionPropMatcher.MultiMatchAtom(castedNode.TimezoneAbbrRegion, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            yield return priorBestSolution;
      
          }
        }
      }
      
      /// <summary>
      /// With a sub-pattern T, this writes "(OraExtractAbbrRegionFieldKeyword _:
      /// ((@`_.TimezoneAbbrRegion` :T)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraExtractAbbrRegionFieldKeyword _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TimezoneAbbrRegion` :");
        this.TimezoneAbbrRegionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches a first/last aggregate node with three required properties and one optional
    /// over-partition clause. The properties are checked in declaration order in Match,
    /// MultiMatchCompound and the pattern text.
    /// </summary>
    public class OraFirstOrLastFunctionMatcher : BaseTypeMatcher
    {
      IMatcher AggregateGeneralFunctionPropMatcher;
      IMatcher KeywordPropMatcher;
      IMatcher OrderByPropMatcher;
      /// <summary>
      /// The optional clause's matcher. Specified says whether the pattern expects the clause.
      /// Matcher is consulted only when both the node and the pattern have it.
      /// </summary>
      OptionMatcher OverPartitionClausePropMatcher;
    
      public OraFirstOrLastFunctionMatcher(IMatcher AggregateGeneralFunctionPropMatcher, IMatcher KeywordPropMatcher, IMatcher OrderByPropMatcher, OptionMatcher OverPartitionClausePropMatcher)
      {
        this.AggregateGeneralFunctionPropMatcher = AggregateGeneralFunctionPropMatcher; ;
        this.KeywordPropMatcher = KeywordPropMatcher; ;
        this.OrderByPropMatcher = OrderByPropMatcher; ;
        this.OverPartitionClausePropMatcher = OverPartitionClausePropMatcher; ;
      }
    
      /// <summary>
      /// Properties are tested one after another, and the method returns at the first failure. A
      /// failing aggregate, for example, means the keyword, ORDER BY and OVER matchers are never
      /// run.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraFirstOrLastFunction)
        {
          var castedNode = (OraFirstOrLastFunction)compound;
      
          result = new MatchResult(true);
          // The aggregate and ORDER BY are matched as compounds, while the keyword between them is
          // matched as an atom.
          var solAggregateGeneralFunctionPropMatcher = this.AggregateGeneralFunctionPropMatcher.MatchCompound(castedNode.AggregateGeneralFunction);
          if (!solAggregateGeneralFunctionPropMatcher.Success)
          {
            return solAggregateGeneralFunctionPropMatcher;
      
          }
          result = result.Combine(solAggregateGeneralFunctionPropMatcher);
          var solKeywordPropMatcher = this.KeywordPropMatcher.MatchAtom(castedNode.Keyword);
          if (!solKeywordPropMatcher.Success)
          {
            return solKeywordPropMatcher;
      
          }
          result = result.Combine(solKeywordPropMatcher);
          var solOrderByPropMatcher = this.OrderByPropMatcher.MatchCompound(castedNode.OrderBy);
          if (!solOrderByPropMatcher.Success)
          {
            return solOrderByPropMatcher;
      
          }
          result = result.Combine(solOrderByPropMatcher);
          var solOverPartitionClausePropMatcher = (IMatchResult)null;
          // Three-way rule for the optional clause. If the node has it and the pattern specifies
          // it, the sub-matcher decides. If both lack it, the step succeeds with no bindings. If
          // exactly one side has it, the step fails. A node without an OVER clause checked against
          // a pattern that specifies one therefore returns Fail here.
          if (castedNode.OverPartitionClause.HasValue && OverPartitionClausePropMatcher.Specified)
          {
            solOverPartitionClausePropMatcher = OverPartitionClausePropMatcher.Matcher.MatchCompound(castedNode.OverPartitionClause.Value);
          }
          else if (!castedNode.OverPartitionClause.HasValue && !OverPartitionClausePropMatcher.Specified)
          {
            solOverPartitionClausePropMatcher = new MatchResult(true);
          }
          else
          {
            solOverPartitionClausePropMatcher = MatchResult.Fail;
          }
          if (!solOverPartitionClausePropMatcher.Success)
          {
            return solOverPartitionClausePropMatcher;
      
          }
          result = result.Combine(solOverPartitionClausePropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Nests one loop per property in the same order as Match. If the keyword matcher yields 2
      /// solutions and ORDER BY yields 3 for each, up to 6 results come out, each built on the
      /// chain of solutions before it.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraFirstOrLastFunction)
        {
          var castedNode = (OraFirstOrLastFunction)compound;
      
          foreach (var sol0 in this.AggregateGeneralFunctionPropMatcher.MultiMatchCompound(castedNode.AggregateGeneralFunction, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            foreach (var sol1 in this.KeywordPropMatcher.MultiMatchAtom(castedNode.Keyword, priorBestSolution, ctxt))
            {
              priorBestSolution = sol1;
              foreach (var sol2 in this.OrderByPropMatcher.MultiMatchCompound(castedNode.OrderBy, priorBestSolution, ctxt))
              {
                priorBestSolution = sol2;
                // Chooses the sequence of solutions for the optional clause using the same
                // three-way rule as Match. The chosen sequence is then consumed by the innermost
                // loop.
                var overPartitionClauseSolutions = (IEnumerable<IMatchResult>)null;
                if (castedNode.OverPartitionClause.HasValue && OverPartitionClausePropMatcher.Specified)
                {
                  overPartitionClauseSolutions = OverPartitionClausePropMatcher.Matcher.MultiMatchCompound(castedNode.OverPartitionClause.Value, priorBestSolution, ctxt);
                }
                else if (!castedNode.OverPartitionClause.HasValue && !OverPartitionClausePropMatcher.Specified)
                {
                  // When both sides lack the clause, it contributes exactly one pass-through
                  // solution, so the solution built so far is yielded unchanged.
                  overPartitionClauseSolutions = MatchResult.SingleElementSequence(priorBestSolution);
                }
                else
                {
                  // The presence test does not depend on the current solution, so a mismatch would
                  // repeat on every iteration. No result can have been yielded before this point,
                  // so ending the whole enumeration gives the same empty outcome as continuing.
                  yield break;
                }
                foreach (var sol3 in overPartitionClauseSolutions)
                {
                  priorBestSolution = sol3;
                  yield return priorBestSolution;
      
                }
              }
            }
          }
        }
      }
      
      /// <summary>
      /// Writes the pattern text in the same property order as the match methods. The optional
      /// clause is written last.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraFirstOrLastFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.AggregateGeneralFunction` :");
        this.AggregateGeneralFunctionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        this.KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderBy` :");
        this.OrderByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OverPartitionClause` :");
        // Called on the OptionMatcher wrapper itself, whereas Match and MultiMatchCompound
        // delegate through its Matcher property.
        this.OverPartitionClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches a general set-function node with two optional properties: the set quantifier after
    /// the keyword, and the analytic OVER clause after the value expression.
    /// </summary>
    public class OraGeneralSetFunctionMatcher : BaseTypeMatcher
    {
      IMatcher KeywordPropMatcher;
      OptionMatcher SetQuantifierPropMatcher;
      IMatcher ValueExpressionPropMatcher;
      OptionMatcher OverAnalyticClausePropMatcher;
    
      public OraGeneralSetFunctionMatcher(IMatcher KeywordPropMatcher, OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher, OptionMatcher OverAnalyticClausePropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher; ;
        this.SetQuantifierPropMatcher = SetQuantifierPropMatcher; ;
        this.ValueExpressionPropMatcher = ValueExpressionPropMatcher; ;
        this.OverAnalyticClausePropMatcher = OverAnalyticClausePropMatcher; ;
      }
    
      /// <summary>
      /// Checks the keyword, set quantifier, value expression and analytic clause in that order. It
      /// returns the first failing result.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraGeneralSetFunction)
        {
          var castedNode = (OraGeneralSetFunction)compound;
      
          result = new MatchResult(true);
          var solKeywordPropMatcher = this.KeywordPropMatcher.MatchAtom(castedNode.Keyword);
          if (!solKeywordPropMatcher.Success)
          {
            return solKeywordPropMatcher;
      
          }
          result = result.Combine(solKeywordPropMatcher);
          // The set quantifier follows the same present-on-both / absent-on-both / otherwise-fail
          // rule as every optional property in this file.
          var solSetQuantifierPropMatcher = (IMatchResult)null;
          if (castedNode.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
          {
            solSetQuantifierPropMatcher = SetQuantifierPropMatcher.Matcher.MatchCompound(castedNode.SetQuantifier.Value);
          }
          else if (!castedNode.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
          {
            solSetQuantifierPropMatcher = new MatchResult(true);
          }
          else
          {
            solSetQuantifierPropMatcher = MatchResult.Fail;
          }
          // A failure here can be MatchResult.Fail from the mismatch branch rather than a
          // sub-matcher's result.
          if (!solSetQuantifierPropMatcher.Success)
          {
            return solSetQuantifierPropMatcher;
      
          }
          result = result.Combine(solSetQuantifierPropMatcher);
          var solValueExpressionPropMatcher = this.ValueExpressionPropMatcher.MatchCompound(castedNode.ValueExpression);
          if (!solValueExpressionPropMatcher.Success)
          {
            return solValueExpressionPropMatcher;
      
          }
          result = result.Combine(solValueExpressionPropMatcher);
          var solOverAnalyticClausePropMatcher = (IMatchResult)null;
          if (castedNode.OverAnalyticClause.HasValue && OverAnalyticClausePropMatcher.Specified)
          {
            solOverAnalyticClausePropMatcher = OverAnalyticClausePropMatcher.Matcher.MatchCompound(castedNode.OverAnalyticClause.Value);
          }
          else if (!castedNode.OverAnalyticClause.HasValue && !OverAnalyticClausePropMatcher.Specified)
          {
            solOverAnalyticClausePropMatcher = new MatchResult(true);
          }
          else
          {
            solOverAnalyticClausePropMatcher = MatchResult.Fail;
          }
          if (!solOverAnalyticClausePropMatcher.Success)
          {
            return solOverAnalyticClausePropMatcher;
      
          }
          result = result.Combine(solOverAnalyticClausePropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraGeneralSetFunction)
        {
          var castedNode = (OraGeneralSetFunction)compound;
      
          // The two optional checks sit at different depths. The set-quantifier check runs once
          // per keyword solution, and the analytic-clause check runs once per value-expression
          // solution.
          foreach (var sol0 in this.KeywordPropMatcher.MultiMatchAtom(castedNode.Keyword, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            var setQuantifierSolutions = (IEnumerable<IMatchResult>)null;
            if (castedNode.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
            {
              setQuantifierSolutions = SetQuantifierPropMatcher.Matcher.MultiMatchCompound(castedNode.SetQuantifier.Value, priorBestSolution, ctxt);
            }
            else if (!castedNode.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
            {
              setQuantifierSolutions = MatchResult.SingleElementSequence(priorBestSolution);
            }
            else
            {
              // If the set quantifier's presence differs between node and pattern, nothing can
              // match. This exits before the value-expression matcher is ever enumerated.
              yield break;
            }
            foreach (var sol1 in setQuantifierSolutions)
            {
              priorBestSolution = sol1;
              foreach (var sol2 in this.ValueExpressionPropMatcher.MultiMatchCompound(castedNode.ValueExpression, priorBestSolution, ctxt))
              {
                priorBestSolution = sol2;
                var overAnalyticClauseSolutions = (IEnumerable<IMatchResult>)null;
                if (castedNode.OverAnalyticClause.HasValue && OverAnalyticClausePropMatcher.Specified)
                {
                  overAnalyticClauseSolutions = OverAnalyticClausePropMatcher.Matcher.MultiMatchCompound(castedNode.OverAnalyticClause.Value, priorBestSolution, ctxt);
                }
                else if (!castedNode.OverAnalyticClause.HasValue && !OverAnalyticClausePropMatcher.Specified)
                {
                  overAnalyticClauseSolutions = MatchResult.SingleElementSequence(priorBestSolution);
                }
                else
                {
                  // This check sits inside the value-expression loop, but every yield comes after
                  // it. A mismatch is therefore found before any result is produced, and stopping
                  // the whole enumeration loses nothing.
                  yield break;
                }
                // Each analytic-clause solution, or the single pass-through, completes one full
                // solution for the node.
                foreach (var sol3 in overAnalyticClauseSolutions)
                {
                  priorBestSolution = sol3;
                  yield return priorBestSolution;
      
                }
              }
            }
          }
        }
      }
      
      /// <summary>
      /// The property order in the pattern matches the order used by Match and MultiMatchCompound.
      /// Both optional properties are written through their OptionMatcher wrappers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraGeneralSetFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        this.KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SetQuantifier` :");
        this.SetQuantifierPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ValueExpression` :");
        this.ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OverAnalyticClause` :");
        this.OverAnalyticClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches a KEEP ... DENSE_RANK node made of an atom keyword, a required ORDER BY and an
    /// optional over-partition clause.
    /// </summary>
    public class OraKeepDenseRankMatcher : BaseTypeMatcher
    {
      IMatcher KeywordPropMatcher;
      IMatcher OrderByPropMatcher;
      OptionMatcher OverPartitionClausePropMatcher;
    
      public OraKeepDenseRankMatcher(IMatcher KeywordPropMatcher, IMatcher OrderByPropMatcher, OptionMatcher OverPartitionClausePropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher; ;
        this.OrderByPropMatcher = OrderByPropMatcher; ;
        this.OverPartitionClausePropMatcher = OverPartitionClausePropMatcher; ;
      }
    
      /// <summary>
      /// Tests the keyword as an atom and ORDER BY as a compound, then applies the optional-clause
      /// rule. It returns the first failure, and a node of another type gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraKeepDenseRank)
        {
          var castedNode = (OraKeepDenseRank)compound;
      
          result = new MatchResult(true);
          var solKeywordPropMatcher = this.KeywordPropMatcher.MatchAtom(castedNode.Keyword);
          if (!solKeywordPropMatcher.Success)
          {
            return solKeywordPropMatcher;
      
          }
          result = result.Combine(solKeywordPropMatcher);
          var solOrderByPropMatcher = this.OrderByPropMatcher.MatchCompound(castedNode.OrderBy);
          if (!solOrderByPropMatcher.Success)
          {
            return solOrderByPropMatcher;
      
          }
          result = result.Combine(solOrderByPropMatcher);
          var solOverPartitionClausePropMatcher = (IMatchResult)null;
          // The sub-matcher runs only when both node and pattern carry the clause. When both lack
          // it the step succeeds, and any disagreement fails.
          if (castedNode.OverPartitionClause.HasValue && OverPartitionClausePropMatcher.Specified)
          {
            solOverPartitionClausePropMatcher = OverPartitionClausePropMatcher.Matcher.MatchCompound(castedNode.OverPartitionClause.Value);
          }
          else if (!castedNode.OverPartitionClause.HasValue && !OverPartitionClausePropMatcher.Specified)
          {
            solOverPartitionClausePropMatcher = new MatchResult(true);
          }
          else
          {
            solOverPartitionClausePropMatcher = MatchResult.Fail;
          }
          if (!solOverPartitionClausePropMatcher.Success)
          {
            return solOverPartitionClausePropMatcher;
      
          }
          result = result.Combine(solOverPartitionClausePropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Two nested loops over the keyword and ORDER BY solutions feed the optional-clause step.
      /// Each complete combination is yielded once.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraKeepDenseRank)
        {
          var castedNode = (OraKeepDenseRank)compound;
      
          foreach (var sol0 in this.KeywordPropMatcher.MultiMatchAtom(castedNode.Keyword, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            foreach (var sol1 in this.OrderByPropMatcher.MultiMatchCompound(castedNode.OrderBy, priorBestSolution, ctxt))
            {
              priorBestSolution = sol1;
              var overPartitionClauseSolutions = (IEnumerable<IMatchResult>)null;
              if (castedNode.OverPartitionClause.HasValue && OverPartitionClausePropMatcher.Specified)
              {
                overPartitionClauseSolutions = OverPartitionClausePropMatcher.Matcher.MultiMatchCompound(castedNode.OverPartitionClause.Value, priorBestSolution, ctxt);
              }
              else if (!castedNode.OverPartitionClause.HasValue && !OverPartitionClausePropMatcher.Specified)
              {
                overPartitionClauseSolutions = MatchResult.SingleElementSequence(priorBestSolution);
              }
              else
              {
                // A presence mismatch is the same for every iteration and comes before any yield.
                // Ending the enumeration here produces an empty result for the node.
                yield break;
              }
              foreach (var sol2 in overPartitionClauseSolutions)
              {
                priorBestSolution = sol2;
                yield return priorBestSolution;
      
              }
            }
          }
        }
      }
      
      /// <summary>
      /// With sub-patterns K, O and P, this writes "(OraKeepDenseRank _: ((@`_.Keyword`
      /// :K)&amp;(@`_.OrderBy` :O)&amp;(@`_.OverPartitionClause` :P)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraKeepDenseRank _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        this.KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderBy` :");
        this.OrderByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OverPartitionClause` :");
        this.OverPartitionClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches an OVER clause node whose single required property is a window clause, matched as a
    /// compound.
    /// </summary>
    public class OraOverAvWindowClauseMatcher : BaseTypeMatcher
    {
      IMatcher WindowsClausePropMatcher;
    
      public OraOverAvWindowClauseMatcher(IMatcher WindowsClausePropMatcher)
      {
        this.WindowsClausePropMatcher = WindowsClausePropMatcher; ;
      }
    
      /// <summary>
      /// Succeeds exactly when the node has the right type and its window clause matches. The
      /// sub-matcher's failing result is returned as is.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraOverAvWindowClause)
        {
          var castedNode = (OraOverAvWindowClause)compound;
      
          result = new MatchResult(true);
          var solWindowsClausePropMatcher = this.WindowsClausePropMatcher.MatchCompound(castedNode.WindowsClause);
          if (!solWindowsClausePropMatcher.Success)
          {
            return solWindowsClausePropMatcher;
      
          }
          result = result.Combine(solWindowsClausePropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Passes each window-clause solution straight through. The result count equals the
      /// sub-matcher's, and a wrong node type yields none.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraOverAvWindowClause)
        {
          var castedNode = (OraOverAvWindowClause)compound;
      
          foreach (var sol0 in this.WindowsClausePropMatcher.MultiMatchCompound(castedNode.WindowsClause, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            yield return priorBestSolution;
      
          }
        }
      }
      
      /// <summary>
      /// With a sub-pattern W, this writes "(OraOverAvWindowClause _: ((@`_.WindowsClause` :W)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraOverAvWindowClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.WindowsClause` :");
        this.WindowsClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches a RATIO_TO_REPORT node with two required compound properties, the expression and the
    /// OVER clause. With no optional parts, there is no presence rule to apply.
    /// </summary>
    public class OraRatioToReportFunctionMatcher : BaseTypeMatcher
    {
      IMatcher ExprPropMatcher;
      IMatcher OverClausePropMatcher;
    
      public OraRatioToReportFunctionMatcher(IMatcher ExprPropMatcher, IMatcher OverClausePropMatcher)
      {
        this.ExprPropMatcher = ExprPropMatcher; ;
        this.OverClausePropMatcher = OverClausePropMatcher; ;
      }
    
      /// <summary>
      /// Checks the expression first and the OVER clause second. If the expression fails, the
      /// OVER-clause matcher is not run.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraRatioToReportFunction)
        {
          var castedNode = (OraRatioToReportFunction)compound;
      
          result = new MatchResult(true);
          var solExprPropMatcher = this.ExprPropMatcher.MatchCompound(castedNode.Expr);
          if (!solExprPropMatcher.Success)
          {
            return solExprPropMatcher;
      
          }
          result = result.Combine(solExprPropMatcher);
          var solOverClausePropMatcher = this.OverClausePropMatcher.MatchCompound(castedNode.OverClause);
          if (!solOverClausePropMatcher.Success)
          {
            return solOverClausePropMatcher;
      
          }
          result = result.Combine(solOverClausePropMatcher);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// For each expression solution, every OVER-clause solution built on it is yielded. For
      /// example, 2 expression solutions with 1 and 3 clause solutions respectively give 4 results
      /// in total.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraRatioToReportFunction)
        {
          var castedNode = (OraRatioToReportFunction)compound;
      
          foreach (var sol0 in this.ExprPropMatcher.MultiMatchCompound(castedNode.Expr, priorBestSolution, ctxt))
          {
            priorBestSolution = sol0;
            foreach (var sol1 in this.OverClausePropMatcher.MultiMatchCompound(castedNode.OverClause, priorBestSolution, ctxt))
            {
              priorBestSolution = sol1;
              yield return priorBestSolution;
      
            }
          }
        }
      }
      
      /// <summary>
      /// With sub-patterns E and Q, this writes "(OraRatioToReportFunction _: ((@`_.Expr`
      /// :E)&amp;(@`_.OverClause` :Q)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraRatioToReportFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        this.ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OverClause` :");
        this.OverClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

    /// <summary>
    /// Matches a SYSDATE node by its type alone. Its constructor takes no sub-matchers and no
    /// properties are checked.
    /// </summary>
    public class OraSysdateFunctionMatcher : BaseTypeMatcher
    {
    
      public OraSysdateFunctionMatcher()
      {
      }
    
      /// <summary>
      /// Any OraSysdateFunction gives a fresh success result with no property results combined in.
      /// Every other node type gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        var result = (IMatchResult)null;
        if (compound is OraSysdateFunction)
        {
          var castedNode = (OraSysdateFunction)compound;
      
          result = new MatchResult(true);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Yields the incoming solution exactly once and unchanged when the type matches, and an
      /// empty sequence otherwise. Enclosing matchers therefore continue with the bindings they
      /// already had.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var priorBestSolution = currBs;
        if (compound is OraSysdateFunction)
        {
          var castedNode = (OraSysdateFunction)compound;
      
          yield return priorBestSolution;
        }
      }
      
      /// <summary>
      /// Writes only "(OraSysdateFunction _)", with no property group, because there are no
      /// properties to constrain.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        /*MatcherMachine Start*/
        builder.Append("(");
        builder.Append("OraSysdateFunction _");
        builder.Append(")");
        /*MatcherMachine End*/
      }
    }

  }
}
