/*
 * Matchers decide whether one kind of Python syntax node fits a pattern made of one sub-matcher
 * per child property. The node kinds are dict, list and set comprehensions, lists, sets, tuples,
 * tuple element sequences, def parameters and parameters. Each Match tests the node's concrete
 * type and runs the child matchers in a fixed order. It stops at the first failing child and
 * merges successful results with Combine. MultiMatchCompound does the same lazily as nested loops,
 * passing each partial result from one child into the next, so every combination of child
 * alternatives is yielded. Optional children go through an OptionMatcher, whose Specified flag
 * must agree with whether the node holds a value, and GenerateMatchinePattern writes the same
 * structure out as pattern text by recursing into the child matchers.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.Python.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {


public partial class PyDictCompMatcher : BaseTypeMatcher
{
  /// <summary>
  /// A node of another type gets MatchResult.Fail. When a child matcher fails, that child's own
  /// failing result is returned unchanged, so whatever it carries reaches the caller.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyDictComp) {
        IMatchResult curr;
        PyDictComp c = (PyDictComp)compound;
        // The seed is a bare success built from true, so the combined result holds only what the
        // Kvpair and ForIfClauses matchers add to it.
        result = new MatchResult(true);
        // Kvpair is checked before ForIfClauses; a failing Kvpair returns early and the
        // ForIfClauses matcher is never run.
        curr = this.KvpairPropMatcher.MatchCompound(c.Kvpair);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        curr = this.ForIfClausesPropMatcher.MatchCompound(c.ForIfClauses);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Lazily enumerates every way the node can match, starting from currBs. If Kvpair yields 2
  /// results and ForIfClauses yields 3 for each of them, up to 6 results come out. A node of
  /// another type yields an empty sequence.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyDictComp) {
        PyDictComp c = (PyDictComp)compound;
        #region match Kvpair

        // The outer loop takes one Kvpair alternative at a time. That result, not currBs, seeds
        // the ForIfClauses search, so what the Kvpair match produced is carried forward.
        foreach (IMatchResult KvpairMatchResult in this.KvpairPropMatcher.MultiMatchCompound(c.Kvpair,
          currentResult, ctxt))
        {
            currentResult = KvpairMatchResult;
            #region match ForIfClauses

            foreach (IMatchResult ForIfClausesMatchResult in this.ForIfClausesPropMatcher.MultiMatchCompound(c.ForIfClauses,
              currentResult, ctxt))
            {
                // The inner result is yielded directly; chaining currentResult through both calls
                // takes the place of the Combine steps used in Match.
                currentResult = ForIfClausesMatchResult;
                    yield return currentResult;
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Writes this matcher as pattern text, e.g. (PyDictComp _: ((@`_.Kvpair`
  /// :K)&amp;(@`_.ForIfClauses` :F))), where K and F are whatever the child matchers append. The
  /// &amp; joins the two property clauses, and the property paths are written relative to _.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      // The two outer parentheses opened at the start are closed by the last two Append calls, so
      // the output stays balanced as long as child matchers write balanced text.
      builder.Append("(");
      builder.Append("PyDictComp _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Kvpair` :");
      this.KvpairPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ForIfClauses` :");
      this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Matches a PyListComp by its NamedExpr and ForIfClauses children. Both are required and are
/// matched in that order.
/// </summary>
public class PyListCompMatcher : BaseTypeMatcher
{
  /// <summary>
  /// Sub-matcher for the node's NamedExpr child; it runs before ForIfClausesPropMatcher in both
  /// Match and MultiMatchCompound.
  /// </summary>
  private IMatcher NamedExprPropMatcher;
  private IMatcher ForIfClausesPropMatcher;

  public PyListCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
  {
    this.NamedExprPropMatcher = NamedExprPropMatcher;
    this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
  }
  /// <summary>
  /// Uses the same short-circuit scheme as the dict comprehension matcher: type test, NamedExpr,
  /// then ForIfClauses, returning the first failing child's result.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyListComp) {
        IMatchResult curr;
        PyListComp c = (PyListComp)compound;
        result = new MatchResult(true);
        curr = this.NamedExprPropMatcher.MatchCompound(c.NamedExpr);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        curr = this.ForIfClausesPropMatcher.MatchCompound(c.ForIfClauses);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Yields every NamedExpr × ForIfClauses combination reachable from currBs. Because the body is
  /// an iterator, nothing runs until the caller enumerates it, and stopping early skips the
  /// remaining alternatives.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyListComp) {
        PyListComp c = (PyListComp)compound;
        #region match NamedExpr

        foreach (IMatchResult NamedExprMatchResult in this.NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr,
          currentResult, ctxt))
        {
            currentResult = NamedExprMatchResult;
            #region match ForIfClauses

            foreach (IMatchResult ForIfClausesMatchResult in this.ForIfClausesPropMatcher.MultiMatchCompound(c.ForIfClauses,
              currentResult, ctxt))
            {
                currentResult = ForIfClausesMatchResult;
                    yield return currentResult;
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PyListComp _: ((@`_.NamedExpr` :N)&amp;(@`_.ForIfClauses` :F))), with N and F
  /// written by the child matchers.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PyListComp _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.NamedExpr` :");
      this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ForIfClauses` :");
      this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Mirrors PyListCompMatcher for PySetComp nodes: the same two children, the same order, and the
/// same pattern shape under the PySetComp type name.
/// </summary>
public class PySetCompMatcher : BaseTypeMatcher
{
  private IMatcher NamedExprPropMatcher;
  private IMatcher ForIfClausesPropMatcher;

  public PySetCompMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
  {
    this.NamedExprPropMatcher = NamedExprPropMatcher;
    this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
  }
  /// <summary>
  /// Any node that is not a PySetComp gets MatchResult.Fail, including a PyListComp with identical
  /// children, because the type test comes first.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PySetComp) {
        IMatchResult curr;
        PySetComp c = (PySetComp)compound;
        result = new MatchResult(true);
        curr = this.NamedExprPropMatcher.MatchCompound(c.NamedExpr);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        curr = this.ForIfClausesPropMatcher.MatchCompound(c.ForIfClauses);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// The ForIfClauses enumeration restarts for each NamedExpr result, so any work the ForIfClauses
  /// matcher does per call is repeated once per outer alternative.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PySetComp) {
        PySetComp c = (PySetComp)compound;
        #region match NamedExpr

        foreach (IMatchResult NamedExprMatchResult in this.NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr,
          currentResult, ctxt))
        {
            currentResult = NamedExprMatchResult;
            #region match ForIfClauses

            foreach (IMatchResult ForIfClausesMatchResult in this.ForIfClausesPropMatcher.MultiMatchCompound(c.ForIfClauses,
              currentResult, ctxt))
            {
                currentResult = ForIfClausesMatchResult;
                    yield return currentResult;
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// The type name and property paths written here must stay in step with the PySetComp fields used
  /// in Match.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PySetComp _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.NamedExpr` :");
      this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ForIfClauses` :");
      this.ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Matches a PyList whose StarNamedExprs child is optional; the OptionMatcher decides whether a
/// value is expected.
/// </summary>
public class PyListMatcher : BaseTypeMatcher
{
  /// <summary>
  /// Specified says whether the pattern expects a value. Matcher is consulted only when Specified
  /// is true and the node has a value.
  /// </summary>
  private OptionMatcher StarNamedExprsPropMatcher;

  public PyListMatcher(OptionMatcher StarNamedExprsPropMatcher)
  {
    this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
  }
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyList) {
        IMatchResult curr;
        PyList c = (PyList)compound;
        result = new MatchResult(true);
        // There are four cases. With a value and Specified set, Matcher runs. With no value and
        // Specified unset, the result is success. A value without Specified, or Specified without
        // a value, gives MatchResult.Fail.
        if (c.StarNamedExprs.HasValue && this.StarNamedExprsPropMatcher.Specified)
        {
          curr = this.StarNamedExprsPropMatcher.Matcher.MatchCompound(c.StarNamedExprs.Value);
        }
        else if (!c.StarNamedExprs.HasValue && !this.StarNamedExprsPropMatcher.Specified)
        {
          // Absence on both sides counts as a match and adds a bare success to the combined
          // result.
          curr = new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Match returns a failing result, but a mismatch here yields nothing: an empty sequence is how
  /// this method reports failure.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyList) {
        PyList c = (PyList)compound;
        #region match StarNamedExprs

        IEnumerable<IMatchResult> StarNamedExpropMatchResult;
        if (c.StarNamedExprs.HasValue && this.StarNamedExprsPropMatcher.Specified)
        {
          StarNamedExpropMatchResult=this.StarNamedExprsPropMatcher.Matcher.MultiMatchCompound(c.StarNamedExprs.Value,
            currentResult,
            ctxt);
        }
        else
        {
          // The else branch is reached when presence and Specified disagree or when both are
          // false; only the disagreeing case stops the iterator.
          if (!(c.StarNamedExprs.HasValue == false && this.StarNamedExprsPropMatcher.Specified == false))
          {
            // to fail, the yield break must occur
            yield break;
          }
          // With no value and nothing expected, currBs passes through as the one result, so the
          // caller's state is neither lost nor duplicated.
          StarNamedExpropMatchResult=MatchResult.SingleElementSequence(currentResult);
        }
        foreach (IMatchResult StarNamedExprsMatchResult in StarNamedExpropMatchResult)
        {
            currentResult = StarNamedExprsMatchResult;
            #region match none here

          // No further children follow, so each StarNamedExprs alternative is a complete match and
          // is yielded at once.
          yield return currentResult;
        #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PyList _: ((@`_.StarNamedExprs` :S))). The OptionMatcher writes S itself, so it
  /// decides how an unspecified option looks.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PyList _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StarNamedExprs` :");
      this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Unlike PyListMatcher, StarNamedExprs is required here: it is held as a plain IMatcher and there
/// is no presence check.
/// </summary>
public class PySetMatcher : BaseTypeMatcher
{
  private IMatcher StarNamedExprsPropMatcher;

  public PySetMatcher(IMatcher StarNamedExprsPropMatcher)
  {
    this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
  }
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PySet) {
        IMatchResult curr;
        PySet c = (PySet)compound;
        result = new MatchResult(true);
        // The child goes straight to MatchCompound with no HasValue test, since PySet's
        // StarNamedExprs is used directly rather than through .Value.
        curr = this.StarNamedExprsPropMatcher.MatchCompound(c.StarNamedExprs);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Yields one result per StarNamedExprs alternative, each built on currBs; a node of another type
  /// yields none.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PySet) {
        PySet c = (PySet)compound;
        #region match StarNamedExprs

        foreach (IMatchResult StarNamedExprsMatchResult in this.StarNamedExprsPropMatcher.MultiMatchCompound(c.StarNamedExprs,
          currentResult, ctxt))
        {
            currentResult = StarNamedExprsMatchResult;
            #region match none here

          yield return currentResult;
        #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PySet _: ((@`_.StarNamedExprs` :S))), with S written by the child matcher.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PySet _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StarNamedExprs` :");
      this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Matches a PyTuple whose only child, TupleExprSeq, is optional, using the same presence rules as
/// PyListMatcher.
/// </summary>
public class PyTupleMatcher : BaseTypeMatcher
{
  private OptionMatcher TupleExprSeqPropMatcher;

  public PyTupleMatcher(OptionMatcher TupleExprSeqPropMatcher)
  {
    this.TupleExprSeqPropMatcher = TupleExprSeqPropMatcher;
  }
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyTuple) {
        IMatchResult curr;
        PyTuple c = (PyTuple)compound;
        result = new MatchResult(true);
        // Example: a tuple node without TupleExprSeq, checked against an OptionMatcher with
        // Specified true, lands in the else branch and fails without running any sub-matcher.
        if (c.TupleExprSeq.HasValue && this.TupleExprSeqPropMatcher.Specified)
        {
          curr = this.TupleExprSeqPropMatcher.Matcher.MatchCompound(c.TupleExprSeq.Value);
        }
        else if (!c.TupleExprSeq.HasValue && !this.TupleExprSeqPropMatcher.Specified)
        {
          curr = new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Each TupleExprSeq alternative from the sub-matcher is one full match. When the child is absent
  /// and not expected, currBs is yielded once.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyTuple) {
        PyTuple c = (PyTuple)compound;
        #region match TupleExprSeq

        IEnumerable<IMatchResult> TupleExprSeqpropMatchResult;
        if (c.TupleExprSeq.HasValue && this.TupleExprSeqPropMatcher.Specified)
        {
          TupleExprSeqpropMatchResult=this.TupleExprSeqPropMatcher.Matcher.MultiMatchCompound(c.TupleExprSeq.Value,
            currentResult,
            ctxt);
        }
        else
        {
          // Covers both mismatch directions: a value the pattern did not ask for, and an expected
          // value that is absent.
          if (!(c.TupleExprSeq.HasValue == false && this.TupleExprSeqPropMatcher.Specified == false))
          {
            // to fail, the yield break must occur
            yield break;
          }
          TupleExprSeqpropMatchResult=MatchResult.SingleElementSequence(currentResult);
        }
        foreach (IMatchResult TupleExprSeqMatchResult in TupleExprSeqpropMatchResult)
        {
            currentResult = TupleExprSeqMatchResult;
            #region match none here

          yield return currentResult;
        #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PyTuple _: ((@`_.TupleExprSeq` :T))), with T written by the OptionMatcher.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PyTuple _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.TupleExprSeq` :");
      this.TupleExprSeqPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Matches a PyTupleExprSeq: a required StarNamedExpr child followed by an optional StarNamedExprs
/// child.
/// </summary>
public class PyTupleExprSeqMatcher : BaseTypeMatcher
{
  private IMatcher StarNamedExprPropMatcher;
  private OptionMatcher StarNamedExprsPropMatcher;

  public PyTupleExprSeqMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
  {
    this.StarNamedExprPropMatcher = StarNamedExprPropMatcher;
    this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
  }
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyTupleExprSeq) {
        IMatchResult curr;
        PyTupleExprSeq c = (PyTupleExprSeq)compound;
        result = new MatchResult(true);
        // The required child is matched first. Only after it succeeds is the optional child's
        // presence compared with the pattern.
        curr = this.StarNamedExprPropMatcher.MatchCompound(c.StarNamedExpr);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        // Applies the same four-way presence check as the single-child optional matchers, after
        // StarNamedExpr has been combined in.
        if (c.StarNamedExprs.HasValue && this.StarNamedExprsPropMatcher.Specified)
        {
          curr = this.StarNamedExprsPropMatcher.Matcher.MatchCompound(c.StarNamedExprs.Value);
        }
        else if (!c.StarNamedExprs.HasValue && !this.StarNamedExprsPropMatcher.Specified)
        {
          curr = new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// For each StarNamedExpr alternative, the optional child is matched starting from that
  /// alternative. When the child is absent on both sides, the alternative itself is yielded once.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyTupleExprSeq) {
        PyTupleExprSeq c = (PyTupleExprSeq)compound;
        #region match StarNamedExpr

        foreach (IMatchResult StarNamedExprMatchResult in this.StarNamedExprPropMatcher.MultiMatchCompound(c.StarNamedExpr,
          currentResult, ctxt))
        {
            currentResult = StarNamedExprMatchResult;
            #region match StarNamedExprs

            IEnumerable<IMatchResult> StarNamedExpropMatchResult;
            if (c.StarNamedExprs.HasValue && this.StarNamedExprsPropMatcher.Specified)
            {
              StarNamedExpropMatchResult=this.StarNamedExprsPropMatcher.Matcher.MultiMatchCompound(c.StarNamedExprs.Value,
                currentResult,
                ctxt);
            }
            else
            {
              // This mismatch depends only on the node and the pattern, not on the current
              // StarNamedExpr result. Ending the whole iterator on the first pass therefore loses
              // nothing that later passes could have produced.
              if (!(c.StarNamedExprs.HasValue == false && this.StarNamedExprsPropMatcher.Specified == false))
              {
                // to fail, the yield break must occur
                yield break;
              }
              // The current StarNamedExpr result, not currBs, is passed through, so the yielded
              // result keeps what that child matched.
              StarNamedExpropMatchResult=MatchResult.SingleElementSequence(currentResult);
            }
            foreach (IMatchResult StarNamedExprsMatchResult in StarNamedExpropMatchResult)
            {
                currentResult = StarNamedExprsMatchResult;
                #region match none here

              yield return currentResult;
            #endregion
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PyTupleExprSeq _: ((@`_.StarNamedExpr` :A)&amp;(@`_.StarNamedExprs` :B))), with B
  /// written by the OptionMatcher.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PyTupleExprSeq _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StarNamedExpr` :");
      this.StarNamedExprPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.StarNamedExprs` :");
      this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


/// <summary>
/// Matches a PyDefParameter: a required Param compound and an optional Expr compound, checked in
/// that order.
/// </summary>
public class PyDefParameterMatcher : BaseTypeMatcher
{
  private IMatcher ParamPropMatcher;
  private OptionMatcher ExprPropMatcher;

  public PyDefParameterMatcher(IMatcher ParamPropMatcher, OptionMatcher ExprPropMatcher)
  {
    this.ParamPropMatcher = ParamPropMatcher;
    this.ExprPropMatcher = ExprPropMatcher;
  }
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyDefParameter) {
        IMatchResult curr;
        PyDefParameter c = (PyDefParameter)compound;
        result = new MatchResult(true);
        // Param is a compound, so it goes through MatchCompound. A failure returns before Expr's
        // presence is looked at.
        curr = this.ParamPropMatcher.MatchCompound(c.Param);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        // Traced: Expr present with ExprPropMatcher.Specified true matches Expr.Value. Both absent
        // or unset gives success. Either one alone gives MatchResult.Fail.
        if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
        {
          curr = this.ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
        }
        else if (!c.Expr.HasValue && !this.ExprPropMatcher.Specified)
        {
          curr = new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyDefParameter) {
        PyDefParameter c = (PyDefParameter)compound;
        #region match Param

        // The outer loop runs over Param alternatives, and each one seeds the Expr step.
        foreach (IMatchResult ParamMatchResult in this.ParamPropMatcher.MultiMatchCompound(c.Param,
          currentResult, ctxt))
        {
            currentResult = ParamMatchResult;
            #region match Expr

            IEnumerable<IMatchResult> ExpropMatchResult;
            if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
            {
              ExpropMatchResult=this.ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value,
                currentResult,
                ctxt);
            }
            else
            {
              // As in the tuple sequence matcher, this check does not depend on the Param result,
              // so leaving every loop at once drops no result.
              if (!(c.Expr.HasValue == false && this.ExprPropMatcher.Specified == false))
              {
                // to fail, the yield break must occur
                yield break;
              }
              // Passing the Param result through keeps Param's contribution in the single yielded
              // result.
              ExpropMatchResult=MatchResult.SingleElementSequence(currentResult);
            }
            foreach (IMatchResult ExprMatchResult in ExpropMatchResult)
            {
                currentResult = ExprMatchResult;
                #region match none here

              yield return currentResult;
            #endregion
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
  /// <summary>
  /// Produces (PyDefParameter _: ((@`_.Param` :P)&amp;(@`_.Expr` :E))), with E written by the
  /// OptionMatcher.
  /// </summary>
  public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
  {
      builder.Append("(");
      builder.Append("PyDefParameter _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Param` :");
      this.ParamPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Expr` :");
      this.ExprPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
  }
}


public partial class PyParameterMatcher : BaseTypeMatcher
{
  /// <summary>
  /// Applied to Name through MatchAtom and MultiMatchAtom, because Name is matched as an atom
  /// rather than as a compound.
  /// </summary>
  private IMatcher NamePropMatcher;
  private OptionMatcher ExprPropMatcher;

  public PyParameterMatcher(IMatcher NamePropMatcher, OptionMatcher ExprPropMatcher)
  {
    this.NamePropMatcher = NamePropMatcher;
    this.ExprPropMatcher = ExprPropMatcher;
  }
  /// <summary>
  /// Matches Name first, then the optional Expr, with the same early return and Combine scheme as
  /// the other matchers; only the Name step uses the atom entry point.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
      IMatchResult result;
      if (compound is PyParameter) {
        IMatchResult curr;
        PyParameter c = (PyParameter)compound;
        result = new MatchResult(true);
        curr = this.NamePropMatcher.MatchAtom(c.Name);
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
        if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
        {
          curr = this.ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
        }
        else if (!c.Expr.HasValue && !this.ExprPropMatcher.Specified)
        {
          curr = new MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
        if (!curr.Success) {
          return curr;
        }
        result = result.Combine(curr);
      } else {
        result = MatchResult.Fail;
      }
      
      return result;
  }

  /// <summary>
  /// Enumerates Name alternatives from MultiMatchAtom and, for each one, the Expr alternatives; a
  /// node that is not a PyParameter yields nothing.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
    IMatchResult currentResult = currBs;
    if (compound is PyParameter) {
        PyParameter c = (PyParameter)compound;
        #region match Name

        foreach (IMatchResult NameMatchResult in this.NamePropMatcher.MultiMatchAtom(c.Name,
          currentResult, ctxt))
        {
            currentResult = NameMatchResult;
            #region match Expr

            IEnumerable<IMatchResult> ExpropMatchResult;
            if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
            {
              ExpropMatchResult=this.ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value,
                currentResult,
                ctxt);
            }
            else
            {
              // Covers a value the pattern did not ask for and an expected value that is missing;
              // both end the enumeration with no results.
              if (!(c.Expr.HasValue == false && this.ExprPropMatcher.Specified == false))
              {
                // to fail, the yield break must occur
                yield break;
              }
              ExpropMatchResult=MatchResult.SingleElementSequence(currentResult);
            }
            foreach (IMatchResult ExprMatchResult in ExpropMatchResult)
            {
                currentResult = ExprMatchResult;
                #region match none here

              // Each yielded result has passed through both the Name step and the Expr step.
              yield return currentResult;
            #endregion
            }
            #endregion
        }
        #endregion
    } else {
    }
  }
}
  }
}
