/*
 * Matches an OraPlCDeclarationIndicatorClause node against its optional TdoOrStruct value. The
 * OptionMatcher supplied at construction says through Specified whether a value is expected.
 * Whether the node has a value must agree with Specified, and when both hold, the value is matched
 * as an atom by the inner matcher. MultiMatchCompound applies the same rule over a stream of
 * results. GenerateMatchinePattern renders the pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCDeclarationIndicatorClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher whose Specified flag says whether TdoOrStruct must be present and
            /// whose Matcher checks the value.
            /// </summary>
            private OptionMatcher TdoOrStructPropMatcher;
            public OraPlCDeclarationIndicatorClauseMatcher(OptionMatcher TdoOrStructPropMatcher)
            {
                this.TdoOrStructPropMatcher = TdoOrStructPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationIndicatorClause)
                {
                    var c = (OraPlCDeclarationIndicatorClause)compound;
                    var r = new MatchResult(true);
                    {
                        IMatchResult r1;
                        // Four cases. If the value is present and specified, the atom is matched.
                        // If both are absent, the result is a plain success. If only one is
                        // present, the match fails.
                        if (c.TdoOrStruct.HasValue && TdoOrStructPropMatcher.Specified)
                            r1 = this.TdoOrStructPropMatcher.Matcher.MatchAtom(c.TdoOrStruct.Value);
                        else
                            if (!c.TdoOrStruct.HasValue && !TdoOrStructPropMatcher.Specified)
                            r1 = new MatchResult(true);
                        else
                            r1 = MatchResult.Fail;
                        // On failure the sub-result itself goes back to the caller rather than
                        // MatchResult.Fail.
                        if (!r1.Success)
                            return r1;
                        r = r.Combine(r1);
                    }
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationIndicatorClause)
                {
                    var c = (OraPlCDeclarationIndicatorClause)compound;
                    IEnumerable<IMatchResult> papk1;
                    // Same four cases as Match. When both are absent, the incoming acc is wrapped
                    // as a one-element sequence, so the caller's result passes through. A mismatch
                    // ends with no results.
                    if (c.TdoOrStruct.HasValue && TdoOrStructPropMatcher.Specified)
                        papk1 = this.TdoOrStructPropMatcher.Matcher.MultiMatchAtom(c.TdoOrStruct.Value, acc, ctxt);
                    else
                        if (!c.TdoOrStruct.HasValue && !TdoOrStructPropMatcher.Specified)
                        papk1 = MatchResult.SingleElementSequence(acc);
                    else
                        yield break;
                    // Each result is yielded as soon as it arrives. acc is overwritten for each
                    // item, but the enumeration above already holds the value it was created with.
                    foreach (var r1 in papk1)
                    {
                        acc = r1;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With option pattern P, the output is (OraPlCDeclarationIndicatorClause _:
                // ((@`_.TdoOrStruct` :P))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationIndicatorClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TdoOrStruct` :");
                this.TdoOrStructPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
