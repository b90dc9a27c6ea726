/*
 * Matches a PyStarAtomName node by checking its Name atom with an injected matcher, using the atom
 * forms of the matcher calls. Match fails for any other node type, returns the atom's result if
 * that fails, and otherwise combines it into a new success. MultiMatchCompound seeds the atom
 * matcher with the caller's current result and re-yields each alternative. GenerateMatchinePattern
 * writes the node's pattern text around the matcher's own pattern.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PyStarAtomNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Name atom, provided when the matcher is constructed.
            /// </summary>
            IMatcher NamePropMatcher;

            public PyStarAtomNameMatcher(
                IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PyStarAtomName)
                {
                    var concreteComp = (PyStarAtomName)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // Name is an atom, so MatchAtom is used instead of MatchCompound.
                    bs = NamePropMatcher.MatchAtom(concreteComp.Name);
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    ret = ret.Combine(bs);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PyStarAtomName)
                {
                    var concreteComp = (PyStarAtomName)compound;
                    // Each atom alternative is yielded in turn. For a node of another type, or
                    // when there are no alternatives, nothing is yielded.
                    foreach (var bsAny0 in NamePropMatcher.MultiMatchAtom(concreteComp.Name, bs, ctxt))
                    {
                        bs = bsAny0;
                        yield return bs;
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarAtomName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
