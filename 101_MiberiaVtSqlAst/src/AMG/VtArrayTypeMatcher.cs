/*
 * Matches an array-type AST node against one required matcher for its ArrayDefinition and an
 * optional matcher for its Size. Match gives a single result: it checks ArrayDefinition first,
 * then Size, and folds each success into one result with Combine. MultiMatchCompound instead
 * enumerates every way both parts can match, passing the bindings from each step into the next.
 * GenerateMatchinePattern writes the same pattern out as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class VtArrayTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's ArrayDefinition, which is required, so its failure fails the
            /// whole match.
            /// </summary>
            private IMatcher ArrayDefinitionPropMatcher;

            /// <summary>
            /// Specified says whether the pattern expects a Size at all, and Matcher is applied to
            /// the Size value.
            /// </summary>
            private OptionMatcher SizePropMatcher;

            public VtArrayTypeMatcher(IMatcher ArrayDefinitionPropMatcher, OptionMatcher SizePropMatcher)
            {
                this.ArrayDefinitionPropMatcher = ArrayDefinitionPropMatcher;
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is VtArrayType)
                {
                    IMatchResult res;
                    VtArrayType a = (VtArrayType)compound;

                    // Starts from a plain success so that the results of the parts can be combined
                    // onto it.
                    Bs = new MatchResult(true);
                    res = ArrayDefinitionPropMatcher.MatchCompound(a.ArrayDefinition);
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                    // Size must be present exactly when the pattern specifies it. Present and
                    // specified runs the sub-matcher, absent and unspecified succeeds as is, and
                    // either mismatch returns Fail.
                    if (a.Size.HasValue && SizePropMatcher.Specified)
                    {
                        res = SizePropMatcher.Matcher.MatchCompound(a.Size.Value);
                    }
                    else if (!a.Size.HasValue && !SizePropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!res.Success)
                    {
                        return res;
                    }
                    Bs = Bs.Combine(res);
                }
                else
                {
                    Bs = MatchResult.Fail;
                }
                return Bs;
            }

            /// <summary>
            /// Yields one result per combination: if the ArrayDefinition matcher yields 2 results
            /// and the Size matcher yields 3 for each, 6 results come out. A node of another type
            /// yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is VtArrayType)
                {
                    VtArrayType a = (VtArrayType)compound;

                    foreach (var b1 in ArrayDefinitionPropMatcher.MultiMatchCompound(a.ArrayDefinition, currB, ctxt))
                    {
                        currB = b1;
                        IEnumerable<IMatchResult> b2;
                        if (a.Size.HasValue && SizePropMatcher.Specified)
                        {
                            b2 = SizePropMatcher.Matcher.MultiMatchCompound(a.Size.Value, currB, ctxt);
                        }
                        else if (!a.Size.HasValue && !SizePropMatcher.Specified)
                        {
                            b2 = MatchResult.SingleElementSequence(currB);
                        }
                        else
                        {
                            // Leaving the loop ends the sequence, since nothing follows it. The
                            // Size check reads only the node and the pattern, so no later
                            // ArrayDefinition result could pass it.
                            break;
                        }
                        foreach (var b in b2)
                        {
                            currB = b;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output has the form "(VtArrayType _: ((@`_.ArrayDefinition` :X)&(@`_.Size`
                // :Y)))", where X and Y are written by the sub-matchers.
                builder.Append("(");
                builder.Append("VtArrayType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArrayDefinition` :");
                ArrayDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
