/*
 * Matches OraAdministerSqlTuningSetGrant nodes and their optional Any value through one
 * OptionMatcher. A node matches when its Any is present and the option's matcher accepts it, or
 * when Any is absent and the option is unspecified; any other mix fails. Match folds that one
 * check into a single result, while MultiMatchCompound streams every binding the inner matcher
 * produces from the caller's bindings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAdministerSqlTuningSetGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds whether a value is expected (Specified) and, if so, the matcher applied to the
            /// Any value as an atom.
            /// </summary>
            private OptionMatcher AnyPropMatcher;

            public OraAdministerSqlTuningSetGrantMatcher(
                OptionMatcher AnyPropMatcher
            )
            {
                this.AnyPropMatcher = AnyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var r = MatchResult.Fail;
                if (compound is OraAdministerSqlTuningSetGrant a)
                {
                    r = new MatchResult(true);
                    IMatchResult r1;
                    // Presence must agree with Specified: for example, a node with no Any value
                    // and a specified option falls to the last branch and fails.
                    if (a.Any.HasValue && AnyPropMatcher.Specified)
                        r1 = AnyPropMatcher.Matcher.MatchAtom(a.Any.Value);
                    else if (!a.Any.HasValue && !AnyPropMatcher.Specified)
                        r1 = new MatchResult(true);
                    else
                        r1 = MatchResult.Fail;
                    // A failed property result is returned as it is, rather than the plain Fail
                    // built above.
                    if (!r1.Success)
                        return r1;
                    // On success the property result is merged into the type-level success.
                    r = r.Combine(r1);
                }
                else
                {
                }

                return r;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is OraAdministerSqlTuningSetGrant a)
                {
                    IEnumerable<IMatchResult> e1;
                    // Same three-way presence check as Match, but here a mismatch yields nothing
                    // and a both-absent case yields the incoming bindings once.
                    if (a.Any.HasValue && AnyPropMatcher.Specified)
                        e1 = AnyPropMatcher.Matcher.MultiMatchAtom(a.Any.Value, r, ctxt);
                    else if (!a.Any.HasValue && !AnyPropMatcher.Specified)
                        e1 = MatchResult.SingleElementSequence(r);
                    else
                        yield break;
                    // Each binding from the Any matcher is a separate way to match, so every one
                    // is passed on in turn.
                    foreach (var r1 in e1)
                    {
                        r = r1;
                        yield return r;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAdministerSqlTuningSetGrant _");

                // Adds the property clause, giving "(OraAdministerSqlTuningSetGrant _: ((@`_.Any`
                // :…)))" with the option's own pattern in place of the dots.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Any` :");
                AnyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
