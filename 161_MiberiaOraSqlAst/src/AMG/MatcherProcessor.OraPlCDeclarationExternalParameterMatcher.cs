/*
 * Matches an OraPlCDeclarationExternalParameter node whose ParameterOption holds one of two
 * alternatives. The ChoiceMatcher given at construction fixes the expected alternative through its
 * Kind, and the node matches only when its own Kind is equal. When the kinds agree, the value goes
 * to the inner matcher as an atom for Kind 1 or as a compound for Kind 2. MultiMatchCompound uses
 * the same dispatch but streams results from a starting result. GenerateMatchinePattern renders
 * the pattern text.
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
        public partial class OraPlCDeclarationExternalParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher whose Kind picks the alternative and whose Matcher checks the value.
            /// It is fixed at construction.
            /// </summary>
            private ChoiceMatcher ParameterOptionPropMatcher;
            public OraPlCDeclarationExternalParameterMatcher(ChoiceMatcher ParameterOptionPropMatcher)
            {
                this.ParameterOptionPropMatcher = ParameterOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationExternalParameter)
                {
                    var c = (OraPlCDeclarationExternalParameter)compound;
                    var r = new MatchResult(true);
                    // Kind is compared before any value is read, so a node holding the other
                    // alternative fails without running the inner matcher.
                    if (c.ParameterOption.Kind == ParameterOptionPropMatcher.Kind)
                    {
                        {
                            IMatchResult r1;
                            // Example: with Kind 1 on both sides, Value1 goes to MatchAtom. A Kind
                            // other than 1 or 2 falls through to Fail even when both kinds agree.
                            if (c.ParameterOption.Kind == 1)
                                r1 = this.ParameterOptionPropMatcher.Matcher.MatchAtom(c.ParameterOption.Value1);
                            else
                                if (c.ParameterOption.Kind == 2)
                                r1 = this.ParameterOptionPropMatcher.Matcher.MatchCompound(c.ParameterOption.Value2);
                            else
                                r1 = MatchResult.Fail;
                            // The failing sub-result itself is returned, so its content is kept
                            // for the caller.
                            if (!r1.Success)
                                return r1;
                            r = r.Combine(r1);
                        }
                    }
                    else
                        return MatchResult.Fail;
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// A wrong node type, a Kind mismatch or an unknown Kind each end with an empty
            /// sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationExternalParameter)
                {
                    var c = (OraPlCDeclarationExternalParameter)compound;
                    if (c.ParameterOption.Kind == ParameterOptionPropMatcher.Kind)
                    {
                        // The inner enumeration is created here with the value acc has at this
                        // moment. Reassigning acc inside the loop below does not change what was
                        // passed.
                        IEnumerable<IMatchResult> papk1;
                        if (c.ParameterOption.Kind == 1)
                            papk1 = this.ParameterOptionPropMatcher.Matcher.MultiMatchAtom(c.ParameterOption.Value1, acc, ctxt);
                        else if (c.ParameterOption.Kind == 2)
                            papk1 = this.ParameterOptionPropMatcher.Matcher.MultiMatchCompound(c.ParameterOption.Value2, acc, ctxt);
                        else
                            yield break;
                        foreach (var r1 in papk1)
                        {
                            acc = r1;
                            yield return acc;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (OraPlCDeclarationExternalParameter _: ((@`_.ParameterOption` :P))),
                // where P is the choice matcher's own pattern.
                builder.Append("(");
                builder.Append("OraPlCDeclarationExternalParameter ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterOption` :");
                this.ParameterOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
