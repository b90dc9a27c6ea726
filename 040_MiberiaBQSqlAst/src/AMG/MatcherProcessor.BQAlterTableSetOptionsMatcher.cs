/*
 * Matches a BQAlterTableSetOptions node through one compound matcher applied to its SetOptions
 * property. Match returns a single result, MultiMatchCompound streams every binding set that
 * matcher finds, and GenerateMatchinePattern wraps the matcher's pattern text with the node type
 * and property name.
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
        public class BQAlterTableSetOptionsMatcher : BaseTypeMatcher
        {
            private IMatcher SetOptionsPropMatcher;

            public BQAlterTableSetOptionsMatcher(IMatcher SetOptionsPropMatcher)
                : base()
            {
                this.SetOptionsPropMatcher = SetOptionsPropMatcher;
            }

            /// <summary>
            /// Any other node type yields MatchResult.Fail. For this type, a failing SetOptions
            /// result comes back as it is, and a passing one is merged into a new success with
            /// Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQAlterTableSetOptions)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQAlterTableSetOptions)compound;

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
            /// Forwards currBs to the SetOptions matcher and yields each of its results unchanged,
            /// so this method gives exactly as many results as the matcher. A node of another type
            /// gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQAlterTableSetOptions)
                {
                    BQAlterTableSetOptions castedCompound = (BQAlterTableSetOptions)compound;

                    foreach (var resSetOptions in SetOptionsPropMatcher.MultiMatchCompound(castedCompound.SetOptions, _bs, ctxt))
                    {
                        _bs = resSetOptions;
                        yield return _bs;
                    }
                }
            }

            /// <summary>
            /// For a SetOptions matcher that appends A, the text added is (BQAlterTableSetOptions
            /// _: ((@`_.SetOptions` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQAlterTableSetOptions _");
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
