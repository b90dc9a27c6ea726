/*
 * Checks whether an AST node is an OraAlterTypeInstantiableFlag whose optional Not atom and
 * required FinalInstantiableKeyword atom agree with two matchers, and renders the check as a text
 * pattern. Match checks Not first and returns on the first failure. MultiMatchCompound feeds every
 * state accepted for Not into the keyword matcher and yields each resulting state.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAlterTypeInstantiableFlagMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An option matcher, so a present Not value needs a specified matcher, and an absent
            /// one needs an unspecified matcher.
            /// </summary>
            OptionMatcher NotPropMatcher;
            IMatcher FinalInstantiableKeywordPropMatcher;

            public
            OraAlterTypeInstantiableFlagMatcher(OptionMatcher NotPropMatcher, IMatcher FinalInstantiableKeywordPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
                this.FinalInstantiableKeywordPropMatcher = FinalInstantiableKeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterTypeInstantiableFlag)
                {
                    IMatchResult r;
                    OraAlterTypeInstantiableFlag _ = (OraAlterTypeInstantiableFlag)compound;
                    result = new MatchResult(true);
                    // Both present sends the value to the inner atom matcher, both absent
                    // succeeds, and any mix fails.
                    if (_.Not.HasValue && NotPropMatcher.Specified)
                    {
                        r = NotPropMatcher.Matcher.MatchAtom(_.Not.Value);
                    }
                    else if(!_.Not.HasValue && !NotPropMatcher.Specified)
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
                    // The keyword is required, so it is always matched, and only after Not has
                    // passed.
                    r = FinalInstantiableKeywordPropMatcher.MatchAtom(_.FinalInstantiableKeyword);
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
            /// Yields nothing for other node types. When Not is absent on both sides, the keyword
            /// matcher runs once from the incoming state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterTypeInstantiableFlag)
                {
                    OraAlterTypeInstantiableFlag _ = (OraAlterTypeInstantiableFlag)compound;
                    IEnumerable<IMatchResult> NotMatches;
                    if (_.Not.HasValue && NotPropMatcher.Specified)
                    {
                        NotMatches = NotPropMatcher.Matcher.MultiMatchAtom(_.Not.Value, currBsCopy, ctxt);
                    }
                    else if(!_.Not.HasValue && !NotPropMatcher.Specified)
                    {
                        NotMatches = MatchResult.SingleElementSequence(currBsCopy);
                    }
                    else
                    {
                        // A present or absent mismatch on Not ends the sequence before any state
                        // is produced.
                        yield break;
                    }
                    foreach(var pss in NotMatches)
                    {
                        currBsCopy = pss;
                        // Each state accepted for Not is the starting state for the keyword, so
                        // bindings made while matching Not carry through to the results.
                        foreach (var oss in FinalInstantiableKeywordPropMatcher.MultiMatchAtom(_.FinalInstantiableKeyword, currBsCopy, ctxt))
                        {
                            currBsCopy = oss;
                            yield return currBsCopy;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterTypeInstantiableFlag _: ((@`_.Not` :" followed by the option
            /// pattern, then ")&amp;(@`_.FinalInstantiableKeyword` :" followed by the keyword
            /// pattern, and finally ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterTypeInstantiableFlag");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Not");
                builder.Append("`");
                builder.Append(" :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("FinalInstantiableKeyword");
                builder.Append("`");
                builder.Append(" :");
                FinalInstantiableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
