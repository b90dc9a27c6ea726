/*
 * Matches Oracle SQL syntax-tree nodes against patterns: each matcher accepts one node type and
 * delegates each of that node's properties to a sub-matcher supplied through its constructor.
 * `Match` gives a single result by checking the properties in a fixed order and returning the
 * first failing sub-result, or else all sub-results combined. `MultiMatchCompound` is the
 * backtracking form: it nests the sub-matchers' enumerations so that the bindings produced for one
 * property are the starting bindings for the next, and it yields one result per full combination.
 * `GenerateMatchinePattern` writes the same structure as text, and optional properties use an
 * `OptionMatcher` that must agree with whether the node has a value.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraAvWindowExpressionMatcher : BaseTypeMatcher
        {
         
   
            /// <summary>
            /// Enumerates every way the aggregate function and then the windows clause can both
            /// match, threading the bindings from the first into the second; yields nothing if the
            /// node is not an `OraAvWindowExpression` or either property has no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                // `cbs` carries the bindings so far; each nested loop overwrites it with the
                // result of the property just matched before descending.
                IMatchResult cbs = currBs;
                if (compound is OraAvWindowExpression)
                {
                    var c = (OraAvWindowExpression)compound;
                    // The outer enumeration is consumed lazily, so each aggregate-function
                    // alternative is fully explored against the windows clause before the next one
                    // is tried.
                    foreach (var bsAggregateFunctionProp in AggregateFunctionPropMatcher.MultiMatchCompound(c.AggregateFunction, cbs, ctxt))
                    {
                         cbs=bsAggregateFunctionProp;
                         // Starts from the bindings of the current aggregate-function alternative,
                         // so a variable bound there constrains how the windows clause may match.
                         foreach (var bsWindowsClauseProp in WindowsClausePropMatcher.MultiMatchCompound(c.WindowsClause, cbs, ctxt))
                         {
                             cbs=bsWindowsClauseProp;
                             // One result per pair: if the aggregate function matches 2 ways and
                             // each allows 3 windows-clause matches, the caller receives 6
                             // results.
                             yield return cbs;
                    }
                  }
                }
            } // OraAvWindowExpression
      
            /// <summary>
            /// Writes the textual pattern for this node; with sub-patterns A and B the output is
            /// `(OraAvWindowExpression _: ((@`_.AggregateFunction` :A)&amp;(@`_.WindowsClause`
            /// :B)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The `_` names the node itself so the property paths that follow can refer to it
                // as `_.Property`.
                builder.Append("OraAvWindowExpression _");
                builder.Append(": (");
                builder.Append("(");
                // Each property is written as its path followed by its sub-matcher's pattern,
                // wrapped in its own parentheses.
                builder.Append("@`_.AggregateFunction` :");
                AggregateFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                // `&` joins property clauses, so every listed property must match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WindowsClause` :");
                WindowsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraAvWindowExpressionMatcher

        /// <summary>
        /// Matches an `OraCursorExpression` by its single `SubQuery` property.
        /// </summary>
        public class OraCursorExpressionMatcher : BaseTypeMatcher
        {
         
            /// <summary>
            /// Sub-matcher applied to the node's `SubQuery`; assigned by the constructor.
            /// </summary>
            private IMatcher SubQueryPropMatcher;
   
            /// <summary>
            /// The sub-matcher is stored as given; nothing here checks it for null, so a null would
            /// surface as an exception on first use.
            /// </summary>
            public OraCursorExpressionMatcher(IMatcher SubQueryPropMatcher)
            {
                this.SubQueryPropMatcher = SubQueryPropMatcher;
            } // OraCursorExpressionMatcher
   
            /// <summary>
            /// Returns `MatchResult.Fail` for any other node type; otherwise the result of matching
            /// the subquery, combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCursorExpression)
                {
                    var c = (OraCursorExpression)compound;
                    // Starts from an empty success so that `Combine` has a base to add the
                    // property's result to, the same shape used by the matchers with several
                    // properties.
                    IMatchResult localResult = new MatchResult(true);
                    var mrSubQueryProp = SubQueryPropMatcher.MatchCompound(c.SubQuery);
                    // A failing sub-result is returned as is rather than replaced by
                    // `MatchResult.Fail`, so the caller gets the sub-matcher's own failure.
                    if(!mrSubQueryProp.Success) {
                        return mrSubQueryProp;
                    } // if not mrSubQueryProp.Success
                    // `Combine` returns a new result that is kept by reassignment, not by changing
                    // `localResult` in place.
                    localResult = localResult.Combine(mrSubQueryProp);
                    return localResult;
                } // if compound is OraCursorExpression
                // Reached only when the node has a different type.
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Yields once for each way the subquery matches starting from `currBs`; nothing is
            /// yielded for a different node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraCursorExpression)
                {
                    var c = (OraCursorExpression)compound;
                    // Passes the incoming bindings straight to the sub-matcher; each of its
                    // results is a complete result for this node.
                    foreach (var bsSubQueryProp in SubQueryPropMatcher.MultiMatchCompound(c.SubQuery, cbs, ctxt))
                    {
                         cbs=bsSubQueryProp;
                         yield return cbs;
                  }
                }
            } // OraCursorExpression
      
            /// <summary>
            /// With sub-pattern P this writes `(OraCursorExpression _: ((@`_.SubQuery` :P)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCursorExpression _");
                builder.Append(": (");
                builder.Append("(");
                // The property path must use the same name as the property `Match` reads, or the
                // pattern and the matcher would describe different nodes.
                builder.Append("@`_.SubQuery` :");
                SubQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraCursorExpressionMatcher

        /// <summary>
        /// Matches an `OraIsType` node by its `ExprName` and then its `Type`.
        /// </summary>
        public class OraIsTypeMatcher : BaseTypeMatcher
        {
         
            private IMatcher ExprNamePropMatcher;
            private IMatcher TypePropMatcher;
   
            public OraIsTypeMatcher(IMatcher ExprNamePropMatcher, IMatcher TypePropMatcher)
            {
                this.ExprNamePropMatcher = ExprNamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            } // OraIsTypeMatcher
   
            /// <summary>
            /// Checks `ExprName` first and stops there on failure, so `TypePropMatcher` runs only
            /// after the expression name has matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraIsType)
                {
                    var c = (OraIsType)compound;
                    IMatchResult localResult = new MatchResult(true);
                    var mrExprNameProp = ExprNamePropMatcher.MatchCompound(c.ExprName);
                    // Example: if the name matches but the type does not, the type matcher's
                    // failure is what the caller receives.
                    if(!mrExprNameProp.Success) {
                        return mrExprNameProp;
                    } // if not mrExprNameProp.Success
                    localResult = localResult.Combine(mrExprNameProp);
                    // The type is matched on its own and its result is merged in only on success;
                    // bindings from the name are not passed to it.
                    var mrTypeProp = TypePropMatcher.MatchCompound(c.Type);
                    if(!mrTypeProp.Success) {
                        return mrTypeProp;
                    } // if not mrTypeProp.Success
                    localResult = localResult.Combine(mrTypeProp);
                    return localResult;
                } // if compound is OraIsType
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Nested enumeration: each name alternative seeds a full enumeration of type
            /// alternatives, so the results are all compatible (name, type) pairs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraIsType)
                {
                    var c = (OraIsType)compound;
                    foreach (var bsExprNameProp in ExprNamePropMatcher.MultiMatchCompound(c.ExprName, cbs, ctxt))
                    {
                         cbs=bsExprNameProp;
                         // Started with the bindings of the current name alternative, unlike
                         // `Match`, so shared variables must agree across both properties.
                         foreach (var bsTypeProp in TypePropMatcher.MultiMatchCompound(c.Type, cbs, ctxt))
                         {
                             cbs=bsTypeProp;
                             yield return cbs;
                    }
                  }
                }
            } // OraIsType
      
            /// <summary>
            /// With sub-patterns N and T this writes `(OraIsType _: ((@`_.ExprName`
            /// :N)&amp;(@`_.Type` :T)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIsType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprName` :");
                ExprNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                // The clause order here follows the property order used by both match methods.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraIsTypeMatcher

        /// <summary>
        /// Matches an `OraLeadLagClause` by hierarchy reference, offset expression and an optional
        /// within/across part.
        /// </summary>
        public class OraLeadLagClauseMatcher : BaseTypeMatcher
        {
         
            private IMatcher HierarchyRefPropMatcher;
            private IMatcher OffSetExprPropMatcher;
            /// <summary>
            /// Optional-property matcher: `Specified` says whether the pattern expects a value and
            /// `Matcher` tests it when both sides have one.
            /// </summary>
            private OptionMatcher WithInAcrossPropMatcher;
   
            public OraLeadLagClauseMatcher(IMatcher HierarchyRefPropMatcher, IMatcher OffSetExprPropMatcher, OptionMatcher WithInAcrossPropMatcher)
            {
                this.HierarchyRefPropMatcher = HierarchyRefPropMatcher;
                this.OffSetExprPropMatcher = OffSetExprPropMatcher;
                this.WithInAcrossPropMatcher = WithInAcrossPropMatcher;
            } // OraLeadLagClauseMatcher
   
            /// <summary>
            /// Properties are checked in order hierarchy reference, offset expression,
            /// within/across, returning the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraLeadLagClause)
                {
                    var c = (OraLeadLagClause)compound;
                    IMatchResult localResult = new MatchResult(true);
                    var mrHierarchyRefProp = HierarchyRefPropMatcher.MatchCompound(c.HierarchyRef);
                    if(!mrHierarchyRefProp.Success) {
                        return mrHierarchyRefProp;
                    } // if not mrHierarchyRefProp.Success
                    localResult = localResult.Combine(mrHierarchyRefProp);
                    var mrOffSetExprProp = OffSetExprPropMatcher.MatchCompound(c.OffSetExpr);
                    if(!mrOffSetExprProp.Success) {
                        return mrOffSetExprProp;
                    } // if not mrOffSetExprProp.Success
                    localResult = localResult.Combine(mrOffSetExprProp);
                    // Four cases: value present and pattern specified runs the matcher; both
                    // absent succeeds with no bindings; a value with an unspecified pattern, or no
                    // value with a specified one, fails.
                    var mrWithInAcrossProp = (c.WithInAcross.HasValue && WithInAcrossPropMatcher.Specified) ?
                            WithInAcrossPropMatcher.Matcher.MatchCompound(c.WithInAcross.Value) :
                            (!c.WithInAcross.HasValue && !WithInAcrossPropMatcher.Specified) ?
                                    new MatchResult(true) : MatchResult.Fail;
                    if(!mrWithInAcrossProp.Success) {
                        return mrWithInAcrossProp;
                    } // if not mrWithInAcrossProp.Success
                    localResult = localResult.Combine(mrWithInAcrossProp);
                    return localResult;
                } // if compound is OraLeadLagClause
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Nests hierarchy-reference and offset-expression enumerations and then applies the
            /// optional within/across rule to each pair, yielding one result per full match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraLeadLagClause)
                {
                    var c = (OraLeadLagClause)compound;
                    foreach (var bsHierarchyRefProp in HierarchyRefPropMatcher.MultiMatchCompound(c.HierarchyRef, cbs, ctxt))
                    {
                         cbs=bsHierarchyRefProp;
                         foreach (var bsOffSetExprProp in OffSetExprPropMatcher.MultiMatchCompound(c.OffSetExpr, cbs, ctxt))
                         {
                             cbs=bsOffSetExprProp;
                             // Chosen per offset alternative because it is built from the current
                             // `cbs`.
                             IEnumerable<IMatchResult> genWithInAcrossEnum;
                             // The presence test does not depend on bindings, so the same branch
                             // is taken on every iteration for a given node and pattern.
                             if (c.WithInAcross.HasValue && WithInAcrossPropMatcher.Specified) {
                                 genWithInAcrossEnum = WithInAcrossPropMatcher.Matcher.MultiMatchCompound(c.WithInAcross.Value, cbs, ctxt);
                             } else if (!c.WithInAcross.HasValue && !WithInAcrossPropMatcher.Specified) {
                                 // Absent on both sides: the current bindings pass through as one
                                 // result, so the outer combination still counts.
                                 genWithInAcrossEnum = MatchResult.SingleElementSequence(cbs);
                             } else {
                                 // Presence mismatch ends the whole enumeration, not just this
                                 // iteration; because the test is the same every time, no
                                 // combination could succeed anyway.
                                 yield break;
                             }
                             foreach (var bsWithInAcrossProp in genWithInAcrossEnum)
                             {
                                  cbs=bsWithInAcrossProp;
                                  yield return cbs;
                             }
                         }
                    }
                } // if compound is OraLeadLagClause
            } // OraLeadLagClause
      
            /// <summary>
            /// With sub-patterns H, O and W this writes `(OraLeadLagClause _: ((@`_.HierarchyRef`
            /// :H)&amp;(@`_.OffSetExpr` :O)&amp;(@`_.WithInAcross` :W)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLeadLagClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HierarchyRef` :");
                HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OffSetExpr` :");
                OffSetExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithInAcross` :");
                // The `OptionMatcher` writes its own pattern, which is how the textual form
                // records whether the optional part is expected.
                WithInAcrossPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraLeadLagClauseMatcher

        /// <summary>
        /// Matches an `OraLeadLagClauseAcross` by its `AcrossAncestor` property alone.
        /// </summary>
        public class OraLeadLagClauseAcrossMatcher : BaseTypeMatcher
        {
         
            private IMatcher AcrossAncestorPropMatcher;
   
            public OraLeadLagClauseAcrossMatcher(IMatcher AcrossAncestorPropMatcher)
            {
                this.AcrossAncestorPropMatcher = AcrossAncestorPropMatcher;
            } // OraLeadLagClauseAcrossMatcher
   
            /// <summary>
            /// Success is the ancestor's match result combined onto a fresh success; any other node
            /// type gets `MatchResult.Fail`.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraLeadLagClauseAcross)
                {
                    var c = (OraLeadLagClauseAcross)compound;
                    IMatchResult localResult = new MatchResult(true);
                    var mrAcrossAncestorProp = AcrossAncestorPropMatcher.MatchCompound(c.AcrossAncestor);
                    if(!mrAcrossAncestorProp.Success) {
                        return mrAcrossAncestorProp;
                    } // if not mrAcrossAncestorProp.Success
                    localResult = localResult.Combine(mrAcrossAncestorProp);
                    return localResult;
                } // if compound is OraLeadLagClauseAcross
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Yields each way the ancestor matches from `currBs`, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraLeadLagClauseAcross)
                {
                    var c = (OraLeadLagClauseAcross)compound;
                    foreach (var bsAcrossAncestorProp in AcrossAncestorPropMatcher.MultiMatchCompound(c.AcrossAncestor, cbs, ctxt))
                    {
                         cbs=bsAcrossAncestorProp;
                         yield return cbs;
                  }
                }
            } // OraLeadLagClauseAcross
      
            /// <summary>
            /// With sub-pattern A this writes `(OraLeadLagClauseAcross _: ((@`_.AcrossAncestor`
            /// :A)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLeadLagClauseAcross _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AcrossAncestor` :");
                AcrossAncestorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraLeadLagClauseAcrossMatcher

        /// <summary>
        /// Matches an `OraAcrossAncestor` by its level reference and an optional position-from
        /// part.
        /// </summary>
        public class OraAcrossAncestorMatcher : BaseTypeMatcher
        {
         
            private IMatcher LevelRefPropMatcher;
            /// <summary>
            /// Optional-property matcher with the same present/absent agreement rule as the
            /// within/across part above.
            /// </summary>
            private OptionMatcher PositionFromPropMatcher;
   
            public OraAcrossAncestorMatcher(IMatcher LevelRefPropMatcher, OptionMatcher PositionFromPropMatcher)
            {
                this.LevelRefPropMatcher = LevelRefPropMatcher;
                this.PositionFromPropMatcher = PositionFromPropMatcher;
            } // OraAcrossAncestorMatcher
   
            /// <summary>
            /// The level reference must match before the optional part is considered.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAcrossAncestor)
                {
                    var c = (OraAcrossAncestor)compound;
                    IMatchResult localResult = new MatchResult(true);
                    var mrLevelRefProp = LevelRefPropMatcher.MatchCompound(c.LevelRef);
                    if(!mrLevelRefProp.Success) {
                        return mrLevelRefProp;
                    } // if not mrLevelRefProp.Success
                    localResult = localResult.Combine(mrLevelRefProp);
                    // Example: a node without a position-from value and a pattern that specifies
                    // one falls to the last branch and fails.
                    var mrPositionFromProp = (c.PositionFrom.HasValue && PositionFromPropMatcher.Specified) ?
                            PositionFromPropMatcher.Matcher.MatchCompound(c.PositionFrom.Value) :
                            (!c.PositionFrom.HasValue && !PositionFromPropMatcher.Specified) ?
                                    new MatchResult(true) : MatchResult.Fail;
                    if(!mrPositionFromProp.Success) {
                        return mrPositionFromProp;
                    } // if not mrPositionFromProp.Success
                    localResult = localResult.Combine(mrPositionFromProp);
                    return localResult;
                } // if compound is OraAcrossAncestor
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Each level-reference alternative is followed by the optional position-from check,
            /// which either enumerates its matches, passes the bindings through, or stops.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraAcrossAncestor)
                {
                    var c = (OraAcrossAncestor)compound;
                    foreach (var bsLevelRefProp in LevelRefPropMatcher.MultiMatchCompound(c.LevelRef, cbs, ctxt))
                    {
                         cbs=bsLevelRefProp;
                         IEnumerable<IMatchResult> genPositionFromEnum;
                         // Runs the option matcher from the level-reference bindings so shared
                         // variables stay consistent.
                         if (c.PositionFrom.HasValue && PositionFromPropMatcher.Specified) {
                             genPositionFromEnum = PositionFromPropMatcher.Matcher.MultiMatchCompound(c.PositionFrom.Value, cbs, ctxt);
                         } else if (!c.PositionFrom.HasValue && !PositionFromPropMatcher.Specified) {
                             // Nothing to match on either side: yields the current bindings once.
                             genPositionFromEnum = MatchResult.SingleElementSequence(cbs);
                         } else {
                             // `break` leaves the level-reference loop and the method then ends,
                             // so this has the same effect as `yield break` in the lead/lag clause
                             // matcher.
                             break;
                         }
                         foreach (var bsPositionFromProp in genPositionFromEnum)
                         {
                              cbs=bsPositionFromProp;
                              yield return cbs;
                         }
                    }
                } // if compound is OraAcrossAncestor
            } // OraAcrossAncestor
      
            /// <summary>
            /// With sub-patterns L and P this writes `(OraAcrossAncestor _: ((@`_.LevelRef`
            /// :L)&amp;(@`_.PositionFrom` :P)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAcrossAncestor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LevelRef` :");
                LevelRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PositionFrom` :");
                PositionFromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraAcrossAncestorMatcher

        /// <summary>
        /// Matches an `OraLeadLagClauseWith` by its `Keyword`, which is handled as an atom, not a
        /// compound.
        /// </summary>
        public class OraLeadLagClauseWithMatcher : BaseTypeMatcher
        {
         
            private IMatcher KeywordPropMatcher;
   
            public OraLeadLagClauseWithMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            } // OraLeadLagClauseWithMatcher
   
            /// <summary>
            /// Uses `MatchAtom` for the keyword; the rest follows the single-property pattern of
            /// the other matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraLeadLagClauseWith)
                {
                    var c = (OraLeadLagClauseWith)compound;
                    IMatchResult localResult = new MatchResult(true);
                    // An atom is a leaf value, so the atom entry points of the sub-matcher are
                    // used here.
                    var mrKeywordProp = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if(!mrKeywordProp.Success) {
                        return mrKeywordProp;
                    } // if not mrKeywordProp.Success
                    localResult = localResult.Combine(mrKeywordProp);
                    return localResult;
                } // if compound is OraLeadLagClauseWith
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Yields each atom match of the keyword from `currBs`.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraLeadLagClauseWith)
                {
                    var c = (OraLeadLagClauseWith)compound;
                    // `MultiMatchAtom` is the atom counterpart of `MultiMatchCompound` and takes
                    // the same bindings and context.
                    foreach (var bsKeywordProp in KeywordPropMatcher.MultiMatchAtom(c.Keyword, cbs, ctxt))
                    {
                         cbs=bsKeywordProp;
                         yield return cbs;
                  }
                }
            } // OraLeadLagClauseWith
      
            /// <summary>
            /// With sub-pattern K this writes `(OraLeadLagClauseWith _: ((@`_.Keyword` :K)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLeadLagClauseWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraLeadLagClauseWithMatcher

        /// <summary>
        /// Matches an `OraLeadLagExpression` by its function name (an atom), its calculated-measure
        /// expression and its lead/lag clause.
        /// </summary>
        public class OraLeadLagExpressionMatcher : BaseTypeMatcher
        {
         
            private IMatcher FunctionNamePropMatcher;
            private IMatcher CalcMeasExprPropMatcher;
            private IMatcher LeadLagClausePropMatcher;
   
            public OraLeadLagExpressionMatcher(IMatcher FunctionNamePropMatcher, IMatcher CalcMeasExprPropMatcher, IMatcher LeadLagClausePropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.CalcMeasExprPropMatcher = CalcMeasExprPropMatcher;
                this.LeadLagClausePropMatcher = LeadLagClausePropMatcher;
            } // OraLeadLagExpressionMatcher
   
            /// <summary>
            /// Order is function name, measure expression, then clause; a failing name means
            /// neither compound property is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraLeadLagExpression)
                {
                    var c = (OraLeadLagExpression)compound;
                    IMatchResult localResult = new MatchResult(true);
                    // The function name is an atom and so goes through `MatchAtom`.
                    var mrFunctionNameProp = FunctionNamePropMatcher.MatchAtom(c.FunctionName);
                    if(!mrFunctionNameProp.Success) {
                        return mrFunctionNameProp;
                    } // if not mrFunctionNameProp.Success
                    localResult = localResult.Combine(mrFunctionNameProp);
                    var mrCalcMeasExprProp = CalcMeasExprPropMatcher.MatchCompound(c.CalcMeasExpr);
                    if(!mrCalcMeasExprProp.Success) {
                        return mrCalcMeasExprProp;
                    } // if not mrCalcMeasExprProp.Success
                    localResult = localResult.Combine(mrCalcMeasExprProp);
                    var mrLeadLagClauseProp = LeadLagClausePropMatcher.MatchCompound(c.LeadLagClause);
                    if(!mrLeadLagClauseProp.Success) {
                        return mrLeadLagClauseProp;
                    } // if not mrLeadLagClauseProp.Success
                    localResult = localResult.Combine(mrLeadLagClauseProp);
                    return localResult;
                } // if compound is OraLeadLagExpression
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Three nested enumerations: the results are every compatible triple, each step
            /// starting from the bindings left by the previous one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraLeadLagExpression)
                {
                    var c = (OraLeadLagExpression)compound;
                    foreach (var bsFunctionNameProp in FunctionNamePropMatcher.MultiMatchAtom(c.FunctionName, cbs, ctxt))
                    {
                         cbs=bsFunctionNameProp;
                         foreach (var bsCalcMeasExprProp in CalcMeasExprPropMatcher.MultiMatchCompound(c.CalcMeasExpr, cbs, ctxt))
                         {
                             cbs=bsCalcMeasExprProp;
                             // The clause sub-matcher can itself be an `OraLeadLagClauseMatcher`,
                             // in which case its own nesting continues under this loop.
                             foreach (var bsLeadLagClauseProp in LeadLagClausePropMatcher.MultiMatchCompound(c.LeadLagClause, cbs, ctxt))
                             {
                                 cbs=bsLeadLagClauseProp;
                                 yield return cbs;
                        }
                    }
                  }
                }
            } // OraLeadLagExpression
      
            /// <summary>
            /// With sub-patterns F, M and C this writes `(OraLeadLagExpression _:
            /// ((@`_.FunctionName` :F)&amp;(@`_.CalcMeasExpr` :M)&amp;(@`_.LeadLagClause` :C)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLeadLagExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctionName` :");
                FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CalcMeasExpr` :");
                CalcMeasExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LeadLagClause` :");
                LeadLagClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraLeadLagExpressionMatcher

        /// <summary>
        /// Matches an `OraPlSqlBulkExceptions` node by its `FinalPart` property.
        /// </summary>
        public class OraPlSqlBulkExceptionsMatcher : BaseTypeMatcher
        {
         
            private IMatcher FinalPartPropMatcher;
   
            public OraPlSqlBulkExceptionsMatcher(IMatcher FinalPartPropMatcher)
            {
                this.FinalPartPropMatcher = FinalPartPropMatcher;
            } // OraPlSqlBulkExceptionsMatcher
   
            /// <summary>
            /// Result is the `FinalPart` match combined onto a fresh success; a failure or a
            /// different node type is returned without combining.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlSqlBulkExceptions)
                {
                    var c = (OraPlSqlBulkExceptions)compound;
                    IMatchResult localResult = new MatchResult(true);
                    var mrFinalPartProp = FinalPartPropMatcher.MatchCompound(c.FinalPart);
                    if(!mrFinalPartProp.Success) {
                        return mrFinalPartProp;
                    } // if not mrFinalPartProp.Success
                    localResult = localResult.Combine(mrFinalPartProp);
                    return localResult;
                } // if compound is OraPlSqlBulkExceptions
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Yields each way `FinalPart` matches from `currBs`.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraPlSqlBulkExceptions)
                {
                    var c = (OraPlSqlBulkExceptions)compound;
                    foreach (var bsFinalPartProp in FinalPartPropMatcher.MultiMatchCompound(c.FinalPart, cbs, ctxt))
                    {
                         cbs=bsFinalPartProp;
                         yield return cbs;
                  }
                }
            } // OraPlSqlBulkExceptions
      
            /// <summary>
            /// With sub-pattern F this writes `(OraPlSqlBulkExceptions _: ((@`_.FinalPart` :F)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlSqlBulkExceptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FinalPart` :");
                FinalPartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
     
                builder.Append(")"); // end wrap && _: (
                builder.Append(")"); // end particular if
            } // GenerateMatchinePattern
      
        } // OraPlSqlBulkExceptionsMatcher

        /// <summary>
        /// Matches an `OraPlSqlBulkExceptionsCount` node on its type alone; it has no properties to
        /// check.
        /// </summary>
        public class OraPlSqlBulkExceptionsCountMatcher : BaseTypeMatcher
        {
         
   
            public OraPlSqlBulkExceptionsCountMatcher()
            {
            } // OraPlSqlBulkExceptionsCountMatcher
   
            /// <summary>
            /// Any node of this type succeeds with no bindings; the cast result is not used.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlSqlBulkExceptionsCount)
                {
                    var c = (OraPlSqlBulkExceptionsCount)compound;
                    var localResult = new MatchResult(true);
                    return localResult;
                } // if compound is OraPlSqlBulkExceptionsCount
                return MatchResult.Fail;
            } // Match
      
            /// <summary>
            /// Yields the incoming bindings once, unchanged, for a node of this type, and nothing
            /// for any other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult cbs = currBs;
                if (compound is OraPlSqlBulkExceptionsCount)
                {
                    var c = (OraPlSqlBulkExceptionsCount)compound;
                    // Exactly one result, so a parent's nested loop continues with the same
                    // bindings.
                    yield return cbs;
                }
            } // OraPlSqlBulkExceptionsCount
      
            /// <summary>
            /// With no properties the pattern is only the type and the node name:
            /// `(OraPlSqlBulkExceptionsCount _)`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlSqlBulkExceptionsCount _");
                builder.Append(")");
            } // GenerateMatchinePattern
      
        } // OraPlSqlBulkExceptionsCountMatcher

        public partial class OraPlSqlBulkExceptionsIndexMatcher : BaseTypeMatcher
        {
         
            /// <summary>
            /// Sub-matcher for the node's argument list.
            /// </summary>
            private IMatcher ArgumentListPropMatcher;
            /// <summary>
            /// Sub-matcher for the node's keyword.
            /// </summary>
            private IMatcher KeywordPropMatcher;
   
            /// <summary>
            /// Both sub-matchers are stored as given, with no null check.
            /// </summary>
            public OraPlSqlBulkExceptionsIndexMatcher(IMatcher ArgumentListPropMatcher, IMatcher KeywordPropMatcher)
            {
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            } // OraPlSqlBulkExceptionsIndexMatcher
      
        } // OraPlSqlBulkExceptionsIndexMatcher

    } // MatcherProcessor
} // Miberia.Ora.Sql.Ast.AMG
