/*
 * Implements type-specific matchers that test Oracle SQL syntax tree nodes against patterns built
 * from nested property matchers, and that render those patterns as text. Each matcher first checks
 * the node's runtime type, then hands each property to its own sub-matcher in a fixed order. Match
 * returns one combined result and stops at the first property that fails. MultiMatchCompound
 * lazily enumerates every successful combination, passing the binding state from one property's
 * match into the next. Optional properties go through an OptionMatcher, which succeeds only when
 * the node's value and the matcher's Specified flag are both present or both absent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor 
  {

    public partial class OraMultiTableInsertAllMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Writes the type name bound to _, followed by the MultiInsert and SubQuery property
      /// patterns, each in parentheses and joined by '&amp;'. The nested matchers append their own
      /// text between these fixed pieces, so the opening and closing parentheses must stay balanced
      /// around each call.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder) 
      {
        builder.Append("(");
        builder.Append("OraMultiTableInsertAll _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.MultiInsert` :");
          MultiInsertPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.SubQuery` :");
          SubQueryPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraIsEmptyPredicate nodes by their required Predicative sub-node and their optional
    /// Not value.
    /// </summary>
    public class OraIsEmptyPredicateMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Required matcher applied to the node's Predicative compound.
      /// </summary>
      private IMatcher PredicativePropMatcher;
      /// <summary>
      /// Optional matcher for Not; its Specified flag must agree with whether the node carries a
      /// Not value.
      /// </summary>
      private OptionMatcher NotPropMatcher;

      public OraIsEmptyPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher) 
      {
          this.PredicativePropMatcher = PredicativePropMatcher;
          this.NotPropMatcher = NotPropMatcher;
      }
      
      /// <summary>
      /// Single-result match that returns MatchResult.Fail for any other node type. Otherwise it
      /// checks Predicative and then Not, and combines their results into one.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraIsEmptyPredicate) 
        {
          var castedElem = (OraIsEmptyPredicate) compound;
          // Starts from a successful empty result so that each property's result can be folded in
          // with Combine.
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          currResult = 
            this.PredicativePropMatcher.MatchCompound(castedElem.Predicative);
          // Returns the sub-matcher's own failing result rather than MatchResult.Fail, so the
          // caller sees what the property matcher reported.
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          // Three cases: if the value is present and the matcher is specified, the inner matcher
          // decides; if both are absent, this counts as success; if only one is present, the match
          // fails. For example, a node with no Not value fails against a pattern that specifies
          // Not.
          if (castedElem.Not.HasValue && this.NotPropMatcher.Specified)
            currResult = 
              this.NotPropMatcher.Matcher.MatchCompound(castedElem.Not.Value);
          else if (!castedElem.Not.HasValue && !this.NotPropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          // Reached only when both properties succeeded, so the returned result holds both
          // combined.
          return tmpResult;
        }
        // Any node that is not an OraIsEmptyPredicate fails outright.
        return MatchResult.Fail;
      }

      /// <summary>
      /// Backtracking match that yields one result for each way the properties can match together,
      /// starting from the binding state currBs. Other node types yield nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        // lastResult carries the binding state forward and starts as the caller's state.
        var lastResult = currBs;
        if (compound is OraIsEmptyPredicate) 
        {
          OraIsEmptyPredicate castedElem = (OraIsEmptyPredicate) compound;                    
          // Each Predicative match becomes the starting state for the Not check, so bindings made
          // there carry into the next property.
          foreach (IMatchResult PredicativepropMatch in 
            this.PredicativePropMatcher.MultiMatchCompound(
              castedElem.Predicative, lastResult, ctxt))
          {
            lastResult = PredicativepropMatch;
            IEnumerable<IMatchResult> NotpropMatches;
            // A mismatch between the Not value and the Specified flag does not depend on the loop
            // variable, so the break happens on the first pass and the method yields nothing. When
            // both are absent, the current state passes through unchanged as a one-element
            // sequence.
            if (castedElem.Not.HasValue && this.NotPropMatcher.Specified)
              NotpropMatches =
                this.NotPropMatcher.Matcher.MultiMatchCompound(
                  castedElem.Not.Value, lastResult, ctxt);
            else if (!castedElem.Not.HasValue && !this.NotPropMatcher.Specified)
              NotpropMatches = 
                MatchResult.SingleElementSequence(lastResult);
			      else break;
            // With two Predicative matches and three Not matches for each, six results come out.
            // All three for the first Predicative match appear before any for the second.
            foreach (IMatchResult NotpropMatch in NotpropMatches)
            {
              lastResult = NotpropMatch;
              yield return lastResult;
            }
          }
        }
      }

      /// <summary>
      /// Produces the type name followed by the Predicative pattern and the Not option pattern,
      /// joined by '&amp;'. Each is prefixed with its @`_.Property` path, in the same order the
      /// matching code checks them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraIsEmptyPredicate _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.Predicative` :");
          PredicativePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Not` :");
          NotPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraIsOfType nodes on two optional atom properties, Element and Type, and on a
    /// required DataType compound, in that order.
    /// </summary>
    public class OraIsOfTypeMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Optional matchers for the Element and Type atoms, which are matched with MatchAtom rather
      /// than MatchCompound.
      /// </summary>
      private OptionMatcher ElementPropMatcher;
      private OptionMatcher TypePropMatcher;
      /// <summary>
      /// Required matcher for the DataType compound.
      /// </summary>
      private IMatcher DataTypePropMatcher;

      public OraIsOfTypeMatcher(OptionMatcher ElementPropMatcher, OptionMatcher TypePropMatcher, IMatcher DataTypePropMatcher) 
      {
          this.ElementPropMatcher = ElementPropMatcher;
          this.TypePropMatcher = TypePropMatcher;
          this.DataTypePropMatcher = DataTypePropMatcher;
      }
      
      /// <summary>
      /// Checks Element, Type and DataType in turn and returns at the first failure. An optional
      /// property succeeds when its value and matcher are both present and the inner matcher
      /// agrees, or when both are absent.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraIsOfType) 
        {
          var castedElem = (OraIsOfType) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          // Element is resolved first, so a specified matcher against a node with no Element fails
          // before Type or DataType are looked at.
          if (castedElem.Element.HasValue && this.ElementPropMatcher.Specified)
            currResult = 
              this.ElementPropMatcher.Matcher.MatchAtom(castedElem.Element.Value);
          else if (!castedElem.Element.HasValue && !this.ElementPropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          if (castedElem.Type.HasValue && this.TypePropMatcher.Specified)
            currResult = 
              this.TypePropMatcher.Matcher.MatchAtom(castedElem.Type.Value);
          else if (!castedElem.Type.HasValue && !this.TypePropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          // DataType is compared only after both optional atoms have passed.
          currResult = 
            this.DataTypePropMatcher.MatchCompound(castedElem.DataType);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Nests three enumerations, Element then Type then DataType, so results appear in
      /// depth-first order of that sequence.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraIsOfType) 
        {
          OraIsOfType castedElem = (OraIsOfType) compound;
          IEnumerable<IMatchResult> ElementpropMatches;
          // Here the Element mismatch sits before any loop, so yield break ends the enumeration
          // with no results.
          if (castedElem.Element.HasValue && this.ElementPropMatcher.Specified)
            ElementpropMatches =
              this.ElementPropMatcher.Matcher.MultiMatchAtom(
                castedElem.Element.Value, lastResult, ctxt);
          else if (!castedElem.Element.HasValue && !this.ElementPropMatcher.Specified)
            ElementpropMatches = 
              MatchResult.SingleElementSequence(lastResult);
		      else yield break; 
          // The inner loops overwrite lastResult, but each inner sequence is created with the
          // state value passed at the moment it is requested. Each new Element match also resets
          // the state before the Type step.
          foreach (IMatchResult ElementpropMatch in ElementpropMatches)
          {
            lastResult = ElementpropMatch;
            IEnumerable<IMatchResult> TypepropMatches;
            // Same Type check as in Match. Its break leaves the Element loop on the first pass,
            // which ends the method with nothing yielded.
            if (castedElem.Type.HasValue && this.TypePropMatcher.Specified)
              TypepropMatches =
                this.TypePropMatcher.Matcher.MultiMatchAtom(
                  castedElem.Type.Value, lastResult, ctxt);
            else if (!castedElem.Type.HasValue && !this.TypePropMatcher.Specified)
              TypepropMatches = 
                MatchResult.SingleElementSequence(lastResult);
			      else break;
            foreach (IMatchResult TypepropMatch in TypepropMatches)
            {
              lastResult = TypepropMatch;
              // Each Type match seeds the DataType search, and every DataType match is yielded as
              // a complete result.
              foreach (IMatchResult DataTypepropMatch in 
                this.DataTypePropMatcher.MultiMatchCompound(
                  castedElem.DataType, lastResult, ctxt))
              {
                lastResult = DataTypepropMatch;
                yield return lastResult;
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes the three property patterns in the order the matching code checks them: Element,
      /// Type, DataType.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraIsOfType _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.Element` :");
          ElementPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Type` :");
          TypePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.DataType` :");
          DataTypePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraLabeledStat nodes whose Labels and Statement are sequences, each handled by a
    /// sequence matcher.
    /// </summary>
    public class OraLabeledStatMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Sequence matcher over the node's list of labels.
      /// </summary>
      private ISeqMatcher<SqlLabelTagged> LabelsPropMatcher;
      /// <summary>
      /// Sequence matcher over the node's statement list.
      /// </summary>
      private ISeqMatcher<ISqlStatement> StatementPropMatcher;

      public OraLabeledStatMatcher(ISeqMatcher<SqlLabelTagged> LabelsPropMatcher, ISeqMatcher<ISqlStatement> StatementPropMatcher) 
      {
          this.LabelsPropMatcher = LabelsPropMatcher;
          this.StatementPropMatcher = StatementPropMatcher;
      }
      
      /// <summary>
      /// Labels must succeed before Statement is tried; both sequences are matched from their
      /// start.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLabeledStat) 
        {
          var castedElem = (OraLabeledStat) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          // Passing 0 starts the sequence matcher at the first element of Labels.
          currResult = 
            this.LabelsPropMatcher.Match(0, castedElem.Labels);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          currResult = 
            this.StatementPropMatcher.Match(0, castedElem.Statement);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLabeledStat) 
        {
          OraLabeledStat castedElem = (OraLabeledStat) compound;
          // Every way the labels can match is tried. For each one, every way the statements can
          // match from the resulting state is tried as well.
          foreach (IMatchResult LabelspropMatch in 
            this.LabelsPropMatcher.MultiMatch(0, castedElem.Labels, lastResult, ctxt))
          {
            lastResult = LabelspropMatch;
            foreach (IMatchResult StatementpropMatch in 
              this.StatementPropMatcher.MultiMatch(0, castedElem.Statement, lastResult, ctxt))
            {
              lastResult = StatementpropMatch;
              yield return lastResult;
            }
          }
        }
      }

      /// <summary>
      /// Pattern text for the two sequence properties; the sequence matchers append their own
      /// element syntax.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLabeledStat _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.Labels` :");
          LabelsPropMatcher.GenerateMatchinePattern(builder);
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
    /// Matches OraLibraryClause nodes by their single Name compound.
    /// </summary>
    public class OraLibraryClauseMatcher : BaseTypeMatcher 
    {
      private IMatcher NamePropMatcher;

      public OraLibraryClauseMatcher(IMatcher NamePropMatcher) 
      {
          this.NamePropMatcher = NamePropMatcher;
      }
      
      /// <summary>
      /// With one property, the result is either that property's result combined onto an empty
      /// success, or that property's failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLibraryClause) 
        {
          var castedElem = (OraLibraryClause) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          currResult = 
            this.NamePropMatcher.MatchCompound(castedElem.Name);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Yields exactly as many results as the Name matcher yields for the given state, one for
      /// one.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLibraryClause) 
        {
          OraLibraryClause castedElem = (OraLibraryClause) compound;
          foreach (IMatchResult NamepropMatch in 
            this.NamePropMatcher.MultiMatchCompound(castedElem.Name, lastResult, ctxt))
          {
            lastResult = NamepropMatch;
            yield return lastResult;
          }
        }
      }

      /// <summary>
      /// Output shape is an opening parenthesis, OraLibraryClause _, then ': ((@`_.Name` :',
      /// followed by the Name pattern and three closing parentheses.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLibraryClause _");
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
    /// Matches OraLockExclusiveClause nodes, which have no properties checked here, so the type
    /// test alone decides the match.
    /// </summary>
    public class OraLockExclusiveClauseMatcher : BaseTypeMatcher 
    {

      public OraLockExclusiveClauseMatcher() 
      {
      }
      
      /// <summary>
      /// Any OraLockExclusiveClause succeeds with a fresh empty result; every other node fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLockExclusiveClause) 
        {
          var tmpResult = new MatchResult(true);
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// For a matching type, yields the incoming state unchanged exactly once and adds no
      /// bindings. For any other node it yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLockExclusiveClause) 
        {
          OraLockExclusiveClause castedElem = (OraLockExclusiveClause) compound;
          yield return lastResult;
        }
        yield break;
      }

      /// <summary>
      /// The pattern has no property section, only the parenthesised type name with _.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockExclusiveClause _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraLockRowClause nodes by their required LockModeKeyword atom.
    /// </summary>
    public class OraLockRowClauseMatcher : BaseTypeMatcher 
    {
      private IMatcher LockModeKeywordPropMatcher;

      public OraLockRowClauseMatcher(IMatcher LockModeKeywordPropMatcher) 
      {
          this.LockModeKeywordPropMatcher = LockModeKeywordPropMatcher;
      }
      
      /// <summary>
      /// LockModeKeyword is an atom, so it goes through MatchAtom rather than MatchCompound.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLockRowClause) 
        {
          var castedElem = (OraLockRowClause) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          currResult = 
            this.LockModeKeywordPropMatcher.MatchAtom(castedElem.LockModeKeyword);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Yields one result for each match the keyword matcher produces from the given state.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLockRowClause) 
        {
          OraLockRowClause castedElem = (OraLockRowClause) compound;
          foreach (IMatchResult LockModeKeywordpropMatch in 
            this.LockModeKeywordPropMatcher.MultiMatchAtom(castedElem.LockModeKeyword, lastResult, ctxt))
          {
            lastResult = LockModeKeywordpropMatch;
            yield return lastResult;
          }
        }
      }

      /// <summary>
      /// Single-property pattern, built the same way as the other one-property matchers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockRowClause _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.LockModeKeyword` :");
          LockModeKeywordPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraLockShareClause nodes on two optional atoms, LockModeKeyword and Exclusive. Each
    /// must be present exactly when its option matcher is specified.
    /// </summary>
    public class OraLockShareClauseMatcher : BaseTypeMatcher 
    {
      private OptionMatcher LockModeKeywordPropMatcher;
      private OptionMatcher ExclusivePropMatcher;

      public OraLockShareClauseMatcher(OptionMatcher LockModeKeywordPropMatcher, OptionMatcher ExclusivePropMatcher) 
      {
          this.LockModeKeywordPropMatcher = LockModeKeywordPropMatcher;
          this.ExclusivePropMatcher = ExclusivePropMatcher;
      }
      
      /// <summary>
      /// For example, a node with LockModeKeyword set but an unspecified LockModeKeyword option
      /// fails at the first check, and Exclusive is never examined.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLockShareClause) 
        {
          var castedElem = (OraLockShareClause) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          if (castedElem.LockModeKeyword.HasValue && this.LockModeKeywordPropMatcher.Specified)
            currResult = 
              this.LockModeKeywordPropMatcher.Matcher.MatchAtom(castedElem.LockModeKeyword.Value);
          else if (!castedElem.LockModeKeyword.HasValue && !this.LockModeKeywordPropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          if (castedElem.Exclusive.HasValue && this.ExclusivePropMatcher.Specified)
            currResult = 
              this.ExclusivePropMatcher.Matcher.MatchAtom(castedElem.Exclusive.Value);
          else if (!castedElem.Exclusive.HasValue && !this.ExclusivePropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// Same two-level enumeration as the other optional-property matchers. A mismatch on
      /// LockModeKeyword ends with yield break, and one on Exclusive breaks out of the outer loop
      /// on its first pass; either way nothing is yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLockShareClause) 
        {
          OraLockShareClause castedElem = (OraLockShareClause) compound;
          IEnumerable<IMatchResult> LockModeKeywordpropMatches;
          if (castedElem.LockModeKeyword.HasValue && this.LockModeKeywordPropMatcher.Specified)
            LockModeKeywordpropMatches =
              this.LockModeKeywordPropMatcher.Matcher.MultiMatchAtom(
                castedElem.LockModeKeyword.Value, lastResult, ctxt);
          else if (!castedElem.LockModeKeyword.HasValue && !this.LockModeKeywordPropMatcher.Specified)
            LockModeKeywordpropMatches = 
              MatchResult.SingleElementSequence(lastResult);
		      else yield break; 
          // Each LockModeKeyword match is the starting state for the Exclusive step.
          foreach (IMatchResult LockModeKeywordpropMatch in LockModeKeywordpropMatches)
          {
            lastResult = LockModeKeywordpropMatch;
            IEnumerable<IMatchResult> ExclusivepropMatches;
            if (castedElem.Exclusive.HasValue && this.ExclusivePropMatcher.Specified)
              ExclusivepropMatches =
                this.ExclusivePropMatcher.Matcher.MultiMatchAtom(
                  castedElem.Exclusive.Value, lastResult, ctxt);
            else if (!castedElem.Exclusive.HasValue && !this.ExclusivePropMatcher.Specified)
              ExclusivepropMatches = 
                MatchResult.SingleElementSequence(lastResult);
			      else break;
            foreach (IMatchResult ExclusivepropMatch in ExclusivepropMatches)
            {
              lastResult = ExclusivepropMatch;
              yield return lastResult;
            }
          }
        }
      }

      /// <summary>
      /// Both option patterns are written whether or not an option is specified; each OptionMatcher
      /// appends its own text.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockShareClause _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.LockModeKeyword` :");
          LockModeKeywordPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Exclusive` :");
          ExclusivePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraLockTable nodes by the LockTableName sequence and the required InMode compound.
    /// </summary>
    public class OraLockTableMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Sequence matcher over the list of table names.
      /// </summary>
      private ISeqMatcher<OraLockTableName> LockTableNamePropMatcher;
      /// <summary>
      /// Matcher for the InMode compound.
      /// </summary>
      private IMatcher InModePropMatcher;

      public OraLockTableMatcher(ISeqMatcher<OraLockTableName> LockTableNamePropMatcher, IMatcher InModePropMatcher) 
      {
          this.LockTableNamePropMatcher = LockTableNamePropMatcher;
          this.InModePropMatcher = InModePropMatcher;
      }
      
      /// <summary>
      /// LockTableName is matched as a sequence from index 0, then InMode as a compound. A failure
      /// in the names means InMode is never tried.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLockTable) 
        {
          var castedElem = (OraLockTable) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          currResult = 
            this.LockTableNamePropMatcher.Match(0, castedElem.LockTableName);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          currResult = 
            this.InModePropMatcher.MatchCompound(castedElem.InMode);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }

      /// <summary>
      /// For each way the table-name sequence matches, tries every InMode match from that state and
      /// yields the final state of each pair.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(
        ICompound compound,	IMatchResult currBs, IMatchContext ctxt) 
      {
        var lastResult = currBs;
        if (compound is OraLockTable) 
        {
          OraLockTable castedElem = (OraLockTable) compound;
          foreach (IMatchResult LockTableNamepropMatch in 
            this.LockTableNamePropMatcher.MultiMatch(0, castedElem.LockTableName, lastResult, ctxt))
          {
            lastResult = LockTableNamepropMatch;
            foreach (IMatchResult InModepropMatch in 
              this.InModePropMatcher.MultiMatchCompound(castedElem.InMode, lastResult, ctxt))
            {
              lastResult = InModepropMatch;
              yield return lastResult;
            }
          }
        }
      }

      /// <summary>
      /// The property order in the text follows the order used when matching.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraLockTable _");
        builder.Append(": (");
              builder.Append("(");
              builder.Append("@`_.LockTableName` :");
          LockTableNamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.InMode` :");
          InModePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class OraLockTableInModeMatcher : BaseTypeMatcher 
    {
      /// <summary>
      /// Required matcher for the LockModeClause compound.
      /// </summary>
      private IMatcher LockModeClausePropMatcher;
      /// <summary>
      /// Optional matcher for NowaitOrWait, which is a compound rather than an atom.
      /// </summary>
      private OptionMatcher NowaitOrWaitPropMatcher;

      public OraLockTableInModeMatcher(IMatcher LockModeClausePropMatcher, OptionMatcher NowaitOrWaitPropMatcher) 
      {
          this.LockModeClausePropMatcher = LockModeClausePropMatcher;
          this.NowaitOrWaitPropMatcher = NowaitOrWaitPropMatcher;
      }
      
      /// <summary>
      /// LockModeClause is checked first. NowaitOrWait then follows the present-or-absent rule, and
      /// a present value is matched through MatchCompound.
      /// </summary>
      public override IMatchResult Match(ICompound compound) 
      {
        if (compound is OraLockTableInMode) 
        {
          var castedElem = (OraLockTableInMode) compound;
          var tmpResult = new MatchResult(true);
          IMatchResult currResult;
                    
          currResult = 
            this.LockModeClausePropMatcher.MatchCompound(castedElem.LockModeClause);
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          // A present NowaitOrWait against an unspecified option, or the reverse, fails here even
          // if LockModeClause matched.
          if (castedElem.NowaitOrWait.HasValue && this.NowaitOrWaitPropMatcher.Specified)
            currResult = 
              this.NowaitOrWaitPropMatcher.Matcher.MatchCompound(castedElem.NowaitOrWait.Value);
          else if (!castedElem.NowaitOrWait.HasValue && !this.NowaitOrWaitPropMatcher.Specified)
            currResult = new MatchResult(true);
		      else currResult = MatchResult.Fail;
          if (!currResult.Success) return currResult;
          tmpResult = tmpResult.Combine(currResult);
          
          return tmpResult;
        }
        return MatchResult.Fail;
      }
    }

  }
}
