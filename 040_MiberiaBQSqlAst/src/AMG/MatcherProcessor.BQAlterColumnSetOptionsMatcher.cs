/*
 * Matches a BQAlterColumnSetOptions node by passing its one SetOptions property to a single
 * compound matcher, so the node type and that property decide the outcome. All three overrides
 * share this shape: check the type, delegate to the matcher, then combine, pass through or wrap
 * the result.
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
        public class BQAlterColumnSetOptionsMatcher : BaseTypeMatcher
        {
            private IMatcher SetOptionsPropMatcher;

            public BQAlterColumnSetOptionsMatcher(IMatcher SetOptionsPropMatcher)
                : base()
            {
                this.SetOptionsPropMatcher = SetOptionsPropMatcher;
            }

            /// <summary>
            /// Gives MatchResult.Fail for other node types. A failing SetOptions result is returned
            /// unchanged, and a successful one is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQAlterColumnSetOptions)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQAlterColumnSetOptions)compound;

                    MRcomp = new MatchResult(true);

                    MRprop = SetOptionsPropMatcher.MatchCompound(castedCompound.SetOptions);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    return MRcomp;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs to the SetOptions matcher and yields its results in order without
            /// filtering. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQAlterColumnSetOptions)
                {
                    BQAlterColumnSetOptions castedCompound = (BQAlterColumnSetOptions)compound;

                    foreach (var resSetOptions in SetOptionsPropMatcher.MultiMatchCompound(castedCompound.SetOptions, _bs, ctxt))
                    {
                        _bs = resSetOptions;
                        yield return _bs;
                    }
                }
            }

            /// <summary>
            /// Produces (BQAlterColumnSetOptions _: ((@`_.SetOptions` :A))), where A is the
            /// SetOptions matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQAlterColumnSetOptions _");
                    builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.SetOptions` :");
                                SetOptionsPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
