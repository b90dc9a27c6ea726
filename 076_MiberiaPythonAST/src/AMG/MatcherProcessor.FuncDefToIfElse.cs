/*
 * Structural matchers for Python syntax-tree nodes: function definitions, `if` statements, and the
 * `elif`/`else` chains that follow them. Each matcher holds one sub-matcher per node property.
 * `Match` first checks the node's type, then tests the properties in a fixed order, returning the
 * first failing result or the combination of all successes. `MultiMatchCompound` nests one
 * enumeration per property and feeds each step's result into the next, so it yields every
 * combination of alternative matches. `GenerateMatchinePattern` writes the same property list as
 * text, joining the property clauses with "&".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    /// <summary>
    /// Matches a `PyFuncDef` against seven property matchers. Name and Block are required and
    /// always delegated. The other five are optional and held as OptionMatcher, whose Specified
    /// flag must agree with whether the node has that property.
    /// </summary>
    public class PyFuncDefMatcher : BaseTypeMatcher
    {
      //PyFuncDef
      private OptionMatcher DecoratorsPropMatcher;
      /// <summary>
      /// Async and Name are matched with the atom-level calls (`MatchAtom`/`MultiMatchAtom`), while
      /// the other properties use the compound-level calls.
      /// </summary>
      private OptionMatcher AsyncPropMatcher;
      private IMatcher NamePropMatcher;
      private OptionMatcher ParamsPropMatcher;
      private OptionMatcher ArrowExprPropMatcher;
      private OptionMatcher FuncTypeCommentPropMatcher;
      private IMatcher BlockPropMatcher;

      /// <summary>
      /// The fields are stored as given, with no null check. Parameter order is the same order in
      /// which the properties are tested and printed.
      /// </summary>
      public PyFuncDefMatcher (OptionMatcher DecoratorsPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ArrowExprPropMatcher, OptionMatcher FuncTypeCommentPropMatcher, IMatcher BlockPropMatcher)
      {
        this.DecoratorsPropMatcher = DecoratorsPropMatcher;
        this.AsyncPropMatcher = AsyncPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
        this.ParamsPropMatcher = ParamsPropMatcher;
        this.ArrowExprPropMatcher = ArrowExprPropMatcher;
        this.FuncTypeCommentPropMatcher = FuncTypeCommentPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
      }

      /// <summary>
      /// Returns `MatchResult.Fail` for any node that is not a `PyFuncDef`. Otherwise the result
      /// starts as an empty success and grows through `Combine` with each property's result, from
      /// Decorators through Block.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyFuncDef)
        {
          PyFuncDef c = (PyFuncDef)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult DecoratorspropMatchResult;
          // Optional-property rule: if the node has the value and the pattern specifies it, the
          // inner matcher decides. If both are absent, the property counts as an empty success.
          // Any mismatch fails. For example, a function with no decorators checked against a
          // pattern that specifies Decorators fails here.
          if (c.Decorators.HasValue && DecoratorsPropMatcher.Specified) DecoratorspropMatchResult = DecoratorsPropMatcher.Matcher.MatchCompound(c.Decorators.Value);
          else if (!c.Decorators.HasValue && !DecoratorsPropMatcher.Specified) DecoratorspropMatchResult = new MatchResult(true);
          else DecoratorspropMatchResult = MatchResult.Fail;
          // The failing result is returned as is, so later properties are never examined and
          // nothing collected so far is kept.
          if (!DecoratorspropMatchResult.Success) return DecoratorspropMatchResult;
          // `Combine` merges what this property's match produced into the running result that
          // `Match` finally returns.
          currentResult = currentResult.Combine(DecoratorspropMatchResult);
          IMatchResult AsyncpropMatchResult;
          if (c.Async.HasValue && AsyncPropMatcher.Specified) AsyncpropMatchResult = AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value);
          else if (!c.Async.HasValue && !AsyncPropMatcher.Specified) AsyncpropMatchResult = new MatchResult(true);
          else AsyncpropMatchResult = MatchResult.Fail;
          if (!AsyncpropMatchResult.Success) return AsyncpropMatchResult;
          currentResult = currentResult.Combine(AsyncpropMatchResult);
          // Name is not optional, so it is matched directly with no presence check.
          IMatchResult NamepropMatchResult = NamePropMatcher.MatchAtom(c.Name);
          if (!NamepropMatchResult.Success) return NamepropMatchResult;
          currentResult = currentResult.Combine(NamepropMatchResult);
          IMatchResult ParamspropMatchResult;
          if (c.Params.HasValue && ParamsPropMatcher.Specified) ParamspropMatchResult = ParamsPropMatcher.Matcher.MatchCompound(c.Params.Value);
          else if (!c.Params.HasValue && !ParamsPropMatcher.Specified) ParamspropMatchResult = new MatchResult(true);
          else ParamspropMatchResult = MatchResult.Fail;
          if (!ParamspropMatchResult.Success) return ParamspropMatchResult;
          currentResult = currentResult.Combine(ParamspropMatchResult);
          IMatchResult ArrowExprpropMatchResult;
          if (c.ArrowExpr.HasValue && ArrowExprPropMatcher.Specified) ArrowExprpropMatchResult = ArrowExprPropMatcher.Matcher.MatchCompound(c.ArrowExpr.Value);
          else if (!c.ArrowExpr.HasValue && !ArrowExprPropMatcher.Specified) ArrowExprpropMatchResult = new MatchResult(true);
          else ArrowExprpropMatchResult = MatchResult.Fail;
          if (!ArrowExprpropMatchResult.Success) return ArrowExprpropMatchResult;
          currentResult = currentResult.Combine(ArrowExprpropMatchResult);
          IMatchResult FuncTypeCommentpropMatchResult;
          if (c.FuncTypeComment.HasValue && FuncTypeCommentPropMatcher.Specified) FuncTypeCommentpropMatchResult = FuncTypeCommentPropMatcher.Matcher.MatchCompound(c.FuncTypeComment.Value);
          else if (!c.FuncTypeComment.HasValue && !FuncTypeCommentPropMatcher.Specified) FuncTypeCommentpropMatchResult = new MatchResult(true);
          else FuncTypeCommentpropMatchResult = MatchResult.Fail;
          if (!FuncTypeCommentpropMatchResult.Success) return FuncTypeCommentpropMatchResult;
          currentResult = currentResult.Combine(FuncTypeCommentpropMatchResult);
          // Block is the last property checked. A failure here still discards all earlier
          // successes.
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Lazy backtracking form of `Match`. `currBs` is the result built up so far by the caller.
      /// Each property matcher gets the current result plus the shared context and may yield
      /// several extended results. If the Decorators matcher yields 2 results and the Block matcher
      /// yields 3 for each, 6 results come out, grouped by decorator result.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // `currentResult` is shared by all the nested loops. Each loop level reassigns it before
        // passing it down, so every inner matcher is seeded with the result chosen by its
        // enclosing loop.
        IMatchResult currentResult = currBs;
        if (compound is PyFuncDef)
        {
          PyFuncDef c = (PyFuncDef)compound;
          IEnumerable<IMatchResult> DecoratorspropMatchResult;
          // Same presence rule as in `Match`, but a mismatch ends the whole iterator. The tests
          // depend only on the node and the matchers, never on the loop variables, so a mismatch
          // is found on the first pass, before anything is yielded.
          if (c.Decorators.HasValue && DecoratorsPropMatcher.Specified) DecoratorspropMatchResult = DecoratorsPropMatcher.Matcher.MultiMatchCompound(c.Decorators.Value, currentResult, ctxt);
          else if (!c.Decorators.HasValue && !DecoratorsPropMatcher.Specified) DecoratorspropMatchResult = MatchResult.SingleElementSequence(currentResult);
          else yield break;
		  foreach (IMatchResult DecoratorsMatchResult in DecoratorspropMatchResult)
		  {
		    // Without this reassignment, the next property would be matched against the stale seed
		    // and lose whatever the decorator match added.
		    currentResult = DecoratorsMatchResult;
            IEnumerable<IMatchResult> AsyncpropMatchResult;
            if (c.Async.HasValue && AsyncPropMatcher.Specified) AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, currentResult, ctxt);
            else if (!c.Async.HasValue && !AsyncPropMatcher.Specified) AsyncpropMatchResult = MatchResult.SingleElementSequence(currentResult);
            else yield break;
		    foreach (IMatchResult AsyncMatchResult in AsyncpropMatchResult)
		    {
		      currentResult = AsyncMatchResult;
			  // Name alternatives are enumerated from the result of the current Async alternative.
			  foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
			  {
			    currentResult = NameMatchResult;
                IEnumerable<IMatchResult> ParamspropMatchResult;
                if (c.Params.HasValue && ParamsPropMatcher.Specified) ParamspropMatchResult = ParamsPropMatcher.Matcher.MultiMatchCompound(c.Params.Value, currentResult, ctxt);
                else if (!c.Params.HasValue && !ParamsPropMatcher.Specified) ParamspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                else yield break;
			    foreach (IMatchResult ParamsMatchResult in ParamspropMatchResult)
			    {
			      currentResult = ParamsMatchResult;
                  IEnumerable<IMatchResult> ArrowExprpropMatchResult;
                  if (c.ArrowExpr.HasValue && ArrowExprPropMatcher.Specified) ArrowExprpropMatchResult = ArrowExprPropMatcher.Matcher.MultiMatchCompound(c.ArrowExpr.Value, currentResult, ctxt);
                  else if (!c.ArrowExpr.HasValue && !ArrowExprPropMatcher.Specified) ArrowExprpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                  else yield break;
			      foreach (IMatchResult ArrowExprMatchResult in ArrowExprpropMatchResult)
			      {
			        currentResult = ArrowExprMatchResult;
                    IEnumerable<IMatchResult> FuncTypeCommentpropMatchResult;
                    if (c.FuncTypeComment.HasValue && FuncTypeCommentPropMatcher.Specified) FuncTypeCommentpropMatchResult = FuncTypeCommentPropMatcher.Matcher.MultiMatchCompound(c.FuncTypeComment.Value, currentResult, ctxt);
                    else if (!c.FuncTypeComment.HasValue && !FuncTypeCommentPropMatcher.Specified) FuncTypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else yield break;
			        foreach (IMatchResult FuncTypeCommentMatchResult in FuncTypeCommentpropMatchResult)
			        {
			          currentResult = FuncTypeCommentMatchResult;
			          // Block is the innermost loop, so each Block alternative completes one full
			          // combination of all seven properties.
			          foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
			          {
			            currentResult = BlockMatchResult;
			            // Each yielded result already contains everything bound by the outer
			            // loops. A consumer that stops early leaves the remaining combinations
			            // unexplored.
			            yield return currentResult;
			          }
			        }
			      }
			    }
			  }
			}
		  }
        }
        else yield break;
      }

      /// <summary>
      /// Writes the pattern as text: the type name with the placeholder `_`, then one parenthesised
      /// clause per property in the order `Match` tests them. Each clause is prefixed with its
      /// property path such as "@`_.Name` :", and the clauses are joined by "&amp;".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyFuncDef _");
        builder.Append(": (");
        builder.Append("(");
        //Decorators
        builder.Append("@`_.Decorators` :");
        // Optional properties are rendered by their OptionMatcher, so whatever form it uses for an
        // unspecified property appears inside this clause.
        DecoratorsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // "&" separates adjacent clauses only, so no separator follows the last property.
        builder.Append("&");
        builder.Append("(");
        //Async
        builder.Append("@`_.Async` :");
        AsyncPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Name
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Params
        builder.Append("@`_.Params` :");
        ParamsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //ArrowExpr
        builder.Append("@`_.ArrowExpr` :");
        ArrowExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //FuncTypeComment
        builder.Append("@`_.FuncTypeComment` :");
        FuncTypeCommentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Block
        builder.Append("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        // These two closers balance the "(" that opens the property list and the "(" at the very
        // start of the pattern.
        builder.Append(")");
        builder.Append(")");
      }

    }
    /// <summary>
    /// Matches a `PyElifStatElif`. All three properties are required, so each sub-matcher is called
    /// directly with no presence check.
    /// </summary>
    public class PyElifStatElifMatcher : BaseTypeMatcher
    {
      //PyElifStatElif
      private IMatcher NamedExprPropMatcher;
      private IMatcher BlockPropMatcher;
      private IMatcher ElifStatPropMatcher;

      public PyElifStatElifMatcher (IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
      {
        this.NamedExprPropMatcher = NamedExprPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
        this.ElifStatPropMatcher = ElifStatPropMatcher;
      }

      /// <summary>
      /// Checks NamedExpr, then Block, then ElifStat, returning the first failing result unchanged
      /// and otherwise the combination of all three.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyElifStatElif)
        {
          PyElifStatElif c = (PyElifStatElif)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult NamedExprpropMatchResult = NamedExprPropMatcher.MatchCompound(c.NamedExpr);
          if (!NamedExprpropMatchResult.Success) return NamedExprpropMatchResult;
          currentResult = currentResult.Combine(NamedExprpropMatchResult);
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);
          // ElifStat is matched like any required compound, so a nested matcher of this same kind
          // can handle a further link of the chain.
          IMatchResult ElifStatpropMatchResult = ElifStatPropMatcher.MatchCompound(c.ElifStat);
          if (!ElifStatpropMatchResult.Success) return ElifStatpropMatchResult;
          currentResult = currentResult.Combine(ElifStatpropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Three nested enumerations. The number of results is the product of the alternatives at
      /// each level, each level seeded by the result from the level above.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyElifStatElif)
        {
          PyElifStatElif c = (PyElifStatElif)compound;
		  foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, currentResult, ctxt))
		  {
		    currentResult = NamedExprMatchResult;
		    foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
		    {
		      currentResult = BlockMatchResult;
		      // Each ElifStat alternative is the last step of one full combination and is yielded
		      // directly.
		      foreach (IMatchResult ElifStatMatchResult in ElifStatPropMatcher.MultiMatchCompound(c.ElifStat, currentResult, ctxt))
		      {
		        currentResult = ElifStatMatchResult;
		        yield return currentResult;
		      }
		    }
		  }
        }
        else yield break;
      }

      /// <summary>
      /// Produces text of the form "(PyElifStatElif _: ((@`_.NamedExpr` :…)&amp;(@`_.Block`
      /// :…)&amp;(@`_.ElifStat` :…)))", where each ellipsis is written by the matching sub-matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyElifStatElif _");
        builder.Append(": (");
        builder.Append("(");
        //NamedExpr
        builder.Append("@`_.NamedExpr` :");
        NamedExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Block
        builder.Append("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //ElifStat
        builder.Append("@`_.ElifStat` :");
        ElifStatPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a `PyElifStatElse`: a required condition and block, followed by an optional Else
    /// property checked against an OptionMatcher.
    /// </summary>
    public class PyElifStatElseMatcher : BaseTypeMatcher
    {
      //PyElifStatElse
      private IMatcher NamedExprPropMatcher;
      private IMatcher BlockPropMatcher;
      private OptionMatcher ElsePropMatcher;

      public PyElifStatElseMatcher (IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
      {
        this.NamedExprPropMatcher = NamedExprPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
        this.ElsePropMatcher = ElsePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyElifStatElse)
        {
          PyElifStatElse c = (PyElifStatElse)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult NamedExprpropMatchResult = NamedExprPropMatcher.MatchCompound(c.NamedExpr);
          if (!NamedExprpropMatchResult.Success) return NamedExprpropMatchResult;
          currentResult = currentResult.Combine(NamedExprpropMatchResult);
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);
          IMatchResult ElsepropMatchResult;
          // If the node has an Else and the pattern specifies one, the inner matcher decides. If
          // neither does, the result is an empty success. A node with an Else against a pattern
          // without one, or the reverse, fails.
          if (c.Else.HasValue && ElsePropMatcher.Specified) ElsepropMatchResult = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
          else if (!c.Else.HasValue && !ElsePropMatcher.Specified) ElsepropMatchResult = new MatchResult(true);
          else ElsepropMatchResult = MatchResult.Fail;
          if (!ElsepropMatchResult.Success) return ElsepropMatchResult;
          currentResult = currentResult.Combine(ElsepropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Enumerates NamedExpr and Block alternatives, then applies the Else presence rule inside
      /// the Block loop.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyElifStatElse)
        {
          PyElifStatElse c = (PyElifStatElse)compound;
		  foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, currentResult, ctxt))
		  {
		    currentResult = NamedExprMatchResult;
		    foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
		    {
		      currentResult = BlockMatchResult;
              IEnumerable<IMatchResult> ElsepropMatchResult;
              if (c.Else.HasValue && ElsePropMatcher.Specified) ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
              else if (!c.Else.HasValue && !ElsePropMatcher.Specified) ElsepropMatchResult = MatchResult.SingleElementSequence(currentResult);
              else yield break;
		      foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
		      {
		        currentResult = ElseMatchResult;
		        yield return currentResult;
		      }
		    }
		  }
        }
        else yield break;
      }

      /// <summary>
      /// The Else clause is printed through the OptionMatcher whether or not it is specified.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyElifStatElse _");
        builder.Append(": (");
        builder.Append("(");
        //NamedExpr
        builder.Append("@`_.NamedExpr` :");
        NamedExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Block
        builder.Append("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Else
        builder.Append("@`_.Else` :");
        ElsePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a `PyElse`, whose only property is its block.
    /// </summary>
    public class PyElseMatcher : BaseTypeMatcher
    {
      //PyElse
      private IMatcher BlockPropMatcher;

      public PyElseMatcher (IMatcher BlockPropMatcher)
      {
        this.BlockPropMatcher = BlockPropMatcher;
      }

      /// <summary>
      /// With a single property, the result is just the Block result combined into an empty
      /// success, or the Block failure itself.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyElse)
        {
          PyElse c = (PyElse)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Yields one result per Block alternative, each built on `currBs`.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyElse)
        {
          PyElse c = (PyElse)compound;
		  foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
		  {
		    currentResult = BlockMatchResult;
		    yield return currentResult;
		  }
        }
        else yield break;
      }

      /// <summary>
      /// Example output: "(PyElse _: ((@`_.Block` :X)))", where X is whatever the Block matcher
      /// writes.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyElse _");
        builder.Append(": (");
        builder.Append("(");
        //Block
        builder.Append("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Same shape as `PyElifStatElifMatcher`, with three required properties. It differs only in
    /// the node type it accepts and the type name it prints.
    /// </summary>
    public class PyIfElifMatcher : BaseTypeMatcher
    {
      //PyIfElif
      private IMatcher NamedExprPropMatcher;
      private IMatcher BlockPropMatcher;
      private IMatcher ElifStatPropMatcher;

      public PyIfElifMatcher (IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, IMatcher ElifStatPropMatcher)
      {
        this.NamedExprPropMatcher = NamedExprPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
        this.ElifStatPropMatcher = ElifStatPropMatcher;
      }

      /// <summary>
      /// Any node that is not a `PyIfElif` fails at once, even one whose properties would otherwise
      /// match.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyIfElif)
        {
          PyIfElif c = (PyIfElif)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult NamedExprpropMatchResult = NamedExprPropMatcher.MatchCompound(c.NamedExpr);
          if (!NamedExprpropMatchResult.Success) return NamedExprpropMatchResult;
          currentResult = currentResult.Combine(NamedExprpropMatchResult);
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);
          IMatchResult ElifStatpropMatchResult = ElifStatPropMatcher.MatchCompound(c.ElifStat);
          if (!ElifStatpropMatchResult.Success) return ElifStatpropMatchResult;
          currentResult = currentResult.Combine(ElifStatpropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Results come out grouped by NamedExpr alternative first, then by Block, then by ElifStat.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult currentResult = currBs;
        if (compound is PyIfElif)
        {
          PyIfElif c = (PyIfElif)compound;
		  foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, currentResult, ctxt))
		  {
		    currentResult = NamedExprMatchResult;
		    foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
		    {
		      currentResult = BlockMatchResult;
		      foreach (IMatchResult ElifStatMatchResult in ElifStatPropMatcher.MultiMatchCompound(c.ElifStat, currentResult, ctxt))
		      {
		        currentResult = ElifStatMatchResult;
		        yield return currentResult;
		      }
		    }
		  }
        }
        else yield break;
      }

      /// <summary>
      /// The type name "PyIfElif" written here must match the node type tested in `Match` and
      /// `MultiMatchCompound`.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyIfElif _");
        builder.Append(": (");
        builder.Append("(");
        //NamedExpr
        builder.Append("@`_.NamedExpr` :");
        NamedExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //Block
        builder.Append("@`_.Block` :");
        BlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        //ElifStat
        builder.Append("@`_.ElifStat` :");
        ElifStatPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");

        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class PyIfElseMatcher : BaseTypeMatcher
    {
      //PyIfElse
      private IMatcher NamedExprPropMatcher;
      private IMatcher BlockPropMatcher;
      private OptionMatcher ElsePropMatcher;

      public PyIfElseMatcher (IMatcher NamedExprPropMatcher, IMatcher BlockPropMatcher, OptionMatcher ElsePropMatcher)
      {
        this.NamedExprPropMatcher = NamedExprPropMatcher;
        this.BlockPropMatcher = BlockPropMatcher;
        this.ElsePropMatcher = ElsePropMatcher;
      }

      /// <summary>
      /// Matches a `PyIfElse`: condition, then block, then an optional Else, stopping at the first
      /// property that fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is PyIfElse)
        {
          PyIfElse c = (PyIfElse)compound;
          IMatchResult currentResult = new MatchResult(true);
          IMatchResult NamedExprpropMatchResult = NamedExprPropMatcher.MatchCompound(c.NamedExpr);
          if (!NamedExprpropMatchResult.Success) return NamedExprpropMatchResult;
          currentResult = currentResult.Combine(NamedExprpropMatchResult);
          IMatchResult BlockpropMatchResult = BlockPropMatcher.MatchCompound(c.Block);
          if (!BlockpropMatchResult.Success) return BlockpropMatchResult;
          currentResult = currentResult.Combine(BlockpropMatchResult);
          IMatchResult ElsepropMatchResult;
          // Presence must agree: an `if` with an Else matches only a pattern that specifies Else,
          // and an `if` without one matches only a pattern that does not.
          if (c.Else.HasValue && ElsePropMatcher.Specified) ElsepropMatchResult = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
          else if (!c.Else.HasValue && !ElsePropMatcher.Specified) ElsepropMatchResult = new MatchResult(true);
          else ElsepropMatchResult = MatchResult.Fail;
          if (!ElsepropMatchResult.Success) return ElsepropMatchResult;
          currentResult = currentResult.Combine(ElsepropMatchResult);

          return currentResult;
        }
        else return MatchResult.Fail;
      }
    }

  }
}
