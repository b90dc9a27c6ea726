/*
 * Matches PgDeallocatePrepared nodes against three optional properties: Prepare, Name and All.
 * Each property is paired with an OptionMatcher whose Specified flag says whether the pattern
 * expects that property. Match checks them in that order and stops at the first failure.
 * MultiMatchCompound nests one loop per property, so every combination of alternative results is
 * enumerated, each loop starting from the result the loop before it produced.
 * GenerateMatchinePattern writes the same three properties in the same order, joined by '&'.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

    public abstract partial class MatcherProcessor
    {
        public class PgDeallocatePreparedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with an inner Matcher. Prepare and All are
            /// matched as atoms and Name as a compound.
            /// </summary>
            private OptionMatcher PreparePropMatcher;

            private OptionMatcher NamePropMatcher;

            private OptionMatcher AllPropMatcher;

            public PgDeallocatePreparedMatcher(OptionMatcher PreparePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher AllPropMatcher)
            {
                this.PreparePropMatcher = PreparePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.AllPropMatcher = AllPropMatcher;
            }

            /// <summary>
            /// A property passes in two cases: it is present and specified, with the inner matcher
            /// deciding, or it is absent and unspecified, which succeeds outright. It fails when
            /// only one side has it. Each success is folded into ret with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgDeallocatePrepared derivedCompound)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult tempMatch;
                    // Example: Prepare absent but PreparePropMatcher.Specified true falls to the
                    // else branch and fails. Prepare absent and not specified succeeds without
                    // calling any matcher.
                    if (derivedCompound.Prepare.HasValue && this.PreparePropMatcher.Specified)
                    {
                        tempMatch = this.PreparePropMatcher.Matcher.MatchAtom(derivedCompound.Prepare.Value);
                    }
                    else if (!derivedCompound.Prepare.HasValue && !this.PreparePropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    // The failing result itself is returned, so Name and All are never examined
                    // once Prepare fails.
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    if (derivedCompound.Name.HasValue && this.NamePropMatcher.Specified)
                    {
                        // Name goes through MatchCompound, unlike Prepare and All, which use
                        // MatchAtom.
                        tempMatch = this.NamePropMatcher.Matcher.MatchCompound(derivedCompound.Name.Value);
                    }
                    else if (!derivedCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    if (derivedCompound.All.HasValue && this.AllPropMatcher.Specified)
                    {
                        tempMatch = this.AllPropMatcher.Matcher.MatchAtom(derivedCompound.All.Value);
                    }
                    else if (!derivedCompound.All.HasValue && !this.AllPropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    return ret;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from currBs. A compound of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgDeallocatePrepared derivedCompound)
                {
                    IEnumerable<IMatchResult> tempEnumerable1;
                    // Uses the same present/specified rule as Match, but a mismatch ends the
                    // sequence with no results. An absent, unspecified property contributes a
                    // sequence built from ret alone via SingleElementSequence.
                    if (derivedCompound.Prepare.HasValue && this.PreparePropMatcher.Specified)
                    {
                        tempEnumerable1 = this.PreparePropMatcher.Matcher.MultiMatchAtom(derivedCompound.Prepare.Value, ret, ctxt);
                    }
                    else if (!derivedCompound.Prepare.HasValue && !this.PreparePropMatcher.Specified)
                    {
                        tempEnumerable1 = MatchResult.SingleElementSequence(ret);
                    }
                    else
                    {
                        yield break;
                    }
                    // Results multiply across the loops. If Prepare yields 2 results, Name yields
                    // 3 for each of them and All yields 1 for each of those, then 6 results come
                    // out, each carrying the bindings of its own path.
                    foreach (var tempRes in tempEnumerable1)
                    {
                        // ret is reset to the current outer result here because the inner loops
                        // overwrite it. Without this reset, the next Name match would start from a
                        // result left over from the previous path.
                        ret = tempRes;
                        IEnumerable<IMatchResult> tempEnumerable2;
                        if (derivedCompound.Name.HasValue && this.NamePropMatcher.Specified)
                        {
                            tempEnumerable2 = this.NamePropMatcher.Matcher.MultiMatchCompound(derivedCompound.Name.Value, ret, ctxt);
                        }
                        else if (!derivedCompound.Name.HasValue && !this.NamePropMatcher.Specified)
                        {
                            tempEnumerable2 = MatchResult.SingleElementSequence(ret);
                        }
                        else
                        {
                            // break leaves the outer loop and reaches the final yield break, so a
                            // Name mismatch ends the sequence just as yield break does. The check
                            // depends only on the node and the flags, so it fires on the first
                            // Prepare result, before anything has been yielded.
                            break;
                        }
                        foreach (var tempRes2 in tempEnumerable2)
                        {
                            ret = tempRes2;
                            IEnumerable<IMatchResult> tempEnumerable3;
                            if (derivedCompound.All.HasValue && this.AllPropMatcher.Specified)
                            {
                                tempEnumerable3 = this.AllPropMatcher.Matcher.MultiMatchAtom(derivedCompound.All.Value, ret, ctxt);
                            }
                            else if (!derivedCompound.All.HasValue && !this.AllPropMatcher.Specified)
                            {
                                tempEnumerable3 = MatchResult.SingleElementSequence(ret);
                            }
                            else
                            {
                                // An All mismatch likewise stops on the first Name result, so no
                                // partial results are ever yielded.
                                yield break;
                            }
                            foreach (var tempRes3 in tempEnumerable3)
                            {
                                ret = tempRes3;
                                yield return ret;
                            }
                        }
                    }
                    yield break;
                }

            }

            /// <summary>
            /// Example: with the property matchers writing P, N and A, the output is
            /// (PgDeallocatePrepared _: ((@`_.Prepare` :P)&amp;(@`_.Name` :N)&amp;(@`_.All` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgDeallocatePrepared _");
                builder.Append(": (");
                builder.Append('(');
                builder.Append("@`_.Prepare` :");
                this.PreparePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.All` :");
                this.AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }
        }
    }
}
