/*
 * Matches an OraViewEditionable node on its single optional Editioning atom and renders the
 * pattern text. Match returns one result. MultiMatchCompound yields every binding the Editioning
 * sub-matcher produces, starting from the binding passed in. Both paths first require the node's
 * presence of Editioning to agree with whether the pattern specifies it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraViewEditionableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag says whether the pattern expects Editioning to be present. When
            /// Specified is set, Matcher does the atom matching.
            /// </summary>
            private OptionMatcher EditioningPropMatcher;

            public OraViewEditionableMatcher(OptionMatcher EditioningPropMatcher)
            {
                this.EditioningPropMatcher = EditioningPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewEditionable)
                {
                    var __casted_val = (OraViewEditionable) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Editioning property
                    
                    // A present value is matched as an atom only against a specified matcher.
                    // Absent with unspecified succeeds with an empty result, and any disagreement
                    // gives Fail.
                    if (__casted_val.Editioning.HasValue && EditioningPropMatcher.Specified)
                    {
                        CAux = EditioningPropMatcher.Matcher.MatchAtom(__casted_val.Editioning.Value);
                    }
                    else if (!__casted_val.Editioning.HasValue && !EditioningPropMatcher.Specified)
                    {
                        CAux = new MatchResult(true);
                    }
                    else
                    {
                        CAux = MatchResult.Fail;
                    }

                    // A failure is returned as it is. Otherwise it is combined into the empty
                    // success started above.
                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion
                }
                else
                {
                    // A compound of any other type fails at once.
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            /// <summary>
            /// Yields the Editioning bindings lazily, each extending currBs. Nothing is yielded for
            /// another type or for a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewEditionable)
                {
                    var __casted_val = (OraViewEditionable) compound;
                    IEnumerable<IMatchResult> __sequence__EditioningPropMatcher;
                    if (__casted_val.Editioning.HasValue && EditioningPropMatcher.Specified)
                    {
                        __sequence__EditioningPropMatcher = EditioningPropMatcher.Matcher.MultiMatchAtom(__casted_val.Editioning.Value, lastBs, ctxt);
                    }
                    else if (!__casted_val.Editioning.HasValue && !EditioningPropMatcher.Specified)
                    {
                        // Both sides are absent, so the incoming binding is the single result.
                        __sequence__EditioningPropMatcher = MatchResult.SingleElementSequence(lastBs);
                    }
                    else
                    {
                       // A presence mismatch yields no results at all.
                       yield break;
                    }
                    foreach (var bs in __sequence__EditioningPropMatcher)
                    {
                        lastBs = bs;
                        yield return lastBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sub-pattern E the output is (OraViewEditionable _: ((@`_.Editioning` :E))).
                builder.Append("(");
                builder.Append("OraViewEditionable _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Editioning` :");
                EditioningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
