/*
 * Matchers in this part of MatcherProcessor each test whether an AST node is one particular T-SQL
 * node type, then delegate each of its properties to a sub-matcher supplied through the
 * constructor. Match gives one combined result and stops at the first failing property.
 * MultiMatchCompound streams every binding state that extends the incoming one, nesting one loop
 * per property so each later property is matched against each state an earlier one produced.
 * GenerateMatchinePattern writes a textual pattern of the form "(Type _: ((@`_.Prop` :sub)&...))",
 * with each sub-pattern emitted by the matching property matcher.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
  using ICompound = Zenletia.Common.AST.ICompound;

  using Terminal = Zenletia.Common.AST.Atom;

  using MatchResult = Zenletia.Common.Tools.Matching.MatchResult;

  using BaseMatcherProcessor = Zenletia.Common.Tools.Matching.BaseMatcherProcessor;

  using BaseTypeMatcher = Zenletia.Common.Tools.Matching.BaseTypeMatcher;




  using IMatcher = Zenletia.Common.Tools.Matching.IMatcher;


  using OptionMatcher = Zenletia.Common.Tools.Matching.OptionMatcher;

  using IMatchResult = Zenletia.Common.Tools.Matching.IMatchResult;


  using IMatchContext = Zenletia.Common.Tools.Matching.IMatchContext;

  using MatchContext = Zenletia.Common.Tools.Matching.MatchContext;


  using Zenletia.Common.Tools.Transform;


  public abstract partial class MatcherProcessor 
    : BaseMatcherProcessor
  {

    #region Matchers
    #region Type Matchers

    #region AST
    #region Common
    public partial class TSqlResultSetsDefinitionTypeMatcher 
      : BaseTypeMatcher
    {
      /// <summary>
      /// Writes "(TSqlResultSetsDefinitionType _: ((@`_.Aas` :A)&amp;(@`_.Name` :N)))", where A and
      /// N are what the Aas and Name property matchers append; "&amp;" joins the two property
      /// clauses, and the appends must stay in this order for the parentheses to balance.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlResultSetsDefinitionType _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Aas` :");
        AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlResultSetsNone nodes, whose only checked property is the optional Aas atom.
    /// </summary>
    public class TSqlResultSetsNoneMatcher 
      : BaseTypeMatcher
    {
      /// <summary>
      /// Carries both whether an Aas pattern was given (Specified) and the matcher for it
      /// (Matcher).
      /// </summary>
      private OptionMatcher AasPropMatcher;

      public TSqlResultSetsNoneMatcher(
        OptionMatcher AasPropMatcher)
      {
        this.AasPropMatcher = AasPropMatcher;
      }

      /// <summary>
      /// Starts from a successful empty result and folds in the Aas check; a node of any other type
      /// fails outright.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlResultSetsNone)
        {
          IMatchResult singleResult;
          TSqlResultSetsNone node = (TSqlResultSetsNone)compound;
          result = new MatchResult(true);
          // Optional-property rule: when both the node value and the pattern are present the inner
          // matcher decides; when both are absent it succeeds; when only one side is present it
          // fails. For example, a node without Aas against a pattern that specifies Aas reaches
          // the Fail branch.
          if (node.Aas.HasValue && AasPropMatcher.Specified)
          {
            singleResult = AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
          }
          else
          if (!node.Aas.HasValue && !AasPropMatcher.Specified)
          {
            singleResult = new MatchResult(true);
          }
          else
          {
            // Exactly one of value and pattern is present, so the shapes disagree.
            singleResult = MatchResult.Fail;
          }
          // Returns the failing result itself rather than Fail, so whatever the inner matcher
          // reported is passed up unchanged.
          if (!singleResult.Success)
          {
            return singleResult;
          }
          // Merges the property result into the running result that began as MatchResult(true).
          result = result.Combine(singleResult);
        }
        else
        {
          // The compound is not a TSqlResultSetsNone, so no property is inspected.
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// Yields each binding state that extends currBs for this node; a node of another type yields
      /// nothing, because no branch runs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlResultSetsNone)
        {
          TSqlResultSetsNone node = (TSqlResultSetsNone)compound;
          if (node.Aas.HasValue && AasPropMatcher.Specified)
          {
            // Each state the Aas matcher produces from currBs is yielded in turn, so one node can
            // give several alternative bindings.
            foreach (IMatchResult _localBs in AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, _currBs, ctxt))
            {
              _currBs = _localBs;
              yield return _currBs;
            }
          }
          else
          if (node.Aas.HasValue || AasPropMatcher.Specified)
          {
            // Same shape mismatch as the Fail branch in Match: the sequence ends with no results.
            yield break;
          }
          else
          {
            // Both sides absent, so the incoming state passes through unchanged as the only
            // result.
            foreach (IMatchResult _localBs in MatchResult.SingleElementSequence(_currBs))
            {
              _currBs = _localBs;
              yield return _currBs;
            }
          }
        }
      }

      /// <summary>
      /// Appends "(TSqlResultSetsNone _: ((@`_.Aas` :X)))", where X is written by the option
      /// matcher.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlResultSetsNone _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Aas` :");
        AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Same logic as the TSqlResultSetsNone matcher, applied to TSqlResultSetsUndefined nodes and
    /// their optional Aas atom.
    /// </summary>
    public class TSqlResultSetsUndefinedMatcher 
      : BaseTypeMatcher
    {
      private OptionMatcher AasPropMatcher;

      public TSqlResultSetsUndefinedMatcher(
        OptionMatcher AasPropMatcher)
      {
        this.AasPropMatcher = AasPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlResultSetsUndefined)
        {
          IMatchResult singleResult;
          TSqlResultSetsUndefined node = (TSqlResultSetsUndefined)compound;
          result = new MatchResult(true);
          // Both present delegates, both absent succeeds, and a mismatch fails, exactly as in the
          // None matcher.
          if (node.Aas.HasValue && AasPropMatcher.Specified)
          {
            singleResult = AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
          }
          else
          if (!node.Aas.HasValue && !AasPropMatcher.Specified)
          {
            singleResult = new MatchResult(true);
          }
          else
          {
            singleResult = MatchResult.Fail;
          }
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// A node of another type yields an empty sequence; a shape mismatch on Aas ends the sequence
      /// through yield break.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlResultSetsUndefined)
        {
          TSqlResultSetsUndefined node = (TSqlResultSetsUndefined)compound;
          if (node.Aas.HasValue && AasPropMatcher.Specified)
          {
            foreach (IMatchResult _localBs in AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, _currBs, ctxt))
            {
              _currBs = _localBs;
              yield return _currBs;
            }
          }
          else
          if (node.Aas.HasValue || AasPropMatcher.Specified)
          {
            yield break;
          }
          else
          {
            foreach (IMatchResult _localBs in MatchResult.SingleElementSequence(_currBs))
            {
              _currBs = _localBs;
              yield return _currBs;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlResultSetsUndefined _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Aas` :");
        AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlWithExecuteClause nodes by handing their ExecuteOption list to a sequence
    /// matcher.
    /// </summary>
    public class TSqlWithExecuteClauseMatcher 
      : BaseTypeMatcher
    {
      private ISeqMatcher<TSqlExecuteWithOption> ExecuteOptionPropMatcher;

      public TSqlWithExecuteClauseMatcher(
        ISeqMatcher<TSqlExecuteWithOption> ExecuteOptionPropMatcher)
      {
        this.ExecuteOptionPropMatcher = ExecuteOptionPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlWithExecuteClause)
        {
          IMatchResult singleResult;
          TSqlWithExecuteClause node = (TSqlWithExecuteClause)compound;
          result = new MatchResult(true);
          // The sequence matcher gets 0 together with the whole ExecuteOption list; its result
          // decides the match, since this is the only property.
          singleResult = ExecuteOptionPropMatcher.Match(0, node.ExecuteOption);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlWithExecuteClause)
        {
          TSqlWithExecuteClause node = (TSqlWithExecuteClause)compound;
          // Every binding state the sequence matcher finds for the list is yielded, each one
          // extending currBs.
          foreach (IMatchResult _localBs in ExecuteOptionPropMatcher.MultiMatch(0, node.ExecuteOption, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }

      /// <summary>
      /// Appends "(TSqlWithExecuteClause _: ((@`_.ExecuteOption` :S)))", where S comes from the
      /// sequence matcher.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlWithExecuteClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExecuteOption` :");
        ExecuteOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    #endregion
    #region Named Compounds

    /// <summary>
    /// Matches TSqlAtNameExpr nodes on their Name, which is checked as an atom.
    /// </summary>
    public class TSqlAtNameExprMatcher 
      : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;

      public TSqlAtNameExprMatcher(
        IMatcher NamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlAtNameExpr)
        {
          IMatchResult singleResult;
          TSqlAtNameExpr node = (TSqlAtNameExpr)compound;
          result = new MatchResult(true);
          // Name is a leaf value, so MatchAtom is used here rather than MatchCompound.
          singleResult = NamePropMatcher.MatchAtom(node.Name);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlAtNameExpr)
        {
          TSqlAtNameExpr node = (TSqlAtNameExpr)compound;
          // Yields each state the name matcher produces; a node of another type yields none.
          foreach (IMatchResult _localBs in NamePropMatcher.MultiMatchAtom(node.Name, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlAtNameExpr _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsAllColumns nodes on type alone, because no property is checked.
    /// </summary>
    public class TSqlContainsAllColumnsMatcher 
      : BaseTypeMatcher
    {
      public TSqlContainsAllColumnsMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsAllColumns)
        {
          TSqlContainsAllColumns node = (TSqlContainsAllColumns)compound;
          result = new MatchResult(true);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsAllColumns)
        {
          TSqlContainsAllColumns node = (TSqlContainsAllColumns)compound;
          // No property can add bindings, so the incoming state is the single result.
          yield return _currBs;
        }
        else
        {
          // Any other node type gives an empty sequence.
          yield break;
        }
      }

      /// <summary>
      /// With no properties the pattern is only "(TSqlContainsAllColumns _)", with no ": ("
      /// section.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsAllColumns _");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsColumn nodes by matching their Column as a compound sub-tree.
    /// </summary>
    public class TSqlContainsColumnMatcher 
      : BaseTypeMatcher
    {
      private IMatcher ColumnPropMatcher;

      public TSqlContainsColumnMatcher(
        IMatcher ColumnPropMatcher)
      {
        this.ColumnPropMatcher = ColumnPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsColumn)
        {
          IMatchResult singleResult;
          TSqlContainsColumn node = (TSqlContainsColumn)compound;
          result = new MatchResult(true);
          // Column is a node, not a leaf, so it goes through MatchCompound.
          singleResult = ColumnPropMatcher.MatchCompound(node.Column);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsColumn)
        {
          TSqlContainsColumn node = (TSqlContainsColumn)compound;
          // Streams each state the column matcher derives from currBs.
          foreach (IMatchResult _localBs in ColumnPropMatcher.MultiMatchCompound(node.Column, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsColumn _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Column` :");
        ColumnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsColumnList nodes by handing their Columns list of SqlName to a sequence
    /// matcher.
    /// </summary>
    public class TSqlContainsColumnListMatcher 
      : BaseTypeMatcher
    {
      private ISeqMatcher<SqlName> ColumnsPropMatcher;

      public TSqlContainsColumnListMatcher(
        ISeqMatcher<SqlName> ColumnsPropMatcher)
      {
        this.ColumnsPropMatcher = ColumnsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsColumnList)
        {
          IMatchResult singleResult;
          TSqlContainsColumnList node = (TSqlContainsColumnList)compound;
          result = new MatchResult(true);
          // Like the execute-clause matcher, this passes 0 and the whole Columns list, and the
          // sequence result alone decides the match.
          singleResult = ColumnsPropMatcher.Match(0, node.Columns);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsColumnList)
        {
          TSqlContainsColumnList node = (TSqlContainsColumnList)compound;
          // Each binding the sequence matcher finds over Columns is yielded in turn.
          foreach (IMatchResult _localBs in ColumnsPropMatcher.MultiMatch(0, node.Columns, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsColumnList _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Columns` :");
        ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsLanguage nodes on their Term, checked as a compound.
    /// </summary>
    public class TSqlContainsLanguageMatcher 
      : BaseTypeMatcher
    {
      private IMatcher TermPropMatcher;

      public TSqlContainsLanguageMatcher(
        IMatcher TermPropMatcher)
      {
        this.TermPropMatcher = TermPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsLanguage)
        {
          IMatchResult singleResult;
          TSqlContainsLanguage node = (TSqlContainsLanguage)compound;
          result = new MatchResult(true);
          // Term is matched through MatchCompound, so the sub-matcher must accept a node.
          singleResult = TermPropMatcher.MatchCompound(node.Term);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsLanguage)
        {
          TSqlContainsLanguage node = (TSqlContainsLanguage)compound;
          // Yields each state the term matcher derives from currBs.
          foreach (IMatchResult _localBs in TermPropMatcher.MultiMatchCompound(node.Term, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }

      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsLanguage _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Term` :");
        TermPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsPredicate nodes on Columns, SearchCondition and an optional Language,
    /// checked in that order.
    /// </summary>
    public class TSqlContainsPredicateMatcher 
      : BaseTypeMatcher
    {
      private IMatcher ColumnsPropMatcher;

      private IMatcher SearchConditionPropMatcher;

      /// <summary>
      /// Language is optional, so its matcher records both whether a pattern was given and how to
      /// match it.
      /// </summary>
      private OptionMatcher LanguagePropMatcher;

      public TSqlContainsPredicateMatcher(
        IMatcher ColumnsPropMatcher,
        IMatcher SearchConditionPropMatcher,
        OptionMatcher LanguagePropMatcher)
      {
        this.ColumnsPropMatcher = ColumnsPropMatcher;
        this.SearchConditionPropMatcher = SearchConditionPropMatcher;
        this.LanguagePropMatcher = LanguagePropMatcher;
      }

      /// <summary>
      /// Checks Columns, then SearchCondition, then Language, returning at the first failure so
      /// later properties are skipped; only when all three succeed does the combined result cover
      /// them all.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsPredicate)
        {
          IMatchResult singleResult;
          TSqlContainsPredicate node = (TSqlContainsPredicate)compound;
          result = new MatchResult(true);
          // Columns is matched as a compound sub-tree.
          singleResult = ColumnsPropMatcher.MatchCompound(node.Columns);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
          // Runs only after Columns succeeded; its result is merged on top of the Columns result.
          singleResult = SearchConditionPropMatcher.MatchCompound(node.SearchCondition);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
          // Same optional-property rule as Aas elsewhere, except that the Language value is a
          // compound and goes through MatchCompound.
          if (node.Language.HasValue && LanguagePropMatcher.Specified)
          {
            singleResult = LanguagePropMatcher.Matcher.MatchCompound(node.Language.Value);
          }
          else
          if (!node.Language.HasValue && !LanguagePropMatcher.Specified)
          {
            singleResult = new MatchResult(true);
          }
          else
          {
            singleResult = MatchResult.Fail;
          }
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// Nested loops form every combination: each Columns state feeds the SearchCondition matcher,
      /// and each resulting state feeds the Language check. With 2 Columns states and 3
      /// SearchCondition states, up to 6 results reach the Language step.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsPredicate)
        {
          TSqlContainsPredicate node = (TSqlContainsPredicate)compound;
          foreach (IMatchResult _currBs1 in ColumnsPropMatcher.MultiMatchCompound(node.Columns, _currBs, ctxt))
          {
            _currBs = _currBs1;
            // The SearchCondition enumeration starts from the state just taken from the Columns
            // loop, so bindings from Columns are visible to it.
            foreach (IMatchResult _currBs2 in SearchConditionPropMatcher.MultiMatchCompound(node.SearchCondition, _currBs, ctxt))
            {
              _currBs = _currBs2;
              if (node.Language.HasValue && LanguagePropMatcher.Specified)
              {
                foreach (IMatchResult _localBs in LanguagePropMatcher.Matcher.MultiMatchCompound(node.Language.Value, _currBs, ctxt))
                {
                  _currBs = _localBs;
                  yield return _currBs;
                }
              }
              else
              if (node.Language.HasValue || LanguagePropMatcher.Specified)
              {
                // A Language shape mismatch ends the whole enumeration, outer loops included. The
                // condition does not depend on the loop states, so this happens at the first inner
                // step, before anything is yielded.
                yield break;
              }
              else
              {
                // Language absent on both sides, so the state from the two earlier properties is
                // yielded as it is.
                foreach (IMatchResult _localBs in MatchResult.SingleElementSequence(_currBs))
                {
                  _currBs = _localBs;
                  yield return _currBs;
                }
              }
            }
          }
        }
      }

      /// <summary>
      /// Appends "(TSqlContainsPredicate _: ((@`_.Columns` :C)&amp;(@`_.SearchCondition`
      /// :S)&amp;(@`_.Language` :L)))", with "&amp;" joining the three property clauses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsPredicate _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Columns` :");
        ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SearchCondition` :");
        SearchConditionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Language` :");
        LanguagePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TSqlContainsProperty nodes on Column and PropertyName, both checked as compounds.
    /// </summary>
    public class TSqlContainsPropertyMatcher 
      : BaseTypeMatcher
    {
      private IMatcher ColumnPropMatcher;

      private IMatcher PropertyNamePropMatcher;

      public TSqlContainsPropertyMatcher(
        IMatcher ColumnPropMatcher,
        IMatcher PropertyNamePropMatcher)
      {
        this.ColumnPropMatcher = ColumnPropMatcher;
        this.PropertyNamePropMatcher = PropertyNamePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlContainsProperty)
        {
          IMatchResult singleResult;
          TSqlContainsProperty node = (TSqlContainsProperty)compound;
          result = new MatchResult(true);
          singleResult = ColumnPropMatcher.MatchCompound(node.Column);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
          // Reached only when Column matched; a PropertyName failure is returned as it is.
          singleResult = PropertyNamePropMatcher.MatchCompound(node.PropertyName);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlContainsProperty)
        {
          TSqlContainsProperty node = (TSqlContainsProperty)compound;
          // For each Column state, every PropertyName state derived from it is yielded, giving all
          // pairwise combinations.
          foreach (IMatchResult _currBs1 in ColumnPropMatcher.MultiMatchCompound(node.Column, _currBs, ctxt))
          {
            _currBs = _currBs1;
            foreach (IMatchResult _localBs in PropertyNamePropMatcher.MultiMatchCompound(node.PropertyName, _currBs, ctxt))
            {
              _currBs = _localBs;
              yield return _currBs;
            }
          }
        }
      }

      /// <summary>
      /// Appends "(TSqlContainsProperty _: ((@`_.Column` :C)&amp;(@`_.PropertyName` :P)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlContainsProperty _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Column` :");
        ColumnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.PropertyName` :");
        PropertyNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class TSqlDotSingleNameExprMatcher 
      : BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the Name atom of TSqlDotSingleNameExpr nodes, set once by the constructor.
      /// </summary>
      private IMatcher NamePropMatcher;

      public TSqlDotSingleNameExprMatcher(
        IMatcher NamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
      }

      /// <summary>
      /// Succeeds only for a TSqlDotSingleNameExpr whose Name atom satisfies the name matcher; any
      /// other type fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TSqlDotSingleNameExpr)
        {
          IMatchResult singleResult;
          TSqlDotSingleNameExpr node = (TSqlDotSingleNameExpr)compound;
          result = new MatchResult(true);
          singleResult = NamePropMatcher.MatchAtom(node.Name);
          if (!singleResult.Success)
          {
            return singleResult;
          }
          result = result.Combine(singleResult);
        }
        else
        {
          result = MatchResult.Fail;
        }
        return result;
      }

      /// <summary>
      /// Yields each state the name matcher derives from currBs; a node of another type yields
      /// none.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult _currBs = currBs;
        if (compound is TSqlDotSingleNameExpr)
        {
          TSqlDotSingleNameExpr node = (TSqlDotSingleNameExpr)compound;
          foreach (IMatchResult _localBs in NamePropMatcher.MultiMatchAtom(node.Name, _currBs, ctxt))
          {
            _currBs = _localBs;
            yield return _currBs;
          }
        }
      }
    }
    #endregion
    #endregion
    #endregion
    #endregion
  }
}
