/*
 * Matches a SqlAlterRename node against three property matchers. Column is an optional atom,
 * SourceColumnName is an optional sub-node, and TargetColumnName is a sequence of SqlName matched
 * from index 0. Match checks them in that order and returns the first failing result.
 * MultiMatchCompound threads the bindings through the same three steps, nesting a loop for each,
 * and yields every binding set that passes all of them. GenerateMatchinePattern writes the three
 * property patterns in the same order, joined by "&".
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
        public class SqlAlterRenameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional pattern for Column. Specified must agree with whether the node has a value,
            /// and Matcher tests that value as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            
            /// <summary>
            /// Optional pattern for SourceColumnName. Unlike Column, the value is a sub-node, so
            /// Matcher tests it with MatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SourceColumnNamePropMatcher;
            
            /// <summary>
            /// Matches the TargetColumnName collection of SqlName items as a sequence starting at
            /// index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> TargetColumnNamePropMatcher;
            
            /// <summary>
            /// Stores the three matchers as given; every method below reads them.
            /// </summary>
            public SqlAlterRenameMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SourceColumnNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> TargetColumnNamePropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.SourceColumnNamePropMatcher = SourceColumnNamePropMatcher;
                this.TargetColumnNamePropMatcher = TargetColumnNamePropMatcher;
            }
            
            /// <summary>
            /// Checks Column, then SourceColumnName, then TargetColumnName. The first failing
            /// check's own result is returned, and a node of another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAlterRename))
                {
                    SqlAlterRename parsedObject = ((SqlAlterRename)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    // Both present runs the atom matcher, both absent succeeds, and any presence
                    // mismatch gives Fail.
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
                    // Example: a node without SourceColumnName checked against a pattern whose
                    // SourceColumnNamePropMatcher is Specified fails the first test and then the
                    // second, so matchRes becomes Fail and TargetColumnName is never checked.
                    if ((parsedObject.SourceColumnName.HasValue 
                                && (this.SourceColumnNamePropMatcher.Specified == true)))
                    {
                        matchRes = SourceColumnNamePropMatcher.Matcher.MatchCompound(parsedObject.SourceColumnName.Value);
                    }
                    else
                    {
                        if (((parsedObject.SourceColumnName.HasValue == false) 
                                    && (this.SourceColumnNamePropMatcher.Specified == false)))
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
                    // The sequence matcher handles the whole collection from position 0, including
                    // how many names it accepts.
                    matchRes = TargetColumnNamePropMatcher.Match(0, parsedObject.TargetColumnName);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    // After all three checks pass, result holds the initial success combined with
                    // each property result.
                    result = result.Combine(matchRes);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Lazily yields each binding set grown from currBs. A node of another type, or a
            /// presence mismatch on either optional property, yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAlterRename))
                {
                    SqlAlterRename parsedObject = ((SqlAlterRename)(compound));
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
                            // Column is absent on both sides, so the incoming bindings are the
                            // only candidate.
                            matchResSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                        }
                        else
                        {
                            // Column presence mismatch: the sequence ends empty.
                            yield break;
                        }
                    }
                    foreach (IMatchResult currBsMatchRes in matchResSeq)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq0;
                        currBSubset = currBsMatchRes;
                        if ((parsedObject.SourceColumnName.HasValue 
                                    && (this.SourceColumnNamePropMatcher.Specified == true)))
                        {
                            matchResSeq0 = SourceColumnNamePropMatcher.Matcher.MultiMatchCompound(parsedObject.SourceColumnName.Value, currBSubset, ctxt);
                        }
                        else
                        {
                            if (((parsedObject.SourceColumnName.HasValue 
                                        || (this.SourceColumnNamePropMatcher.Specified == true)) 
                                        == false))
                            {
                                matchResSeq0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                            }
                            else
                            {
                                // break leaves the Column loop and so ends the enumeration. The
                                // SourceColumnName presence test gives the same answer for every
                                // Column candidate, and nothing has been yielded yet.
                                break;
                            }
                        }
                        foreach (IMatchResult currBsMatchRes0 in matchResSeq0)
                        {
                            currBSubset = currBsMatchRes0;
                            // Each SourceColumnName binding set starts its own TargetColumnName
                            // search, and every alignment that sequence matcher finds is yielded.
                            foreach (IMatchResult matchRes in TargetColumnNamePropMatcher.MultiMatch(0, parsedObject.TargetColumnName, currBSubset, ctxt))
                            {
                                currBSubset = matchRes;
                                yield return currBSubset;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(SqlAlterRename _: ((@`_.Column` :…)&amp;(@`_.SourceColumnName`
            /// :…)&amp;(@`_.TargetColumnName` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterRename _");
                builder.Append(": (");builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SourceColumnName` :");
                SourceColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TargetColumnName` :");
                TargetColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
