/*
 * Builds and runs structural matchers for four Cal SQL node kinds: ArrayDataType, Explain,
 * JsonValueFunction and Stat. A Prepare method casts a pattern node to its concrete type and
 * prepares a sub-matcher for each property. It then passes those sub-matchers to
 * ASTMatcherFactory, which returns the matching nested matcher class. Each matcher checks a
 * candidate node's type and runs its property sub-matchers in a fixed order. Match stops at the
 * first failure and otherwise combines the results. MultiMatchCompound threads the running result
 * through nested loops and yields every combination. GenerateMatchinePattern writes the same
 * structure back out as pattern text.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Cal.Sql.Ast.AMG
{
  [ExcludeFromCodeCoverage]
  public abstract class MatcherProcessor : BaseMatcherProcessor
  {
    /// <summary>
    /// The cast throws InvalidCastException when the compound is not a CalArrayDataType. The
    /// element-type sub-matcher is prepared first, so the new matcher receives a fully built child
    /// for its DataType property.
    /// </summary>
    public virtual IMatcher PrepareArrayDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      CalArrayDataType cxP = (CalArrayDataType)xP;
      return Factory.CreateCalArrayDataTypeMatcher(
        PrepareTypeMatcher(cxP.DataType, ctxt)
      );
    }


    /// <summary>
    /// Plan and For are optional values: when one has no value, null is passed to
    /// PrepareOptionTypeMatcher in place of an atom matcher.
    /// </summary>
    public virtual IMatcher PrepareExplainMatcher(ICompound xP, IPrepareContext ctxt)
    {
      CalExplain cxP = (CalExplain)xP;
      return Factory.CreateCalExplainMatcher(
        PrepareOptionTypeMatcher(false, cxP.Plan.HasValue ? PrepareAtomValueMatcher(cxP.Plan.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, cxP.For.HasValue ? PrepareAtomValueMatcher(cxP.For.Value, ctxt) : null),
        PrepareTypeMatcher(cxP.Statement, ctxt)
      );
    }


    /// <summary>
    /// All three properties are compound children, each prepared recursively and passed in
    /// JsonExpr, JsonPathExpr, ReturnType order, the order the matcher constructor expects.
    /// </summary>
    public virtual IMatcher PrepareJsonValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      CalJsonValueFunction cxP = (CalJsonValueFunction)xP;
      return Factory.CreateCalJsonValueFunctionMatcher(
        PrepareTypeMatcher(cxP.JsonExpr, ctxt),
        PrepareTypeMatcher(cxP.JsonPathExpr, ctxt),
        PrepareTypeMatcher(cxP.ReturnType, ctxt)
      );
    }


    public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
      CalStat cxP = (CalStat)xP;
      return Factory.CreateCalStatMatcher(
        PrepareTypeMatcher(cxP.Stat, ctxt)
      );
    }

    /// <summary>
    /// Public and assignable: every Prepare method creates its matcher through this instance, so
    /// assigning a subclass of ASTMatcherFactory changes which matcher objects get built.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    /// <summary>
    /// Fills the dispatch table indexed by CalConstants node codes, and those codes must be below
    /// the array length of 7. Only the four compound kinds get a prepare function here.
    /// </summary>
    public MatcherProcessor()
    {
      functions = new Func<ICompound, IPrepareContext, IMatcher>[7];
      functions[CalConstants.ArrayDataType] = PrepareArrayDataTypeMatcher;
      functions[CalConstants.Explain] = PrepareExplainMatcher;
      functions[CalConstants.JsonValueFunction] = PrepareJsonValueFunctionMatcher;
      functions[CalConstants.Stat] = PrepareStatMatcher;
    }

    /// <summary>
    /// Matches a CalArrayDataType node by handing its DataType child to the prepared sub-matcher.
    /// </summary>
    public class CalArrayDataTypeMatcher : BaseTypeMatcher
    {
      private IMatcher DataTypePropMatcher;

      public CalArrayDataTypeMatcher(IMatcher DataTypePropMatcher)
      {
        this.DataTypePropMatcher = DataTypePropMatcher;
      }

      /// <summary>
      /// A node of another type fails outright. Otherwise the child's result is returned unchanged
      /// when it fails, or combined into a fresh success when it passes.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is CalArrayDataType cxP)
        {
          IMatchResult res = new MatchResult(true);
          IMatchResult currResult;

          currResult = DataTypePropMatcher.MatchCompound(cxP.DataType);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Backtracking variant: each result the child matcher produces, starting from currBs, is
      /// yielded in turn. A node of the wrong type yields an empty sequence rather than a failure
      /// result.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currResult = currBs;
        
        if (compound is CalArrayDataType cxP)
        {

          foreach(var tmp1 in DataTypePropMatcher.MultiMatchCompound(cxP.DataType, currResult, ctxt))
          {
            currResult = tmp1;
            yield return currResult;
          }
          
        }
      }

      /// <summary>
      /// Writes a pattern such as (CalArrayDataType _: ((@`_.DataType` :X))), where X is the text
      /// appended by the child matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append($"CalArrayDataType _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.DataType` :");
        DataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }

    /// <summary>
    /// Matches a CalExplain node through two optional atom properties, Plan and For, plus the
    /// required Statement compound.
    /// </summary>
    public class CalExplainMatcher : BaseTypeMatcher
    {
      private OptionMatcher PlanPropMatcher;
      private OptionMatcher ForPropMatcher;
      private IMatcher StatementPropMatcher;

      public CalExplainMatcher(OptionMatcher PlanPropMatcher, OptionMatcher ForPropMatcher, IMatcher StatementPropMatcher)
      {
        this.PlanPropMatcher = PlanPropMatcher;
        this.ForPropMatcher = ForPropMatcher;
        this.StatementPropMatcher = StatementPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is CalExplain cxP)
        {
          IMatchResult res = new MatchResult(true);
          IMatchResult currResult;

          // An optional property passes only when presence agrees. A value with a specified
          // matcher is matched as an atom, and no value with an unspecified matcher succeeds
          // without binding anything. Either mismatch fails.
          if (cxP.Plan.HasValue && PlanPropMatcher.Specified)
            currResult = PlanPropMatcher.Matcher.MatchAtom(cxP.Plan.Value);
          else if (!cxP.Plan.HasValue && !PlanPropMatcher.Specified)
            currResult = new MatchResult(true);
          else
            currResult = MatchResult.Fail;
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          if (cxP.For.HasValue && ForPropMatcher.Specified)
            currResult = ForPropMatcher.Matcher.MatchAtom(cxP.For.Value);
          else if (!cxP.For.HasValue && !ForPropMatcher.Specified)
            currResult = new MatchResult(true);
          else
            currResult = MatchResult.Fail;
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          // Statement is checked last, so its bindings are combined after those of Plan and For.
          currResult = StatementPropMatcher.MatchCompound(cxP.Statement);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currResult = currBs;
        
        if (compound is CalExplain cxP)
        {

          IEnumerable<IMatchResult> tmp8;
          // Same presence rule as Match, but a mismatch ends the sequence with no results at all.
          if (cxP.Plan.HasValue && PlanPropMatcher.Specified)
            tmp8 = PlanPropMatcher.Matcher.MultiMatchAtom(cxP.Plan.Value, currResult, ctxt);
          else if (!cxP.Plan.HasValue && !PlanPropMatcher.Specified)
            tmp8 = MatchResult.SingleElementSequence(currResult);
          else
            yield break;

          // Each Plan result seeds For, and each For result seeds Statement, so the counts
          // multiply. For example, two Plan results, For absent on both sides and three Statement
          // results per state give six yielded results.
          foreach (var tmp9 in tmp8)
          {
            currResult = tmp9;

            IEnumerable<IMatchResult> tmp10;
            // A For mismatch breaks out of the Plan loop, which ends the whole sequence on the
            // first Plan result, since the For check does not depend on it.
            if (cxP.For.HasValue && ForPropMatcher.Specified)
              tmp10 = ForPropMatcher.Matcher.MultiMatchAtom(cxP.For.Value, currResult, ctxt);
            else if (!cxP.For.HasValue && !ForPropMatcher.Specified)
              tmp10 = MatchResult.SingleElementSequence(currResult);
            else
              break;

            foreach (var tmp12 in tmp10)
            {
              currResult = tmp12;

          foreach(var tmp11 in StatementPropMatcher.MultiMatchCompound(cxP.Statement, currResult, ctxt))
          {
            currResult = tmp11;
            yield return currResult;
          }
          
            }

          }

        }
      }

      /// <summary>
      /// The three properties are joined with &amp; inside the outer parentheses, in Plan, For,
      /// Statement order, and the option matchers append their own pattern text.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append($"CalExplain _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Plan` :");
        PlanPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.For` :");
        ForPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Statement` :");
        StatementPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }

    /// <summary>
    /// Matches a CalJsonValueFunction node through its three compound children.
    /// </summary>
    public class CalJsonValueFunctionMatcher : BaseTypeMatcher
    {
      private IMatcher JsonExprPropMatcher;
      private IMatcher JsonPathExprPropMatcher;
      private IMatcher ReturnTypePropMatcher;

      public CalJsonValueFunctionMatcher(IMatcher JsonExprPropMatcher, IMatcher JsonPathExprPropMatcher, IMatcher ReturnTypePropMatcher)
      {
        this.JsonExprPropMatcher = JsonExprPropMatcher;
        this.JsonPathExprPropMatcher = JsonPathExprPropMatcher;
        this.ReturnTypePropMatcher = ReturnTypePropMatcher;
      }

      /// <summary>
      /// Children are checked in JsonExpr, JsonPathExpr, ReturnType order. The first failing
      /// child's result is returned as is, so later children are not evaluated.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is CalJsonValueFunction cxP)
        {
          IMatchResult res = new MatchResult(true);
          IMatchResult currResult;

          currResult = JsonExprPropMatcher.MatchCompound(cxP.JsonExpr);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          currResult = JsonPathExprPropMatcher.MatchCompound(cxP.JsonPathExpr);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          currResult = ReturnTypePropMatcher.MatchCompound(cxP.ReturnType);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currResult = currBs;
        
        if (compound is CalJsonValueFunction cxP)
        {

          // Three nested loops thread the running result through the children. A ReturnType result
          // is yielded only for combinations where both earlier children matched.
          foreach(var tmp13 in JsonExprPropMatcher.MultiMatchCompound(cxP.JsonExpr, currResult, ctxt))
          {
            currResult = tmp13;

          foreach(var tmp14 in JsonPathExprPropMatcher.MultiMatchCompound(cxP.JsonPathExpr, currResult, ctxt))
          {
            currResult = tmp14;

          foreach(var tmp15 in ReturnTypePropMatcher.MultiMatchCompound(cxP.ReturnType, currResult, ctxt))
          {
            currResult = tmp15;
            yield return currResult;
          }
          
          }
          
          }
          
        }
      }

      /// <summary>
      /// Produces (CalJsonValueFunction _: ((@`_.JsonExpr` :A)&amp;(@`_.JsonPathExpr`
      /// :B)&amp;(@`_.ReturnType` :C))), with A, B and C appended by the child matchers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append($"CalJsonValueFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.JsonExpr` :");
        JsonExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.JsonPathExpr` :");
        JsonPathExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ReturnType` :");
        ReturnTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }

    /// <summary>
    /// Matches a CalStat node through its single Stat child, with the same fail-fast and
    /// backtracking structure as the array data type matcher.
    /// </summary>
    public class CalStatMatcher : BaseTypeMatcher
    {
      private IMatcher StatPropMatcher;

      public CalStatMatcher(IMatcher StatPropMatcher)
      {
        this.StatPropMatcher = StatPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is CalStat cxP)
        {
          IMatchResult res = new MatchResult(true);
          IMatchResult currResult;

          currResult = StatPropMatcher.MatchCompound(cxP.Stat);
          if (!currResult.Success)
            return currResult;
          res = res.Combine(currResult);

          return res;
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currResult = currBs;
        
        if (compound is CalStat cxP)
        {

          foreach(var tmp16 in StatPropMatcher.MultiMatchCompound(cxP.Stat, currResult, ctxt))
          {
            currResult = tmp16;
            yield return currResult;
          }
          
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append($"CalStat _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Stat` :");
        StatPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }

    }
  }

  /// <summary>
  /// Each create method constructs the corresponding nested matcher class. The methods are virtual,
  /// so a subclass can return other IMatcher objects, and MatcherProcessor reaches them through its
  /// Factory field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class ASTMatcherFactory
  {
    public virtual IMatcher CreateCalArrayDataTypeMatcher(IMatcher DataTypePropMatcher)
    {
      return new MatcherProcessor.CalArrayDataTypeMatcher(DataTypePropMatcher);
    }

    public virtual IMatcher CreateCalExplainMatcher(OptionMatcher PlanPropMatcher, OptionMatcher ForPropMatcher, IMatcher StatementPropMatcher)
    {
      return new MatcherProcessor.CalExplainMatcher(PlanPropMatcher, ForPropMatcher, StatementPropMatcher);
    }

    public virtual IMatcher CreateCalJsonValueFunctionMatcher(IMatcher JsonExprPropMatcher, IMatcher JsonPathExprPropMatcher, IMatcher ReturnTypePropMatcher)
    {
      return new MatcherProcessor.CalJsonValueFunctionMatcher(JsonExprPropMatcher, JsonPathExprPropMatcher, ReturnTypePropMatcher);
    }

    public virtual IMatcher CreateCalStatMatcher(IMatcher StatPropMatcher)
    {
      return new MatcherProcessor.CalStatMatcher(StatPropMatcher);
    }
  }


}
