/*
 * Matches an OraPlCaseStatement node against five part matchers, checked in a fixed order:
 * ValueToMatch, WhenCases, ElseCase, Case2 and LabelName. WhenCases is a required sequence, and
 * the other four are optional. Each optional part passes only when the node's value being present
 * agrees with its OptionMatcher being Specified. Match stops at the first failing part and returns
 * that part's result. MultiMatchCompound nests five loops, so every state from one part seeds the
 * next, and each complete chain of states is yielded. GenerateMatchinePattern prints the five part
 * patterns joined with "&" in the same order.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public class OraPlCaseStatementMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Optional part for ValueToMatch. The node's value is matched as a compound only when
            /// it is present and Specified is true.
            /// </summary>
            private OptionMatcher ValueToMatchPropMatcher;
            /// <summary>
            /// Required sequence matcher over the node's SqlCaseWhenStatement items. It runs for
            /// every node, with no presence check.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCasesPropMatcher;
            /// <summary>
            /// Optional part for ElseCase, following the same presence rule as ValueToMatch.
            /// </summary>
            private OptionMatcher ElseCasePropMatcher;
            /// <summary>
            /// Optional part for Case2. Unlike the other optional parts it is matched with
            /// MatchAtom and MultiMatchAtom, as an atom.
            /// </summary>
            private OptionMatcher Case2PropMatcher;
            /// <summary>
            /// Optional part for LabelName, matched as a compound with the same presence rule.
            /// </summary>
            private OptionMatcher LabelNamePropMatcher;
            
            public OraPlCaseStatementMatcher(OptionMatcher ValueToMatchPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCasesPropMatcher, OptionMatcher ElseCasePropMatcher, OptionMatcher Case2PropMatcher, OptionMatcher LabelNamePropMatcher)
            {
                this.ValueToMatchPropMatcher = ValueToMatchPropMatcher;
                this.WhenCasesPropMatcher = WhenCasesPropMatcher;
                this.ElseCasePropMatcher = ElseCasePropMatcher;
                this.Case2PropMatcher = Case2PropMatcher;
                this.LabelNamePropMatcher = LabelNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPlCaseStatement)
                {
                    OraPlCaseStatement _ = (OraPlCaseStatement)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // ValueToMatch is checked first. A node with a value against an unspecified
                    // matcher fails here, and WhenCases is never tried.
                    if (_.ValueToMatch.HasValue && this.ValueToMatchPropMatcher.Specified)
                    {
                        propResult = this.ValueToMatchPropMatcher.Matcher.MatchCompound(_.ValueToMatch.Value);
                    }
                    else if (!_.ValueToMatch.HasValue && !this.ValueToMatchPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // The sequence matcher is called with 0 as its first argument, the same value
                    // MultiMatchCompound passes.
                    propResult = this.WhenCasesPropMatcher.Match(0, _.WhenCases);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    if (_.ElseCase.HasValue && this.ElseCasePropMatcher.Specified)
                    {
                        propResult = this.ElseCasePropMatcher.Matcher.MatchCompound(_.ElseCase.Value);
                    }
                    else if (!_.ElseCase.HasValue && !this.ElseCasePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Case2 goes through MatchAtom rather than MatchCompound. The four-way
                    // presence rule is the same as for the other optional parts.
                    if (_.Case2.HasValue && this.Case2PropMatcher.Specified)
                    {
                        propResult = this.Case2PropMatcher.Matcher.MatchAtom(_.Case2.Value);
                    }
                    else if (!_.Case2.HasValue && !this.Case2PropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    if (_.LabelName.HasValue && this.LabelNamePropMatcher.Specified)
                    {
                        propResult = this.LabelNamePropMatcher.Matcher.MatchCompound(_.LabelName.Value);
                    }
                    else if (!_.LabelName.HasValue && !this.LabelNamePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success) return propResult;
                    // Reached only when all five parts have passed. result then holds the starting
                    // success combined with each part's result, in order.
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlCaseStatement)
                {
                    OraPlCaseStatement _ = (OraPlCaseStatement)compound;
                    // Each optional part first picks a sequence of states, and a single loop then
                    // handles the present and absent cases alike.
                    IEnumerable<IMatchResult> valueToMatchResults;
                    if (_.ValueToMatch.HasValue && this.ValueToMatchPropMatcher.Specified)
                    {
                        valueToMatchResults = this.ValueToMatchPropMatcher.Matcher.MultiMatchCompound(_.ValueToMatch.Value, bs, ctxt);
                    }
                    else if (!_.ValueToMatch.HasValue && !this.ValueToMatchPropMatcher.Specified)
                    {
                        // Absent on both sides: MatchResult.SingleElementSequence(bs) keeps this
                        // case in the same loop shape as the present case.
                        valueToMatchResults = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // yield break ends the whole enumeration. Nothing has been yielded yet, so
                        // a ValueToMatch presence mismatch gives no states at all.
                        yield break;
                    }
                    foreach (IMatchResult valueItem in valueToMatchResults)
                    {
                        bs = valueItem;
                        // Each ValueToMatch state becomes bs, and the WhenCases sequence matcher
                        // extends it. Its states then seed the ElseCase step.
                        foreach (IMatchResult whenItem in WhenCasesPropMatcher.MultiMatch(0, _.WhenCases, bs, ctxt))
                        {
                            bs = whenItem;
                            IEnumerable<IMatchResult> elseCaseResults;
                            if (_.ElseCase.HasValue && this.ElseCasePropMatcher.Specified)
                            {
                                elseCaseResults = this.ElseCasePropMatcher.Matcher.MultiMatchCompound(_.ElseCase.Value, bs, ctxt);
                            }
                            else if (!_.ElseCase.HasValue && !this.ElseCasePropMatcher.Specified)
                            {
                                elseCaseResults = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // The presence tests do not depend on bs, so a mismatch is met on
                                // the first WhenCases state. yield break then ends the whole
                                // method before anything is yielded, not just this branch.
                                yield break;
                            }
                            foreach (IMatchResult elseItem in elseCaseResults)
                            {
                                bs = elseItem;
                                IEnumerable<IMatchResult> case2Results;
                                if (_.Case2.HasValue && this.Case2PropMatcher.Specified)
                                {
                                    // Case2 states come from MultiMatchAtom, in step with Match
                                    // using MatchAtom.
                                    case2Results = this.Case2PropMatcher.Matcher.MultiMatchAtom(_.Case2.Value, bs, ctxt);
                                }
                                else if (!_.Case2.HasValue && !this.Case2PropMatcher.Specified)
                                {
                                    case2Results = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // As with the earlier steps, a Case2 presence mismatch stops
                                    // the whole enumeration on its first pass.
                                    yield break;
                                }
                                foreach (IMatchResult case2Item in case2Results)
                                {
                                    bs = case2Item;
                                    IEnumerable<IMatchResult> labelNameResults;
                                    if (_.LabelName.HasValue && this.LabelNamePropMatcher.Specified)
                                    {
                                        labelNameResults = this.LabelNamePropMatcher.Matcher.MultiMatchCompound(_.LabelName.Value, bs, ctxt);
                                    }
                                    else if (!_.LabelName.HasValue && !this.LabelNamePropMatcher.Specified)
                                    {
                                        labelNameResults = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        // A LabelName presence mismatch also ends the method. An
                                        // empty result stream is then the MultiMatchCompound
                                        // counterpart of Match failing.
                                        yield break;
                                    }
                                    foreach (IMatchResult labelItem in labelNameResults)
                                    {
                                        bs = labelItem;
                                        // Yielded only at the innermost level, so each result is
                                        // one complete chain of states across all five parts. For
                                        // example, 2 ValueToMatch states, each giving 3 WhenCases
                                        // states, with one state for each later part, yield 6
                                        // results.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With part patterns V, W, E, C and L this writes (OraPlCaseStatement _:
                // ((@`_.ValueToMatch` :V)&(@`_.WhenCases` :W)&(@`_.ElseCase` :E)&(@`_.Case2`
                // :C)&(@`_.LabelName` :L))). The parts appear in the order Match checks them.
                builder.Append("(");
                builder.Append("OraPlCaseStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueToMatch` :");
                ValueToMatchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhenCases` :");
                WhenCasesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseCase` :");
                ElseCasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Case2` :");
                Case2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                LabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
