/*
 * Matches SQL syntax-tree nodes (set functions, set operations and their parts, identity
 * generation clauses, simple value specifications, single date-time fields) against one
 * sub-matcher per property. Each matcher first tests the node's runtime type and then checks its
 * properties in a fixed order. Match stops at the first failing property and returns that failure;
 * otherwise it returns the success results folded together with Combine. MultiMatchCompound
 * instead threads a binding state through nested loops: each property's yielded result feeds the
 * next property, and every complete combination is yielded. GenerateMatchinePattern writes the
 * same structure out as pattern text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Collections;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class SqlSetFunctionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Lazily yields one result per way ArgListPropMatcher can match the node's ArgList, each
      /// built on currBs; a node of any other type yields an empty sequence rather than a failure
      /// value.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSetFunction) {
          var xn = ((SqlSetFunction)(object)compound);
          foreach (var b in ArgListPropMatcher.MultiMatchCompound(xn.ArgList, bs, ctxt)) {
            // Each yielded binding replaces bs, so the caller receives the state as extended by
            // the argument-list match, not the incoming currBs.
            bs = b;
            yield return bs; } } }
      /// <summary>
      /// Produces text of the shape "(SqlSetFunction _: ((@`_.ArgList` :&lt;sub-pattern&gt;)))",
      /// with the sub-pattern written by ArgListPropMatcher at the marked spot; the parentheses
      /// must stay balanced with the opening appends.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetFunction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ArgList` :");
        ArgListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches an identity column generation clause whose AlwaysOrDefault property holds one of two
    /// alternatives, selected by a Kind tag.
    /// </summary>
    public class SqlSetIdentityColumnGenerationClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Carries both the expected alternative (Kind) and the matcher applied to that alternative's
      /// value.
      /// </summary>
      ChoiceMatcher AlwaysOrDefaultPropMatcher;
      public SqlSetIdentityColumnGenerationClauseMatcher(ChoiceMatcher @AlwaysOrDefaultPropMatcher)
      {
        this.AlwaysOrDefaultPropMatcher = @AlwaysOrDefaultPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSetIdentityColumnGenerationClause) {
          var xn = ((SqlSetIdentityColumnGenerationClause)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          // The node's Kind must equal the matcher's Kind, compared as bytes. If both are 1,
          // Value1 is matched as an atom; if both are 2, Value2 is matched as a compound; any
          // other shared Kind fails. For example, node Kind 2 against matcher Kind 1 fails without
          // calling the inner matcher, and node Kind 2 against matcher Kind 2 calls MatchCompound
          // on Value2.
          if (((byte)xn.@AlwaysOrDefault.Kind == (byte)AlwaysOrDefaultPropMatcher.Kind)) { r_0 = (((byte)xn.@AlwaysOrDefault.Kind == 1) ?AlwaysOrDefaultPropMatcher.Matcher.MatchAtom(xn.@AlwaysOrDefault.Value1) :(((byte)xn.@AlwaysOrDefault.Kind == 2) ?AlwaysOrDefaultPropMatcher.Matcher.MatchCompound(xn.@AlwaysOrDefault.Value2) :MatchResult.Fail)); } else r_0 = MatchResult.Fail;
          // Returns the failing result itself, so the caller sees the sub-matcher's own failure
          // rather than a generic one.
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Applies the same Kind rules as Match, but yields each result from the multi-match of the
      /// chosen alternative. A Kind mismatch yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSetIdentityColumnGenerationClause) {
          var xn = ((SqlSetIdentityColumnGenerationClause)(object)compound);
          if (((byte)xn.@AlwaysOrDefault.Kind == (byte)AlwaysOrDefaultPropMatcher.Kind)) { 
            IEnumerable<IMatchResult> seq1; 
            if (((byte)xn.@AlwaysOrDefault.Kind == 1)) {seq1 = AlwaysOrDefaultPropMatcher.Matcher.MultiMatchAtom(xn.@AlwaysOrDefault.Value1, bs, ctxt); } else {
              // A shared Kind other than 1 or 2 has no value to match, so the sequence ends empty.
              if (((byte)xn.@AlwaysOrDefault.Kind == 2)) {seq1 = AlwaysOrDefaultPropMatcher.Matcher.MultiMatchCompound(xn.@AlwaysOrDefault.Value2, bs, ctxt); } else yield break; }
            foreach (var b_0 in seq1) {
              bs = b_0;
              yield return bs; } } } }
      /// <summary>
      /// The sub-pattern written here comes from the ChoiceMatcher, so the alternative's form is
      /// decided by that matcher, not by this method.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetIdentityColumnGenerationClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.AlwaysOrDefault` :");
        AlwaysOrDefaultPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
        
    /// <summary>
    /// Matches a set operation node: a left query, a sequence of operation parts, and three
    /// optional trailing clauses (OrderBy, ResultOffset, FetchFirstClause).
    /// </summary>
    public class SqlSetOperationMatcher : BaseTypeMatcher
    {
      IMatcher LeftPropMatcher;
      /// <summary>
      /// Matches the whole Parts collection as a sequence, unlike the other fields, which each
      /// match a single value.
      /// </summary>
      ISeqMatcher<ISqlQuery> PartsPropMatcher;
      OptionMatcher OrderByPropMatcher;
      OptionMatcher ResultOffsetPropMatcher;
      OptionMatcher FetchFirstClausePropMatcher;
      public SqlSetOperationMatcher(IMatcher @LeftPropMatcher, ISeqMatcher<ISqlQuery> @PartsPropMatcher, OptionMatcher @OrderByPropMatcher, OptionMatcher @ResultOffsetPropMatcher, OptionMatcher @FetchFirstClausePropMatcher)
      {
        this.LeftPropMatcher = @LeftPropMatcher;
        this.PartsPropMatcher = @PartsPropMatcher;
        this.OrderByPropMatcher = @OrderByPropMatcher;
        this.ResultOffsetPropMatcher = @ResultOffsetPropMatcher;
        this.FetchFirstClausePropMatcher = @FetchFirstClausePropMatcher;
      }
      /// <summary>
      /// Checks Left, then Parts, then the three optional clauses, returning at the first failure.
      /// Because of that order, a failing Left means no later sub-matcher runs.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSetOperation) {
          var xn = ((SqlSetOperation)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          r_0 = LeftPropMatcher.MatchCompound(xn.@Left);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          // The sequence match starts at index 0, so the pattern is applied from the first part of
          // the collection.
          r_0 = PartsPropMatcher.Match(0, xn.@Parts);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          // An optional clause passes in one of two cases: the node has a value and the matcher is
          // specified, which delegates to the inner matcher, or both are absent, which is an
          // automatic success. A value with no specified matcher, or a specified matcher with no
          // value, fails. The same rule holds for the next two clauses.
          if (xn.@OrderBy.HasValue && OrderByPropMatcher.Specified) { r_0 = OrderByPropMatcher.Matcher.MatchCompound(xn.@OrderBy.Value); } else if (!xn.@OrderBy.HasValue && !OrderByPropMatcher.Specified ) r_0 = new MatchResult(true); else r_0 = MatchResult.Fail;
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          if (xn.@ResultOffset.HasValue && ResultOffsetPropMatcher.Specified) { r_0 = ResultOffsetPropMatcher.Matcher.MatchCompound(xn.@ResultOffset.Value); } else if (!xn.@ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified ) r_0 = new MatchResult(true); else r_0 = MatchResult.Fail;
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          if (xn.@FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified) { r_0 = FetchFirstClausePropMatcher.Matcher.MatchCompound(xn.@FetchFirstClause.Value); } else if (!xn.@FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified ) r_0 = new MatchResult(true); else r_0 = MatchResult.Fail;
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Nests one loop per property, so every combination of alternative results is explored
      /// depth-first in property order. Example: Left yields 2 results, Parts yields 3 for each,
      /// and every optional clause is absent on both sides; that gives 2 × 3 = 6 yielded results.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSetOperation) {
          var xn = ((SqlSetOperation)(object)compound);
          foreach (var b_0 in LeftPropMatcher.MultiMatchCompound(xn.@Left, bs, ctxt)) {
            // Re-assigning bs at the top of each outer iteration resets the state the inner loops
            // start from. Without it, the next Parts match would build on the previous iteration's
            // deepest binding.
            bs = b_0;
            foreach (var b_1 in PartsPropMatcher.MultiMatch(0, xn.@Parts, bs, ctxt)) {
              bs = b_1;
              {
                IEnumerable<IMatchResult> seq2; 
                // yield break ends the whole enumeration, not just this branch. Nothing is lost,
                // because the presence mismatch depends only on the node and the matcher and never
                // on bs, so it would fail on every iteration. With both sides absent, the current
                // bs passes through as a one-element sequence.
                if (xn.@OrderBy.HasValue && OrderByPropMatcher.Specified) { seq2 = OrderByPropMatcher.Matcher.MultiMatchCompound(xn.@OrderBy.Value, bs, ctxt); } else if (!xn.@OrderBy.HasValue && !OrderByPropMatcher.Specified ) seq2 = MatchResult.SingleElementSequence(bs); else yield break;
                foreach (var b_3 in seq2) {
                  bs = b_3;
                  {
                    IEnumerable<IMatchResult> seq4; 
                    if (xn.@ResultOffset.HasValue && ResultOffsetPropMatcher.Specified) { seq4 = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(xn.@ResultOffset.Value, bs, ctxt); } else if (!xn.@ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified ) seq4 = MatchResult.SingleElementSequence(bs); else yield break;
                    foreach (var b_5 in seq4) {
                      bs = b_5;
                      {
                        IEnumerable<IMatchResult> seq6; 
                        if (xn.@FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified) { seq6 = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(xn.@FetchFirstClause.Value, bs, ctxt); } else if (!xn.@FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified ) seq6 = MatchResult.SingleElementSequence(bs); else yield break;
                        foreach (var b_7 in seq6) {
                          bs = b_7;
                          yield return bs; } } } } } } } } } }
      /// <summary>
      /// Property sections are joined with "&amp;", in the same order that Match and
      /// MultiMatchCompound check them.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetOperation _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Left` :");
        LeftPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Parts` :");
        PartsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OrderBy` :");
        OrderByPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ResultOffset` :");
        ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FetchFirstClause` :");
        FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches one part of a set operation, made of its operator and the query that follows it.
    /// </summary>
    public class SqlSetOperationPartMatcher : BaseTypeMatcher
    {
      IMatcher OperatorPropMatcher;
      IMatcher QueryPropMatcher;
      public SqlSetOperationPartMatcher(IMatcher @OperatorPropMatcher, IMatcher @QueryPropMatcher)
      {
        this.OperatorPropMatcher = @OperatorPropMatcher;
        this.QueryPropMatcher = @QueryPropMatcher;
      }
      /// <summary>
      /// The operator is checked before the query, so a wrong operator returns without matching the
      /// query at all.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSetOperationPart) {
          var xn = ((SqlSetOperationPart)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          r_0 = OperatorPropMatcher.MatchCompound(xn.@Operator);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          r_0 = QueryPropMatcher.MatchCompound(xn.@Query);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// For each operator result, every query result built on it is yielded. If the operator
      /// yields nothing, the query matcher is never run.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSetOperationPart) {
          var xn = ((SqlSetOperationPart)(object)compound);
          foreach (var b_0 in OperatorPropMatcher.MultiMatchCompound(xn.@Operator, bs, ctxt)) {
            bs = b_0;
            foreach (var b_1 in QueryPropMatcher.MultiMatchCompound(xn.@Query, bs, ctxt)) {
              bs = b_1;
              yield return bs; } } } }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetOperationPart _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Operator` :");
        OperatorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Query` :");
        QueryPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches a host-parameter value specification by its single HostParameterName property.
    /// </summary>
    public class SqlSimpleValueSpecificationHostParameterNameMatcher : BaseTypeMatcher
    {
      IMatcher HostParameterNamePropMatcher;
      public SqlSimpleValueSpecificationHostParameterNameMatcher(IMatcher @HostParameterNamePropMatcher)
      {
        this.HostParameterNamePropMatcher = @HostParameterNamePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSimpleValueSpecificationHostParameterName) {
          var xn = ((SqlSimpleValueSpecificationHostParameterName)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          r_0 = HostParameterNamePropMatcher.MatchCompound(xn.@HostParameterName);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Yields one binding per match of the host parameter name, each extending currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSimpleValueSpecificationHostParameterName) {
          var xn = ((SqlSimpleValueSpecificationHostParameterName)(object)compound);
          foreach (var b_0 in HostParameterNamePropMatcher.MultiMatchCompound(xn.@HostParameterName, bs, ctxt)) {
            bs = b_0;
            yield return bs; } } }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSimpleValueSpecificationHostParameterName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.HostParameterName` :");
        HostParameterNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches on node type alone: there is no property sub-matcher, so any
    /// SqlSimpleValueSpecificationKeyword succeeds whatever its contents.
    /// </summary>
    public class SqlSimpleValueSpecificationKeywordMatcher : BaseTypeMatcher
    {
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSimpleValueSpecificationKeyword) {
          var xn = ((SqlSimpleValueSpecificationKeyword)(object)compound);
          IMatchResult result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Yields currBs unchanged exactly once for a node of this type, and nothing for any other
      /// node.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSimpleValueSpecificationKeyword) {
          var xn = ((SqlSimpleValueSpecificationKeyword)(object)compound);
          yield return bs; } }
      /// <summary>
      /// Because no properties are checked, the pattern omits the ": (...)" property section.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSimpleValueSpecificationKeyword _");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches a literal value specification by delegating its Literal property to the sub-matcher.
    /// </summary>
    public class SqlSimpleValueSpecificationLiteralMatcher : BaseTypeMatcher
    {
      IMatcher LiteralPropMatcher;
      public SqlSimpleValueSpecificationLiteralMatcher(IMatcher @LiteralPropMatcher)
      {
        this.LiteralPropMatcher = @LiteralPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSimpleValueSpecificationLiteral) {
          var xn = ((SqlSimpleValueSpecificationLiteral)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          r_0 = LiteralPropMatcher.MatchCompound(xn.@Literal);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Each yielded binding is the literal sub-matcher's result built on currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSimpleValueSpecificationLiteral) {
          var xn = ((SqlSimpleValueSpecificationLiteral)(object)compound);
          foreach (var b_0 in LiteralPropMatcher.MultiMatchCompound(xn.@Literal, bs, ctxt)) {
            bs = b_0;
            yield return bs; } } }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSimpleValueSpecificationLiteral _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Literal` :");
        LiteralPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches a name value specification through its ParameterReference property.
    /// </summary>
    public class SqlSimpleValueSpecificationNameMatcher : BaseTypeMatcher
    {
      IMatcher ParameterReferencePropMatcher;
      public SqlSimpleValueSpecificationNameMatcher(IMatcher @ParameterReferencePropMatcher)
      {
        this.ParameterReferencePropMatcher = @ParameterReferencePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSimpleValueSpecificationName) {
          var xn = ((SqlSimpleValueSpecificationName)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          r_0 = ParameterReferencePropMatcher.MatchCompound(xn.@ParameterReference);
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Yields one binding per way the parameter reference matches, starting from currBs.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSimpleValueSpecificationName) {
          var xn = ((SqlSimpleValueSpecificationName)(object)compound);
          foreach (var b_0 in ParameterReferencePropMatcher.MultiMatchCompound(xn.@ParameterReference, bs, ctxt)) {
            bs = b_0;
            yield return bs; } } }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSimpleValueSpecificationName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ParameterReference` :");
        ParameterReferencePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
        
    /// <summary>
    /// Matches a single date-time field whose Keyword and IntervalPrecision properties are both
    /// optional.
    /// </summary>
    public class SqlSingleDateTimeFieldMatcher : BaseTypeMatcher
    {
      OptionMatcher KeywordPropMatcher;
      OptionMatcher IntervalPrecisionPropMatcher;
      public SqlSingleDateTimeFieldMatcher(OptionMatcher @KeywordPropMatcher, OptionMatcher @IntervalPrecisionPropMatcher)
      {
        this.KeywordPropMatcher = @KeywordPropMatcher;
        this.IntervalPrecisionPropMatcher = @IntervalPrecisionPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSingleDateTimeField) {
          var xn = ((SqlSingleDateTimeField)(object)compound);
          IMatchResult result = new MatchResult(true);
          IMatchResult r_0;
          // Keyword is matched as an atom, while IntervalPrecision below is matched as a compound.
          // Both follow the rule that presence on the node must agree with whether the sub-matcher
          // is specified.
          if (xn.@Keyword.HasValue && KeywordPropMatcher.Specified) { r_0 = KeywordPropMatcher.Matcher.MatchAtom(xn.@Keyword.Value); } else if (!xn.@Keyword.HasValue && !KeywordPropMatcher.Specified ) r_0 = new MatchResult(true); else r_0 = MatchResult.Fail;
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          if (xn.@IntervalPrecision.HasValue && IntervalPrecisionPropMatcher.Specified) { r_0 = IntervalPrecisionPropMatcher.Matcher.MatchCompound(xn.@IntervalPrecision.Value); } else if (!xn.@IntervalPrecision.HasValue && !IntervalPrecisionPropMatcher.Specified ) r_0 = new MatchResult(true); else r_0 = MatchResult.Fail;
          if (!r_0.Success) return r_0;
          result = result.Combine(r_0);
          return result;
        }
        else return MatchResult.Fail;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // Context results pattern of combining for compound matches
        IMatchResult bs = currBs;
        if (compound is SqlSingleDateTimeField) {
          var xn = ((SqlSingleDateTimeField)(object)compound);
          {
            IEnumerable<IMatchResult> seq0; 
            // A node with neither a Keyword nor a specified Keyword matcher passes the current bs
            // straight through as a one-element sequence; any presence mismatch ends the
            // enumeration with no results.
            if (xn.@Keyword.HasValue && KeywordPropMatcher.Specified) { seq0 = KeywordPropMatcher.Matcher.MultiMatchAtom(xn.@Keyword.Value, bs, ctxt); } else if (!xn.@Keyword.HasValue && !KeywordPropMatcher.Specified ) seq0 = MatchResult.SingleElementSequence(bs); else yield break;
            foreach (var b_2 in seq0) {
              bs = b_2;
              {
                IEnumerable<IMatchResult> seq3; 
                // Runs once for each Keyword result, so an IntervalPrecision mismatch (which does
                // not depend on bs) empties the whole sequence.
                if (xn.@IntervalPrecision.HasValue && IntervalPrecisionPropMatcher.Specified) { seq3 = IntervalPrecisionPropMatcher.Matcher.MultiMatchCompound(xn.@IntervalPrecision.Value, bs, ctxt); } else if (!xn.@IntervalPrecision.HasValue && !IntervalPrecisionPropMatcher.Specified ) seq3 = MatchResult.SingleElementSequence(bs); else yield break;
                foreach (var b_4 in seq3) {
                  bs = b_4;
                  yield return bs; } } } } } }
      /// <summary>
      /// Writes the Keyword section before the IntervalPrecision section, joined by "&amp;",
      /// matching the order the properties are checked.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSingleDateTimeField _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.IntervalPrecision` :");
        IntervalPrecisionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")"); 
      }
    }
  }
}
