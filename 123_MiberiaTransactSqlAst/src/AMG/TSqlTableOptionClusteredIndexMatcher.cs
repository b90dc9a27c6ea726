/*
 * Matches a TSqlTableOptionClusteredIndex node against five property matchers, in the order
 * Columnstore, Order, Lpar, TableIndexSequence, Rpar, and writes the corresponding textual
 * pattern. Columnstore, Order, Lpar and Rpar are optional tokens checked through OptionMatcher,
 * which succeeds only when the node's value and the matcher's Specified flag are both present or
 * both absent. TableIndexSequence is a list of column name elements handled by a sequence matcher.
 * Match returns one result and stops at the first failure, MultiMatchCompound enumerates every
 * combination of property results, and GenerateMatchinePattern writes the five clauses joined by
 * &.
 */
#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        /// <summary>
        /// The fields are set once by the constructor and not reassigned in this class; their order
        /// mirrors the order in which properties are matched and written.
        /// </summary>
        public class TSqlTableOptionClusteredIndexMatcher : BaseTypeMatcher {
            private OptionMatcher ColumnstorePropMatcher;
            private OptionMatcher OrderPropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> TableIndexSequencePropMatcher;
            private OptionMatcher RparPropMatcher;

            public TSqlTableOptionClusteredIndexMatcher(OptionMatcher ColumnstorePropMatcher, OptionMatcher OrderPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> TableIndexSequencePropMatcher, OptionMatcher RparPropMatcher) {
                this.ColumnstorePropMatcher = ColumnstorePropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.TableIndexSequencePropMatcher = TableIndexSequencePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Anything that is not a TSqlTableOptionClusteredIndex, null included, gives
            /// MatchResult.Fail. For a node of that type the result starts as success and each
            /// property result is combined in turn; a failing property result is returned alone, so
            /// later properties are not examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlTableOptionClusteredIndex) {
                    IMatchResult ret1;
                    TSqlTableOptionClusteredIndex node = (TSqlTableOptionClusteredIndex)compound;
                    ret = new MatchResult(true);
                    // Worked case: a node with Columnstore present against a matcher whose
                    // Specified is false falls to the last branch and fails; with Columnstore
                    // absent and Specified false the step succeeds without calling any matcher.
                    if (node.Columnstore.HasValue && ColumnstorePropMatcher.Specified) {
                        ret1 = ColumnstorePropMatcher.Matcher.MatchAtom(node.Columnstore.Value); 
                    } else if( !node.Columnstore.HasValue && !ColumnstorePropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // Order follows the same presence rule and is tested only after Columnstore
                    // succeeded.
                    if (node.Order.HasValue && OrderPropMatcher.Specified) {
                        ret1 = OrderPropMatcher.Matcher.MatchAtom(node.Order.Value); 
                    } else if( !node.Order.HasValue && !OrderPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                        ret1 = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value); 
                    } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // The column list is handed whole to the sequence matcher with 0 as its first
                    // argument; whether an empty or short list matches is decided by that matcher,
                    // not here.
                    ret1 = TableIndexSequencePropMatcher.Match(0, node.TableIndexSequence);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // Rpar is the last step; reaching the end of this branch means all five
                    // results were combined into ret.
                    if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                        ret1 = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value); 
                    } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Threads a running result bs through five nested levels, one per property, and yields
            /// each result that survives all of them; a node of another type yields nothing. With
            /// two Order results and one result at every other level, two results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if(compound is TSqlTableOptionClusteredIndex) {
                    TSqlTableOptionClusteredIndex node = (TSqlTableOptionClusteredIndex)compound;
                    IEnumerable<IMatchResult> opt1; 
                    if (node.Columnstore.HasValue && ColumnstorePropMatcher.Specified) {
                        opt1 = ColumnstorePropMatcher.Matcher.MultiMatchAtom(node.Columnstore.Value, bs, ctxt);  
                    } else if( !node.Columnstore.HasValue && !ColumnstorePropMatcher.Specified) {
                        opt1 = MatchResult.SingleElementSequence(bs);                             
                    } else {
                        // A Columnstore presence mismatch ends the enumeration with no results.
                        yield break;
                    }
                    foreach(var r0 in opt1) {
                        IEnumerable<IMatchResult> opt2; 
                        bs = r0;
                        if (node.Order.HasValue && OrderPropMatcher.Specified) {
                            opt2 = OrderPropMatcher.Matcher.MultiMatchAtom(node.Order.Value, bs, ctxt);  
                        } else if( !node.Order.HasValue && !OrderPropMatcher.Specified) {
                            opt2 = MatchResult.SingleElementSequence(bs);                             
                        } else {
                            // The Order check does not change between passes over opt1, so a
                            // mismatch is met on the first pass; break leaves the outer loop and
                            // the method ends with no results.
                            break;
                        }
                        foreach(var r1 in opt2) {
                            IEnumerable<IMatchResult> opt3; 
                            bs = r1;
                            if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                                opt3 = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);  
                            } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                                opt3 = MatchResult.SingleElementSequence(bs);                             
                            } else {
                                // Here and at the Rpar step, yield break stops the whole
                                // enumeration; since these checks are the same on every pass, no
                                // result has been yielded yet when they fire.
                                yield break;
                            }
                            foreach(var r2 in opt3) {
                                IEnumerable<IMatchResult> opt5; 
                                bs = r2;
                                foreach(var r3 in TableIndexSequencePropMatcher.MultiMatch(0, node.TableIndexSequence, bs, ctxt)) {
                                    bs = r3;
                                    if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                                        opt5 = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);  
                                    } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                                        opt5 = MatchResult.SingleElementSequence(bs);                             
                                    } else {
                                        yield break;
                                    }
                                    // Each Rpar result has come through every earlier property, so
                                    // it is yielded as a complete match.
                                    foreach(var r4 in opt5) {
                                        bs = r4;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the type name bound to _, then clauses labelled _.Columnstore, _.Order,
            /// _.Lpar, _.TableIndexSequence and _.Rpar joined by &amp;, each written by that
            /// property's matcher into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableOptionClusteredIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columnstore` :");
                ColumnstorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableIndexSequence` :");
                TableIndexSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
