/*
 * Structural matchers for several Vt SQL syntax tree node types, each checking that a node has its
 * type and then testing the node's properties against sub-matchers held in fields. Match gives one
 * result: it returns the first failing property result as is, or else folds each property's
 * success into a single result with Combine. MultiMatchCompound lists every way the properties can
 * match, passing the binding state from one property into the next so each result it yields
 * carries all bindings made so far. GenerateMatchinePattern writes a text form of the same
 * pattern, recursing into each sub-matcher.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;



namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    


        public partial class VtEpochMatcher : BaseTypeMatcher
        {
          /// <summary>
          /// Checks the literal-or-keyword property first and Query second, stopping at the first
          /// failure. Any compound that is not a VtEpoch fails outright.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtEpoch)
            {
              IMatchResult propResult;
              var node = (VtEpoch)compound;
              result = new MatchResult(true);
              // The node's two-way property must have the same Kind the matcher expects. Kind 1
              // holds an atom in Value1 and Kind 2 holds a compound in Value2. For example, a node
              // of Kind 2 checked against a matcher expecting Kind 1 fails here without either
              // value being looked at.
              if (node.LatestOrNumericLiteral.Kind == LatestOrNumericLiteralPropMatcher.Kind)
              {
                if (node.LatestOrNumericLiteral.Kind == 1)
                {
                  propResult = LatestOrNumericLiteralPropMatcher.Matcher.MatchAtom(node.LatestOrNumericLiteral.Value1);
                }
                else
                {
                  if (node.LatestOrNumericLiteral.Kind == 2)
                  {
                    propResult = LatestOrNumericLiteralPropMatcher.Matcher.MatchCompound(node.LatestOrNumericLiteral.Value2);
                  }
                  else
                  {
                    // The kinds agree but are neither 1 nor 2, so there is no value to match and
                    // the property fails.
                    propResult = MatchResult.Fail;
                  }
                }
              }
              else
              {
                propResult = MatchResult.Fail;
              }
              // The failed result is returned as is, so Query is never checked once this property
              // has failed.
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // Optional-property rule used throughout this file. If the node has a Query and the
              // matcher specifies one, the sub-matcher decides. If neither has one, the property
              // succeeds. If only one side has one, it fails.
              if (node.Query.HasValue && QueryPropMatcher.Specified)
              {
                propResult = QueryPropMatcher.Matcher.MatchCompound(node.Query.Value);
              }
              else
              {
                if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                {
                  // A fresh success with no bindings, so combining it leaves the result unchanged.
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// currBs is the binding state built up by earlier matching. The iterator is lazy, and
          /// yielding nothing means no match. A compound that is not a VtEpoch, or whose Kind
          /// differs from the matcher's, yields an empty sequence.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtEpoch)
            {
              var node = (VtEpoch)compound;
        
              // A Kind mismatch skips the whole body, so nothing is yielded.
              if (node.LatestOrNumericLiteral.Kind == LatestOrNumericLiteralPropMatcher.Kind)
              {
                IEnumerable<IMatchResult> matches;
                if (node.LatestOrNumericLiteral.Kind == 1)
                {
                  matches = LatestOrNumericLiteralPropMatcher.Matcher.MultiMatchAtom(node.LatestOrNumericLiteral.Value1, current, ctxt);
                }
                else
                {
                  // Any Kind other than 1 or 2 ends the enumeration at once with no results.
                  if (node.LatestOrNumericLiteral.Kind == 2)
                  {
                    matches = LatestOrNumericLiteralPropMatcher.Matcher.MultiMatchCompound(node.LatestOrNumericLiteral.Value2, current, ctxt);
                  }
                  else
      yield break;
                }
                // Each way the literal can match becomes the starting state for matching Query, so
                // the results form a product. For example, 2 literal matches with 3 Query matches
                // each give 6 yielded results, in literal-major order.
                foreach (var match in matches)
                {
                  IEnumerable<IMatchResult> queryMatches;
                  // Query matching starts from this literal match's bindings, not from currBs, so
                  // a Query binding can depend on what the literal bound.
                  current = match;
                  if (node.Query.HasValue && QueryPropMatcher.Specified)
                  {
                    queryMatches = QueryPropMatcher.Matcher.MultiMatchCompound(node.Query.Value, current, ctxt);
                  }
                  else
                  {
                    // When only one side has a Query, the break leaves the loop over literal
                    // matches, so the enumeration ends with no results.
                    if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                    {
                      // Neither side has a Query, so the current bindings pass through once,
                      // unchanged.
                      queryMatches = current.SingleElementSequence();
                    }
                    else
            break;
                  }
                  foreach (var queryMatch in queryMatches)
                  {
                    current = queryMatch;
                    yield return current;
                  }
                }
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtEpoch _: ((@`_.LatestOrNumericLiteral` :P1)&amp;(@`_.Query` :P2)))", where
          /// P1 and P2 are the text written by the two sub-matchers. The parentheses must stay
          /// balanced because sub-patterns are spliced in place.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtEpoch _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.LatestOrNumericLiteral` :");
            LatestOrNumericLiteralPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("\u0026");
            builder.Append("(");
            builder.Append("\u0040`_.Query` :");
            QueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtEpochQuery nodes, whose only checked property is the optional Query.
        /// </summary>
        public class VtEpochQueryMatcher : BaseTypeMatcher
        {
          /// <summary>
          /// Carries both whether a Query pattern was given (Specified) and the matcher for it. The
          /// optional-property rule compares this flag with node.Query.HasValue.
          /// </summary>
          private OptionMatcher QueryPropMatcher;
        
          public VtEpochQueryMatcher(OptionMatcher QueryPropMatcher)
          {
            this.QueryPropMatcher = QueryPropMatcher;
          }
        
          /// <summary>
          /// Runs the optional rule on Query. A Query on the node with no pattern given, or the
          /// reverse, fails. A compound of any other type fails too.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtEpochQuery)
            {
              IMatchResult propResult;
              var node = (VtEpochQuery)compound;
              result = new MatchResult(true);
              if (node.Query.HasValue && QueryPropMatcher.Specified)
              {
                propResult = QueryPropMatcher.Matcher.MatchCompound(node.Query.Value);
              }
              else
              {
                if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// Yields each Query match built on currBs. If exactly one of node and pattern has a
          /// Query, or the compound is not a VtEpochQuery, it yields nothing.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtEpochQuery)
            {
              var node = (VtEpochQuery)compound;
              IEnumerable<IMatchResult> matches;
              if (node.Query.HasValue && QueryPropMatcher.Specified)
              {
                matches = QueryPropMatcher.Matcher.MultiMatchCompound(node.Query.Value, current, ctxt);
              }
              else
              {
                if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                {
                  // With no Query on either side, the incoming bindings are yielded once as the
                  // only match.
                  matches = current.SingleElementSequence();
                }
                else
          yield break;
              }
              foreach (var match in matches)
              {
                current = match;
                yield return current;
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtEpochQuery _: ((@`_.Query` :P)))", with P supplied by the Query
          /// sub-matcher.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtEpochQuery _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.Query` :");
            QueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtEpochTime nodes: a required expression plus an optional Query.
        /// </summary>
        public class VtEpochTimeMatcher : BaseTypeMatcher
        {
          private IMatcher ExprPropMatcher;
          private OptionMatcher QueryPropMatcher;
        
          /// <summary>
          /// Both sub-matchers are needed. Expr is always matched, and QueryPropMatcher also says
          /// whether a Query pattern exists at all.
          /// </summary>
          public VtEpochTimeMatcher(IMatcher ExprPropMatcher, OptionMatcher QueryPropMatcher)
          {
            this.ExprPropMatcher = ExprPropMatcher;
            this.QueryPropMatcher = QueryPropMatcher;
          }
        
          /// <summary>
          /// Expr is a required compound and goes straight to its matcher. Query then follows the
          /// optional rule. The first failure is returned, and successes are combined in property
          /// order.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtEpochTime)
            {
              IMatchResult propResult;
              var node = (VtEpochTime)compound;
              result = new MatchResult(true);
              // A failure from Expr is returned before Query is looked at.
              propResult = ExprPropMatcher.MatchCompound(node.Expr);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              if (node.Query.HasValue && QueryPropMatcher.Specified)
              {
                propResult = QueryPropMatcher.Matcher.MatchCompound(node.Query.Value);
              }
              else
              {
                if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// For each way Expr matches, Query is matched starting from that state, and every pair
          /// is yielded. When only one side has a Query, the break ends the enumeration after the
          /// first Expr match with nothing yielded.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtEpochTime)
            {
              var node = (VtEpochTime)compound;
        
              foreach (var match in ExprPropMatcher.MultiMatchCompound(node.Expr, current, ctxt))
              {
                IEnumerable<IMatchResult> queryMatches;
                current = match;
                if (node.Query.HasValue && QueryPropMatcher.Specified)
                {
                  queryMatches = QueryPropMatcher.Matcher.MultiMatchCompound(node.Query.Value, current, ctxt);
                }
                else
                {
                  if (!node.Query.HasValue && !QueryPropMatcher.Specified)
                  {
                    // No Query on either side, so each Expr match is yielded unchanged.
                    queryMatches = current.SingleElementSequence();
                  }
                  else
            break;
                }
                foreach (var queryMatch in queryMatches)
                {
                  current = queryMatch;
                  yield return current;
                }
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtEpochTime _: ((@`_.Expr` :P1)&amp;(@`_.Query` :P2)))", where P1 and P2 come
          /// from the two sub-matchers.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtEpochTime _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("\u0026");
            builder.Append("(");
            builder.Append("\u0040`_.Query` :");
            QueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtGroupByClause nodes with a single required GroupExpr property.
        /// </summary>
        public class VtGroupByClauseMatcher : BaseTypeMatcher
        {
          private IMatcher GroupExprPropMatcher;
        
          public VtGroupByClauseMatcher(IMatcher GroupExprPropMatcher)
          {
            this.GroupExprPropMatcher = GroupExprPropMatcher;
          }
        
          /// <summary>
          /// With one property, the result is just GroupExpr's result combined onto a fresh
          /// success, or that property's failure returned as is.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtGroupByClause)
            {
              IMatchResult propResult;
              var node = (VtGroupByClause)compound;
              result = new MatchResult(true);
              propResult = GroupExprPropMatcher.MatchCompound(node.GroupExpr);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// Passes currBs through the GroupExpr sub-matcher and yields each of its matches in
          /// order. A wrong node type yields nothing.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtGroupByClause)
            {
              var node = (VtGroupByClause)compound;
        
              foreach (var match in GroupExprPropMatcher.MultiMatchCompound(node.GroupExpr, current, ctxt))
              {
                current = match;
                yield return current;
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtGroupByClause _: ((@`_.GroupExpr` :P)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtGroupByClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.GroupExpr` :");
            GroupExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtGroupedClause nodes, whose one property is a list of column definitions
        /// matched as a sequence.
        /// </summary>
        public class VtGroupedClauseMatcher : BaseTypeMatcher
        {
          /// <summary>
          /// A sequence matcher over the node's ColumReferenceList elements, rather than a matcher
          /// for a single value.
          /// </summary>
          private ISeqMatcher<SqlColumnDefinition> ColumReferenceListPropMatcher;
        
          public VtGroupedClauseMatcher(ISeqMatcher<SqlColumnDefinition> ColumReferenceListPropMatcher)
          {
            this.ColumReferenceListPropMatcher = ColumReferenceListPropMatcher;
          }
        
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtGroupedClause)
            {
              IMatchResult propResult;
              var node = (VtGroupedClause)compound;
              result = new MatchResult(true);
              // Sequence matching is started at index 0, the first element of the list.
              propResult = ColumReferenceListPropMatcher.Match(0, node.ColumReferenceList);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// Yields each way the sequence matcher fits the list from index 0, starting from currBs.
          /// A list pattern can match in several ways, so this may yield more than once.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtGroupedClause)
            {
              var node = (VtGroupedClause)compound;
        
              foreach (var match in ColumReferenceListPropMatcher.MultiMatch(0, node.ColumReferenceList, current, ctxt))
              {
                current = match;
                yield return current;
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtGroupedClause _: ((@`_.ColumReferenceList` :P)))", where P is the sequence
          /// pattern.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtGroupedClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.ColumReferenceList` :");
            ColumReferenceListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtHashSegmentationClause nodes: a required Expression and an optional
        /// Offset.
        /// </summary>
        public class VtHashSegmentationClauseMatcher : BaseTypeMatcher
        {
          private IMatcher ExpressionPropMatcher;
          private OptionMatcher OffsetPropMatcher;
        
          public VtHashSegmentationClauseMatcher(IMatcher ExpressionPropMatcher, OptionMatcher OffsetPropMatcher)
          {
            this.ExpressionPropMatcher = ExpressionPropMatcher;
            this.OffsetPropMatcher = OffsetPropMatcher;
          }
        
          /// <summary>
          /// Expression must match first. Offset then follows the optional rule: present on both
          /// sides means sub-match, absent on both means success, otherwise failure.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtHashSegmentationClause)
            {
              IMatchResult propResult;
              var node = (VtHashSegmentationClause)compound;
              result = new MatchResult(true);
              propResult = ExpressionPropMatcher.MatchCompound(node.Expression);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // An Offset on the node with no Offset pattern fails here, as does an Offset pattern
              // with no Offset on the node.
              if (node.Offset.HasValue && OffsetPropMatcher.Specified)
              {
                propResult = OffsetPropMatcher.Matcher.MatchCompound(node.Offset.Value);
              }
              else
              {
                if (!node.Offset.HasValue && !OffsetPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// Builds the product of Expression matches and Offset matches, each Offset match
          /// starting from the bindings of its Expression match. When exactly one side has an
          /// Offset, the break stops after the first Expression match with nothing yielded.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtHashSegmentationClause)
            {
              var node = (VtHashSegmentationClause)compound;
        
              foreach (var match in ExpressionPropMatcher.MultiMatchCompound(node.Expression, current, ctxt))
              {
                IEnumerable<IMatchResult> offsetMatches;
                current = match;
                if (node.Offset.HasValue && OffsetPropMatcher.Specified)
                {
                  offsetMatches = OffsetPropMatcher.Matcher.MultiMatchCompound(node.Offset.Value, current, ctxt);
                }
                else
                {
                  if (!node.Offset.HasValue && !OffsetPropMatcher.Specified)
                  {
                    // Neither side has an Offset, so each Expression match is yielded as is.
                    offsetMatches = current.SingleElementSequence();
                  }
                  else
            break;
                }
                foreach (var offsetMatch in offsetMatches)
                {
                  current = offsetMatch;
                  yield return current;
                }
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtHashSegmentationClause _: ((@`_.Expression` :P1)&amp;(@`_.Offset` :P2)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtHashSegmentationClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.Expression` :");
            ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("\u0026");
            builder.Append("(");
            builder.Append("\u0040`_.Offset` :");
            OffsetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        /// <summary>
        /// Matcher for VtInheritedPrivileges nodes, whose properties are atoms rather than
        /// compounds, so the Atom forms of the sub-matcher calls are used.
        /// </summary>
        public class VtInheritedPrivilegesMatcher : BaseTypeMatcher
        {
          private IMatcher IncludeExcludePropMatcher;
          private OptionMatcher SchemaPropMatcher;
        
          public VtInheritedPrivilegesMatcher(IMatcher IncludeExcludePropMatcher, OptionMatcher SchemaPropMatcher)
          {
            this.IncludeExcludePropMatcher = IncludeExcludePropMatcher;
            this.SchemaPropMatcher = SchemaPropMatcher;
          }
        
          /// <summary>
          /// IncludeExclude is required and Schema is optional. The first failure is returned, and
          /// successes are combined in that order.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtInheritedPrivileges)
            {
              IMatchResult propResult;
              var node = (VtInheritedPrivileges)compound;
              result = new MatchResult(true);
              // MatchAtom, not MatchCompound, because IncludeExclude holds an atomic value.
              propResult = IncludeExcludePropMatcher.MatchAtom(node.IncludeExclude);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // A Schema present on both sides is matched as an atom. Absent on both is success. A
              // mismatch fails.
              if (node.Schema.HasValue && SchemaPropMatcher.Specified)
              {
                propResult = SchemaPropMatcher.Matcher.MatchAtom(node.Schema.Value);
              }
              else
              {
                if (!node.Schema.HasValue && !SchemaPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        
          /// <summary>
          /// Pairs every IncludeExclude match with the Schema matches that follow from it, yielding
          /// each combined state. A Schema on exactly one side ends the enumeration with no
          /// results.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
            var current = currBs;
        
            if (compound is VtInheritedPrivileges)
            {
              var node = (VtInheritedPrivileges)compound;
        
              foreach (var match in IncludeExcludePropMatcher.MultiMatchAtom(node.IncludeExclude, current, ctxt))
              {
                IEnumerable<IMatchResult> schemaMatches;
                current = match;
                if (node.Schema.HasValue && SchemaPropMatcher.Specified)
                {
                  schemaMatches = SchemaPropMatcher.Matcher.MultiMatchAtom(node.Schema.Value, current, ctxt);
                }
                else
                {
                  if (!node.Schema.HasValue && !SchemaPropMatcher.Specified)
                  {
                    // Neither side has a Schema, so the IncludeExclude match is yielded without
                    // change.
                    schemaMatches = current.SingleElementSequence();
                  }
                  else
            break;
                }
                foreach (var schemaMatch in schemaMatches)
                {
                  current = schemaMatch;
                  yield return current;
                }
              }
            }    
          }
        
          /// <summary>
          /// Writes "(VtInheritedPrivileges _: ((@`_.IncludeExclude` :P1)&amp;(@`_.Schema` :P2)))".
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
            builder.Append("(");
            builder.Append("VtInheritedPrivileges _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("\u0040`_.IncludeExclude` :");
            IncludeExcludePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("\u0026");
            builder.Append("(");
            builder.Append("\u0040`_.Schema` :");
            SchemaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
          }
        }

        public partial class VtIntoClauseMatcher : BaseTypeMatcher
        {
          /// <summary>
          /// Three optional atom properties, a required argument list and an optional compound.
          /// Each OptionMatcher's Specified flag must agree with whether the node has that
          /// property.
          /// </summary>
          private OptionMatcher LocalGlobalPropMatcher;
          private OptionMatcher TempTemporaryPropMatcher;
          private OptionMatcher TablePropMatcher;
          private ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher;
          private OptionMatcher OnCommitScopePropMatcher;
        
          /// <summary>
          /// The order of the parameters is the order Match checks the properties in.
          /// </summary>
          public VtIntoClauseMatcher(OptionMatcher LocalGlobalPropMatcher, OptionMatcher TempTemporaryPropMatcher, OptionMatcher TablePropMatcher, ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher, OptionMatcher OnCommitScopePropMatcher)
          {
            this.LocalGlobalPropMatcher = LocalGlobalPropMatcher;
            this.TempTemporaryPropMatcher = TempTemporaryPropMatcher;
            this.TablePropMatcher = TablePropMatcher;
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            this.OnCommitScopePropMatcher = OnCommitScopePropMatcher;
          }
        
          /// <summary>
          /// Checks LocalGlobal, TempTemporary, Table, Arguments and OnCommitScope in that order,
          /// returning the first failure. For example, a node with a Table but a pattern without
          /// one fails at Table, and OnCommitScope is never checked.
          /// </summary>
          public override IMatchResult Match(ICompound compound)
          {
            IMatchResult result;
            if (compound is VtIntoClause)
            {
              IMatchResult propResult;
              var node = (VtIntoClause)compound;
              result = new MatchResult(true);
              // LocalGlobal is an atom, so the present-on-both case uses MatchAtom.
              if (node.LocalGlobal.HasValue && LocalGlobalPropMatcher.Specified)
              {
                propResult = LocalGlobalPropMatcher.Matcher.MatchAtom(node.LocalGlobal.Value);
              }
              else
              {
                if (!node.LocalGlobal.HasValue && !LocalGlobalPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              if (node.TempTemporary.HasValue && TempTemporaryPropMatcher.Specified)
              {
                propResult = TempTemporaryPropMatcher.Matcher.MatchAtom(node.TempTemporary.Value);
              }
              else
              {
                if (!node.TempTemporary.HasValue && !TempTemporaryPropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // The optional Table property is matched as an atom here, not as a compound.
              if (node.Table.HasValue && TablePropMatcher.Specified)
              {
                propResult = TablePropMatcher.Matcher.MatchAtom(node.Table.Value);
              }
              else
              {
                if (!node.Table.HasValue && !TablePropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // The argument list goes to a sequence matcher starting at index 0. It is required,
              // so there is no presence check.
              propResult = ArgumentsPropMatcher.Match(0, node.Arguments);
              if (!propResult.Success)
              {
                return propResult;
              }
              result = result.Combine(propResult);
              // OnCommitScope is the only optional compound here, so it alone is matched with
              // MatchCompound.
              if (node.OnCommitScope.HasValue && OnCommitScopePropMatcher.Specified)
              {
                propResult = OnCommitScopePropMatcher.Matcher.MatchCompound(node.OnCommitScope.Value);
              }
              else
              {
                if (!node.OnCommitScope.HasValue && !OnCommitScopePropMatcher.Specified)
                {
                  propResult = new MatchResult(true);
                }
                else
                {
                  propResult = MatchResult.Fail;
                }
              }
              if (!propResult.Success)
              {
                return propResult;
              }
              // Combining this last success means the result holds every property's contribution.
              result = result.Combine(propResult);
            }
            else
            {
              result = MatchResult.Fail;
            }
            return result;
          }
        }
    }
}
