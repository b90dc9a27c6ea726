using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraReferenceModel node on its name, subquery and column clauses, plus the
        /// optional cell reference options. All four must match for the node to match.
        /// </summary>
        public class OraReferenceModelMatcher : BaseTypeMatcher
        {
            IMatcher ReferenceModelNamePropMatcher;
            IMatcher SubQueryPropMatcher;
            IMatcher ModelColumnClausesPropMatcher;
            OptionMatcher CellReferenceOptionsPropMatcher;
            
            public OraReferenceModelMatcher(
                
                IMatcher ReferenceModelNamePropMatcher,
                
                IMatcher SubQueryPropMatcher,
                
                IMatcher ModelColumnClausesPropMatcher,
                
                OptionMatcher CellReferenceOptionsPropMatcher
                ) 
                
            {
                
                this.ReferenceModelNamePropMatcher = ReferenceModelNamePropMatcher;
                
                this.SubQueryPropMatcher = SubQueryPropMatcher;
                
                this.ModelColumnClausesPropMatcher = ModelColumnClausesPropMatcher;
                
                this.CellReferenceOptionsPropMatcher = CellReferenceOptionsPropMatcher;
                
            }
            
            /// <summary>
            /// Properties are checked in declaration order and the first failing one is returned as
            /// is, so later matchers never run. On success the result holds the bindings of every
            /// property combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any compound of another type fails at once; no property matcher is consulted.
                if ((compound is OraReferenceModel _n))
                {
                    // match properties for OraReferenceModel
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match ReferenceModelName prop ModelReference
                    cRes = ReferenceModelNamePropMatcher.MatchCompound(_n.ReferenceModelName);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop ReferenceModelName
                    res = res.Combine(cRes);
                    // match SubQuery prop OptionParenQuery
                    cRes = SubQueryPropMatcher.MatchCompound(_n.SubQuery);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop SubQuery
                    res = res.Combine(cRes);
                    // match ModelColumnClauses prop ModelColumnClausesText
                    cRes = ModelColumnClausesPropMatcher.MatchCompound(_n.ModelColumnClauses);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop ModelColumnClauses
                    res = res.Combine(cRes);
                    // match CellReferenceOptions prop None
                    if (_n.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
                        cRes = CellReferenceOptionsPropMatcher.Matcher.MatchCompound(_n.CellReferenceOptions.Value);
                    else if (!_n.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
                        cRes = new MatchResult(true);
                    else
                        cRes = MatchResult.Fail;
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop CellReferenceOptions
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs0 starts as the caller's bindings, so matches made outside this node constrain
                // and flow into every property below.
                IMatchResult bs0 = currBs;
                // A node of any other type yields nothing, which the caller sees as no match.
                if ((compound is OraReferenceModel _c0))
                {
                    // multi match properties for OraReferenceModel
                    
                    // multi match ReferenceModelName prop ModelReference
                    foreach (var bs1 in (ReferenceModelNamePropMatcher.MultiMatchCompound(_c0.ReferenceModelName, bs0, ctxt)))
                    {
                        // bs0 is reassigned at every level so each deeper property is matched
                        // against the bindings accumulated so far. Each yielded result therefore
                        // carries the bindings of all properties on that path, and the nested
                        // loops enumerate every combination in order. For example, two bindings
                        // for the name, one for the subquery, three for the column clauses and one
                        // for the options give 2 × 1 × 3 × 1 = 6 results.
                        bs0 = bs1;
                        // multi match SubQuery prop OptionParenQuery
                        foreach (var bs2 in (SubQueryPropMatcher.MultiMatchCompound(_c0.SubQuery, bs0, ctxt)))
                        {
                            bs0 = bs2;
                            // multi match ModelColumnClauses prop ModelColumnClausesText
                            foreach (var bs3 in (ModelColumnClausesPropMatcher.MultiMatchCompound(_c0.ModelColumnClauses, bs0, ctxt)))
                            {
                                bs0 = bs3;
                                // multi match CellReferenceOptions prop None
                                IEnumerable<IMatchResult> resIt0;
                                // The optional slot matches only when presence agrees with the
                                // pattern: a present child needs a specified matcher, an absent
                                // child needs an unspecified one. Any mismatch ends the whole
                                // enumeration through yield break, so no bindings from earlier
                                // levels are produced either.
                                if (_c0.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
                                    resIt0 = CellReferenceOptionsPropMatcher.Matcher.MultiMatchCompound(_c0.CellReferenceOptions.Value, bs0, ctxt);
                                else if (!_c0.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
                                    resIt0 = MatchResult.SingleElementSequence(bs0);
                                else
                                    yield break;
                                foreach (var bs4 in (resIt0))
                                {
                                    bs0 = bs4;
                                    yield return bs0;
                                }
                            } // end foreach ModelColumnClauses prop ModelColumnClausesText
                        } // end foreach SubQuery prop OptionParenQuery
                    } // end foreach ReferenceModelName prop ModelReference
                } // end match properties for OraReferenceModel
            }
            
            /// <summary>
            /// Writes the pattern as the node type bound to "_" followed by a parenthesised
            /// conjunction of one group per property, each labelled with its path. For example,
            /// with two properties the shape is "(Type _: ((@`_.A` :…)&amp;(@`_.B` :…)))". The
            /// property order here mirrors the order used in matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraReferenceModel compound
				builder.Append("OraReferenceModel");
				// with name _
				builder.Append(" _");
				// The opening parenthesis added here is closed only after the last property, so
				// every property group must be written between the two.
				builder.Append(": (");
				// match properties of compound OraReferenceModel
                
				// match ReferenceModelName prop ModelReference
                builder.Append("(");
                builder.Append("@`_.ReferenceModelName` :");
                ReferenceModelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match SubQuery prop OptionParenQuery
                builder.Append("(");
                builder.Append("@`_.SubQuery` :");
                SubQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match ModelColumnClauses prop ModelColumnClausesText
                builder.Append("(");
                builder.Append("@`_.ModelColumnClauses` :");
                ModelColumnClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match CellReferenceOptions prop None
                builder.Append("(");
                builder.Append("@`_.CellReferenceOptions` :");
                // The option matcher writes its own text whether or not a child pattern is
                // specified, so the group is emitted even for an absent child.
                CellReferenceOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraReferenceModel
				builder.Append(")");
				
				// end match OraReferenceModel compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraReturnRowClause node on its single UpdatedAll atom.
        /// </summary>
        public class OraReturnRowClauseMatcher : BaseTypeMatcher
        {
            IMatcher UpdatedAllPropMatcher;
            
            public OraReturnRowClauseMatcher(
                
                IMatcher UpdatedAllPropMatcher
                ) 
                
            {
                
                this.UpdatedAllPropMatcher = UpdatedAllPropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraReturnRowClause _n))
                {
                    // match properties for OraReturnRowClause
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match UpdatedAll prop UpdatedAll
                    cRes = UpdatedAllPropMatcher.MatchAtom(_n.UpdatedAll);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop UpdatedAll
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// There is one nesting level, so this yields exactly what the inner matcher yields,
            /// each result already extended with the caller's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraReturnRowClause _c0))
                {
                    // multi match properties for OraReturnRowClause
                    
                    // multi match UpdatedAll prop UpdatedAll
                    foreach (var bs1 in (UpdatedAllPropMatcher.MultiMatchAtom(_c0.UpdatedAll, bs0, ctxt)))
                    {
                        bs0 = bs1;
                        yield return bs0;
                    } // end foreach UpdatedAll prop UpdatedAll
                } // end match properties for OraReturnRowClause
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraReturnRowClause compound
				builder.Append("OraReturnRowClause");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraReturnRowClause
                
				// match UpdatedAll prop UpdatedAll
                builder.Append("(");
                builder.Append("@`_.UpdatedAll` :");
                UpdatedAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraReturnRowClause
				builder.Append(")");
				
				// end match OraReturnRowClause compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraSingleColumnForLoop node; both the dimension column and the value must
        /// match.
        /// </summary>
        public class OraSingleColumnForLoopMatcher : BaseTypeMatcher
        {
            IMatcher DimensionColumnPropMatcher;
            IMatcher ValuePropMatcher;
            
            public OraSingleColumnForLoopMatcher(
                
                IMatcher DimensionColumnPropMatcher,
                
                IMatcher ValuePropMatcher
                ) 
                
            {
                
                this.DimensionColumnPropMatcher = DimensionColumnPropMatcher;
                
                this.ValuePropMatcher = ValuePropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraSingleColumnForLoop _n))
                {
                    // match properties for OraSingleColumnForLoop
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match DimensionColumn prop None
                    cRes = DimensionColumnPropMatcher.MatchCompound(_n.DimensionColumn);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop DimensionColumn
                    res = res.Combine(cRes);
                    // match Value prop ForValue
                    cRes = ValuePropMatcher.MatchCompound(_n.Value);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Value
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraSingleColumnForLoop _c0))
                {
                    // multi match properties for OraSingleColumnForLoop
                    
                    // multi match DimensionColumn prop None
                    foreach (var bs1 in (DimensionColumnPropMatcher.MultiMatchCompound(_c0.DimensionColumn, bs0, ctxt)))
                    {
                        bs0 = bs1;
                        // multi match Value prop ForValue
                        foreach (var bs2 in (ValuePropMatcher.MultiMatchCompound(_c0.Value, bs0, ctxt)))
                        {
                            bs0 = bs2;
                            yield return bs0;
                        } // end foreach Value prop ForValue
                    } // end foreach DimensionColumn prop None
                } // end match properties for OraSingleColumnForLoop
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraSingleColumnForLoop compound
				builder.Append("OraSingleColumnForLoop");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraSingleColumnForLoop
                
				// match DimensionColumn prop None
                builder.Append("(");
                builder.Append("@`_.DimensionColumn` :");
                DimensionColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match Value prop ForValue
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraSingleColumnForLoop
				builder.Append(")");
				
				// end match OraSingleColumnForLoop compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraSingleColumnIn node on its single expression value.
        /// </summary>
        public class OraSingleColumnInMatcher : BaseTypeMatcher
        {
            IMatcher ExpressionValuePropMatcher;
            
            public OraSingleColumnInMatcher(
                
                IMatcher ExpressionValuePropMatcher
                ) 
                
            {
                
                this.ExpressionValuePropMatcher = ExpressionValuePropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraSingleColumnIn _n))
                {
                    // match properties for OraSingleColumnIn
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match ExpressionValue prop None
                    cRes = ExpressionValuePropMatcher.MatchCompound(_n.ExpressionValue);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop ExpressionValue
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraSingleColumnIn _c0))
                {
                    // multi match properties for OraSingleColumnIn
                    
                    // multi match ExpressionValue prop None
                    foreach (var bs1 in (ExpressionValuePropMatcher.MultiMatchCompound(_c0.ExpressionValue, bs0, ctxt)))
                    {
                        bs0 = bs1;
                        yield return bs0;
                    } // end foreach ExpressionValue prop None
                } // end match properties for OraSingleColumnIn
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraSingleColumnIn compound
				builder.Append("OraSingleColumnIn");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraSingleColumnIn
                
				// match ExpressionValue prop None
                builder.Append("(");
                builder.Append("@`_.ExpressionValue` :");
                ExpressionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraSingleColumnIn
				builder.Append(")");
				
				// end match OraSingleColumnIn compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraSingleColumnLike node. Like and Pattern are optional slots with presence
        /// checks; the three literals and the increment keyword are always matched.
        /// </summary>
        public class OraSingleColumnLikeMatcher : BaseTypeMatcher
        {
            OptionMatcher LikePropMatcher;
            OptionMatcher PatternPropMatcher;
            IMatcher Literal1PropMatcher;
            IMatcher Literal2PropMatcher;
            IMatcher IncDecKeywordPropMatcher;
            IMatcher Literal3PropMatcher;
            
            public OraSingleColumnLikeMatcher(
                
                OptionMatcher LikePropMatcher,
                
                OptionMatcher PatternPropMatcher,
                
                IMatcher Literal1PropMatcher,
                
                IMatcher Literal2PropMatcher,
                
                IMatcher IncDecKeywordPropMatcher,
                
                IMatcher Literal3PropMatcher
                ) 
                
            {
                
                this.LikePropMatcher = LikePropMatcher;
                
                this.PatternPropMatcher = PatternPropMatcher;
                
                this.Literal1PropMatcher = Literal1PropMatcher;
                
                this.Literal2PropMatcher = Literal2PropMatcher;
                
                this.IncDecKeywordPropMatcher = IncDecKeywordPropMatcher;
                
                this.Literal3PropMatcher = Literal3PropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraSingleColumnLike _n))
                {
                    // match properties for OraSingleColumnLike
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match Like prop Like
                    if (_n.Like.HasValue && LikePropMatcher.Specified)
                        cRes = LikePropMatcher.Matcher.MatchAtom(_n.Like.Value);
                    else if (!_n.Like.HasValue && !LikePropMatcher.Specified)
                        cRes = new MatchResult(true);
                    else
                        cRes = MatchResult.Fail;
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Like
                    res = res.Combine(cRes);
                    // match Pattern prop None
                    if (_n.Pattern.HasValue && PatternPropMatcher.Specified)
                        cRes = PatternPropMatcher.Matcher.MatchCompound(_n.Pattern.Value);
                    else if (!_n.Pattern.HasValue && !PatternPropMatcher.Specified)
                        cRes = new MatchResult(true);
                    else
                        cRes = MatchResult.Fail;
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Pattern
                    res = res.Combine(cRes);
                    // match Literal1 prop PreceededByList
                    cRes = Literal1PropMatcher.MatchCompound(_n.Literal1);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Literal1
                    res = res.Combine(cRes);
                    // match Literal2 prop PreceededByList
                    cRes = Literal2PropMatcher.MatchCompound(_n.Literal2);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Literal2
                    res = res.Combine(cRes);
                    // match IncDecKeyword prop None
                    cRes = IncDecKeywordPropMatcher.MatchAtom(_n.IncDecKeyword);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop IncDecKeyword
                    res = res.Combine(cRes);
                    // match Literal3 prop PostceededByList
                    cRes = Literal3PropMatcher.MatchCompound(_n.Literal3);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Literal3
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraSingleColumnLike _c0))
                {
                    // multi match properties for OraSingleColumnLike
                    
                    // multi match Like prop Like
                    IEnumerable<IMatchResult> resIt0;
                    // Like is checked before Pattern; a presence mismatch on Like stops the search
                    // before Pattern or any literal is tried.
                    if (_c0.Like.HasValue && LikePropMatcher.Specified)
                        resIt0 = LikePropMatcher.Matcher.MultiMatchAtom(_c0.Like.Value, bs0, ctxt);
                    else if (!_c0.Like.HasValue && !LikePropMatcher.Specified)
                        resIt0 = MatchResult.SingleElementSequence(bs0);
                    else
                        yield break;
                    foreach (var bs1 in (resIt0))
                    {
                        bs0 = bs1;
                        // multi match Pattern prop None
                        IEnumerable<IMatchResult> resIt1;
                        // This check runs once per Like binding; a Pattern presence mismatch exits
                        // the whole iterator, not just this inner loop, since yield break ends the
                        // method.
                        if (_c0.Pattern.HasValue && PatternPropMatcher.Specified)
                            resIt1 = PatternPropMatcher.Matcher.MultiMatchCompound(_c0.Pattern.Value, bs0, ctxt);
                        else if (!_c0.Pattern.HasValue && !PatternPropMatcher.Specified)
                            resIt1 = MatchResult.SingleElementSequence(bs0);
                        else
                            yield break;
                        foreach (var bs2 in (resIt1))
                        {
                            bs0 = bs2;
                            // multi match Literal1 prop PreceededByList
                            foreach (var bs3 in (Literal1PropMatcher.MultiMatchCompound(_c0.Literal1, bs0, ctxt)))
                            {
                                bs0 = bs3;
                                // multi match Literal2 prop PreceededByList
                                foreach (var bs4 in (Literal2PropMatcher.MultiMatchCompound(_c0.Literal2, bs0, ctxt)))
                                {
                                    bs0 = bs4;
                                    // multi match IncDecKeyword prop None
                                    foreach (var bs5 in (IncDecKeywordPropMatcher.MultiMatchAtom(_c0.IncDecKeyword, bs0, ctxt)))
                                    {
                                        bs0 = bs5;
                                        // multi match Literal3 prop PostceededByList
                                        foreach (var bs6 in (Literal3PropMatcher.MultiMatchCompound(_c0.Literal3, bs0, ctxt)))
                                        {
                                            bs0 = bs6;
                                            yield return bs0;
                                        } // end foreach Literal3 prop PostceededByList
                                    } // end foreach IncDecKeyword prop None
                                } // end foreach Literal2 prop PreceededByList
                            } // end foreach Literal1 prop PreceededByList
                        } // end foreach Pattern prop None
                    } // end foreach Like prop Like
                } // end match properties for OraSingleColumnLike
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraSingleColumnLike compound
				builder.Append("OraSingleColumnLike");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraSingleColumnLike
                
				// match Like prop Like
                builder.Append("(");
                builder.Append("@`_.Like` :");
                LikePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match Pattern prop None
                builder.Append("(");
                builder.Append("@`_.Pattern` :");
                PatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match Literal1 prop PreceededByList
                builder.Append("(");
                builder.Append("@`_.Literal1` :");
                Literal1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match Literal2 prop PreceededByList
                builder.Append("(");
                builder.Append("@`_.Literal2` :");
                Literal2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match IncDecKeyword prop None
                builder.Append("(");
                builder.Append("@`_.IncDecKeyword` :");
                IncDecKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match Literal3 prop PostceededByList
                builder.Append("(");
                builder.Append("@`_.Literal3` :");
                Literal3PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraSingleColumnLike
				builder.Append(")");
				
				// end match OraSingleColumnLike compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraUntilCondition node on its condition alone.
        /// </summary>
        public class OraUntilConditionMatcher : BaseTypeMatcher
        {
            IMatcher ConditionPropMatcher;
            
            public OraUntilConditionMatcher(
                
                IMatcher ConditionPropMatcher
                ) 
                
            {
                
                this.ConditionPropMatcher = ConditionPropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraUntilCondition _n))
                {
                    // match properties for OraUntilCondition
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match Condition prop None
                    cRes = ConditionPropMatcher.MatchCompound(_n.Condition);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop Condition
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraUntilCondition _c0))
                {
                    // multi match properties for OraUntilCondition
                    
                    // multi match Condition prop None
                    foreach (var bs1 in (ConditionPropMatcher.MultiMatchCompound(_c0.Condition, bs0, ctxt)))
                    {
                        bs0 = bs1;
                        yield return bs0;
                    } // end foreach Condition prop None
                } // end match properties for OraUntilCondition
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraUntilCondition compound
				builder.Append("OraUntilCondition");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraUntilCondition
                
				// match Condition prop None
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraUntilCondition
				builder.Append(")");
				
				// end match OraUntilCondition compound
				builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraAnalyticClause node on the window clause sequence and the optional
        /// order-based windowing clause.
        /// </summary>
        public class OraAnalyticClauseMatcher : BaseTypeMatcher
        {
            ISeqMatcher<OraWindowNameOrPartition> WindowClausePropMatcher;
            OptionMatcher OrderWindowingClauseStatementPropMatcher;
            
            public OraAnalyticClauseMatcher(
                
                ISeqMatcher<OraWindowNameOrPartition> WindowClausePropMatcher,
                
                OptionMatcher OrderWindowingClauseStatementPropMatcher
                ) 
                
            {
                
                this.WindowClausePropMatcher = WindowClausePropMatcher;
                
                this.OrderWindowingClauseStatementPropMatcher = OrderWindowingClauseStatementPropMatcher;
                
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is OraAnalyticClause _n))
                {
                    // match properties for OraAnalyticClause
                    IMatchResult res = new MatchResult(true),
                        cRes;
                    
                    // match WindowClause prop WindowName
                    cRes = WindowClausePropMatcher.Match(0, _n.WindowClause);
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop WindowClause
                    res = res.Combine(cRes);
                    // match OrderWindowingClauseStatement prop WindowingClauseStatement
                    if (_n.OrderWindowingClauseStatement.HasValue && OrderWindowingClauseStatementPropMatcher.Specified)
                        cRes = OrderWindowingClauseStatementPropMatcher.Matcher.MatchCompound(_n.OrderWindowingClauseStatement.Value);
                    else if (!_n.OrderWindowingClauseStatement.HasValue && !OrderWindowingClauseStatementPropMatcher.Specified)
                        cRes = new MatchResult(true);
                    else
                        cRes = MatchResult.Fail;
                    if (!cRes.Success)
                        return cRes;
                    // combine metavar matches  on prop OrderWindowingClauseStatement
                    res = res.Combine(cRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if ((compound is OraAnalyticClause _c0))
                {
                    // multi match properties for OraAnalyticClause
                    
                    // multi match WindowClause prop WindowName
                    foreach (var bs1 in (WindowClausePropMatcher.MultiMatch(0, _c0.WindowClause, bs0, ctxt)))
                    {
                        bs0 = bs1;
                        // multi match OrderWindowingClauseStatement prop WindowingClauseStatement
                        IEnumerable<IMatchResult> resIt0;
                        if (_c0.OrderWindowingClauseStatement.HasValue && OrderWindowingClauseStatementPropMatcher.Specified)
                            resIt0 = OrderWindowingClauseStatementPropMatcher.Matcher.MultiMatchCompound(_c0.OrderWindowingClauseStatement.Value, bs0, ctxt);
                        else if (!_c0.OrderWindowingClauseStatement.HasValue && !OrderWindowingClauseStatementPropMatcher.Specified)
                            resIt0 = MatchResult.SingleElementSequence(bs0);
                        else
                            yield break;
                        foreach (var bs2 in (resIt0))
                        {
                            bs0 = bs2;
                            yield return bs0;
                        }
                    } // end foreach WindowClause prop WindowName
                } // end match properties for OraAnalyticClause
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
				// match OraAnalyticClause compound
				builder.Append("OraAnalyticClause");
				// with name _
				builder.Append(" _");
				builder.Append(": (");
				// match properties of compound OraAnalyticClause
                
				// match WindowClause prop WindowName
                builder.Append("(");
                builder.Append("@`_.WindowClause` :");
                WindowClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
				// on conjunction
				builder.Append("&");
                
				// match OrderWindowingClauseStatement prop WindowingClauseStatement
                builder.Append("(");
                builder.Append("@`_.OrderWindowingClauseStatement` :");
                OrderWindowingClauseStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // end match properties of compound OraAnalyticClause
				builder.Append(")");
				
				// end match OraAnalyticClause compound
				builder.Append(")");
            }
        }

        public partial class OraConnectByMatcher : BaseTypeMatcher
        {
            OptionMatcher NocyclePropMatcher;
            IMatcher ConditionPropMatcher;
            
            /// <summary>
            /// Nocycle is an option matcher, so whether the pattern specifies it takes part in the
            /// presence check on that child.
            /// </summary>
            public OraConnectByMatcher(
                
                OptionMatcher NocyclePropMatcher,
                
                IMatcher ConditionPropMatcher
                ) 
                
            {
                
                this.NocyclePropMatcher = NocyclePropMatcher;
                
                this.ConditionPropMatcher = ConditionPropMatcher;
                
            }
        }
    }
}
