/*
 * Matches a table-index-clause node against a pattern and prints that pattern. The node has six
 * properties in a fixed order: TableName, Alias, Lpar, ElementList, Rpar and Properties. Both
 * matching paths walk them in that order. Match stops at the first failure and combines the
 * successes into one result. MultiMatchCompound nests one loop per property, feeding each result
 * into the next property's matcher and yielding every full combination. The four optional
 * properties use option matchers, which require the node's value and the pattern to agree on
 * presence. ElementList uses a sequence matcher started at index 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    abstract partial class MatcherProcessor
    {
        public class OraTableIndexClauseMatcher : BaseTypeMatcher
        {
            IMatcher TableNamePropMatcher { get; }
            /// <summary>
            /// For each OptionMatcher, Specified says whether the pattern expects a value, and
            /// Matcher is used only when both sides have one.
            /// </summary>
            OptionMatcher AliasPropMatcher { get; }
            OptionMatcher LparPropMatcher { get; }
            /// <summary>
            /// Matches the node's SqlIndexElement list as a sequence, not as a single compound.
            /// </summary>
            ISeqMatcher<SqlIndexElement> ElementListPropMatcher { get; }
            OptionMatcher RparPropMatcher { get; }
            OptionMatcher PropertiesPropMatcher { get; }
            public OraTableIndexClauseMatcher(
                IMatcher TableNamePropMatcher,
                OptionMatcher AliasPropMatcher,
                OptionMatcher LparPropMatcher,
                ISeqMatcher<SqlIndexElement> ElementListPropMatcher,
                OptionMatcher RparPropMatcher,
                OptionMatcher PropertiesPropMatcher
            )
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementListPropMatcher = ElementListPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }
            //Single Match for OraTableIndexClause.
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraTableIndexClause c10)
                {
                    var en1 = new MatchResult(true);
                    // TableName is required and checked first. A failure here returns before any
                    // optional property is examined.
                    var r_1 = TableNamePropMatcher.MatchCompound(c10.TableName);
                    if (!r_1.Success)
                        return r_1;
                    en1 = en1.Combine(r_1);
                    // This is the rule for each optional property. Value present and pattern
                    // specified means the inner matcher decides. Both absent gives a plain
                    // success. Otherwise the match fails. Example: a node with an Alias against a
                    // pattern that leaves Alias unspecified fails here.
                    if (c10.Alias.HasValue && AliasPropMatcher.Specified)
                        r_1 = AliasPropMatcher.Matcher.MatchCompound(c10.Alias.Value);
                    else if (!c10.Alias.HasValue && !AliasPropMatcher.Specified)
                        r_1 = new MatchResult(true);
                    else
                        r_1 = MatchResult.Fail;
                    if (!r_1.Success)
                        return r_1;
                    en1 = en1.Combine(r_1);
                    {
                        // Lpar and Rpar are atoms, so they go through MatchAtom instead of
                        // MatchCompound, but they follow the same presence rule as Alias.
                        if (c10.Lpar.HasValue && LparPropMatcher.Specified)
                            r_1 = LparPropMatcher.Matcher.MatchAtom(c10.Lpar.Value);
                        else if (!c10.Lpar.HasValue && !LparPropMatcher.Specified)
                            r_1 = new MatchResult(true);
                        else
                            r_1 = MatchResult.Fail;
                        if (!r_1.Success)
                            return r_1;
                        en1 = en1.Combine(r_1);
                        // The element list is matched from position 0, and the sequence matcher
                        // decides how elements line up with the pattern.
                        r_1 = ElementListPropMatcher.Match(0, c10.ElementList);
                        if (!r_1.Success)
                            return r_1;
                        en1 = en1.Combine(r_1);
                        if (c10.Rpar.HasValue && RparPropMatcher.Specified)
                            r_1 = RparPropMatcher.Matcher.MatchAtom(c10.Rpar.Value);
                        else if (!c10.Rpar.HasValue && !RparPropMatcher.Specified)
                            r_1 = new MatchResult(true);
                        else
                            r_1 = MatchResult.Fail;
                        if (!r_1.Success)
                            return r_1;
                        en1 = en1.Combine(r_1);
                        // Properties is the last optional value. Once it succeeds, en1 holds all
                        // six property results combined.
                        if (c10.Properties.HasValue && PropertiesPropMatcher.Specified)
                            r_1 = PropertiesPropMatcher.Matcher.MatchCompound(c10.Properties.Value);
                        else if (!c10.Properties.HasValue && !PropertiesPropMatcher.Specified)
                            r_1 = new MatchResult(true);
                        else
                            r_1 = MatchResult.Fail;
                        if (!r_1.Success)
                            return r_1;
                        en1 = en1.Combine(r_1);
                    }
                    // Reached only when all six properties succeeded.
                    return en1;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraTableIndexClause c11)
                {
                    // Each TableName result starts one branch. All later properties are matched
                    // inside it, so alternatives multiply down the chain.
                    foreach (var subRs_1 in TableNamePropMatcher.MultiMatchCompound(c11.TableName, acc, ctxt))
                    {
                        IEnumerable<IMatchResult> seq_1;
                        acc = subRs_1;
                        // Presence depends only on the node and the matcher, not on acc, so a
                        // mismatch found in the first branch holds for all of them. The break
                        // leaves the TableName loop before anything is yielded, which ends the
                        // sequence.
                        if (c11.Alias.HasValue && AliasPropMatcher.Specified)
                            seq_1 = AliasPropMatcher.Matcher.MultiMatchCompound(c11.Alias.Value, acc, ctxt);
                        else if (!c11.Alias.HasValue && !AliasPropMatcher.Specified)
                            seq_1 = acc.SingleElementSequence();
                        else
                            break;
                        foreach (var subRs_2 in seq_1)
                        {
                            IEnumerable<IMatchResult> seq_2;
                            acc = subRs_2;
                            // The same presence test is repeated here. Because the outcome is the
                            // same for every branch, the yield break ends the whole enumeration
                            // without losing any match.
                            if (c11.Lpar.HasValue && LparPropMatcher.Specified)
                                seq_2 = LparPropMatcher.Matcher.MultiMatchAtom(c11.Lpar.Value, acc, ctxt);
                            else if (!c11.Lpar.HasValue && !LparPropMatcher.Specified)
                                seq_2 = acc.SingleElementSequence();
                            else
                                yield break;
                            foreach (var subRs_3 in seq_2)
                            {
                                IEnumerable<IMatchResult> seq_3;
                                acc = subRs_3;
                                // The sequence matcher may yield several results from position 0,
                                // and each one gets its own Rpar and Properties matching.
                                foreach (var subRs_4 in ElementListPropMatcher.MultiMatch(0, c11.ElementList, acc, ctxt))
                                {
                                    acc = subRs_4;
                                    // Rpar is matched as an atom after each element-list result.
                                    // seq_3 is reassigned on every pass.
                                    if (c11.Rpar.HasValue && RparPropMatcher.Specified)
                                        seq_3 = RparPropMatcher.Matcher.MultiMatchAtom(c11.Rpar.Value, acc, ctxt);
                                    else if (!c11.Rpar.HasValue && !RparPropMatcher.Specified)
                                        seq_3 = acc.SingleElementSequence();
                                    else
                                        yield break;
                                    foreach (var subRs_5 in seq_3)
                                    {
                                        acc = subRs_5;
                                        IEnumerable<IMatchResult> seq_4;
                                        // Properties is the innermost step, and each of its
                                        // results completes one full match.
                                        if (c11.Properties.HasValue && PropertiesPropMatcher.Specified)
                                            seq_4 = PropertiesPropMatcher.Matcher.MultiMatchCompound(c11.Properties.Value, acc, ctxt);
                                        else if (!c11.Properties.HasValue && !PropertiesPropMatcher.Specified)
                                            seq_4 = acc.SingleElementSequence();
                                        else
                                            yield break;
                                        // The final acc carries every property result in the
                                        // chain. Example: 2 TableName results times 1 for each
                                        // remaining property yields 2 outputs.
                                        foreach (var subRs_6 in seq_4)
                                        {
                                            acc = subRs_6;
                                            yield return acc;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the six properties in matching order, each as (@`_.Name` :sub-pattern),
            /// joined by '&amp;' inside (OraTableIndexClause _: ( ... )).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTableIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementList` :");
                ElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
