/*
 * Matches a SqlAddTableElement node property by property in a fixed order. The optional Column,
 * Lpar and Rpar values are tested as atoms, and Elements is matched as a sequence of
 * SqlAddColumnElement starting at index 0. Match returns a single result and stops at the first
 * failing property. MultiMatchCompound nests one loop per property, passing each binding set
 * produced by one property into the next, and yields every binding set that passes all four.
 * GenerateMatchinePattern renders the same four property patterns in the same order, joined by
 * "&".
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class SqlAddTableElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Pattern for Column. When Specified is false, the node must have no Column. When
            /// Specified is true, the node must have one, and Matcher tests it as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            
            /// <summary>
            /// Same presence rule as Column, applied to Lpar.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            
            /// <summary>
            /// Matches the whole Elements collection as a sequence. Both Match and
            /// MultiMatchCompound start it at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher;
            
            /// <summary>
            /// Same presence rule as Column, applied to Rpar.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
            
            /// <summary>
            /// The four matchers are stored as given and read by every method below.
            /// </summary>
            public SqlAddTableElementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            
            /// <summary>
            /// Checks Column, Lpar, Elements and Rpar in that order. The first failing check's
            /// result is returned as it is, so later properties are never looked at. A node of
            /// another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAddTableElement))
                {
                    SqlAddTableElement parsedObject = ((SqlAddTableElement)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    // Example: the node has a Column but ColumnPropMatcher is not Specified. The
                    // first test is false and the second is also false, so matchRes becomes Fail.
                    if ((parsedObject.Column.HasValue 
                                && (this.ColumnPropMatcher.Specified == true)))
                    {
                        matchRes = ColumnPropMatcher.Matcher.MatchAtom(parsedObject.Column.Value);
                    }
                    else
                    {
                        if (((parsedObject.Column.HasValue == false) 
                                    && (this.ColumnPropMatcher.Specified == false)))
                        {
                            matchRes = new MatchResult(true);
                        }
                        else
                        {
                            matchRes = MatchResult.Fail;
                        }
                    }
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // Lpar follows the same four cases as Column: both present runs the atom
                    // matcher, both absent succeeds, and a mismatch either way fails.
                    if ((parsedObject.Lpar.HasValue 
                                && (this.LparPropMatcher.Specified == true)))
                    {
                        matchRes = LparPropMatcher.Matcher.MatchAtom(parsedObject.Lpar.Value);
                    }
                    else
                    {
                        if (((parsedObject.Lpar.HasValue == false) 
                                    && (this.LparPropMatcher.Specified == false)))
                        {
                            matchRes = new MatchResult(true);
                        }
                        else
                        {
                            matchRes = MatchResult.Fail;
                        }
                    }
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // Elements is matched from position 0, and the sequence matcher decides how
                    // the collection's items line up with its pattern.
                    matchRes = ElementsPropMatcher.Match(0, parsedObject.Elements);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    if ((parsedObject.Rpar.HasValue 
                                && (this.RparPropMatcher.Specified == true)))
                    {
                        matchRes = RparPropMatcher.Matcher.MatchAtom(parsedObject.Rpar.Value);
                    }
                    else
                    {
                        if (((parsedObject.Rpar.HasValue == false) 
                                    && (this.RparPropMatcher.Specified == false)))
                        {
                            matchRes = new MatchResult(true);
                        }
                        else
                        {
                            matchRes = MatchResult.Fail;
                        }
                    }
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    // Reached only after all four checks succeed. result then holds the initial
                    // success combined with each property result.
                    result = result.Combine(matchRes);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates lazily, with each property loop running inside the previous one, so the
            /// candidates multiply. For example, 2 Column candidates × 1 Lpar × 3 Elements
            /// alignments × 1 Rpar yields 6 binding sets.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAddTableElement))
                {
                    SqlAddTableElement parsedObject = ((SqlAddTableElement)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq;
                    if ((parsedObject.Column.HasValue 
                                && (this.ColumnPropMatcher.Specified == true)))
                    {
                        matchResSeq = ColumnPropMatcher.Matcher.MultiMatchAtom(parsedObject.Column.Value, currBSubset, ctxt);
                    }
                    else
                    {
                        if (((parsedObject.Column.HasValue 
                                    || (this.ColumnPropMatcher.Specified == true)) 
                                    == false))
                        {
                            // The optional property is absent on both sides, so the current
                            // bindings pass through as the only candidate.
                            matchResSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                        }
                        else
                        {
                            // Presence mismatch: nothing has been yielded yet, so the sequence is
                            // empty.
                            yield break;
                        }
                    }
                    foreach (IMatchResult currBsMatchRes in matchResSeq)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq0;
                        currBSubset = currBsMatchRes;
                        if ((parsedObject.Lpar.HasValue 
                                    && (this.LparPropMatcher.Specified == true)))
                        {
                            matchResSeq0 = LparPropMatcher.Matcher.MultiMatchAtom(parsedObject.Lpar.Value, currBSubset, ctxt);
                        }
                        else
                        {
                            if (((parsedObject.Lpar.HasValue 
                                        || (this.LparPropMatcher.Specified == true)) 
                                        == false))
                            {
                                matchResSeq0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                            }
                            else
                            {
                                // break leaves the outer Column loop, and since nothing follows
                                // it, the enumeration ends. This loses no result, because the Lpar
                                // presence test does not depend on the bindings, so every later
                                // Column candidate would fail it the same way.
                                break;
                            }
                        }
                        foreach (IMatchResult currBsMatchRes0 in matchResSeq0)
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq1;
                            currBSubset = currBsMatchRes0;
                            // Each binding set from the Lpar step starts its own Elements search,
                            // and each Elements result is then checked against Rpar.
                            foreach (IMatchResult matchRes in ElementsPropMatcher.MultiMatch(0, parsedObject.Elements, currBSubset, ctxt))
                            {
                                currBSubset = matchRes;
                                if ((parsedObject.Rpar.HasValue 
                                            && (this.RparPropMatcher.Specified == true)))
                                {
                                    matchResSeq1 = RparPropMatcher.Matcher.MultiMatchAtom(parsedObject.Rpar.Value, currBSubset, ctxt);
                                }
                                else
                                {
                                    if (((parsedObject.Rpar.HasValue 
                                                || (this.RparPropMatcher.Specified == true)) 
                                                == false))
                                    {
                                        matchResSeq1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                                    }
                                    else
                                    {
                                        // The Rpar presence test gives the same answer on every
                                        // pass, and no binding set can be yielded without passing
                                        // it. Stopping the whole enumeration here therefore loses
                                        // no result.
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult currBsMatchRes1 in matchResSeq1)
                                {
                                    currBSubset = currBsMatchRes1;
                                    yield return currBSubset;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Outputs "(SqlAddTableElement _: ((@`_.Column` :…)&amp;(@`_.Lpar`
            /// :…)&amp;(@`_.Elements` :…)&amp;(@`_.Rpar` :…)))". The property order matches the
            /// order used in matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddTableElement _");
                builder.Append(": (");builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
