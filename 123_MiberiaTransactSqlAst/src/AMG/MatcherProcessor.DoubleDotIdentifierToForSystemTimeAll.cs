/*
 * Defines structural matchers for several T-SQL syntax-tree node types, each nested in
 * MatcherProcessor and derived from BaseTypeMatcher. Most matchers hold one child matcher per node
 * property. Each matcher whose methods appear below offers three views of the same pattern. Match
 * checks a node once, stops at the first property that fails and combines the successful partial
 * results. MultiMatchCompound lazily enumerates every way the properties can match, passing each
 * property's result on as the starting state for the next. GenerateMatchinePattern writes the
 * pattern as text, listing properties in the same order they are checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class TSqlDoubleDotIdentifierMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Stores the matcher for the optional Left part and the matcher for the Right part. The Left
      /// matcher is an OptionMatcher, so it also records whether a Left value is expected; Right is
      /// matched unconditionally.
      /// </summary>
      public TSqlDoubleDotIdentifierMatcher(OptionMatcher LeftPropMatcher, IMatcher RightPropMatcher) 
      {
        this.LeftPropMatcher = LeftPropMatcher;
        this.RightPropMatcher = RightPropMatcher;
      }
		    
      /// <summary>
      /// Single-shot match: any compound that is not a TSqlDoubleDotIdentifier fails outright. Left
      /// is checked before Right, and the first failing partial result is returned as is, so the
      /// caller sees that property's failure rather than a generic one.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlDoubleDotIdentifier)
        {
          TSqlDoubleDotIdentifier actual = (TSqlDoubleDotIdentifier)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          // Option rule: if Left is present and a value is expected, the inner matcher decides; if
          // Left is absent and none is expected, the step succeeds with an empty result; any
          // mismatch fails. For example, a node with no Left checked against a specified Left
          // matcher fails here without ever touching Right.
          if(actual.Left.HasValue && LeftPropMatcher.Specified)
            partial = LeftPropMatcher.Matcher.MatchCompound(actual.Left.Value);
          else if(!actual.Left.HasValue && !LeftPropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          // The running result is replaced by its combination with Left's partial result before
          // Right is tried, so a later failure discards it by returning early.
          result = result.Combine(partial);
          partial = RightPropMatcher.MatchCompound(actual.Right);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Backtracking form: returns a lazy sequence of every result under which the node
			/// matches, starting from the binding state currBs. Nothing runs until the caller
			/// enumerates, and a compound of another type yields an empty sequence rather than a
			/// failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlDoubleDotIdentifier)
        {
          TSqlDoubleDotIdentifier actual = (TSqlDoubleDotIdentifier)compound;
          IEnumerable<IMatchResult> pResponseIterator;
          // Same option rule as Match, but a mismatch ends the sequence with no results. The
          // absent-and-unexpected case wraps the unchanged state in a one-element sequence so the
          // Right loop still runs once.
          if(actual.Left.HasValue && LeftPropMatcher.Specified)
            pResponseIterator = LeftPropMatcher.Matcher.MultiMatchCompound(actual.Left.Value, response, ctxt);
          else if(!actual.Left.HasValue && !LeftPropMatcher.Specified)
            pResponseIterator = MatchResult.SingleElementSequence(response);
          else
            yield break;
          // The nested loops form a cross product: for each Left result, Right is enumerated
          // starting from that result, and every Right result is yielded. If Left gives 2 results
          // and Right gives 3 for each, 6 results are yielded, grouped by Left result.
          foreach(var iLeftResult in pResponseIterator)
          {
            // Resetting response at the top of each outer pass matters: the inner loop leaves
            // response holding the last Right result, and without this the next Right enumeration
            // would start from that instead of from the next Left result.
            response = iLeftResult;
            foreach(var iRightResult in RightPropMatcher.MultiMatchCompound(actual.Right, response, ctxt))
            {
              response = iRightResult; 
              yield return response;
            }
          }
        }
      }
  
      /// <summary>
      /// Appends the textual pattern, placing each child matcher's own text under the property path
      /// it applies to. With child texts L and R the output is (TSqlDoubleDotIdentifier _:
      /// ((@`_.Left` :L)&amp;(@`_.Right` :R))), where &amp; joins the property patterns.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlDoubleDotIdentifier _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Left` :");
          	LeftPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Right` :");
          	RightPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlEmptyStat node, which has no properties to check, so only the node type
    /// decides the outcome.
    /// </summary>
    public class TSqlEmptyStatMatcher : BaseTypeMatcher
    {

      public TSqlEmptyStatMatcher() 
      {
      }
		    
      /// <summary>
      /// Succeeds with an empty result for every TSqlEmptyStat and fails for any other compound.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlEmptyStat)
        {
          TSqlEmptyStat actual = (TSqlEmptyStat)compound;
          var result = new MatchResult(true);
          

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Yields currBs unchanged exactly once for a TSqlEmptyStat, adding nothing to it, and
			/// yields nothing for any other compound.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlEmptyStat)
        {
          TSqlEmptyStat actual = (TSqlEmptyStat)compound;
          yield return response;
          yield break;
        }
      }
  
      /// <summary>
      /// Produces (TSqlEmptyStat _) with no property list, since there is nothing inside the node
      /// to constrain.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlEmptyStat _");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlEqualDefault node by applying a single child matcher to its Default property.
    /// </summary>
    public class TSqlEqualDefaultMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the Default compound; the property is required, so there is no option handling
      /// around it.
      /// </summary>
      IMatcher DefaultPropMatcher;
      public TSqlEqualDefaultMatcher(IMatcher DefaultPropMatcher) 
      {
        this.DefaultPropMatcher = DefaultPropMatcher;
      }
		    
      /// <summary>
      /// Fails for other compound types. Otherwise the result is either the Default matcher's
      /// success combined into an initially successful result, or that matcher's failing result
      /// returned unchanged.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlEqualDefault)
        {
          TSqlEqualDefault actual = (TSqlEqualDefault)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          partial = DefaultPropMatcher.MatchCompound(actual.Default);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Passes every result of the Default matcher straight through, each one starting from
			/// currBs, so this yields exactly as many results as the child yields for
			/// actual.Default.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlEqualDefault)
        {
          TSqlEqualDefault actual = (TSqlEqualDefault)compound;
          var DefaultML = DefaultPropMatcher.MultiMatchCompound(actual.Default, response, ctxt);
          foreach(var rDefault in DefaultML)
          {
            response = rDefault; 
            yield return response;
          }
        }
      }
  
      /// <summary>
      /// Writes (TSqlEqualDefault _: ((@`_.Default` :D))), where D is the child matcher's text.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlEqualDefault _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Default` :");
          	DefaultPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlExprOrColumnPointer, whose Data property holds one of two alternatives
    /// identified by a Kind number; the ChoiceMatcher carries the Kind it expects.
    /// </summary>
    public class TSqlExprOrColumnPointerMatcher : BaseTypeMatcher
    {
      ChoiceMatcher DataPropMatcher;
      public TSqlExprOrColumnPointerMatcher(ChoiceMatcher DataPropMatcher) 
      {
        this.DataPropMatcher = DataPropMatcher;
      }
		    
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlExprOrColumnPointer)
        {
          TSqlExprOrColumnPointer actual = (TSqlExprOrColumnPointer)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          // The alternative is checked first: if the node's Data.Kind differs from the matcher's
          // Kind, the match fails without looking at the value. When both are 2, Value2 goes to
          // the single inner matcher; when both are 1, Value1 does. Any other shared Kind fails.
          if(actual.Data.Kind == DataPropMatcher.Kind) 
          {
            if(actual.Data.Kind == 1)
              partial = DataPropMatcher.Matcher.MatchCompound(actual.Data.Value1);
            else if(actual.Data.Kind == 2)
              partial = DataPropMatcher.Matcher.MatchCompound(actual.Data.Value2);
            else 
              partial = MatchResult.Fail;
          } 
          else 
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Same Kind gate as Match. A Kind mismatch or a Kind other than 1 or 2 yields no
			/// results; otherwise each result of the inner matcher on the selected value is yielded
			/// in turn.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlExprOrColumnPointer)
        {
          TSqlExprOrColumnPointer actual = (TSqlExprOrColumnPointer)compound;
          if(actual.Data.Kind == DataPropMatcher.Kind) 
          {
            IEnumerable<IMatchResult> pResponseIterator;
            if(actual.Data.Kind == 1)
              pResponseIterator = DataPropMatcher.Matcher.MultiMatchCompound(actual.Data.Value1, response, ctxt);
            else if(actual.Data.Kind == 2)
              pResponseIterator = DataPropMatcher.Matcher.MultiMatchCompound(actual.Data.Value2, response, ctxt);
            else
              yield break;
            foreach(var iKindResult in pResponseIterator)
            {
              response = iKindResult;
              yield return response;
            }
          }
        }
      }
  
      /// <summary>
      /// The ChoiceMatcher writes its own text under the path @`_.Data`, so the expected
      /// alternative is part of the output.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlExprOrColumnPointer _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Data` :");
          	DataPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlForArguments node. Its Browse property is an atom rather than a compound, and
    /// its Arguments property is a sequence of TSqlForArgumentsMode elements handled by a sequence
    /// matcher.
    /// </summary>
    public class TSqlForArgumentsMatcher : BaseTypeMatcher
    {
      IMatcher BrowsePropMatcher;
      /// <summary>
      /// Sequence matcher over the Arguments list; both Match and MultiMatchCompound start it at
      /// position 0, so it sees the whole list.
      /// </summary>
      ISeqMatcher<TSqlForArgumentsMode> ArgumentsPropMatcher;
      public TSqlForArgumentsMatcher(IMatcher BrowsePropMatcher, ISeqMatcher<TSqlForArgumentsMode> ArgumentsPropMatcher) 
      {
        this.BrowsePropMatcher = BrowsePropMatcher;
        this.ArgumentsPropMatcher = ArgumentsPropMatcher;
      }
		    
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlForArguments)
        {
          TSqlForArguments actual = (TSqlForArguments)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          // Browse is a leaf value, not a subtree, so it is checked with MatchAtom; failure here
          // skips the Arguments check.
          partial = BrowsePropMatcher.MatchAtom(actual.Browse);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          // Sequence matching starts at index 0, so the pattern is applied from the first element
          // of Arguments onward.
          partial = ArgumentsPropMatcher.Match(0, actual.Arguments);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Enumerates the Browse results, and for each one every way the Arguments sequence
			/// matches from index 0 starting from that result. A sequence matcher may yield several
			/// matches for one list, and each is yielded separately here.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlForArguments)
        {
          TSqlForArguments actual = (TSqlForArguments)compound;
          var BrowseML = BrowsePropMatcher.MultiMatchAtom(actual.Browse, response, ctxt);
          foreach(var rBrowse in BrowseML)
          {
            response = rBrowse;
            var ArgumentsML = ArgumentsPropMatcher.MultiMatch(0, actual.Arguments, response, ctxt);
            foreach(var rArguments in ArgumentsML)
            {
              response = rArguments; 
              yield return response;
            }
          }
        }
      }
  
      /// <summary>
      /// Writes (TSqlForArguments _: ((@`_.Browse` :B)&amp;(@`_.Arguments` :A))), with A produced
      /// by the sequence matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlForArguments _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Browse` :");
          	BrowsePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Arguments` :");
          	ArgumentsPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlForArgumentsCallsOptions node whose four properties are all optional: Auto,
    /// Lpar and Rpar are atoms and Name is a compound. Each property has its own OptionMatcher
    /// saying whether a value is expected.
    /// </summary>
    public class TSqlForArgumentsCallsOptionsMatcher : BaseTypeMatcher
    {
      OptionMatcher AutoPropMatcher;
      OptionMatcher LparPropMatcher;
      OptionMatcher NamePropMatcher;
      OptionMatcher RparPropMatcher;
      public TSqlForArgumentsCallsOptionsMatcher(OptionMatcher AutoPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher RparPropMatcher) 
      {
        this.AutoPropMatcher = AutoPropMatcher;
        this.LparPropMatcher = LparPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
        this.RparPropMatcher = RparPropMatcher;
      }
		    
      /// <summary>
      /// Checks Auto, Lpar, Name and Rpar in that order, applying the same option rule to each and
      /// stopping at the first failure. For instance, a node with Auto and Name but no parentheses
      /// matches only if the Auto and Name matchers are specified and the Lpar and Rpar matchers
      /// are not.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlForArgumentsCallsOptions)
        {
          TSqlForArgumentsCallsOptions actual = (TSqlForArgumentsCallsOptions)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          if(actual.Auto.HasValue && AutoPropMatcher.Specified)
            partial = AutoPropMatcher.Matcher.MatchAtom(actual.Auto.Value);
          else if(!actual.Auto.HasValue && !AutoPropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          if(actual.Lpar.HasValue && LparPropMatcher.Specified)
            partial = LparPropMatcher.Matcher.MatchAtom(actual.Lpar.Value);
          else if(!actual.Lpar.HasValue && !LparPropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          // Name is the only compound of the four, so it goes through MatchCompound instead of
          // MatchAtom.
          if(actual.Name.HasValue && NamePropMatcher.Specified)
            partial = NamePropMatcher.Matcher.MatchCompound(actual.Name.Value);
          else if(!actual.Name.HasValue && !NamePropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          if(actual.Rpar.HasValue && RparPropMatcher.Specified)
            partial = RparPropMatcher.Matcher.MatchAtom(actual.Rpar.Value);
          else if(!actual.Rpar.HasValue && !RparPropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Four nested loops, one per property in the same order as Match. The results are the
			/// cross product of every property's alternatives, and each level starts from the
			/// result chosen at the level above.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlForArgumentsCallsOptions)
        {
          TSqlForArgumentsCallsOptions actual = (TSqlForArgumentsCallsOptions)compound;
          IEnumerable<IMatchResult> pResponseIterator;
          if(actual.Auto.HasValue && AutoPropMatcher.Specified)
            pResponseIterator = AutoPropMatcher.Matcher.MultiMatchAtom(actual.Auto.Value, response, ctxt);
          else if(!actual.Auto.HasValue && !AutoPropMatcher.Specified)
            pResponseIterator = MatchResult.SingleElementSequence(response);
          else
            yield break;
          foreach(var iAutoResult in pResponseIterator)
          {
            response = iAutoResult;
            IEnumerable<IMatchResult> pResponseIterator1;
            // On a Lpar presence mismatch this uses break rather than yield break; since nothing
            // follows the outer loop, leaving it ends the sequence just the same.
            if(actual.Lpar.HasValue && LparPropMatcher.Specified)
              pResponseIterator1 = LparPropMatcher.Matcher.MultiMatchAtom(actual.Lpar.Value, response, ctxt);
            else if(!actual.Lpar.HasValue && !LparPropMatcher.Specified)
              pResponseIterator1 = MatchResult.SingleElementSequence(response);
            else
              break;
            foreach(var iLparResult in pResponseIterator1)
            {
              response = iLparResult;
              IEnumerable<IMatchResult> pResponseIterator2;
              if(actual.Name.HasValue && NamePropMatcher.Specified)
                pResponseIterator2 = NamePropMatcher.Matcher.MultiMatchCompound(actual.Name.Value, response, ctxt);
              else if(!actual.Name.HasValue && !NamePropMatcher.Specified)
                pResponseIterator2 = MatchResult.SingleElementSequence(response);
              else
                yield break;
              foreach(var iNameResult in pResponseIterator2)
              {
                response = iNameResult;
                IEnumerable<IMatchResult> pResponseIterator3;
                if(actual.Rpar.HasValue && RparPropMatcher.Specified)
                  pResponseIterator3 = RparPropMatcher.Matcher.MultiMatchAtom(actual.Rpar.Value, response, ctxt);
                else if(!actual.Rpar.HasValue && !RparPropMatcher.Specified)
                  pResponseIterator3 = MatchResult.SingleElementSequence(response);
                else
                  yield break;
                foreach(var iRparResult in pResponseIterator3)
                {
                  response = iRparResult;
                  yield return response;
                }
              }
            }
          }
        }
      }
  
      /// <summary>
      /// The four property patterns are joined by &amp; in the same order in which they are
      /// checked.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlForArgumentsCallsOptions _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Auto` :");
          	AutoPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Lpar` :");
          	LparPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Name` :");
          	NamePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Rpar` :");
          	RparPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlForArgumentsOption node with an optional atom Binary and an optional compound
    /// Mode, each governed by its own OptionMatcher.
    /// </summary>
    public class TSqlForArgumentsOptionMatcher : BaseTypeMatcher
    {
      OptionMatcher BinaryPropMatcher;
      OptionMatcher ModePropMatcher;
      public TSqlForArgumentsOptionMatcher(OptionMatcher BinaryPropMatcher, OptionMatcher ModePropMatcher) 
      {
        this.BinaryPropMatcher = BinaryPropMatcher;
        this.ModePropMatcher = ModePropMatcher;
      }
		    
      /// <summary>
      /// Binary is checked before Mode. A presence mismatch on either fails immediately, and if
      /// both properties are absent and unexpected the result is a plain success.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlForArgumentsOption)
        {
          TSqlForArgumentsOption actual = (TSqlForArgumentsOption)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          if(actual.Binary.HasValue && BinaryPropMatcher.Specified)
            partial = BinaryPropMatcher.Matcher.MatchAtom(actual.Binary.Value);
          else if(!actual.Binary.HasValue && !BinaryPropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          if(actual.Mode.HasValue && ModePropMatcher.Specified)
            partial = ModePropMatcher.Matcher.MatchCompound(actual.Mode.Value);
          else if(!actual.Mode.HasValue && !ModePropMatcher.Specified)
            partial = new MatchResult(true);
          else
            partial = MatchResult.Fail;
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// Yields one result for each pairing of a Binary result with a Mode result built on
			/// it. A Mode presence mismatch hits break on the first pass of the only loop, so no
			/// results are produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlForArgumentsOption)
        {
          TSqlForArgumentsOption actual = (TSqlForArgumentsOption)compound;
          IEnumerable<IMatchResult> pResponseIterator;
          if(actual.Binary.HasValue && BinaryPropMatcher.Specified)
            pResponseIterator = BinaryPropMatcher.Matcher.MultiMatchAtom(actual.Binary.Value, response, ctxt);
          else if(!actual.Binary.HasValue && !BinaryPropMatcher.Specified)
            pResponseIterator = MatchResult.SingleElementSequence(response);
          else
            yield break;
          foreach(var iBinaryResult in pResponseIterator)
          {
            response = iBinaryResult;
            IEnumerable<IMatchResult> pResponseIterator1;
            if(actual.Mode.HasValue && ModePropMatcher.Specified)
              pResponseIterator1 = ModePropMatcher.Matcher.MultiMatchCompound(actual.Mode.Value, response, ctxt);
            else if(!actual.Mode.HasValue && !ModePropMatcher.Specified)
              pResponseIterator1 = MatchResult.SingleElementSequence(response);
            else
              break;
            foreach(var iModeResult in pResponseIterator1)
            {
              response = iModeResult;
              yield return response;
            }
          }
        }
      }
  
      /// <summary>
      /// Writes (TSqlForArgumentsOption _: ((@`_.Binary` :B)&amp;(@`_.Mode` :M))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlForArgumentsOption _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.Binary` :");
          	BinaryPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Mode` :");
          	ModePropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    /// <summary>
    /// Matches a TSqlForClause made of the For atom and the required Arguments compound.
    /// </summary>
    public class TSqlForClauseMatcher : BaseTypeMatcher
    {
      IMatcher ForPropMatcher;
      IMatcher ArgumentsPropMatcher;
      public TSqlForClauseMatcher(IMatcher ForPropMatcher, IMatcher ArgumentsPropMatcher) 
      {
        this.ForPropMatcher = ForPropMatcher;
        this.ArgumentsPropMatcher = ArgumentsPropMatcher;
      }
		    
      /// <summary>
      /// For is checked as an atom first; only if it matches is the Arguments compound handed to
      /// its matcher.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if(compound is TSqlForClause)
        {
          TSqlForClause actual = (TSqlForClause)compound;
          var result = new MatchResult(true);
          IMatchResult partial;
          partial = ForPropMatcher.MatchAtom(actual.For);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);
          partial = ArgumentsPropMatcher.MatchCompound(actual.Arguments);
          if (!partial.Success)
            return partial;
          result = result.Combine(partial);

          return result;
        }
        return MatchResult.Fail;
      }
        
			/// <summary>
			/// For each result of matching For, enumerates every Arguments result that starts from
			/// it and yields them all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult response = currBs;
        if(compound is TSqlForClause)
        {
          TSqlForClause actual = (TSqlForClause)compound;
          var ForML = ForPropMatcher.MultiMatchAtom(actual.For, response, ctxt);
          foreach(var rFor in ForML)
          {
            response = rFor;
            var ArgumentsML = ArgumentsPropMatcher.MultiMatchCompound(actual.Arguments, response, ctxt);
            foreach(var rArguments in ArgumentsML)
            {
              response = rArguments; 
              yield return response;
            }
          }
        }
      }
  

      /// <summary>
      /// Writes (TSqlForClause _: ((@`_.For` :F)&amp;(@`_.Arguments` :A))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlForClause _");
        builder.Append(": (");
          builder.Append("(");
            builder.Append("@`_.For` :");
          	ForPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          builder.Append("&");
          builder.Append("(");
            builder.Append("@`_.Arguments` :");
          	ArgumentsPropMatcher.GenerateMatchinePattern(builder);
          builder.Append(")");
          
        builder.Append(")");
        builder.Append(")");
      }
    }
    
    
    public partial class TSqlForSystemTimeAllMatcher : BaseTypeMatcher
    {
      IMatcher SystemTimePropMatcher;
      /// <summary>
      /// Stores the given child matcher in SystemTimePropMatcher; there is no null check, so a null
      /// argument is kept as is.
      /// </summary>
      public TSqlForSystemTimeAllMatcher(IMatcher SystemTimePropMatcher) 
      {
        this.SystemTimePropMatcher = SystemTimePropMatcher;
      }
    }
  }
}
