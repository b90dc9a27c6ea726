/*
 * Matches a BQSetOptions node by handing its single Options property to one compound matcher.
 * Match, MultiMatchCompound and GenerateMatchinePattern each wrap that matcher's result or text,
 * adding the node-type check or the type and property name.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;

namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class BQSetOptionsMatcher : BaseTypeMatcher
        {
            private IMatcher OptionsPropMatcher;

            public BQSetOptionsMatcher(IMatcher OptionsPropMatcher)
                : base()
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it returns the Options
            /// result: combined into an initial success when it succeeds, or returned as it is when
            /// it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQSetOptions)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQSetOptions)compound;

                    MRcomp = new MatchResult(true);

                    MRprop = OptionsPropMatcher.MatchCompound(castedCompound.Options);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    return MRcomp;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each binding set the Options matcher produces from currBs, one for one. A
            /// node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQSetOptions)
                {
                    BQSetOptions castedCompound = (BQSetOptions)compound;

                    foreach (var resOptions in OptionsPropMatcher.MultiMatchCompound(castedCompound.Options, _bs, ctxt))
                    {
                        _bs = resOptions;
                        yield return _bs;
                    }
                }
            }

            /// <summary>
            /// Output has the form (BQSetOptions _: ((@`_.Options` :A))), where A is appended by
            /// the Options matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQSetOptions _");
                    builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Options` :");
                                OptionsPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
