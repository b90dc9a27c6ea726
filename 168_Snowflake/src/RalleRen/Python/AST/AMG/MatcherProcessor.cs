/*
 * Matchers that test whether a Python syntax node has a given node type and whether each of its
 * properties satisfies a nested matcher passed in through the constructor. Match gives one result.
 * It checks the type, then each property in declaration order, folds the successes together with
 * Combine and returns the first failing sub-result as is. MultiMatchCompound is a lazy generator
 * that passes a running result into nested foreach loops, one loop per property, and yields one
 * result for every combination of alternatives the nested matchers produce. Most classes also
 * write a textual pattern in which the node type is followed by each property's sub-pattern, with
 * "&" between them.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
  public abstract partial class MatcherProcessor
    : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    public partial class PyDoubleStarExprMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Starts from a successful result so that Combine has something to fold into. A failed Expr
      /// match is returned directly instead of a combined value. Any node that is not a
      /// PyDoubleStarExpr yields MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyDoubleStarExpr)
        {
          var prg_0 = ((PyDoubleStarExpr)compound);
          r = new MatchResult(true);
          var rx_0 = ExprPropMatcher.MatchCompound(prg_0.Expr);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      /// <summary>
      /// Yields nothing for a node of another type: an empty sequence, not a Fail result, signals
      /// no match. Because this is an iterator, no matching happens until the caller enumerates it.
      /// Each yielded value is one alternative from ExprPropMatcher, continued from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyDoubleStarExpr)
        {
          var prg_0 = ((PyDoubleStarExpr)compound);
          foreach (var y_0 in ExprPropMatcher.MultiMatchCompound(prg_0.Expr, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      /// <summary>
      /// Writes "(PyDoubleStarExpr _: ((@`_.Expr` :" followed by the Expr sub-pattern and then
      /// ")))". The parentheses balance only if the nested matcher writes a balanced fragment of
      /// its own.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyDoubleStarExpr _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a keyword argument node on three properties: an optional BackSlash, a Name atom and
    /// an Expr compound.
    /// </summary>
    public class PyKwargMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Wraps a matcher for a property that may be absent. Specified tells whether the pattern
      /// expects a value, and Matcher is used only when both the node and the pattern have one.
      /// </summary>
      OptionMatcher BackSlashPropMatcher;
      IMatcher NamePropMatcher;
      IMatcher ExprPropMatcher;
      public PyKwargMatcher(
        OptionMatcher BackSlashPropMatcher,
        IMatcher NamePropMatcher,
        IMatcher ExprPropMatcher)
      {
        this.BackSlashPropMatcher = BackSlashPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
        this.ExprPropMatcher = ExprPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwarg)
        {
          var prg_0 = ((PyKwarg)compound);
          r = new MatchResult(true);
          IMatchResult rx_0;
          // Treats presence as part of the match. A node with a backslash and a Specified pattern
          // is matched on the atom value. A node without one and an unspecified pattern passes as
          // a plain success. Any mismatch fails: for example, a node with no BackSlash against a
          // Specified pattern gives Fail.
          if (prg_0.BackSlash.HasValue && BackSlashPropMatcher.Specified)
            rx_0 = BackSlashPropMatcher.Matcher.MatchAtom(prg_0.BackSlash.Value);
          else if (!prg_0.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
            rx_0 = new MatchResult(true);
          else rx_0 = MatchResult.Fail;
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
          // Name is cast to Atom because this call matches atoms. It runs only after BackSlash has
          // succeeded, so the order of checks is BackSlash, Name, Expr, and matching stops at the
          // first failure.
          rx_0 = NamePropMatcher.MatchAtom((Atom)prg_0.Name);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
          rx_0 = ExprPropMatcher.MatchCompound(prg_0.Expr);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      /// <summary>
      /// Backtracking form of Match. Every alternative for BackSlash is tried with every
      /// alternative for Name and then for Expr, and each full combination is yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwarg)
        {
          var prg_0 = ((PyKwarg)compound);
          IEnumerable<IMatchResult> s;
          // Uses the same presence rules as Match. The absent/unspecified case passes r through
          // unchanged as a one-element sequence, and a mismatch ends the iterator with no results.
          if (prg_0.BackSlash.HasValue && BackSlashPropMatcher.Specified)
            s = BackSlashPropMatcher.Matcher.MultiMatchAtom(prg_0.BackSlash.Value, r, ctxt);
          else if (!prg_0.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
            s = MatchResult.SingleElementSequence(r);
          else yield break;
          // Each foreach evaluates its sequence once, with the value r has when that loop starts.
          // So when an inner loop later reassigns r, it does not change a sequence that is already
          // running. When the outer loop moves to its next alternative, r is reset to y_0, so the
          // next branch starts from that alternative rather than from the previous branch's end.
          foreach (var y_0 in s)
          {
            r = y_0;
            foreach (var y_1 in NamePropMatcher.MultiMatchAtom(prg_0.Name, r, ctxt))
            {
              r = y_1;
              // The result count is the product of the alternatives at each level. For example, 1
              // BackSlash result, 2 Name results and 3 Expr results each give 1×2×3 = 6 yielded
              // results.
              foreach (var y_2 in ExprPropMatcher.MultiMatchCompound(prg_0.Expr, r, ctxt))
              {
                r = y_2;
                yield return r;
              }
            }
          }
        }
      }
      /// <summary>
      /// Writes the three property sub-patterns in the same order as Match checks them, joined by
      /// "&amp;". It calls the option matcher's pattern writer whether or not a backslash is
      /// Specified.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwarg _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.BackSlash` :");
        BackSlashPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Single-property matcher for the double-star form of a keyword-or-double-star node. It
    /// delegates all the work to DoubleStarExprPropMatcher.
    /// </summary>
    public class PyKwargOrDoubleStarDoubleStarMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher DoubleStarExprPropMatcher;
      public PyKwargOrDoubleStarDoubleStarMatcher(
        IMatcher DoubleStarExprPropMatcher)
      {
        this.DoubleStarExprPropMatcher = DoubleStarExprPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargOrDoubleStarDoubleStar)
        {
          var prg_0 = ((PyKwargOrDoubleStarDoubleStar)compound);
          r = new MatchResult(true);
          // The DoubleStarExpr property is matched as a compound. The result is either that
          // failure or the combined success.
          var rx_0 = DoubleStarExprPropMatcher.MatchCompound(prg_0.DoubleStarExpr);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargOrDoubleStarDoubleStar)
        {
          var prg_0 = ((PyKwargOrDoubleStarDoubleStar)compound);
          // Forwards every alternative from the nested matcher unchanged. A node of another type
          // yields an empty sequence.
          foreach (var y_0 in DoubleStarExprPropMatcher.MultiMatchCompound(prg_0.DoubleStarExpr, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargOrDoubleStarDoubleStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.DoubleStarExpr` :");
        DoubleStarExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Single-property matcher for the keyword form of a keyword-or-double-star node. Its only
    /// check is on the Kwarg property.
    /// </summary>
    public class PyKwargOrDoubleStarKwargMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher KwargPropMatcher;
      public PyKwargOrDoubleStarKwargMatcher(
        IMatcher KwargPropMatcher)
      {
        this.KwargPropMatcher = KwargPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargOrDoubleStarKwarg)
        {
          var prg_0 = ((PyKwargOrDoubleStarKwarg)compound);
          r = new MatchResult(true);
          // The type test above runs first, so this property is read only from a node that is a
          // PyKwargOrDoubleStarKwarg.
          var rx_0 = KwargPropMatcher.MatchCompound(prg_0.Kwarg);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargOrDoubleStarKwarg)
        {
          var prg_0 = ((PyKwargOrDoubleStarKwarg)compound);
          // Yields as many results as KwargPropMatcher produces for Kwarg, each continued from
          // currBs.
          foreach (var y_0 in KwargPropMatcher.MultiMatchCompound(prg_0.Kwarg, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargOrDoubleStarKwarg _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Kwarg` :");
        KwargPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Keyword form of a keyword-or-star node. It is laid out the same way as the double-star
    /// variant but tests a different node type.
    /// </summary>
    public class PyKwargOrStarKwargMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher KwargPropMatcher;
      public PyKwargOrStarKwargMatcher(
        IMatcher KwargPropMatcher)
      {
        this.KwargPropMatcher = KwargPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargOrStarKwarg)
        {
          var prg_0 = ((PyKwargOrStarKwarg)compound);
          r = new MatchResult(true);
          // A failure from the Kwarg matcher is passed straight back to the caller.
          var rx_0 = KwargPropMatcher.MatchCompound(prg_0.Kwarg);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargOrStarKwarg)
        {
          var prg_0 = ((PyKwargOrStarKwarg)compound);
          // An empty nested sequence makes this one empty too, which is how no-match shows up in
          // the multi-match form.
          foreach (var y_0 in KwargPropMatcher.MultiMatchCompound(prg_0.Kwarg, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargOrStarKwarg _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Kwarg` :");
        KwargPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Star form of a keyword-or-star node. It matches its StarredExpr property.
    /// </summary>
    public class PyKwargOrStarStarMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher StarredExprPropMatcher;
      public PyKwargOrStarStarMatcher(
        IMatcher StarredExprPropMatcher)
      {
        this.StarredExprPropMatcher = StarredExprPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargOrStarStar)
        {
          var prg_0 = ((PyKwargOrStarStar)compound);
          r = new MatchResult(true);
          // The only property check. If it succeeds, the result is the initial success combined
          // with this one.
          var rx_0 = StarredExprPropMatcher.MatchCompound(prg_0.StarredExpr);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargOrStarStar)
        {
          var prg_0 = ((PyKwargOrStarStar)compound);
          // Lazily forwards each StarredExpr alternative.
          foreach (var y_0 in StarredExprPropMatcher.MultiMatchCompound(prg_0.StarredExpr, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargOrStarStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.StarredExpr` :");
        StarredExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a node that holds a double-star sequence. The sequence node itself is handed to a
    /// compound matcher, which is usually a PyKwargsDoubleStarSeqMatcher or something that accepts
    /// that node type.
    /// </summary>
    public class PyKwargsDoubleStarMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher KwargsDoubleStarSeqPropMatcher;
      public PyKwargsDoubleStarMatcher(
        IMatcher KwargsDoubleStarSeqPropMatcher)
      {
        this.KwargsDoubleStarSeqPropMatcher = KwargsDoubleStarSeqPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargsDoubleStar)
        {
          var prg_0 = ((PyKwargsDoubleStar)compound);
          r = new MatchResult(true);
          // Matches the sequence node as a whole. The element-by-element work happens in the
          // nested matcher.
          var rx_0 = KwargsDoubleStarSeqPropMatcher.MatchCompound(prg_0.KwargsDoubleStarSeq);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargsDoubleStar)
        {
          var prg_0 = ((PyKwargsDoubleStar)compound);
          // Yields one result for each way the nested matcher can match the sequence.
          foreach (var y_0 in KwargsDoubleStarSeqPropMatcher.MultiMatchCompound(prg_0.KwargsDoubleStarSeq, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargsDoubleStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.KwargsDoubleStarSeq` :");
        KwargsDoubleStarSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a node whose content is a list of keyword-or-double-star elements. It uses a
    /// sequence matcher instead of a compound matcher.
    /// </summary>
    public class PyKwargsDoubleStarSeqMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Sequence matcher typed to the element type of the list. It is called with a start position
      /// and the whole list.
      /// </summary>
      ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher;
      public PyKwargsDoubleStarSeqMatcher(
        ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher)
      {
        this.KwargOrDoubleStarsPropMatcher = KwargOrDoubleStarsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargsDoubleStarSeq)
        {
          var prg_0 = ((PyKwargsDoubleStarSeq)compound);
          r = new MatchResult(true);
          // Position 0 tells the sequence matcher to start at the first element. How much of the
          // list must be consumed is up to that matcher. An empty list is still passed in, and
          // that matcher decides the outcome.
          var rx_0 = KwargOrDoubleStarsPropMatcher.Match(0, prg_0.KwargOrDoubleStars);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargsDoubleStarSeq)
        {
          var prg_0 = ((PyKwargsDoubleStarSeq)compound);
          // The multi-match form also starts at element 0. It threads r so that every way of
          // aligning the pattern with the list becomes its own yielded result.
          foreach (var y_0 in KwargOrDoubleStarsPropMatcher.MultiMatch(0, prg_0.KwargOrDoubleStars, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargsDoubleStarSeq _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.KwargOrDoubleStars` :");
        // Adds the sequence matcher's own pattern text after the property label.
        KwargOrDoubleStarsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a node that wraps a star sequence, delegating to KwargsStarSeqPropMatcher.
    /// </summary>
    public class PyKwargsStarMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher KwargsStarSeqPropMatcher;
      public PyKwargsStarMatcher(
        IMatcher KwargsStarSeqPropMatcher)
      {
        this.KwargsStarSeqPropMatcher = KwargsStarSeqPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargsStar)
        {
          var prg_0 = ((PyKwargsStar)compound);
          r = new MatchResult(true);
          // The failure result from the nested matcher is returned unchanged.
          var rx_0 = KwargsStarSeqPropMatcher.MatchCompound(prg_0.KwargsStarSeq);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargsStar)
        {
          var prg_0 = ((PyKwargsStar)compound);
          // Forwards each alternative in the order the nested matcher produces them.
          foreach (var y_0 in KwargsStarSeqPropMatcher.MultiMatchCompound(prg_0.KwargsStarSeq, r, ctxt))
          {
            r = y_0;
            yield return r;
          }
        }
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargsStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.KwargsStarSeq` :");
        KwargsStarSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a node that holds both a star sequence and a double-star sequence. Both must match,
    /// star sequence first.
    /// </summary>
    public class PyKwargsStarDoubleStarMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      IMatcher KwargsStarSeqPropMatcher;
      IMatcher KwargsDoubleStarSeqPropMatcher;
      public PyKwargsStarDoubleStarMatcher(
        IMatcher KwargsStarSeqPropMatcher,
        IMatcher KwargsDoubleStarSeqPropMatcher)
      {
        this.KwargsStarSeqPropMatcher = KwargsStarSeqPropMatcher;
        this.KwargsDoubleStarSeqPropMatcher = KwargsDoubleStarSeqPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargsStarDoubleStar)
        {
          var prg_0 = ((PyKwargsStarDoubleStar)compound);
          r = new MatchResult(true);
          // The double-star sequence is checked only if the star sequence has already succeeded,
          // so a failure here is never followed by a second match attempt.
          var rx_0 = KwargsStarSeqPropMatcher.MatchCompound(prg_0.KwargsStarSeq);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
          rx_0 = KwargsDoubleStarSeqPropMatcher.MatchCompound(prg_0.KwargsDoubleStarSeq);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargsStarDoubleStar)
        {
          var prg_0 = ((PyKwargsStarDoubleStar)compound);
          // Every star-sequence alternative is paired with every double-star-sequence alternative
          // computed from it. For example, 2 and 3 alternatives give 6 results, and 0 on either
          // side gives none.
          foreach (var y_0 in KwargsStarSeqPropMatcher.MultiMatchCompound(prg_0.KwargsStarSeq, r, ctxt))
          {
            r = y_0;
            // This call runs with r set to the current star-sequence result. That passes the state
            // from the first property into the matching of the second.
            foreach (var y_1 in KwargsDoubleStarSeqPropMatcher.MultiMatchCompound(prg_0.KwargsDoubleStarSeq, r, ctxt))
            {
              r = y_1;
              yield return r;
            }
          }
        }
      }
      /// <summary>
      /// Writes both property sub-patterns joined by "&amp;", in the same order that Match checks
      /// them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwargsStarDoubleStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.KwargsStarSeq` :");
        KwargsStarSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.KwargsDoubleStarSeq` :");
        KwargsDoubleStarSeqPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class PyKwargsStarSeqMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
      /// <summary>
      /// Matches the first element, which stands alone.
      /// </summary>
      IMatcher KwargOrStarPropMatcher;
      /// <summary>
      /// Sequence matcher for the remaining elements, which are comma-prefixed.
      /// </summary>
      ISeqMatcher<PyCommaKwargOrStar> KwargOrStarsPropMatcher;
      public PyKwargsStarSeqMatcher(
        IMatcher KwargOrStarPropMatcher,
        ISeqMatcher<PyCommaKwargOrStar> KwargOrStarsPropMatcher)
      {
        this.KwargOrStarPropMatcher = KwargOrStarPropMatcher;
        this.KwargOrStarsPropMatcher = KwargOrStarsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult r;
        if (compound is PyKwargsStarSeq)
        {
          var prg_0 = ((PyKwargsStarSeq)compound);
          r = new MatchResult(true);
          // The leading element is matched first. The list of following elements is checked only
          // if it succeeds.
          var rx_0 = KwargOrStarPropMatcher.MatchCompound(prg_0.KwargOrStar);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
          // The following elements are matched from position 0 of their own list, independently of
          // the leading element, which is not part of that list.
          rx_0 = KwargOrStarsPropMatcher.Match(0, prg_0.KwargOrStars);
          if (!rx_0.Success)
            return rx_0;
          r = r.Combine(rx_0);
        }
        else
          r = MatchResult.Fail;
        return r;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var r = currBs;
        if (compound is PyKwargsStarSeq)
        {
          var prg_0 = ((PyKwargsStarSeq)compound);
          // For each way the leading element matches, every alignment of the trailing list is
          // tried starting from that result. The total number of results is the sum, over the
          // first-element alternatives, of the list alternatives each one produces.
          foreach (var y_0 in KwargOrStarPropMatcher.MultiMatchCompound(prg_0.KwargOrStar, r, ctxt))
          {
            r = y_0;
            foreach (var y_1 in KwargOrStarsPropMatcher.MultiMatch(0, prg_0.KwargOrStars, r, ctxt))
            {
              r = y_1;
              yield return r;
            }
          }
        }
      }
    }
  }
}
