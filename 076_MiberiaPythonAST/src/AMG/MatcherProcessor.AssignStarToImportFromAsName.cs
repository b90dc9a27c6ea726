/*
 * Checks Python syntax-tree nodes against patterns. Each matcher first tests that a node has one
 * concrete type, then hands each of its properties, in a fixed order, to a sub-matcher supplied at
 * construction. Match gives a single result and stops at the first failing property.
 * MultiMatchCompound lazily yields every combined result, and each property's result becomes the
 * starting state of the next property, so bindings build up from left to right. Optional
 * properties go through an OptionMatcher whose Specified flag must agree with whether the node
 * holds a value, and GenerateMatchinePattern writes the same structure out as pattern text by
 * recursing into the sub-matchers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class PyAssignStarMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Lazily lists every way the node matches. For each result of the star-targets sequence
      /// matcher, called with a starting argument of 0, it yields every right-hand-side result that
      /// starts from it, so the output is the cross product in nested order. A node of any other
      /// type yields an empty sequence, which callers see as no match rather than as an exception.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyAssignStar)
        {
          var c = (PyAssignStar)compound;
          foreach (IMatchResult StarTargetsAssignMatchResult in StarTargetsAssignPropMatcher.MultiMatch(0, c.StarTargetsAssign, currentResult, ctxt))
          {
            // currentResult is reassigned from the outer loop variable on every pass, so each
            // right-hand-side search starts from its own star-targets result and never from the
            // last inner result of an earlier pass.
            currentResult = StarTargetsAssignMatchResult;
            foreach (IMatchResult AnnotatedRhsMatchResult in AnnotatedRhsPropMatcher.MultiMatchCompound(c.AnnotatedRhs, currentResult, ctxt))
            {
              currentResult = AnnotatedRhsMatchResult;
              yield return currentResult;
            }
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// Writes the type name, then one clause per property joined by "&amp;", in the same order
      /// MultiMatchCompound visits them. If the two sub-matchers write A and B, the output is
      /// "(PyAssignStar _: ((@`_.StarTargetsAssign` :A)&amp;(@`_.AnnotatedRhs` :B)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyAssignStar _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.StarTargetsAssign` :");
        StarTargetsAssignPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AnnotatedRhs` :");
        AnnotatedRhsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyStarTargetsAssign by handing its single StarTargets compound to one sub-matcher.
    /// </summary>
    public class PyStarTargetsAssignMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for StarTargets, set once at construction and used by Match,
      /// MultiMatchCompound and the pattern text alike.
      /// </summary>
      private IMatcher StarTargetsPropMatcher;
    
      public PyStarTargetsAssignMatcher(IMatcher StarTargetsPropMatcher)
      {
        this.StarTargetsPropMatcher = StarTargetsPropMatcher;
      }
      
      /// <summary>
      /// Any other node type gives MatchResult.Fail. Otherwise the result is a success seed
      /// combined with the StarTargets result.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyStarTargetsAssign)
        {
          var c = (PyStarTargetsAssign)compound;
          // Success seed into which each property's result is folded through Combine.
          ret = new MatchResult(true);
          var propMatch = StarTargetsPropMatcher.MatchCompound(c.StarTargets);
          if(!propMatch.Success)
          {
            // On failure the property's own result is returned unchanged, not the seed, so callers
            // receive the property's failure object.
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Yields one result for each StarTargets result, each built on top of currBs. If the
      /// sub-matcher finds nothing, or the node has another type, the sequence is empty.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyStarTargetsAssign)
        {
          var c = (PyStarTargetsAssign)compound;
          foreach (IMatchResult StarTargetsMatchResult in StarTargetsPropMatcher.MultiMatchCompound(c.StarTargets, currentResult, ctxt))
          {
            currentResult = StarTargetsMatchResult;
            yield return currentResult;
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// A sub-matcher that writes X gives "(PyStarTargetsAssign _: ((@`_.StarTargets` :X)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyStarTargetsAssign _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.StarTargets` :");
        StarTargetsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyAsName by its Name. Name is an atom, so the atom entry points are used here
    /// instead of the compound ones.
    /// </summary>
    public class PyAsNameMatcher : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;
    
      public PyAsNameMatcher(IMatcher NamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyAsName)
        {
          var c = (PyAsName)compound;
          ret = new MatchResult(true);
          // Name goes through MatchAtom, and a failing result from it is returned as is.
          var propMatch = NamePropMatcher.MatchAtom(c.Name);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Yields each result of matching the Name atom from currBs onward. A node of another type
      /// yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyAsName)
        {
          var c = (PyAsName)compound;
          foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
          {
            currentResult = NameMatchResult;
            yield return currentResult;
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// A sub-matcher that writes X gives "(PyAsName _: ((@`_.Name` :X)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyAsName _");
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
    /// Matches a PyExcept by its optional ExprAsName first, then by its Body.
    /// </summary>
    public class PyExceptMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// The Specified flag says whether the pattern expects an ExprAsName, and Matcher is
      /// consulted only when it does and the node has one.
      /// </summary>
      private OptionMatcher ExprAsNamePropMatcher;
      private IMatcher BodyPropMatcher;
    
      public PyExceptMatcher(OptionMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher)
      {
        this.ExprAsNamePropMatcher = ExprAsNamePropMatcher;
        this.BodyPropMatcher = BodyPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyExcept)
        {
          var c = (PyExcept)compound;
          ret = new MatchResult(true);
          IMatchResult propMatch;
          // Presence must agree. A value with a specified pattern runs the inner matcher, and no
          // value with no pattern is a plain success. A value without a pattern, or a pattern
          // without a value, fails without calling Matcher.
          if(c.ExprAsName.HasValue && ExprAsNamePropMatcher.Specified)
          {
            propMatch = ExprAsNamePropMatcher.Matcher.MatchCompound(c.ExprAsName.Value);
          }
          else if(!c.ExprAsName.HasValue && !ExprAsNamePropMatcher.Specified)
          {
            propMatch = new MatchResult(true);
          }
          else
          {
            propMatch = MatchResult.Fail;
          }
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
          // Body is reached only after ExprAsName succeeded, so any failing result returned comes
          // from the first property that failed.
          propMatch = BodyPropMatcher.MatchCompound(c.Body);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Lists the ExprAsName results, then every Body result for each of them. When ExprAsName is
      /// absent and unspecified, the incoming state stands in for its result, so Body still runs
      /// once from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyExcept)
        {
          var c = (PyExcept)compound;
          IEnumerable<IMatchResult> ExprAsNamepropMatchResult;
          if(c.ExprAsName.HasValue && ExprAsNamePropMatcher.Specified)
          ExprAsNamepropMatchResult = ExprAsNamePropMatcher.Matcher.MultiMatchCompound(c.ExprAsName.Value, currentResult, ctxt);
          else if(!c.ExprAsName.HasValue && !ExprAsNamePropMatcher.Specified)
          {
            // Wraps currBs in a one-element sequence, so the loop below runs exactly once with the
            // incoming state unchanged.
            ExprAsNamepropMatchResult = MatchResult.SingleElementSequence(currentResult);
          }
          else
          {
            // A presence mismatch ends the sequence before it yields anything, which matches the
            // Fail that Match returns in the same case.
            yield break;
          }
          foreach (IMatchResult ExprAsNameMatchResult in ExprAsNamepropMatchResult)
          {
            currentResult = ExprAsNameMatchResult;
            // The Body search starts from the ExprAsName result, so each yielded result carries
            // bindings from both properties.
            foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
            {
              currentResult = BodyMatchResult;
              yield return currentResult;
            }
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// The ExprAsName clause is written by the OptionMatcher itself rather than by its inner
      /// Matcher, so the clause appears whether or not Specified is set.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyExcept _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExprAsName` :");
        ExprAsNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Body` :");
        BodyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyExcepts by its sequence of except clauses, then by its optional Else, then by
    /// its optional Finally, in that order.
    /// </summary>
    public class PyExceptsMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sequence matcher over the PyExcept items. It receives the whole Excepts collection, not
      /// one item at a time.
      /// </summary>
      private ISeqMatcher<PyExcept> ExceptsPropMatcher;
      private OptionMatcher ElsePropMatcher;
      private OptionMatcher FinallyPropMatcher;
    
      public PyExceptsMatcher(ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
      {
        this.ExceptsPropMatcher = ExceptsPropMatcher;
        this.ElsePropMatcher = ElsePropMatcher;
        this.FinallyPropMatcher = FinallyPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyExcepts)
        {
          var c = (PyExcepts)compound;
          ret = new MatchResult(true);
          IMatchResult propMatch;
          // The whole Excepts collection goes to the sequence matcher with a starting argument of
          // 0.
          propMatch = ExceptsPropMatcher.Match(0, c.Excepts);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
          // Same presence rule as the other optional properties. For example, a node with Finally
          // but no Else, matched against a pattern whose Else is specified, fails here before
          // Finally is examined.
          if(c.Else.HasValue && ElsePropMatcher.Specified)
          {
            propMatch = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
          }
          else if(!c.Else.HasValue && !ElsePropMatcher.Specified)
          {
            propMatch = new MatchResult(true);
          }
          else
          {
            propMatch = MatchResult.Fail;
          }
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
          // Finally is checked only after Excepts and Else have both succeeded.
          if(c.Finally.HasValue && FinallyPropMatcher.Specified)
          {
            propMatch = FinallyPropMatcher.Matcher.MatchCompound(c.Finally.Value);
          }
          else if(!c.Finally.HasValue && !FinallyPropMatcher.Specified)
          {
            propMatch = new MatchResult(true);
          }
          else
          {
            propMatch = MatchResult.Fail;
          }
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Three nested enumerations: every Excepts result, then every Else result built on it, then
      /// every Finally result built on that. Each yielded result carries the bindings of all three
      /// properties.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyExcepts)
        {
          var c = (PyExcepts)compound;
          foreach (IMatchResult ExceptsMatchResult in ExceptsPropMatcher.MultiMatch(0, c.Excepts, currentResult, ctxt))
          {
            currentResult = ExceptsMatchResult;
            IEnumerable<IMatchResult> ElsepropMatchResult;
            if(c.Else.HasValue && ElsePropMatcher.Specified)
            ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
            else if(!c.Else.HasValue && !ElsePropMatcher.Specified)
            {
              ElsepropMatchResult = MatchResult.SingleElementSequence(currentResult);
            }
            else
            {
              // Whether Else is present, and the Specified flag, do not depend on the Excepts
              // result. If this check fails on one pass it fails on every pass, so ending the
              // iterator here loses no results.
              yield break;
            }
            foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
            {
              // Reassigning from the loop variable means each Finally search starts from its own
              // Else result, not from the last Finally result of an earlier pass.
              currentResult = ElseMatchResult;
              IEnumerable<IMatchResult> FinallypropMatchResult;
              if(c.Finally.HasValue && FinallyPropMatcher.Specified)
              FinallypropMatchResult = FinallyPropMatcher.Matcher.MultiMatchCompound(c.Finally.Value, currentResult, ctxt);
              else if(!c.Finally.HasValue && !FinallyPropMatcher.Specified)
              {
                FinallypropMatchResult = MatchResult.SingleElementSequence(currentResult);
              }
              else
              {
                // The Finally check is the same on every pass, and on the first pass it runs
                // before anything is yielded. Stopping here therefore gives the same empty outcome
                // as skipping each pass.
                yield break;
              }
              foreach (IMatchResult FinallyMatchResult in FinallypropMatchResult)
              {
                currentResult = FinallyMatchResult;
                yield return currentResult;
              }
            }
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// Sub-matchers that write E, L and F give "(PyExcepts _: ((@`_.Excepts` :E)&amp;(@`_.Else`
      /// :L)&amp;(@`_.Finally` :F)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyExcepts _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Excepts` :");
        ExceptsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Else` :");
        ElsePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Finally` :");
        FinallyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyExprAsName by its required Expr, then by its optional AsName.
    /// </summary>
    public class PyExprAsNameMatcher : BaseTypeMatcher
    {
      private IMatcher ExprPropMatcher;
      private OptionMatcher AsNamePropMatcher;
    
      public PyExprAsNameMatcher(IMatcher ExprPropMatcher, OptionMatcher AsNamePropMatcher)
      {
        this.ExprPropMatcher = ExprPropMatcher;
        this.AsNamePropMatcher = AsNamePropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyExprAsName)
        {
          var c = (PyExprAsName)compound;
          ret = new MatchResult(true);
          IMatchResult propMatch;
          // Expr is required, so it goes straight to its sub-matcher, and AsName is examined only
          // if Expr succeeds.
          propMatch = ExprPropMatcher.MatchCompound(c.Expr);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
          // A present AsName needs a specified pattern and vice versa. Any mismatch fails.
          if(c.AsName.HasValue && AsNamePropMatcher.Specified)
          {
            propMatch = AsNamePropMatcher.Matcher.MatchCompound(c.AsName.Value);
          }
          else if(!c.AsName.HasValue && !AsNamePropMatcher.Specified)
          {
            propMatch = new MatchResult(true);
          }
          else
          {
            propMatch = MatchResult.Fail;
          }
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// For each Expr result it yields the AsName results that start from it, or, when AsName is
      /// absent and unspecified, the Expr result itself.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyExprAsName)
        {
          var c = (PyExprAsName)compound;
          foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
          {
            currentResult = ExprMatchResult;
            IEnumerable<IMatchResult> AsNamepropMatchResult;
            if(c.AsName.HasValue && AsNamePropMatcher.Specified)
            AsNamepropMatchResult = AsNamePropMatcher.Matcher.MultiMatchCompound(c.AsName.Value, currentResult, ctxt);
            else if(!c.AsName.HasValue && !AsNamePropMatcher.Specified)
            {
              AsNamepropMatchResult = MatchResult.SingleElementSequence(currentResult);
            }
            else
            {
              // The AsName presence check gives the same answer on every Expr pass. A mismatch
              // therefore yields nothing at all, just as Match fails.
              yield break;
            }
            foreach (IMatchResult AsNameMatchResult in AsNamepropMatchResult)
            {
              currentResult = AsNameMatchResult;
              yield return currentResult;
            }
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// Sub-matchers that write A and B give "(PyExprAsName _: ((@`_.Expr` :A)&amp;(@`_.AsName`
      /// :B)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyExprAsName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AsName` :");
        AsNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyDotOrEllipsis by its single Punctuator, which is an atom.
    /// </summary>
    public class PyDotOrEllipsisMatcher : BaseTypeMatcher
    {
      private IMatcher PunctuatorPropMatcher;
    
      public PyDotOrEllipsisMatcher(IMatcher PunctuatorPropMatcher)
      {
        this.PunctuatorPropMatcher = PunctuatorPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyDotOrEllipsis)
        {
          var c = (PyDotOrEllipsis)compound;
          ret = new MatchResult(true);
          // Punctuator is an atom, so MatchAtom is used, and its failing result is returned
          // unchanged.
          var propMatch = PunctuatorPropMatcher.MatchAtom(c.Punctuator);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Yields each result of matching the Punctuator atom from currBs onward, or nothing for
      /// another node type.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyDotOrEllipsis)
        {
          var c = (PyDotOrEllipsis)compound;
          foreach (IMatchResult PunctuatorMatchResult in PunctuatorPropMatcher.MultiMatchAtom(c.Punctuator, currentResult, ctxt))
          {
            currentResult = PunctuatorMatchResult;
            yield return currentResult;
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// A sub-matcher that writes P gives "(PyDotOrEllipsis _: ((@`_.Punctuator` :P)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyDotOrEllipsis _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Punctuator` :");
        PunctuatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyDottedAsName by its required DottedName compound, then by its optional Alias.
    /// </summary>
    public class PyDottedAsNameMatcher : BaseTypeMatcher
    {
      private IMatcher DottedNamePropMatcher;
      private OptionMatcher AliasPropMatcher;
    
      public PyDottedAsNameMatcher(IMatcher DottedNamePropMatcher, OptionMatcher AliasPropMatcher)
      {
        this.DottedNamePropMatcher = DottedNamePropMatcher;
        this.AliasPropMatcher = AliasPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyDottedAsName)
        {
          var c = (PyDottedAsName)compound;
          ret = new MatchResult(true);
          IMatchResult propMatch;
          // DottedName is required and checked first, so a failure here means Alias is never
          // examined.
          propMatch = DottedNamePropMatcher.MatchCompound(c.DottedName);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
          // Alias follows the presence rule: both present runs the inner matcher, both absent
          // succeeds, and a mismatch fails.
          if(c.Alias.HasValue && AliasPropMatcher.Specified)
          {
            propMatch = AliasPropMatcher.Matcher.MatchCompound(c.Alias.Value);
          }
          else if(!c.Alias.HasValue && !AliasPropMatcher.Specified)
          {
            propMatch = new MatchResult(true);
          }
          else
          {
            propMatch = MatchResult.Fail;
          }
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// For each DottedName result it yields the Alias results built on it. When Alias is absent
      /// and unspecified, it yields the DottedName result unchanged.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyDottedAsName)
        {
          var c = (PyDottedAsName)compound;
          foreach (IMatchResult DottedNameMatchResult in DottedNamePropMatcher.MultiMatchCompound(c.DottedName, currentResult, ctxt))
          {
            currentResult = DottedNameMatchResult;
            IEnumerable<IMatchResult> AliaspropMatchResult;
            if(c.Alias.HasValue && AliasPropMatcher.Specified)
            AliaspropMatchResult = AliasPropMatcher.Matcher.MultiMatchCompound(c.Alias.Value, currentResult, ctxt);
            else if(!c.Alias.HasValue && !AliasPropMatcher.Specified)
            {
              AliaspropMatchResult = MatchResult.SingleElementSequence(currentResult);
            }
            else
            {
              // The Alias presence check does not depend on the DottedName result, so ending the
              // sequence on a mismatch loses no results.
              yield break;
            }
            foreach (IMatchResult AliasMatchResult in AliaspropMatchResult)
            {
              currentResult = AliasMatchResult;
              yield return currentResult;
            }
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// Sub-matchers that write D and A give "(PyDottedAsName _: ((@`_.DottedName`
      /// :D)&amp;(@`_.Alias` :A)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyDottedAsName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.DottedName` :");
        DottedNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Alias` :");
        AliasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    /// <summary>
    /// Matches a PyDottedName by passing its whole Names collection to a sequence matcher over
    /// PyName items.
    /// </summary>
    public class PyDottedNameMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<PyName> NamesPropMatcher;
    
      public PyDottedNameMatcher(ISeqMatcher<PyName> NamesPropMatcher)
      {
        this.NamesPropMatcher = NamesPropMatcher;
      }
      
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult ret;
        if (compound is PyDottedName)
        {
          var c = (PyDottedName)compound;
          ret = new MatchResult(true);
          IMatchResult propMatch;
          // The sequence matcher receives the full Names collection with a starting argument of 0,
          // and its result decides the whole match.
          propMatch = NamesPropMatcher.Match(0, c.Names);
          if(!propMatch.Success)
          {
            return propMatch;
          }
          ret = ret.Combine(propMatch);
        }
        else
        {
          ret = MatchResult.Fail;
        }
        return ret;
      }
    
      /// <summary>
      /// Yields each result of the Names sequence matcher started from currBs, or nothing for
      /// another node type.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyDottedName)
        {
          var c = (PyDottedName)compound;
          foreach (IMatchResult NamesMatchResult in NamesPropMatcher.MultiMatch(0, c.Names, currentResult, ctxt))
          {
            currentResult = NamesMatchResult;
            yield return currentResult;
          }
        }
        else
        {
          
        }
      }

      /// <summary>
      /// A sequence matcher that writes N gives "(PyDottedName _: ((@`_.Names` :N)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyDottedName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Names` :");
        NamesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      
    }
    
    public partial class PyImportFromAsNameMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for the Name property, set once at construction.
      /// </summary>
      private IMatcher NamePropMatcher;
      /// <summary>
      /// Optional matcher for AsName. Like the other optional properties in this file, it holds a
      /// Specified flag and an inner Matcher.
      /// </summary>
      private OptionMatcher AsNamePropMatcher;
    
      /// <summary>
      /// Both sub-matchers are stored exactly as given, with no null check at this point.
      /// </summary>
      public PyImportFromAsNameMatcher(IMatcher NamePropMatcher, OptionMatcher AsNamePropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
        this.AsNamePropMatcher = AsNamePropMatcher;
      }
      
    }
  }
}
