/*
 * Structural matchers for PostgreSQL AST nodes, one nested class per node type, each deriving from
 * BaseTypeMatcher. Each checks the runtime type of a compound and then delegates every property,
 * in declaration order, to a sub-matcher supplied through the constructor or declared with the
 * class. Match gives one pass or fail that stops at the first failing property. MultiMatchCompound
 * threads a binding state from one property matcher into the next and yields every state that
 * survives all of them. GenerateMatchinePattern writes the same structure out as pattern text by
 * recursing into the sub-matchers.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Text;
    using System.Text.RegularExpressions;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgBoundSpecWithMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Runs a single pass with no incoming binding state: NumLiteral1 is checked before
            /// NumLiteral2, and the result of each successful sub-match is folded into an initially
            /// successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // A type test comes first, so a compound of any other type never reaches the
                // property matchers and simply fails.
                if (compound is PgBoundSpecWith)
                {
                    IMatchResult propMatchResult;

                    var pgboundspecwith = (PgBoundSpecWith)compound;

                    // Starts from an empty success so each later Combine only adds the property
                    // results; with no properties to check this would already be the answer.
                    result = new MatchResult(true);

                    // match NumLiteral1
                    propMatchResult = NumLiteral1PropMatcher.MatchCompound(pgboundspecwith.NumLiteral1);
                    if(!propMatchResult.Success)
                    {
                        // Returns the failing property's own result rather than the generic
                        // failure, and NumLiteral2 is then never examined.
                        return propMatchResult;
                    }
                    // Only a successful property result is folded in; the running result stays
                    // successful because every failure path has already returned.
                    result = result.Combine(propMatchResult);

                    // match NumLiteral2
                    propMatchResult = NumLiteral2PropMatcher.MatchCompound(pgboundspecwith.NumLiteral2);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // Every non-matching type ends in the same shared failure value.
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Lazy iterator: nothing runs until a caller enumerates it. Each state NumLiteral1
            /// yields becomes the starting state for NumLiteral2, so the output is the cross
            /// product filtered by both; for example, 2 states from the first and 3 from the second
            /// for each gives 6 yielded states, while an empty sequence from either yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the state handed to the next sub-matcher, beginning with the caller's
                // current binding state.
                IMatchResult middleResult = currBs;

                // If the compound has another type, the method yields nothing, which is how this
                // path signals no match.
                if (compound is PgBoundSpecWith)
                {
                    var pgboundspecwith = (PgBoundSpecWith)compound;

                    // match NumLiteral1
                    foreach (var bs in NumLiteral1PropMatcher.MultiMatchCompound(pgboundspecwith.NumLiteral1, middleResult, ctxt))
                    {
                        // Reset on every outer iteration so the inner NumLiteral2 call starts from
                        // this NumLiteral1 state and not from a state left over by a deeper loop.
                        middleResult = bs;

                        // match NumLiteral2
                        foreach (var bs1 in NumLiteral2PropMatcher.MultiMatchCompound(pgboundspecwith.NumLiteral2, middleResult, ctxt))
                        {
                            middleResult = bs1;
    
                            // Each yielded state already carries the bindings from both properties
                            // in order.
                            yield return middleResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Appends text shaped like "(PgBoundSpecWith _: ((@`_.NumLiteral1`
            /// :X)&amp;(@`_.NumLiteral2` :Y)))", where X and Y are whatever the sub-matchers write;
            /// the property parts are joined with "&amp;" in the same order the matching methods
            /// test them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The "_" name is what the "@`_.Prop`" references inside the property groups point
                // back to.
                builder.Append("PgBoundSpecWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NumLiteral1` :");
                NumLiteral1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups, so a generated pattern requires all of them to
                // hold at once.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NumLiteral2` :");
                NumLiteral2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches only on node type: PgDefault has no properties checked here, so any PgDefault
        /// instance passes and anything else fails.
        /// </summary>
        public class PgDefaultMatcher 
        : BaseTypeMatcher
        {
            /// <summary>
            /// With no properties to inspect, the result is a fresh success for a PgDefault and the
            /// shared failure otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgDefault)
                {
                    var pgdefault = (PgDefault)compound;

                    // The cast value is not used; only the type test decides the outcome.
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Yields the caller's state unchanged exactly once for a PgDefault, so it adds no
            /// bindings and does not multiply results; other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgDefault)
                {
                    var pgdefault = (PgDefault)compound;

                    // Passing currBs through untouched keeps whatever bindings earlier matchers
                    // produced.
                    yield return middleResult;
                }
            }
            
            /// <summary>
            /// Writes "(PgDefault _)" with no property groups, mirroring the type-only check.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgDefault _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgExcludeElement by one choice-valued property followed by three optional
        /// properties, each using its own rule for presence and kind.
        /// </summary>
        public class PgExcludeElementMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// A choice matcher: its Kind must equal the kind of value the node holds, and its
            /// Matcher is then applied to that value.
            /// </summary>
            private ChoiceMatcher ExcludeElementOptionPropMatcher;

            /// <summary>
            /// Option matchers carry Specified, which must agree with whether the node's optional
            /// value is present, plus a Matcher used only when both are.
            /// </summary>
            private OptionMatcher OpclassPropMatcher;

            private OptionMatcher AscOrDescPropMatcher;

            private OptionMatcher NullsPropMatcher;

            /// <summary>
            /// Fields are assigned as given; the constructor does no null or consistency checks.
            /// </summary>
            public PgExcludeElementMatcher(
                ChoiceMatcher ExcludeElementOptionPropMatcher, 
                OptionMatcher OpclassPropMatcher, 
                OptionMatcher AscOrDescPropMatcher, 
                OptionMatcher NullsPropMatcher
            )
            {
                this.ExcludeElementOptionPropMatcher = ExcludeElementOptionPropMatcher;
                this.OpclassPropMatcher = OpclassPropMatcher;
                this.AscOrDescPropMatcher = AscOrDescPropMatcher;
                this.NullsPropMatcher = NullsPropMatcher;
            }

            /// <summary>
            /// Properties are checked in the order ExcludeElementOption, Opclass, AscOrDesc, Nulls,
            /// and the first failure is returned directly, so later properties are skipped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgExcludeElement)
                {
                    IMatchResult propMatchResult;

                    var pgexcludeelement = (PgExcludeElement)compound;

                    result = new MatchResult(true);

                    // match ExcludeElementOption
                    if(pgexcludeelement.ExcludeElementOption.Kind == ExcludeElementOptionPropMatcher.Kind)
                    {
                        // Reached only when the node's choice kind equals the matcher's kind; the
                        // same inner Matcher then runs on Value1 or Value2, whichever the node
                        // holds.
                        if(pgexcludeelement.ExcludeElementOption.Kind == ChoiceKind.Value1)
                        {
                            propMatchResult = ExcludeElementOptionPropMatcher.Matcher.MatchCompound(pgexcludeelement.ExcludeElementOption.Value1);
                        }
                        else if(pgexcludeelement.ExcludeElementOption.Kind == ChoiceKind.Value2)
                        {
                            propMatchResult = ExcludeElementOptionPropMatcher.Matcher.MatchCompound(pgexcludeelement.ExcludeElementOption.Value2);
                        }
                        else
                        {
                            // Any kind other than Value1 or Value2 fails even though the kinds
                            // agreed.
                            propMatchResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // A node holding Value1 against a matcher expecting Value2, or the
                        // reverse, fails without calling the inner matcher.
                        propMatchResult = MatchResult.Fail;
                    }
                    // This shared check turns every failing branch above into an early return of
                    // that branch's result.
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match Opclass
                    if(pgexcludeelement.Opclass.HasValue && OpclassPropMatcher.Specified)
                    {
                        // Both present and specified: the outcome depends on the inner matcher
                        // applied to the unwrapped value.
                        propMatchResult = OpclassPropMatcher.Matcher.MatchCompound(pgexcludeelement.Opclass.Value);
                    }
                    else if(!pgexcludeelement.Opclass.HasValue && !OpclassPropMatcher.Specified)
                    {
                        // Both absent and unspecified counts as success with nothing added, so an
                        // omitted clause matches a pattern that omits it.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side present, such as an Opclass on the node but no Opclass
                        // in the pattern, always fails.
                        propMatchResult = MatchResult.Fail;
                    }
                    // The same presence rule and early return repeat below for AscOrDesc and
                    // Nulls.
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match AscOrDesc
                    if(pgexcludeelement.AscOrDesc.HasValue && AscOrDescPropMatcher.Specified)
                    {
                        propMatchResult = AscOrDescPropMatcher.Matcher.MatchCompound(pgexcludeelement.AscOrDesc.Value);
                    }
                    else if(!pgexcludeelement.AscOrDesc.HasValue && !AscOrDescPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match Nulls
                    if(pgexcludeelement.Nulls.HasValue && NullsPropMatcher.Specified)
                    {
                        propMatchResult = NullsPropMatcher.Matcher.MatchCompound(pgexcludeelement.Nulls.Value);
                    }
                    else if(!pgexcludeelement.Nulls.HasValue && !NullsPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Nests four levels of iteration, one per property, in the same order as Match. Each
            /// level receives the state yielded by the level above, and a result is yielded only
            /// from the innermost level. Kind or presence mismatches end the enumeration instead of
            /// producing a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                // Another node type yields nothing.
                if (compound is PgExcludeElement)
                {
                    var pgexcludeelement = (PgExcludeElement)compound;

                    // match ExcludeElementOption
                    if(pgexcludeelement.ExcludeElementOption.Kind == ExcludeElementOptionPropMatcher.Kind)
                    {
                        // Holds the inner choice matcher's sequence for whichever value the node
                        // contains, before any iteration begins.
                        IEnumerable<IMatchResult> result;
                        if(pgexcludeelement.ExcludeElementOption.Kind == ChoiceKind.Value1)
                        {
                            // The choice branch is selected once; the resulting sequence is then
                            // walked by the loop below.
                            result = ExcludeElementOptionPropMatcher.Matcher.MultiMatchCompound(pgexcludeelement.ExcludeElementOption.Value1, middleResult, ctxt);
                        }
                        else if(pgexcludeelement.ExcludeElementOption.Kind == ChoiceKind.Value2)
                        {
                            result = ExcludeElementOptionPropMatcher.Matcher.MultiMatchCompound(pgexcludeelement.ExcludeElementOption.Value2, middleResult, ctxt);
                        }
                        else
                        {
                            // A kind other than Value1 or Value2 ends the whole enumeration with
                            // no results.
                            yield break;
                        }
                        // Each choice result starts its own pass through the optional properties
                        // below.
                        foreach (var bs in result)
                        {
                            IEnumerable<IMatchResult> resultInner;
                            // Resetting here makes the Opclass call start from this choice state
                            // rather than from whatever the inner loops last assigned.
                            middleResult = bs;
                            
                            // match Opclass
                            if(pgexcludeelement.Opclass.HasValue && OpclassPropMatcher.Specified)
                            {
                                // Present and specified: the inner matcher may yield zero, one or
                                // several extended states.
                                resultInner = OpclassPropMatcher.Matcher.MultiMatchCompound(pgexcludeelement.Opclass.Value, middleResult, ctxt);
                            }
                            else if(!pgexcludeelement.Opclass.HasValue && !OpclassPropMatcher.Specified)
                            {
                                // Absent and unspecified: the current state passes through once,
                                // so this level neither adds bindings nor changes the number of
                                // results.
                                resultInner = MatchResult.SingleElementSequence(middleResult);
                            }
                            else
                            {
                                // A presence mismatch leaves the outer choice loop; the presence
                                // outcome is the same for every choice state, so no later state
                                // could succeed either and enumeration ends.
                                break;
                            }
                            // Each Opclass state is then tested against AscOrDesc in turn.
                            foreach (var bs0 in resultInner)
                            {
                                IEnumerable<IMatchResult> resultInner0;
                                middleResult = bs0;
                                
                                // match AscOrDesc
                                if(pgexcludeelement.AscOrDesc.HasValue && AscOrDescPropMatcher.Specified)
                                {
                                    resultInner0 = AscOrDescPropMatcher.Matcher.MultiMatchCompound(pgexcludeelement.AscOrDesc.Value, middleResult, ctxt);
                                }
                                else if(!pgexcludeelement.AscOrDesc.HasValue && !AscOrDescPropMatcher.Specified)
                                {
                                    resultInner0 = MatchResult.SingleElementSequence(middleResult);
                                }
                                else
                                {
                                    // A presence mismatch on AscOrDesc stops the whole iterator,
                                    // even when earlier levels still have states left to try.
                                    yield break;
                                }
                                foreach (var bs1 in resultInner0)
                                {
                                    IEnumerable<IMatchResult> resultInner1;
                                    middleResult = bs1;
                                    
                                    // match Nulls
                                    if(pgexcludeelement.Nulls.HasValue && NullsPropMatcher.Specified)
                                    {
                                        resultInner1 = NullsPropMatcher.Matcher.MultiMatchCompound(pgexcludeelement.Nulls.Value, middleResult, ctxt);
                                    }
                                    else if(!pgexcludeelement.Nulls.HasValue && !NullsPropMatcher.Specified)
                                    {
                                        resultInner1 = MatchResult.SingleElementSequence(middleResult);
                                    }
                                    else
                                    {
                                        // The same early stop applies to Nulls; for a given node
                                        // these presence checks come out the same on every pass.
                                        yield break;
                                    }
                                    foreach (var bs2 in resultInner1)
                                    {
                                        middleResult = bs2;
            
                                        // Reached only after all four properties accept, carrying
                                        // bindings gathered in property order.
                                        yield return middleResult;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the type name followed by four "&amp;"-joined property groups; each choice or
            /// option matcher writes its own part inside its group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgExcludeElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExcludeElementOption` :");
                // Delegates to the choice matcher itself, not its inner Matcher, so the kind it
                // expects is part of the output.
                ExcludeElementOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Opclass` :");
                // Option matchers write their own part as well, which covers the case where the
                // property is unspecified.
                OpclassPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AscOrDesc` :");
                AscOrDescPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nulls` :");
                NullsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgForValues node through its single BoundSpec property.
        /// </summary>
        public class PgForValuesMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to BoundSpec as a compound, in both the single and the multi-result paths.
            /// </summary>
            private IMatcher BoundSpecPropMatcher;

            public PgForValuesMatcher(
                IMatcher BoundSpecPropMatcher
            )
            {
                this.BoundSpecPropMatcher = BoundSpecPropMatcher;
            }

            /// <summary>
            /// With only one property, the result is a fresh success combined with the BoundSpec
            /// result, or that property's failure unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgForValues)
                {
                    IMatchResult propMatchResult;

                    var pgforvalues = (PgForValues)compound;

                    result = new MatchResult(true);

                    // match BoundSpec
                    propMatchResult = BoundSpecPropMatcher.MatchCompound(pgforvalues.BoundSpec);
                    // The BoundSpec failure goes back to the caller as is, keeping whatever the
                    // sub-matcher recorded.
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Yields one state for each state the BoundSpec matcher yields from currBs; another
            /// node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgForValues)
                {
                    var pgforvalues = (PgForValues)compound;

                    // match BoundSpec
                    foreach (var bs in BoundSpecPropMatcher.MultiMatchCompound(pgforvalues.BoundSpec, middleResult, ctxt))
                    {
                        // Each BoundSpec state is passed through without further checks.
                        middleResult = bs;

                        yield return middleResult;
                    }
                }
            }
            
            /// <summary>
            /// Produces "(PgForValues _: ((@`_.BoundSpec` :X)))", where X is the BoundSpec
            /// matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgForValues _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BoundSpec` :");
                BoundSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgLikeOption by two atom-valued properties: Keyword first, then
        /// LikeOptionKeyword.
        /// </summary>
        public class PgLikeOptionMatcher
        : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            private IMatcher LikeOptionKeywordPropMatcher;

            public PgLikeOptionMatcher(
                IMatcher KeywordPropMatcher, 
                IMatcher LikeOptionKeywordPropMatcher
            )
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LikeOptionKeywordPropMatcher = LikeOptionKeywordPropMatcher;
            }

            /// <summary>
            /// Uses MatchAtom rather than MatchCompound because both properties are handed to the
            /// sub-matchers as atoms.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLikeOption)
                {
                    IMatchResult propMatchResult;

                    var pglikeoption = (PgLikeOption)compound;

                    // The empty success is combined with each atom result, and the first atom
                    // failure returns early.
                    result = new MatchResult(true);

                    // match Keyword
                    propMatchResult = KeywordPropMatcher.MatchAtom(pglikeoption.Keyword);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match LikeOptionKeyword
                    propMatchResult = LikeOptionKeywordPropMatcher.MatchAtom(pglikeoption.LikeOptionKeyword);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Chains MultiMatchAtom calls: each Keyword state seeds the LikeOptionKeyword matcher,
            /// and every surviving pair yields one state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgLikeOption)
                {
                    var pglikeoption = (PgLikeOption)compound;

                    // match Keyword
                    foreach (var bs in KeywordPropMatcher.MultiMatchAtom(pglikeoption.Keyword, middleResult, ctxt))
                    {
                        // Reset per Keyword state so the inner call does not inherit bindings from
                        // an earlier LikeOptionKeyword pass.
                        middleResult = bs;

                        // match LikeOptionKeyword
                        foreach (var bs1 in LikeOptionKeywordPropMatcher.MultiMatchAtom(pglikeoption.LikeOptionKeyword, middleResult, ctxt))
                        {
                            middleResult = bs1;
    
                            yield return middleResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Output follows the shared shape, with the Keyword group and then the
            /// LikeOptionKeyword group joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLikeOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LikeOptionKeyword` :");
                LikeOptionKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgNullsClause through its single atom property FirstOrLast.
        /// </summary>
        public class PgNullsClauseMatcher
        : BaseTypeMatcher
        {
            private IMatcher FirstOrLastPropMatcher;

            public PgNullsClauseMatcher(
                IMatcher FirstOrLastPropMatcher
            )
            {
                this.FirstOrLastPropMatcher = FirstOrLastPropMatcher;
            }

            /// <summary>
            /// FirstOrLast is checked as an atom; its failure result is returned directly,
            /// otherwise it is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgNullsClause)
                {
                    IMatchResult propMatchResult;

                    var pgnullsclause = (PgNullsClause)compound;

                    result = new MatchResult(true);

                    // match FirstOrLast
                    propMatchResult = FirstOrLastPropMatcher.MatchAtom(pgnullsclause.FirstOrLast);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Yields exactly the states the FirstOrLast atom matcher yields from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgNullsClause)
                {
                    var pgnullsclause = (PgNullsClause)compound;

                    // match FirstOrLast
                    foreach (var bs in FirstOrLastPropMatcher.MultiMatchAtom(pgnullsclause.FirstOrLast, middleResult, ctxt))
                    {
                        middleResult = bs;

                        yield return middleResult;
                    }
                }
            }
            
            /// <summary>
            /// Produces "(PgNullsClause _: ((@`_.FirstOrLast` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNullsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FirstOrLast` :");
                FirstOrLastPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgOfTypeName by a required UserDefinedTypeName compound followed by the
        /// optional Elemets property.
        /// </summary>
        public class PgOfTypeNameMatcher
        : BaseTypeMatcher
        {
            private IMatcher UserDefinedTypeNamePropMatcher;

            /// <summary>
            /// Option matcher for Elemets; its Specified flag must agree with Elemets.HasValue on
            /// the node.
            /// </summary>
            private OptionMatcher ElemetsPropMatcher;

            public PgOfTypeNameMatcher(
                IMatcher UserDefinedTypeNamePropMatcher, 
                OptionMatcher ElemetsPropMatcher
            )
            {
                this.UserDefinedTypeNamePropMatcher = UserDefinedTypeNamePropMatcher;
                this.ElemetsPropMatcher = ElemetsPropMatcher;
            }

            /// <summary>
            /// UserDefinedTypeName is checked first; Elemets is then checked under the presence
            /// rule, where a mismatch fails and joint absence succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgOfTypeName)
                {
                    IMatchResult propMatchResult;

                    var pgoftypename = (PgOfTypeName)compound;

                    result = new MatchResult(true);

                    // match UserDefinedTypeName
                    propMatchResult = UserDefinedTypeNamePropMatcher.MatchCompound(pgoftypename.UserDefinedTypeName);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match Elemets
                    if(pgoftypename.Elemets.HasValue && ElemetsPropMatcher.Specified)
                    {
                        // The inner matcher runs only on the unwrapped value when the node has
                        // Elemets and the pattern specifies it.
                        propMatchResult = ElemetsPropMatcher.Matcher.MatchCompound(pgoftypename.Elemets.Value);
                    }
                    else if(!pgoftypename.Elemets.HasValue && !ElemetsPropMatcher.Specified)
                    {
                        // No Elemets on either side counts as success, so a node without elements
                        // still matches a pattern that leaves them out.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Only one side having Elemets fails regardless of the type name result.
                        propMatchResult = MatchResult.Fail;
                    }
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Each UserDefinedTypeName state continues to the Elemets step; the presence rule
            /// decides whether that step delegates, passes the state through, or stops.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgOfTypeName)
                {
                    var pgoftypename = (PgOfTypeName)compound;

                    // match UserDefinedTypeName
                    foreach (var bs in UserDefinedTypeNamePropMatcher.MultiMatchCompound(pgoftypename.UserDefinedTypeName, middleResult, ctxt))
                    {
                        // Declared per outer iteration, because which branch applies is decided
                        // again for each type-name state.
                        IEnumerable<IMatchResult> result;
                        middleResult = bs;
                        
                        // match Elemets
                        if(pgoftypename.Elemets.HasValue && ElemetsPropMatcher.Specified)
                        {
                            result = ElemetsPropMatcher.Matcher.MultiMatchCompound(pgoftypename.Elemets.Value, middleResult, ctxt);
                        }
                        else if(!pgoftypename.Elemets.HasValue && !ElemetsPropMatcher.Specified)
                        {
                            // Passes the type-name state through once, so the number of results
                            // equals the number of type-name states.
                            result = MatchResult.SingleElementSequence(middleResult);
                        }
                        else
                        {
                            // A presence mismatch leaves the loop at once, and the iterator ends
                            // without yielding.
                            break;
                        }
                        foreach (var bs0 in result)
                        {
                            middleResult = bs0;

                            yield return middleResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(PgOfTypeName _: ((@`_.UserDefinedTypeName` :X)&amp;(@`_.Elemets` :Y)))",
            /// where the option matcher writes Y.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgOfTypeName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UserDefinedTypeName` :");
                UserDefinedTypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elemets` :");
                ElemetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgPartitionOf by TableName, then the optional Elemets, then
        /// ForValuesOrDefault, in that fixed order.
        /// </summary>
        public class PgPartitionOfMatcher
        : BaseTypeMatcher
        {
            private IMatcher TableNamePropMatcher;

            private OptionMatcher ElemetsPropMatcher;

            /// <summary>
            /// Applied to ForValuesOrDefault as a single compound; this class makes no choice
            /// between the two forms.
            /// </summary>
            private IMatcher ForValuesOrDefaultPropMatcher;

            public PgPartitionOfMatcher(
                IMatcher TableNamePropMatcher, 
                OptionMatcher ElemetsPropMatcher, 
                IMatcher ForValuesOrDefaultPropMatcher
            )
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.ElemetsPropMatcher = ElemetsPropMatcher;
                this.ForValuesOrDefaultPropMatcher = ForValuesOrDefaultPropMatcher;
            }

            /// <summary>
            /// Stops at the first failing property and returns that property's result; on full
            /// success the result combines all three in order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgPartitionOf)
                {
                    IMatchResult propMatchResult;

                    var pgpartitionof = (PgPartitionOf)compound;

                    result = new MatchResult(true);

                    // match TableName
                    propMatchResult = TableNamePropMatcher.MatchCompound(pgpartitionof.TableName);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);

                    // match Elemets
                    if(pgpartitionof.Elemets.HasValue && ElemetsPropMatcher.Specified)
                    {
                        propMatchResult = ElemetsPropMatcher.Matcher.MatchCompound(pgpartitionof.Elemets.Value);
                    }
                    else if(!pgpartitionof.Elemets.HasValue && !ElemetsPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    // ForValuesOrDefault is examined only after TableName and Elemets have both
                    // succeeded.
                    result = result.Combine(propMatchResult);

                    // match ForValuesOrDefault
                    propMatchResult = ForValuesOrDefaultPropMatcher.MatchCompound(pgpartitionof.ForValuesOrDefault);
                    if(!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        
            /// <summary>
            /// Three nested levels: TableName states seed Elemets, and each Elemets state seeds
            /// ForValuesOrDefault. For example, 1 table-name state, an absent and unspecified
            /// Elemets that passes it through, and 2 ForValuesOrDefault states yield 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult middleResult = currBs;

                if (compound is PgPartitionOf)
                {
                    var pgpartitionof = (PgPartitionOf)compound;

                    // match TableName
                    foreach (var bs in TableNamePropMatcher.MultiMatchCompound(pgpartitionof.TableName, middleResult, ctxt))
                    {
                        IEnumerable<IMatchResult> result;
                        middleResult = bs;
                        
                        // match Elemets
                        if(pgpartitionof.Elemets.HasValue && ElemetsPropMatcher.Specified)
                        {
                            result = ElemetsPropMatcher.Matcher.MultiMatchCompound(pgpartitionof.Elemets.Value, middleResult, ctxt);
                        }
                        else if(!pgpartitionof.Elemets.HasValue && !ElemetsPropMatcher.Specified)
                        {
                            result = MatchResult.SingleElementSequence(middleResult);
                        }
                        else
                        {
                            // A presence mismatch on Elemets ends enumeration before
                            // ForValuesOrDefault is tried.
                            break;
                        }
                        foreach (var bs0 in result)
                        {
                            middleResult = bs0;

                            // match ForValuesOrDefault
                            foreach (var bs1 in ForValuesOrDefaultPropMatcher.MultiMatchCompound(pgpartitionof.ForValuesOrDefault, middleResult, ctxt))
                            {
                                // Each ForValuesOrDefault state carries the bindings of all three
                                // properties and is yielded as is.
                                middleResult = bs1;
    
                                yield return middleResult;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes three property groups joined by "&amp;" in matching order, with the Elemets
            /// option matcher writing its own part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgPartitionOf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elemets` :");
                ElemetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForValuesOrDefault` :");
                ForValuesOrDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgUnloggedTableScopeMatcher 
        : BaseTypeMatcher
        {
            /// <summary>
            /// Type-only check: a PgUnloggedTableScope instance passes with a fresh success and no
            /// bindings, and any other compound gets the shared failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgUnloggedTableScope)
                {
                    var pgunloggedtablescope = (PgUnloggedTableScope)compound;

                    // No properties are examined, so the cast value goes unused.
                    result = new MatchResult(true);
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
