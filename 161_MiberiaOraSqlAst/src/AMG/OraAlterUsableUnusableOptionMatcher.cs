/*
 * Checks whether an AST node is an OraAlterUsableUnusableOption whose required Keyword atom,
 * optional Online atom and optional Invalidation compound agree with three matchers, and renders
 * the check as a text pattern. Match goes through the properties in the order Keyword, Online,
 * Invalidation and returns the first failure. MultiMatchCompound nests the three searches in that
 * same order, threading each binding state into the next matcher. Every state yielded therefore
 * satisfies all three properties.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAlterUsableUnusableOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Used for Keyword on every match, with no presence test.
            /// </summary>
            IMatcher KeywordPropMatcher;
            /// <summary>
            /// For both option matchers, Specified must agree with whether the node's property has
            /// a value, or the match fails.
            /// </summary>
            OptionMatcher OnlinePropMatcher;
            OptionMatcher InvalidationPropMatcher;

            public
            OraAlterUsableUnusableOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher OnlinePropMatcher, OptionMatcher InvalidationPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.OnlinePropMatcher = OnlinePropMatcher;
                this.InvalidationPropMatcher = InvalidationPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterUsableUnusableOption)
                {
                    IMatchResult r;
                    OraAlterUsableUnusableOption _ = (OraAlterUsableUnusableOption)compound;
                    result = new MatchResult(true);
                    // Keyword is checked first, so a wrong keyword fails the node without either
                    // optional property being looked at.
                    r = KeywordPropMatcher.MatchAtom(_.Keyword);
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    if (_.Online.HasValue && OnlinePropMatcher.Specified)
                    {
                        r = OnlinePropMatcher.Matcher.MatchAtom(_.Online.Value);
                    }
                    else if(!_.Online.HasValue && !OnlinePropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // Invalidation is a compound node, so it uses MatchCompound, while Online uses
                    // MatchAtom.
                    if (_.Invalidation.HasValue && InvalidationPropMatcher.Specified)
                    {
                        r = InvalidationPropMatcher.Matcher.MatchCompound(_.Invalidation.Value);
                    }
                    else if(!_.Invalidation.HasValue && !InvalidationPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Results are produced lazily, one per complete path through the three nested loops.
            /// For example, one Keyword state, two Online states and one Invalidation state for
            /// each Online state give two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterUsableUnusableOption)
                {
                    OraAlterUsableUnusableOption _ = (OraAlterUsableUnusableOption)compound;
                    foreach (var pss in KeywordPropMatcher.MultiMatchAtom(_.Keyword, currBsCopy, ctxt))
                    {
                        IEnumerable<IMatchResult> OnlineMatches;
                        currBsCopy = pss;
                        if (_.Online.HasValue && OnlinePropMatcher.Specified)
                        {
                            OnlineMatches = OnlinePropMatcher.Matcher.MultiMatchAtom(_.Online.Value, currBsCopy, ctxt);
                        }
                        else if (!_.Online.HasValue && !OnlinePropMatcher.Specified)
                        {
                            OnlineMatches = MatchResult.SingleElementSequence(currBsCopy);
                        }
                        else
                        {
                            // The Online mismatch test does not depend on the Keyword state, so it
                            // trips before any yield and leaves the sequence empty.
                            break;
                        }
                        foreach(var tss in OnlineMatches)
                        {
                            IEnumerable<IMatchResult> InvalidationMatches;
                            {
                                currBsCopy = tss;
                                if (_.Invalidation.HasValue && InvalidationPropMatcher.Specified)
                                {
                                    InvalidationMatches = InvalidationPropMatcher.Matcher.MultiMatchCompound(_.Invalidation.Value, currBsCopy, ctxt);
                                }
                                else if (!_.Invalidation.HasValue && !InvalidationPropMatcher.Specified)
                                {
                                    InvalidationMatches = MatchResult.SingleElementSequence(currBsCopy);
                                }
                                else
                                {
                                    // The Invalidation mismatch is likewise found on the first
                                    // Online state, before any yield, so the iterator ends with no
                                    // results.
                                    yield break;
                                }
                            }
                            foreach (var uss in InvalidationMatches)
                            {
                                currBsCopy = uss;
                                yield return currBsCopy;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterUsableUnusableOption _: (" then three groups of the form
            /// "(@`_.Keyword` :" followed by the matcher's pattern and ")", joined by "&amp;", and
            /// finally "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterUsableUnusableOption");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Keyword");
                builder.Append("`");
                builder.Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Online");
                builder.Append("`");
                builder.Append(" :");
                OnlinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Invalidation");
                builder.Append("`");
                builder.Append(" :");
                InvalidationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
