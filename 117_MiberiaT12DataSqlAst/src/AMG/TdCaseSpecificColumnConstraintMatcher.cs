/*
 * Matches a TdCaseSpecificColumnConstraint node by an optional NameDefinition and a required
 * CaseSpecificPhrase, checked in that order. Match returns the first failing sub-result, or the
 * Combine of both successes. MultiMatchCompound threads the incoming result through both
 * sub-matchers lazily and yields every pairing of their alternatives. GenerateMatchinePattern
 * writes the pattern as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdCaseSpecificColumnConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified tells whether the pattern constrains NameDefinition. When it does not, the
            /// node must also have no NameDefinition in order to match.
            /// </summary>
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher CaseSpecificPhrasePropMatcher;

            public TdCaseSpecificColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CaseSpecificPhrasePropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.CaseSpecificPhrasePropMatcher = CaseSpecificPhrasePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdCaseSpecificColumnConstraint typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    // A present value with a specified matcher delegates to it, and an absent
                    // value with an unspecified matcher succeeds. Any other combination fails, so
                    // presence alone can reject a node.
                    var currResult_0 = typedCompound.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ? NameDefinitionPropMatcher.Matcher.MatchCompound(typedCompound.NameDefinition.Value) : (!typedCompound.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    // This is reached only once NameDefinition has succeeded. The phrase is
                    // required, so it is matched for every node that gets this far.
                    var currResult_1 = CaseSpecificPhrasePropMatcher.MatchCompound(typedCompound.CaseSpecificPhrase);
                    if (!currResult_1.Success) return currResult_1;
                    baseResult = baseResult.Combine(currResult_1);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                if (compound is TdCaseSpecificColumnConstraint typedCompound_0)
                {
                    // Null marks a presence mismatch and ends the sequence. An absent, unspecified
                    // NameDefinition passes the incoming result through as a one-element sequence.
                    System.Collections.Generic.IEnumerable<IMatchResult> results_0 = typedCompound_0.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ? NameDefinitionPropMatcher.Matcher.MultiMatchCompound(typedCompound_0.NameDefinition.Value, lastResult, ctxt) : (!typedCompound_0.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                    if (results_0 == null) yield break;
                    foreach (var result_0 in results_0)
                    {
                        lastResult = result_0;
                        // This runs once per NameDefinition alternative, so the phrase is matched
                        // on top of that alternative's result rather than the original one.
                        foreach (var result_1 in CaseSpecificPhrasePropMatcher.MultiMatchCompound(typedCompound_0.CaseSpecificPhrase, lastResult, ctxt))
                        {
                            lastResult = result_1;
                            yield return lastResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Example output, with an ellipsis where each sub-matcher writes its text:
                // (TdCaseSpecificColumnConstraint _: ((@`_.NameDefinition`
                // :…)&(@`_.CaseSpecificPhrase` :…))).
                builder.Append("(");
                builder.Append("TdCaseSpecificColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CaseSpecificPhrase` :");
                CaseSpecificPhrasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
