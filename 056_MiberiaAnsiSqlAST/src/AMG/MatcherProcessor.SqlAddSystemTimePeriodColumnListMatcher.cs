/*
 * Matches a SqlAddSystemTimePeriodColumnList node against two property matchers passed to the
 * constructor: an optional Column matcher and a ColumnDefinition matcher. Match returns one yes/no
 * result, checking Column and then ColumnDefinition and stopping at the first failure.
 * MultiMatchCompound takes an incoming binding set through the same two checks in the same order
 * and yields every binding set that passes both. GenerateMatchinePattern writes the pattern back
 * out as text, with the two property patterns joined by "&".
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class SqlAddSystemTimePeriodColumnListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Stores the two property matchers as given. Match, MultiMatchCompound and
            /// GenerateMatchinePattern all read them, and none of them reassigns them.
            /// </summary>
            public SqlAddSystemTimePeriodColumnListMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnDefinitionPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
            }
            
            /// <summary>
            /// As soon as one property check fails, that check's own result is returned. A compound
            /// of any other type, including null, gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAddSystemTimePeriodColumnList))
                {
                    SqlAddSystemTimePeriodColumnList parsedObject = ((SqlAddSystemTimePeriodColumnList)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    // Column is optional on both sides, and the value is tested only when the node
                    // has one and the pattern specifies one. If both are absent, the check
                    // succeeds. A mismatch in presence fails: for example, a node without Column
                    // checked against a pattern that specifies it gives MatchResult.Fail before
                    // ColumnDefinition is looked at.
                    if ((parsedObject.Column.HasValue 
                                && (this.ColumnPropMatcher.Specified == true)))
                    {
                        matchRes = ColumnPropMatcher.Matcher.MatchAtom(parsedObject.Column.Value);
                    }
                    else
                    {
                        if (((parsedObject.Column.HasValue == false) 
                                    && (this.ColumnPropMatcher.Specified == false)))
                        {
                            matchRes = new MatchResult(true);
                        }
                        else
                        {
                            matchRes = MatchResult.Fail;
                        }
                    }
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    // result starts as a plain success, and each successful property result is
                    // combined into it, so the returned value holds what both checks produced.
                    result = result.Combine(matchRes);
                    matchRes = ColumnDefinitionPropMatcher.MatchCompound(parsedObject.ColumnDefinition);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Lazily yields each binding set, grown from currBs, for which both properties match.
            /// A node of another type, or a Column presence mismatch, yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAddSystemTimePeriodColumnList))
                {
                    SqlAddSystemTimePeriodColumnList parsedObject = ((SqlAddSystemTimePeriodColumnList)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq;
                    if ((parsedObject.Column.HasValue 
                                && (this.ColumnPropMatcher.Specified == true)))
                    {
                        matchResSeq = ColumnPropMatcher.Matcher.MultiMatchAtom(parsedObject.Column.Value, currBSubset, ctxt);
                    }
                    else
                    {
                        if (((parsedObject.Column.HasValue 
                                    || (this.ColumnPropMatcher.Specified == true)) 
                                    == false))
                        {
                            // When Column is absent on both sides, the incoming bindings pass
                            // through unchanged as the only candidate.
                            matchResSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    // Each candidate from the Column step starts its own ColumnDefinition search.
                    // For example, two Column candidates with three ColumnDefinition matches each
                    // can yield six binding sets.
                    foreach (IMatchResult currBsMatchRes in matchResSeq)
                    {
                        currBSubset = currBsMatchRes;
                        foreach (IMatchResult matchRes in ColumnDefinitionPropMatcher.MultiMatchCompound(parsedObject.ColumnDefinition, currBSubset, ctxt))
                        {
                            currBSubset = matchRes;
                            yield return currBSubset;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(SqlAddSystemTimePeriodColumnList _: ((@`_.Column`
            /// :…)&amp;(@`_.ColumnDefinition` :…)))", where each sub-pattern is written by its own
            /// matcher inside its parentheses. The opening and closing Append calls must stay
            /// paired, or the parentheses will not balance.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddSystemTimePeriodColumnList _");
                builder.Append(": (");builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnDefinition` :");
                ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
