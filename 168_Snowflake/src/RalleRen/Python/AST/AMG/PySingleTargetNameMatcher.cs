/*
 * Matches a PySingleTargetName node, whose only checked property, Name, is an atom rather than a
 * compound node. It therefore calls the atom forms MatchAtom and MultiMatchAtom on the injected
 * matcher. Match fails for other node types, returns the atom's failure unchanged, and otherwise
 * combines the atom's result into a fresh success. MultiMatchCompound re-yields each alternative
 * for the atom, seeded with the caller's result. GenerateMatchinePattern writes the text form.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PySingleTargetNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Name atom; the constructor sets it.
            /// </summary>
            IMatcher NamePropMatcher;

            public PySingleTargetNameMatcher(
                IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PySingleTargetName)
                {
                    var concreteComp = (PySingleTargetName)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // Name is matched as an atom, so this matcher must support MatchAtom for the
                    // value stored on the node.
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
                if (compound is PySingleTargetName)
                {
                    var concreteComp = (PySingleTargetName)compound;
                    // Each atom alternative replaces bs and is yielded at once. With no
                    // alternatives, nothing is yielded and the caller sees no match.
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
                builder.Append("PySingleTargetName _");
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
