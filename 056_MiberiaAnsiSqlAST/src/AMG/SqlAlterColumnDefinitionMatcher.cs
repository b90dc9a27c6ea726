/*
 * Matches a SqlAlterColumnDefinition node against four property matchers. AlterModify is always
 * tested as an atom. Column is optional and is tested as an atom only when present on both sides.
 * ColumnName and AlterColumnAction are tested as compound nodes. Match checks them in that order
 * and returns the first failure. MultiMatchCompound nests the same four steps, each fed by the
 * bindings from the step before, and yields the binding sets that pass all of them.
 * GenerateMatchinePattern prints the four sub-patterns in the same order.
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
        public class SqlAlterColumnDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher: AlterModify is always passed to MatchAtom, with no presence test.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AlterModifyPropMatcher;
            
            /// <summary>
            /// Optional matcher: Specified must agree with whether the node has a Column, and
            /// Matcher tests the value only when both say it is there.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            
            /// <summary>
            /// Tests the ColumnName sub-node as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            
            /// <summary>
            /// Tests the AlterColumnAction sub-node as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AlterColumnActionPropMatcher;
            
            /// <summary>
            /// Stores the four matchers as given; every method below reads them.
            /// </summary>
            public SqlAlterColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher AlterModifyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher AlterColumnActionPropMatcher)
            {
                this.AlterModifyPropMatcher = AlterModifyPropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.AlterColumnActionPropMatcher = AlterColumnActionPropMatcher;
            }
            
            /// <summary>
            /// Stops at the first failing property and returns its result. Other node types get
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAlterColumnDefinition))
                {
                    SqlAlterColumnDefinition parsedObject = ((SqlAlterColumnDefinition)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    matchRes = AlterModifyPropMatcher.MatchAtom(parsedObject.AlterModify);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    // If Column is absent and Specified is false, the check succeeds with nothing
                    // to test. Either one without the other fails, even if AlterModify already
                    // matched.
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
                    result = result.Combine(matchRes);
                    // ColumnName and AlterColumnAction are sub-nodes, so they go through
                    // MatchCompound rather than MatchAtom.
                    matchRes = ColumnNamePropMatcher.MatchCompound(parsedObject.ColumnName);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = AlterColumnActionPropMatcher.MatchCompound(parsedObject.AlterColumnAction);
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
            /// Starts from AlterModify because it has no presence test. Each of its binding sets is
            /// then checked for Column, then ColumnName, then AlterColumnAction.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAlterColumnDefinition))
                {
                    SqlAlterColumnDefinition parsedObject = ((SqlAlterColumnDefinition)(compound));
                    foreach (IMatchResult matchRes in AlterModifyPropMatcher.MultiMatchAtom(parsedObject.AlterModify, currBSubset, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq;
                        currBSubset = matchRes;
                        if ((parsedObject.Column.HasValue 
                                    && (this.ColumnPropMatcher.Specified == true)))
                        {
                            matchResSeq = ColumnPropMatcher.Matcher.MultiMatchAtom(parsedObject.Column.Value, currBSubset, ctxt);
                        }
                        else
                        {
                            // Written as two negated tests, but this is the same "both absent"
                            // case that Match uses.
                            if (((parsedObject.Column.HasValue == false) 
                                        && (this.ColumnPropMatcher.Specified == false)))
                            {
                                matchResSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                            }
                            else
                            {
                                // break ends the AlterModify loop and with it the whole
                                // enumeration. The presence mismatch does not depend on the
                                // bindings, so it would recur for every AlterModify candidate, and
                                // nothing has been yielded before this point.
                                break;
                            }
                        }
                        foreach (IMatchResult currBsMatchRes in matchResSeq)
                        {
                            currBSubset = currBsMatchRes;
                            foreach (IMatchResult matchRes0 in ColumnNamePropMatcher.MultiMatchCompound(parsedObject.ColumnName, currBSubset, ctxt))
                            {
                                currBSubset = matchRes0;
                                // Innermost step: each ColumnName binding set starts an
                                // AlterColumnAction search, and only the results of that search
                                // are yielded.
                                foreach (IMatchResult matchRes1 in AlterColumnActionPropMatcher.MultiMatchCompound(parsedObject.AlterColumnAction, currBSubset, ctxt))
                                {
                                    currBSubset = matchRes1;
                                    yield return currBSubset;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(SqlAlterColumnDefinition _: ((@`_.AlterModify` :…)&amp;(@`_.Column`
            /// :…)&amp;(@`_.ColumnName` :…)&amp;(@`_.AlterColumnAction` :…)))", in the same order
            /// as the checks.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterColumnDefinition _");
                builder.Append(": (");builder.Append("(");
                builder.Append("@`_.AlterModify` :");
                AlterModifyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterColumnAction` :");
                AlterColumnActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
