#pragma warning disable CS0105
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections;
using System.Text;
namespace Miberia.Vt.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor: BaseMatcherProcessor {
        /// <summary>
        /// Matches a VtLikeTableSource by its SourceTable, its LikeClauseOptions sequence and its
        /// optional InheritedPrivileges, in that order.
        /// </summary>
        public class VtLikeTableSourceMatcher: BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher applied to the node's SourceTable compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SourceTablePropMatcher;
            /// <summary>
            /// Sequence matcher run over the whole LikeClauseOptions list, starting at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher;
            /// <summary>
            /// Optional matcher; its Specified flag must agree with whether the node has
            /// InheritedPrivileges.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher InheritedPrivilegesPropMatcher;
            /// <summary>
            /// Stores the three property matchers as given, with no null checks; all three are
            /// dereferenced on every Match of a VtLikeTableSource.
            /// </summary>
            public VtLikeTableSourceMatcher(Zenletia.Common.Tools.Matching.IMatcher SourceTablePropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher InheritedPrivilegesPropMatcher) {
                this.SourceTablePropMatcher=SourceTablePropMatcher;
                this.LikeClauseOptionsPropMatcher=LikeClauseOptionsPropMatcher;
                this.InheritedPrivilegesPropMatcher=InheritedPrivilegesPropMatcher;
            }
            /// <summary>
            /// Returns the combined result of all three property checks, or the first failing
            /// partial result, or MatchResult.Fail if the node is another type.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if ((compound is VtLikeTableSource)) {
                    Miberia.Vt.Sql.Ast.VtLikeTableSource source = 
                    (Miberia.Vt.Sql.Ast.VtLikeTableSource)(object)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult partial;
                    // Starts from an empty successful result so that each passing partial can be
                    // folded in with Combine.
                    result=new MatchResult(true);
                    partial=SourceTablePropMatcher.MatchCompound(source.SourceTable);
                    if (!partial.Success) {
                        // The failing partial is returned as it is, not replaced by
                        // MatchResult.Fail, so callers see whatever the sub-matcher reported.
                        return partial;
                    }
                    result=result.Combine(partial);
                    partial=LikeClauseOptionsPropMatcher.Match(0,source.LikeClauseOptions);
                    if (!partial.Success) {
                        return partial;
                    }
                    result=result.Combine(partial);
                    // Three cases: both present delegates to the inner matcher; both absent
                    // succeeds with nothing added; a mismatch fails. For example, a node with
                    // InheritedPrivileges checked against an unspecified OptionMatcher takes the
                    // else branch and fails.
                    if (source.InheritedPrivileges.HasValue && InheritedPrivilegesPropMatcher.Specified) {
                        partial=InheritedPrivilegesPropMatcher.Matcher.MatchCompound(source.InheritedPrivileges.Value);
                    } else if (!source.InheritedPrivileges.HasValue && !InheritedPrivilegesPropMatcher.Specified) {
                        partial=new MatchResult(true);
                    } else {
                        partial=MatchResult.Fail;
                    }
                    if (!partial.Success) {
                        return partial;
                    }
                    result=result.Combine(partial);
                } else {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazy iterator: currBs seeds the running result, and each nested loop hands the
            /// result of its current alternative to the next property. A node of another type
            /// yields an empty sequence rather than a failed result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                var result=currBs;
                if ((compound is VtLikeTableSource)) {
                    Miberia.Vt.Sql.Ast.VtLikeTableSource source = 
                    (Miberia.Vt.Sql.Ast.VtLikeTableSource)(object)compound;
                    // Each alternative way the source table matches is tried in turn, and later
                    // properties are matched against that alternative's result.
                    foreach(var sourceTableResult in SourceTablePropMatcher.MultiMatchCompound(source.SourceTable,result,ctxt)){
                        result=sourceTableResult;
                        // Passing result here makes the option-sequence matching extend the
                        // bindings from the current source-table alternative.
                        foreach(var likeClauseOptionsResult in LikeClauseOptionsPropMatcher.MultiMatch(0,source.LikeClauseOptions,result,ctxt)){
                            result=likeClauseOptionsResult;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> inheritedPrivilegesResults;
                            if (source.InheritedPrivileges.HasValue && InheritedPrivilegesPropMatcher.Specified) {
                                inheritedPrivilegesResults=InheritedPrivilegesPropMatcher.Matcher.MultiMatchCompound(source.InheritedPrivileges.Value,result,ctxt);
                            } else if (!source.InheritedPrivileges.HasValue && !InheritedPrivilegesPropMatcher.Specified) {
                                // With no value and no pattern, the current result passes through
                                // unchanged as a one-element sequence.
                                inheritedPrivilegesResults=MatchResult.SingleElementSequence(result);
                            } else {
                                // Ends the whole enumeration, not just this branch. The condition
                                // depends only on the node and the matcher, so it is met on the
                                // first inner iteration before anything is yielded, and the
                                // sequence is empty.
                                yield break;
                            }
                            foreach(var inheritedPrivilegesResult in inheritedPrivilegesResults){
                                result=inheritedPrivilegesResult;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends a textual form of the pattern, shaped as (VtLikeTableSource _:
            /// ((@`_.SourceTable` :P1)&amp;(@`_.LikeClauseOptions`
            /// :P2)&amp;(@`_.InheritedPrivileges` :P3))), where each P is written by the
            /// sub-matcher; the opening and closing parentheses balance.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("VtLikeTableSource _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SourceTable` :");
                this.SourceTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LikeClauseOptions` :");
                this.LikeClauseOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InheritedPrivileges` :");
                this.InheritedPrivilegesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches VtNoProjection by type alone, because it has no property matchers.
        /// </summary>
        public class VtNoProjectionMatcher: BaseTypeMatcher {
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if ((compound is VtNoProjection)) {
                    result=new MatchResult(true);
                } else {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a VtNoProjection, and nothing for any other
            /// node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                var result=currBs;
                if ((compound is VtNoProjection)) {
                    yield return result;
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("VtNoProjection _");
                builder.Append(")");
            }
        }
        public partial class VtColumnNameDefinitionMatcher: BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EncodingClausePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher AccessrankClausePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher GroupedClausePropMatcher;
            /// <summary>
            /// Stores the four OptionMatchers as given; each one's Specified flag says whether that
            /// property is expected to be present.
            /// </summary>
            public VtColumnNameDefinitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher EncodingClausePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher AccessrankClausePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher GroupedClausePropMatcher) {
                this.NamePropMatcher=NamePropMatcher;
                this.EncodingClausePropMatcher=EncodingClausePropMatcher;
                this.AccessrankClausePropMatcher=AccessrankClausePropMatcher;
                this.GroupedClausePropMatcher=GroupedClausePropMatcher;
            }
            /// <summary>
            /// Checks the four properties in declaration order, combining successes, and returns
            /// the first failing partial as soon as one appears.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if ((compound is VtColumnNameDefinition)) {
                    Miberia.Vt.Sql.Ast.VtColumnNameDefinition definition = 
                    (Miberia.Vt.Sql.Ast.VtColumnNameDefinition)(object)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult partial;
                    result=new MatchResult(true);
                    // Present value with a specified matcher delegates to the matcher; absent
                    // value with an unspecified matcher succeeds; any other pairing fails.
                    if (definition.Name.HasValue && NamePropMatcher.Specified) {
                        partial=NamePropMatcher.Matcher.MatchCompound(definition.Name.Value);
                    } else if (!definition.Name.HasValue && !NamePropMatcher.Specified) {
                        partial=new MatchResult(true);
                    } else {
                        partial=MatchResult.Fail;
                    }
                    if (!partial.Success) {
                        // Returning early means the later clauses are not examined once Name
                        // fails.
                        return partial;
                    }
                    result=result.Combine(partial);
                    // Same presence rule as Name, applied to EncodingClause.
                    if (definition.EncodingClause.HasValue && EncodingClausePropMatcher.Specified) {
                        partial=EncodingClausePropMatcher.Matcher.MatchCompound(definition.EncodingClause.Value);
                    } else if (!definition.EncodingClause.HasValue && !EncodingClausePropMatcher.Specified) {
                        partial=new MatchResult(true);
                    } else {
                        partial=MatchResult.Fail;
                    }
                    if (!partial.Success) {
                        return partial;
                    }
                    result=result.Combine(partial);
                    // Same presence rule, applied to AccessrankClause.
                    if (definition.AccessrankClause.HasValue && AccessrankClausePropMatcher.Specified) {
                        partial=AccessrankClausePropMatcher.Matcher.MatchCompound(definition.AccessrankClause.Value);
                    } else if (!definition.AccessrankClause.HasValue && !AccessrankClausePropMatcher.Specified) {
                        partial=new MatchResult(true);
                    } else {
                        partial=MatchResult.Fail;
                    }
                    if (!partial.Success) {
                        return partial;
                    }
                    result=result.Combine(partial);
                    // Same presence rule, applied to GroupedClause, the last property checked.
                    if (definition.GroupedClause.HasValue && GroupedClausePropMatcher.Specified) {
                        partial=GroupedClausePropMatcher.Matcher.MatchCompound(definition.GroupedClause.Value);
                    } else if (!definition.GroupedClause.HasValue && !GroupedClausePropMatcher.Specified) {
                        partial=new MatchResult(true);
                    } else {
                        partial=MatchResult.Fail;
                    }
                    if (!partial.Success) {
                        return partial;
                    }
                    result=result.Combine(partial);
                } else {
                    // Any node that is not a VtColumnNameDefinition fails outright, without
                    // consulting the property matchers.
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Four nested loops build every combination of property alternatives, so the number of
            /// results is the product of each level's count. For example, 2 Name, 1 EncodingClause,
            /// 3 AccessrankClause and 1 GroupedClause alternatives give 6 yielded results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound,Zenletia.Common.Tools.Matching.IMatchResult currBs,Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                var result=currBs;
                if ((compound is VtColumnNameDefinition)) {
                    Miberia.Vt.Sql.Ast.VtColumnNameDefinition definition = 
                    (Miberia.Vt.Sql.Ast.VtColumnNameDefinition)(object)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> nameResults;
                    if (definition.Name.HasValue && NamePropMatcher.Specified) {
                        nameResults=NamePropMatcher.Matcher.MultiMatchCompound(definition.Name.Value,result,ctxt);
                    } else if (!definition.Name.HasValue && !NamePropMatcher.Specified) {
                        // An absent Name with no pattern contributes just the incoming result, so
                        // it adds one alternative and no bindings.
                        nameResults=MatchResult.SingleElementSequence(result);
                    } else {
                        // A presence mismatch on Name ends the iterator before any loop runs, so
                        // nothing is yielded.
                        yield break;
                    }
                    foreach(var nameResult in nameResults){
                        result=nameResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> encodingClauseResults;
                        if (definition.EncodingClause.HasValue && EncodingClausePropMatcher.Specified) {
                            // Each Name alternative's result seeds the EncodingClause matching, so
                            // bindings from both accumulate.
                            encodingClauseResults=EncodingClausePropMatcher.Matcher.MultiMatchCompound(definition.EncodingClause.Value,result,ctxt);
                        } else if (!definition.EncodingClause.HasValue && !EncodingClausePropMatcher.Specified) {
                            encodingClauseResults=MatchResult.SingleElementSequence(result);
                        } else {
                            // Because this check depends only on the node and the matcher, it
                            // either passes on every Name alternative or stops on the first one
                            // before any yield.
                            yield break;
                        }
                        foreach(var encodingClauseResult in encodingClauseResults){
                            result=encodingClauseResult;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> accessrankClauseResults;
                            if (definition.AccessrankClause.HasValue && AccessrankClausePropMatcher.Specified) {
                                accessrankClauseResults=AccessrankClausePropMatcher.Matcher.MultiMatchCompound(definition.AccessrankClause.Value,result,ctxt);
                            } else if (!definition.AccessrankClause.HasValue && !AccessrankClausePropMatcher.Specified) {
                                accessrankClauseResults=MatchResult.SingleElementSequence(result);
                            } else {
                                // Same early stop for an AccessrankClause presence mismatch; no
                                // partial combinations are yielded.
                                yield break;
                            }
                            foreach(var accessrankClauseResult in accessrankClauseResults){
                                result=accessrankClauseResult;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> groupedClauseResults;
                                if (definition.GroupedClause.HasValue && GroupedClausePropMatcher.Specified) {
                                    groupedClauseResults=GroupedClausePropMatcher.Matcher.MultiMatchCompound(definition.GroupedClause.Value,result,ctxt);
                                } else if (!definition.GroupedClause.HasValue && !GroupedClausePropMatcher.Specified) {
                                    groupedClauseResults=MatchResult.SingleElementSequence(result);
                                } else {
                                    // Same early stop for a GroupedClause presence mismatch, again
                                    // before any result is yielded.
                                    yield break;
                                }
                                foreach(var groupedClauseResult in groupedClauseResults){
                                    result=groupedClauseResult;
                                    // Only fully matched combinations, with all four properties
                                    // resolved, reach the caller.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
