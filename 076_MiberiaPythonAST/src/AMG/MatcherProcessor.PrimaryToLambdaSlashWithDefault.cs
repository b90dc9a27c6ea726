/*
 * Matches Python syntax-tree nodes (primaries, lambda parameters, keyword and star parts, slash
 * groups) against matchers, with one nested matcher class per node type. Each class takes one
 * sub-matcher per node property, and each has up to three entry points. Match checks the node in a
 * single pass. MultiMatchCompound lazily lists every way to match it, threading a running result
 * through one nested loop per property. GenerateMatchinePattern writes a textual pattern by asking
 * each sub-matcher to write its own piece. Properties are always visited in the same fixed order,
 * so bindings build up left to right in every path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyPrimaryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists every way the primary node can match, carrying the bindings collected so far.
            /// Each yielded result has passed Await, then AtomElem, then Tail in turn. A node of
            /// another type, or a mismatch on the optional Await, gives an empty sequence rather
            /// than a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currentResult is the running state passed into each nested matcher call. Each
                // loop overwrites it with the alternative it is trying, so deeper calls always
                // start from the bindings of the enclosing choices.
                var currentResult = currBs;
                
                // The type test is the only guard, so any other compound type makes the enumerator
                // finish with zero results.
                if (compound is PyPrimary)
                {
                    var c = (PyPrimary)compound;
                    
                    IEnumerable<IMatchResult> AwaitpropMatchResult;
                    // Optional property, three cases. If the value is present and a matcher is
                    // specified, the inner matcher decides. If both are absent, the current result
                    // passes through as a one-element sequence. If exactly one side is present,
                    // the node can't match and the enumeration ends.
                    if (c.Await.HasValue && AwaitPropMatcher.Specified)
                        AwaitpropMatchResult = AwaitPropMatcher.Matcher.MultiMatchAtom(c.Await.Value, currentResult, ctxt);
                    else if (!c.Await.HasValue && !AwaitPropMatcher.Specified)
                        AwaitpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else yield break;
                    
                    // Nested foreach loops give depth-first backtracking. For example, if Await
                    // yields 1 result, AtomElem yields 2 and Tail yields 3 for each, up to 6
                    // results come out, ordered by AtomElem choice first, then by Tail choice.
                    foreach (var AwaitMatchResult in AwaitpropMatchResult)
                    {
                        currentResult = AwaitMatchResult;

                        foreach (var AtomElemMatchResult in AtomElemPropMatcher.MultiMatchCompound(c.AtomElem, currentResult, ctxt))
                        {
                            currentResult = AtomElemMatchResult;

                            // Tail is a sequence, so it goes to the sequence matcher's MultiMatch
                            // with 0 as its first argument, not to a compound or atom call.
                            foreach (var TailMatchResult in TailPropMatcher.MultiMatch(0, c.Tail, currentResult, ctxt))
                            {
                                currentResult = TailMatchResult;
                                // Results are yielded only after all three properties have
                                // matched, so a caller that stops early never sees partial
                                // bindings.
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PyPrimary _: (" followed by three groups, each "(@`_.Prop` :" plus the
            /// sub-matcher's own text plus ")", joined by "&amp;", and then closes both
            /// parentheses. The text depends on what each property matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyPrimary _");
                // The brace block only groups the inner appends and has no effect at run time. The
                // two closing appends after it balance the "(" and ": (" written here.
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.Await` :");
                AwaitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups, matching the rule that Match and
                // MultiMatchCompound require every property to match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AtomElem` :");
                AtomElemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tail` :");
                TailPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a lambda keyword node through its one required property, LambdaParamNoDefault,
        /// which is handed to a compound matcher.
        /// </summary>
        public class PyLambdaKwdsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the LambdaParamNoDefault property. It is set once in the constructor
            /// and used by all three entry points.
            /// </summary>
            private IMatcher LambdaParamNoDefaultPropMatcher;

            public PyLambdaKwdsMatcher(IMatcher LambdaParamNoDefaultPropMatcher)
            {
                this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
            }

            /// <summary>
            /// Single-pass check. It returns MatchResult.Fail for the wrong node type, otherwise
            /// the result of matching the one property combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaKwds)
                {
                    var c = (PyLambdaKwds)compound;
                    // r starts as a plain success, so combining it with the property result keeps
                    // that result's bindings.
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    matchResult = LambdaParamNoDefaultPropMatcher.MatchCompound(c.LambdaParamNoDefault);
                    // On failure the sub-matcher's own failing result is returned instead of Fail,
                    // so the caller sees whatever that result holds.
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each way the sub-matcher matches the property, each built on
            /// top of currBs. The wrong node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaKwds)
                {
                    var c = (PyLambdaKwds)compound;

                    foreach (var LambdaParamNoDefaultMatchResult in LambdaParamNoDefaultPropMatcher.MultiMatchCompound(c.LambdaParamNoDefault, currentResult, ctxt))
                    {
                        currentResult = LambdaParamNoDefaultMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// For a property matcher that writes X, this produces "(PyLambdaKwds _:
            /// ((@`_.LambdaParamNoDefault` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaKwds _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.LambdaParamNoDefault` :");
                LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a lambda parameter by its Name. Here Name is treated as an atom, so the
        /// sub-matcher's atom methods are called rather than the compound ones.
        /// </summary>
        public class PyLambdaParamMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public PyLambdaParamMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaParam)
                {
                    var c = (PyLambdaParam)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    // MatchAtom is used because Name on this node is an atom value. The parameter
                    // node types below call MatchCompound on their Name instead.
                    matchResult = NamePropMatcher.MatchAtom(c.Name);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaParam)
                {
                    var c = (PyLambdaParam)compound;

                    // Each atom match of the name becomes one yielded result. If the name matcher
                    // yields none, this enumerator yields none.
                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// For a name matcher that writes N, this appends "(PyLambdaParam _: ((@`_.Name`
            /// :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParam _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a parameter whose default value and trailing comma are both optional. Name is
        /// required and matched as a compound. Default is matched as a compound and Comma as an
        /// atom when present.
        /// </summary>
        public class PyLambdaParamMaybeDefaultMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// OptionMatcher pairs a Specified flag with an inner Matcher. Whether Specified is set
            /// must agree with whether the node's Default has a value.
            /// </summary>
            private OptionMatcher DefaultPropMatcher;
            private OptionMatcher CommaPropMatcher;

            public PyLambdaParamMaybeDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaParamMaybeDefault)
                {
                    var c = (PyLambdaParamMaybeDefault)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    matchResult = NamePropMatcher.MatchCompound(c.Name);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    // Same three-way rule as the multi-match path, but a presence mismatch
                    // produces MatchResult.Fail. The shared failure check below then returns it.
                    if (c.Default.HasValue && DefaultPropMatcher.Specified)
                        matchResult = DefaultPropMatcher.Matcher.MatchCompound(c.Default.Value);
                    else if (!c.Default.HasValue && !DefaultPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                        
                    // Returning here skips Comma entirely, so a bad Default is reported before
                    // Comma is ever looked at.
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    // Comma is an atom, so the specified inner matcher's MatchAtom is used; an
                    // absent comma with an unspecified matcher counts as a success.
                    if (c.Comma.HasValue && CommaPropMatcher.Specified)
                        matchResult = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                    else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                        
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Walks Name, then Default, then Comma as three nested levels, yielding one result per
            /// full combination. A wrong node type or an option mismatch gives no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaParamMaybeDefault)
                {
                    var c = (PyLambdaParamMaybeDefault)compound;

                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchCompound(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        
                        IEnumerable<IMatchResult> DefaultpropMatchResult;
                        // The presence test depends only on the node and the matcher, not on the
                        // current bindings. A mismatch therefore fails for every Name alternative,
                        // and yield break ends the whole sequence at once.
                        if (c.Default.HasValue && DefaultPropMatcher.Specified)
                            DefaultpropMatchResult = DefaultPropMatcher.Matcher.MultiMatchCompound(c.Default.Value, currentResult, ctxt);
                        else if (!c.Default.HasValue && !DefaultPropMatcher.Specified)
                            DefaultpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else yield break;
                        
                        // When both sides are absent, this loop runs once with the Name result
                        // unchanged, so Default adds no bindings and no extra alternatives.
                        foreach (var DefaultMatchResult in DefaultpropMatchResult)
                        {
                            currentResult = DefaultMatchResult;
                            
                            IEnumerable<IMatchResult> CommapropMatchResult;
                            // Checked inside the Default loop, but as with Default the result is
                            // the same for every iteration, so a mismatch ends the whole
                            // enumeration.
                            if (c.Comma.HasValue && CommaPropMatcher.Specified)
                                CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult, ctxt);
                            else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                                CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            else yield break;
                            
                            foreach (var CommaMatchResult in CommapropMatchResult)
                            {
                                currentResult = CommaMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The option matchers write their own pattern pieces, called here whether or not they
            /// are specified, so the output always has three "&amp;"-joined groups: Name, Default,
            /// Comma.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamMaybeDefault _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a parameter with a required Name, matched as a compound, and an optional
        /// trailing Comma, matched as an atom.
        /// </summary>
        public class PyLambdaParamNoDefaultMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private OptionMatcher CommaPropMatcher;

            public PyLambdaParamNoDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaParamNoDefault)
                {
                    var c = (PyLambdaParamNoDefault)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    matchResult = NamePropMatcher.MatchCompound(c.Name);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    // A comma on the node with no comma matcher specified, or the reverse, gives
                    // MatchResult.Fail, which the check below returns as is.
                    if (c.Comma.HasValue && CommaPropMatcher.Specified)
                        matchResult = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                    else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                        
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Name alternatives form the outer loop and comma alternatives the inner one. For
            /// example, 2 name matches with 1 comma match each yield 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaParamNoDefault)
                {
                    var c = (PyLambdaParamNoDefault)compound;

                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchCompound(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        
                        IEnumerable<IMatchResult> CommapropMatchResult;
                        // A presence mismatch between the comma and its matcher can't change
                        // between Name alternatives, so yield break ends the sequence with no
                        // results.
                        if (c.Comma.HasValue && CommaPropMatcher.Specified)
                            CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult, ctxt);
                        else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                            CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else yield break;
                        
                        foreach (var CommaMatchResult in CommapropMatchResult)
                        {
                            currentResult = CommaMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes two "&amp;"-joined groups, Name and Comma, inside "(PyLambdaParamNoDefault _:
            /// (" ... "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamNoDefault _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a lambda parameter-list node through its single LambdaStarEtc property, passing
        /// it to one compound matcher.
        /// </summary>
        public class PyLambdaParamsStarEtcMatcher : BaseTypeMatcher
        {
            private IMatcher LambdaStarEtcPropMatcher;

            public PyLambdaParamsStarEtcMatcher(IMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaParamsStarEtc)
                {
                    var c = (PyLambdaParamsStarEtc)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    // The whole match rests on this one property. Success returns its bindings
                    // combined into a fresh success, and failure returns its failing result.
                    matchResult = LambdaStarEtcPropMatcher.MatchCompound(c.LambdaStarEtc);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaParamsStarEtc)
                {
                    var c = (PyLambdaParamsStarEtc)compound;

                    // Each compound match of LambdaStarEtc yields one result, so this enumerator
                    // yields exactly as many results as the sub-matcher does.
                    foreach (var LambdaStarEtcMatchResult in LambdaStarEtcPropMatcher.MultiMatchCompound(c.LambdaStarEtc, currentResult, ctxt))
                    {
                        currentResult = LambdaStarEtcMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamsStarEtc _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.LambdaStarEtc` :");
                LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a parameter whose Default is required, unlike the maybe-default form. So Default
        /// uses a plain IMatcher, and only Comma goes through an OptionMatcher.
        /// </summary>
        public class PyLambdaParamWithDefaultMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Plain matcher, with no Specified flag to check. The node's Default is passed
            /// straight to MatchCompound.
            /// </summary>
            private IMatcher DefaultPropMatcher;
            private OptionMatcher CommaPropMatcher;

            public PyLambdaParamWithDefaultMatcher(IMatcher NamePropMatcher, IMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaParamWithDefault)
                {
                    var c = (PyLambdaParamWithDefault)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    matchResult = NamePropMatcher.MatchCompound(c.Name);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    // Default is always matched. A failure returns before Comma is checked, so its
                    // failure is the one reported.
                    matchResult = DefaultPropMatcher.MatchCompound(c.Default);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    if (c.Comma.HasValue && CommaPropMatcher.Specified)
                        matchResult = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                    else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                        
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaParamWithDefault)
                {
                    var c = (PyLambdaParamWithDefault)compound;

                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchCompound(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        
                        // Default sits in the middle level of the loops, so each name alternative
                        // is tried against every default alternative before the next name is
                        // taken.
                        foreach (var DefaultMatchResult in DefaultPropMatcher.MultiMatchCompound(c.Default, currentResult, ctxt))
                        {
                            currentResult = DefaultMatchResult;
                            
                            IEnumerable<IMatchResult> CommapropMatchResult;
                            if (c.Comma.HasValue && CommaPropMatcher.Specified)
                                CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult, ctxt);
                            else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                                CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            else yield break;
                            
                            // The comma loop is the innermost level, so each yielded result has
                            // passed Name, Default and Comma.
                            foreach (var CommaMatchResult in CommapropMatchResult)
                            {
                                currentResult = CommaMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Like the maybe-default pattern, but the Default group comes from a plain matcher
            /// rather than an option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamWithDefault _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a slash group made of a sequence of no-default parameters followed by a required
        /// SlashCommaOrSlash part.
        /// </summary>
        public class PyLambdaSlashNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the parameter list. It takes the whole list and a first
            /// argument of 0 instead of a single node.
            /// </summary>
            private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher;
            private IMatcher SlashCommaOrSlashPropMatcher;

            public PyLambdaSlashNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
            {
                this.LambdaParamNoDefaultsPropMatcher = LambdaParamNoDefaultsPropMatcher;
                this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLambdaSlashNoDefault)
                {
                    var c = (PyLambdaSlashNoDefault)compound;
                    var r = new MatchResult(true);
                    IMatchResult matchResult;
                    
                    // The whole LambdaParamNoDefaults list goes to the sequence matcher, and any
                    // failure there stops before SlashCommaOrSlash is tried.
                    matchResult = LambdaParamNoDefaultsPropMatcher.Match(0, c.LambdaParamNoDefaults);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    matchResult = SlashCommaOrSlashPropMatcher.MatchCompound(c.SlashCommaOrSlash);
                    if (!matchResult.Success) return matchResult;
                    r = r.Combine(matchResult);
                
                    return r;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                
                if (compound is PyLambdaSlashNoDefault)
                {
                    var c = (PyLambdaSlashNoDefault)compound;

                    // Each way the sequence matcher matches the list forms the outer loop, and
                    // each is then extended by every SlashCommaOrSlash match.
                    foreach (var LambdaParamNoDefaultsMatchResult in LambdaParamNoDefaultsPropMatcher.MultiMatch(0, c.LambdaParamNoDefaults, currentResult, ctxt))
                    {
                        currentResult = LambdaParamNoDefaultsMatchResult;
                        
                        foreach (var SlashCommaOrSlashMatchResult in SlashCommaOrSlashPropMatcher.MultiMatchCompound(c.SlashCommaOrSlash, currentResult, ctxt))
                        {
                            currentResult = SlashCommaOrSlashMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes two "&amp;"-joined groups, the parameter list from the sequence matcher and
            /// then SlashCommaOrSlash, inside "(PyLambdaSlashNoDefault _: (" ... "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaSlashNoDefault _");
                builder.Append(": ("); {
                builder.Append("(");
                builder.Append("@`_.LambdaParamNoDefaults` :");
                LambdaParamNoDefaultsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SlashCommaOrSlash` :");
                SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PyLambdaSlashWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the no-default parameters of the slash group.
            /// </summary>
            private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher;
            /// <summary>
            /// Sequence matcher for the parameters that carry defaults, typed to
            /// PyLambdaParamWithDefault elements.
            /// </summary>
            private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher;
            /// <summary>
            /// Plain matcher for the required SlashCommaOrSlash part.
            /// </summary>
            private IMatcher SlashCommaOrSlashPropMatcher;

            /// <summary>
            /// Stores the three property matchers as given. Nothing is checked here, so a null
            /// argument is only met when a matching method uses it.
            /// </summary>
            public PyLambdaSlashWithDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
            {
                this.LambdaParamNoDefaultsPropMatcher = LambdaParamNoDefaultsPropMatcher;
                this.LambdaParamWithDefaultsPropMatcher = LambdaParamWithDefaultsPropMatcher;
                this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
            }
        }

    }
}
