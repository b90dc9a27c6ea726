/*
 * Checks whether an AST node is an OraAlterEditionableOption and whether its single NonEditionable
 * atom satisfies a given matcher. It also renders that check as a text pattern. Match gives one
 * result, and MultiMatchCompound yields every binding state the inner matcher produces from the
 * incoming state.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAlterEditionableOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain IMatcher rather than an OptionMatcher, so NonEditionable is always passed to
            /// it, with no presence test.
            /// </summary>
            IMatcher NonEditionablePropMatcher;

            public
            OraAlterEditionableOptionMatcher(IMatcher NonEditionablePropMatcher)
            {
                this.NonEditionablePropMatcher = NonEditionablePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterEditionableOption)
                {
                    IMatchResult r;
                    OraAlterEditionableOption _ = (OraAlterEditionableOption)compound;
                    result = new MatchResult(true);
                    // The node matches exactly when this atom match succeeds; on failure the inner
                    // result is returned as is.
                    r = NonEditionablePropMatcher.MatchAtom(_.NonEditionable);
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
            /// Yields nothing for other node types, and otherwise yields each state from the inner
            /// matcher, so the count of results equals the inner matcher's count.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterEditionableOption)
                {
                    OraAlterEditionableOption _ = (OraAlterEditionableOption)compound;
                    foreach (var oss in NonEditionablePropMatcher.MultiMatchAtom(_.NonEditionable, currBsCopy, ctxt))
                    {
                        currBsCopy = oss;
                        yield return currBsCopy;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterEditionableOption _: ((@`_.NonEditionable` :" followed by the inner
            /// pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterEditionableOption");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("NonEditionable");
                builder.Append("`");
                builder.Append(" :");
                NonEditionablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
