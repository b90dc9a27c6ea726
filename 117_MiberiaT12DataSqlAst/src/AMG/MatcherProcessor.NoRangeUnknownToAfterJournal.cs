/*
 * Pattern matchers for a family of syntax-tree node types, one nested class per node type, each
 * testing the runtime type of a compound and then handing its properties to matchers supplied
 * through the constructor. Match gives one result: it starts from a success, merges in each
 * property's result in order and returns the first failing result unchanged. MultiMatchCompound
 * threads a running set of bindings through nested loops, so each result of one property matcher
 * seeds the next and every yielded value carries the bindings of all properties.
 * GenerateMatchinePattern writes a text form of the same pattern, with each property matcher
 * appending its own part. Properties that may be absent are wrapped in OptionMatcher, whose
 * Specified flag must agree with whether the node actually holds a value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class TdNoRangeUnknownMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Writes "(TdNoRangeUnknown _: ((@`_.NoRangeOrUnknow` :", then the property matcher's own
      /// text, then three closing parentheses that pair with the "(", ": (" and "(" written before
      /// it.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNoRangeUnknown _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NoRangeOrUnknow` :");
        NoRangeOrUnknowPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdNormalizeAllBut nodes through their single required property, NormalizeList, using
    /// the matcher passed to the constructor.
    /// </summary>
    public class TdNormalizeAllButMatcher : BaseTypeMatcher
    {
      private IMatcher NormalizeListPropMatcher;

      public TdNormalizeAllButMatcher(IMatcher NormalizeListPropMatcher)
      {
        this.NormalizeListPropMatcher = NormalizeListPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        // A null or differently typed compound fails the `is` test and falls through to
        // MatchResult.Fail, so the property matcher is only called on a node of the right type.
        if (compound is TdNormalizeAllBut)
        {
          TdNormalizeAllBut c = (TdNormalizeAllBut)compound;
          // Starting from a success result lets the type test count as a match, with each property
          // result merged into it.
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          r = NormalizeListPropMatcher.MatchCompound(c.NormalizeList);
          // Short-circuits: a failing property result is returned as is, not merged, so the caller
          // sees the property matcher's own failure.
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Lazily enumerates every binding set under which the node matches, starting from currBs; a
      /// wrong-typed or null compound yields nothing rather than a failure value.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdNormalizeAllBut)
        {
          TdNormalizeAllBut c = (TdNormalizeAllBut)compound;
          {
            // Each binding set the NormalizeList matcher produces is yielded directly; if that
            // matcher produces none, this node yields none.
            foreach (var _ in NormalizeListPropMatcher.MultiMatchCompound(c.NormalizeList, currentBindings, ctxt))
            {
              currentBindings = _;
              yield return currentBindings;
            }
          }
        }
      }

      /// <summary>
      /// Produces text such as "(TdNormalizeAllBut _: ((@`_.NormalizeList` :" followed by the
      /// property text and ")))"; the parentheses stay balanced only if the property matcher's own
      /// text is balanced.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNormalizeAllBut _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NormalizeList` :");
        NormalizeListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdNormalizeOption nodes with an optional AllBut, a required NormalizeColumn and an
    /// optional OnOverlaps, always checked in that order by each of the three methods.
    /// </summary>
    public class TdNormalizeOptionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// For an optional property, Specified says whether the pattern expects a value at all, and
      /// Matcher is consulted only when both the pattern and the node have one.
      /// </summary>
      private OptionMatcher AllButPropMatcher;
      private IMatcher NormalizeColumnPropMatcher;
      private OptionMatcher OnOverlapsPropMatcher;

      public TdNormalizeOptionMatcher(OptionMatcher AllButPropMatcher, IMatcher NormalizeColumnPropMatcher, OptionMatcher OnOverlapsPropMatcher)
      {
        this.AllButPropMatcher = AllButPropMatcher;
        this.NormalizeColumnPropMatcher = NormalizeColumnPropMatcher;
        this.OnOverlapsPropMatcher = OnOverlapsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdNormalizeOption)
        {
          TdNormalizeOption c = (TdNormalizeOption)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // Presence must agree on both sides: both present delegates to the matcher on the
          // unwrapped Value, both absent counts as success with no new bindings, and any mismatch
          // fails. For example, a node with AllBut set against a pattern whose Specified is false
          // fails here, and NormalizeColumn is never examined.
          if (c.AllBut.HasValue && AllButPropMatcher.Specified)
          {
            r = AllButPropMatcher.Matcher.MatchCompound(c.AllBut.Value);
          }
          else if (!c.AllBut.HasValue && !AllButPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
          {
            r = MatchResult.Fail;
          }
          // Early return keeps the first failure as the overall result; later properties are not
          // evaluated.
          if (!r.Success) return r;
          result = result.Combine(r);
          // NormalizeColumn is required, so it is matched with no presence check; the node value
          // is passed straight to the matcher.
          r = NormalizeColumnPropMatcher.MatchCompound(c.NormalizeColumn);
          if (!r.Success) return r;
          result = result.Combine(r);
          // Same three-way presence rule as AllBut, applied to OnOverlaps.
          if (c.OnOverlaps.HasValue && OnOverlapsPropMatcher.Specified)
          {
            r = OnOverlapsPropMatcher.Matcher.MatchCompound(c.OnOverlaps.Value);
          }
          else if (!c.OnOverlaps.HasValue && !OnOverlapsPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
          {
            r = MatchResult.Fail;
          }
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Yields every combination of bindings across the three properties, depth first: each AllBut
      /// result seeds the NormalizeColumn matcher and each of its results seeds OnOverlaps. If
      /// AllBut yields 2 binding sets, NormalizeColumn 3 for each, and OnOverlaps 1 for each, 6
      /// results are yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdNormalizeOption)
        {
          TdNormalizeOption c = (TdNormalizeOption)compound;
          IEnumerable<IMatchResult> r;
          // An AllBut presence mismatch ends enumeration before anything is yielded; when both are
          // absent, the incoming bindings are wrapped as a one-element sequence so the loop below
          // runs exactly once.
          if (c.AllBut.HasValue && AllButPropMatcher.Specified)
          {
            r = AllButPropMatcher.Matcher.MultiMatchCompound(c.AllBut.Value, currentBindings, ctxt);
          }
          else if (!c.AllBut.HasValue && !AllButPropMatcher.Specified)
          {
            r = MatchResult.SingleElementSequence(currentBindings);
          }
          else
          {
            yield break;
          }
          foreach (var _ in r)
          {
            // currentBindings is overwritten with each outer result before the inner matcher is
            // called, so every inner matcher sees the bindings built up so far rather than the
            // original currBs.
            currentBindings = _;
            foreach (var _1 in NormalizeColumnPropMatcher.MultiMatchCompound(c.NormalizeColumn, currentBindings, ctxt))
            {
              currentBindings = _1;
              IEnumerable<IMatchResult> r2;
              // This presence check depends only on the node and the pattern, not on the loop, so
              // a mismatch is reached on the first inner pass before any yield, and the whole
              // enumeration ends with no results.
              if (c.OnOverlaps.HasValue && OnOverlapsPropMatcher.Specified)
              {
                r2 = OnOverlapsPropMatcher.Matcher.MultiMatchCompound(c.OnOverlaps.Value, currentBindings, ctxt);
              }
              else if (!c.OnOverlaps.HasValue && !OnOverlapsPropMatcher.Specified)
              {
                r2 = MatchResult.SingleElementSequence(currentBindings);
              }
              else
              {
                yield break;
              }
              foreach (var _2 in r2)
              {
                currentBindings = _2;
                yield return currentBindings;
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes the three property clauses inside one group, joined by "&amp;", in the same order
      /// the match methods test them: AllBut, NormalizeColumn, OnOverlaps.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNormalizeOption _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.AllBut` :");
        // Each property matcher, whether an OptionMatcher or a plain IMatcher, appends its own
        // text at this point between the clause's label and its closing parenthesis.
        AllButPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NormalizeColumn` :");
        NormalizeColumnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OnOverlaps` :");
        OnOverlapsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdNormalizeSetQuantifier nodes by their single optional property OnOverlaps, with
    /// the same presence rule TdNormalizeOptionMatcher applies.
    /// </summary>
    public class TdNormalizeSetQuantifierMatcher : BaseTypeMatcher
    {
      private OptionMatcher OnOverlapsPropMatcher;

      public TdNormalizeSetQuantifierMatcher(OptionMatcher OnOverlapsPropMatcher)
      {
        this.OnOverlapsPropMatcher = OnOverlapsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdNormalizeSetQuantifier)
        {
          TdNormalizeSetQuantifier c = (TdNormalizeSetQuantifier)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // Both present delegates to the wrapped matcher; both absent succeeds; a node with no
          // OnOverlaps against a pattern that specifies one fails, and so does the reverse.
          if (c.OnOverlaps.HasValue && OnOverlapsPropMatcher.Specified)
          {
            r = OnOverlapsPropMatcher.Matcher.MatchCompound(c.OnOverlaps.Value);
          }
          else if (!c.OnOverlaps.HasValue && !OnOverlapsPropMatcher.Specified)
          {
            r = new MatchResult(true);
          }
          else
          {
            r = MatchResult.Fail;
          }
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdNormalizeSetQuantifier)
        {
          TdNormalizeSetQuantifier c = (TdNormalizeSetQuantifier)compound;
          IEnumerable<IMatchResult> r;
          // A presence mismatch yields nothing, while both absent yields currBs once, unchanged.
          if (c.OnOverlaps.HasValue && OnOverlapsPropMatcher.Specified)
          {
            r = OnOverlapsPropMatcher.Matcher.MultiMatchCompound(c.OnOverlaps.Value, currentBindings, ctxt);
          }
          else if (!c.OnOverlaps.HasValue && !OnOverlapsPropMatcher.Specified)
          {
            r = MatchResult.SingleElementSequence(currentBindings);
          }
          else
          {
            yield break;
          }
          foreach (var _ in r)
          {
            currentBindings = _;
            yield return currentBindings;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNormalizeSetQuantifier _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.OnOverlaps` :");
        OnOverlapsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matcher for a node type with no properties: the runtime type alone decides, so the
    /// constructor takes no property matchers.
    /// </summary>
    public class TdNotNamedMatcher : BaseTypeMatcher
    {
      public TdNotNamedMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdNotNamed)
        {
          TdNotNamed c = (TdNotNamed)compound;
          // The success result carries no bindings beyond the empty starting result.
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Yields the incoming bindings exactly once and untouched on a type match, and nothing
      /// otherwise, so it never narrows or extends the caller's bindings.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdNotNamed)
        {
          TdNotNamed c = (TdNotNamed)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      /// <summary>
      /// With no properties, the pattern is just the type name and the `_` binder in one pair of
      /// parentheses: "(TdNotNamed _)".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNotNamed _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Same type-only shape as TdNotNamedMatcher, applied to TdNullKeyword nodes.
    /// </summary>
    public class TdNullKeywordMatcher : BaseTypeMatcher
    {
      public TdNullKeywordMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdNullKeyword)
        {
          TdNullKeyword c = (TdNullKeyword)compound;
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// One result, the unchanged currBs, when the compound is a TdNullKeyword; none for any other
      /// type or for null.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdNullKeyword)
        {
          TdNullKeyword c = (TdNullKeyword)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNullKeyword _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for TdEmptyKeyword; its pattern text is "(TdEmptyKeyword _)".
    /// </summary>
    public class TdEmptyKeywordMatcher : BaseTypeMatcher
    {
      public TdEmptyKeywordMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdEmptyKeyword)
        {
          TdEmptyKeyword c = (TdEmptyKeyword)compound;
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdEmptyKeyword)
        {
          TdEmptyKeyword c = (TdEmptyKeyword)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdEmptyKeyword _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdOnEmpty through its single required Keyword property, which is handed as a
    /// compound to the supplied matcher.
    /// </summary>
    public class TdOnEmptyMatcher : BaseTypeMatcher
    {
      private IMatcher KeywordPropMatcher;

      public TdOnEmptyMatcher(IMatcher KeywordPropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOnEmpty)
        {
          TdOnEmpty c = (TdOnEmpty)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // The Keyword matcher's result decides the whole match; on success it is merged into the
          // fresh success result.
          r = KeywordPropMatcher.MatchCompound(c.Keyword);
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOnEmpty)
        {
          TdOnEmpty c = (TdOnEmpty)compound;
          {
            // Bindings come only from the Keyword matcher, and each of its results is yielded in
            // the order it produces them.
            foreach (var _ in KeywordPropMatcher.MultiMatchCompound(c.Keyword, currentBindings, ctxt))
            {
              currentBindings = _;
              yield return currentBindings;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOnEmpty _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdOnExpression by passing its Expression property to the supplied matcher; the
    /// structure mirrors TdOnEmptyMatcher.
    /// </summary>
    public class TdOnExpressionMatcher : BaseTypeMatcher
    {
      private IMatcher ExpressionPropMatcher;

      public TdOnExpressionMatcher(IMatcher ExpressionPropMatcher)
      {
        this.ExpressionPropMatcher = ExpressionPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOnExpression)
        {
          TdOnExpression c = (TdOnExpression)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // A failing Expression result is returned directly; a success is merged and returned.
          r = ExpressionPropMatcher.MatchCompound(c.Expression);
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOnExpression)
        {
          TdOnExpression c = (TdOnExpression)compound;
          {
            foreach (var _ in ExpressionPropMatcher.MultiMatchCompound(c.Expression, currentBindings, ctxt))
            {
              currentBindings = _;
              yield return currentBindings;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOnExpression _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expression` :");
        ExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for TdOnOverlaps: success depends on the `is` test and nothing else.
    /// </summary>
    public class TdOnOverlapsMatcher : BaseTypeMatcher
    {
      public TdOnOverlapsMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOnOverlaps)
        {
          TdOnOverlaps c = (TdOnOverlaps)compound;
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOnOverlaps)
        {
          TdOnOverlaps c = (TdOnOverlaps)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOnOverlaps _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher driven by the `is` test on TdOnMeetsOrOverlaps; the similarly named
    /// TdOnOverlapsOrMeets has its own matcher below.
    /// </summary>
    public class TdOnMeetsOrOverlapsMatcher : BaseTypeMatcher
    {
      public TdOnMeetsOrOverlapsMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOnMeetsOrOverlaps)
        {
          TdOnMeetsOrOverlaps c = (TdOnMeetsOrOverlaps)compound;
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOnMeetsOrOverlaps)
        {
          TdOnMeetsOrOverlaps c = (TdOnMeetsOrOverlaps)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOnMeetsOrOverlaps _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for TdOnOverlapsOrMeets, with the same pass-through bindings behaviour as
    /// the other property-less matchers.
    /// </summary>
    public class TdOnOverlapsOrMeetsMatcher : BaseTypeMatcher
    {
      public TdOnOverlapsOrMeetsMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOnOverlapsOrMeets)
        {
          TdOnOverlapsOrMeets c = (TdOnOverlapsOrMeets)compound;
          IMatchResult result = new MatchResult(true);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOnOverlapsOrMeets)
        {
          TdOnOverlapsOrMeets c = (TdOnOverlapsOrMeets)compound;
          yield return currentBindings;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOnOverlapsOrMeets _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdOptions through its Options list, using a sequence matcher typed to TdOption
    /// elements rather than a single-node IMatcher.
    /// </summary>
    public class TdOptionsMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<TdOption> OptionsPropMatcher;

      public TdOptionsMatcher(ISeqMatcher<TdOption> OptionsPropMatcher)
      {
        this.OptionsPropMatcher = OptionsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdOptions)
        {
          TdOptions c = (TdOptions)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // Matching starts at the list's first element, index 0; the sequence matcher's result
          // decides the whole match.
          r = OptionsPropMatcher.Match(0, c.Options);
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdOptions)
        {
          TdOptions c = (TdOptions)compound;
          {
            // MultiMatch also starts at index 0 and receives the running bindings; each result it
            // produces is yielded unchanged.
            foreach (var _ in OptionsPropMatcher.MultiMatch(0, c.Options, currentBindings, ctxt))
            {
              currentBindings = _;
              yield return currentBindings;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdOptions _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Options` :");
        // The sequence matcher writes its own pattern text inside the Options clause.
        OptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdAccount through its required AccountName property.
    /// </summary>
    public class TdAccountMatcher : BaseTypeMatcher
    {
      private IMatcher AccountNamePropMatcher;

      public TdAccountMatcher(IMatcher AccountNamePropMatcher)
      {
        this.AccountNamePropMatcher = AccountNamePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TdAccount)
        {
          TdAccount c = (TdAccount)compound;
          IMatchResult result = new MatchResult(true);
          IMatchResult r;
          // A failing AccountName result is returned as is; a success is merged into the starting
          // success result.
          r = AccountNamePropMatcher.MatchCompound(c.AccountName);
          if (!r.Success) return r;
          result = result.Combine(r);
          return result;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentBindings = currBs;
        if (compound is TdAccount)
        {
          TdAccount c = (TdAccount)compound;
          {
            // Every binding set from the AccountName matcher is passed on in order; none from it
            // means none from this node.
            foreach (var _ in AccountNamePropMatcher.MultiMatchCompound(c.AccountName, currentBindings, ctxt))
            {
              currentBindings = _;
              yield return currentBindings;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdAccount _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.AccountName` :");
        AccountNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class TdAfterJournalMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Held as an OptionMatcher, the same wrapper the classes above use for properties that may
      /// be absent from a node.
      /// </summary>
      private OptionMatcher AfterJournalKeywordPropMatcher;

      public TdAfterJournalMatcher(OptionMatcher AfterJournalKeywordPropMatcher)
      {
        this.AfterJournalKeywordPropMatcher = AfterJournalKeywordPropMatcher;
      }
    }
  }
}
